/*
 * Maps table Cat_EstadoCivil: an integer key, a text label and a b_Activo flag column.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Cat_EstadoCivil")]
    public class Obj_EstadoCivil
    {
        public int i_Pk_EstadoCivil { get; set; }
        public string vc_EstadoCivil { get; set; }
        public bool b_Activo { get; set; }
    }
}
