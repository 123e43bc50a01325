-- Stands in for SIDNEA's usp_NG_ER_CercasVivasIns: one live fence of an MRV evaluation; returns the new id.
INSERT INTO NG_ER_CercasVivas (i_Fk_DatosInicial, i_Fk_TipoArbol, d_CercaLatitud, d_CercaLongitud, i_LongitudFinca, i_ArbolesVivos,
  d_Diametro, d_Altura, i_Fk_TipoPoda, i_Fk_TipoPropagacion, i_CantidadEspecies, i_Estractos, i_Fk_Funcion)
VALUES (@i_Fk_DatosInicial, @i_Fk_TipoArbol, @d_CercaLatitud, @d_CercaLongitud, @i_LongitudFinca, @i_ArbolesVivos,
  @d_Diametro, @d_Altura, @i_Fk_TipoPoda, @i_Fk_TipoPropagacion, @i_CantidadEspecies, @i_Estractos, @i_Fk_Funcion);
SELECT last_insert_rowid() AS i_Pk_ER_Cercas;
