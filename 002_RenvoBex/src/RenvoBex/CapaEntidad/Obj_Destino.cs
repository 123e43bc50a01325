/*
 * Maps table Cat_Destino; the b_PuenteAgro flag and the i_OrdenPuenteAgro integer are independent
 * columns.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_Destino")]
    public class Obj_Destino
    {
        public int i_Pk_Destino { get; set; }
        public string vc_Destino { get; set; }
        public bool b_Activo { get; set; }
        public bool b_PuenteAgro { get; set; }
        public int i_OrdenPuenteAgro { get; set; }
    }
}
