/*
 * Maps Cat_Rubros rows, each tied by iFk_PlanAT to an Obj_PlanAT key.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_Rubros")]
    public class Obj_Rubro
    {
        public int iPk_Rubro { get; set; }

        public int iFk_PlanAT { get; set; }

        public string vc_Rubro { get; set; }
    }

}
