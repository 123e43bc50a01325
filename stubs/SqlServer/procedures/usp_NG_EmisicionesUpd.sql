-- Stands in for SIDNEA's usp_NG_EmisicionesUpd: the emission data of an MRV evaluation.
UPDATE NG_EstimacionEmision SET i_VLP_Peso = @i_VLP_Peso, i_VLP_Produccion = @i_VLP_Produccion, i_VLP_Cantidad = @i_VLP_Cantidad,
  i_Fk_CP_Especie = @i_Fk_CP_Especie, i_CP_EspecieOtra = @i_CP_EspecieOtra, i_CP_FND = @i_CP_FND, i_CP_DIgestibilidad = @i_CP_DIgestibilidad,
  i_CF_Diesel = @i_CF_Diesel, i_CF_Regular = @i_CF_Regular, i_CF_LP = @i_CF_LP, i_AL_LitrosDia = @i_AL_LitrosDia, i_Caballos = @i_Caballos,
  i_AR_Habitan = @i_AR_Habitan, i_AR_Trabajan = @i_AR_Trabajan
WHERE i_Pk_EstimacionEmision = @i_Pk_EstimacionEmision AND i_FK_DatosInicial = @i_FK_DatosInicial;
