-- Stands in for SIDNEA's usp_SE_HojaVisitaFincaInsFirma: a farm visit sheet sent by the app, with its signature; returns the new id.
INSERT INTO SE_HojaVisita (d_NumeroHoja, i_Fk_Agencia, dt_Fecha, vc_Recomendaciones, vc_Observaciones, i_Fk_Funcionario, i_Fk_Tecnica,
  i_Fk_Usuario, dt_Inicio, dt_Final, d_Area, i_Fk_Finca, d_Latitud, d_Longitud, i_Fk_Rubro, img_Firma, dt_FechaRegistro, vc_Origen)
VALUES (@d_NumeroHoja, @iFk_Agencia, @dt_Fecha, @vc_Recomendaciones, @vc_Observaciones, @iFk_Funcionario, @iFk_Tecnica,
  @iFk_Usuario, @dt_Inicio, @dt_Final, @d_Area, @iFk_Finca, @d_Latitud, @d_Logitud, @iFk_Rubro, @img_Firma, datetime('now', 'localtime'), 'APP');
SELECT last_insert_rowid() AS i_Pk_HojaVisita;
