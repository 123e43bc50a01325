/*
 * Maps table Cat_NivelEducativo; its integer key property is named i_Fk_NivelEducativo.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Cat_NivelEducativo")]
    public class Obj_Escolaridad
    {
        public int i_Fk_NivelEducativo { get; set; }
        public string vc_NivelEducativo { get; set; }
    }
}
