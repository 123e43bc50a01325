/*
 * Maps rows of the Cat_CanalComercializacion SQLite table, pairing a numeric key and name with two
 * flags and an order number.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_CanalComercializacion")]
    public class Obj_Canal
    {
        public int i_Pk_CanalComercializacion { get; set; }
        public string vc_CanalComercializacion { get; set; }
        public bool b_Activo { get; set; }
        public bool b_PuenteAgro { get; set; }
        public int i_OrdenPuenteAgro { get; set; }
    }
}
