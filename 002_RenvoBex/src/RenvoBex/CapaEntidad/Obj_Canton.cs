/*
 * Maps table Canton; i_Fk_Provincia links each canton row to an integer province key.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Canton")]
    public class Obj_Canton
    {
        public int i_PK_Canton { get; set; }
       
        public int i_Fk_Provincia { get; set; }
        public string vc_DescripcionCanton { get; set; }
        public int i_NumeroCanton { get; set; }

    }
}
