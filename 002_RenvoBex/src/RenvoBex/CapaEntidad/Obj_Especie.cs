/*
 * Maps table Cat_EspecieAcuicola: an integer key, species text and an active flag.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_EspecieAcuicola")]
    public class Obj_Especie
    {
        public int i_Pk_EspecieAcuicola { get; set; }
        public string vc_Especie { get; set; }
        public bool b_Activo { get; set; }
    }
}
