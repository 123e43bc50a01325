-- Stands in for SIDNEA's usp_NG_ComposicionHatoIns: one animal group of an MRV herd; returns the new id.
INSERT INTO NG_ComposicionHato (i_Fk_DatosInicial, i_Fk_TipoAnimal, i_Peso, i_Cantidad, d_Concetrado)
VALUES (@i_Fk_DatosInicial, @i_Fk_TipoAnimal, @i_Peso, @i_Cantidad, @d_Concetrado);
SELECT last_insert_rowid() AS i_Pk_ComposicionHato;
