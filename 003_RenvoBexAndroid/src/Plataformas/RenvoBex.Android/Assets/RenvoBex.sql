-- RenvoBex: base local que trae la aplicación (SQLite). MainActivity la ejecuta una sola vez, con sqlite3_exec,
-- sobre un archivo nuevo y vacío, antes de que las clases Cls_* hagan sus CreateTable<T>().
-- Cada tabla lleva las columnas tal como las mapea su entidad (Obj_*), así CreateTable no tiene nada que agregar.
-- Fechas en ticks (sqlite-net, storeDateTimeAsTicks). Sin claves, salvo donde el código depende de ellas.

-- Direcciones regionales y agencias de extensión
CREATE TABLE DireccionRegional(iPk_Direccion INTEGER, vc_NombreDireccion TEXT, vc_CodigoDireccion TEXT, vc_Telefono TEXT, vc_Ubicacion TEXT, d_Latitud REAL, d_Longitud REAL);
INSERT INTO DireccionRegional(iPk_Direccion,vc_NombreDireccion) VALUES
(1,'Dirección Regional Central Occidental'),(2,'Dirección Regional Central Sur'),(3,'Dirección Regional Brunca'),(4,'Dirección Regional Central Oriental');
CREATE TABLE Agencias(iPk_Agencia INTEGER, vc_NombreAgencia TEXT, vc_CodigoAgencia TEXT, vc_Telefono TEXT, iFk_DireccionRegional INTEGER, vc_Ubicacion TEXT, d_Latitud REAL, d_Longitud REAL, vc_Urlwaze TEXT);
INSERT INTO Agencias(iPk_Agencia,vc_NombreAgencia,iFk_DireccionRegional) VALUES
(1,'Agencia de Grecia',1),(2,'Agencia de San Ramón',1),(3,'Agencia de Naranjo',1),(4,'Agencia de Tarrazú',2),(5,'Agencia de Dota',2),(6,'Agencia de Pérez Zeledón',3),(7,'Agencia de Turrialba',4);

-- División territorial (códigos INEC)
CREATE TABLE Provincia(i_PK_Provincia INTEGER, vc_DescripcionProvincia TEXT, i_NumeroProvincia INTEGER);
INSERT INTO Provincia VALUES(1,'San José',1),(2,'Alajuela',2),(3,'Cartago',3),(4,'Heredia',4),(5,'Guanacaste',5),(6,'Puntarenas',6),(7,'Limón',7);
CREATE TABLE Canton(i_PK_Canton INTEGER, i_Fk_Provincia INTEGER, vc_DescripcionCanton TEXT, i_NumeroCanton INTEGER);
INSERT INTO Canton VALUES(101,1,'San José',1),(105,1,'Tarrazú',5),(117,1,'Dota',17),(119,1,'Pérez Zeledón',19),
(201,2,'Alajuela',1),(202,2,'San Ramón',2),(203,2,'Grecia',3),(206,2,'Naranjo',6),(301,3,'Cartago',1),(305,3,'Turrialba',5);
CREATE TABLE Distrito(i_Pk_Distrito INTEGER, i_Fk_Canton INTEGER, vc_DescripcionDistrito TEXT, i_NumeroDistrito INTEGER);
INSERT INTO Distrito VALUES(10101,101,'Carmen',1),(10102,101,'Merced',2),(10103,101,'Hospital',3),
(10501,105,'San Marcos',1),(10502,105,'San Lorenzo',2),(10503,105,'San Carlos',3),(11701,117,'Santa María',1),(11702,117,'Jardín',2),(11703,117,'Copey',3),
(11901,119,'San Isidro de El General',1),(11902,119,'El General',2),(11903,119,'Daniel Flores',3),(11904,119,'Rivas',4),
(20101,201,'Alajuela',1),(20102,201,'San José',2),(20103,201,'Carrizal',3),(20201,202,'San Ramón',1),(20202,202,'Santiago',2),(20203,202,'San Juan',3),
(20301,203,'Grecia',1),(20302,203,'San Isidro',2),(20303,203,'San José',3),(20305,203,'Tacares',5),(20306,203,'Puente de Piedra',6),(20307,203,'Bolívar',7),
(20601,206,'Naranjo',1),(20602,206,'San Miguel',2),(30101,301,'Oriental',1),(30102,301,'Occidental',2),(30501,305,'Turrialba',1),(30502,305,'La Suiza',2),(30504,305,'Santa Cruz',4);

-- Grupos de plan de atención técnica y rubros (RegistroAT, PAfinca, PAActividades)
CREATE TABLE Cat_PlanAT(iPk_PlanAT INTEGER, vc_PlanAT TEXT);
INSERT INTO Cat_PlanAT VALUES(1,'Cultivos permanentes'),(2,'Granos básicos'),(3,'Hortalizas'),(4,'Pecuario');
CREATE TABLE Cat_Rubros(iPk_Rubro INTEGER, iFk_PlanAT INTEGER, vc_Rubro TEXT);
INSERT INTO Cat_Rubros VALUES(1,1,'Café'),(2,1,'Caña de azúcar'),(3,1,'Aguacate'),(4,2,'Frijol'),(5,2,'Maíz'),(6,2,'Arroz'),
(7,3,'Tomate'),(8,3,'Chile dulce'),(9,3,'Papa'),(10,4,'Ganado de leche'),(11,4,'Ganado de carne'),(12,4,'Cerdos');

-- Acciones y técnicas de la hoja de visita (RegistroAT)
CREATE TABLE Cat_SE_Accion(i_Pk_Accion INTEGER, vc_NombreAccion TEXT, vc_DescripcionAccion TEXT);
INSERT INTO Cat_SE_Accion(i_Pk_Accion,vc_NombreAccion) VALUES(1,'Visita a finca'),(2,'Capacitación'),(3,'Actividad grupal');
CREATE TABLE Cat_SE_Tecnica(i_Pk_Tecnica INTEGER, i_Fk_Accion INTEGER, vc_NombreTecnica TEXT, vc_DescripcionTecnica TEXT);
INSERT INTO Cat_SE_Tecnica(i_Pk_Tecnica,i_Fk_Accion,vc_NombreTecnica) VALUES(1,1,'Asesoría técnica individual'),(2,1,'Diagnóstico de finca'),
(3,1,'Seguimiento del plan de finca'),(4,2,'Charla'),(5,2,'Taller práctico'),(6,2,'Demostración de método'),(7,3,'Gira de intercambio'),(8,3,'Día de campo');

-- MRV / NAMA Ganadería (MRVInicial, MEmisiones, MRemociones)
CREATE TABLE Cat_TipoUnidadPecuaria(iPk_TipoUnidadPecuaria INTEGER, vc_TipoUnidadPecuaria TEXT);
INSERT INTO Cat_TipoUnidadPecuaria VALUES(1,'Bovinos'),(2,'Porcinos'),(3,'Caprinos'),(4,'Aves de corral'),(8,'Abejas');
CREATE TABLE Cat_ActividadUnidadPecuaria(iPk_ActividadUnidadPecuaria INTEGER, iFk_TipoUnidadPecuaria INTEGER, vc_Actividad TEXT, b_Activo INTEGER, CAECR TEXT, vc_Descr_CAE TEXT);
INSERT INTO Cat_ActividadUnidadPecuaria(iPk_ActividadUnidadPecuaria,iFk_TipoUnidadPecuaria,vc_Actividad) VALUES
(1,1,'Lechería'),(2,1,'Carne'),(3,1,'Doble propósito'),(4,2,'Cría'),(5,2,'Engorde'),(6,3,'Leche'),(7,3,'Carne'),(8,4,'Huevo'),(9,4,'Carne'),
(10,8,'Miel'),(11,8,'Polen'),(12,8,'Propóleo'),(13,8,'Cera');
CREATE TABLE MFP_Cat_TipoHato(i_Pk_TipoHato INTEGER, vc_DescripcionTipoHato TEXT);
INSERT INTO MFP_Cat_TipoHato VALUES(1,'Vacas en ordeño'),(2,'Vacas secas'),(3,'Novillas'),(4,'Terneros'),(5,'Toros'),(6,'Novillos de engorde');
CREATE TABLE Cat_EspeciePasto(i_Pk_EspeciePasto INTEGER, vc_EspeciePasto TEXT, vc_NombreComun TEXT, vc_Familia TEXT, b_Activo INTEGER, d_FDN REAL, d_Digestibilidad REAL);
INSERT INTO Cat_EspeciePasto(i_Pk_EspeciePasto,vc_EspeciePasto,d_FDN,d_Digestibilidad) VALUES(1,'Estrella africana (Cynodon nlemfuensis)',65,55),
(2,'Brizantha (Brachiaria brizantha)',68,58),(3,'Kikuyo (Pennisetum clandestinum)',62,63),(4,'Ratana (Ischaemum ciliare)',72,48),(5,'Mombasa (Panicum maximum)',70,57);
CREATE TABLE Cat_NG_Fertilizante(i_Pk_Fertilizante INTEGER, vc_Fertilizante TEXT, vc_Tipo TEXT);
INSERT INTO Cat_NG_Fertilizante VALUES(1,'10-30-10','Completa'),(2,'18-5-15-6-2','Completa'),(3,'15-3-31','Completa'),
(4,'Urea (46 % N)','Otra'),(5,'Nitrato de amonio (33,5 % N)','Otra'),(6,'Sulfato de amonio (21 % N)','Otra');
CREATE TABLE NG_Cat_TipoArbol(i_Pk_TipoArbol INTEGER, vc_TipoArbol TEXT);
INSERT INTO NG_Cat_TipoArbol VALUES(1,'Poró (Erythrina sp.)'),(2,'Madero negro (Gliricidia sepium)'),(3,'Jiñocuabe (Bursera simaruba)'),(4,'Guácimo (Guazuma ulmifolia)'),(5,'Laurel (Cordia alliodora)');
CREATE TABLE NG_Cat_TipoPoda(i_Pk_TipoPoda INTEGER, vc_TipoPoda TEXT);
INSERT INTO NG_Cat_TipoPoda VALUES(1,'Sin poda'),(2,'Poda anual'),(3,'Poda cada dos años');
CREATE TABLE NG_Cat_TipoFuncion(i_Pk_TipoFuncion INTEGER, vc_TipoFuncion TEXT);
INSERT INTO NG_Cat_TipoFuncion VALUES(1,'Cerca viva'),(2,'Cortina rompevientos'),(3,'Sombra para el ganado'),(4,'Forraje');
CREATE TABLE NG_Cat_TipoPropagacion(i_Pk_TipoPropagacion INTEGER, vc_TipoPropagacion TEXT);
INSERT INTO NG_Cat_TipoPropagacion VALUES(1,'Estaca'),(2,'Semilla'),(3,'Regeneración natural');

-- Puente Agro: finca, hogar y actividades (PAfinca, PAHogarRegistro, PAActividades)
CREATE TABLE Cat_Tenencia(iPk_Tenencia INTEGER, vc_Tenencia TEXT);
INSERT INTO Cat_Tenencia VALUES(1,'Propia con escritura'),(2,'Propia sin escritura'),(3,'Arrendada'),(4,'Prestada'),(5,'Asignada por el INDER');
CREATE TABLE Cat_YearProducir(i_Pk_YearProducir INTEGER, vc_YearProducir TEXT, i_Pregunta INTEGER);
INSERT INTO Cat_YearProducir(i_Pk_YearProducir,vc_YearProducir) VALUES(1,'Menos de 1 año'),(2,'De 1 a 5 años'),(3,'De 6 a 10 años'),(4,'Más de 10 años');
CREATE TABLE Cat_MensualVentas(i_Pk_MensualVentas INTEGER, vc_IngresoVentas TEXT, i_Pregunta INTEGER);
INSERT INTO Cat_MensualVentas(i_Pk_MensualVentas,vc_IngresoVentas) VALUES(1,'No vende'),(2,'Menos de ₡100 000'),(3,'De ₡100 000 a ₡300 000'),(4,'De ₡300 000 a ₡600 000'),(5,'Más de ₡600 000');
CREATE TABLE Cat_MensualGastos(i_Pk_MensualGastos INTEGER, vc_MensualGastos TEXT, i_Pregunta INTEGER);
INSERT INTO Cat_MensualGastos(i_Pk_MensualGastos,vc_MensualGastos) VALUES(1,'Menos de ₡100 000'),(2,'De ₡100 000 a ₡300 000'),(3,'De ₡300 000 a ₡600 000'),(4,'Más de ₡600 000');
CREATE TABLE Cat_Etnia(i_Pk_Etnia INTEGER, vc_Etnia TEXT);
INSERT INTO Cat_Etnia VALUES(1,'Indígena'),(2,'Afrodescendiente'),(3,'Mestiza'),(4,'Blanca'),(5,'Otra');
CREATE TABLE Cat_NivelEducativo(i_Fk_NivelEducativo INTEGER, vc_NivelEducativo TEXT);
INSERT INTO Cat_NivelEducativo VALUES(1,'Ninguno'),(2,'Primaria incompleta'),(3,'Primaria completa'),(4,'Secundaria incompleta'),(5,'Secundaria completa'),(6,'Técnico'),(7,'Universitaria');
CREATE TABLE Cat_IngresoBruto(i_Pk_IngresoBruto INTEGER, vc_IngresoBruto TEXT);
INSERT INTO Cat_IngresoBruto VALUES(1,'Menos de ₡1 000 000 al año'),(2,'De ₡1 000 000 a ₡5 000 000 al año'),(3,'De ₡5 000 000 a ₡10 000 000 al año'),(4,'Más de ₡10 000 000 al año');
CREATE TABLE Cat_Parentesco(i_Pk_Parentesco INTEGER, vc_Parentesco TEXT, b_Activo INTEGER);
INSERT INTO Cat_Parentesco(i_Pk_Parentesco,vc_Parentesco) VALUES(9,'Jefe(a) de hogar'),(1,'Cónyuge o compañero(a)'),(2,'Hijo(a)'),(3,'Padre o madre'),(4,'Hermano(a)'),(6,'Otro familiar');
CREATE TABLE Cat_Condicion(i_Pk_Condicion INTEGER, vc_Condicion TEXT);
INSERT INTO Cat_Condicion VALUES(1,'Trabaja'),(2,'Busca trabajo'),(3,'Estudia'),(4,'Oficios domésticos'),(5,'Pensionado(a)');
CREATE TABLE Cat_EstadoCivil(i_Pk_EstadoCivil INTEGER, vc_EstadoCivil TEXT, b_Activo INTEGER);
INSERT INTO Cat_EstadoCivil(i_Pk_EstadoCivil,vc_EstadoCivil) VALUES(1,'Soltero(a)'),(2,'Casado(a)'),(3,'Unión libre'),(4,'Divorciado(a)'),(5,'Viudo(a)');
CREATE TABLE Cat_UnidadMedida(i_PK_UnidadMedida INTEGER, vc_Descripcion TEXT, vc_Abreviatura TEXT, b_Activo INTEGER, b_PuenteAgro INTEGER);
INSERT INTO Cat_UnidadMedida(i_PK_UnidadMedida,vc_Descripcion,b_PuenteAgro) VALUES(1,'Kilogramo',1),(2,'Quintal',1),(3,'Fanega',1),(4,'Litro',1),(5,'Unidad',1),(6,'Caja',1);
CREATE TABLE Cat_TipoProducionAgropecuaria(iPk_TipoProducion INTEGER, vc_TipoProduccion TEXT, b_Activo INTEGER);
INSERT INTO Cat_TipoProducionAgropecuaria(iPk_TipoProducion,vc_TipoProduccion) VALUES(1,'Semanal'),(2,'Mensual'),(3,'Anual'),(4,'Por cosecha');
CREATE TABLE Cat_Destino(i_Pk_Destino INTEGER, vc_Destino TEXT, b_Activo INTEGER, b_PuenteAgro INTEGER, i_OrdenPuenteAgro INTEGER);
INSERT INTO Cat_Destino(i_Pk_Destino,vc_Destino,b_PuenteAgro) VALUES(1,'Autoconsumo',1),(2,'Venta',1),(3,'Autoconsumo y venta',1);
CREATE TABLE Cat_CanalComercializacion(i_Pk_CanalComercializacion INTEGER, vc_CanalComercializacion TEXT, b_Activo INTEGER, b_PuenteAgro INTEGER, i_OrdenPuenteAgro INTEGER);
INSERT INTO Cat_CanalComercializacion(i_Pk_CanalComercializacion,vc_CanalComercializacion,b_PuenteAgro) VALUES(1,'Intermediario',1),(2,'Feria del agricultor',1),
(3,'Venta directa al consumidor',1),(4,'Cooperativa o centro de acopio',1),(5,'Programa de Abastecimiento Institucional (PAI)',1),(6,'No vende',1);
CREATE TABLE Cat_EspecieAcuicola(i_Pk_EspecieAcuicola INTEGER, vc_Especie TEXT, b_Activo INTEGER);
INSERT INTO Cat_EspecieAcuicola(i_Pk_EspecieAcuicola,vc_Especie) VALUES(1,'Tilapia'),(2,'Trucha'),(3,'Camarón de agua dulce');

-- Puente Agro: servicios de apoyo (PAServicioApoyo)
CREATE TABLE Cat_Tipo_Organizacion(i_Pk_TipoOrganizacion INTEGER, vc_Descripcion TEXT, b_Activo INTEGER, b_Select INTEGER);
INSERT INTO Cat_Tipo_Organizacion(i_Pk_TipoOrganizacion,vc_Descripcion) VALUES(1,'Asociación de productores'),(2,'Cooperativa'),(3,'Centro Agrícola Cantonal'),(4,'Grupo de mujeres'),(5,'Ninguna');
CREATE TABLE Cat_TipoActividadesProduccion(iPk_TipoProduccion INTEGER, vc_TipoProduccion TEXT, vc_TipoDescripcion TEXT, b_Activo INTEGER, b_Select INTEGER);
INSERT INTO Cat_TipoActividadesProduccion(iPk_TipoProduccion,vc_TipoProduccion) VALUES(1,'Registro de producción'),(2,'Registro de ingresos y gastos'),(3,'Registro de inventario'),(4,'Registro sanitario de animales');
CREATE TABLE Cat_TipoSituacion(i_Pk_TipoSituacion INTEGER, vc_TipoSituacion TEXT, b_Activo INTEGER, b_Select INTEGER);
INSERT INTO Cat_TipoSituacion(i_Pk_TipoSituacion,vc_TipoSituacion) VALUES(1,'Sequía'),(2,'Exceso de lluvia o inundaciones'),(3,'Plagas y enfermedades'),(4,'Bajos precios de venta'),(5,'Falta de mano de obra');
CREATE TABLE Cat_Instituciones(i_PK_Institucion INTEGER, vc_Institucion TEXT, b_PuenteAgro INTEGER, b_NoReembolsable INTEGER, b_Select INTEGER);
INSERT INTO Cat_Instituciones(i_PK_Institucion,vc_Institucion,b_PuenteAgro,b_NoReembolsable) VALUES(1,'Ministerio de Agricultura y Ganadería (MAG)',1,1),
(2,'Instituto de Desarrollo Rural (INDER)',1,1),(3,'Instituto Mixto de Ayuda Social (IMAS)',1,1),(4,'Consejo Nacional de Producción (CNP)',1,0),
(5,'Instituto Nacional de Aprendizaje (INA)',1,0),(6,'Sistema de Banca para el Desarrollo (SBD)',1,0);
CREATE TABLE Cat_InstitucionServicios(i_Pk_InstitucionServicio INTEGER, vc_InstitucionServicio TEXT, b_Activo INTEGER, b_Select INTEGER);
INSERT INTO Cat_InstitucionServicios(i_Pk_InstitucionServicio,vc_InstitucionServicio) VALUES(1,'Asistencia técnica'),(2,'Capacitación'),(3,'Crédito'),(4,'Entrega de insumos'),(5,'Apoyo en comercialización');
CREATE TABLE Cat_TipoFinanciamiento(iPk_TipoFinanciamiento INTEGER, vc_TipoFinanciamiento TEXT, b_Activo INTEGER);
INSERT INTO Cat_TipoFinanciamiento(iPk_TipoFinanciamiento,vc_TipoFinanciamiento) VALUES(1,'Recursos propios'),(2,'Crédito bancario'),(3,'Crédito del Sistema de Banca para el Desarrollo'),(4,'Recursos no reembolsables'),(5,'Préstamo de familiares');

-- Cuestionarios: 7 = TuModelo (Si/No/N/A = 8/9/10), 8 = NAMA Café / CaldaNex (Si/No/N/A = 11/12/15).
-- El resultado CaldaNex suma por grupo: grupos de orden 1-3 valen 20 puntos, los demás 5 (total 100), como escala NC_DiagnosticoPreguntas.
CREATE TABLE Cat_Gestion(i_Pk_Cat_Gestion INTEGER, vc_Gestion TEXT);
INSERT INTO Cat_Gestion VALUES(7,'TuModelo'),(8,'NAMA Café');
CREATE TABLE ROG_HGE_GrupoPregunta(i_Pk_HGE_GrupoPregunta INTEGER, i_Fk_Cat_Gestion INTEGER, vc_HEG_GrupoPregunta TEXT, i_Orden INTEGER, b_Activo INTEGER);
INSERT INTO ROG_HGE_GrupoPregunta VALUES(1,8,'Fertilización nitrogenada',1,1),(2,8,'Sombra en el cafetal',2,1),(3,8,'Conservación de suelos y encalado',3,1),
(4,8,'Beneficiado en finca',4,1),(5,8,'Aprovechamiento de la pulpa',5,1),(6,8,'Secado del grano',6,1),(7,8,'Uso de combustibles',7,1),(8,8,'Riego',8,1),
(9,8,'Animales en la finca',9,1),(10,8,'Agroquímicos',10,1),(11,8,'Bosque y fuentes de agua',11,1),
(12,7,'Manejo del agua',1,1),(13,7,'Conservación de suelos',2,1),(14,7,'Gestión de la finca',3,1);
-- b_NoAplica: la pregunta admite "No aplica"
CREATE TABLE ROG_HGE_Pregunta(i_Pk_HGE_Pregunta INTEGER, i_Fk_HGE_GrupoPregunta INTEGER, vc_HGE_Pregunta TEXT, b_NoAplica INTEGER);
INSERT INTO ROG_HGE_Pregunta VALUES(151,1,'¿Fertiliza según un análisis de suelo de los últimos dos años?',0),
(152,1,'¿Fracciona el nitrógeno en dos o más aplicaciones al año?',0),(153,2,'¿El cafetal tiene sombra regulada con árboles de servicio?',0),
(154,2,'¿Mantiene al menos 70 árboles de sombra por hectárea?',0),(155,3,'¿Aplica cal u otras enmiendas según el análisis de suelo?',0),
(156,3,'¿Mantiene cobertura vegetal o barreras vivas contra la erosión?',0),(160,4,'¿Trata las aguas mieles del beneficiado antes de verterlas?',1),
(161,5,'¿Composta la pulpa de café y la devuelve al cafetal?',1),(162,6,'¿Seca el grano al sol o con secadoras eficientes de biomasa?',1),
(163,7,'¿Da mantenimiento periódico a motores y equipos de combustión?',1),(164,8,'¿Riega por goteo u otro sistema de bajo consumo de agua?',1),
(165,9,'¿Trata las excretas de los animales (biodigestor o compost)?',1),(166,10,'¿Hace triple lavado y entrega los envases vacíos a un centro de acopio?',1),
(167,11,'¿Protege con vegetación las nacientes y quebradas de la finca?',1),(175,11,'¿Mantiene áreas de bosque o corredores biológicos en la finca?',1),
(120,12,'¿Cosecha agua de lluvia para riego o abrevaderos?',1),(121,12,'¿Protege las nacientes y quebradas dentro de la finca?',1),
(122,13,'¿Aplica prácticas de conservación de suelos (curvas de nivel, terrazas, barreras vivas)?',1),(123,13,'¿Utiliza abonos orgánicos producidos en la finca?',1),
(124,14,'¿Lleva registros de producción, ingresos y gastos?',1),(125,14,'¿Tiene un plan de finca elaborado con la Agencia de Extensión?',1);
CREATE TABLE ROG_HGE_TipoRespuesta(i_Pk_HGE_TipoRespuesta INTEGER, vc_Respuesta TEXT, i_LimiteMax INTEGER, i_Fk_TipoOpcion INTEGER);
INSERT INTO ROG_HGE_TipoRespuesta(i_Pk_HGE_TipoRespuesta,vc_Respuesta,i_Fk_TipoOpcion) VALUES(8,'Si',7),(9,'No',7),(10,'N/A',7),(11,'Si',8),(12,'No',8),(15,'N/A',8);

-- Tablas de trabajo que el código usa pero no crea
CREATE TABLE ROG_HGE_Respuestas(i_Pk_HGE_Respuestas INTEGER, i_Fk_HGE_Pregunta INTEGER, i_FK_HGE_TipoRespuesta INTEGER, vc_Respuesta TEXT, i_Fk_HGE_Diagnostico INTEGER, i_Fk_NC_PerfilProductor INTEGER, i_Fk_PS_Diagnostico INTEGER);
CREATE TABLE NG_EstimacionFetilizante(i_Pk_EF INTEGER, i_Fk_DatosInicial INTEGER, i_Fk_Fertilizante INTEGER, i_PorcentajeNitrogeno INTEGER, i_Cantidad INTEGER);
CREATE TABLE PA_AP_Pecuarias(i_PK_AP_Pecuarias INTEGER, i_Fk_DatosFinca INTEGER, i_Macho INTEGER, i_Hembra INTEGER, i_Fk_UnidadPecuaria INTEGER, i_FK_Proposito INTEGER, i_Fk_Destino INTEGER, i_Fk_Canal INTEGER);
CREATE TABLE PA_AP_Acuicolas(i_Pk_AP_Acuicolas INTEGER, i_Fk_DatosFinca INTEGER, i_Fk_Especie INTEGER, f_Cantidad REAL, i_Fk_UnidadMedida INTEGER, i_Fk_Periodo INTEGER, i_Fk_Destino INTEGER, i_Fk_Canal INTEGER);
CREATE TABLE PA_AP_Apicolas(i_Pk_AP_Apicolas INTEGER, i_Fk_DatosFinca INTEGER, i_Fk_ProductoApicola INTEGER, f_Cantidad REAL, i_Fk_UnidadMedida INTEGER, i_Fk_Periodo INTEGER, i_Fk_Destino INTEGER, i_Fk_Canal INTEGER);
CREATE TABLE PA_AP_Agroindustrial(i_Pk_AP_AgroIndustrial INTEGER, i_Fk_DatosFinca INTEGER, vc_Producto TEXT, f_Cantidad REAL, i_Fk_UnidadMedida INTEGER, i_Fk_Periodo INTEGER, i_Fk_Destino INTEGER, i_Fk_Canal INTEGER);
CREATE TABLE PA_SA_Instituciones(i_Fk_PuenteAgro INTEGER, i_Fk_Institucion INTEGER, vc_Otro TEXT);
CREATE TABLE PA_SA_RecursoNoReembolsable(i_Fk_PuenteAgro INTEGER, i_Fk_Institucion INTEGER, b_Recibio INTEGER, b_Tramita INTEGER);
CREATE TABLE PA_SA_RegActProductiva(i_Fk_TipoProduccion INTEGER, i_Fk_PuenteAgro INTEGER);
CREATE TABLE PA_SA_Situaciones(i_Fk_PuenteAgro INTEGER, i_Fk_Situacion INTEGER);
CREATE TABLE PA_SA_TipoOrganizacion(i_Fk_PuenteAgro INTEGER, i_Fk_TipoOrganizacion INTEGER, vc_Otro TEXT);

-- NG_EstimacionEmisionIns no inserta la clave y la relee con max(): la clave debe asignarse sola
CREATE TABLE NG_EstimacionEmision(i_Pk_EstimacionEmision INTEGER PRIMARY KEY, i_FK_DatosInicial INTEGER, i_VLP_Peso INTEGER, i_VLP_Produccion INTEGER, i_VLP_Cantidad INTEGER, i_Fk_CP_Especie INTEGER, i_CP_EspecieOtra TEXT, i_CP_FND INTEGER, i_CP_DIgestibilidad INTEGER, i_CF_Diesel INTEGER, i_CF_Regular INTEGER, i_CF_LP INTEGER, i_AL_LitrosDia INTEGER, i_Caballos INTEGER, i_AR_Habitan INTEGER, i_AR_Trabajan INTEGER);

-- PA_PuenteAgroIns (PAInicial, "Iniciar") inserta en PA_DATOSFINCA antes de que exista Cls_PA_Fincas
CREATE TABLE PA_DATOSFINCA(i_PK_DatosFinca INTEGER, i_Fk_PuenteAgro INTEGER, i_Fk_RPF_Finca INTEGER, d_Latitud REAL, d_Longitud REAL, i_Altitud INTEGER, i_Distrito INTEGER, vc_Direccion TEXT, i_Fk_Tenencua INTEGER, f_Extesion REAL, f_Cultivos REAL, f_Pastos REAL, f_Bosques REAL, f_Otras REAL, b_ProduceTerreno INTEGER, b_Asalariado INTEGER, b_CuentaPropia INTEGER, b_LimitacionFisica INTEGER, b_FaltaRecusos INTEGER, b_Otro INTEGER, vc_OtroCual TEXT, b_IniciarProyecto INTEGER, vc_Proyecto TEXT, b_ActividadFortalecer INTEGER, vc_ActividadFortalecer TEXT, b_ActividadAdicional INTEGER, vc_ActividadAdicional TEXT, i_Fk_RubroPrincipal INTEGER, i_Fk_YearProducir INTEGER, i_Fk_MensualGastos INTEGER, i_Pk_MensualVentas INTEGER, b_Contratan INTEGER, i_HombreP INTEGER, i_MujerP INTEGER, i_HombreT INTEGER, i_MujerT INTEGER);

-- LimpiarDatos (RPF_ListadoFincaProductor) borra en estas tablas; existen desde el inicio para que no se detenga
CREATE TABLE PS_TM_Diagnostico(i_Pk_PS_Diagnostico INTEGER, i_Fk_Finca INTEGER, dt_FechaRegistro INTEGER, i_Fk_Agencia INTEGER, i_Fk_Funcionario INTEGER, vc_Usuario TEXT, dNota REAL, i_Pk_PS_DiagnosticoQUARITEC INTEGER);
CREATE TABLE NG_DatosInicial(i_Pk_DatosInicial INTEGER, i_Fk_Finca INTEGER, i_Fk_Agencia INTEGER, i_Fk_Funcionario INTEGER, i_Year INTEGER, dt_FechaEvaluacion INTEGER, i_Fk_ActividadPecuaria INTEGER, i_Pk_DatosInicialQUARITEC INTEGER, vc_Actividad TEXT, d_Latitud REAL, d_Longitud REAL, i_YearPlanificacion INTEGER);
CREATE TABLE NG_ComposicionHato(i_Pk_ComposicionHato INTEGER, i_Fk_DatosInicial INTEGER, i_Fk_TipoAnimal INTEGER, i_Peso INTEGER, i_Cantidad INTEGER, d_Concetrado REAL, vc_TipoAnimal TEXT);
CREATE TABLE NG_EstimacionRemocion(i_Pk_EstimacionRemocion INTEGER, i_Fk_DatosInicial INTEGER, dt_RB_FechaMuestreo INTEGER, d_RB_TotalArea REAL, d_RB_Carbono REAL, dt_RSP_Fecha INTEGER, d_RSP_Latitud REAL, d_RSP_Longitud REAL, d_RSP_Area REAL, i_RADF_Latitud REAL, i_RADF_Longitud REAL, i_RADF_Arboles INTEGER, dt_RADF_Fecha INTEGER, i_RADF_DAP INTEGER, i_RADF_Altura INTEGER);
CREATE TABLE NG_ER_Arboles(iPk_ER_Arboles INTEGER, i_Fk_EstimacionRemocion INTEGER, vc_Placa TEXT, d_Altura REAL, i_DAP INTEGER);
CREATE TABLE NG_ER_CercasVivas(i_Pk_ER_Cercas INTEGER, i_Fk_DatosInicial INTEGER, i_Fk_TipoArbol INTEGER, d_CercaLatitud REAL, d_CercaLongitud REAL, i_LongitudFinca INTEGER, i_ArbolesVivos INTEGER, d_Diametro REAL, d_Altura REAL, i_Fk_TipoPoda INTEGER, i_Fk_TipoPropagacion INTEGER, i_CantidadEspecies INTEGER, i_Estractos INTEGER, i_Fk_Funcion INTEGER, vc_TipoArbol TEXT);

-- Tablas base de las vistas (las mismas que crean las clases Cls_*)
CREATE TABLE NC_Diagnostico(i_Pk_NC_Diagnostico INTEGER, i_Fk_Finca INTEGER, dt_FechaRegistro INTEGER, i_Fk_Agencia INTEGER, i_Fk_Funcionario INTEGER, vc_Usuario TEXT, dNota REAL, i_Pk_NC_DiagnosticoQUARITEC INTEGER);
CREATE TABLE RPF_FincasProductores(iPk_Fincas INTEGER, iFk_Productores INTEGER, vc_Identificacion TEXT, vc_NombreProductor TEXT, d_Latitud REAL, d_Longitud REAL, d_AreaTotal REAL, vc_DirFinca TEXT, vc_DescripcionDistrito TEXT, vc_DescripcionCanton TEXT, vc_DescripcionProvincia TEXT, vc_Caserio TEXT, vc_NombreAgencia TEXT, vc_NombreDireccion TEXT, i_Celular INTEGER, vc_Email TEXT, iPK_Agencia INTEGER, iPk_FincaProductor INTEGER);
CREATE TABLE SE_PlanFinca(i_Pk_Diagnostico INTEGER, i_Fk_Productor INTEGER, i_Fk_Finca INTEGER, d_AreaTotal REAL, d_Latitud REAL, d_Longitud REAL, vc_DirFinca TEXT, vc_DescripcionDistrito TEXT, vc_DescripcionCanton TEXT, vc_DescripcionProvincia TEXT, vc_NombreProductor TEXT, vc_identificacion TEXT, vc_Telefono TEXT, vc_Email TEXT, iPK_Agencia INTEGER, vc_NombreAgencia TEXT, iPk_Direccion INTEGER, vc_NombreDireccion TEXT, dt_FechaEnviado INTEGER);
CREATE TABLE SE_PlanActividades(i_Pk_ListaActividad INTEGER, i_Fk_Diagnostico INTEGER, i_FK_DiagnosticoProducto INTEGER, vc_Actividad TEXT, vc_Tema TEXT, vc_EjeTematico TEXT, vc_Rubro TEXT, vc_Problema TEXT);
CREATE TABLE SE_HojaVisita(iPk_HojaVisita INTEGER, d_NumeroHoja INTEGER, iFk_Agencia INTEGER, dt_Fecha INTEGER, iFk_Productor INTEGER, IFk_Organizacion INTEGER, iFk_Proyecto INTEGER, vc_Recomendaciones TEXT, vc_Observaciones TEXT, iFk_Funcionario INTEGER, iFk_Tecnica INTEGER, dt_FechaRegistro INTEGER, iFk_Usuario INTEGER, iFk_Quemas INTEGER, d_Area REAL, d_Latitud REAL, d_Logitud REAL, i_Fk_ListaActividad INTEGER, iPk_HojaVisitaQuaritec INTEGER, b_Transmitida INTEGER, dt_Inicio INTEGER, dt_Final INTEGER, b_Completada INTEGER, iFk_Finca INTEGER, iFk_Rubro INTEGER, img_Firma BLOB);
CREATE TABLE PA_HOGAR(i_Pk_Hogar INTEGER, i_Fk_PuenteAgro INTEGER, vc_Identificacion TEXT, vc_Miembro TEXT, vc_Apellido1 TEXT, vc_Apellido2 TEXT, i_Fk_Parentesco INTEGER, vc_Sexo TEXT, i_Edad INTEGER, i_Year INTEGER, i_Fk_Condicion INTEGER, b_TrabajaFinca INTEGER, i_HoraSemanal INTEGER, vc_TrabajoRealiza TEXT, i_Fk_EstadoCivil INTEGER);
CREATE TABLE PA_AP_Cultivos(i_Pk_AP_Cultivos INTEGER, i_Fk_DatosFinca INTEGER, i_Fk_Rubro INTEGER, f_Area REAL, f_ProCantidad REAL, i_Fk_UnidadMedida INTEGER, i_Fk_Periodo INTEGER, i_Fk_Destino INTEGER, i_Fk_Canal INTEGER);

-- Vistas
CREATE VIEW vw_SE_HojaVisita AS
SELECT h.iPk_HojaVisita, h.dt_Fecha, h.i_Fk_ListaActividad, t.vc_NombreTecnica, a.vc_NombreAccion, pa.i_Fk_Diagnostico, pf.vc_NombreProductor,
 h.b_Transmitida, h.iPk_HojaVisitaQuaritec, h.iFk_Finca
FROM SE_HojaVisita h LEFT JOIN Cat_SE_Tecnica t ON t.i_Pk_Tecnica = h.iFk_Tecnica LEFT JOIN Cat_SE_Accion a ON a.i_Pk_Accion = t.i_Fk_Accion
LEFT JOIN SE_PlanActividades pa ON pa.i_Pk_ListaActividad = h.i_Fk_ListaActividad LEFT JOIN SE_PlanFinca pf ON pf.i_Pk_Diagnostico = pa.i_Fk_Diagnostico
GROUP BY h.iPk_HojaVisita;
CREATE VIEW vw_SE_HojaVisitaFinca AS
SELECT v.iPk_HojaVisita, v.dt_Fecha, v.i_Fk_ListaActividad, v.vc_NombreTecnica, v.vc_NombreAccion, v.i_Fk_Diagnostico,
 COALESCE(f.vc_NombreProductor, v.vc_NombreProductor) AS vc_NombreProductor, v.b_Transmitida, v.iPk_HojaVisitaQuaritec, v.iFk_Finca
FROM vw_SE_HojaVisita v LEFT JOIN RPF_FincasProductores f ON f.iPk_Fincas = v.iFk_Finca
GROUP BY v.iPk_HojaVisita;
CREATE VIEW vw_PA_Hogar AS
SELECT h.i_Pk_Hogar, h.i_Fk_PuenteAgro, h.vc_Miembro, h.vc_Apellido1, h.vc_Apellido2, h.i_Fk_Parentesco, h.vc_Sexo, h.i_Edad, h.i_Year, h.i_Fk_Condicion,
 h.b_TrabajaFinca, h.i_HoraSemanal, h.vc_TrabajoRealiza, c.vc_Condicion, p.vc_Parentesco, h.vc_Identificacion, h.i_Fk_EstadoCivil
FROM PA_HOGAR h LEFT JOIN Cat_Condicion c ON c.i_Pk_Condicion = h.i_Fk_Condicion LEFT JOIN Cat_Parentesco p ON p.i_Pk_Parentesco = h.i_Fk_Parentesco;
-- Cls_PA_Actividades hace CreateTable<Obj_VWCultivo>() sobre esta vista: tiene las 14 columnas de la entidad, así no agrega ninguna.
CREATE VIEW vw_PA_AP_Cultivos AS
SELECT r.vc_Rubro, u.vc_Descripcion AS vc_UnidadMedida, tp.vc_TipoProduccion, ca.vc_CanalComercializacion, d.vc_Destino, c.*
FROM PA_AP_Cultivos c LEFT JOIN Cat_Rubros r ON r.iPk_Rubro = c.i_Fk_Rubro LEFT JOIN Cat_UnidadMedida u ON u.i_PK_UnidadMedida = c.i_Fk_UnidadMedida
LEFT JOIN Cat_TipoProducionAgropecuaria tp ON tp.iPk_TipoProducion = c.i_Fk_Periodo LEFT JOIN Cat_Destino d ON d.i_Pk_Destino = c.i_Fk_Destino
LEFT JOIN Cat_CanalComercializacion ca ON ca.i_Pk_CanalComercializacion = c.i_Fk_Canal;
CREATE VIEW vw_PA_AP_Pecuarias AS
SELECT d.vc_Destino, ca.vc_CanalComercializacion, a.vc_Actividad AS vc_Proposito, tu.vc_TipoUnidadPecuaria, p.*
FROM PA_AP_Pecuarias p LEFT JOIN Cat_TipoUnidadPecuaria tu ON tu.iPk_TipoUnidadPecuaria = p.i_Fk_UnidadPecuaria
LEFT JOIN Cat_ActividadUnidadPecuaria a ON a.iPk_ActividadUnidadPecuaria = p.i_FK_Proposito LEFT JOIN Cat_Destino d ON d.i_Pk_Destino = p.i_Fk_Destino
LEFT JOIN Cat_CanalComercializacion ca ON ca.i_Pk_CanalComercializacion = p.i_Fk_Canal;
CREATE VIEW vw_PA_AP_Acuicolas AS
SELECT x.*, NULL AS TRIAL537, e.vc_Especie, u.vc_Descripcion AS vc_UnidadMedida, ca.vc_CanalComercializacion, d.vc_Destino, tp.vc_TipoProduccion
FROM PA_AP_Acuicolas x LEFT JOIN Cat_EspecieAcuicola e ON e.i_Pk_EspecieAcuicola = x.i_Fk_Especie
LEFT JOIN Cat_UnidadMedida u ON u.i_PK_UnidadMedida = x.i_Fk_UnidadMedida LEFT JOIN Cat_TipoProducionAgropecuaria tp ON tp.iPk_TipoProducion = x.i_Fk_Periodo
LEFT JOIN Cat_Destino d ON d.i_Pk_Destino = x.i_Fk_Destino LEFT JOIN Cat_CanalComercializacion ca ON ca.i_Pk_CanalComercializacion = x.i_Fk_Canal;
CREATE VIEW vw_PA_AP_Apicolas AS
SELECT a.vc_Actividad, x.*, NULL AS TRIAL547, ca.vc_CanalComercializacion, d.vc_Destino, tp.vc_TipoProduccion, u.vc_Descripcion AS vc_UnidadMedida
FROM PA_AP_Apicolas x LEFT JOIN Cat_ActividadUnidadPecuaria a ON a.iPk_ActividadUnidadPecuaria = x.i_Fk_ProductoApicola
LEFT JOIN Cat_UnidadMedida u ON u.i_PK_UnidadMedida = x.i_Fk_UnidadMedida LEFT JOIN Cat_TipoProducionAgropecuaria tp ON tp.iPk_TipoProducion = x.i_Fk_Periodo
LEFT JOIN Cat_Destino d ON d.i_Pk_Destino = x.i_Fk_Destino LEFT JOIN Cat_CanalComercializacion ca ON ca.i_Pk_CanalComercializacion = x.i_Fk_Canal;
CREATE VIEW vw_PA_AP_AgroIndustrial AS
SELECT ca.vc_CanalComercializacion, d.vc_Destino, tp.vc_TipoProduccion, u.vc_Descripcion AS vc_UnidadMedida, x.*, NULL AS TRIAL547
FROM PA_AP_Agroindustrial x LEFT JOIN Cat_UnidadMedida u ON u.i_PK_UnidadMedida = x.i_Fk_UnidadMedida
LEFT JOIN Cat_TipoProducionAgropecuaria tp ON tp.iPk_TipoProducion = x.i_Fk_Periodo LEFT JOIN Cat_Destino d ON d.i_Pk_Destino = x.i_Fk_Destino
LEFT JOIN Cat_CanalComercializacion ca ON ca.i_Pk_CanalComercializacion = x.i_Fk_Canal;
-- Preguntas sin contestar; las páginas marcan las respuestas y (CaldaNex) habilitan "No aplica" por id.
CREATE VIEW vw_ROG_HGE_Pregunta AS
SELECT p.i_Pk_HGE_Pregunta, g.i_Fk_Cat_Gestion AS i_Pk_Cat_Gestion, g.i_Pk_HGE_GrupoPregunta, g.vc_HEG_GrupoPregunta, c.vc_Gestion, p.vc_HGE_Pregunta,
 0 AS b_SelectSi, 0 AS b_SelectNo, NULL AS vc_Respuesta, 0 AS i_Pk_HGE_Respuestas, 0 AS b_SelectNoAplica, p.b_NoAplica AS b_HabilitadoNoAplica
FROM ROG_HGE_Pregunta p JOIN ROG_HGE_GrupoPregunta g ON g.i_Pk_HGE_GrupoPregunta = p.i_Fk_HGE_GrupoPregunta
JOIN Cat_Gestion c ON c.i_Pk_Cat_Gestion = g.i_Fk_Cat_Gestion
WHERE g.b_Activo = 1 ORDER BY g.i_Orden, p.i_Pk_HGE_Pregunta;
-- Nota por grupo de un diagnóstico CaldaNex: puntos del grupo × respuestas Si / preguntas que aplican (las N/A no cuentan; si ninguna aplica, puntaje completo).
CREATE VIEW vw_NC_DiagnosticoResultado AS
SELECT *, CASE WHEN i_Orden <= 3 THEN 20.0 ELSE 5.0 END * CASE WHEN iCantPre = 0 THEN 1 ELSE 1.0 * iResSi / iCantPre END AS iNota,
 NULL AS strCategoria FROM (
SELECT g.i_Pk_HGE_GrupoPregunta, g.i_Fk_Cat_Gestion, g.vc_HEG_GrupoPregunta, g.b_Activo, n.i_Pk_NC_Diagnostico, g.i_Orden,
 (SELECT count(*) FROM ROG_HGE_Pregunta p JOIN ROG_HGE_Respuestas r ON r.i_Fk_HGE_Pregunta = p.i_Pk_HGE_Pregunta
  WHERE p.i_Fk_HGE_GrupoPregunta = g.i_Pk_HGE_GrupoPregunta AND r.i_Fk_NC_PerfilProductor = n.i_Pk_NC_Diagnostico AND r.i_FK_HGE_TipoRespuesta = 11) AS iResSi,
 (SELECT count(*) FROM ROG_HGE_Pregunta p WHERE p.i_Fk_HGE_GrupoPregunta = g.i_Pk_HGE_GrupoPregunta AND NOT EXISTS (SELECT 1 FROM ROG_HGE_Respuestas r
  WHERE r.i_Fk_HGE_Pregunta = p.i_Pk_HGE_Pregunta AND r.i_Fk_NC_PerfilProductor = n.i_Pk_NC_Diagnostico AND r.i_FK_HGE_TipoRespuesta = 15)) AS iCantPre
FROM NC_Diagnostico n JOIN ROG_HGE_GrupoPregunta g ON g.i_Fk_Cat_Gestion = 8 AND g.b_Activo = 1) ORDER BY i_Orden;
