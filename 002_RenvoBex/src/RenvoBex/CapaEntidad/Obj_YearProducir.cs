/*
 * Maps rows of the Cat_YearProducir catalogue table: a key, its text label and an i_Pregunta
 * number.
 */
namespace RenvoBex.CapaEntidad
{
    [SQLite.Table("Cat_YearProducir")]
    public class Obj_YearProducir
    {
        public int i_Pk_YearProducir { get; set; }
        public string vc_YearProducir { get; set; }
        public int i_Pregunta { get; set; }
    }
}
