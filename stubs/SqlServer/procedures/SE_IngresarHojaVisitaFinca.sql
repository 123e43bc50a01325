-- Stands in for ws_SIsQUARITEC.SE_IngresarHojaVisitaFinca: a farm visit sheet; returns the new id.
INSERT INTO SE_HojaVisita (d_NumeroHoja, i_Fk_Agencia, dt_Fecha, i_Fk_Productor, vc_Recomendaciones, vc_Observaciones, i_Fk_Funcionario,
  i_Fk_Tecnica, i_Fk_Rubro, dt_FechaRegistro, i_Fk_Usuario, d_Area, d_Latitud, d_Longitud, i_Fk_Finca, dt_Inicio, dt_Final, vc_Origen)
VALUES (@iPK_HojaMovil, @iFk_Agencia, @dt_Fecha, @iFk_Productor, @strRecomendacion, @strObservacion, @iFk_Funcionario,
  @iFk_Tecnica, @iFk_Rubro, @dt_FechaRegistro, @iFk_Usuario, @d_Area, @d_Latitud, @d_Longitud, @iFk_Finca, @dt_Inicio, @dt_Final, 'WS');
SELECT last_insert_rowid() AS i_Pk_HojaVisita;
