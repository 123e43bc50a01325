// Stands in for the SOAP web reference ws_SISDNEA_PRO (service ws_SIsQUARITEC) of the Android head: each operation runs
// the SIDNEA replacement's procedure of the same name (stubs/SqlServer/procedures/<operation>.sql) through SqlClient,
// its arguments passed as @<parameter name>, on the connection string in the environment variable SIDNEA_CONNECTION.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;

namespace RenvoBex.Droid.ws_SISDNEA_PRO
{
    /// <summary>
    /// Answers every proxy operation by filling a DataSet from a stored procedure on a direct SQL
    /// Server connection, where the generated SOAP proxy posts a request to its service URL and
    /// deserializes the reply. Failures therefore surface as SqlException or
    /// InvalidOperationException rather than the SOAP or web exceptions the proxy raises. Int, bool
    /// and string results are all derived locally from the first cell of the procedure's first
    /// table.
    /// </summary>
    public class ws_SIsQUARITEC
    {
        public string PA_PuenteAgroIns(DateTime dt_FechaRegistro, string str_UsuarioRegistra, int i_Fk_Agencia, int i_Fk_Funcionario, string str_Dependencia)
            => Int([dt_FechaRegistro, str_UsuarioRegistra, i_Fk_Agencia, i_Fk_Funcionario, str_Dependencia]).ToString();

        public bool PA_PuenteAgroHogar(int i_Pk_PuenteAgro, string str_JefeHogar, string str_Apellido1, string str_Apellido2, string str_Identificacion,
            string str_TipoIdentificacion, DateTime dt_FechaNacimiento, string str_Telefono, string str_Email, bool b_Residen, int i_Fk_Distrito,
            string str_Direccion, int i_Fk_Etnia, int i_Fk_NivelAprobado, int i_Fk_IngresoBruto)
            => Int([i_Pk_PuenteAgro, str_JefeHogar, str_Apellido1, str_Apellido2, str_Identificacion, str_TipoIdentificacion,
                dt_FechaNacimiento, str_Telefono, str_Email, b_Residen, i_Fk_Distrito, str_Direccion, i_Fk_Etnia, i_Fk_NivelAprobado, i_Fk_IngresoBruto]) > 0;

        public bool PA_Fincas(int i_PK_DatosFinca, int i_Fk_Tenencia, double f_Extension, double f_Cultivos, double f_Pastos, double f_Bosques,
            double f_Otras, bool b_ProduceTerreno, bool b_Asalariado, bool b_CuentaPropia, bool b_LimitacionFisica, bool b_FaltaRecursos, bool b_Otro,
            string str_OtroCual, bool b_IniciarProyecto, string str_Proyecto, bool b_ActividadFortalecer, string str_ActividadFortalecer,
            bool b_ActividadAdicional, string str_ActividadAdicional, int i_Fk_RubroPrincipal, int i_Fk_RPF_Finca, double d_Latitud, double d_Longitud,
            int i_Altitud, int i_Distrito, string str_Direccion, int i_Fk_YearProducir, int i_Fk_MensualGastos, int i_Fk_MensualVentas,
            bool b_Contratan, int i_HombreP, int i_MujerP, int i_HombreT, int i_MujerT)
            => Int([i_PK_DatosFinca, i_Fk_Tenencia, f_Extension, f_Cultivos, f_Pastos, f_Bosques, f_Otras, b_ProduceTerreno,
                b_Asalariado, b_CuentaPropia, b_LimitacionFisica, b_FaltaRecursos, b_Otro, str_OtroCual, b_IniciarProyecto, str_Proyecto,
                b_ActividadFortalecer, str_ActividadFortalecer, b_ActividadAdicional, str_ActividadAdicional, i_Fk_RubroPrincipal, i_Fk_RPF_Finca,
                d_Latitud, d_Longitud, i_Altitud, i_Distrito, str_Direccion, i_Fk_YearProducir, i_Fk_MensualGastos, i_Fk_MensualVentas,
                b_Contratan, i_HombreP, i_MujerP, i_HombreT, i_MujerT]) > 0;

        public int PA_HogarIns(int i_Fk_PuenteAgro, string str_Miembro, string str_Apellido1, string str_Apellido2, int i_Fk_Parentesco, string str_Sexo,
            int i_Edad, int i_Year, int i_Fk_Condicion, bool b_TrabajaFinca, int i_HoraSemanal, string str_TrabajoRealiza, string str_Identificacion,
            int i_Fk_EstadoCivil)
            => Int([i_Fk_PuenteAgro, str_Miembro, str_Apellido1, str_Apellido2, i_Fk_Parentesco, str_Sexo, i_Edad, i_Year,
                i_Fk_Condicion, b_TrabajaFinca, i_HoraSemanal, str_TrabajoRealiza, str_Identificacion, i_Fk_EstadoCivil]);

        public int PA_CultivosIns(int i_Fk_DatosFinca, int i_Fk_Rubro, double f_Area, double f_ProCantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo,
            int i_Fk_Destino, int i_Fk_Canal)
            => Int([i_Fk_DatosFinca, i_Fk_Rubro, f_Area, f_ProCantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal]);

        public int PA_AP_PecuariasIns(int i_Fk_DatosFinca, int i_Macho, int i_Hembra, int i_Fk_UnidadPecuaria, int i_Fk_Proposito, int i_Fk_Destino, int i_Fk_Canal)
            => Int([i_Fk_DatosFinca, i_Macho, i_Hembra, i_Fk_UnidadPecuaria, i_Fk_Proposito, i_Fk_Destino, i_Fk_Canal]);

        public int PA_AP_AcuicolasIns(int i_Fk_DatosFinca, int i_Fk_Especie, double f_Cantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
            => Int([i_Fk_DatosFinca, i_Fk_Especie, f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal]);

        public int PA_AP_ApicolasIns(int i_Fk_DatosFinca, int i_Fk_ProductoApicola, int f_Cantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
            => Int([i_Fk_DatosFinca, i_Fk_ProductoApicola, f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal]);

        public int PA_AP_AgroIdustrialIns(int i_Fk_DatosFinca, string vc_Producto, double f_Cantidad, int i_Fk_UnidadMedida, int i_Fk_Periodo, int i_Fk_Destino, int i_Fk_Canal)
            => Int([i_Fk_DatosFinca, vc_Producto, f_Cantidad, i_Fk_UnidadMedida, i_Fk_Periodo, i_Fk_Destino, i_Fk_Canal]);

        public bool PA_SA_TipoOrganizacionIns(int i_Fk_PuenteAgro, int i_Fk_TipoOrganizacion, string str_Otro)
            => Int([i_Fk_PuenteAgro, i_Fk_TipoOrganizacion, str_Otro]) > 0;

        // TodoItemManager and SoapService each swap the two ids, so the page's order (i_Fk_PuenteAgro, i_Fk_TipoProduccion) arrives here
        public bool PA_SA_RegActProductivaIns(int i_Fk_PuenteAgro, int i_Fk_TipoProduccion)
            => Int([i_Fk_PuenteAgro, i_Fk_TipoProduccion]) > 0;

        public bool PA_SA_SituacionesIns(int i_Fk_PuenteAgro, int i_Fk_Situacion) => Int([i_Fk_PuenteAgro, i_Fk_Situacion]) > 0;

        public bool PA_SA_InstitucionesIns(int i_Fk_PuenteAgro, int i_Fk_Institucion, string str_Otro)
            => Int([i_Fk_PuenteAgro, i_Fk_Institucion, str_Otro]) > 0;

        public bool PA_SA_InstitucionServicioIns(int i_Fk_PuenteAgro, int i_Fk_InstitucionServicio, string str_Otro)
            => Int([i_Fk_PuenteAgro, i_Fk_InstitucionServicio, str_Otro]) > 0;

        public bool PA_SA_RecursoNoReembolsableTIns(int i_Fk_PuenteAgro, int i_Fk_Institucion)
            => Int([i_Fk_PuenteAgro, i_Fk_Institucion]) > 0;

        public bool PA_SA_RecursoNoReembolsableRIns(int i_Fk_PuenteAgro, int i_Fk_Institucion)
            => Int([i_Fk_PuenteAgro, i_Fk_Institucion]) > 0;

        public bool PA_AP_PuenteAgroSer(int i_Pk_PuenteAgro, string str_PrincipalLimitante, int i_Fk_FuenteFinancia, string str_OtraFuenteFinancia,
            bool b_BancaDesarrollo, string str_Comentarios)
            => Int([i_Pk_PuenteAgro, str_PrincipalLimitante, i_Fk_FuenteFinancia, str_OtraFuenteFinancia, b_BancaDesarrollo, str_Comentarios]) > 0;

        /// <summary>Tables[0] the plan (49 columns), [1] its products, [2] its activities (24 columns), as SE_PlanFinca reads them.</summary>
        public DataSet SE_ObtenerPlanFinca(int iPK_Plan) => Run([iPK_Plan]);

        public int SE_IngresarHojaVisita(int i_Fk_ListaActividad, int i_Fk_Tecnica, string str_Observaciones, DateTime dt_FechaInicio, DateTime dt_FechaFinal,
            int i_Fk_Funcionario, bool b_Completado, string str_Recomendaciones, int i_NumeroHoja)
            => Int([i_Fk_ListaActividad, i_Fk_Tecnica, str_Observaciones, dt_FechaInicio, dt_FechaFinal, i_Fk_Funcionario,
                b_Completado, str_Recomendaciones, i_NumeroHoja]);

        public int SE_IngresarHojaVisitaFinca(int iPK_HojaMovil, int iFk_Agencia, DateTime dt_Fecha, int iFk_Productor, string strRecomendacion,
            string strObservacion, int iFk_Funcionario, int iFk_Tecnica, int iFk_Rubro, DateTime dt_FechaRegistro, int iFk_Usuario, decimal d_Area,
            decimal d_Latitud, decimal d_Longitud, int iFk_Finca, DateTime dt_Inicio, DateTime dt_Final)
            => Int([iPK_HojaMovil, iFk_Agencia, dt_Fecha, iFk_Productor, strRecomendacion, strObservacion, iFk_Funcionario,
                iFk_Tecnica, iFk_Rubro, dt_FechaRegistro, iFk_Usuario, d_Area, d_Latitud, d_Longitud, iFk_Finca, dt_Inicio, dt_Final]);

        public int SE_ActualizarHojaVisita(int i_Pk_ListaActividadTecnica, int i_Fk_ListaActividad, int i_Fk_Tecnica, string str_Observaciones,
            DateTime dt_FechaInicio, DateTime dt_FechaFinal, int i_Fk_Funcionario, bool b_Completado, string str_Recomendaciones, int i_NumeroHoja)
            => Int([i_Pk_ListaActividadTecnica, i_Fk_ListaActividad, i_Fk_Tecnica, str_Observaciones, dt_FechaInicio,
                dt_FechaFinal, i_Fk_Funcionario, b_Completado, str_Recomendaciones, i_NumeroHoja]);

        /// <summary>strCriterio "Identificacion", "ID" (farm) or "ID Productor"; Tables[0] has 48 columns as RPF_FincaProductor reads them.</summary>
        public DataSet RPF_FincasSelStr(string strCriterio, string strBusqueda) => Run([strCriterio, strBusqueda]);

        static DataSet Run(object[] args, [CallerMemberName] string operation = null) => Sidnea.Run(typeof(ws_SIsQUARITEC), operation, args);
        static int Int(object[] args, [CallerMemberName] string operation = null) => Sidnea.Int(Run(args, operation));
    }

    /// <summary>Runs the procedure named after the calling operation, its arguments bound to the operation's parameter names.</summary>
    internal static class Sidnea
    {
        public static DataSet Run(Type service, string operation, object[] args)
        {
            var cs = Environment.GetEnvironmentVariable("SIDNEA_CONNECTION")
                ?? throw new InvalidOperationException("SIDNEA_CONNECTION is not set: no SIDNEA server to call.");
            var names = service.GetMethod(operation).GetParameters();
            using var cmd = new SqlCommand(operation, new SqlConnection(cs)) { CommandType = CommandType.StoredProcedure };
            for (int i = 0; i < args.Length; i++) // SQL Server's datetime starts in 1753: earlier dates (unset fields) go as NULL
                cmd.Parameters.AddWithValue("@" + names[i].Name, args[i] == null || args[i] is DateTime d && d.Year < 1753 ? DBNull.Value : args[i]);
            var ds = new DataSet();
            using (cmd.Connection) new SqlDataAdapter(cmd).Fill(ds);
            return ds;
        }

        /// <summary>
        /// A missing table, an empty table or a NULL first cell all give 0, so bool operations
        /// report false and PA_PuenteAgroIns returns "0". The generated proxy instead returns
        /// whatever value the service's response carries.
        /// </summary>
        public static int Int(DataSet ds)
            => ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0 && !(ds.Tables[0].Rows[0][0] is DBNull) ? Convert.ToInt32(ds.Tables[0].Rows[0][0]) : 0;
    }
}
