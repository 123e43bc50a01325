/*
 * Link row holding a PuenteAgro id, an institution-service id and vc_Otro text; it has no key
 * property of its own.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_SA_InstitucionServicio")]
    public class Obj_SA_InstitucionServicio
    {

        public int i_Fk_PuenteAgro { get; set; }

        public int i_Fk_InstitucionServicio { get; set; }

        public string vc_Otro { get; set; }

    }

}
