/*
 * Maps one SE_PlanFinca row. It combines productor and finca ids, area and coordinates, address
 * text, productor name, identification and contact, agency and direction ids with names, and a
 * sent date.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("SE_PlanFinca")]
    public class Obj_SE_PlanFincas
    {
        /// <summary>
        /// Named Diagnostico though the table is SE_PlanFinca;
        /// Obj_SE_PlanActividades.i_Fk_Diagnostico matches it by name.
        /// </summary>
        public int i_Pk_Diagnostico { get; set; }

        public int i_Fk_Productor { get; set; }

        public int i_Fk_Finca { get; set; }

        public decimal d_AreaTotal { get; set; }

        public decimal d_Latitud { get; set; }

        public decimal d_Longitud { get; set; }

        public string vc_DirFinca { get; set; }

        public string vc_DescripcionDistrito { get; set; }

        public string vc_DescripcionCanton { get; set; }

        public string vc_DescripcionProvincia { get; set; }

        public string vc_NombreProductor { get; set; }

        /// <summary>
        /// Written with a lowercase i, unlike vc_Identificacion elsewhere; SQLite column names
        /// ignore case, so the mapping still matches.
        /// </summary>
        public string vc_identificacion { get; set; }

        public string vc_Telefono { get; set; }

        public string vc_Email { get; set; }

        public int iPK_Agencia { get; set; }

        public string vc_NombreAgencia { get; set; }

        public int iPk_Direccion { get; set; }

        public string vc_NombreDireccion { get; set; }

        public DateTime dt_FechaEnviado { get; set; }

    }
}
