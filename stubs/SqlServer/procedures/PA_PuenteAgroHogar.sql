-- Stands in for ws_SIsQUARITEC.PA_PuenteAgroHogar: the head of household of a Puente Agro record; returns the rows changed.
UPDATE PA_PuenteAgro SET vc_JefeHogar = @str_JefeHogar, vc_Apellido1 = @str_Apellido1, vc_Apellido2 = @str_Apellido2,
  vc_Identificacion = @str_Identificacion, vc_TipoIdentificacion = @str_TipoIdentificacion, dt_FechaNacimiento = @dt_FechaNacimiento,
  vc_Telefono = @str_Telefono, vc_Email = @str_Email, b_Residen = @b_Residen, i_Fk_Distrito = @i_Fk_Distrito, vc_Direccion = @str_Direccion,
  i_Fk_Etnia = @i_Fk_Etnia, i_Fk_NivelAprobado = @i_Fk_NivelAprobado, i_Fk_IngresoBruto = @i_Fk_IngresoBruto
WHERE i_Pk_PuenteAgro = @i_Pk_PuenteAgro;
SELECT changes();
