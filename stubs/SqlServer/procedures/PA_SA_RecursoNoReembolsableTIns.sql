-- Stands in for ws_SIsQUARITEC.PA_SA_RecursoNoReembolsableTIns: a non-refundable resource being applied for by a Puente Agro record; returns the rows changed.
INSERT OR IGNORE INTO PA_SA_RecursoNoReembolsable (i_Fk_PuenteAgro, i_Fk_Institucion) VALUES (@i_Fk_PuenteAgro, @i_Fk_Institucion);
UPDATE PA_SA_RecursoNoReembolsable SET b_Tramita = 1 WHERE i_Fk_PuenteAgro = @i_Fk_PuenteAgro AND i_Fk_Institucion = @i_Fk_Institucion;
SELECT changes();
