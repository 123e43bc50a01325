/*
 * Row type for the SQLite table NC_Encalados: sqlite-net maps each of its seven public properties
 * to a column of the same name.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NC_Encalados")]
    public class Obj_NC_Encalados
    {
        public int iPk_Encalado { get; set; }
        public int i_Fk_Finca { get; set; }
        public decimal d_CantidadYear { get; set; }
        public string vc_CasaComercial { get; set; }
        public string vc_Formula { get; set; }
        public decimal d_Area { get; set; }
        public int i_Cantidad { get; set; }
    }
}
