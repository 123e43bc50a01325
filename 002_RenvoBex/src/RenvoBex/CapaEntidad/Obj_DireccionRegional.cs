/*
 * Maps table DireccionRegional; its coordinates are decimal while Obj_Agencia stores d_Latitud and
 * d_Longitud as double, so copying between them needs an explicit conversion.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("DireccionRegional")]
    public class Obj_DireccionRegional
    {
        public int iPk_Direccion { get; set; }
        public string vc_NombreDireccion { get; set; }
        public string vc_CodigoDireccion { get; set; }
        public string vc_Telefono { get; set; }
        public string vc_Ubicacion { get; set; }
        public decimal d_Latitud { get; set; }
        public decimal d_Longitud { get; set; }

    }
}
