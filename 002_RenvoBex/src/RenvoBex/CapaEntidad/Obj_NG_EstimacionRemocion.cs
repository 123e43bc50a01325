/*
 * Maps one NG_EstimacionRemocion row for a DatosInicial record in three groups, set apart by the
 * comments and by the prefixes RB, RSP and RADF. Each group has its own date, and the RSP and RADF
 * groups each carry their own decimal coordinates.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_EstimacionRemocion")]
    public class Obj_NG_EstimacionRemocion
    {
        //RBiomasa de la cobertura
        public int i_Pk_EstimacionRemocion { get; set; }

        public int i_Fk_DatosInicial { get; set; }

        public DateTime dt_RB_FechaMuestreo { get; set; }

        public decimal d_RB_TotalArea { get; set; }

        public decimal d_RB_Carbono { get; set; }

        //Rendimiento Sistema Productivo
        public DateTime dt_RSP_Fecha { get; set; }

        public decimal d_RSP_Latitud { get; set; }

        public decimal d_RSP_Longitud { get; set; }

        public decimal d_RSP_Area { get; set; }

        //Remocion por arboles dentro de fincas
        public decimal i_RADF_Latitud { get; set; }

        public decimal i_RADF_Longitud { get; set; }

        public int i_RADF_Arboles { get; set; }

        public DateTime dt_RADF_Fecha { get; set; }

        public int i_RADF_DAP { get; set; }

        /// <summary>
        /// An integer, so the RADF height holds only whole numbers, while d_Altura in
        /// Obj_NG_ER_Arboles is decimal.
        /// </summary>
        public int i_RADF_Altura { get; set; }
    }
}
