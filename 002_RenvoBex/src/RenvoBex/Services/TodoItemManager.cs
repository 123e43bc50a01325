/*
 * Passes calls straight through to an ISoapService: each method forwards its arguments to the
 * service method of the same name and returns the service's task as is, without awaiting,
 * validating or catching. It covers login, a PuenteAgro record with household, farm, production
 * and support entries, visit-sheet insert and update, and plan and farm queries that return
 * DataSets. Because the tasks are returned directly, any exception from the service appears only
 * when the caller awaits. What a bool, int or string result means is set by the service, not here.
 */
using System;

using System.Threading.Tasks;

using System.Data;

namespace RenvoBex.Services
{
    public class TodoItemManager
    {
        /// <summary>
        /// Set once in the constructor with no null check, so a null service fails only on the
        /// first forwarded call.
        /// </summary>
        ISoapService soapService;


        public TodoItemManager(ISoapService service)
        {
            soapService = service;
        }


        #region PuenteAgroe Loguear
        /// <summary>
        /// User and password go to the service exactly as given, with no trimming or checks.
        /// </summary>
        public Task<bool> Loguear(string Usuario,string Clave)
        {
            return soapService.Loguear(Usuario, Clave);
        }
        #endregion

        #region PuenteAgroePA_PuenteAgroIns
        /// <summary>
        /// The only insert here that completes with a string rather than an int or bool.
        /// </summary>
        public Task<string> PA_PuenteAgroIns(DateTime dt_FechaRegistro, string str_UsuarioRegistra, int i_Fk_Agencia, int i_Fk_Funcionario, string str_Dependencia)
        {
            return soapService.PA_PuenteAgroIns(dt_FechaRegistro,str_UsuarioRegistra,i_Fk_Agencia,i_Fk_Funcionario,str_Dependencia);
        }
        #endregion

        #region  PuenteAgroe PA_PuenteAgroHogar
        /// <summary>
        /// All 15 arguments are forwarded by position in the same order, so several adjacent string
        /// parameters could be swapped without a compile error.
        /// </summary>
        public Task<bool> PA_PuenteAgroHogar(int i_Pk_PuenteAgro ,string str_JefeHogar ,string str_Apellido1 ,string str_Apellido2 ,string str_Identificacion ,string str_TipoIdentificacion ,DateTime dt_FechaNacimiento ,string str_Telefono ,string str_Email ,bool b_Residen ,int i_Fk_Distrito ,string str_Direccion ,int i_Fk_Etnia ,int i_Fk_NivelAprobado, int i_Fk_IngresoBruto)
        {
            return soapService.PA_PuenteAgroHogar(i_Pk_PuenteAgro, str_JefeHogar, str_Apellido1, str_Apellido2, str_Identificacion, str_TipoIdentificacion, dt_FechaNacimiento, str_Telefono, str_Email, b_Residen, i_Fk_Distrito,str_Direccion,i_Fk_Etnia,i_Fk_NivelAprobado,i_Fk_IngresoBruto);
        }
        #endregion

        #region PuenteAgroe PA_Fincas
        /// <summary>
        /// Forwards 35 positional arguments in the order declared; coordinates travel as decimal
        /// and the area figures as double.
        /// </summary>
        public Task<bool> PA_Fincas(int i_PK_DatosFinca, int i_Fk_Tenencua, double f_Extesion, double f_Cultivos, double f_Pastos, double f_Bosques, double f_Otras, bool b_ProduceTerreno, bool b_Asalariado, bool b_CuentaPropia, bool b_LimitacionFisica, bool b_FaltaRecusos, bool b_Otro, string str_OtroCual, bool b_IniciarProyecto, string str_Proyecto, bool b_ActividadFortalecer, string str_ActividadFortalecer, bool b_ActividadAdicional, string str_ActividadAdicional, int i_Fk_RubroPrincipal, int i_Fk_RPF_Finca,decimal d_Latitud, decimal d_Longitud, int i_Altitud, int i_Distrito, string str_Direccion, int i_Fk_YearProducir, int i_Fk_MensualGastos, int i_Pk_MensualVentas, bool b_Contratan, int i_HombreP, int i_MujerP, int i_HombreT, int i_MujerT)
        {
            return soapService.PA_Fincas(i_PK_DatosFinca, i_Fk_Tenencua, f_Extesion, f_Cultivos, f_Pastos, f_Bosques, f_Otras, b_ProduceTerreno, b_Asalariado, b_CuentaPropia, b_LimitacionFisica, b_FaltaRecusos, b_Otro, str_OtroCual, b_IniciarProyecto, str_Proyecto, b_ActividadFortalecer, str_ActividadFortalecer, b_ActividadAdicional, str_ActividadAdicional, i_Fk_RubroPrincipal, i_Fk_RPF_Finca,d_Latitud, d_Longitud,i_Altitud,i_Distrito,str_Direccion,i_Fk_YearProducir,i_Fk_MensualGastos,i_Pk_MensualVentas, b_Contratan, i_HombreP, i_MujerP, i_HombreT, i_MujerT);
        }

        #endregion

        #region PuenteAgroe PA_HogarIns
        /// <summary>
        /// Forwards 14 household-member fields in order and completes with an int from the service.
        /// </summary>
        public Task<int> PA_HogarIns(int i_Fk_PuenteAgro, string str_Miembro, string str_Apellido1, string str_Apellido2, int i_Fk_Parentesco, string str_Sexo, int i_Edad, int i_Year, int i_Fk_Condicion, bool b_TrabajaFinca, int i_HoraSemanal, string str_TrabajoRealiza, string str_Identificacion, int i_Fk_EstadoCivil)
        {
            return soapService.PA_HogarIns(i_Fk_PuenteAgro, str_Miembro, str_Apellido1, str_Apellido2, i_Fk_Parentesco, str_Sexo,i_Edad,i_Year,i_Fk_Condicion,b_TrabajaFinca,i_HoraSemanal,str_TrabajoRealiza,str_Identificacion,i_Fk_EstadoCivil);
        }
        #endregion

        #region PuenteAgroe  PA_AP_CultivosIns

        /// <summary>
        /// This insert and the next four all take the farm key first and end with destination and
        /// channel keys, each completing with an int.
        /// </summary>
        public Task<int> PA_AP_CultivosIns(int i_Fk_DatosFinca, int i_Fk_Rubro, double f_Area, double f_ProCantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
        {
            return soapService.PA_AP_CultivosIns(i_Fk_DatosFinca, i_Fk_Rubro, f_Area, f_ProCantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal);
        }
        #endregion

        #region PuenteAgroe PA_AP_PecuariasIns
        /// <summary>
        /// Male and female head counts are passed as separate ints.
        /// </summary>
        public Task<int> PA_AP_PecuariasIns(int i_Fk_DatosFinca, int i_Macho, int i_Hembra, int i_Fk_UnidadPecuaria, int i_FK_Proposito, int i_Fk_Destino, int i_Fk_Canal)
        {
            return soapService.PA_AP_PecuariasIns(i_Fk_DatosFinca, i_Macho,i_Hembra,i_Fk_UnidadPecuaria,i_FK_Proposito,i_Fk_Destino,i_Fk_Canal);
        }
        #endregion

        #region PuenteAgroe PA_AP_AcuicolasIns
        public Task<int> PA_AP_AcuicolasIns(int i_Fk_DatosFinca, int i_Fk_Especie, double f_Cantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
        {
            return soapService.PA_AP_AcuicolasIns(i_Fk_DatosFinca, i_Fk_Especie, f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal);
        }
        #endregion

        #region PuenteAgroe PA_AP_ApicolasIns
        /// <summary>
        /// f_Cantidad is an int here, unlike the double quantities of the neighbouring inserts, and
        /// is forwarded as an int.
        /// </summary>
        public Task<int> PA_AP_ApicolasIns(int i_Fk_DatosFinca, int i_FK_ProductoApicola, int f_Cantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
        {
            return soapService.PA_AP_ApicolasIns(i_Fk_DatosFinca, i_FK_ProductoApicola, f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal);
        }
        #endregion

        #region PuenteAgroe PA_AP_AgroIdustrialIns
        /// <summary>
        /// The product is given as free text in vc_Producto rather than as a key.
        /// </summary>
        public Task<int> PA_AP_AgroIdustrialIns(int i_Fk_DatosFinca, string vc_Producto, double f_Cantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
        {
            return soapService.PA_AP_AgroIdustrialIns(i_Fk_DatosFinca, vc_Producto, f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal);
        }
        #endregion

        #region PuenteAgroe PA_SA_TipoOrganizacionIns
        /// <summary>
        /// The support-record calls from here through PA_SA_RecursoNoReembolsableRIns take the
        /// PuenteAgro key and complete with a bool from the service.
        /// </summary>
        public Task<bool> PA_SA_TipoOrganizacionIns(int i_Fk_PuenteAgro, int i_Fk_TipoOrganizacion, string str_Otro)
        {
            return soapService.PA_SA_TipoOrganizacionIns(i_Fk_PuenteAgro, i_Fk_TipoOrganizacion, str_Otro);
        }
        #endregion

        #region PuenteAgroe PA_SA_RegActProductivaIns
        public Task<bool> PA_SA_RegActProductivaIns(int i_Fk_PuenteAgro, int i_Fk_TipoProduccion)
        {
            // The two arguments reach the service in the reverse of this method's parameter order,
            // production type first and PuenteAgro key second.
            return soapService.PA_SA_RegActProductivaIns(i_Fk_TipoProduccion, i_Fk_PuenteAgro);
        }
        #endregion

        #region PuenteAgroe PA_SA_SituacionesIns
        public Task<bool> PA_SA_SituacionesIns(int i_Fk_PuenteAgro, int i_Fk_Situacion)
        {
            return soapService.PA_SA_SituacionesIns(i_Fk_PuenteAgro, i_Fk_Situacion);
        }
        #endregion

        #region PuenteAgroe PA_SA_InstitucionesIns
        public Task<bool> PA_SA_InstitucionesIns(int i_Fk_PuenteAgro, int i_Fk_Institucion, string str_Otro)
        {
            return soapService.PA_SA_InstitucionesIns(i_Fk_PuenteAgro, i_Fk_Institucion, str_Otro);
        }
        #endregion

        #region PuenteAgroe PA_SA_InstitucionServicioIns
        public Task<bool> PA_SA_InstitucionServicioIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio, string str_Otro)
        {
            return soapService.PA_SA_InstitucionServicioIns(i_Fk_PuenteAgro, i_Fk_InstitucionServicio, str_Otro);
        }
        #endregion

        #region PuenteAgroe PA_SA_RecursoNoReembolsableTIns
        /// <summary>
        /// This method and PA_SA_RecursoNoReembolsableRIns below share the same two-int signature
        /// and differ only in the service method they call.
        /// </summary>
        public Task<bool> PA_SA_RecursoNoReembolsableTIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio)
        {
            return soapService.PA_SA_RecursoNoReembolsableTIns(i_Fk_PuenteAgro, i_Fk_InstitucionServicio);
        }
        #endregion

        #region PuenteAgroe PA_SA_RecursoNoReembolsableRIns
        public Task<bool> PA_SA_RecursoNoReembolsableRIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio)
        {
            return soapService.PA_SA_RecursoNoReembolsableRIns(i_Fk_PuenteAgro, i_Fk_InstitucionServicio);
        }
        #endregion

        #region PuenteAgroe PA_AP_PuenteAgroSer
        /// <summary>
        /// Forwards the six closing fields of a PuenteAgro record, keyed by i_Pk_PuenteAgro.
        /// </summary>
        public Task<bool> PA_AP_PuenteAgroSer(int i_Pk_PuenteAgro, string str_PrincipalLimitante, int i_Fk_FuenteFinancia, string str_OtraFuenteFinancia, bool b_BancaDesarrollo, string str_Comentarios)
        {
            return soapService.PA_AP_PuenteAgroSer(i_Pk_PuenteAgro, str_PrincipalLimitante, i_Fk_FuenteFinancia, str_OtraFuenteFinancia, b_BancaDesarrollo, str_Comentarios);
        }
        #endregion

        #region PuenteAgroe SE_PlanFincaSel
        /// <summary>
        /// The tables and columns of the returned DataSet are set by the service.
        /// </summary>
        public Task<DataSet> SE_PlanFincaSel(int iPK_Plan)
        {
            return soapService.SE_PlanFincaSel(iPK_Plan);
        }

        #endregion

        #region PuenteAgroe SE_HojaVisitaIns
        /// <summary>
        /// Inserts a visit sheet from nine fields and completes with an int from the service.
        /// </summary>
        public Task<int> SE_HojaVisitaIns(int i_Fk_ListaActividad,int i_Fk_Tecnica,string str_Observaciones, DateTime dt_FechaInicio,DateTime dt_FechaFinal,int i_Fk_Funcionario,bool b_Completado,string str_Recomendaciones, int i_NumeroHoja)
        {
            return soapService.SE_HojaVisitaIns(i_Fk_ListaActividad, i_Fk_Tecnica, str_Observaciones, dt_FechaInicio, dt_FechaFinal, i_Fk_Funcionario,b_Completado,str_Recomendaciones,i_NumeroHoja);
        }
        #endregion

        #region PuenteAgroe SE_HojaVisitaUpd
        /// <summary>
        /// Takes the same nine fields as SE_HojaVisitaIns plus a leading i_Pk_ListaActividadTecnica
        /// key, and completes with a bool instead of an int.
        /// </summary>
        public Task<bool> SE_HojaVisitaUpd(int i_Pk_ListaActividadTecnica, int i_Fk_ListaActividad, int i_Fk_Tecnica, string str_Observaciones, DateTime dt_FechaInicio, DateTime dt_FechaFinal, int i_Fk_Funcionario, bool b_Completado, string str_Recomendaciones, int i_NumeroHoja)
        {
            return soapService.SE_HojaVisitaUpd(i_Pk_ListaActividadTecnica, i_Fk_ListaActividad, i_Fk_Tecnica, str_Observaciones, dt_FechaInicio, dt_FechaFinal, i_Fk_Funcionario, b_Completado, str_Recomendaciones, i_NumeroHoja);
        }
        #endregion

        #region PuenteAgroe SE_HojaVisitaFincaIns
        /// <summary>
        /// Forwards 17 positional arguments, including three dates and decimal area and
        /// coordinates, in the order declared.
        /// </summary>
        public Task<int> SE_HojaVisitaFincaIns(int iPK_HojaMovil,int iFk_Agencia,DateTime dt_Fecha,int iFk_Productor,string strRecomendacion,string strObservacion,int iFk_Funcionario,
                                        int iFk_Tecnica,int iFk_Rubro,DateTime dt_FechaRegistro,int iFk_Usuario,decimal d_Area, decimal d_Latitud, decimal d_Longitud, int iFk_Finca,DateTime dt_Inicio,DateTime dt_Final)
        {
            return soapService.SE_HojaVisitaFincaIns(iPK_HojaMovil,iFk_Agencia,dt_Fecha,iFk_Productor,strRecomendacion,strObservacion,iFk_Funcionario,iFk_Tecnica,iFk_Rubro,dt_FechaRegistro,iFk_Usuario, d_Area, d_Latitud,d_Longitud, iFk_Finca, dt_Inicio,dt_Final);
        }
        #endregion

        #region PuenteAgroe RPF_FincasSel
        /// <summary>
        /// Passes a criterion string and a search string through unchanged; the method name ends in
        /// Str although its region name does not.
        /// </summary>
        public Task<DataSet> RPF_FincasSelStr(string strCriterio,string strBusqueda)
        {
            return soapService.RPF_FincasSelStr(strCriterio,strBusqueda);
        }
        #endregion

    }
}
