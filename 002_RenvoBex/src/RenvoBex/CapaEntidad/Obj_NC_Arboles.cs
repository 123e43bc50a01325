/*
 * Row type for the SQLite table NC_Arboles: sqlite-net maps each public property to a column of
 * the same name.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NC_Arboles")]
    public class Obj_NC_Arboles
    {
        public int iPk_Arbol { get; set; }
        public int i_Fk_Finca { get; set; }
        public string vc_Especie { get; set; }
        public int i_Cantidad { get; set; }
        public int i_Edad { get; set; }
        public bool b_Capacidad { get; set; }
    }
}
