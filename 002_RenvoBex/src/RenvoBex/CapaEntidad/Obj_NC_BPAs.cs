/*
 * Row type for the SQLite table NC_BPAs: sqlite-net maps each public property, four of them bool
 * flags, to a column of the same name.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NC_BPAs")]
    public class Obj_NC_BPAs
    {
        public int iPk_BPA { get; set; }
        public int i_Fk_Finca { get; set; }
        public bool b_AnalisisSuelo { get; set; }
        public bool b_FertilizaProduccion { get; set; }
        public bool b_ManejoTejidos { get; set; }
        public bool b_MuestreoPlagas { get; set; }
    }
}
