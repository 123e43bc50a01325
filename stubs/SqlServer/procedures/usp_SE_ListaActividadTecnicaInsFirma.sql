-- Stands in for SIDNEA's usp_SE_ListaActividadTecnicaInsFirma: a technique done for a plan activity, with its signature; returns the new id.
INSERT INTO SE_ListaActividadTecnica (i_Fk_ListaActividad, i_Fk_Tecnica, vc_Observaciones, dt_FechaInicio, dt_FechaFinal, i_Fk_Funcionario,
  b_Completado, vc_Recomendaciones, i_NumeroHoja, d_Latitud, d_Longitud, i_Fk_Usuario, img_Firma, vc_Origen)
VALUES (@i_Fk_ListaActividad, @i_Fk_Tecnica, @vc_Observaciones, @dt_FechaInicio, @dt_FechaFinal, @i_Fk_Funcionario,
  @b_Completado, @vc_Recomendaciones, @i_NumeroHoja, @d_Latitud, @d_Longitud, @iFk_Usuario, @img_Firma, 'APP');
SELECT last_insert_rowid() AS i_Pk_ListaActividadTecnica;
