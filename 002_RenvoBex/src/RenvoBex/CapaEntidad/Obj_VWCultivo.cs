/*
 * Maps rows of the vw_PA_AP_Cultivos view by property name. Each row is one i_Pk_AP_Cultivos
 * linked through i_Fk_DatosFinca, with f_Area and f_ProCantidad as doubles, numeric foreign keys
 * and text columns such as vc_Rubro and vc_Destino.
 */
namespace RenvoBex.CapaEntidad
{
    [SQLite.Table("vw_PA_AP_Cultivos")]
    public class Obj_VWCultivo
    {
        public string vc_Rubro { get; set; }
        public string vc_UnidadMedida { get; set; }
        public string vc_TipoProduccion { get; set; }
        public string vc_CanalComercializacion { get; set; }
        public string vc_Destino { get; set; }
        public int i_Pk_AP_Cultivos { get; set; }
        public int i_Fk_DatosFinca { get; set; }
        public int i_Fk_Rubro { get; set; }
        public double f_Area { get; set; }
        public double f_ProCantidad { get; set; }
        public int i_Fk_UnidadMedida { get; set; }
        public int i_Fk_Periodo { get; set; }
        public int i_Fk_Destino { get; set; }
        public int i_Fk_Canal { get; set; }        
    }
}
