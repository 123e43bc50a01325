/*
 * Tests the Puente Agro interview screens by acting as a user would, through the Telefono helpers
 * that tap buttons, pick rows or picker options and read the last alert. Lista starts a fresh app,
 * logs in, opens the "Puente Agro" menu entry and creates interviews. It keeps the list page in a
 * static field that Nueva and Abrir use, so Lista must run first in every test. Each test then
 * checks the message returned by Ultima and the stored values. Cuenta reads those values from the
 * local database (App.BD) or from the SIDNEA replacement (Sidnea). Tests share the static field,
 * and the assembly disables parallel test runs.
 */
using System.Linq;
using RenvoBex.CapaEntidad;
using RenvoBex.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;
using static RenvoBex.Tests.Telefono;

namespace RenvoBex.Tests
{
    /// <summary>Entrevistas Puente Agro (trabajos 54-69): la lista del menú, las páginas que abre y el envío.</summary>
    public class PuenteAgroTests
    {
        /// <summary>
        /// Overwritten by every Lista call; holds the list page of the current test.
        /// </summary>
        static PAListado lista;

        /// <summary>
        /// With the default, one interview is created; Lista(0) only opens the list, and Lista(2)
        /// creates interviews 1 and 2.
        /// </summary>
        static void Lista(int entrevistas = 1)
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();
            lista = (PAListado)Telefono.Menu("Puente Agro");
            for (int i = 0; i < entrevistas; i++) Nueva();
        }

        /// <summary>
        /// Creates one interview: Dxbtn_Nuevo on the list opens a page, and btn_Iniciar is tapped
        /// on whatever page is current after that.
        /// </summary>
        static void Nueva()
        {
            Tocar(lista, "Dxbtn_Nuevo");
            Tocar(Application.CurrentPage, "btn_Iniciar");
        }

        /// <summary>
        /// Selects the row first because the list's buttons act on the selected interview; fila is
        /// a zero-based row index, and the page type is asserted.
        /// </summary>
        static T Abrir<T>(string boton, int fila = 0) where T : Page
        {
            Elegir(lista, "Dxgv_PuenteAgro", fila);
            Tocar(lista, boton);
            return Assert.IsType<T>(Application.CurrentPage);
        }

        /// <summary>
        /// Works for any InputView, such as Entry or Editor, found by x:Name or by field through
        /// Control.
        /// </summary>
        static void Escribir(Page p, string n, string t) => p.Control<InputView>(n).Text = t;

        /// <summary>
        /// Cultivos 4, pastos 3 and bosques 2 add up to 9 plus otros. With extension 10, otros "1"
        /// makes the sum equal and the data is saved, while "0.5" gives 9.5 and the data is
        /// rejected.
        /// </summary>
        static PAfinca Areas(string extension, string otros)
        {
            var f = Abrir<PAfinca>("Dxbtn_Finca");
            Elegir(f, "cmb_Tenencia", "Arrendada");
            Escribir(f, "f_Extension", extension); Escribir(f, "f_Cultivos", "4"); Escribir(f, "f_Pastos", "3"); Escribir(f, "f_Bosques", "2"); Escribir(f, "f_Otros", otros);
            Tocar(f, "Btn_ActualizarCar");
            return f;
        }

        /// <summary>
        /// Fills one household member aged 52 and adds it; pickers are chosen either by index or by
        /// option text.
        /// </summary>
        static void Miembro(PAHogarRegistro h, string nombre)
        {
            Escribir(h, "txt_Nombre", nombre); Escribir(h, "txt_Edad", "52");
            Elegir(h, "cmb_Sexo", 0); Elegir(h, "cmb_Parentesco", "Cónyuge o compañero(a)"); Elegir(h, "cmb_EstadoCivil", "Casado(a)"); Elegir(h, "cmb_CondicionActividad", 0);
            Tocar(h, "btn_MiembroHogar");
        }

        // unidad, periodo, destino y canal: la primera opción
        static void Agregar(PAActividades a, string sufijo, string boton)
        {
            // Only pickers whose name with the suffix exists on the page are set; FindByName
            // returns null for the rest, and the pattern skips them.
            foreach (var n in new[] { "cmb_Unidad", "cmb_Periodo", "cmb_Destino", "cmb_Vende" })
                if (a.FindByName<Picker>(n + sufijo) is Picker p) p.SelectedIndex = 0;
            Tocar(a, boton);
        }
        /// <summary>
        /// The area comes in as a string so tests can try an empty value, one that is too large,
        /// and a decimal one.
        /// </summary>
        static void Cultivo(PAActividades a, string area) { Elegir(a, "cmb_PlanAT", 0); Elegir(a, "cmb_Rubro", "Café"); Escribir(a, "txt_ExtensionC", area); Escribir(a, "txt_CantidadC", "40"); Agregar(a, "C", "btn_Cultivo"); }
        static void Pecuario(PAActividades a) { Elegir(a, "cmb_UnidadPecuaria", "Bovinos"); Elegir(a, "cmb_PropositoP", "Lechería"); Escribir(a, "txt_Machos", "1"); Escribir(a, "txt_Hembras", "6"); Agregar(a, "P", "btn_Pecuario"); }
        static void Acuicola(PAActividades a) { Elegir(a, "cmb_EspecieAcuicola", "Tilapia"); Escribir(a, "txt_CantidadAcuicola", "150"); Agregar(a, "AC", "btn_Acuicola"); }
        static void Apicola(PAActividades a) { Elegir(a, "cmb_ProductoApicola", "Miel"); Escribir(a, "txt_CantidadApicola", "30"); Agregar(a, "AP", "btn_Apicola"); }
        static void AgroInd(PAActividades a) { Escribir(a, "txt_ProductoAI", "Dulce de tapa"); Escribir(a, "txt_CantidadAgroInd", "200"); Agregar(a, "AI", "btn_AgroInd"); }

        // Como la casilla de la fila: su enlace marca b_Select en el elemento
        static void Marcar(Page p, string lista, int fila) => ((dynamic)p.Control<CollectionView>(lista).ItemsSource.Cast<object>().ElementAt(fila)).b_Select = true;

        [Fact]
        public void IniciarEntrevistaLaMuestraParcialConSuFinca()
        {
            // A single new interview is expected to be number 1, to be marked Parcial, and to have
            // exactly one finca row linked to it.
            Lista();
            Assert.Equal("Puente Agro Local #1 Iniciado Correctamente", Ultima);
            Assert.Equal("Parcial", Filas<Obj_PA_PuenteAgro>(lista, "Dxgv_PuenteAgro")[0].vc_Estado);
            Assert.Equal(1, Cuenta<int>(App.BD.DatabasePath, "select count(*) from PA_DATOSFINCA where i_Fk_PuenteAgro = 1"));
        }

        [Fact]
        public void ActualizarEntrevistaCambiaSuAgencia()
        {
            // The second row (index 1) is interview 2; the test expects the chosen agency to be
            // stored as i_Fk_Agencia 3 for the logged-in officer.
            Lista(2);
            var p = Abrir<PAInicial>("Dxbtn_Modificar", 1);
            Elegir(p, "cmb_Agencia", "Agencia de Naranjo");
            Tocar(p, "btn_Actualizar");
            Assert.Equal("Puente Agro Local #2 Actualizado Correctamente", Ultima);
            Assert.Equal(3, Cuenta<int>(App.BD.DatabasePath, "select i_Fk_Agencia from PA_PuenteAgro where i_Pk_PuenteAgro = 2 and i_Fk_Funcionario = 1"));
        }

        [Fact]
        public void LocalizacionTomaLaPosicionDelTelefono()
        {
            Lista();
            // The simulated position is set before the page opens and reset right after the
            // georeference tap, so later tests do not inherit it.
            Geolocation.SimulatedLocation = new Location(10.0712, -84.3115, 1050);
            var f = Abrir<PAfinca>("Dxbtn_Finca");
            Tocar(f, "btn_Georeferencia");
            Geolocation.SimulatedLocation = null;
            Elegir(f, "cmb_Provincia", "Alajuela"); Elegir(f, "cmb_Canton", "Grecia"); Elegir(f, "cmb_Distrito", "Tacares");
            Tocar(f, "Btn_ActualizarLocalizacion");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            // Latitude, longitude, altitude and district are joined into one string so a single
            // scalar query checks all four columns.
            Assert.Equal("10.0712 -84.3115 1050 20305", Cuenta<string>(App.BD.DatabasePath, "select d_Latitud || ' ' || d_Longitud || ' ' || i_Altitud || ' ' || i_Distrito from PA_DATOSFINCA"));
        }

        [Fact]
        public void ProductorQueResideEnLaFincaTomaSuDireccion()
        {
            Lista();
            var f = Abrir<PAfinca>("Dxbtn_Finca");
            Elegir(f, "cmb_Provincia", "Alajuela"); Elegir(f, "cmb_Canton", "Grecia"); Elegir(f, "cmb_Distrito", "Tacares");
            Escribir(f, "Direccion", "Tacares centro");
            Elegir(f, "cmb_TipoIndentificacion", 0); Escribir(f, "txt_Identificacion", "203450678"); Escribir(f, "txt_Nombre", "María");
            // With the resides box checked, the finca's district and address are expected to be
            // copied onto the interview row.
            f.Control<CheckBox>("chk_Residen").IsChecked = true;
            Elegir(f, "cmb_Etnia", 0); Elegir(f, "cmb_Escolaridad", 0); Elegir(f, "cmb_IngresoBruto", 0);
            Tocar(f, "Btn_JefeHogar");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            // Going back to the list lets the grid show the new head of household.
            lista.Navigation.PopAsync();
            Assert.Equal("María", Filas<Obj_PA_PuenteAgro>(lista, "Dxgv_PuenteAgro")[0].vc_JefeHogar);
            Assert.Equal("20305 Tacares centro", Cuenta<string>(App.BD.DatabasePath, "select i_Fk_Distrito || ' ' || vc_Direccion from PA_PuenteAgro"));
        }

        [Fact]
        public void CaracteristicasCuyasAreasNoSumanLaExtensionNoSeGuardan()
        {
            Lista(0);
            // una finca de una entrevista anterior: el número de la finca ya no es el del Puente Agro
            Cuenta<int>(App.BD.DatabasePath, "insert into PA_DATOSFINCA (i_PK_DatosFinca, i_Fk_PuenteAgro) values (1, 0)");
            Nueva();
            Areas("10", "0.5");
            Assert.Equal("La extensión de la finca no es la misma que la suma de la distribución indicada", Ultima);
            // count(column) ignores NULLs, so 0 means no extension was written when the sums did
            // not match.
            Assert.Equal(0, Cuenta<double>(App.BD.DatabasePath, "select count(f_Extesion) from PA_DATOSFINCA"));
            Areas("10", "1");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            // The filter f_Extesion > 0 leaves out the seeded row, so only the new finca, id 2,
            // appears with tenure 3, extension 10.0 and cultivos 4.0.
            Assert.Equal("2 3 10.0 4.0", Cuenta<string>(App.BD.DatabasePath, "select group_concat(i_PK_DatosFinca || ' ' || i_Fk_Tenencua || ' ' || f_Extesion || ' ' || f_Cultivos) from PA_DATOSFINCA where f_Extesion > 0"));
        }

        [Fact]
        public void CaracteristicasConDecimalesSeGuardanYConUnAreaVaciaNo()
        {
            Lista();
            var f = Abrir<PAfinca>("Dxbtn_Finca");
            Elegir(f, "cmb_Tenencia", "Arrendada");
            // In binary doubles 0.1 + 0.2 is not exactly 0.3, so this case checks that decimal
            // areas whose sum equals the extension are still accepted.
            Escribir(f, "f_Extension", "0.3"); Escribir(f, "f_Cultivos", "0.1"); Escribir(f, "f_Pastos", "0.2");
            Tocar(f, "Btn_ActualizarCar");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            // An empty pastos field must fail, and the previously saved 0.3, 0.1 and 0.2 must stay
            // unchanged.
            Escribir(f, "f_Extension", "0.5"); Escribir(f, "f_Cultivos", "0.3"); Escribir(f, "f_Pastos", "");
            Tocar(f, "Btn_ActualizarCar");
            Assert.Equal("Error al Actualizar", Ultima);
            Assert.Equal("0.3 0.1 0.2", Cuenta<string>(App.BD.DatabasePath, "select f_Extesion || ' ' || f_Cultivos || ' ' || f_Pastos from PA_DATOSFINCA"));
        }

        [Fact]
        public void DatosDeProduccionSeGuardan()
        {
            Lista();
            var f = Abrir<PAfinca>("Dxbtn_Finca");
            // Years are chosen by text and ventas and gastos by index; the expected string stores
            // them as 4, 3 and 2.
            Elegir(f, "cmb_YearProduccir", "Más de 10 años"); Elegir(f, "cmb_ValorVentas", 2); Elegir(f, "cmb_ValorGastos", 1);
            f.Control<CheckBox>("chk_Contratan").IsChecked = true;
            Escribir(f, "txt_HombreP", "1"); Escribir(f, "txt_MujerT", "2");
            Tocar(f, "btn_ActualizarProducir");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            Assert.Equal("4 3 2 1 1 2", Cuenta<string>(App.BD.DatabasePath, "select i_Fk_YearProducir || ' ' || i_Pk_MensualVentas || ' ' || i_Fk_MensualGastos || ' ' || b_Contratan || ' ' || i_HombreP || ' ' || i_MujerT from PA_DATOSFINCA"));
            // Unchecking the box and clearing HombreP must fail without touching the row saved
            // before.
            f.Control<CheckBox>("chk_Contratan").IsChecked = false; Escribir(f, "txt_HombreP", "");
            Tocar(f, "btn_ActualizarProducir");
            Assert.Equal("Error al Actualizar", Ultima);
            Assert.Equal("4 3 2 1 1 2", Cuenta<string>(App.BD.DatabasePath, "select i_Fk_YearProducir || ' ' || i_Pk_MensualVentas || ' ' || i_Fk_MensualGastos || ' ' || b_Contratan || ' ' || i_HombreP || ' ' || i_MujerT from PA_DATOSFINCA"));
        }

        [Fact]
        public void MiembroDelHogarApareceConSuEstadoCivil()
        {
            Lista();
            var h = Abrir<PAHogarRegistro>("Dxbtn_Hogar");
            Miembro(h, "Carlos");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            var m = Filas<Obj_VWHogar>(h, "Dxgv_Hogar")[0];
            // i_Year is expected to be the current year at save time, and the marital status to be
            // stored as 2.
            Assert.Equal(("Carlos", "Cónyuge o compañero(a)", 52, 2, System.DateTime.Now.Year), (m.vc_Miembro, m.vc_Parentesco, m.i_Edad, m.i_Fk_EstadoCivil, m.i_Year));
        }

        [Fact]
        public void EliminarMiembroDelHogar()
        {
            Lista();
            var h = Abrir<PAHogarRegistro>("Dxbtn_Hogar");
            Miembro(h, "Carlos"); Miembro(h, "Ana");
            // Selects Carlos, the first row, and answers Aceptar to the confirmation, which leaves
            // Ana first and one row in PA_HOGAR.
            Elegir(h, "Dxgv_Hogar", 0);
            Telefono.Responder("Aceptar");
            Tocar(h, "btn_EliminarHogar");
            Assert.Equal("Ana", Filas<Obj_VWHogar>(h, "Dxgv_Hogar")[0].vc_Miembro);
            Assert.Equal(1, Cuenta<int>(App.BD.DatabasePath, "select count(*) from PA_HOGAR"));
        }

        [Fact]
        public void CultivoNoPuedeExcederElAreaDeCultivosDeLaFinca()
        {
            Lista();
            Areas("10", "1");
            lista.Navigation.PopAsync();
            var a = Abrir<PAActividades>("Dxbtn_Actividades");
            // An empty area fails outright; 5 is larger than the 4 cultivos set by Areas; 3.5
            // fits. Only the last attempt adds a row, so the grid holds one.
            Cultivo(a, "");
            Assert.Equal("Error al Registrar", Ultima);
            Cultivo(a, "5");
            Assert.Equal("La extensión de cultivos indicada en la finca es menor a la indicada en la actividad.", Ultima);
            Cultivo(a, "3.5");
            Assert.Equal("Registro Ingresado Correctamente", Ultima);
            var c = Filas<Obj_VWCultivo>(a, "Dxgv_Cultivo")[0];
            Assert.Equal(("Café", 3.5, 1), (c.vc_Rubro, c.f_Area, Filas<object>(a, "Dxgv_Cultivo").Count));
        }

        [Theory]
        [InlineData("Pecuario", "vc_TipoUnidadPecuaria", "Bovinos")]
        [InlineData("Acuicola", "vc_Especie", "Tilapia")]
        [InlineData("Apicola", "vc_Actividad", "Miel")]
        [InlineData("AgroInd", "vc_Producto", "Dulce de tapa")]
        public void AgregarActividad(string tipo, string campo, string valor)
        {
            Lista();
            var a = Abrir<PAActividades>("Dxbtn_Actividades");
            // Maps the theory's type name to its helper, with AgroInd as the fallback.
            System.Action<PAActividades> agregar = tipo switch { "Pecuario" => Pecuario, "Acuicola" => Acuicola, "Apicola" => Apicola, _ => AgroInd };
            agregar(a);
            Assert.Equal("Registro Ingresado Correctamente", Ultima);
            // The grid is named "Dxgv_" plus the type, and reflection reads the column given by
            // campo from the first row.
            var fila = Filas<object>(a, "Dxgv_" + tipo)[0];
            Assert.Equal(valor, fila.GetType().GetProperty(campo).GetValue(fila));
        }

        [Fact]
        public void EliminarCadaActividadProductiva()
        {
            Lista();
            // Areas sets cultivos to 4, so the cultivo of area 1 below fits.
            Areas("10", "1");
            lista.Navigation.PopAsync();
            var a = Abrir<PAActividades>("Dxbtn_Actividades");
            Cultivo(a, "1"); Pecuario(a); Acuicola(a); Apicola(a); AgroInd(a);
            foreach (var t in new[] { "Cultivo", "Pecuario", "Acuicola", "Apicola", "AgroInd" })
            {
                Elegir(a, "Dxgv_" + t, 0);
                // Each deletion asks for confirmation, so the answer is queued again inside the
                // loop for every grid.
                Telefono.Responder("Aceptar");
                Tocar(a, "btn_Eliminar" + t);
                Assert.Equal(0, Filas<object>(a, "Dxgv_" + t).Count);
            }
        }

        [Fact]
        public void ServiciosDeApoyoSeGuardanYVuelvenMarcados()
        {
            Lista();
            var s = Abrir<PAServicioApoyo>("Dxbtn_ServicioApoyo");
            Marcar(s, "lst_TipoOrganizacion", 1); Marcar(s, "lst_InstitucionRR", 0); Marcar(s, "lst_InstitucionTR", 0);
            Escribir(s, "txt_Limitante", "Falta de riego");
            Tocar(s, "btn_ActualizarServicioApoyo");
            // Saving without a financing source is refused; after a source is picked, the second
            // tap saves.
            Assert.Equal("Debe seleccionar la Fuente de Financiamiento", Ultima);
            Elegir(s, "cmb_FuenteFinancia", 1);
            Tocar(s, "btn_ActualizarServicioApoyo");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            lista.Navigation.PopAsync();
            // Reopening the page checks that marks, text and the picker come back from storage,
            // not from the old page.
            s = Abrir<PAServicioApoyo>("Dxbtn_ServicioApoyo");
            Assert.True(((Obj_TipoOrganizacion)s.Control<CollectionView>("lst_TipoOrganizacion").ItemsSource.Cast<object>().ElementAt(1)).b_Select);
            Assert.Equal(("Falta de riego", 1), (s.Control<Entry>("txt_Limitante").Text, s.Control<Picker>("cmb_FuenteFinancia").SelectedIndex));
            // Both flags of the non-refundable resource row are expected to be stored as 1.
            Assert.Equal("1 1", Cuenta<string>(App.BD.DatabasePath, "select b_Recibio || ' ' || b_Tramita from PA_SA_RecursoNoReembolsable"));
        }

        [Fact]
        public void EnviarLaEntrevistaLaDejaEnElReemplazoYEnviada()
        {
            Lista();
            var h = Abrir<PAHogarRegistro>("Dxbtn_Hogar");
            Miembro(h, "Carlos");
            lista.Navigation.PopAsync();
            Pecuario(Abrir<PAActividades>("Dxbtn_Actividades"));
            lista.Navigation.PopAsync();
            var s = Abrir<PAServicioApoyo>("Dxbtn_ServicioApoyo");
            Marcar(s, "lst_RegistroActPro", 1); Elegir(s, "cmb_FuenteFinancia", 0);
            Tocar(s, "btn_ActualizarServicioApoyo");
            lista.Navigation.PopAsync();

            // Aceptar answers the confirmation before sending, and the login popup that follows is
            // filled by IniciarSesion.
            Telefono.Responder("Aceptar");
            Tocar(lista, "Dxbtn_Enviar");
            Telefono.IniciarSesion();
            // The id sent back by the server is the text after the last "= " in the message.
            string id = Ultima.Split("= ").Last();
            Assert.Equal("Datos Enviados Correctamente ID Puente Agro QUARITEC = " + id, Ultima);
            Assert.Equal("Enviado", Filas<Obj_PA_PuenteAgro>(lista, "Dxgv_PuenteAgro")[0].vc_Estado);
            // Reads the SIDNEA replacement by that id: member Carlos, one finca row with that id,
            // 6 females from Pecuario, and production type 2.
            Assert.Equal("Carlos 1 6 2", Cuenta<string>(Sidnea.DatabasePath, $"select (select vc_Miembro from PA_Hogar where i_Fk_PuenteAgro = {id}) || ' ' || (select count(*) from PA_DatosFinca where i_Pk_DatosFinca = {id})"
                + $" || ' ' || (select i_Hembra from PA_AP_Pecuarias where i_Fk_DatosFinca = {id}) || ' ' || (select i_Fk_TipoProduccion from PA_SA_RegActProductiva where i_Fk_PuenteAgro = {id})"));

            // The row is still selected, so a second send is rejected as already sent.
            Tocar(lista, "Dxbtn_Enviar");
            Assert.Equal("EL registro seleccionado ya fue enviado anteriormente", Ultima);
        }

        [Fact]
        public void SinSeleccionOConClaveErradaNoSeAbreNiSeEnvia()
        {
            Lista();
            // Without a selected row, Finca shows a message instead of opening a page.
            Tocar(lista, "Dxbtn_Finca");
            Assert.Equal("Debe seleccionar el Puente Agro", Ultima);
            // The SIDNEA row count is taken before sending so the test can show that a failed
            // login adds nothing.
            int enviados = Cuenta<int>(Sidnea.DatabasePath, "select count(*) from PA_PuenteAgro");
            Elegir(lista, "Dxgv_PuenteAgro", 0);
            Telefono.Responder("Aceptar");
            Tocar(lista, "Dxbtn_Enviar");
            // A wrong password stops the send, so the remote count is unchanged and the row stays
            // Parcial.
            Telefono.IniciarSesion("jperez", "otra");
            Assert.Equal("Error al verificar su Usuario y Clave", Ultima);
            Assert.Equal((enviados, "Parcial"), (Cuenta<int>(Sidnea.DatabasePath, "select count(*) from PA_PuenteAgro"), Filas<Obj_PA_PuenteAgro>(lista, "Dxgv_PuenteAgro")[0].vc_Estado));
        }
    }
}
