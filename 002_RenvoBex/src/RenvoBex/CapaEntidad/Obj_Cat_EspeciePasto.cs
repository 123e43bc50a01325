/*
 * Maps table Cat_EspeciePasto; d_FDN and d_Digestibilidad are decimal, and SQLite has no native
 * decimal type, so these values pass through sqlite-net's conversion.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Cat_EspeciePasto")]
    public class Obj_Cat_EspeciePasto
    {
        public int i_Pk_EspeciePasto { get; set; }
        public string vc_EspeciePasto { get; set; }
        public string vc_NombreComun { get; set; }
        public string vc_Familia { get; set; }
        public bool b_Activo { get; set; }
        public decimal d_FDN { get; set; }
        public decimal d_Digestibilidad { get; set; }
    }
}
