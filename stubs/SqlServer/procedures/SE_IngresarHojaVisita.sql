-- Stands in for ws_SIsQUARITEC.SE_IngresarHojaVisita: a technique done for a plan activity; returns the new id.
INSERT INTO SE_ListaActividadTecnica (i_Fk_ListaActividad, i_Fk_Tecnica, vc_Observaciones, dt_FechaInicio, dt_FechaFinal, i_Fk_Funcionario,
  b_Completado, vc_Recomendaciones, i_NumeroHoja, vc_Origen)
VALUES (@i_Fk_ListaActividad, @i_Fk_Tecnica, @str_Observaciones, @dt_FechaInicio, @dt_FechaFinal, @i_Fk_Funcionario,
  @b_Completado, @str_Recomendaciones, @i_NumeroHoja, 'WS');
SELECT last_insert_rowid() AS i_Pk_ListaActividadTecnica;
