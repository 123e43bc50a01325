/*
 * Maps rows of vw_PA_AP_Apicolas: vc_Actividad, the record's id and DatosFinca link, a product id
 * and double quantity, ids for unit, period, destino and canal, and text columns with channel,
 * destino, production type and unit names.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("vw_PA_AP_Apicolas")]
    public class Obj_VWApicola
    {
        public string vc_Actividad { get; set; }

        public int i_Pk_AP_Apicolas { get; set; }

        public int i_Fk_DatosFinca { get; set; }

        public int i_Fk_ProductoApicola { get; set; }

        public double f_Cantidad { get; set; }

        public int i_Fk_UnidadMedida { get; set; }

        public int i_Fk_Periodo { get; set; }

        public int i_Fk_Destino { get; set; }

        public int i_Fk_Canal { get; set; }

        /// <summary>
        /// A text column named TRIAL547, a name Obj_VWAgroIndustrial also uses.
        /// </summary>
        public string TRIAL547 { get; set; }

        public string vc_CanalComercializacion { get; set; }

        public string vc_Destino { get; set; }

        public string vc_TipoProduccion { get; set; }

        public string vc_UnidadMedida { get; set; }
    }

}
