using System;
using RenvoBex.CapaDatos;
using RenvoBex.CapaDatosQUARITEC;
using RenvoBex.CapaEntidad;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace RenvoBex.Tests
{
    /// <summary>El reemplazo de SIDNEA y de los servicios SOAP, tal como lo llaman las clases de la app.</summary>
    public class SidneaTests
    {
        [Fact]
        public void CadaProcedimientoRespondeALaApp()
        {
            Telefono.Arrancar();
            DateTime hoy = DateTime.Today;
            var nivel = new Cls_SYS_DatosQUARITEC().SYS_NivelFuncionarioSelUser("jperez");
            Assert.True(nivel.i_Pk_NivelFuncionario > 0);
            Assert.Equal(("Juan Pérez Rojas", "Agencia de Grecia"), (nivel.NombreCompleto, nivel.vc_NombreAgencia));

            var hoja = new Obj_SE_HojaVisita { iPk_HojaVisita = 1, iFk_Agencia = 1, dt_Fecha = hoy, dt_Inicio = hoy, dt_Final = hoy, iFk_Funcionario = 1,
                iFk_Tecnica = 1, iFk_Finca = 11, i_Fk_ListaActividad = 11, vc_Recomendaciones = "Encalar", vc_Observaciones = "", img_Firma = new byte[0] };
            var hv = new Cls_SE_HojasVisitas();
            Assert.True(hv.SE_HojaVistaFincaInsFirma(hoja) > 0);
            Assert.True(hv.SE_ListadoTecnicasInsFirma(hoja) > 0);

            var resp = new Obj_ROG_HGE_Respuestas { i_Fk_HGE_Pregunta = 160, i_FK_HGE_TipoRespuesta = 11, vc_Respuesta = "Si" };
            var nc = new Cls_NC_DiagnosticoQUARITEC();
            int idNC = nc.NG_DatosInicialIns(new Obj_NC_Diagnostico { i_Fk_Finca = 11, dt_FechaRegistro = hoy, i_Fk_Agencia = 1, i_Fk_Funcionario = 1, vc_Usuario = "jperez" });
            nc.NC_RespuestasIns(resp, idNC);
            var tm = new Cls_PS_TM_DiagnosticoQUARITEC();
            int idTM = tm.PS_TM_DatosInicialIns(new Obj_PS_TM_Diagnostico { i_Fk_Finca = 11, dt_FechaRegistro = hoy, i_Fk_Agencia = 1, i_Fk_Funcionario = 1, vc_Usuario = "jperez" });
            tm.PS_TM_RespuestasIns(resp, idTM);
            Assert.True(idNC > 0 && idTM > 0);

            // MRV: el encabezado lleva la finca-productor de SIDNEA que guardó la descarga de la finca
            new Cls_RPF_FincasProductores(App.BD.DatabasePath).RPF_FincasProductoresIns(new Obj_RPF_FincasProductores { iPk_Fincas = 11, iPk_FincaProductor = 21 });
            var ng = new Cls_NG_DatosInicialQUARITEC();
            var ids = ng.NG_DatosInicialIns(new Obj_NG_DatosInicial { i_Fk_Finca = 11, i_Fk_Agencia = 1, i_Fk_Funcionario = 1, i_Year = 2024,
                dt_FechaEvaluacion = hoy, i_Fk_ActividadPecuaria = 1, i_YearPlanificacion = 2025 }).Rows[0];
            int di = (int)ids["i_Pk_DatosInicial"], ee = (int)ids["i_Pk_EstimacionEmision"], er = (int)ids["i_Pk_EstimacionRemocion"];
            Assert.True(ng.NG_EmisicionesUpd(new Obj_NG_EstimacionEmision { i_Pk_EstimacionEmision = ee, i_FK_DatosInicial = di, i_VLP_Peso = 450 }));
            Assert.True(ng.NG_RemocionesUpd(new Obj_NG_EstimacionRemocion { i_Pk_EstimacionRemocion = er, i_Fk_DatosInicial = di, d_RB_TotalArea = 3,
                dt_RB_FechaMuestreo = hoy, dt_RSP_Fecha = hoy, dt_RADF_Fecha = hoy }));
            Assert.True(ng.NG_ER_ArbolIns(new Obj_NG_ER_Arboles { i_Fk_EstimacionRemocion = er, vc_Placa = "A-1", d_Altura = 8, i_DAP = 30 }));
            Assert.True(ng.NG_ComposicionHatoIns(new Obj_NG_ComposicionHato { i_Fk_DatosInicial = di, i_Fk_TipoAnimal = 1, i_Peso = 450, i_Cantidad = 12 }));
            Assert.True(ng.NG_ER_CercasVivasIns(new Obj_NG_ER_CercasVivas { i_Fk_DatosInicial = di, i_Fk_TipoArbol = 1, d_Diametro = 25, i_Fk_Funcion = 1 }));
            Assert.True(ng.NG_EstimacionFetilizanteInsUpd(new Obj_NG_EstimacionFetilizante { i_Fk_DatosInicial = di, i_Fk_Fertilizante = 4, i_Cantidad = 10 }));

            using var sidnea = new SQLiteConnection(Telefono.Sidnea.DatabasePath);
            int Cuenta(string sql, int id) => sidnea.ExecuteScalar<int>(sql, id);
            Assert.Equal(21, Cuenta("select i_Fk_Finca from NG_DatosInicial where i_Pk_DatosInicial = ?", di));
            Assert.Equal(1, Cuenta("select count(*) from NC_Respuestas where i_Fk_NC_PerfilProductor = ? and i_Fk_HGE_Pregunta = 160", idNC));
            Assert.Equal(1, Cuenta("select count(*) from PS_TM_Respuestas where i_Fk_PS_Diagnostico = ?", idTM));
            Assert.Equal(450, Cuenta("select i_VLP_Peso from NG_EstimacionEmision where i_Pk_EstimacionEmision = ?", ee));
            Assert.Equal(3, Cuenta("select d_RB_TotalArea from NG_EstimacionRemocion where i_Pk_EstimacionRemocion = ?", er));
            Assert.Equal(1, Cuenta("select count(*) from NG_ER_Arboles where i_Fk_EstimacionRemocion = ?", er));
            Assert.Equal(3, Cuenta("select (select count(*) from NG_ComposicionHato where i_Fk_DatosInicial = ?1) + (select count(*) from NG_ER_CercasVivas " +
                "where i_Fk_DatosInicial = ?1) + (select count(*) from NG_EstimacionFetilizante where i_Fk_DatosInicial = ?1)", di));
        }

        [Fact]
        public async System.Threading.Tasks.Task LaClaveEquivocadaSeRechaza()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion(clave: "clave-mala");
            Assert.Contains(Dialogs.Shown, d => d.Message == "Error al verificar su Usuario y Clave");
            Assert.False(await App.TodoManager.Loguear("jperez", "Clave124"));
            Assert.True(await App.TodoManager.Loguear("jperez", "Clave123"));
        }
    }
}
