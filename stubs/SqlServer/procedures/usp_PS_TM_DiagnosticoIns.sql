-- Stands in for SIDNEA's usp_PS_TM_DiagnosticoIns: the header of a TuModelo diagnostic sent by the app; returns the new id.
INSERT INTO PS_TM_Diagnostico (i_Fk_Finca, dt_FechaRegistro, i_Fk_Agencia, i_Fk_Funcionario, vc_Usuario)
VALUES (@i_Fk_Finca, @dt_FechaRegistro, @i_Fk_Agencia, @i_Fk_Funcionario, @vc_Usuario);
SELECT last_insert_rowid() AS i_Pk_PS_Diagnostico;
