/*
 * Maps one NG_EstimacionEmision row for a DatosInicial record. Its fields fall into groups marked
 * by the prefixes VLP, CP, CF, AL and AR, plus i_Caballos. Every value is a whole number except
 * the species text.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_EstimacionEmision")]
    public class Obj_NG_EstimacionEmision
    {
        public int i_Pk_EstimacionEmision { get; set; }

        public int i_FK_DatosInicial { get; set; }

        public int i_VLP_Peso { get; set; }

        public int i_VLP_Produccion { get; set; }

        public int i_VLP_Cantidad { get; set; }

        public int i_Fk_CP_Especie { get; set; }

        /// <summary>
        /// Holds text despite its i_ prefix, so the CP group can carry a species name outside the
        /// i_Fk_CP_Especie id.
        /// </summary>
        public string i_CP_EspecieOtra { get; set; }

        public int i_CP_FND { get; set; }

        public int i_CP_DIgestibilidad { get; set; }

        public int i_CF_Diesel { get; set; }

        public int i_CF_Regular { get; set; }

        public int i_CF_LP { get; set; }

        public int i_AL_LitrosDia { get; set; }

        public int i_Caballos { get; set; }

        public int i_AR_Habitan { get; set; }

        public int i_AR_Trabajan { get; set; }
    }
}
