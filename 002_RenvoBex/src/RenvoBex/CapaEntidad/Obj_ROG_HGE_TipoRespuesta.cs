/*
 * Maps ROG_HGE_TipoRespuesta rows: a response label, an integer i_LimiteMax and an option type id.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("ROG_HGE_TipoRespuesta")]
    public class Obj_ROG_HGE_TipoRespuesta
    {
        public int i_Pk_HGE_TipoRespuesta { get; set; }

        public string vc_Respuesta { get; set; }

        public int i_LimiteMax { get; set; }

        public int i_Fk_TipoOpcion { get; set; }
    }

}
