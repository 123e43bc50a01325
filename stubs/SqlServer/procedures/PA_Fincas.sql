-- Stands in for ws_SIsQUARITEC.PA_Fincas: the farm data of a Puente Agro record, added or replaced; returns the rows changed.
INSERT OR REPLACE INTO PA_DatosFinca VALUES (@i_PK_DatosFinca, @i_Fk_Tenencia, @f_Extension, @f_Cultivos, @f_Pastos, @f_Bosques, @f_Otras,
  @b_ProduceTerreno, @b_Asalariado, @b_CuentaPropia, @b_LimitacionFisica, @b_FaltaRecursos, @b_Otro, @str_OtroCual, @b_IniciarProyecto,
  @str_Proyecto, @b_ActividadFortalecer, @str_ActividadFortalecer, @b_ActividadAdicional, @str_ActividadAdicional, @i_Fk_RubroPrincipal,
  @i_Fk_RPF_Finca, @d_Latitud, @d_Longitud, @i_Altitud, @i_Distrito, @str_Direccion, @i_Fk_YearProducir, @i_Fk_MensualGastos,
  @i_Fk_MensualVentas, @b_Contratan, @i_HombreP, @i_MujerP, @i_HombreT, @i_MujerT);
SELECT changes();
