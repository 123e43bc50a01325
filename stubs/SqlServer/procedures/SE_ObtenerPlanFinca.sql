-- Stands in for ws_SIsQUARITEC.SE_ObtenerPlanFinca: a farm plan as three tables. SE_PlanFinca reads them by position with
-- unboxing casts: T0 Int32 at 0,3,29,31,48 and Decimal at 23-25; T1 unused; T2 Int32 at 4 and 16.
SELECT d.i_Pk_Diagnostico, d.dt_Fecha AS dt_FechaDiagnostico, d.i_Fk_Funcionario, f.i_Pk_Finca AS i_Fk_Finca,   -- 0..3
  d.i_Fk_FincaProductor, d.vc_Estado, d.vc_UsuarioRegistro, d.dt_FechaRegistro, f.vc_NombreFinca, f.vc_NumeroPlano, -- 4..9
  f.i_Altitud, f.i_Fk_Distrito, f.i_Fk_Tenencia, f.vc_Caserio, d.vc_Objetivo, d.i_YearInicio, d.i_YearFinal,     -- 10..16
  d.vc_Observaciones, d.b_Activo, f.vc_DirFinca, f.vc_Distrito AS vc_DescripcionDistrito,                       -- 17..20
  f.vc_Canton AS vc_DescripcionCanton, f.vc_Provincia AS vc_DescripcionProvincia, f.d_Latitud, f.d_Longitud,     -- 21..24
  f.d_AreaTotal, p.vc_Identificacion,                                                                           -- 25, 26
  p.vc_Nombre || ' ' || p.vc_PrimerApellido || ' ' || p.vc_SegundoApellido AS vc_NombreProductor,                -- 27
  a.vc_CodigoAgencia, a.i_Pk_Agencia AS iPK_Agencia, a.vc_NombreAgencia, r.i_Pk_Direccion AS iPk_Direccion,     -- 28..31
  r.vc_NombreDireccion, r.vc_CodigoDireccion,                                                                   -- 32, 33
  u.vc_NombreFuncionario || ' ' || u.vc_PrimerApellido || ' ' || u.vc_SegundoApellido AS vc_NombreFuncionario,   -- 34
  p.vc_Sexo, p.dt_FechaNacimiento, p.vc_TipoIdentificacion, p.vc_Nombre, p.vc_PrimerApellido, p.vc_SegundoApellido, -- 35..40
  p.i_Celular, p.vc_Direccion, p.vc_Telefono, p.vc_Email, p.vc_Organizacion, u.vc_Email AS vc_EmailFuncionario,  -- 41..46
  u.vc_UsuarioAD, p.i_Pk_Productor AS i_Fk_Productor                                                           -- 47, 48
FROM SE_Diagnostico d
JOIN RPF_FincasProductores fp ON fp.i_Pk_FincaProductor = d.i_Fk_FincaProductor
JOIN RPF_Fincas f ON f.i_Pk_Finca = fp.i_Fk_Finca
JOIN RPF_Productores p ON p.i_Pk_Productor = fp.i_Fk_Productor
LEFT JOIN SYS_Agencia a ON a.i_Pk_Agencia = d.i_Fk_Agencia
LEFT JOIN SYS_DireccionRegional r ON r.i_Pk_Direccion = a.i_Fk_Direccion
LEFT JOIN SYS_Funcionario u ON u.i_Pk_Funcionario = d.i_Fk_Funcionario
WHERE d.i_Pk_Diagnostico = @iPK_Plan;

SELECT i_Pk_DiagnosticoProducto, i_Fk_Diagnostico, i_Fk_Rubro, vc_Rubro, d_Area, vc_Problema
FROM SE_DiagnosticoProducto WHERE i_Fk_Diagnostico = @iPK_Plan ORDER BY i_Pk_DiagnosticoProducto;

SELECT l.vc_Actividad, dp.vc_Rubro, l.vc_Tema, l.vc_EjeTematico, l.i_Pk_ListaActividad,                        -- 0..4
  l.i_Fk_DiagnosticoProducto, l.i_Fk_Tecnica, t.vc_NombreTecnica, t.i_Fk_Accion, c.vc_NombreAccion, l.vc_Meta,  -- 5..10
  l.dt_FechaInicio, l.dt_FechaFinal, l.i_Cantidad, l.b_Completado, dp.d_Area, l.i_Fk_Diagnostico,               -- 11..16
  d.i_Fk_FincaProductor, d.i_Fk_Funcionario, d.i_Fk_Agencia, d.vc_Estado, d.i_YearInicio, d.i_YearFinal,        -- 17..22
  l.vc_Problema                                                                                                 -- 23
FROM SE_ListaActividad l
JOIN SE_Diagnostico d ON d.i_Pk_Diagnostico = l.i_Fk_Diagnostico
LEFT JOIN SE_DiagnosticoProducto dp ON dp.i_Pk_DiagnosticoProducto = l.i_Fk_DiagnosticoProducto
LEFT JOIN Cat_SE_Tecnica t ON t.i_Pk_Tecnica = l.i_Fk_Tecnica
LEFT JOIN Cat_SE_Accion c ON c.i_Pk_Accion = t.i_Fk_Accion
WHERE l.i_Fk_Diagnostico = @iPK_Plan ORDER BY l.i_Pk_ListaActividad;
