-- Stands in for ws_SIsQUARITEC.PA_SA_RegActProductivaIns: a productive activity of a Puente Agro record; returns the rows added.
INSERT INTO PA_SA_RegActProductiva (i_Fk_TipoProduccion, i_Fk_PuenteAgro) VALUES (@i_Fk_TipoProduccion, @i_Fk_PuenteAgro);
SELECT changes();
