/*
 * Maps Provincia rows: an integer key, a text name and a separate province number.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Provincia")]
    public class Obj_Provincia
    {
        public int i_PK_Provincia { get; set; }

        public string vc_DescripcionProvincia { get; set; }

        public int i_NumeroProvincia { get; set; }

    }
}
