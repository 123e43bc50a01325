/*
 * Maps Cat_UnidadMedida rows: an id, description, abbreviation and two independent flags, b_Activo
 * and b_PuenteAgro.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_UnidadMedida")]
    public class Obj_UnidadMedida
    {

        public int i_PK_UnidadMedida { get; set; }

        public string vc_Descripcion { get; set; }

        public string vc_Abreviatura { get; set; }

        public Boolean b_Activo { get; set; }

        public Boolean b_PuenteAgro { get; set; }
    }

}
