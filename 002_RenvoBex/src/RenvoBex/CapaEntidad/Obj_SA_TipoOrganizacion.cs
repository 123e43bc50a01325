/*
 * Link row pairing a PuenteAgro id with an organization type id and vc_Otro text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_SA_TipoOrganizacion")]
    public class Obj_SA_TipoOrganizacion
    {

        public int i_Fk_PuenteAgro { get; set; }

        public int i_Fk_TipoOrganizacion { get; set; }

        public string vc_Otro { get; set; }

    }

}
