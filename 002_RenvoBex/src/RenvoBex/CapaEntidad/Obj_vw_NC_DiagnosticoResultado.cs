/*
 * Maps rows of the vw_NC_DiagnosticoResultado view, each carrying question-group fields and
 * i_Pk_NC_Diagnostico. A row also holds an i_Orden value, a decimal iNota, the iResSi and iCantPre
 * counts and a strCategoria text.
 */
namespace RenvoBex.CapaEntidad
{
    [SQLite.Table("vw_NC_DiagnosticoResultado")]
    public class Obj_vw_NC_DiagnosticoResultado
    {
        public int i_Pk_HGE_GrupoPregunta { get; set; }
        public int i_Fk_Cat_Gestion { get; set; }
        public string vc_HEG_GrupoPregunta { get; set; }
        public bool b_Activo { get; set; }
        public int i_Pk_NC_Diagnostico { get; set; }
        public int i_Orden { get; set; }
        public decimal iNota { get; set; }
        public int iResSi { get; set; }
        public int iCantPre { get; set; }
        public string strCategoria { get; set; }
    }
}
