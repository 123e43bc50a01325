/*
 * Maps Cat_TipoActividadesProduccion rows: an id, name, description and active flag, plus b_Select
 * as in Obj_Situaciones and Obj_TipoOrganizacion.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_TipoActividadesProduccion")]
    public class Obj_TipoActProd
    {
        public int iPk_TipoProduccion { get; set; }

        public string vc_TipoProduccion { get; set; }

        public string vc_TipoDescripcion { get; set; }

        public Boolean b_Activo { get; set; }

        public Boolean b_Select { get; set; }
    }

}
