/*
 * Maps table Distrito; i_Fk_Canton ties each district row to a canton key.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Distrito")]
    public class Obj_Distrito
    {
        public int i_Pk_Distrito { get; set; }
        public int i_Fk_Canton { get; set; }
        public string vc_DescripcionDistrito { get; set; }
        public int i_NumeroDistrito { get; set; }
    }
}
