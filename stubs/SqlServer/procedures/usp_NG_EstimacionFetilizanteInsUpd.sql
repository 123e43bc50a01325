-- Stands in for SIDNEA's usp_NG_EstimacionFetilizanteInsUpd: one nitrogen fertiliser of an MRV evaluation, added or updated; returns its id.
UPDATE NG_EstimacionFetilizante SET i_PorcentajeNitrogeno = @i_PorcentajeNitrogeno, i_Cantidad = @i_Cantidad
WHERE i_Fk_DatosInicial = @i_Fk_DatosInicial AND i_Fk_Fertilizante = @i_Fk_Fertilizante;
INSERT INTO NG_EstimacionFetilizante (i_Fk_DatosInicial, i_Fk_Fertilizante, i_PorcentajeNitrogeno, i_Cantidad)
SELECT @i_Fk_DatosInicial, @i_Fk_Fertilizante, @i_PorcentajeNitrogeno, @i_Cantidad
WHERE NOT EXISTS (SELECT 1 FROM NG_EstimacionFetilizante WHERE i_Fk_DatosInicial = @i_Fk_DatosInicial AND i_Fk_Fertilizante = @i_Fk_Fertilizante);
SELECT i_Pk_EF FROM NG_EstimacionFetilizante WHERE i_Fk_DatosInicial = @i_Fk_DatosInicial AND i_Fk_Fertilizante = @i_Fk_Fertilizante;
