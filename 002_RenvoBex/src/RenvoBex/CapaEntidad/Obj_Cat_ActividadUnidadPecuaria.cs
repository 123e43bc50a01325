/*
 * Catalog row for table Cat_ActividadUnidadPecuaria, linked by iFk_TipoUnidadPecuaria to a unit
 * type key.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_ActividadUnidadPecuaria")]
    public class Obj_Cat_ActividadUnidadPecuaria
    {
        public int iPk_ActividadUnidadPecuaria { get; set; }
        public int iFk_TipoUnidadPecuaria { get; set; }
        public string vc_Actividad { get; set; }
        public bool b_Activo { get; set; }
        /// <summary>
        /// The property name CAECR is also the column name sqlite-net reads.
        /// </summary>
        public string CAECR { get; set; }
        public string vc_Descr_CAE { get; set; }
    }

}
