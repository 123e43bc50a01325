/*
 * Maps SE_PlanActividades rows: an activity id, diagnosis and diagnosis-product ids, and text for
 * activity, theme, thematic axis, rubro and problem.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("SE_PlanActividades")]
    public class Obj_SE_PlanActividades
    {
        /// <summary>
        /// Key that Obj_SE_HojaVisita.i_Fk_ListaActividad matches by name.
        /// </summary>
        public int i_Pk_ListaActividad { get; set; }

        public int i_Fk_Diagnostico { get; set; }

        public int i_FK_DiagnosticoProducto { get; set; }

        public string vc_Actividad { get; set; }

        public string vc_Tema { get; set; }

        public string vc_EjeTematico { get; set; }

        public string vc_Rubro { get; set; }

        public string vc_Problema { get; set; }
    }
}
