/*
 * Maps one NG_ER_CercasVivas row linked to a DatosInicial record. It holds a decimal coordinate
 * pair, integer counts, a decimal diameter and height, and integer ids for tree type, poda,
 * propagation and function.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NG_ER_CercasVivas")]
    public class Obj_NG_ER_CercasVivas
    {
        public int i_Pk_ER_Cercas { get; set; }

        public int i_Fk_DatosInicial { get; set; }

        public int i_Fk_TipoArbol { get; set; }

        public decimal d_CercaLatitud { get; set; }

        public decimal d_CercaLongitud { get; set; }

        public int i_LongitudFinca { get; set; }

        public int i_ArbolesVivos { get; set; }

        public decimal d_Diametro { get; set; }

        public decimal d_Altura { get; set; }

        public int i_Fk_TipoPoda { get; set; }

        /// <summary>
        /// Matches by name the key of Obj_NG_Cat_TipoPropagacion; nothing in this class checks that
        /// the id exists.
        /// </summary>
        public int i_Fk_TipoPropagacion { get; set; }

        public int i_CantidadEspecies { get; set; }

        public int i_Estractos { get; set; }

        public int i_Fk_Funcion { get; set; }

        /// <summary>
        /// Text for the tree type, held beside the i_Fk_TipoArbol id.
        /// </summary>
        public string vc_TipoArbol { get; set; }
    }
}
