/*
 * Maps each row of the SQLite table Agencias to an object through the sqlite-net Table attribute,
 * with each column matched to the property of the same name.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Agencias")]
    public class Obj_Agencia
    {
        public int iPk_Agencia { get; set; }
        public string vc_NombreAgencia { get; set; }
        public string vc_CodigoAgencia { get; set; }
        public string vc_Telefono { get; set; }
        public int iFk_DireccionRegional { get; set; }
        public string vc_Ubicacion { get; set; }
        public double d_Latitud { get; set; }
        public double d_Longitud { get; set; }
        public string vc_Urlwaze { get; set; }
    }
}
