-- Stands in for ws_SIsQUARITEC.RPF_FincasSelStr: a producer's farms by cédula ('Identificacion'), farm id ('ID') or producer id
-- ('ID Productor'). RPF_FincaProductor reads the columns by position: 0,1,5-8,10-13,20,28,31,33-35,46,47.
SELECT p.i_Pk_Productor AS iFk_Productores, f.i_Pk_Finca AS iPk_Fincas, f.vc_NombreFinca, f.vc_NumeroPlano, f.i_Altitud,
  f.d_Latitud, f.d_Longitud, f.d_AreaTotal, f.vc_DirFinca, f.i_Fk_Distrito,                                      -- 5..9
  f.vc_Distrito AS vc_DescripcionDistrito, f.vc_Canton AS vc_DescripcionCanton, f.vc_Provincia AS vc_DescripcionProvincia,
  fp.i_Pk_FincaProductor AS iPk_FincaProductor, fp.b_Activo, fp.vc_UsuarioRegistro, fp.dt_FechaRegistro,          -- 13..16
  f.i_Fk_Tenencia, p.vc_TipoIdentificacion, p.vc_Direccion AS vc_DireccionProductor, f.vc_Caserio,                 -- 17..20
  p.vc_Nombre, p.vc_PrimerApellido, p.vc_SegundoApellido, p.vc_Sexo, p.dt_FechaNacimiento, p.vc_Organizacion,      -- 21..26
  a.i_Fk_Direccion, a.i_Pk_Agencia AS iPK_Agencia, a.vc_CodigoAgencia, d.i_Pk_Direccion, a.vc_NombreAgencia,       -- 27..31
  d.vc_CodigoDireccion, d.vc_NombreDireccion, p.vc_Identificacion,                                                -- 32..34
  p.vc_Nombre || ' ' || p.vc_PrimerApellido || ' ' || p.vc_SegundoApellido AS vc_NombreProductor,                  -- 35
  f.i_Fk_Agencia, fp.i_Fk_Finca, fp.i_Fk_Productor, f.vc_Distrito, f.vc_Canton, f.vc_Provincia,                    -- 36..41
  f.vc_NombreFinca AS vc_Finca, p.vc_Telefono, p.vc_Telefono AS vc_TelefonoHabitacion, p.vc_Direccion,             -- 42..45
  p.i_Celular, p.vc_Email                                                                                        -- 46, 47
FROM RPF_FincasProductores fp
JOIN RPF_Fincas f ON f.i_Pk_Finca = fp.i_Fk_Finca
JOIN RPF_Productores p ON p.i_Pk_Productor = fp.i_Fk_Productor
LEFT JOIN SYS_Agencia a ON a.i_Pk_Agencia = f.i_Fk_Agencia
LEFT JOIN SYS_DireccionRegional d ON d.i_Pk_Direccion = a.i_Fk_Direccion
WHERE (@strCriterio = 'Identificacion' AND replace(p.vc_Identificacion, '-', '') = replace(@strBusqueda, '-', ''))
   OR (@strCriterio = 'ID' AND f.i_Pk_Finca = CAST(@strBusqueda AS INTEGER))
   OR (@strCriterio = 'ID Productor' AND p.i_Pk_Productor = CAST(@strBusqueda AS INTEGER))
ORDER BY f.i_Pk_Finca;
