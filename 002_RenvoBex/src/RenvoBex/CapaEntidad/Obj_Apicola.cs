/*
 * Row type for table PA_AP_Apicolas; unlike the agroindustrial row, its product is an integer key
 * rather than free text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_AP_Apicolas")]
    public class Obj_Apicola
    {
        public int i_Pk_AP_Apicolas { get; set; }
        public int i_Fk_DatosFinca { get; set; }
        public int i_Fk_ProductoApicola { get; set; }
        public double f_Cantidad { get; set; }
        public int i_Fk_UnidadMedida { get; set; }
        public int i_Fk_Periodo { get; set; }
        public int i_Fk_Destino { get; set; }
        public int i_Fk_Canal { get; set; }
    }
}
