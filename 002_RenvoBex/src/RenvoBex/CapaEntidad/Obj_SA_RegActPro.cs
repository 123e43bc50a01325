/*
 * Link row pairing a PuenteAgro id with a production type id.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_SA_RegActProductiva")]
    public class Obj_SA_RegActPro
    {

        public int i_Fk_TipoProduccion { get; set; }

        public int i_Fk_PuenteAgro { get; set; }
    }

}
