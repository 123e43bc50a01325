/*
 * Tests walk the visit-sheet and farm-plan pages the way a user would, using the statically
 * imported Telefono helpers (Tocar, Elegir, Filas, Responder, Cuenta, Ultima). Each test checks
 * what the screen shows, the rows in the local database at App.BD and, for sending, the rows in
 * the database at Telefono.Sidnea. There are two starting points. Hojas opens the visit sheets of
 * the downloaded farm. Buscar loads plan 1 from the plan menu, and Bajar and Tecnicas go further
 * down to the techniques of that plan's first activity. Both flows fill the same RegistroAT form
 * through Llenar, and sending needs a queued "Aceptar" answer followed by a fresh sign-in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.Editors;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using RenvoBex.RPF;
using RenvoBex.Views;
using SignaturePad.Forms;
using Xamarin.Forms;
using Xamarin.Forms.OpenWhatsApp;
using Xunit;
using static RenvoBex.Tests.Telefono;

namespace RenvoBex.Tests;

/// <summary>Hojas de visita de una finca (trabajos 7-11, 21-23) y planes de finca (12-20), desde el arranque.</summary>
public class HojasYPlanesTests
{
    /// <summary>
    /// Assigning these three points to the signature pad makes a sheet count as signed. With an
    /// empty pad, saving is refused with "Debe Firmar la Hoja de Visita".
    /// </summary>
    static readonly Point[] Trazo = { new Point(10, 40), new Point(60, 10), new Point(120, 45) };

    // La finca descargada → "Visita".
    static RPF_ListadoHojaVisita Hojas()
    {
        Tocar(Telefono.FincaDescargada(), "Dxbtn_HojaVisita");
        return Assert.IsType<RPF_ListadoHojaVisita>(Application.CurrentPage);
    }

    /// <summary>
    /// Fills the RegistroAT fields that both flows share with valid values: coordinates, first
    /// action, the given technique index, observations and an area of 2.5 in the default unit.
    /// Tests that need an error case overwrite one field afterwards, as the latitude checks do.
    /// </summary>
    static void Llenar(RegistroAT r, int tecnica, string obs)
    {
        r.Control<Entry>("d_Latitud").Text = "10.1041";
        r.Control<Entry>("d_Longitud").Text = "-84.2765";
        r.Control<ComboBoxEdit>("Dxcmb_Acciones").SelectedIndex = 0;
        r.Control<ComboBoxEdit>("Dxcmb_Tecnicas").SelectedIndex = tecnica;
        r.Control<Editor>("txt_Observaciones").Text = obs;
        r.Control<NumericEdit>("dxne_Area").Value = 2.5m;
    }

    static void NuevaHoja(RPF_ListadoHojaVisita lista, int tecnica, string obs)
    {
        Tocar(lista, "Dxbtn_Nuevo");
        var r = (RegistroAT)Application.CurrentPage;
        Llenar(r, tecnica, obs);
        // NuevaTecnica never sets these two combos. Only the form opened from the farm's sheet
        // list has them set here, before registering.
        r.Control<ComboBoxEdit>("dxcmb_PlanAT").SelectedIndex = 0;
        r.Control<ComboBoxEdit>("dxcmb_Rubro").SelectedIndex = 0;
        Tocar(r, "Dxbtn_Registrar");
    }

    [Fact]
    public void RegistrarHojas_SinCoordenadasAvisaYLuegoLaListaMuestraLasDos()
    {
        var lista = Hojas();
        Tocar(lista, "Dxbtn_Nuevo");
        var r = (RegistroAT)Application.CurrentPage;
        Assert.Equal("Nº Plan de Finca Finca # 11", r.Control<Label>("lb_PlanFinca").Text);   // la finca una sola vez
        Llenar(r, 0, "Suelo ácido");
        r.Control<ComboBoxEdit>("dxcmb_PlanAT").SelectedIndex = 0;
        r.Control<ComboBoxEdit>("dxcmb_Rubro").SelectedIndex = 0;
        // An empty latitude ends in a message that starts with "Error al registrar: ". A latitude
        // of "0" instead gives the coordinates warning and keeps the form open, as the next lines
        // check.
        r.Control<Entry>("d_Latitud").Text = "";
        Tocar(r, "Dxbtn_Registrar");
        Assert.StartsWith("Error al registrar: ", Ultima);
        r.Control<Entry>("d_Latitud").Text = "0";
        Tocar(r, "Dxbtn_Registrar");
        Assert.Equal("Coordenadas Sin Indicar", Ultima);
        Assert.Same(r, Application.CurrentPage);
        // Cancelling after both failed attempts shows that neither attempt was stored: the grid
        // and the local table are both empty.
        Tocar(r, "Btn_Cancelar");
        Assert.Empty(Filas<Obj_SE_HojaVisitaFinca>(lista, "Dxgv_PlanFincas"));
        Assert.Empty(new Cls_SE_HojaVisita(App.BD.DatabasePath).SE_HojaVisitaSel());

        NuevaHoja(lista, 0, "Suelo ácido");
        Assert.Equal("Registro Ingresado Correctamente", Ultima);
        NuevaHoja(lista, 2, "Cafetal con roya");
        // Technique indexes 0 and 2 show up under these two names, in the order the sheets were
        // added.
        Assert.Equal(new[] { "Asesoría técnica individual", "Seguimiento del plan de finca" }, Filas<Obj_SE_HojaVisitaFinca>(lista, "Dxgv_PlanFincas").Select(h => h.vc_NombreTecnica));
    }

    [Fact]
    public void ModificarHoja_GuardaLoEditadoYSinFilaElegidaAvisa()
    {
        var lista = Hojas();
        NuevaHoja(lista, 0, "Suelo ácido");
        Elegir(lista, "Dxgv_PlanFincas", 0);
        Tocar(lista, "Dxbtn_Modificar");
        var r = (RegistroAT)Application.CurrentPage;
        Assert.Equal("Suelo ácido", r.Control<Editor>("txt_Observaciones").Text);
        r.Control<Editor>("txt_Observaciones").Text = "Suelo encalado";
        Tocar(r, "Dxbtn_Modificar");
        Assert.Equal("Registro Modificado Correctamente", Ultima);
        // Key 1 is the only sheet in this test, so the edited observations are read back straight
        // from the local table.
        Assert.Equal("Suelo encalado", new Cls_SE_HojaVisita(App.BD.DatabasePath).SE_HojaVisitaSeliPK(1)[0].vc_Observaciones);
        Tocar(lista, "Dxbtn_Modificar");   // la lista recargada queda sin fila elegida
        Assert.Equal("Debe seleccionar la Hoja de Visita", Ultima);
        Assert.Same(lista, Application.CurrentPage);
    }

    [Fact]
    public void FirmarYVerFirma_SinFirmaAvisaYLaFirmaGuardadaSeMuestra()
    {
        var lista = Hojas();
        NuevaHoja(lista, 0, "Suelo ácido");
        Elegir(lista, "Dxgv_PlanFincas", 0);
        Tocar(lista, "Dxbtn_VerFirmar");
        Assert.Equal("La Hoja de Visita no tiene Firma", Application.CurrentPage.Control<Label>("lb_Firma").Text);
        // Once the view page is popped, the grid has no selected row, so Firmar warns. The row is
        // chosen again before signing.
        Application.CurrentPage.Navigation.PopAsync();
        Tocar(lista, "Dxbtn_Firmar");
        Assert.Equal("Debe seleccionar la Hoja de Visita", Ultima);

        Elegir(lista, "Dxgv_PlanFincas", 0);
        Tocar(lista, "Dxbtn_Firmar");
        var firmar = Assert.IsType<Firmar>(Application.CurrentPage);
        Tocar(firmar, "Dxbtn_Guardar");
        Assert.Equal("Debe Firmar la Hoja de Visita", Ultima);
        firmar.Control<SignaturePadView>("PadFirma").Points = Trazo;
        Tocar(firmar, "Dxbtn_Guardar");
        Assert.Equal("Firma Guardada Correctamente", Ultima);

        // After a signature is saved, the row has to be selected again before Ver Firma shows the
        // stored image for sheet 1.
        Elegir(lista, "Dxgv_PlanFincas", 0);
        Tocar(lista, "Dxbtn_VerFirmar");
        var ver = Assert.IsType<FirmaVer>(Application.CurrentPage);
        Assert.Equal("Firma de la Hoja 1", ver.Control<Label>("lb_Firma").Text);
        Assert.NotNull(ver.Control<Image>("img_Firma").Source);
    }

    [Fact]
    public void EnviarHojas_LlevaLaFirmaASidneaMuestraElIdYNoReenvia()
    {
        // A unique marker keeps the remote counts limited to the rows that this run sends.
        string marca = "Envío " + Guid.NewGuid().ToString("N");
        var lista = Hojas();
        NuevaHoja(lista, 0, marca);
        NuevaHoja(lista, 1, marca);
        Elegir(lista, "Dxgv_PlanFincas", 0);
        Tocar(lista, "Dxbtn_Firmar");
        Application.CurrentPage.Control<SignaturePadView>("PadFirma").Points = Trazo;
        Tocar(Application.CurrentPage, "Dxbtn_Guardar");

        // Two rounds, each confirmed with "Aceptar" and followed by a new sign-in. The remote
        // count staying at 2 afterwards shows that the second round did not send the same sheets
        // again.
        for (int vez = 0; vez < 2; vez++)
        {
            Telefono.Responder("Aceptar");
            Tocar(lista, "Dxbtn_Enviar");
            Telefono.IniciarSesion();
            Assert.StartsWith("Datos Asociados a la Finca del Productor # María Fernanda", Ultima);
        }
        // The remote rows are matched by the remote keys that the local rows hold once they have
        // been sent.
        string donde = $"from SE_HojaVisita where vc_Observaciones = '{marca}' and i_Fk_Finca = 11 and i_Pk_HojaVisita in ({string.Join(",", Filas<Obj_SE_HojaVisitaFinca>(lista, "Dxgv_PlanFincas").Select(h => h.iPk_HojaVisitaQuaritec))})";
        Assert.Equal(2, Cuenta<int>(Sidnea.DatabasePath, "select count(*) " + donde));
        // Cuenta returns the selected d_NumeroHoja of the only signed remote row. It is 1 because
        // the sheet in grid row 0, the first one added, was signed.
        Assert.Equal(1, Cuenta<int>(Sidnea.DatabasePath, "select d_NumeroHoja " + donde + " and length(img_Firma) > 0"));
    }

    [Fact]
    public void EliminarBorraLaHojaElegidaYLimpiarLasDeLaFinca()
    {
        var lista = Hojas();
        NuevaHoja(lista, 0, "uno");
        NuevaHoja(lista, 1, "dos");
        NuevaHoja(lista, 2, "tres");
        // The expected keys 1 and 3 rely on the three sheets getting keys 1, 2 and 3 in the order
        // they were added, so deleting grid row 1 removes key 2.
        Elegir(lista, "Dxgv_PlanFincas", 1);
        Telefono.Responder("Aceptar");
        Tocar(lista, "Dxbtn_Eliminar");
        Assert.Equal("Registro Eliminado Correctamente", Ultima);
        Assert.Equal(new[] { 1, 3 }, Filas<Obj_SE_HojaVisitaFinca>(lista, "Dxgv_PlanFincas").Select(h => h.iPk_HojaVisita));

        Tocar(lista, "Dxbtn_Limpiar");   // "NO"
        // Both rows are still there, so declining the confirmation deletes nothing.
        Assert.Equal(2, Filas<Obj_SE_HojaVisitaFinca>(lista, "Dxgv_PlanFincas").Count);
        Telefono.Responder("SI");
        Tocar(lista, "Dxbtn_Limpiar");
        Assert.Equal("Información Local Limpiada Correctamente", Ultima);
        Assert.Empty(Filas<Obj_SE_HojaVisitaFinca>(lista, "Dxgv_PlanFincas"));
        Assert.Empty(new Cls_SE_HojaVisita(App.BD.DatabasePath).SE_HojaVisitaSel());
    }

    [Fact]
    public void CompartirAbreWhatsAppConElCelularYLaHoja()
    {
        var lista = Hojas();
        NuevaHoja(lista, 0, "Suelo ácido");
        Elegir(lista, "Dxgv_PlanFincas", 0);
        // The queued answer fills the cellphone prompt. The opened chat text starts with "+506"
        // followed by that number and the sheet's details.
        Telefono.Responder("88123456");
        Tocar(lista, "Dxbtn_Compartir");
        Assert.StartsWith("+50688123456: HOJA DE VISITA.  Direccion Regional: Dirección Regional Central Occidental Agencia Extension: Agencia de Grecia", Chat.Opened.Last());
        Assert.Contains("Observaciones: Suelo ácido", Chat.Opened.Last());
    }

    [Fact]
    public void TecnicaDelPlan_SinLatitudAvisaEnMetrosGuardaHectareasYSeEnviaConSuNumeroDeHoja()
    {
        // The technique form opened from the plan has no plan or rubro combos to fill. The empty
        // latitude fails the same way it does in the sheet flow.
        var t = Tecnicas();
        Tocar(t, "Dxbtn_Tecnicas");
        var r = (RegistroAT)Application.CurrentPage;
        Llenar(r, 0, "Muestreo de suelo");
        r.Control<Entry>("d_Latitud").Text = "";
        Tocar(r, "Dxbtn_Registrar");
        Assert.StartsWith("Error al registrar: ", Ultima);
        r.Control<Entry>("d_Latitud").Text = "10.1041";
        r.Control<NumericEdit>("dxne_Area").Value = 25000m;
        // Area 25000 in square metres is stored converted to hectares: 25000 / 10000 = 2.5, which
        // is the d_Area asserted below.
        r.Control<ComboBoxEdit>("Dxcmb_UnidadMedida").SelectedIndex = 1;   // Metros
        Tocar(r, "Dxbtn_Registrar");
        var hoja = Assert.Single(new Cls_SE_HojaVisita(App.BD.DatabasePath).SE_HojaVisitaSel());
        // Activity key 11 comes from the plan's first activity, the one Tecnicas opens.
        Assert.Equal((11, 2.5m), (hoja.i_Fk_ListaActividad, hoja.d_Area));

        var lista = VolverALista(t);
        Telefono.Responder("Aceptar");
        Tocar(lista, "Dxbtn_Transmitir");
        Telefono.IniciarSesion();
        // The remote i_NumeroHoja equals the local sheet key. The remote row is found through the
        // remote key now stored in the local sheet of activity 11.
        Assert.Equal(hoja.iPk_HojaVisita, Cuenta<int>(Sidnea.DatabasePath, "select i_NumeroHoja from SE_ListaActividadTecnica where i_Pk_ListaActividadTecnica = ?", HojasDe(11)[0].iPk_HojaVisitaQuaritec));
    }

    // Plan de Finca → Cargar → "Cargar Plan Finca" → #Plan 1 → la tarjeta del plan.
    static SE_PlanFinca Buscar()
    {
        // Starts the app and the session fresh, answers the plan-number prompt with "1", and
        // selects the first card found. Nothing is stored locally yet at this point.
        Telefono.Arrancar();
        Telefono.IniciarSesion();
        Tocar(Telefono.Menu("Plan de Finca"), "Dxbtn_CargarPlan");
        var p = Assert.IsType<SE_PlanFinca>(Application.CurrentPage);
        Telefono.Responder("1");
        Tocar(p, "Cargar Plan Finca");
        var t = p.Control<DXCollectionView>("DXcv_ListadoProductores");
        t.SelectedItem = ((List<Obj_SE_PlanFincas>)t.ItemsSource)[0];
        return p;
    }

    // Un botón de la tarjeta elegida (de su plantilla), como lo pulsa el usuario.
    static void TocarTarjeta(SE_PlanFinca p, string boton)
    {
        var t = p.Control<DXCollectionView>("DXcv_ListadoProductores");
        // The card buttons live in the item template, so a fresh card is built and bound to the
        // selected item, and its button reads that item. With SelectedItem null the binding
        // context is null and loading fails, as BajarPlan checks.
        var tarjeta = (View)t.ItemTemplate.CreateContent();
        tarjeta.BindingContext = t.SelectedItem;
        Tocar(tarjeta, boton);
    }

    static SE_PlanFincaLista Bajar()
    {
        TocarTarjeta(Buscar(), "Dxbtn_CargarLocal");
        return Assert.IsType<SE_PlanFincaLista>(Application.CurrentPage);
    }

    // La lista → "Actividad" → la primera actividad (11) → "Tecnicas".
    static SE_ListaTecnicas Tecnicas()
    {
        // Goes to the first plan row, then the first activity (key 11), then its techniques page.
        var lista = Bajar();
        Elegir(lista, "Dxgv_PlanFincas", 0);
        Tocar(lista, "Dxbtn_Actividades");
        var act = Application.CurrentPage;
        Elegir(act, "Dxgv_Actividades", 0);
        Tocar(act, "Dxbtn_Tecnicas");
        return Assert.IsType<SE_ListaTecnicas>(Application.CurrentPage);
    }

    static void NuevaTecnica(SE_ListaTecnicas t, int tecnica, string obs)
    {
        // On the techniques page this button opens an empty RegistroAT form, which is registered
        // after Llenar fills it.
        Tocar(t, "Dxbtn_Tecnicas");
        var r = (RegistroAT)Application.CurrentPage;
        Llenar(r, tecnica, obs);
        Tocar(r, "Dxbtn_Registrar");
    }

    static SE_PlanFincaLista VolverALista(SE_ListaTecnicas t)
    {
        // Two steps back, the Actividades button and then a pop, have to land on the plan list.
        // The plan row is selected again so that Transmitir or Limpiar acts on it.
        Tocar(t, "Dxbtn_Actividades");
        Application.CurrentPage.Navigation.PopAsync();
        var lista = Assert.IsType<SE_PlanFincaLista>(Application.CurrentPage);
        Elegir(lista, "Dxgv_PlanFincas", 0);
        return lista;
    }

    /// <summary>
    /// Local sheets filtered by activity key, which is how plan techniques are read back.
    /// </summary>
    static List<Obj_SE_HojaVisita> HojasDe(int actividad) => new Cls_SE_HojaVisita(App.BD.DatabasePath).SE_HojaVisitaSel(actividad);

    [Fact]
    public void BajarPlan_QuedaEnLaListaConSusActividades()
    {
        var p = Buscar();
        var t = p.Control<DXCollectionView>("DXcv_ListadoProductores");
        var elegida = t.SelectedItem;
        t.SelectedItem = null;   // "Cargar" en la tarjeta sin elegirla
        TocarTarjeta(p, "Dxbtn_CargarLocal");
        Assert.Equal("Error al Cargar Localmente el Plan de Finca", Ultima);
        t.SelectedItem = elegida;
        TocarTarjeta(p, "Dxbtn_CargarLocal");
        var lista = Assert.IsType<SE_PlanFincaLista>(Application.CurrentPage);
        Assert.Equal("El Plan de Finca #1 del Productor: María Fernanda Alfaro Solís Es Almacenado en su Movil Correctamente", Ultima);
        var plan = Assert.Single(Filas<Obj_SE_PlanFincas>(lista, "Dxgv_PlanFincas"));
        // Plan 1 of farm 11 with agency 1 is stored, together with its activities 11 and 12.
        Assert.Equal((1, 11, 1), (plan.i_Pk_Diagnostico, plan.i_Fk_Finca, plan.iPK_Agencia));
        Assert.Equal(new[] { 11, 12 }, new Cls_SE_PlanActividades(App.BD.DatabasePath).SE_PlanActividadesSel(1).Select(a => a.i_Pk_ListaActividad));
    }

    [Fact]
    public void VistaPrevia_MuestraLasActividadesYSusTecnicasConElPlanSinGuardarlo()
    {
        var p = Buscar();
        TocarTarjeta(p, "btn_Actividades");
        var act = Assert.IsType<SE_ListaActividades>(Application.CurrentPage);
        Assert.Equal(new[] { "Análisis de suelo y plan de fertilización", "Manejo integrado de la roya" },
            Filas<Obj_SE_PlanActividades>(act, "Dxgv_Actividades").Select(a => a.vc_Actividad));
        Elegir(act, "Dxgv_Actividades", 1);
        Tocar(act, "Dxbtn_Tecnicas");
        var t = Assert.IsType<SE_ListaTecnicas>(Application.CurrentPage);
        Assert.Equal("Plan Finca #: 1", t.Control<Label>("lb_Plan").Text);
        // The preview reaches the techniques page but leaves the local plan table empty.
        Assert.Empty(new Cls_SE_PlanFincas(App.BD.DatabasePath).SE_PlanFincasSel());
    }

    [Fact]
    public void TecnicasDeUnaActividad_SeListanRegistranYModifican()
    {
        var t = Tecnicas();
        Tocar(t, "Dxbtn_Firmar");   // sin técnica elegida
        Assert.Equal("Debe seleccionar la Hoja de Visita", Ultima);
        Assert.Same(t, Application.CurrentPage);
        // NavigationStack[^2] is the activities page right below the techniques page, and it still
        // lists both activities.
        Assert.Equal(2, Filas<Obj_SE_PlanActividades>((Page)t.Navigation.NavigationStack[^2], "Dxgv_Actividades").Count);
        Assert.Equal("Actividad: Producción sostenible, Manejo de suelos, Análisis de suelo y plan de fertilización", t.Control<Label>("lb_Actividad").Text);
        Assert.Equal("Rubro: Café", t.Control<Label>("lb_Rubro").Text);
        NuevaTecnica(t, 2, "Muestreo de suelo");
        Assert.Equal("Registro Ingresado Correctamente", Ultima);
        var fila = Assert.Single(Filas<Obj_SE_HojaVisitaVW>(t, "Dxgv_Tecnicas"));
        // Technique index 2 is linked to plan 1 and is not yet transmitted.
        Assert.Equal(("Seguimiento del plan de finca", 1, false), (fila.vc_NombreTecnica, fila.i_Fk_Diagnostico, fila.b_Transmitida));

        Elegir(t, "Dxgv_Tecnicas", 0);
        Tocar(t, "Dxbtn_Modificar");
        var r = (RegistroAT)Application.CurrentPage;
        Assert.Equal("Muestreo de suelo", r.Control<Editor>("txt_Observaciones").Text);
        r.Control<Editor>("txt_Observaciones").Text = "Muestras en el laboratorio";
        Tocar(r, "Dxbtn_Modificar");
        Assert.Equal("Registro Modificado Correctamente", Ultima);
        var hoja = Assert.Single(HojasDe(11));
        // Combo index 2 is stored as technique key 3, and the agency 1 comes from the plan.
        Assert.Equal(("Muestras en el laboratorio", 3, 1), (hoja.vc_Observaciones, hoja.iFk_Tecnica, hoja.iFk_Agencia));
    }

    [Fact]
    public void EnviarPlan_LlevaSusTecnicasASidneaYLasMarcaEnviadas()
    {
        string marca = "Plan " + Guid.NewGuid().ToString("N");
        var t = Tecnicas();
        NuevaTecnica(t, 0, marca);
        NuevaTecnica(t, 1, marca);
        Elegir(t, "Dxgv_Tecnicas", 0);
        Tocar(t, "Dxbtn_Firmar");
        Application.CurrentPage.Control<SignaturePadView>("PadFirma").Points = Trazo;
        Tocar(Application.CurrentPage, "Dxbtn_Guardar");

        var lista = VolverALista(t);
        Telefono.Responder("Aceptar");
        Tocar(lista, "Dxbtn_Transmitir");
        Telefono.IniciarSesion();
        Assert.Equal("Datos Asociados al Plan # 1 Enviados Correctamente", Ultima);
        var hojas = HojasDe(11);
        // Sending marks every sheet of activity 11 as transmitted and stores a positive remote key
        // in each one.
        Assert.All(hojas, h => Assert.True(h.b_Transmitida && h.iPk_HojaVisitaQuaritec > 0));
        string donde = $"from SE_ListaActividadTecnica where vc_Observaciones = '{marca}' and i_Fk_ListaActividad = 11 and i_Pk_ListaActividadTecnica in ({string.Join(",", hojas.Select(h => h.iPk_HojaVisitaQuaritec))})";
        Assert.Equal(2, Cuenta<int>(Sidnea.DatabasePath, "select count(*) " + donde));
        Assert.Equal(1, Cuenta<int>(Sidnea.DatabasePath, "select count(*) " + donde + " and length(img_Firma) > 0"));
        // The local plan gets a sent date, so dt_FechaEnviado is no longer the default value.
        Assert.NotEqual(default, new Cls_SE_PlanFincas(App.BD.DatabasePath).SE_PlanFincasSel(1)[0].dt_FechaEnviado);
    }

    [Fact]
    public void LimpiarPlan_BorraElPlanSusActividadesYTecnicas()
    {
        var t = Tecnicas();
        NuevaTecnica(t, 0, "Muestreo de suelo");
        var lista = VolverALista(t);
        Tocar(lista, "Dxbtn_Limpiar");   // "NO"
        // Declining leaves the plan row in place.
        Assert.Single(Filas<Obj_SE_PlanFincas>(lista, "Dxgv_PlanFincas"));
        Telefono.Responder("SI");
        Tocar(lista, "Dxbtn_Limpiar");
        Assert.Equal("Información Local Limpiada Correctamente", Ultima);
        Assert.Empty(Filas<Obj_SE_PlanFincas>(lista, "Dxgv_PlanFincas"));
        Assert.Empty(new Cls_SE_PlanActividades(App.BD.DatabasePath).SE_PlanActividadesSel(1));
        // Clearing removes the plan, its activities and the technique sheets of activity 11.
        Assert.Empty(HojasDe(11));
    }
}
