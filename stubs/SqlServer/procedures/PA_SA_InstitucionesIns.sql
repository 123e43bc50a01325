-- Stands in for ws_SIsQUARITEC.PA_SA_InstitucionesIns: a supporting institution of a Puente Agro record; returns the rows added.
INSERT INTO PA_SA_Instituciones (i_Fk_PuenteAgro, i_Fk_Institucion, vc_Otro) VALUES (@i_Fk_PuenteAgro, @i_Fk_Institucion, @str_Otro);
SELECT changes();
