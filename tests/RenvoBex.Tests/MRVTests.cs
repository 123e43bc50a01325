/*
 * Tests the livestock MRV pages opened from a downloaded farm. Each test creates one evaluation
 * through NuevoMRV, then opens the emissions or removals page through Abrir and checks both the
 * grid rows and the rows in local SQLite tables. The simulated location set in NuevoMRV stays in
 * effect for the later GPS buttons, which is why removals and the sent record carry the same
 * coordinates. Animal, Arbol and Cerca add one row each, and Remocion fills and registers the
 * three removal sections. Enviar confirms the send and signs in with a given password. The last
 * test then checks what reaches the database at Telefono.Sidnea.
 */
using System;
using System.Linq;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.Editors;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using RenvoBex.MRV;
using SQLite;
using Xamarin.Forms;
using Xunit;
using static RenvoBex.Tests.Telefono;

namespace RenvoBex.Tests
{
    /// <summary>MRV ganadero (trabajos 24-31 y 33): la finca descargada → "Ganaderia" → evaluaciones, emisiones, remociones, envío.</summary>
    public class MRVTests
    {
        /// <summary>
        /// Sets a numeric editor to a value. Tests that need an empty field assign null directly
        /// instead.
        /// </summary>
        static void Num(Page p, string nombre, decimal v) => p.Control<NumericEdit>(nombre).Value = v;

        /// <summary>La finca descargada → "Ganaderia".</summary>
        static MRVListadoInicial Ganaderia()
        {
            Tocar(Telefono.FincaDescargada(), "Dxbtn_NamaGanaderia");
            return Assert.IsType<MRVListadoInicial>(Application.CurrentPage);
        }

        /// <summary>"Nuevo MRV" con fecha, años, GPS y sistema de producción → "Registrar"; queda elegida en la lista.</summary>
        static MRVListadoInicial NuevoMRV()
        {
            // Creates the evaluation that most tests need. Row 0 is selected afterwards, so the
            // next button on the list acts on it.
            var lista = Ganaderia();
            Tocar(lista, "Dxbtn_IniciarMRV");
            var ini = Assert.IsType<MRVInicial>(Application.CurrentPage);
            ini.Control<DateEdit>("Dxde_FechaEvalaucion").Date = new DateTime(2026, 3, 10);
            Num(ini, "Dxne_Year", 2025);
            Num(ini, "Dxne_YearPlanifica", 2026);
            // This latitude, 10.0712, is asserted later on the evaluation, on the soil removal and
            // on the remote record.
            Xamarin.Essentials.Geolocation.SimulatedLocation = new Xamarin.Essentials.Location(10.0712, -84.3121, 1100);
            Tocar(ini, "Dxbtn_ObtenerGPS");
            ini.Control<ComboBoxEdit>("Dxcmb_ActividadPecuaria").SelectedIndex = 0;
            Tocar(ini, "Dxbtn_Registrar");
            Assert.Equal("Registro Ingresado Correctamente", Ultima);
            Elegir(lista, "Dxgv_PlanFincas", 0);
            return lista;
        }

        static Page Abrir(MRVListadoInicial lista, string boton)
        {
            // Row 0 is selected again each time, because the list loses its selection when a page
            // is popped back to it.
            Elegir(lista, "Dxgv_PlanFincas", 0);
            Tocar(lista, boton);
            return Application.CurrentPage;
        }

        [Fact]
        public void Job24_GanaderiaMuestraLasEvaluacionesDeLaFinca()
        {
            var lista = Ganaderia();
            Assert.Equal("Productor: María Fernanda Alfaro Solís", lista.Control<Label>("lb_Nombre").Text);
            Assert.Empty(Filas<Obj_NG_DatosInicial>(lista, "Dxgv_PlanFincas"));
            // The grid is empty, so asking for emissions warns and stays on the list.
            Tocar(lista, "Dxbtn_EmisionesMRV");   // sin evaluación elegida
            Assert.Equal("Debe tener inicializado o seleccionado el MRV", Ultima);
            Assert.IsType<MRVListadoInicial>(Application.CurrentPage);
        }

        [Fact]
        public void Job25_RegistrarUnaEvaluacionLaAgregaALaLista()
        {
            var mrv = Assert.Single(Filas<Obj_NG_DatosInicial>(NuevoMRV(), "Dxgv_PlanFincas"));
            // Combo index 0 is stored as "Lechería", and the coordinates come from the simulated
            // location.
            Assert.Equal((11, 2025, 2026, "Lechería", 10.0712m, new DateTime(2026, 3, 10)),
                (mrv.i_Fk_Finca, mrv.i_Year, mrv.i_YearPlanificacion, mrv.vc_Actividad, mrv.d_Latitud, mrv.dt_FechaEvaluacion));
        }

        [Fact]
        public void Job26_ModificarLosDatosIniciales()
        {
            var lista = NuevoMRV();
            var ini = Abrir(lista, "Dxbtn_ModificarMRV");
            Assert.Equal(2026m, ini.Control<NumericEdit>("Dxne_YearPlanifica").Value);
            // Index 1 is stored as "Carne".
            ini.Control<ComboBoxEdit>("Dxcmb_ActividadPecuaria").SelectedIndex = 1;
            Num(ini, "Dxne_YearPlanifica", 2027);
            Tocar(ini, "Dxbtn_Actualizar");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            var mrv = Assert.Single(Filas<Obj_NG_DatosInicial>(lista, "Dxgv_PlanFincas"));
            Assert.Equal(("Carne", 2027), (mrv.vc_Actividad, mrv.i_YearPlanificacion));
        }

        [Fact]
        public void Job25_26_DatosIncompletosAvisanYNoSeGuardan()
        {
            var lista = NuevoMRV();
            var ini = Abrir(lista, "Dxbtn_ModificarMRV");
            ini.Control<NumericEdit>("Dxne_YearPlanifica").Value = null;   // el año borrado
            Tocar(ini, "Dxbtn_Actualizar");
            // The tuple checks both that an "Error" dialog was shown and that the page did not
            // close.
            Assert.Equal(("Error", ini), (Dialogs.Shown.Last().Title, Application.CurrentPage));
            ini.Navigation.PopAsync();
            Tocar(lista, "Dxbtn_IniciarMRV");
            var nuevo = Application.CurrentPage;
            Tocar(nuevo, "Dxbtn_Registrar");   // sin fecha ni sistema de producción
            // The count of 2 includes the dialog from the failed update. The table still holds
            // only the evaluation made by NuevoMRV.
            Assert.Equal((2, nuevo), (Dialogs.Shown.Count(d => d.Title == "Error"), Application.CurrentPage));
            Assert.Equal(1, Cuenta<int>(App.BD.DatabasePath, "select count(*) from NG_DatosInicial"));
        }

        static void Animal(Page p, int tipo, decimal peso, decimal cantidad)
        {
            p.Control<ComboBoxEdit>("Dxcmb_TipoAnimal").SelectedIndex = tipo;
            Num(p, "Dxne_PesoVivo", peso);
            Num(p, "Dxne_Cantidad", cantidad);
            Tocar(p, "Dxbtn_AgregarAnimal");
            Assert.Equal("Registro de Hato Registrado", Ultima);
        }

        [Fact]
        public void Job27_ComposicionDelHato()
        {
            var em = Abrir(NuevoMRV(), "Dxbtn_EmisionesMRV");
            Animal(em, 0, 450, 25);
            Animal(em, 2, 280, 10);
            Animal(em, 3, 120, 8);
            // Deleting grid row 1, the type-2 animal weighing 280 with 10 head, leaves the other
            // two rows in their order.
            Elegir(em, "Dxgv_Animales", 1);
            Telefono.Responder("SI");
            Tocar(em, "Dxbtn_EliminarAnimal");
            Assert.Equal(new[] { "Vacas en ordeño 450x25", "Terneros 120x8" },
                Filas<Obj_NG_ComposicionHato>(em, "Dxgv_Animales").Select(a => $"{a.vc_TipoAnimal} {a.i_Peso}x{a.i_Cantidad}"));
        }

        [Fact]
        public void Job28_DatosDeEmisionConFertilizantes()
        {
            var lista = NuevoMRV();
            var em = Abrir(lista, "Dxbtn_EmisionesMRV");
            Num(em, "Dxne_VLCantidad", 25);
            em.Control<ComboBoxEdit>("Dxcmb_EspeciePasto").SelectedIndex = 0;   // trae FDN y digestibilidad
            Num(em, "Dxne_Diesel", 1200);
            Num(em, "Dxne_NF_Nitrogeno2", 46);
            Num(em, "Dxne_NF_Cantidad2", 10);
            Num(em, "Dxne_AR_Habitan", 4);   // "Caballos" queda como lo deja la página
            Tocar(em, "Dxbtn_RegistrarEmision");
            Assert.Equal("Registro Ingresado Correctamente", Ultima);
            Num(em, "Dxne_Diesel", 1500);
            Tocar(em, "Dxbtn_ActualizarEmision");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);

            em.Navigation.PopAsync();
            em = Abrir(lista, "Dxbtn_EmisionesMRV");
            // Once an emission exists, Registrar is hidden, so further changes go through
            // Actualizar.
            Assert.False(em.Control<SimpleButton>("Dxbtn_RegistrarEmision").IsVisible);
            // FDN 65 is filled in by the pasture species choice, and diesel shows the updated
            // 1500, not the 1200 first registered.
            Assert.Equal(new decimal?[] { 25, 1500, 4, 65, 46, 10 }, new[] { "Dxne_VLCantidad", "Dxne_Diesel", "Dxne_AR_Habitan", "Dxne_FDN",
                "Dxne_NF_Nitrogeno2", "Dxne_NF_Cantidad2" }.Select(n => em.Control<NumericEdit>(n).Value));
        }

        [Fact]
        public void Job28_UnCampoVacioNoSeDaPorGuardado()
        {
            var em = Abrir(NuevoMRV(), "Dxbtn_EmisionesMRV");
            em.Control<NumericEdit>("Dxne_Diesel").Value = null;
            Tocar(em, "Dxbtn_RegistrarEmision");
            Assert.Equal("Error al Registrar", Ultima);
            Num(em, "Dxne_Diesel", 1200);
            em.Control<NumericEdit>("Dxne_NF_Cantidad3").Value = null;   // un fertilizante sin cantidad
            Tocar(em, "Dxbtn_RegistrarEmision");
            Assert.Equal("Error al Registrar", Ultima);
            Num(em, "Dxne_NF_Cantidad3", 40);
            Assert.False(em.Control<View>("Dxbtn_RegistrarEmision").IsVisible);   // la emisión ya quedó: se completa actualizando, sin otra fila
            Tocar(em, "Dxbtn_ActualizarEmision");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            // Completing the data by update leaves one emission row and three fertilizer rows.
            Assert.Equal((1, 3), (Cuenta<int>(App.BD.DatabasePath, "select count(*) from NG_EstimacionEmision"), Cuenta<int>(App.BD.DatabasePath, "select count(*) from NG_EstimacionFetilizante")));
        }

        static void Remocion(Page re)
        {
            // The chained assignment gives the three removal dates the same value.
            re.Control<DateEdit>("Dxde_RB_FechaMuestreo").Date = re.Control<DateEdit>("Dxde_RSP_Fecha").Date
                = re.Control<DateEdit>("Dxde_RADF_Fecha").Date = new DateTime(2026, 3, 11);
            Num(re, "Dxne_RB_TotalArea", 4.5m);
            // Both GPS buttons use the simulated location from NuevoMRV, which is where
            // d_RSP_Latitud 10.0712 below comes from.
            Tocar(re, "Dxbtn_RSP_ObtenerGPS");
            Num(re, "Dxne_RSP_Area", 12.25m);
            Tocar(re, "Dxbtn_RADF_ObtenerGPS");
            Num(re, "Dxne_RADF_Arboles", 7);
            Tocar(re, "Dxbtn_RegistrarRemocion");
        }

        [Fact]
        public void Job29_RemocionesDeBosqueSueloYArbolesDispersos()
        {
            var lista = NuevoMRV();
            var re = Abrir(lista, "Dxbtn_RemocionesMRV");
            Remocion(re);
            Num(re, "Dxne_RADF_Arboles", 9);
            Tocar(re, "Dxbtn_RegistrarRemocion");   // la segunda vez actualiza, no vuelve a insertar
            Assert.Equal("Remociones Registradas Correctamente", Ultima);
            // A single stored row holds the second registration's 9 trees.
            var r = Assert.Single(new Cls_NG_EstimacionRemocion(App.BD.DatabasePath).Table<Obj_NG_EstimacionRemocion>().ToList());
            Assert.Equal((4.5m, 12.25m, 10.0712m, 9), (r.d_RB_TotalArea, r.d_RSP_Area, r.d_RSP_Latitud, r.i_RADF_Arboles));

            re.Navigation.PopAsync();
            re = Abrir(lista, "Dxbtn_RemocionesMRV");
            Assert.Equal(9m, re.Control<NumericEdit>("Dxne_RADF_Arboles").Value);
        }

        [Fact]
        public void Job29_31_UnCampoVacioNoSeDaPorGuardado()
        {
            var re = Abrir(NuevoMRV(), "Dxbtn_RemocionesMRV");
            Tocar(re, "Dxbtn_RegistrarRemocion");   // sin fechas ni GPS
            Assert.Equal("Error al Registrar las Remociones", Ultima);
            Assert.Empty(new Cls_NG_EstimacionRemocion(App.BD.DatabasePath).Table<Obj_NG_EstimacionRemocion>().ToList());
            re.Control<NumericEdit>("Dxne_AlturaCerca").Focus();   // el 0 se borra al entrar y la altura queda vacía
            Cerca(re, 0, 250, 15);
            // The failure is reported as a dialog title, not through Ultima.
            Assert.Equal("ERROR Registo Cercas", Dialogs.Shown.Last().Title);
            Assert.Equal(0, Cuenta<int>(App.BD.DatabasePath, "select count(*) from NG_ER_CercasVivas"));
        }

        static void Arbol(Page p, string placa, decimal altura, decimal circunferencia)
        {
            p.Control<TextEdit>("Dxtxt_Placa").Text = placa;
            Num(p, "Dxne_Altura", altura);
            Num(p, "Dxne_Circuferencia", circunferencia);
            Tocar(p, "Dxbtn_ObtenerDAP");
            Tocar(p, "Dxbtn_AgregarArbol");
            Assert.Equal("Arbol Registrado Correctamente", Ultima);
        }

        [Fact]
        public void Job30_ArbolesMedidosEnPastura()
        {
            var re = Abrir(NuevoMRV(), "Dxbtn_RemocionesMRV");
            Arbol(re, "A-001", 8.5m, 94);
            Assert.Equal(29.94m, re.Control<NumericEdit>("Dxne_DAP").Value);   // DAP = circunferencia / 3.14
            Arbol(re, "A-002", 12, 126);
            Arbol(re, "A-003", 6, 63);
            Elegir(re, "Dxgv_Arboles", 1);
            Telefono.Responder("SI");
            Tocar(re, "Dxbtn_EliminarArbol");
            // i_DAP is kept as a whole number. 94 / 3.14 = 29.94 becomes 29, and 63 / 3.14 = 20.06
            // becomes 20. Row 1 (A-002) was deleted.
            Assert.Equal(new[] { "A-001 8.5 29", "A-003 6 20" },
                Filas<Obj_NG_ER_Arboles>(re, "Dxgv_Arboles").Select(a => $"{a.vc_Placa} {a.d_Altura} {a.i_DAP}"));
        }

        static void Cerca(Page p, int especie, decimal longitud, decimal diametro)
        {
            p.Control<ComboBoxEdit>("Dxcmb_EspecieArboles").SelectedIndex = especie;
            Tocar(p, "Dxbtn_Cerca_ObtenerGPS");
            Num(p, "Dxne_LongitudCerca", longitud);
            // Every fence gets 20 live trees. Job31 later edits the first one to 24.
            Num(p, "Dxne_ArbolesVivos", 20);
            Num(p, "Dxne_DiametroCerca", diametro);
            foreach (var c in new[] { "Dxcmb_Poda", "Dxcmb_Propagacion", "Dxcmb_Especies", "Dxcmb_Estratos", "Dxcmb_Funcion" })
                p.Control<ComboBoxEdit>(c).SelectedIndex = 0;
            Tocar(p, "Dxbtn_AgregarCerca");
        }

        [Fact]
        public void Job31_CercasVivas()
        {
            var re = Abrir(NuevoMRV(), "Dxbtn_RemocionesMRV");
            Tocar(re, "Dxbtn_AgregarCerca");   // nada llenado
            Assert.Equal("DATOS REQUERIDOS SIN ESPECIFICAR", Ultima);
            Cerca(re, 0, 250, 15);
            Cerca(re, 1, 120, 12);
            Cerca(re, 2, 80, 9);
            // Each fence reports this message, and the last one is checked here.
            Assert.Equal("Registro Ingresado Correctamente", Ultima);

            Elegir(re, "Dxgv_Cercas", 0);
            Tocar(re, "Dxbtn_ModificarCerca");
            Assert.Equal(250m, re.Control<NumericEdit>("Dxne_LongitudCerca").Value);
            Num(re, "Dxne_ArbolesVivos", 24);
            Tocar(re, "Dxbtn_AgregarCerca");
            Assert.Equal("Registro Actualizado Correctamente", Ultima);
            Elegir(re, "Dxgv_Cercas", 2);
            Telefono.Responder("SI");
            Tocar(re, "Dxbtn_EliminarCerca");
            // The first fence now has 24 trees, and the third fence (length 80) is gone.
            Assert.Equal(new[] { "250 24", "120 20" }, Filas<Obj_NG_ER_CercasVivas>(re, "Dxgv_Cercas").Select(c => $"{c.i_LongitudFinca} {c.i_ArbolesVivos}"));

            Elegir(re, "Dxgv_Cercas", 1);
            Tocar(re, "Dxbtn_ModificarCerca");
            Tocar(re, "Dxbtn_LimpiarCerca");
            // Clearing after choosing Modificar puts the button text back to "Agregar" and the
            // length back to 0.
            Assert.Equal(("Agregar", (decimal?)0), (re.Control<SimpleButton>("Dxbtn_AgregarCerca").Text, re.Control<NumericEdit>("Dxne_LongitudCerca").Value));
        }

        static void Enviar(MRVListadoInicial lista, string clave)
        {
            Elegir(lista, "Dxgv_PlanFincas", 0);
            Telefono.Responder("Aceptar");
            Tocar(lista, "Dxbtn_EnviarMRV");
            // The user is fixed and only the password changes between calls.
            Telefono.IniciarSesion("jperez", clave);
        }

        [Fact]
        public void Job33_EnviarLaEvaluacionASIDNEA()
        {
            var lista = NuevoMRV();
            var em = Abrir(lista, "Dxbtn_EmisionesMRV");
            Animal(em, 0, 450, 25);
            Animal(em, 2, 280, 10);
            Num(em, "Dxne_NF_Cantidad1", 20);
            Tocar(em, "Dxbtn_RegistrarEmision");
            em.Navigation.PopAsync();
            var re = Abrir(lista, "Dxbtn_RemocionesMRV");
            Remocion(re);
            // 94 / 3.14 gives a DAP of 29 and 126 / 3.14 gives 40. Their mean, 34.5, is kept as
            // the whole number 34 that is asserted below.
            Arbol(re, "A-001", 8, 94);
            Arbol(re, "A-002", 12, 126);
            Cerca(re, 0, 250, 15);
            re.Navigation.PopAsync();

            // A wrong password sends nothing, so the next call is the first real send.
            Enviar(lista, "mala");
            Assert.Equal("Error al verificar su Usuario y Clave", Ultima);
            Enviar(lista, "Clave123");
            // The remote key is read from the local row after sending and then used to find every
            // remote row.
            int id = Assert.Single(Filas<Obj_NG_DatosInicial>(lista, "Dxgv_PlanFincas")).i_Pk_DatosInicialQUARITEC;
            Assert.Equal("Datos Enviados Correctamente ID MRV QUARITEC = " + id, Ultima);

            using var sidnea = new SQLiteConnection(Telefono.Sidnea.DatabasePath);
            Assert.Equal(21, Cuenta<int>(sidnea.DatabasePath, "select i_Fk_Finca from NG_DatosInicial where i_Pk_DatosInicial = ?", id));   // la finca-productor
            Assert.Equal(new[] { 10.0712, -84.3121 }, new[] { "d_LatitudAPP", "d_LongitudAPP" }.Select(c => Cuenta<double>(sidnea.DatabasePath, $"select {c} from NG_DatosInicial where i_Pk_DatosInicial = ?", id)));
            // Two animals, one fence and three fertilizer rows arrive, even though only the first
            // fertilizer quantity was set.
            Assert.Equal(new[] { 2, 1, 3 }, new[] { "NG_ComposicionHato", "NG_ER_CercasVivas", "NG_EstimacionFetilizante" }.Select(t => Cuenta<int>(sidnea.DatabasePath, $"select count(*) from {t} where i_Fk_DatosInicial = ?", id)));
            var r = sidnea.Query<Obj_NG_EstimacionRemocion>("select * from NG_EstimacionRemocion where i_Fk_DatosInicial = ?", id).Single();
            Assert.Equal(34, r.i_RADF_DAP);   // promedio entero de 29 y 40
            Assert.Equal(2, Cuenta<int>(sidnea.DatabasePath, "select count(*) from NG_ER_Arboles where i_Fk_EstimacionRemocion = ?", r.i_Pk_EstimacionRemocion));

            // A send of a record that was already sent is refused.
            Enviar(lista, "Clave123");
            Assert.Equal("EL registro seleccionado ya fue enviado anteriormente", Ultima);
        }
    }
}
