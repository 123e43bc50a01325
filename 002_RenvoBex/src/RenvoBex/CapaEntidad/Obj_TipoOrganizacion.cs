/*
 * Maps Cat_Tipo_Organizacion rows: an id, description, active flag and b_Select flag.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_Tipo_Organizacion")]
    public class Obj_TipoOrganizacion
    {
        /// <summary>
        /// Key that Obj_SA_TipoOrganizacion.i_Fk_TipoOrganizacion matches by name.
        /// </summary>
        public int i_Pk_TipoOrganizacion { get; set; }

        public string vc_Descripcion { get; set; }

        public Boolean b_Activo { get; set; }

        public Boolean b_Select { get; set; }
    }

}
