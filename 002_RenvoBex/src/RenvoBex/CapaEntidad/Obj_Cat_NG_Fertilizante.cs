/*
 * Maps table Cat_NG_Fertilizante rows: an integer key plus two text columns, name and type.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_NG_Fertilizante")]
    public class Obj_Cat_NG_Fertilizante
    {
        public int i_Pk_Fertilizante { get; set; }
        public string vc_Fertilizante { get; set; }
        public string vc_Tipo { get; set; }

    }
}
