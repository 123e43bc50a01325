/*
 * Maps table MFP_Cat_TipoHato to an integer key and a text description.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("MFP_Cat_TipoHato")]
    public class Obj_MFP_Cat_TipoHato
    {
        public int i_Pk_TipoHato { get; set; }
        public string vc_DescripcionTipoHato { get; set; }
    }
}
