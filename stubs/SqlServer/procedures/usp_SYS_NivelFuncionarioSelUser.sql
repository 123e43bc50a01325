-- Stands in for SIDNEA's usp_SYS_NivelFuncionarioSelUser: an officer's level, agency and office, by user (AD) or cédula.
SELECT nf.i_Pk_NivelFuncionario, nf.i_Fk_Nivel, nf.i_Fk_Funcionario, nf.i_Fk_ValorAgencia, nf.i_Fk_ValorDireccion, nf.i_ValorNivel,
       nf.vc_Usuario, nf.i_Fk_Estado, nf.vc_UsuarioRegistro, nf.dt_FechaRegistro, nf.vc_UsuarioModificacion, nf.dt_FechaModificacion,
       n.vc_Codigo, n.vc_Nombre, n.vc_Descripcion, f.vc_Cedula, f.vc_NombreFuncionario, f.vc_PrimerApellido, f.vc_SegundoApellido,
       f.vc_NombreFuncionario || ' ' || f.vc_PrimerApellido || ' ' || f.vc_SegundoApellido AS NombreCompleto,
       f.vc_Email, f.vc_UsuarioAD, f.i_Pk_Funcionario, a.vc_NombreAgencia, a.vc_CodigoAgencia, d.vc_NombreDireccion, d.vc_CodigoDireccion
FROM SYS_NivelFuncionario nf
JOIN SYS_Funcionario f ON f.i_Pk_Funcionario = nf.i_Fk_Funcionario
JOIN SYS_Nivel n ON n.i_Pk_Nivel = nf.i_Fk_Nivel
LEFT JOIN SYS_Agencia a ON a.i_Pk_Agencia = nf.i_Fk_ValorAgencia
LEFT JOIN SYS_DireccionRegional d ON d.i_Pk_Direccion = nf.i_Fk_ValorDireccion
WHERE (@vc_Criterio = 'Usuario' AND f.vc_UsuarioAD = @vc_Busqueda)
   OR (@vc_Criterio = 'Cedula' AND f.vc_Cedula = @vc_Busqueda);
