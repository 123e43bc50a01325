/*
 * Maps table Cat_IngresoBruto: an integer key and one text column.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_IngresoBruto")]
    public class Obj_IngresoBruto
    {
        public int i_Pk_IngresoBruto { get; set; }
        public string vc_IngresoBruto { get; set; }
    }
}
