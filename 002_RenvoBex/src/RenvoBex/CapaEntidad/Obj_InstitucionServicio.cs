/*
 * Maps table Cat_InstitucionServicios; b_Select has no Ignore attribute, so sqlite-net treats it
 * as a column just like b_Activo.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_InstitucionServicios")]
    public class Obj_InstitucionServicio
    {
        public int i_Pk_InstitucionServicio { get; set; }
        public string vc_InstitucionServicio { get; set; }
        public bool b_Activo { get; set; }
        public bool b_Select { get; set; }
    }
}
