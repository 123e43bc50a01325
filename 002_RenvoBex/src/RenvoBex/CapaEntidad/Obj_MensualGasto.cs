/*
 * Maps table Cat_MensualGastos; i_Pregunta is an integer column stored alongside each text entry.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_MensualGastos")]
    public class Obj_MensualGasto
    {
        public int i_Pk_MensualGastos { get; set; }
        public string vc_MensualGastos { get; set; }
        public int i_Pregunta { get; set; }
    }
}
