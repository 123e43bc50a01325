/*
 * Maps Cat_Tenencia rows to an integer id and text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_Tenencia")]
    public class Obj_Tenencia
    {
        public int iPk_Tenencia { get; set; }

        public string vc_Tenencia { get; set; }
    }
}
