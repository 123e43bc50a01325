/*
 * Maps Cat_TipoSituacion catalog rows: an id, text, an active flag and a separate b_Select flag.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_TipoSituacion")]
    public class Obj_Situaciones
    {
        public int i_Pk_TipoSituacion { get; set; }

        public string vc_TipoSituacion { get; set; }

        public Boolean b_Activo { get; set; }

        public Boolean b_Select { get; set; }
    }

}
