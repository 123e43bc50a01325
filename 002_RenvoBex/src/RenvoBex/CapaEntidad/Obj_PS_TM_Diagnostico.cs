/*
 * Maps one PS_TM_Diagnostico row: finca, agencia and funcionario ids, a registration date, a user
 * name, a decimal dNota and a second integer key, i_Pk_PS_DiagnosticoQUARITEC.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PS_TM_Diagnostico")]
    public class Obj_PS_TM_Diagnostico
    {
        public int i_Pk_PS_Diagnostico { get; set; }

        public int i_Fk_Finca { get; set; }

        public DateTime dt_FechaRegistro { get; set; }

        public int i_Fk_Agencia { get; set; }

        public int i_Fk_Funcionario { get; set; }

        public string vc_Usuario { get; set; }

        public decimal dNota { get; set; }

        public int i_Pk_PS_DiagnosticoQUARITEC { get; set; }

    }

}
