/*
 * Maps one NG_DatosInicial row. Integer ids link it to a finca, agencia, funcionario and actividad
 * pecuaria; it also holds a year and an evaluation date, vc_Actividad text, a decimal latitude and
 * longitude, and a separate planning year.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_DatosInicial")]
    public class Obj_NG_DatosInicial
    {


        public int i_Pk_DatosInicial { get; set; }

        public int i_Fk_Finca { get; set; }

        public int i_Fk_Agencia { get; set; }

        public int i_Fk_Funcionario { get; set; }

        public int i_Year { get; set; }

        public DateTime dt_FechaEvaluacion { get; set; }

        public int i_Fk_ActividadPecuaria { get; set; }

        /// <summary>
        /// A second integer key beside i_Pk_DatosInicial; nothing in this class ties the two values
        /// together.
        /// </summary>
        public int i_Pk_DatosInicialQUARITEC { get; set; }

        public string vc_Actividad { get; set; }

        public decimal d_Latitud { get; set; }

        public decimal d_Longitud { get; set; }

        public int i_YearPlanificacion { get; set; }

    }
}
