/*
 * Maps one NG_EstimacionFetilizante row: a fertilizer id, a nitrogen percentage and a quantity for
 * a DatosInicial record. Both numbers are whole, so a value such as 12.5 cannot be held.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_EstimacionFetilizante")]
    public class Obj_NG_EstimacionFetilizante
    {
        public int i_Pk_EF { get; set; }

        public int i_Fk_DatosInicial { get; set; }

        public int i_Fk_Fertilizante { get; set; }

        public int i_PorcentajeNitrogeno { get; set; }

        public int i_Cantidad { get; set; }
    }
}
