/*
 * Maps rows of vw_PA_AP_Acuicolas. Each holds a record's ids for DatosFinca, Especie,
 * UnidadMedida, Periodo, Destino and Canal, a double f_Cantidad, and text columns holding names
 * for several of those ids. No property carries a column attribute, so each property name must
 * equal a column name of the mapped object.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("vw_PA_AP_Acuicolas")]
    public class Obj_VWAcuicola
    {

        public int i_Pk_AP_Acuicolas { get; set; }

        public int i_Fk_DatosFinca { get; set; }

        public int i_Fk_Especie { get; set; }

        public double f_Cantidad { get; set; }

        public int i_Fk_UnidadMedida { get; set; }

        public int i_Fk_Periodo { get; set; }

        public int i_Fk_Destino { get; set; }

        public int i_Fk_Canal { get; set; }

        /// <summary>
        /// A text column named TRIAL537; like every property here, its name is the column it reads.
        /// </summary>
        public string TRIAL537 { get; set; }

        public string vc_Especie { get; set; }

        public string vc_UnidadMedida { get; set; }

        public string vc_CanalComercializacion { get; set; }

        public string vc_Destino { get; set; }

        public string vc_TipoProduccion { get; set; }


    }

}
