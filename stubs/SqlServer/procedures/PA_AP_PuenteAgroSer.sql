-- Stands in for ws_SIsQUARITEC.PA_AP_PuenteAgroSer: the support-services answers of a Puente Agro record; returns the rows changed.
UPDATE PA_PuenteAgro SET vc_PrincipalLimitante = @str_PrincipalLimitante, i_Fk_FuenteFinancia = @i_Fk_FuenteFinancia,
  vc_OtraFuenteFinancia = @str_OtraFuenteFinancia, b_BancaDesarrollo = @b_BancaDesarrollo, vc_Comentarios = @str_Comentarios
WHERE i_Pk_PuenteAgro = @i_Pk_PuenteAgro;
SELECT changes();
