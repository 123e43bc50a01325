using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using RenvoBex.CaldaNex;
using RenvoBex.CapaEntidad;
using RenvoBex.RPF;
using RenvoBex.TuModelo;
using SQLite;
using Xamarin.Forms;
using Xunit;

namespace RenvoBex.Tests
{
    /// <summary>Perfil de café (CaldaNex), MRV de café y TuModelo, desde el listado de fincas.</summary>
    public class CafeTuModeloTests
    {
        // Del inicio al listado de fincas, con la finca del productor 203450678 descargada y elegida.
        static RPF_ListadoFincaProductor Finca()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            var fincas = (RPF_ListadoFincaProductor)Telefono.Menu("Fincas");
            var carga = Abrir<RPF_FincaProductor>(fincas, "Dxbtn_CargarFinca");
            carga.Control<ComboBoxEdit>("Dxcmb_Busqueda").SelectedIndex = 0;
            carga.Control<TextEdit>("Dxtxt_Busqueda").Text = "203450678";
            Todos(carga).OfType<SimpleButton>().Single(b => b.Text == "Cargar Finca").SendClicked();
            var cv = carga.Control<DXCollectionView>("DXcv_ListadoProductores");
            cv.SelectedItem = ((IEnumerable)cv.ItemsSource).Cast<object>().Single();
            carga.Control<SimpleButton>("Dxbtn_CargarLocal").SendClicked();
            var grid = fincas.Control<DataGridView>("Dxgv_PlanFincas");
            grid.SelectedItem = grid.GetRowItem(0);
            return fincas;
        }

        static T Abrir<T>(Page p, string boton) where T : Page
        {
            Pulsar(p, boton);
            return Assert.IsType<T>(Application.CurrentPage);
        }

        static void Pulsar(Page p, string boton) => p.Control<SimpleButton>(boton).SendClicked();
        static string Ultima() => Dialogs.Shown.Last().Message;
        static IEnumerable<Element> Todos(Element e) => new[] { e }.Concat(e.LogicalChildren.SelectMany(Todos));
        static object Fila(Page p, string grid, int i) => p.Control<DataGridView>(grid).GetRowItem(i);
        static int Cuenta(string db, string sql, params object[] args) => new SQLiteConnection(db).ExecuteScalar<int>(sql, args);

        // El botón de opción con ese texto en la fila de la lista de preguntas.
        static RadioButton Opcion(Page p, int fila, string texto)
            => Todos(p.Control<CollectionView>("cvlst_Preguntas").RowViews[fila]).OfType<RadioButton>().Single(r => (string)r.Content == texto);

        // "Registrar Inicial" con la fecha dada y, si hay respuestas, "Registrar Evaluación"; deja la página abierta.
        static Page Diagnostico<T>(Page lista, string nuevo, DateTime fecha, params (int Fila, string Texto)[] respuestas) where T : Page
        {
            var p = Abrir<T>(lista, nuevo);
            p.Control<DateEdit>("Dxde_FechaInicio").Date = fecha;
            Pulsar(p, "Dxbtn_RegistrarInicial");
            Assert.Equal("Registro Ingresado Correctamente", Ultima());
            foreach (var r in respuestas) Opcion(p, r.Fila, r.Texto).IsChecked = true;
            if (respuestas.Length > 0) Pulsar(p, "Dxbtn_Registrar");
            return p;
        }

        [Fact]
        public void PerfilCafe_SeRegistraSeContestaYMuestraNotaYCategoria()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            Pulsar(Abrir<NC_DiagnosticoPreguntas>(op, "Dxbtn_Diagnostico"), "Dxbtn_RegistrarInicial");
            Assert.Equal("Error al Registrar el Diagnostico", Ultima());   // sin fecha
            Application.CurrentPage.Navigation.PopAsync();

            // Fertilización: un SI y un NO (10 de 20); el beneficiado pasa de SI a N/A; lo no contestado queda N/A
            var p = Diagnostico<NC_DiagnosticoPreguntas>(op, "Dxbtn_Diagnostico", new DateTime(2025, 3, 10), (0, "SI"), (1, "NO"), (6, "SI"), (6, "N/A"));
            Assert.Equal("Respuestas Ingresadas Correctamente", Ultima());
            Assert.True(Opcion(p, 6, "N/A").IsChecked);
            Assert.False(Opcion(p, 6, "SI").IsChecked);
            Assert.Equal(new[] { 11, 12, 15 }, new SQLiteConnection(App.BD.DatabasePath)
                .QueryScalars<int>("select i_FK_HGE_TipoRespuesta from ROG_HGE_Respuestas where i_Fk_HGE_Pregunta in (151, 152, 160) order by 1"));

            Pulsar(p, "Dxbtn_Resultado");
            Assert.Equal("RESULTADO FINAL: 90 CATEGORIA: MUY BUENO", p.Control<Label>("lb_ResultadoFinal").Text);
            p.Navigation.PopAsync();
            var fila = (Obj_NC_Diagnostico)Fila(op, "Dxgv_Diagnostico", 0);
            Assert.Equal((new DateTime(2025, 3, 10), 90m), (fila.dt_FechaRegistro, fila.dNota));
        }

        [Fact]
        public void PerfilCafe_SeModificaConSusRespuestasYSeElimina()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            Diagnostico<NC_DiagnosticoPreguntas>(op, "Dxbtn_Diagnostico", new DateTime(2025, 3, 10), (0, "SI"), (1, "NO")).Navigation.PopAsync();
            var grid = op.Control<DataGridView>("Dxgv_Diagnostico");
            grid.SelectedItem = grid.GetRowItem(0);

            var p = Abrir<NC_DiagnosticoPreguntas>(op, "Dxbtn_DiagnosticoModificar");
            Assert.True(Opcion(p, 1, "NO").IsChecked);   // respuestas guardadas
            Opcion(p, 1, "SI").IsChecked = true;
            Pulsar(p, "Dxbtn_ActualizarRes");
            Assert.Equal("Respuestas Actualizadas Correctamente", Ultima());
            p.Control<DateEdit>("Dxde_FechaInicio").Date = new DateTime(2025, 3, 12);
            Pulsar(p, "Dxbtn_ActualizarInicial");
            Assert.Equal("Registro Actualizado Correctamente", Ultima());
            p.Navigation.PopAsync();
            var fila = (Obj_NC_Diagnostico)Fila(op, "Dxgv_Diagnostico", 0);
            Assert.Equal((new DateTime(2025, 3, 12), 100m), (fila.dt_FechaRegistro, fila.dNota));

            grid.SelectedItem = fila;
            Telefono.Responder("Aceptar");
            Pulsar(op, "Dxbtn_DiagnosticoEliminar");
            Assert.Equal("Registro Eliminado Correctamente", Ultima());
            Assert.Equal(0, grid.RowCount);
            Assert.Equal(0, Cuenta(App.BD.DatabasePath, "select count(*) from ROG_HGE_Respuestas"));
        }

        // Envía la fila 0 de la lista: confirma y se autentica con la clave dada.
        static void Enviar(Page lista, string clave)
        {
            var grid = lista.Control<DataGridView>("Dxgv_Diagnostico");
            grid.SelectedItem = grid.GetRowItem(0);
            Telefono.Responder("Aceptar");
            Pulsar(lista, "Dxbtn_DiagnostivoEnviar");
            Telefono.IniciarSesion("jperez", clave);
        }

        [Fact]
        public void PerfilCafe_SeEnviaASidneaUnaSolaVez()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            Diagnostico<NC_DiagnosticoPreguntas>(op, "Dxbtn_Diagnostico", new DateTime(2025, 4, 1), (0, "NO")).Navigation.PopAsync();
            Enviar(op, "otra");
            Assert.Equal("Error al verificar su Usuario y Clave", Ultima());
            Enviar(op, "Clave123");
            Assert.Equal("Datos Enviados Correctamente ID Evaluación Perfil = 1", Ultima());

            int id = ((Obj_NC_Diagnostico)Fila(op, "Dxgv_Diagnostico", 0)).i_Pk_NC_DiagnosticoQUARITEC;
            string sidnea = Telefono.Sidnea.DatabasePath;
            Assert.Equal(1, Cuenta(sidnea, "select count(*) from NC_Diagnostico where i_Pk_NC_Diagnostico = ? and i_Fk_Finca = 11 and vc_Usuario = 'jperez'", id));
            Assert.Equal(15, Cuenta(sidnea, "select count(*) from NC_Respuestas where i_Fk_NC_PerfilProductor = ?", id));
            Assert.Equal(1, Cuenta(sidnea, "select count(*) from NC_Respuestas where i_Fk_NC_PerfilProductor = ? and i_FK_HGE_TipoRespuesta = 12", id));

            Enviar(op, "Clave123");
            Assert.Equal("EL registro seleccionado ya fue enviado anteriormente", Ultima());
        }

        static NC_ListaCaldaNex CafeMRV() => Abrir<NC_ListaCaldaNex>(Finca(), "Dxbtn_CaldaNexMRV");

        [Fact]
        public void CafeMRV_DatoInicialApareceEnLaListaDeLaFinca()
        {
            var fincas = Finca();
            var lista = Abrir<NC_ListaCaldaNex>(fincas, "Dxbtn_CaldaNexMRV");
            var p = Abrir<Page1>(lista, "Dxbtn_Nuevo");
            p.Control<DateEdit>("Dxde_FechaInicio").Date = new DateTime(2025, 6, 1);
            p.Control<NumericEdit>("Dxne_Year").Value = 2025;
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Error al Registrar", Ultima());   // sin fanegas
            p.Control<NumericEdit>("Dxne_Fanegas").Value = 35.5m;
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Registro Ingresado Correctamente", Ultima());
            Assert.Same(lista, Application.CurrentPage);
            var fila = (Obj_NC_DatoInicial)Fila(lista, "Dxgv_CaldaNex", 0);
            Assert.Equal((11, 2025, 35.5m, App.Obj_SysP.i_Fk_AgenciaActual), (fila.i_Fk_Finca, fila.i_Year, fila.d_Fanegas, fila.i_Fk_Agencia));

            // el botón MRV del perfil de café abre la lista de la misma finca
            lista.Navigation.PopAsync();
            fincas.Control<DataGridView>("Dxgv_PlanFincas").SelectedItem = Fila(fincas, "Dxgv_PlanFincas", 0);
            var op = Abrir<NC_Opciones>(fincas, "Dxbtn_CaldaNex");
            Assert.Equal(1, Abrir<NC_ListaCaldaNex>(op, "Dxbtn_MRV").Control<DataGridView>("Dxgv_CaldaNex").RowCount);
        }

        [Fact]
        public void CafeMRV_CicloDeFertilizacionSeGuardaYSeLista()
        {
            var p = Abrir<NC_CicloFertilizacion>(CafeMRV(), "Dxbtn_Ciclos");
            p.Control<ComboBoxEdit>("Dxcmb_Ciclo").SelectedIndex = 0;
            p.Control<ComboBoxEdit>("Dxcmb_TipoFerlizacion").SelectedIndex = 1;
            p.Control<ComboBoxEdit>("Dxcmb_CasaComercial").SelectedIndex = 0;
            foreach (var (n, v) in new[] { ("Nitrogeno", 18m), ("Fosforo", 5m), ("Potasio", 15m), ("Calcio", 6m), ("Magnesio", 2m), ("Boro", 0m), ("Azufre", 0m), ("Area", 2.5m), ("Sacos", 20m) })
                p.Control<NumericEdit>("Dxne_" + n).Value = v;
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Error al Registrar el Ciclo", Ultima());   // sin fecha
            p.Control<DateEdit>("Dxde_FechaRegistro").Date = new DateTime(2025, 5, 15);
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Registro Ingresado Correctamente", Ultima());
            var fila = (Obj_NC_CicloFertilizacion)Fila(p, "Dxgv_Ciclos", 0);
            Assert.Equal(("Primer Ciclo", "18-5-15-6-2", "Fertica", 2.5m, 20m, 11), (fila.vc_Ciclo, fila.vc_TipoFertilizacion, fila.vc_CasaComercial, fila.d_Area, fila.d_Sacos, fila.i_Fk_Finca));
        }

        [Fact]
        public void CafeMRV_EncaladoSeGuardaYSeLista()
        {
            var p = Abrir<NC_Encalados>(CafeMRV(), "Dxbtn_Encalados");
            p.Control<NumericEdit>("Dxne_Cantidad").Value = 1;
            p.Control<TextEdit>("Dxtxt_CasaComercial").Text = "Holcim";
            p.Control<ComboBoxEdit>("Dxcmb_Formula").SelectedIndex = 1;
            p.Control<NumericEdit>("Dxne_AreaAplicada").Value = 2;
            p.Control<NumericEdit>("Dxne_CantidadSacos").Value = 40;
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Registro Ingresado Correctamente", Ultima());
            var fila = (Obj_NC_Encalados)Fila(p, "Dxgv_Encalados", 0);
            Assert.Equal(("Cal dolomita", "Holcim", 2m, 40, 11), (fila.vc_Formula, fila.vc_CasaComercial, fila.d_Area, fila.i_Cantidad, fila.i_Fk_Finca));
        }

        [Fact]
        public void CafeMRV_ArbolesDeSombraSeGuardanYSeListan()
        {
            var p = Abrir<NC_Arboles>(CafeMRV(), "Dxbtn_Arboles");
            p.Control<ComboBoxEdit>("Dxcmb_Especie").SelectedIndex = 0;
            p.Control<NumericEdit>("Dxne_Cantidad").Value = 80;
            p.Control<NumericEdit>("Dxne_Edad").Value = 6;
            p.Control<CheckEdit>("Dxchk_Capacidad").IsChecked = true;
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Arbol Registrado Correctamente", Ultima());
            var fila = (Obj_NC_Arboles)Fila(p, "Dxgv_Arboles", 0);
            Assert.Equal(("Poró (Erythrina sp.)", 80, 6, true), (fila.vc_Especie, fila.i_Cantidad, fila.i_Edad, fila.b_Capacidad));
        }

        [Fact]
        public void CafeMRV_BPAsSeAbrenDesdeLaListaSeGuardanYSeListan()
        {
            var p = Abrir<NC_BPAs>(CafeMRV(), "Dxbtn_BPAs");
            p.Control<CheckEdit>("Dxchk_1").IsChecked = true;
            p.Control<CheckEdit>("Dxchk_3").IsChecked = true;
            Pulsar(p, "Dxbtn_Registrar");
            Assert.Equal("Registro Ingresado Correctamente", Ultima());
            var fila = (Obj_NC_BPAs)Fila(p, "Dxgv_BPAs", 0);
            Assert.Equal((true, false, true, false), (fila.b_AnalisisSuelo, fila.b_FertilizaProduccion, fila.b_ManejoTejidos, fila.b_MuestreoPlagas));
        }

        static string RespuestasTM() => string.Join(",", new SQLiteConnection(App.BD.DatabasePath)
            .QueryScalars<int>("select i_FK_HGE_TipoRespuesta from ROG_HGE_Respuestas where i_Fk_PS_Diagnostico > 0 order by i_Fk_HGE_Pregunta"));

        [Fact]
        public void TuModelo_SeRegistraSeContestaYSeCorrigeEnSeguida()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            Pulsar(Abrir<TM_DiagnosticoPreguntas>(tm, "Dxbtn_Diagnostico"), "Dxbtn_RegistrarInicial");
            Assert.Equal("Error al Registrar el Diagnostico", Ultima());   // sin fecha
            Application.CurrentPage.Navigation.PopAsync();

            var p = Diagnostico<TM_DiagnosticoPreguntas>(tm, "Dxbtn_Diagnostico", new DateTime(2025, 5, 2), (0, "SI"), (1, "NO"), (2, "No Aplica"), (3, "SI"));
            Assert.Equal("Respuestas Ingresadas Correctamente", Ultima());
            Assert.Equal("8,9,10,8,10,10", RespuestasTM());
            Opcion(p, 3, "NO").IsChecked = true;   // corrige sin salir de la página
            Pulsar(p, "Dxbtn_ActualizarRes");
            Assert.Equal("8,9,10,9,10,10", RespuestasTM());
            p.Navigation.PopAsync();
            Assert.Equal(new DateTime(2025, 5, 2), ((Obj_PS_TM_Diagnostico)Fila(tm, "Dxgv_Diagnostico", 0)).dt_FechaRegistro);
        }

        [Fact]
        public void TuModelo_SeModificaConSusRespuestasYSeElimina()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            Diagnostico<TM_DiagnosticoPreguntas>(tm, "Dxbtn_Diagnostico", new DateTime(2025, 5, 2), (0, "SI")).Navigation.PopAsync();
            var grid = tm.Control<DataGridView>("Dxgv_Diagnostico");
            grid.SelectedItem = grid.GetRowItem(0);

            var p = Abrir<TM_DiagnosticoPreguntas>(tm, "Dxbtn_DiagnosticoModificar");
            Assert.True(Opcion(p, 0, "SI").IsChecked);
            Opcion(p, 0, "No Aplica").IsChecked = true;
            Pulsar(p, "Dxbtn_ActualizarRes");
            Assert.Equal("Respuestas Actualizadas Correctamente", Ultima());
            p.Control<DateEdit>("Dxde_FechaInicio").Date = new DateTime(2025, 5, 9);
            Pulsar(p, "Dxbtn_ActualizarInicial");
            Assert.Equal("Registro Actualizado Correctamente", Ultima());
            Assert.Equal("10,10,10,10,10,10", RespuestasTM());
            p.Navigation.PopAsync();
            Assert.Equal(new DateTime(2025, 5, 9), ((Obj_PS_TM_Diagnostico)Fila(tm, "Dxgv_Diagnostico", 0)).dt_FechaRegistro);

            grid.SelectedItem = grid.GetRowItem(0);
            Telefono.Responder("Aceptar");
            Pulsar(tm, "Dxbtn_DiagnosticoEliminar");
            Assert.Equal("Registro Eliminado Correctamente", Ultima());
            Assert.Equal((0, ""), (grid.RowCount, RespuestasTM()));
        }

        [Fact]
        public void TuModelo_SeEnviaASidnea()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            Diagnostico<TM_DiagnosticoPreguntas>(tm, "Dxbtn_Diagnostico", new DateTime(2025, 5, 2), (0, "SI"), (1, "NO")).Navigation.PopAsync();
            Enviar(tm, "Clave123");
            Assert.Equal("Datos Enviados Correctamente ID Diagnostico Tu-MoDeLo = 1", Ultima());

            int id = ((Obj_PS_TM_Diagnostico)Fila(tm, "Dxgv_Diagnostico", 0)).i_Pk_PS_DiagnosticoQUARITEC;
            string sidnea = Telefono.Sidnea.DatabasePath;
            Assert.Equal(1, Cuenta(sidnea, "select count(*) from PS_TM_Diagnostico where i_Pk_PS_Diagnostico = ? and i_Fk_Finca = 11 and vc_Usuario = 'jperez'", id));
            Assert.Equal(6, Cuenta(sidnea, "select count(*) from PS_TM_Respuestas where i_Fk_PS_Diagnostico = ?", id));
            Assert.Equal(1, Cuenta(sidnea, "select count(*) from PS_TM_Respuestas where i_Fk_PS_Diagnostico = ? and i_FK_HGE_TipoRespuesta = 9", id));
        }
    }
}
