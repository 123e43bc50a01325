/*
 * Maps PA_SA_Instituciones link rows: a PuenteAgro id, an institution id and vc_Otro text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_SA_Instituciones")]
    public class Obj_SA_Instituciones
    {

        public int i_Fk_PuenteAgro { get; set; }

        public int i_Fk_Institucion { get; set; }

        public string vc_Otro { get; set; }

    }
}
