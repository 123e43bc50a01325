-- Stands in for ws_SIsQUARITEC.PA_SA_RecursoNoReembolsableRIns: a non-refundable resource received by a Puente Agro record; returns the rows changed.
INSERT OR IGNORE INTO PA_SA_RecursoNoReembolsable (i_Fk_PuenteAgro, i_Fk_Institucion) VALUES (@i_Fk_PuenteAgro, @i_Fk_Institucion);
UPDATE PA_SA_RecursoNoReembolsable SET b_Recibio = 1 WHERE i_Fk_PuenteAgro = @i_Fk_PuenteAgro AND i_Fk_Institucion = @i_Fk_Institucion;
SELECT changes();
