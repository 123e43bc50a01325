/*
 * Maps rows of the vw_ROG_HGE_Pregunta view. Each row holds a question with its group and gestion
 * fields, the stored answer text and key, and the b_SelectSi, b_SelectNo, b_SelectNoAplica and
 * b_HabilitadoNoAplica flags as booleans.
 */
namespace RenvoBex.CapaEntidad
{
    [SQLite.Table("vw_ROG_HGE_Pregunta")]
    public class Obj_vw_ROG_HGE_Pregunta
    {
        public int i_Pk_HGE_Pregunta { get; set; }
        public int i_Pk_Cat_Gestion { get; set; }
        public int i_Pk_HGE_GrupoPregunta { get; set; }
        public string vc_HEG_GrupoPregunta { get; set; }
        public string vc_Gestion { get; set; }
        public string vc_HGE_Pregunta { get; set; }
        public bool b_SelectSi { get; set; }
        public bool b_SelectNo { get; set; }
        public string vc_Respuesta { get; set; }
        public int i_Pk_HGE_Respuestas { get; set; }
        public bool b_SelectNoAplica { get; set; }
        public bool b_HabilitadoNoAplica { get; set; }
    }
}
