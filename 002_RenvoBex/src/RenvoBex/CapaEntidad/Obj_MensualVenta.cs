/*
 * Maps table Cat_MensualVentas; it has the same shape as the monthly expense row, with its text in
 * vc_IngresoVentas.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_MensualVentas")]
    public class Obj_MensualVenta
    {
        public int i_Pk_MensualVentas { get; set; }
        public string vc_IngresoVentas { get; set; }
        public int i_Pregunta { get; set; }
    }
}
