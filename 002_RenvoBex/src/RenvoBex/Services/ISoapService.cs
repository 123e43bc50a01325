/*
 * Declares the asynchronous operations the app runs against a SOAP service, with each result
 * returned as a Task. They cover login, a PuenteAgro survey split into household, farm,
 * production-activity and support records, plan-finca and visit-sheet handling, and farm search.
 * PuenteAgro creation returns a string, while most other inserts return an int or a bool. Several
 * methods take an i_Fk_PuenteAgro or i_Fk_DatosFinca value, so their records are submitted against
 * a PuenteAgro or farm key.
 */
using System;
using System.Threading.Tasks;
using System.Data;

namespace RenvoBex.Services
{
    public interface ISoapService
    {
        /// <summary>
        /// Yields only a success flag for the credentials, with no user data returned.
        /// </summary>
        Task<bool> Loguear(string Usuario, string Clave);

        /// <summary>
        /// Unlike the int-returning inserts, this one yields its result as a string.
        /// </summary>
        Task<string> PA_PuenteAgroIns(DateTime dt_FechaRegistro, string str_UsuarioRegistra,
            int i_Fk_Agencia, int i_Fk_Funcionario, string str_Dependencia);

        /// <summary>
        /// Takes the PuenteAgro key plus the head of household's identity, contact, residence and
        /// socio-economic codes, and yields only a bool.
        /// </summary>
        Task<bool> PA_PuenteAgroHogar(int i_Pk_PuenteAgro, string str_JefeHogar,
            string str_Apellido1, string str_Apellido2, string str_Identificacion,
            string str_TipoIdentificacion, DateTime dt_FechaNacimiento, string str_Telefono,
            string str_Email, bool b_Residen, int i_Fk_Distrito, string str_Direccion,
            int i_Fk_Etnia, int i_Fk_NivelAprobado, int i_Fk_IngresoBruto);

        // fincas
        Task<bool> PA_Fincas(int i_PK_DatosFinca, int i_Fk_Tenencua, double f_Extesion,
            double f_Cultivos, double f_Pastos, double f_Bosques, double f_Otras,
            bool b_ProduceTerreno, bool b_Asalariado, bool b_CuentaPropia, bool b_LimitacionFisica,
            bool b_FaltaRecusos, bool b_Otro, string str_OtroCual, bool b_IniciarProyecto,
            string str_Proyecto, bool b_ActividadFortalecer, string str_ActividadFortalecer,
            bool b_ActividadAdicional, string str_ActividadAdicional, int i_Fk_RubroPrincipal,
            int i_Fk_RPF_Finca, decimal d_Latitud, decimal d_Longitud, int i_Altitud,
            int i_Distrito, string str_Direccion, int i_Fk_YearProducir, int i_Fk_MensualGastos,
            int i_Pk_MensualVentas, bool b_Contratan, int i_HombreP, int i_MujerP, int i_HombreT,
            int i_MujerT);

        /// <summary>
        /// Adds one household member under i_Fk_PuenteAgro and yields an int result.
        /// </summary>
        Task<int> PA_HogarIns(int i_Fk_PuenteAgro, string str_Miembro, string str_Apellido1,
            string str_Apellido2, int i_Fk_Parentesco, string str_Sexo, int i_Edad, int i_Year,
            int i_Fk_Condicion, bool b_TrabajaFinca,
            int i_HoraSemanal, string str_TrabajoRealiza, string str_Identificacion, int i_Fk_EstadoCivil);

        /// <summary>
        /// Crop record for a farm, with area and quantity as double and unit, period, destination
        /// and channel as int codes.
        /// </summary>
        Task<int> PA_AP_CultivosIns(int i_Fk_DatosFinca, int i_Fk_Rubro, double f_Area, double f_ProCantidad,
            int i_Fk_UnidadMedida,
            int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal);

        /// <summary>
        /// Livestock counts are split into males and females, with no area or quantity value.
        /// </summary>
        Task<int> PA_AP_PecuariasIns(int i_Fk_DatosFinca, int i_Macho, int i_Hembra,
           int i_Fk_UnidadPecuaria,
            int i_FK_Proposito, int i_Fk_Destino, int i_Fk_Canal);

        /// <summary>
        /// Shares the measured-quantity shape of the crop insert, keyed by species instead of
        /// rubro.
        /// </summary>
        Task<int> PA_AP_AcuicolasIns(int i_Fk_DatosFinca, int i_Fk_Especie, double f_Cantidad,
            int i_Fk_UnidadMedida,
            int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal);

        /// <summary>
        /// f_Cantidad is an int here, unlike the double quantities in the other activity inserts.
        /// </summary>
        Task<int> PA_AP_ApicolasIns(int i_Fk_DatosFinca, int i_FK_ProductoApicola, int f_Cantidad,
            int i_Fk_UnidadMedida,
            int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal);

        /// <summary>
        /// The product is free text rather than a code.
        /// </summary>
        Task<int> PA_AP_AgroIdustrialIns(int i_Fk_DatosFinca, string vc_Producto,
            double f_Cantidad, int i_Fk_UnidadMedida,
            int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal);

        /// <summary>
        /// Together with the next six members, attaches one coded choice to a PuenteAgro, and some
        /// accept free text for an "other" option.
        /// </summary>
        Task<bool> PA_SA_TipoOrganizacionIns(int i_Fk_PuenteAgro, int i_Fk_TipoOrganizacion, string str_Otro);

        Task<bool> PA_SA_RegActProductivaIns(int i_Fk_PuenteAgro, int i_Fk_TipoProduccion);

        Task<bool> PA_SA_SituacionesIns(int i_Fk_PuenteAgro, int i_Fk_Situacion);

        Task<bool> PA_SA_InstitucionesIns(int i_Fk_PuenteAgro, int i_Fk_Institucion, string str_Otro);

        Task<bool> PA_SA_InstitucionServicioIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio,
            string str_Otro);

        /// <summary>
        /// This and the next member take the same parameter list.
        /// </summary>
        Task<bool> PA_SA_RecursoNoReembolsableTIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio);

        Task<bool> PA_SA_RecursoNoReembolsableRIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio);

        /// <summary>
        /// Sets limitation, funding source, development-banking flag and comments on an existing
        /// PuenteAgro.
        /// </summary>
        Task<bool> PA_AP_PuenteAgroSer(int i_Pk_PuenteAgro, string str_PrincipalLimitante,
            int i_Fk_FuenteFinancia, string str_OtraFuenteFinancia,
            bool b_BancaDesarrollo, string str_Comentarios);

        //plan finca
        Task<DataSet> SE_PlanFincaSel(int iPK_Plan);
        /// <summary>
        /// Uses the same field set as SE_HojaVisitaUpd but without its key, and yields an int.
        /// </summary>
        Task<int> SE_HojaVisitaIns(int i_Fk_ListaActividad, int i_Fk_Tecnica, string str_Observaciones,
           DateTime dt_FechaInicio, DateTime dt_FechaFinal, int i_Fk_Funcionario, bool b_Completado,
           string str_Recomendaciones, int i_NumeroHoja);

        /// <summary>
        /// Identifies the record by i_Pk_ListaActividadTecnica and resends every other field.
        /// </summary>
        Task<bool> SE_HojaVisitaUpd(int i_Pk_ListaActividadTecnica, int i_Fk_ListaActividad, int i_Fk_Tecnica,
            string str_Observaciones, DateTime dt_FechaInicio, DateTime dt_FechaFinal,
            int i_Fk_Funcionario, bool b_Completado, string str_Recomendaciones, int i_NumeroHoja);



        // hoja visita
        Task<int> SE_HojaVisitaFincaIns(int iPK_HojaMovil, int iFk_Agencia, DateTime dt_Fecha,
            int iFk_Productor, string strRecomendacion, string strObservacion, int iFk_Funcionario,
            int iFk_Tecnica, int iFk_Rubro, DateTime dt_FechaRegistro, int iFk_Usuario, decimal d_Area, decimal d_Latitud,
            decimal d_Longitud, int iFk_Finca, DateTime dt_Inicio, DateTime dt_Final);

        // fincas
        Task<DataSet> RPF_FincasSelStr(string strCriterio, string strBusqueda);
    }
}
