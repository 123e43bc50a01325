/*
 * Maps table NC_Diagnostico, one record per row. System is imported for the DateTime registration
 * timestamp, and dNota is a decimal column.
 */
using System;

namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("NC_Diagnostico")]
    public class Obj_NC_Diagnostico
    {
        public int i_Pk_NC_Diagnostico { get; set; }
        public int i_Fk_Finca { get; set; }
        public DateTime dt_FechaRegistro { get; set; }
        public int i_Fk_Agencia { get; set; }
        public int i_Fk_Funcionario { get; set; }
        public string vc_Usuario { get; set; }
        public decimal dNota { get; set; }
        public int i_Pk_NC_DiagnosticoQUARITEC { get; set; }
    }
}
