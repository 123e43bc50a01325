/*
 * Maps ROG_HGE_Respuestas rows holding a text answer for a question and a response type. Three
 * further ids, i_Fk_HGE_Diagnostico, i_Fk_NC_PerfilProductor and i_Fk_PS_Diagnostico, attach it to
 * its owner.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("ROG_HGE_Respuestas")]
    public class Obj_ROG_HGE_Respuestas
    {

        public int i_Pk_HGE_Respuestas { get; set; }

        public int i_Fk_HGE_Pregunta { get; set; }

        public int i_FK_HGE_TipoRespuesta { get; set; }

        public string vc_Respuesta { get; set; }

        public int i_Fk_HGE_Diagnostico { get; set; }

        public int i_Fk_NC_PerfilProductor { get; set; }

        /// <summary>
        /// Matches the key name of Obj_PS_TM_Diagnostico.
        /// </summary>
        public int i_Fk_PS_Diagnostico { get; set; }

    }
}
