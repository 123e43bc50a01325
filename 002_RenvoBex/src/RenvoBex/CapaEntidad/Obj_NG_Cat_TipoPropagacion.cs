/*
 * Maps rows of NG_Cat_TipoPropagacion to an integer id and a text label.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_Cat_TipoPropagacion")]
    public class Obj_NG_Cat_TipoPropagacion
    {

        public int i_Pk_TipoPropagacion { get; set; }


        public string vc_TipoPropagacion { get; set; }
    }

}
