/*
 * Maps one RPF_FincasProductores row that combines finca and productor data. It holds ids,
 * identification and name, a decimal location and area, and address text from distrito and canton
 * up to provincia plus caserio. It also carries agency and direction names and contact fields.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("RPF_FincasProductores")]
    public class Obj_RPF_FincasProductores
    {
        public int iPk_Fincas { get; set; }

        public int iFk_Productores { get; set; }

        public string vc_Identificacion { get; set; }

        public string vc_NombreProductor { get; set; }

        public decimal d_Latitud { get; set; }

        public decimal d_Longitud { get; set; }

        public decimal d_AreaTotal { get; set; }

        public string vc_DirFinca { get; set; }

        public string vc_DescripcionDistrito { get; set; }

        public string vc_DescripcionCanton { get; set; }

        public string vc_DescripcionProvincia { get; set; }

        public string vc_Caserio { get; set; }

        public string vc_NombreAgencia { get; set; }

        public string vc_NombreDireccion { get; set; }

        /// <summary>
        /// Stored as an int, so leading zeros are dropped and values above 2147483647 cannot be
        /// held.
        /// </summary>
        public int i_Celular { get; set; }

        public string vc_Email { get; set; }

        public int iPK_Agencia { get; set; }

        /// <summary>
        /// A third id beside iPk_Fincas and iFk_Productores; nothing here relates its value to
        /// theirs.
        /// </summary>
        public int iPk_FincaProductor { get; set; }
    }

}
