/*
 * Maps rows of vw_NivelFuncionario as one flat record. It merges a level assignment (its ids,
 * i_ValorNivel, state, and who registered and modified it and when) with the funcionario's cédula,
 * names, email and vc_UsuarioAD. It also carries the codes and names of an agency and a direction.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("vw_NivelFuncionario")]
    public class obj_NivelFuncionario
    {
        public int i_Pk_NivelFuncionario { get; set; }
        public int i_Fk_Nivel { get; set; }
        public int i_ValorNivel { get; set; }
        public string vc_Usuario { get; set; }
        public int i_Fk_Estado { get; set; }
        public string vc_UsuarioRegistro { get; set; }
        /// <summary>
        /// A non-nullable DateTime, as is dt_FechaModificacion, so a newly created object holds
        /// DateTime.MinValue in both.
        /// </summary>
        public DateTime dt_FechaRegistro { get; set; }
        public string vc_UsuarioModificacion { get; set; }
        public DateTime dt_FechaModificacion { get; set; }
        public int i_Fk_ValorAgencia { get; set; }
        public int i_Fk_ValorDireccion { get; set; }
        /// <summary>
        /// Both i_Fk_Funcionario and i_Pk_Funcionario are mapped; this class does not require them
        /// to be equal.
        /// </summary>
        public int i_Fk_Funcionario { get; set; }
        public string vc_Codigo { get; set; }
        public string vc_Nombre { get; set; }
        public string vc_Descripcion { get; set; }
        public string vc_Cedula { get; set; }
        public string vc_NombreFuncionario { get; set; }
        public string vc_PrimerApellido { get; set; }
        public string vc_SegundoApellido { get; set; }
        /// <summary>
        /// Has no vc_ prefix; because properties map to columns by name, renaming it changes the
        /// column it reads.
        /// </summary>
        public string NombreCompleto { get; set; }
        public string vc_Email { get; set; }
        public string vc_UsuarioAD { get; set; }
        public int i_Pk_Funcionario { get; set; }
        public string vc_NombreAgencia { get; set; }
        public string vc_CodigoAgencia { get; set; }
        public string vc_NombreDireccion { get; set; }
        public string vc_CodigoDireccion { get; set; }
    }
}
