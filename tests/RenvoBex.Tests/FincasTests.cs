/*
 * Covers login and switching officials, the farm list with its search-and-download flow, clearing
 * local data and the map pages. Tests seed the Sidnea database or the phone database directly,
 * start the app with Telefono.Arrancar and log in. They then navigate with Telefono.Menu and taps
 * and read results from the current page's controls, the shown dialogs and SYS_Parametros. The
 * session is held both in SYS_Parametros and in App.Obj_SysP, and several tests check that a
 * failed login changes neither.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using RenvoBex.Droid;
using RenvoBex.MRV;
using RenvoBex.RPF;
using RenvoBex.Views;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xunit;
using static RenvoBex.Tests.Telefono;

namespace RenvoBex.Tests
{
    /// <summary>Sesión del funcionario, fincas en el teléfono y mapa (trabajos 1-5, 32 y 72).</summary>
    public class FincasTests
    {
        /// <summary>
        /// Throws InvalidCastException unless the current page is the home page, so calling it also
        /// asserts where the app is.
        /// </summary>
        static string Usuario() => ((ItemsPage)Application.CurrentPage).Control<Label>("lb_Usuario").Text;
        static List<Obj_SysParametros> Parametros() => App.BD.Query<Obj_SysParametros>("select * from SYS_Parametros");
        /// <summary>
        /// Reads the farm grid of whatever page is current, so callers must be on the farm list.
        /// </summary>
        static List<Obj_RPF_FincasProductores> Fincas() => Filas<Obj_RPF_FincasProductores>(Application.CurrentPage, "Dxgv_PlanFincas");

        static void Buscar(string por, string dato)
        {
            var p = Application.CurrentPage;
            var combo = p.Control<ComboBoxEdit>("Dxcmb_Busqueda");
            // Chooses the search field by its visible text; an unknown text gives IndexOf -1,
            // which leaves the combo with no selection.
            combo.SelectedIndex = ((IList)combo.ItemsSource).IndexOf(por);
            p.Control<TextEdit>("Dxtxt_Busqueda").Text = dato;
            Tocar(Application.CurrentPage, "Cargar Finca");
        }

        /// <summary>
        /// Writes the farm straight into the phone database, skipping the download so tests can
        /// start from a stored farm.
        /// </summary>
        static Obj_RPF_FincasProductores FincaEnElMovil(int finca)
        {
            var f = new Obj_RPF_FincasProductores { iPk_Fincas = finca, vc_NombreProductor = "Productor " + finca };
            new Cls_RPF_FincasProductores(App.BD.DatabasePath).RPF_FincasProductoresIns(f);
            return f;
        }

        [Fact]
        public void IniciarSesion_RechazaLaClaveMala_YGuardaElNivelDelFuncionario()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion("jperez", "Mala");
            // Single also proves that the failed login showed exactly one dialog.
            Assert.Equal("Error al verificar su Usuario y Clave", Dialogs.Shown.Single().Message);
            // A rejected key must not write any session parameters.
            Assert.Empty(Parametros());
            Assert.Equal("", Usuario());

            Telefono.Menu("Fincas");
            Telefono.Menu("Inicio");   // la página de inicio vuelve a pedir usuario y clave
            Telefono.IniciarSesion();
            Assert.Equal("Usuario: Juan Pérez Rojas", Usuario());
            var nivel = App.BD.Query<obj_NivelFuncionario>("select * from vw_NivelFuncionario").Single();
            // The stored level ties user, agency and region ids to the Active Directory user name.
            Assert.Equal((1, 1, 1, "jperez"), (nivel.i_Fk_Funcionario, nivel.i_Fk_ValorAgencia, nivel.i_Fk_ValorDireccion, nivel.vc_UsuarioAD));
            var sys = Parametros().Single();
            Assert.Equal((1, 1, 1, "jperez"), (sys.i_Fk_UsuarioActual, sys.i_Fk_AgenciaActual, sys.i_Fk_DireccionActual, sys.vc_UsuarioActual));

            // la app se vuelve a abrir con el mismo almacenamiento: ya no pide usuario
            App.Obj_SysP = null;
            Activity.Launch(typeof(MainActivity));
            Assert.Equal("Usuario: Juan Pérez Rojas", Usuario());
            Assert.Equal("jperez", App.Obj_SysP.vc_UsuarioActual);
        }

        [Fact]
        public void CambiarUsuario_ReemplazaLosParametros_SoloConClaveCorrecta()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            var inicio = Application.CurrentPage;

            Tocar(inicio, "btn_Cambiarusuario");
            Telefono.IniciarSesion("amora", "Clave123");
            // The wrong key for amora must leave jperez as the stored user.
            Assert.Equal("Error al verificar su Usuario y Clave", Ultima);
            Assert.Equal("jperez", Parametros().Single().vc_UsuarioActual);

            Tocar(inicio, "btn_Cambiarusuario");
            Telefono.IniciarSesion("amora", "Clave456");
            Assert.Equal("Usuario: Ana Mora Castro", Usuario());
            var sys = Parametros().Single();
            Assert.Equal((2, 2, "amora"), (sys.i_Fk_UsuarioActual, sys.i_Fk_AgenciaActual, sys.vc_UsuarioActual));
            // The in-memory session is switched along with the table, so pages opened later use
            // agency 2.
            Assert.Equal(2, App.Obj_SysP.i_Fk_AgenciaActual);
            // The level view keeps one row per official who has logged in, so jperez's row remains
            // next to amora's.
            Assert.Equal(2, Cuenta<int>(App.BD.DatabasePath, "select count(*) from vw_NivelFuncionario"));
        }

        [Fact]
        public void SinNivelDeFuncionario_NoGuardaLaSesionNiCambiaDeUsuario()
        {
            // Official 9 exists in Sidnea with a valid key but has no level row, which makes the
            // login fail after the key check; insert or replace lets the test run again on the
            // same file.
            using (var sidnea = new SQLiteConnection(Sidnea.DatabasePath))
                sidnea.Execute("insert or replace into SYS_Funcionario values (9, '3-0111-0222', 'Luis', 'Solano', 'Mena', 'lsolano@mag.go.cr', 'lsolano', 'Clave789')");
            Telefono.Arrancar();
            Telefono.IniciarSesion("lsolano", "Clave789");
            Assert.StartsWith("No se tiene el Nivel de usuario", Ultima);
            Assert.Empty(Parametros());
            Assert.Null(App.Obj_SysP);

            Telefono.Menu("Fincas");
            Telefono.Menu("Inicio");   // sin sesión guardada vuelve a pedir usuario y clave
            Telefono.IniciarSesion();
            Tocar(Application.CurrentPage, "btn_Cambiarusuario");
            Telefono.IniciarSesion("lsolano", "Clave789");
            Assert.StartsWith("No se tiene el Nivel de usuario", Ultima);
            // The refused switch leaves both the stored row and the in-memory session on jperez.
            Assert.Equal(("jperez", 1, "jperez"), (Parametros().Single().vc_UsuarioActual, App.Obj_SysP.i_Fk_UsuarioActual, App.Obj_SysP.vc_UsuarioActual));
        }

        [Fact]
        public void SinFincaElegida_CadaBotonAvisaYNoAbreLaPagina()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            var lista = Telefono.Menu("Fincas");
            // Nothing is selected in the grid, so every one of these buttons must refuse and stay
            // on the list.
            foreach (var boton in new[] { "Visita", "Cafe", "Ganaderia", "TuMoDeLo", "CafeMRV" })
            {
                Tocar(lista, boton);
                Assert.Same(lista, Application.CurrentPage);
                Assert.Equal("Debe seleccionar la FINCA", Ultima);
            }
        }

        [Fact]
        public void BuscarFinca_OtraVezMuestraSoloLaNueva_YAceptaProductorSinCelular()
        {
            using (var sidnea = new SQLiteConnection(Sidnea.DatabasePath))
            {
                // The producer row leaves one column null; the card later shows i_Celular as 0
                // instead of failing.
                sidnea.Execute("insert or replace into RPF_Productores values (9, '301110222', 'Cédula física', 'Rosa', 'Quesada', 'Brenes', 'F', '1980-01-01', '2454-0000', null, 'rquesada@correo.cr', 'Sarchí', '')");
                sidnea.Execute("insert or replace into RPF_Fincas values (19, 'Los Ángeles', 'A-1', 10.09, -84.35, 2.0, 1000, 'Sarchí centro', 203, 'Sarchí Norte', 'Sarchí', 'Alajuela', 'Centro', 1, 1)");
                sidnea.Execute("insert or replace into RPF_FincasProductores values (29, 19, 9, 1, 'jperez', '2023-05-01 09:00:00')");
            }
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            Telefono.Menu("Fincas");
            Tocar(Application.CurrentPage, "Dxbtn_CargarFinca");
            var tarjetas = Application.CurrentPage.Control<DXCollectionView>("DXcv_ListadoProductores");
            Func<IEnumerable<int>> fincas = () => ((IEnumerable<Obj_RPF_FincasProductores>)tarjetas.ItemsSource).Select(f => f.iPk_Fincas);

            Buscar("ID Productor", "1");
            Buscar("ID Productor", "2");
            // The second search replaces the first, so only producer 2's farm 12 remains.
            Assert.Equal(new[] { 12 }, fincas());
            Buscar("Identificacion", "3-0111-0222");
            Assert.Equal(new[] { 19 }, fincas());
            // The producer seeded above must load with a 0 mobile number.
            Assert.Equal(0, ((IList<Obj_RPF_FincasProductores>)tarjetas.ItemsSource)[0].i_Celular);
        }

        [Fact]
        public void ListarYDescargarFincas_PorIdentificacionIdFincaEIdProductor()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            Telefono.Menu("Fincas");
            Assert.Empty(Fincas());

            Tocar(Application.CurrentPage, "Dxbtn_CargarFinca");
            var busqueda = Assert.IsType<RPF_FincaProductor>(Application.CurrentPage);
            var tarjetas = busqueda.Control<DXCollectionView>("DXcv_ListadoProductores");
            // An empty ID and an unknown ID must each show the same not-found message, which the
            // count of 2 below confirms.
            Buscar("ID Finca", "");
            Buscar("ID Finca", "99");
            Assert.Equal(new[] { "No se encotraron datos con la busqueda por: ID Finca" }, Dialogs.Shown.Select(d => d.Message).Distinct());
            Assert.Equal(2, Dialogs.Shown.Count);
            Buscar("Identificacion", "2-0345-0678");
            var finca = ((List<Obj_RPF_FincasProductores>)tarjetas.ItemsSource).Single();
            // The search result carries the farm, producer, link ids and the decimal coordinates
            // used later by the map.
            Assert.Equal((11, 1, 21, "María Fernanda Alfaro Solís", 10.10412m), (finca.iPk_Fincas, finca.iFk_Productores, finca.iPk_FincaProductor, finca.vc_NombreProductor, finca.d_Latitud));
            tarjetas.SelectedItem = finca;
            // Saving the selected card stores the farm locally and returns to the farm list.
            Tocar(busqueda, "Dxbtn_CargarLocal");
            Assert.Equal("Finca del Productor:María Fernanda Alfaro Solís. Es Almacenado en su Movil Correctamente", Ultima);
            Assert.IsType<RPF_ListadoFincaProductor>(Application.CurrentPage);

            Tocar(Application.CurrentPage, "Dxbtn_CargarFinca");
            Buscar("ID Productor", "2");
            tarjetas = Application.CurrentPage.Control<DXCollectionView>("DXcv_ListadoProductores");
            tarjetas.SelectedItem = ((IList)tarjetas.ItemsSource)[0];
            Tocar(Application.CurrentPage, "Dxbtn_CargarLocal");

            Telefono.Menu("Inicio");
            Telefono.Menu("Fincas");
            // Reopening the list reads from the phone database, so both downloaded farms appear in
            // download order with their district names.
            Assert.Equal(new[] { (11, "San Isidro"), (12, "Puente de Piedra") }, Fincas().Select(f => (f.iPk_Fincas, f.vc_DescripcionDistrito)));
        }

        [Fact]
        public void Limpiar_BorraFincasMRVCafeYTuModelo_SoloSiSeConfirma()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            FincaEnElMovil(11);
            new Cls_NG_DatosInicial(App.BD.DatabasePath).NG_DatosInicialIns(new Obj_NG_DatosInicial { i_Fk_Finca = 11 });
            new Cls_NC_Diagnostico(App.BD.DatabasePath).NC_DiagnosticoIns(new Obj_NC_Diagnostico { i_Fk_Finca = 11 });
            new Cls_PS_TM_Diagnostico(App.BD.DatabasePath).PS_TM_DiagnosticoIns(new Obj_PS_TM_Diagnostico { i_Fk_Finca = 11 });
            Telefono.Menu("Fincas");
            Assert.Single(Fincas());

            // The queued answer replies to the confirmation that Limpiar shows, so NO must keep
            // every row.
            Telefono.Responder("NO");
            Tocar(Application.CurrentPage, "Limpiar");
            Assert.Single(Fincas());
            Telefono.Responder("SI");
            Tocar(Application.CurrentPage, "Limpiar");
            Assert.Empty(Fincas());
            // Confirming empties the farm table and the MRV, coffee and TuModelo tables that point
            // at the farm.
            Assert.Equal(new[] { 0, 0, 0, 0 }, new[] { "RPF_FincasProductores", "NG_DatosInicial", "NC_Diagnostico", "PS_TM_Diagnostico" }.Select(t => Cuenta<int>(App.BD.DatabasePath, "select count(*) from " + t)));
        }

        [Fact]
        public void Mapa_DelMenuEnElTelefono_YDelMRVConSuPunto()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            // The simulated position stays in effect until the finally block clears it, so later
            // tests do not inherit it.
            Geolocation.SimulatedLocation = new Location(9.93, -84.08, 1150);
            try
            {
                var mapa = Telefono.Menu("Mapa").Control<Map>("map");
                // With no farm data the map centres on the device position and shows no pins.
                Assert.Equal((9.93, -84.08), (mapa.VisibleRegion.Center.Latitude, mapa.VisibleRegion.Center.Longitude));
                Assert.Empty(mapa.Pins);

                FincaEnElMovil(11);
                new Cls_NG_DatosInicial(App.BD.DatabasePath).NG_DatosInicialIns(new Obj_NG_DatosInicial { i_Fk_Finca = 11, d_Latitud = 10.10412m, d_Longitud = -84.27651m });
                Telefono.Menu("Fincas");
                Elegir(Application.CurrentPage, "Dxgv_PlanFincas");
                // Opens the MRV list of the selected farm, whose grid reuses the name
                // Dxgv_PlanFincas.
                Tocar(Application.CurrentPage, "Ganaderia");
                var mrv = Application.CurrentPage.Control<DataGridView>("Dxgv_PlanFincas");
                mrv.SelectedItem = ((IList)mrv.ItemsSource)[0];
                Tocar(Application.CurrentPage, "MAPA MRV");
                mapa = Assert.IsType<MAPAS>(Application.CurrentPage).Control<Map>("map");
                var pin = Assert.Single(mapa.Pins);
                // The pin takes its label and the stored MRV coordinates, converted from decimal
                // to double.
                Assert.Equal(("Finca MRV", 10.10412, -84.27651), (pin.Label, pin.Position.Latitude, pin.Position.Longitude));
                // The map centres on the pin instead of on the device position.
                Assert.Equal(pin.Position, mapa.VisibleRegion.Center);
            }
            finally { Geolocation.SimulatedLocation = null; }
        }
    }
}
