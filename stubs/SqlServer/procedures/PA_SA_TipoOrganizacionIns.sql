-- Stands in for ws_SIsQUARITEC.PA_SA_TipoOrganizacionIns: an organisation type of a Puente Agro record; returns the rows added.
INSERT INTO PA_SA_TipoOrganizacion (i_Fk_PuenteAgro, i_Fk_TipoOrganizacion, vc_Otro) VALUES (@i_Fk_PuenteAgro, @i_Fk_TipoOrganizacion, @str_Otro);
SELECT changes();
