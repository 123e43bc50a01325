/*
 * Maps SYS_Parametros: the current user, agency and direction ids plus the current user name.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("SYS_Parametros")]
    public class Obj_SysParametros
    {
        public int i_Fk_UsuarioActual { get; set; }

        public int i_Fk_AgenciaActual { get; set; }

        public int i_Fk_DireccionActual { get; set; }

        public string vc_UsuarioActual { get; set; }
    }

}
