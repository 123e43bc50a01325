/*
 * Maps table Cat_Etnia to an integer key and a text label.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Cat_Etnia")]
    public class Obj_Etnia
    {
        public int i_Pk_Etnia { get; set; }
        public string vc_Etnia { get; set; }
    }
}
