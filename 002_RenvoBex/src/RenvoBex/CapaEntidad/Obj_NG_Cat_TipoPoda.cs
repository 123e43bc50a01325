/*
 * Maps rows of the NG_Cat_TipoPoda SQLite table as key-and-name pairs.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_Cat_TipoPoda")]
    public class Obj_NG_Cat_TipoPoda
    {
        public int i_Pk_TipoPoda { get; set; }
        public string vc_TipoPoda { get; set; }

    }
}
