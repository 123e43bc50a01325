using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Connectivity;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using RenvoBex.MRV;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAListado : ContentPage
    {
        public PAListado()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading on each appearance shows changes made on the pages pushed from here once
            // the user comes back.
            ObtenerLista();
        }

        private void ObtenerLista()
        {
            try
            {
                var objCls = new Cls_PA_PuenteAgro(App.BD.DatabasePath);
                var lista = objCls.ObtenerGridPA_PuenteAgro();
                Dxgv_PuenteAgro.ItemsSource = lista;
                // FirstOrDefault gives null when the stored key matches no row, which leaves the
                // grid with no selection.
                Dxgv_PuenteAgro.SelectedItem = lista.FirstOrDefault(t => t.i_Pk_PuenteAgro == App.I_PK_PuenteAgroSel);
            }
            catch (Exception ex)
            {
                // The alert is not awaited, so the method returns while it is still showing.
                DisplayAlert("Puente Agro", ex.Message, "Aceptar");
            }
        }

        // El Puente Agro seleccionado en la lista, tal como está guardado en el movil
        private Obj_PA_PuenteAgro PuenteAgroSel()
        {
            // With nothing selected, the cast yields null and reading i_Pk_PuenteAgro throws.
            // Storing the key here is what lets ObtenerLista reselect the row after a reload.
            App.I_PK_PuenteAgroSel = ((Obj_PA_PuenteAgro)Dxgv_PuenteAgro.SelectedItem).i_Pk_PuenteAgro;
            var objCls = new Cls_PA_PuenteAgro(App.BD.DatabasePath);
            return objCls.ObtenerPA_PuenteAgro(App.I_PK_PuenteAgroSel);
        }

        private Obj_PA_Fincas FincaSel()
        {
            var objCls = new Cls_PA_Fincas(App.BD.DatabasePath);
            // Only the first farm of the record is used; an empty result makes the indexer throw.
            // Calling PuenteAgroSel also refreshes the stored selection.
            return objCls.ObtenerFincasPA(PuenteAgroSel().i_Pk_PuenteAgro)[0];
        }

        /// <summary>
        /// Taking a factory instead of a page makes the page's constructor and its PuenteAgroSel or
        /// FincaSel lookups run inside the try. For example, Modificar with no row selected throws
        /// in PuenteAgroSel and shows "Debe seleccionar el Puente Agro"; any other error shows its
        /// own message.
        /// </summary>
        private async void Abrir(Func<Page> pagina)
        {
            try
            {
                await Navigation.PushAsync(pagina());
            }
            catch (Exception ex)
            {
                await DisplayAlert("Puente Agro", Dxgv_PuenteAgro.SelectedItem == null ? "Debe seleccionar el Puente Agro" : ex.Message, "Aceptar");
            }
        }

        /// <summary>
        /// A new record needs no selection, so this is the only button that works with an empty
        /// grid.
        /// </summary>
        private void Dxbtn_Nuevo_Clicked(object sender, EventArgs e) => Abrir(() => new PAInicial());

        private void Dxbtn_Modificar_Clicked(object sender, EventArgs e) => Abrir(() => new PAInicial(PuenteAgroSel()));

        /// <summary>
        /// The initializer calls FincaSel first, which already calls PuenteAgroSel, so the record
        /// is read from the database twice.
        /// </summary>
        private void Dxbtn_Finca_Clicked(object sender, EventArgs e) => Abrir(() => new PAfinca { obj_F = FincaSel(), obj_PA = PuenteAgroSel() });

        private void Dxbtn_Hogar_Clicked(object sender, EventArgs e) => Abrir(() => new PAHogarRegistro { obj_PA = PuenteAgroSel() });

        private void Dxbtn_Actividades_Clicked(object sender, EventArgs e) => Abrir(() => new PAActividades { obj_F = FincaSel() });

        private void Dxbtn_ServicioApoyo_Clicked(object sender, EventArgs e) => Abrir(() => new PAServicioApoyo { obj_PA = PuenteAgroSel() });

        private async void Dxbtn_Enviar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Connectivity is checked before the selection, so with no connection this alert
                // comes first even when no row is selected.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await DisplayAlert("Conexión", "No tienes conexión al sitio del MAG, Verificar Conectividad a Internet", "Aceptar");
                    return;
                }
                // With no row selected this throws, and the catch below shows the generic send
                // error, not the selection message.
                var objPA = PuenteAgroSel();
                if (objPA.vc_Estado == "Enviado")
                {
                    await DisplayAlert("Enviar Puente Agro", "EL registro seleccionado ya fue enviado anteriormente", "OK");
                    return;
                }
                if (await DisplayAlert("Enviar Datos SisQUARITEC", "¿Desea Enviar los Datos del Puente Agro # " + objPA.i_Pk_PuenteAgro.ToString() + " Al Sistema Información de la QUARITEC?", "Aceptar", "Cancelar"))
                {
                    PopupLogin pLogin = new PopupLogin();
                    await PopupNavigation.Instance.PushAsync(pLogin);
                    // Any other close result of the popup ends the send without a message.
                    if (await pLogin.PopupClosedTask == "Autenticar")
                    {
                        // Only the user name is trimmed, and the trimmed value is written back
                        // into the popup; the password is passed as typed.
                        pLogin.strUsuario = pLogin.strUsuario.Trim();
                        if (!await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword))
                        {
                            await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "Aceptar");
                            return;
                        }
                        AI_Indicador.IsRunning = true;
                        await EnviarDatos(objPA);
                        AI_Indicador.IsRunning = false;
                        // The reload shows the new Enviado state and reselects the same record
                        // through App.I_PK_PuenteAgroSel.
                        ObtenerLista();
                    }
                }
            }
            catch (Exception)
            {
                // Turning the indicator off here keeps it from spinning after a failure inside
                // EnviarDatos.
                AI_Indicador.IsRunning = false;
                await DisplayAlert("Error Envio de Datos", "Error al Enviar los Datos al Sistema", "Aceptar");
            }
        }

        private async Task EnviarDatos(Obj_PA_PuenteAgro objPA)
        {
            // The farm is read before anything is sent, so a record without a farm fails before
            // the server receives any data.
            var objF = new Cls_PA_Fincas(App.BD.DatabasePath).ObtenerFincasPA(objPA.i_Pk_PuenteAgro)[0];
            // The server answers with a string key: a non-numeric answer makes int.Parse throw and
            // reach the caller's generic alert, and "0" stops the send here with the record still
            // unsent.
            int iPK = int.Parse(await App.TodoManager.PA_PuenteAgroIns(objPA.dt_FechaRegistro, objPA.vc_UsuarioRegistra, objPA.i_Fk_Agencia, objPA.i_Fk_Funcionario, objPA.vc_Dependencia));
            if (iPK == 0)
            {
                await DisplayAlert("Error al Enviar", "No se Enviaron los Datos del Puente Agro Seleccionado", "Aceptar");
                return;
            }
            // From here on, each call carries iPK, the server's key, not the phone's
            // i_Pk_PuenteAgro. Their results are not checked; only an exception stops the send.
            await App.TodoManager.PA_PuenteAgroHogar(iPK, objPA.vc_JefeHogar, objPA.vc_Apellido1, objPA.vc_Apellido2, objPA.vc_Identificacion, objPA.vc_TipoIdentificacion,
                objPA.dt_FechaNacimiento, objPA.vc_Telefono, objPA.vc_Email, objPA.b_Residen, objPA.i_Fk_Distrito, objPA.vc_Direccion, objPA.i_Fk_Etnia, objPA.i_Fk_NivelAprobado, objPA.i_Fk_IngresoBruto);

            // en SisQUARITEC los datos de la finca llevan el número del Puente Agro
            await App.TodoManager.PA_Fincas(iPK, objF.i_Fk_Tenencua, objF.f_Extesion, objF.f_Cultivos, objF.f_Pastos, objF.f_Bosques, objF.f_Otras, objF.b_ProduceTerreno,
                objF.b_Asalariado, objF.b_CuentaPropia, objF.b_LimitacionFisica, objF.b_FaltaRecusos, objF.b_Otro, objF.vc_OtroCual, objF.b_IniciarProyecto, objF.vc_Proyecto,
                objF.b_ActividadFortalecer, objF.vc_ActividadFortalecer, objF.b_ActividadAdicional, objF.vc_ActividadAdicional, objF.i_Fk_RubroPrincipal, objF.i_Fk_RPF_Finca,
                objF.d_Latitud, objF.d_Longitud, objF.i_Altitud, objF.i_Distrito, objF.vc_Direccion, objF.i_Fk_YearProducir, objF.i_Fk_MensualGastos, objF.i_Pk_MensualVentas,
                objF.b_Contratan, objF.i_HombreP, objF.i_MujerP, objF.i_HombreT, objF.i_MujerT);

            // Household members are read by the local record key and posted one at a time, each
            // call awaited before the next.
            foreach (var h in new Cls_Hogar(App.BD.DatabasePath).Pa_HogarSel(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_HogarIns(iPK, h.vc_Miembro, h.vc_Apellido1, h.vc_Apellido2, h.i_Fk_Parentesco, h.vc_Sexo, h.i_Edad, h.i_Year,
                    h.i_Fk_Condicion, h.b_TrabajaFinca, h.i_HoraSemanal, h.vc_TrabajoRealiza, h.vc_Identificacion, h.i_Fk_EstadoCivil);

            // The production lists are keyed by the farm's i_PK_DatosFinca, unlike the household
            // and service lists, which use the record key.
            var clsA = new Cls_PA_Actividades(App.BD.DatabasePath);
            foreach (var c in clsA.ObtenerCultivoVWPA(objF.i_PK_DatosFinca))
                await App.TodoManager.PA_AP_CultivosIns(iPK, c.i_Fk_Rubro, c.f_Area, c.f_ProCantidad, c.i_Fk_UnidadMedida, c.i_Fk_Periodo, c.i_Fk_Destino, c.i_Fk_Canal);
            foreach (var p in clsA.ObtenerPecuarioVWPA(objF.i_PK_DatosFinca))
                await App.TodoManager.PA_AP_PecuariasIns(iPK, p.i_Macho, p.i_Hembra, p.i_Fk_UnidadPecuaria, p.i_FK_Proposito, p.i_Fk_Destino, p.i_Fk_Canal);
            foreach (var a in clsA.ObtenerAcuicolaVWPA(objF.i_PK_DatosFinca))
                await App.TodoManager.PA_AP_AcuicolasIns(iPK, a.i_Fk_Especie, a.f_Cantidad, a.i_Fk_UnidadMedida, a.i_Fk_Periodo, a.i_Fk_Destino, a.i_Fk_Canal);
            // The cast drops any fractional part of f_Cantidad, so 2.7 is sent as 2.
            foreach (var a in clsA.ObtenerApicolaVWPA(objF.i_PK_DatosFinca))
                await App.TodoManager.PA_AP_ApicolasIns(iPK, a.i_Fk_ProductoApicola, (int)a.f_Cantidad, a.i_Fk_UnidadMedida, a.i_Fk_Periodo, a.i_Fk_Destino, a.i_Fk_Canal);
            foreach (var a in clsA.ObtenerAgroIndustrialVWPA(objF.i_PK_DatosFinca))
                await App.TodoManager.PA_AP_AgroIdustrialIns(iPK, a.vc_Producto, a.f_Cantidad, a.i_Fk_UnidadMedida, a.i_Fk_Periodo, a.i_Fk_Destino, a.i_Fk_Canal);

            // The support-service tables are read by the local record key and sent in this order,
            // one awaited call per row.
            var clsS = new Cls_ServiciosApoyo(App.BD.DatabasePath);
            foreach (var s in clsS.ObtenerTipoOrganizacion(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_TipoOrganizacionIns(iPK, s.i_Fk_TipoOrganizacion, s.vc_Otro);
            foreach (var s in clsS.ObtenerRegActProd(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_RegActProductivaIns(iPK, s.i_Fk_TipoProduccion);
            foreach (var s in clsS.ObtenerSituaciones(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_SituacionesIns(iPK, s.i_Fk_Situacion);
            foreach (var s in clsS.ObtenerInstituciones(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_InstitucionesIns(iPK, s.i_Fk_Institucion, s.vc_Otro);
            foreach (var s in clsS.ObtenerInstitucionServicio(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_InstitucionServicioIns(iPK, s.i_Fk_InstitucionServicio, s.vc_Otro);
            foreach (var s in clsS.ObtenerInstitucionesTR(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_RecursoNoReembolsableTIns(iPK, s.i_Fk_Institucion);
            foreach (var s in clsS.ObtenerInstitucionesRR(objPA.i_Pk_PuenteAgro))
                await App.TodoManager.PA_SA_RecursoNoReembolsableRIns(iPK, s.i_Fk_Institucion);
            // The record's remaining fields go in this last call to the server.
            await App.TodoManager.PA_AP_PuenteAgroSer(iPK, objPA.vc_PrincipalLimitante, objPA.i_Fk_FuenteFinancia, objPA.vc_OtraFuenteFinancia, objPA.b_BancaDesarrollo, objPA.vc_Comentarios);

            // The local state changes only after every call above returned without throwing; an
            // exception partway leaves the record unmarked, so the Enviado check in
            // Dxbtn_Enviar_Clicked lets it be sent again.
            new Cls_PA_PuenteAgro(App.BD.DatabasePath).PA_AP_ActualizarEstado(objPA.i_Pk_PuenteAgro, "Enviado");
            await DisplayAlert("Envio de Datos", "Datos Enviados Correctamente ID Puente Agro QUARITEC = " + iPK.ToString(), "Aceptar");
        }
    }
}
