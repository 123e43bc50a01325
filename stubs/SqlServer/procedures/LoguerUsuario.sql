-- Stands in for the MAG sign-in service's check (AutenticacionUsuariosMAG.LoguerUsuario): the officer's name when user and password match.
SELECT vc_NombreFuncionario || ' ' || vc_PrimerApellido || ' ' || vc_SegundoApellido AS NombreCompleto, vc_UsuarioAD, vc_Email
FROM SYS_Funcionario WHERE vc_UsuarioAD = @Usuario AND vc_Clave = @Clave;
