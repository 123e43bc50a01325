/*
 * Holds one row of table PA_AP_Agroindustrial; sqlite-net matches each property to the column of
 * the same name, so renaming a property breaks that mapping.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_AP_Agroindustrial")]
    public class Obj_AgroIndustrial
    {
        public int i_Pk_AP_AgroIndustrial { get; set; }
        public int i_Fk_DatosFinca { get; set; }
        public string vc_Producto { get; set; }
        public double f_Cantidad { get; set; }
        public int i_Fk_UnidadMedida { get; set; }
        public int i_Fk_Periodo { get; set; }
        public int i_Fk_Destino { get; set; }
        public int i_Fk_Canal { get; set; }
    }
}
