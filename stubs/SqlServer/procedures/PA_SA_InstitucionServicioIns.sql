-- Stands in for ws_SIsQUARITEC.PA_SA_InstitucionServicioIns: a service received from an institution of a Puente Agro record; returns the rows added.
INSERT INTO PA_SA_InstitucionServicio (i_Fk_PuenteAgro, i_Fk_InstitucionServicio, vc_Otro) VALUES (@i_Fk_PuenteAgro, @i_Fk_InstitucionServicio, @str_Otro);
SELECT changes();
