/*
 * Maps table Cat_TipoFinanciamiento, so the class name and the table name differ; queries go by
 * the Table attribute.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_TipoFinanciamiento")]
    public class Obj_FuenteFinanciamiento
    {
        public int iPk_TipoFinanciamiento { get; set; }
        public string vc_TipoFinanciamiento { get; set; }
        public bool b_Activo { get; set; }
    }
}
