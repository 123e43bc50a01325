/*
 * Row type for the SQLite table NC_DatoInicial: sqlite-net maps each public property, including
 * the bool b_Transmitida and the DateTime dt_FechaRegistro, to a column of the same name.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NC_DatoInicial")]
    public class Obj_NC_DatoInicial
    {
        public int i_Pk_DatoInicial { get; set; }
        public int i_Fk_Finca { get; set; }
        public DateTime dt_FechaRegistro { get; set; }
        public int i_Fk_Agencia { get; set; }
        public int i_Fk_Funcionario { get; set; }
        public int i_Year { get; set; }
        public decimal d_Fanegas { get; set; }
        public bool b_Transmitida { get; set; }
        public int iPK_Cafe { get; set; }
    }
}
