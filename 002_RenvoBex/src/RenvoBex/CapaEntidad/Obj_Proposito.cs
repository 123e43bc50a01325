/*
 * Maps Cat_ActividadUnidadPecuaria rows under the name Obj_Proposito. iFk_TipoUnidadPecuaria
 * matches the key of Obj_UnidadPecuaria by name.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_ActividadUnidadPecuaria")]
    public class Obj_Proposito
    {
        public int iPk_ActividadUnidadPecuaria { get; set; }

        public int iFk_TipoUnidadPecuaria { get; set; }

        public string vc_Actividad { get; set; }

        public Boolean b_Activo { get; set; }

    }

}
