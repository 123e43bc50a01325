-- Stands in for SIDNEA's usp_NG_DatosInicialInsAPP: an MRV evaluation header sent by the app, with its empty emission and
-- removal estimates; returns the three new ids by name.
INSERT INTO NG_DatosInicial (i_Fk_Finca, i_Fk_Agencia, i_Fk_Funcionario, i_Year, dt_FechaEvaluacion, i_Fk_ActividadPecuaria,
  i_YearPlanificacion, d_LatitudAPP, d_LongitudAPP)
VALUES (@i_Fk_Finca, @i_Fk_Agencia, @i_Fk_Funcionario, @i_Year, @dt_FechaEvaluacion, @i_Fk_ActividadPecuaria,
  @i_YearPlanificacion, @d_LatitudAPP, @d_LongitudAPP);
INSERT INTO NG_EstimacionEmision (i_FK_DatosInicial) VALUES (last_insert_rowid());
INSERT INTO NG_EstimacionRemocion (i_Fk_DatosInicial) SELECT i_FK_DatosInicial FROM NG_EstimacionEmision WHERE rowid = last_insert_rowid();
SELECT e.i_FK_DatosInicial AS i_Pk_DatosInicial, e.i_Pk_EstimacionEmision, r.i_Pk_EstimacionRemocion
FROM NG_EstimacionRemocion r JOIN NG_EstimacionEmision e ON e.i_FK_DatosInicial = r.i_Fk_DatosInicial
WHERE r.rowid = last_insert_rowid();
