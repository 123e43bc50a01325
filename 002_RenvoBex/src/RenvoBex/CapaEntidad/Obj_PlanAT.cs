/*
 * Maps Cat_PlanAT rows to an integer id and text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_PlanAT")]
    public class Obj_PlanAT
    {
        public int iPk_PlanAT { get; set; }

        public string vc_PlanAT { get; set; }
    }

}
