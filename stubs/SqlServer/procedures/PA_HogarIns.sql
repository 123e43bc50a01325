-- Stands in for ws_SIsQUARITEC.PA_HogarIns: a household member of a Puente Agro record; returns the new id.
INSERT INTO PA_Hogar (i_Fk_PuenteAgro, vc_Miembro, vc_Apellido1, vc_Apellido2, i_Fk_Parentesco, vc_Sexo, i_Edad, i_Year, i_Fk_Condicion,
  b_TrabajaFinca, i_HoraSemanal, vc_TrabajoRealiza, vc_Identificacion, i_Fk_EstadoCivil)
VALUES (@i_Fk_PuenteAgro, @str_Miembro, @str_Apellido1, @str_Apellido2, @i_Fk_Parentesco, @str_Sexo, @i_Edad, @i_Year, @i_Fk_Condicion,
  @b_TrabajaFinca, @i_HoraSemanal, @str_TrabajoRealiza, @str_Identificacion, @i_Fk_EstadoCivil);
SELECT last_insert_rowid() AS i_Pk_Hogar;
