/*
 * Maps table Cat_Condicion to an integer key and one text column.
 */
using SQLite;



namespace RenvoBex.CapaEntidad
{
    [Table("Cat_Condicion")]
    public class obj_CondicionActividad
    {
        public int i_Pk_Condicion { get; set; }
        public string vc_Condicion { get; set; }
    }
}
