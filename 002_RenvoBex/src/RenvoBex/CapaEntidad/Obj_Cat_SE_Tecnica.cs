/*
 * Maps table Cat_SE_Tecnica; each technique row carries i_Fk_Accion, an integer referring to an
 * action key.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_SE_Tecnica")]
    public class Obj_Cat_SE_Tecnica
    {
        public int i_Pk_Tecnica { get; set; }
        public int i_Fk_Accion { get; set; }
        public string vc_NombreTecnica { get; set; }
        public string vc_DescripcionTecnica { get; set; }

    }
}
