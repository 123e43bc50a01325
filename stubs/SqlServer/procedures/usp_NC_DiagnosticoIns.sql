-- Stands in for SIDNEA's usp_NC_DiagnosticoIns: the header of a CaldaNex coffee profile sent by the app; returns the new id.
INSERT INTO NC_Diagnostico (i_Fk_Finca, dt_FechaRegistro, i_Fk_Agencia, i_Fk_Funcionario, vc_Usuario)
VALUES (@i_Fk_Finca, @dt_FechaRegistro, @i_Fk_Agencia, @i_Fk_Funcionario, @vc_Usuario);
SELECT last_insert_rowid() AS i_Pk_NC_Diagnostico;
