-- Stands in for ws_SIsQUARITEC.SE_ActualizarHojaVisita: changes a technique done for a plan activity; returns the rows changed.
UPDATE SE_ListaActividadTecnica SET i_Fk_ListaActividad = @i_Fk_ListaActividad, i_Fk_Tecnica = @i_Fk_Tecnica,
  vc_Observaciones = @str_Observaciones, dt_FechaInicio = @dt_FechaInicio, dt_FechaFinal = @dt_FechaFinal, i_Fk_Funcionario = @i_Fk_Funcionario,
  b_Completado = @b_Completado, vc_Recomendaciones = @str_Recomendaciones, i_NumeroHoja = @i_NumeroHoja
WHERE i_Pk_ListaActividadTecnica = @i_Pk_ListaActividadTecnica;
SELECT changes();
