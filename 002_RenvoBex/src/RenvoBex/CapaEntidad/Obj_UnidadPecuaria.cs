/*
 * Maps Cat_TipoUnidadPecuaria rows to an integer id and a text name.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_TipoUnidadPecuaria")]
    public class Obj_UnidadPecuaria
    {
        public int  iPk_TipoUnidadPecuaria { get; set; }

        public string vc_TipoUnidadPecuaria { get; set; }

    }

}
