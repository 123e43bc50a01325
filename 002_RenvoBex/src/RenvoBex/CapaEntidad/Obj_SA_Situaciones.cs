/*
 * Link row pairing a PuenteAgro id with a situation id.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_SA_Situaciones")]
    public class Obj_SA_Situaciones
    {

        public int i_Fk_PuenteAgro { get; set; }

        public int i_Fk_Situacion { get; set; }
    }

}
