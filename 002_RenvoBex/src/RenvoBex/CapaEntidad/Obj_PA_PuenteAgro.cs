/*
 * Maps one PA_PuenteAgro row. It holds name, identification and contact text, a birth date, yes/no
 * answers and integer ids for district, etnia, education level, income and financing source. It
 * also records registration data: two timestamps, the registering user, agency, funcionario and
 * state text. Obj_PA_Fincas and the PA_SA link classes refer to it through i_Fk_PuenteAgro.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_PuenteAgro")]
    public class Obj_PA_PuenteAgro
    {

        public int i_Pk_PuenteAgro { get; set; }


        public DateTime dt_FechaRegistro { get; set; }


        public string vc_JefeHogar { get; set; }


        public string vc_Apellido1 { get; set; }


        public string vc_Apellido2 { get; set; }


        /// <summary>
        /// Text rather than a number, so leading zeros and separators are kept;
        /// vc_TipoIdentificacion holds its kind as text too.
        /// </summary>
        public string vc_Identificacion { get; set; }


        public string vc_TipoIdentificacion { get; set; }


        /// <summary>
        /// A non-nullable DateTime, so it cannot be empty; a newly created object carries
        /// DateTime.MinValue until it is set.
        /// </summary>
        public DateTime dt_FechaNacimiento { get; set; }


        public string vc_Telefono { get; set; }


        public string vc_Email { get; set; }


        public Boolean b_Residen { get; set; }


        public int i_Fk_Distrito { get; set; }


        public string vc_Direccion { get; set; }


        public int i_Fk_Etnia { get; set; }


        public int i_Fk_NivelAprobado { get; set; }


        public int i_Fk_IngresoBruto { get; set; }


        public string vc_PrincipalLimitante { get; set; }


        /// <summary>
        /// Paired by name with vc_OtraFuenteFinancia; nothing here requires the text when the id is
        /// set.
        /// </summary>
        public int i_Fk_FuenteFinancia { get; set; }


        public string vc_OtraFuenteFinancia { get; set; }


        public Boolean b_BancaDesarrollo { get; set; }


        public string vc_Comentarios { get; set; }


        /// <summary>
        /// A second timestamp beside dt_FechaRegistro; the class sets neither of them.
        /// </summary>
        public DateTime dt_FechaSistema { get; set; }


        public string vc_UsuarioRegistra { get; set; }


        public int i_Fk_Agencia { get; set; }


        public int i_Fk_Funcionario { get; set; }

        public string vc_Dependencia { get; set; }

        public string vc_Estado { get; set; }

        public string vc_Categoria { get; set; }
    }
}
