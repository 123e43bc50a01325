/*
 * Maps rows of the NG_Cat_TipoFuncion SQLite table as key and name pairs.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_Cat_TipoFuncion")]
    public class Obj_NG_Cat_TipoFuncion
    {
        public int i_Pk_TipoFuncion { get; set; }
        public string vc_TipoFuncion { get; set; }

    }
}
