/*
 * Maps one NG_ER_Arboles row: vc_Placa text, a decimal height and an integer DAP, tied to a record
 * by i_Fk_EstimacionRemocion.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_ER_Arboles")]
    public class Obj_NG_ER_Arboles
    {
        public int iPk_ER_Arboles { get; set; }

        public int i_Fk_EstimacionRemocion { get; set; }

        public string vc_Placa { get; set; }

        public decimal d_Altura { get; set; }

        public int i_DAP { get; set; }
    }
}
