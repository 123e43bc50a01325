-- Stands in for ws_SIsQUARITEC.PA_SA_SituacionesIns: a situation of a Puente Agro record; returns the rows added.
INSERT INTO PA_SA_Situaciones (i_Fk_PuenteAgro, i_Fk_Situacion) VALUES (@i_Fk_PuenteAgro, @i_Fk_Situacion);
SELECT changes();
