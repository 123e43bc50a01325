/*
 * Maps rows of the NG_Cat_TipoArbol SQLite table as key-and-name pairs.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_Cat_TipoArbol")]
    public class Obj_NG_Cat_TipoArbol
    {
        public int i_Pk_TipoArbol { get; set; }
        public string vc_TipoArbol { get; set; }
    }
}
