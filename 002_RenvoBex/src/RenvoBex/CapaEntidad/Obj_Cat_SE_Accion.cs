/*
 * Maps table Cat_SE_Accion rows: an integer key with a name and a description text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_SE_Accion")]
    public class Obj_Cat_SE_Accion
    {
        public int i_Pk_Accion { get; set; }
        public string vc_NombreAccion { get; set; }
        public string vc_DescripcionAccion { get; set; }

    }
}
