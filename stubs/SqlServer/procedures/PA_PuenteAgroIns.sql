-- Stands in for ws_SIsQUARITEC.PA_PuenteAgroIns: a new Puente Agro record; returns its id.
INSERT INTO PA_PuenteAgro (dt_FechaRegistro, vc_UsuarioRegistra, i_Fk_Agencia, i_Fk_Funcionario, vc_Dependencia)
VALUES (@dt_FechaRegistro, @str_UsuarioRegistra, @i_Fk_Agencia, @i_Fk_Funcionario, @str_Dependencia);
SELECT last_insert_rowid() AS i_Pk_PuenteAgro;
