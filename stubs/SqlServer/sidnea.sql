-- Stands in for the schema and data of the ministry's SQL Server database SIDNEA: the catalogues and rows the app
-- reads (officer, regional office, agency, producers, farms, a farm plan) and empty tables for what the app sends.
-- Run by SidneaServer when it creates a fresh SQLite file. Declared types drive the TDS column types.

-- Officers and where they work (read by usp_SYS_NivelFuncionarioSelUser, checked by LoguerUsuario)
CREATE TABLE SYS_DireccionRegional (i_Pk_Direccion INTEGER PRIMARY KEY, vc_CodigoDireccion NVARCHAR(10), vc_NombreDireccion NVARCHAR(100));
CREATE TABLE SYS_Agencia (i_Pk_Agencia INTEGER PRIMARY KEY, i_Fk_Direccion INT, vc_CodigoAgencia NVARCHAR(10), vc_NombreAgencia NVARCHAR(100));
CREATE TABLE SYS_Funcionario (i_Pk_Funcionario INTEGER PRIMARY KEY, vc_Cedula NVARCHAR(20), vc_NombreFuncionario NVARCHAR(50),
  vc_PrimerApellido NVARCHAR(50), vc_SegundoApellido NVARCHAR(50), vc_Email NVARCHAR(100), vc_UsuarioAD NVARCHAR(50), vc_Clave NVARCHAR(50));
CREATE TABLE SYS_Nivel (i_Pk_Nivel INTEGER PRIMARY KEY, vc_Codigo NVARCHAR(10), vc_Nombre NVARCHAR(50), vc_Descripcion NVARCHAR(200));
CREATE TABLE SYS_NivelFuncionario (i_Pk_NivelFuncionario INTEGER PRIMARY KEY, i_Fk_Nivel INT, i_Fk_Funcionario INT, i_ValorNivel INT,
  i_Fk_ValorAgencia INT, i_Fk_ValorDireccion INT, vc_Usuario NVARCHAR(50), i_Fk_Estado INT, vc_UsuarioRegistro NVARCHAR(50),
  dt_FechaRegistro DATETIME, vc_UsuarioModificacion NVARCHAR(50), dt_FechaModificacion DATETIME);

INSERT INTO SYS_DireccionRegional VALUES (1, 'DRCO', 'Dirección Regional Central Occidental');
INSERT INTO SYS_Agencia VALUES (1, 1, 'AEA-GRE', 'Agencia de Grecia');
INSERT INTO SYS_Funcionario VALUES (1, '204560789', 'Juan', 'Pérez', 'Rojas', 'jperez@mag.go.cr', 'jperez', 'Clave123');
INSERT INTO SYS_Nivel VALUES (3, 'AGE', 'Agencia', 'Extensionista de una agencia de extensión agropecuaria');
INSERT INTO SYS_NivelFuncionario VALUES (1, 3, 1, 1, 1, 1, 'jperez', 1, 'admin', '2024-01-15 08:00:00', NULL, NULL);
-- A second officer, of another agency (user amora, password Clave456: "Cambiar Usuario")
INSERT INTO SYS_Agencia VALUES (2, 1, 'AEA-SRA', 'Agencia de San Ramón');
INSERT INTO SYS_Funcionario VALUES (2, '1-0987-0654', 'Ana', 'Mora', 'Castro', 'amora@mag.go.cr', 'amora', 'Clave456');
INSERT INTO SYS_NivelFuncionario VALUES (2, 3, 2, 2, 2, 1, 'amora', 1, 'admin', '2024-01-15 08:00:00', NULL, NULL);

-- Producers and their farms (read by RPF_FincasSelStr and SE_ObtenerPlanFinca)
CREATE TABLE RPF_Productores (i_Pk_Productor INTEGER PRIMARY KEY, vc_Identificacion NVARCHAR(20), vc_TipoIdentificacion NVARCHAR(20),
  vc_Nombre NVARCHAR(50), vc_PrimerApellido NVARCHAR(50), vc_SegundoApellido NVARCHAR(50), vc_Sexo NVARCHAR(1), dt_FechaNacimiento DATETIME,
  vc_Telefono NVARCHAR(20), i_Celular INT, vc_Email NVARCHAR(100), vc_Direccion NVARCHAR(200), vc_Organizacion NVARCHAR(100));
CREATE TABLE RPF_Fincas (i_Pk_Finca INTEGER PRIMARY KEY, vc_NombreFinca NVARCHAR(100), vc_NumeroPlano NVARCHAR(30), d_Latitud DECIMAL(12,8),
  d_Longitud DECIMAL(12,8), d_AreaTotal DECIMAL(12,2), i_Altitud INT, vc_DirFinca NVARCHAR(200), i_Fk_Distrito INT, vc_Distrito NVARCHAR(50),
  vc_Canton NVARCHAR(50), vc_Provincia NVARCHAR(50), vc_Caserio NVARCHAR(50), i_Fk_Tenencia INT, i_Fk_Agencia INT);
CREATE TABLE RPF_FincasProductores (i_Pk_FincaProductor INTEGER PRIMARY KEY, i_Fk_Finca INT, i_Fk_Productor INT, b_Activo BIT,
  vc_UsuarioRegistro NVARCHAR(50), dt_FechaRegistro DATETIME);

INSERT INTO RPF_Productores VALUES
  (1, '203450678', 'Cédula física', 'María Fernanda', 'Alfaro', 'Solís', 'F', '1978-05-12', '2444-1122', 88123456, 'mfalfaro@correo.cr', 'San Isidro de Grecia', 'Coopevictoria R.L.'),
  (2, '205670890', 'Cédula física', 'José Luis', 'Rodríguez', 'Vargas', 'M', '1965-11-03', '2494-3344', 87654321, 'jlrodriguez@correo.cr', 'Puente de Piedra de Grecia', 'Asociación de Productores de Puente de Piedra');
INSERT INTO RPF_Fincas VALUES
  (11, 'La Esperanza', 'A-1234567-2010', 10.10412, -84.27651, 5.50, 1150, '200 m norte de la escuela de San Isidro', 202, 'San Isidro', 'Grecia', 'Alajuela', 'Rincón de Salas', 1, 1),
  (12, 'El Roble', 'A-7654321-2015', 10.04218, -84.33977, 3.25, 950, 'Del templo católico 1 km al oeste', 206, 'Puente de Piedra', 'Grecia', 'Alajuela', 'Rosales', 1, 1);
INSERT INTO RPF_FincasProductores VALUES (21, 11, 1, 1, 'jperez', '2023-03-01 09:00:00'), (22, 12, 2, 1, 'jperez', '2023-04-10 10:30:00');

-- A farm plan (diagnóstico) with its products and two activities, each with a planned technique (catalogue ids as the phone's)
CREATE TABLE Cat_SE_Accion (i_Pk_Accion INTEGER PRIMARY KEY, vc_NombreAccion NVARCHAR(100));
CREATE TABLE Cat_SE_Tecnica (i_Pk_Tecnica INTEGER PRIMARY KEY, i_Fk_Accion INT, vc_NombreTecnica NVARCHAR(100));
CREATE TABLE SE_Diagnostico (i_Pk_Diagnostico INTEGER PRIMARY KEY, i_Fk_FincaProductor INT, i_Fk_Funcionario INT, i_Fk_Agencia INT,
  dt_Fecha DATETIME, vc_Estado NVARCHAR(20), vc_Objetivo NVARCHAR(300), i_YearInicio INT, i_YearFinal INT, vc_Observaciones NVARCHAR(500),
  b_Activo BIT, vc_UsuarioRegistro NVARCHAR(50), dt_FechaRegistro DATETIME);
CREATE TABLE SE_DiagnosticoProducto (i_Pk_DiagnosticoProducto INTEGER PRIMARY KEY, i_Fk_Diagnostico INT, i_Fk_Rubro INT, vc_Rubro NVARCHAR(50),
  d_Area DECIMAL(12,2), vc_Problema NVARCHAR(300));
CREATE TABLE SE_ListaActividad (i_Pk_ListaActividad INTEGER PRIMARY KEY, i_Fk_Diagnostico INT, i_Fk_DiagnosticoProducto INT,
  i_Fk_Tecnica INT, vc_Actividad NVARCHAR(200), vc_Tema NVARCHAR(100), vc_EjeTematico NVARCHAR(100), vc_Meta NVARCHAR(200),
  dt_FechaInicio DATETIME, dt_FechaFinal DATETIME, i_Cantidad INT, b_Completado BIT, vc_Problema NVARCHAR(300));

INSERT INTO Cat_SE_Accion VALUES (1, 'Visita a finca'), (2, 'Capacitación'), (3, 'Actividad grupal');
INSERT INTO Cat_SE_Tecnica VALUES (1, 1, 'Asesoría técnica individual'), (2, 1, 'Diagnóstico de finca'), (3, 1, 'Seguimiento del plan de finca'),
  (4, 2, 'Charla'), (5, 2, 'Taller práctico'), (6, 2, 'Demostración de método'), (7, 3, 'Gira de intercambio'), (8, 3, 'Día de campo');
INSERT INTO SE_Diagnostico VALUES (1, 21, 1, 1, '2024-02-05 08:30:00', 'Aprobado', 'Mejorar la productividad y la resiliencia del cafetal',
  2024, 2026, 'Plan elaborado con la productora', 1, 'jperez', '2024-02-05 08:30:00');
INSERT INTO SE_DiagnosticoProducto VALUES (1, 1, 1, 'Café', 4.00, 'Baja productividad del cafetal'),
  (2, 1, 3, 'Aguacate', 1.50, 'Fruta pequeña por falta de nutrición');
INSERT INTO SE_ListaActividad VALUES
  (11, 1, 1, 1, 'Análisis de suelo y plan de fertilización', 'Manejo de suelos', 'Producción sostenible', 'Un análisis de suelo por lote', '2024-03-01', '2024-06-30', 2, 0,
   'Baja productividad por acidez del suelo'),
  (12, 1, 1, 5, 'Manejo integrado de la roya', 'Sanidad vegetal', 'Adaptación al cambio climático', 'Incidencia de roya menor al 5 %', '2024-04-01', '2024-12-15', 3, 0,
   'Alta incidencia de roya (Hemileia vastatrix)');

-- Visit sheets and techniques sent by the app (usp_SE_*InsFirma) and by the web service (SE_*HojaVisita*)
CREATE TABLE SE_HojaVisita (i_Pk_HojaVisita INTEGER PRIMARY KEY, d_NumeroHoja DECIMAL(18,0), i_Fk_Agencia INT, dt_Fecha DATETIME,
  i_Fk_Productor INT, vc_Recomendaciones NVARCHAR(4000), vc_Observaciones NVARCHAR(4000), i_Fk_Funcionario INT, i_Fk_Tecnica INT,
  i_Fk_Rubro INT, dt_FechaRegistro DATETIME, i_Fk_Usuario INT, d_Area DECIMAL(12,2), d_Latitud DECIMAL(12,8), d_Longitud DECIMAL(12,8),
  i_Fk_Finca INT, dt_Inicio DATETIME, dt_Final DATETIME, img_Firma IMAGE, vc_Origen NVARCHAR(10));
CREATE TABLE SE_ListaActividadTecnica (i_Pk_ListaActividadTecnica INTEGER PRIMARY KEY, i_Fk_ListaActividad INT, i_Fk_Tecnica INT,
  vc_Observaciones NVARCHAR(4000), dt_FechaInicio DATETIME, dt_FechaFinal DATETIME, i_Fk_Funcionario INT, b_Completado BIT,
  vc_Recomendaciones NVARCHAR(4000), i_NumeroHoja INT, d_Latitud DECIMAL(12,8), d_Longitud DECIMAL(12,8), i_Fk_Usuario INT, img_Firma IMAGE,
  vc_Origen NVARCHAR(10));

-- CaldaNex (NC) and TuModelo (PS_TM) diagnostics and their answers
CREATE TABLE NC_Diagnostico (i_Pk_NC_Diagnostico INTEGER PRIMARY KEY, i_Fk_Finca INT, dt_FechaRegistro DATETIME, i_Fk_Agencia INT,
  i_Fk_Funcionario INT, vc_Usuario NVARCHAR(50));
CREATE TABLE NC_Respuestas (i_Pk_NC_Respuesta INTEGER PRIMARY KEY, i_Fk_NC_PerfilProductor INT, i_Fk_HGE_Pregunta INT,
  i_FK_HGE_TipoRespuesta INT, vc_Respuesta NVARCHAR(500));
CREATE TABLE PS_TM_Diagnostico (i_Pk_PS_Diagnostico INTEGER PRIMARY KEY, i_Fk_Finca INT, dt_FechaRegistro DATETIME, i_Fk_Agencia INT,
  i_Fk_Funcionario INT, vc_Usuario NVARCHAR(50));
CREATE TABLE PS_TM_Respuestas (i_Pk_PS_Respuesta INTEGER PRIMARY KEY, i_Fk_PS_Diagnostico INT, i_Fk_HGE_Pregunta INT,
  i_FK_HGE_TipoRespuesta INT, vc_Respuesta NVARCHAR(500));

-- NAMA Ganadería MRV: header, emissions, removals and their details
CREATE TABLE NG_DatosInicial (i_Pk_DatosInicial INTEGER PRIMARY KEY, i_Fk_Finca INT, i_Fk_Agencia INT, i_Fk_Funcionario INT, i_Year INT,
  dt_FechaEvaluacion DATETIME, i_Fk_ActividadPecuaria INT, i_YearPlanificacion INT, d_LatitudAPP DECIMAL(12,8), d_LongitudAPP DECIMAL(12,8));
CREATE TABLE NG_EstimacionEmision (i_Pk_EstimacionEmision INTEGER PRIMARY KEY, i_FK_DatosInicial INT, i_VLP_Peso INT, i_VLP_Produccion INT,
  i_VLP_Cantidad INT, i_Fk_CP_Especie INT, i_CP_EspecieOtra NVARCHAR(100), i_CP_FND INT, i_CP_DIgestibilidad INT, i_CF_Diesel INT,
  i_CF_Regular INT, i_CF_LP INT, i_AL_LitrosDia INT, i_Caballos INT, i_AR_Habitan INT, i_AR_Trabajan INT);
CREATE TABLE NG_EstimacionRemocion (i_Pk_EstimacionRemocion INTEGER PRIMARY KEY, i_Fk_DatosInicial INT, dt_RB_FechaMuestreo DATETIME,
  d_RB_TotalArea DECIMAL(12,2), d_RB_Carbono DECIMAL(12,4), d_RSP_Fecha DATETIME, d_RSP_Latitud DECIMAL(12,8), d_RSP_Longitud DECIMAL(12,8),
  d_RSP_Area DECIMAL(12,2), d_RSP_Carbono DECIMAL(12,4), i_Fk_RSP_Densidad INT, i_RADF_Latitud DECIMAL(12,8), i_RADF_Longitud DECIMAL(12,8),
  i_RADF_Arboles DECIMAL(12,2), i_RADF_DAP INT, i_RADF_Altura INT, i_PAAP_Year INT, i_PAAP_Diametro INT, i_PAAP_Altura INT,
  i_Fk_PIC_Carbono INT, dt_RADF_Fecha DATETIME, f_RSP_gcm3Otro DECIMAL(12,4), d_RSP_Nitrogeno DECIMAL(12,4));
CREATE TABLE NG_ER_Arboles (i_Pk_ER_Arbol INTEGER PRIMARY KEY, i_Fk_EstimacionRemocion INT, vc_Placa NVARCHAR(20), d_Altura DECIMAL(12,2), i_DAP INT);
CREATE TABLE NG_ComposicionHato (i_Pk_ComposicionHato INTEGER PRIMARY KEY, i_Fk_DatosInicial INT, i_Fk_TipoAnimal INT, i_Peso INT,
  i_Cantidad INT, d_Concetrado DECIMAL(12,2));
CREATE TABLE NG_ER_CercasVivas (i_Pk_ER_Cercas INTEGER PRIMARY KEY, i_Fk_DatosInicial INT, i_Fk_TipoArbol INT, d_CercaLatitud DECIMAL(12,8),
  d_CercaLongitud DECIMAL(12,8), i_LongitudFinca INT, i_ArbolesVivos INT, d_Diametro DECIMAL(12,2), d_Altura DECIMAL(12,2), i_Fk_TipoPoda INT,
  i_Fk_TipoPropagacion INT, i_CantidadEspecies INT, i_Estractos INT, i_Fk_Funcion INT);
CREATE TABLE NG_EstimacionFetilizante (i_Pk_EF INTEGER PRIMARY KEY, i_Fk_DatosInicial INT, i_Fk_Fertilizante INT,
  i_PorcentajeNitrogeno INT, i_Cantidad DECIMAL(12,2));

-- Puente Agro (sent through the web service ws_SIsQUARITEC)
CREATE TABLE PA_PuenteAgro (i_Pk_PuenteAgro INTEGER PRIMARY KEY, dt_FechaRegistro DATETIME, vc_UsuarioRegistra NVARCHAR(50), i_Fk_Agencia INT,
  i_Fk_Funcionario INT, vc_Dependencia NVARCHAR(100), vc_JefeHogar NVARCHAR(50), vc_Apellido1 NVARCHAR(50), vc_Apellido2 NVARCHAR(50),
  vc_Identificacion NVARCHAR(20), vc_TipoIdentificacion NVARCHAR(20), dt_FechaNacimiento DATETIME, vc_Telefono NVARCHAR(20),
  vc_Email NVARCHAR(100), b_Residen BIT, i_Fk_Distrito INT, vc_Direccion NVARCHAR(200), i_Fk_Etnia INT, i_Fk_NivelAprobado INT,
  i_Fk_IngresoBruto INT, vc_PrincipalLimitante NVARCHAR(500), i_Fk_FuenteFinancia INT, vc_OtraFuenteFinancia NVARCHAR(100),
  b_BancaDesarrollo BIT, vc_Comentarios NVARCHAR(1000));
CREATE TABLE PA_DatosFinca (i_Pk_DatosFinca INTEGER PRIMARY KEY, i_Fk_Tenencia INT, f_Extension DECIMAL(12,2), f_Cultivos DECIMAL(12,2),
  f_Pastos DECIMAL(12,2), f_Bosques DECIMAL(12,2), f_Otras DECIMAL(12,2), b_ProduceTerreno BIT, b_Asalariado BIT, b_CuentaPropia BIT,
  b_LimitacionFisica BIT, b_FaltaRecursos BIT, b_Otro BIT, vc_OtroCual NVARCHAR(200), b_IniciarProyecto BIT, vc_Proyecto NVARCHAR(200),
  b_ActividadFortalecer BIT, vc_ActividadFortalecer NVARCHAR(200), b_ActividadAdicional BIT, vc_ActividadAdicional NVARCHAR(200),
  i_Fk_RubroPrincipal INT, i_Fk_RPF_Finca INT, d_Latitud DECIMAL(12,8), d_Longitud DECIMAL(12,8), i_Altitud INT, i_Fk_Distrito INT,
  vc_Direccion NVARCHAR(200), i_Fk_YearProducir INT, i_Fk_MensualGastos INT, i_Fk_MensualVentas INT, b_Contratan BIT,
  i_HombreP INT, i_MujerP INT, i_HombreT INT, i_MujerT INT);
CREATE TABLE PA_Hogar (i_Pk_Hogar INTEGER PRIMARY KEY, i_Fk_PuenteAgro INT, vc_Miembro NVARCHAR(50), vc_Apellido1 NVARCHAR(50),
  vc_Apellido2 NVARCHAR(50), i_Fk_Parentesco INT, vc_Sexo NVARCHAR(1), i_Edad INT, i_Year INT, i_Fk_Condicion INT, b_TrabajaFinca BIT,
  i_HoraSemanal INT, vc_TrabajoRealiza NVARCHAR(200), vc_Identificacion NVARCHAR(20), i_Fk_EstadoCivil INT);
CREATE TABLE PA_AP_Cultivos (i_Pk_Cultivo INTEGER PRIMARY KEY, i_Fk_DatosFinca INT, i_Fk_Rubro INT, f_Area DECIMAL(12,2),
  f_ProCantidad DECIMAL(12,2), i_Fk_UnidadMedida INT, i_Fk_Periodo INT, i_Fk_Destino INT, i_Fk_Canal INT);
CREATE TABLE PA_AP_Pecuarias (i_Pk_Pecuaria INTEGER PRIMARY KEY, i_Fk_DatosFinca INT, i_Macho INT, i_Hembra INT, i_Fk_UnidadPecuaria INT,
  i_Fk_Proposito INT, i_Fk_Destino INT, i_Fk_Canal INT);
CREATE TABLE PA_AP_Acuicolas (i_Pk_Acuicola INTEGER PRIMARY KEY, i_Fk_DatosFinca INT, i_Fk_Especie INT, f_Cantidad DECIMAL(12,2),
  i_Fk_UnidadMedida INT, i_Fk_Periodo INT, i_Fk_Destino INT, i_Fk_Canal INT);
CREATE TABLE PA_AP_Apicolas (i_Pk_Apicola INTEGER PRIMARY KEY, i_Fk_DatosFinca INT, i_Fk_ProductoApicola INT, f_Cantidad DECIMAL(12,2),
  i_Fk_UnidadMedida INT, i_Fk_Periodo INT, i_Fk_Destino INT, i_Fk_Canal INT);
CREATE TABLE PA_AP_Agroindustrial (i_Pk_Agroindustrial INTEGER PRIMARY KEY, i_Fk_DatosFinca INT, vc_Producto NVARCHAR(100),
  f_Cantidad DECIMAL(12,2), i_Fk_UnidadMedida INT, i_Fk_Periodo INT, i_Fk_Destino INT, i_Fk_Canal INT);
CREATE TABLE PA_SA_TipoOrganizacion (i_Pk_SA_TipoOrganizacion INTEGER PRIMARY KEY, i_Fk_PuenteAgro INT, i_Fk_TipoOrganizacion INT, vc_Otro NVARCHAR(200));
CREATE TABLE PA_SA_RegActProductiva (i_Pk_SA_RegActProductiva INTEGER PRIMARY KEY, i_Fk_TipoProduccion INT, i_Fk_PuenteAgro INT);
CREATE TABLE PA_SA_Situaciones (i_Pk_SA_Situacion INTEGER PRIMARY KEY, i_Fk_PuenteAgro INT, i_Fk_Situacion INT);
CREATE TABLE PA_SA_Instituciones (i_Pk_SA_Institucion INTEGER PRIMARY KEY, i_Fk_PuenteAgro INT, i_Fk_Institucion INT, vc_Otro NVARCHAR(200));
CREATE TABLE PA_SA_InstitucionServicio (i_Pk_SA_InstitucionServicio INTEGER PRIMARY KEY, i_Fk_PuenteAgro INT, i_Fk_InstitucionServicio INT,
  vc_Otro NVARCHAR(200));
CREATE TABLE PA_SA_RecursoNoReembolsable (i_Pk_SA_RecursoNoReembolsable INTEGER PRIMARY KEY, i_Fk_PuenteAgro INT, i_Fk_Institucion INT,
  b_Tramita BIT DEFAULT 0, b_Recibio BIT DEFAULT 0, UNIQUE (i_Fk_PuenteAgro, i_Fk_Institucion));
