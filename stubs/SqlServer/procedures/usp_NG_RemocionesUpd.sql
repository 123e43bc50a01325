-- Stands in for SIDNEA's usp_NG_RemocionesUpd: the removal data of an MRV evaluation.
UPDATE NG_EstimacionRemocion SET dt_RB_FechaMuestreo = @dt_RB_FechaMuestreo, d_RB_TotalArea = @d_RB_TotalArea, d_RB_Carbono = @d_RB_Carbono,
  d_RSP_Fecha = @d_RSP_Fecha, d_RSP_Latitud = @d_RSP_Latitud, d_RSP_Longitud = @d_RSP_Longitud, d_RSP_Area = @d_RSP_Area,
  d_RSP_Carbono = @d_RSP_Carbono, i_Fk_RSP_Densidad = @i_Fk_RSP_Densidad, i_RADF_Latitud = @i_RADF_Latitud, i_RADF_Longitud = @i_RADF_Longitud,
  i_RADF_Arboles = @i_RADF_Arboles, i_RADF_DAP = @i_RADF_DAP, i_RADF_Altura = @i_RADF_Altura, i_PAAP_Year = @i_PAAP_Year,
  i_PAAP_Diametro = @i_PAAP_Diametro, i_PAAP_Altura = @i_PAAP_Altura, i_Fk_PIC_Carbono = @i_Fk_PIC_Carbono, dt_RADF_Fecha = @dt_RADF_Fecha,
  f_RSP_gcm3Otro = @f_RSP_gcm3Otro, d_RSP_Nitrogeno = @d_RSP_Nitrogeno
WHERE i_Pk_EstimacionRemocion = @i_Pk_EstimacionRemocion AND i_Fk_DatosInicial = @i_Fk_DatosInicial;
