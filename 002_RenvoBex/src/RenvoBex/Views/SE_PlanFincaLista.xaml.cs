/*
 * A Xamarin.Forms page that lists the farm plans stored in the local database in a DevExpress
 * grid, and acts on the selected row. It can open a new plan form, clear a plan's local data, open
 * the plan's activity list, or send the plan to a remote system. Sending first checks
 * connectivity, asks for confirmation and shows a login popup, then calls EnviarDatos. EnviarDatos
 * uploads each visit sheet not yet transmitted and marks the plan as sent only when none of them
 * failed. AI_Indicador is the shared busy flag: the transmit path turns it on, and it is turned
 * off when the flow stops or EnviarDatos ends.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using DevExpress.XamarinForms.DataGrid;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Plugin.Connectivity;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SE_PlanFincaLista : ContentPage
    {
        public SE_PlanFincaLista()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The grid reloads each time the page appears, so returning from the new-plan form or the
        /// activity list shows the current local rows.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ObtenerLista();
        }

        private async void Dxbtn_CargarPlan_Clicked(object sender, EventArgs e)
        {
            try
            {
                var objForm = new SE_PlanFinca();
                await Navigation.PushAsync(objForm);
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Builds the plan data class on the app's database path and binds its rows to the grid;
        /// any exception is swallowed, leaving the previous ItemsSource in place.
        /// </summary>
        private void ObtenerLista()
        {
            try
            {
                var objCls = new Cls_SE_PlanFincas(App.BD.DatabasePath);
                Dxgv_PlanFincas.ItemsSource = objCls.SE_PlanFincasSel();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Clears the selected plan's local data after a yes/no prompt; with no row selected
        /// nothing happens.
        /// </summary>
        private async void Dxbtn_Limpiar_Clicked(object sender, EventArgs e)
        {
            try
            {
                var objCls = new Cls_SE_PlanFincas(App.BD.DatabasePath);
                var objPlan = new Obj_SE_PlanFincas();
                objPlan = (Obj_SE_PlanFincas)Dxgv_PlanFincas.SelectedItem;

                if (objPlan != null)
                {
                    if (await DisplayAlert("Planes de Finca", "¿Desea Limpiar del Móvil los datos del Plan de Finca # " + objPlan.i_Pk_Diagnostico.ToString() + " Seleccionado?", "SI", "NO"))
                    {
                        // The grid is reloaded and success is reported only when the clear call
                        // returns a count above zero; a result of zero shows no message.
                        if (objCls.SE_PlanFincasLimpiar(objPlan.i_Pk_Diagnostico) > 0)
                        {
                            ObtenerLista();
                            await DisplayAlert("Limpiar Datos", "Información Local Limpiada Correctamente", "Aceptar");
                        }
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Loads the selected plan's activities before navigation, so SE_ListaActividades opens
        /// already filled and holds the plan it belongs to.
        /// </summary>
        private void Dxbtn_Actividades_Clicked(object sender, EventArgs e)
        {
            try
            {
                var objP = new Obj_SE_PlanFincas();
                objP = (Obj_SE_PlanFincas)Dxgv_PlanFincas.SelectedItem;

                if (objP != null)
                {
                    var objCls = new Cls_SE_PlanActividades(App.BD.DatabasePath);

                    var objForm = new SE_ListaActividades();
                    objForm.Obj_SE_Plan = objP;
                    objForm.CargarActividades(objCls.SE_PlanActividadesSel(objP.i_Pk_Diagnostico));
                    Navigation.PushAsync(objForm);
                }
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Drives a transmission: connectivity check, row check, confirmation, login popup, server
        /// login, then EnviarDatos; each early exit stops the indicator itself.
        /// </summary>
        private async void Dxbtn_Transmitir_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Started first so the busy state covers the connectivity check, the dialogs and
                // the login.
                this.AI_Indicador.IsRunning = true;

                if (!ValidarInternetConex())
                {
                    this.AI_Indicador.IsRunning = false;
                    await DisplayAlert("Conexión", "No tienes conexión al sitio del Servidor Contoso", "Aceptar");
                    return;
                }

                var objPlan = new Obj_SE_PlanFincas();
                objPlan = (Obj_SE_PlanFincas)Dxgv_PlanFincas.SelectedItem;

                if (objPlan == null)
                {
                    this.AI_Indicador.IsRunning = false;
                    return;
                }

                if (await DisplayAlert("Enviar Datos SisQUARITEC", "¿Desea Enviar los Datos del Plan de Finca # " + objPlan.i_Pk_Diagnostico.ToString() + " Al Sistema Información de la QUARITEC?", "Aceptar", "Cancelar"))
                {
                    // The popup's PopupClosedTask completes with a string once it closes, and the
                    // code awaits that result before going on.
                    MRV.PopupLogin pLogin = new MRV.PopupLogin();
                    await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PushAsync(pLogin);

                    var result = await pLogin.PopupClosedTask;

                    // Only the "Autenticar" result goes on to login; any other result, such as
                    // closing the popup, just stops the indicator. The user name is trimmed, but
                    // the password is not.
                    if (result == "Autenticar")
                    {
                        pLogin.strUsuario = pLogin.strUsuario.Trim();

                        if (!await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword))
                        {
                            this.AI_Indicador.IsRunning = false;
                            await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "Aceptar");
                            return;
                        }

                        // EnviarDatos is not awaited, so this handler returns at once while
                        // sending goes on, and the indicator stays running until EnviarDatos turns
                        // it off.
                        EnviarDatos(objPlan.i_Pk_Diagnostico);
                    }
                    else
                    {
                        this.AI_Indicador.IsRunning = false;
                    }
                }
                else
                {
                    this.AI_Indicador.IsRunning = false;
                }
            }
            catch
            {
                this.AI_Indicador.IsRunning = false;
            }
        }

        /// <summary>
        /// Reports only whether the device has a network connection, not whether the server
        /// answers; an exception from the plugin counts as offline.
        /// </summary>
        private bool ValidarInternetConex()
        {
            try
            {
                return CrossConnectivity.Current.IsConnected;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Walks every activity of the plan and every visit sheet of each activity, uploading the
        /// sheets still untransmitted. Example: 2 activities with 3 sheets, one already sent, gives
        /// 2 uploads; if one returns 0, iFallidas is 1 and the plan stays unsent.
        /// </summary>
        private async void EnviarDatos(int iPK_Plan)
        {
            try
            {
                var objP = new Cls_SE_PlanActividades(App.BD.DatabasePath);
                var objHV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                var objListaA = objP.SE_PlanActividadesSel(iPK_Plan);

                int i = 0, j = 0, iFallidas = 0;

                //carga de tecnicas
                for (i = 0; i < objListaA.Count; i++)
                {
                    var objListaT = objHV.SE_HojaVisitaSel(objListaA[i].i_Pk_ListaActividad);

                    for (j = 0; j < objListaT.Count; j++)
                    {
                        // Sheets already marked transmitted are skipped, so a retry only resends
                        // the ones that failed before.
                        if (!objListaT[j].b_Transmitida)
                        {
                            var objQUARITEC = new CapaDatosQUARITEC.Cls_SE_HojasVisitas();

                            // Null signature and text fields are replaced with an empty byte array
                            // or a single space, so the remote insert gets non-null values.
                            if(objListaT[j].img_Firma == null)
                            {
                                objListaT[j].img_Firma = new byte[0];
                            }

                            if (objListaT[j].vc_Observaciones == null)
                            {
                                objListaT[j].vc_Observaciones = " ";
                            }

                            if (objListaT[j].vc_Recomendaciones == null)
                            {
                                objListaT[j].vc_Recomendaciones = " ";
                            }

                            var iPK = objQUARITEC.SE_ListadoTecnicasInsFirma(objListaT[j]);

                            // A positive key counts as success, and that sheet is stored locally
                            // as transmitted with its remote key at once, even if other sheets
                            // later fail.
                            if(iPK > 0)
                            {
                                objListaT[j].iPk_HojaVisitaQuaritec = iPK;
                                objListaT[j].b_Transmitida = true;
                                objHV.SE_HojaVisitaUpdEnviarTecnica(objListaT[j]);
                            }
                            else
                            {
                                iFallidas++;
                            }

                        }
                    }
                }

                //sin llave de alguna tecnica, el plan no queda como enviado
                if (iFallidas > 0)
                {
                    await DisplayAlert("Error Envio de Datos", "Error al Enviar los Datos al Sistema", "Aceptar");
                    this.AI_Indicador.IsRunning = false;
                    return;
                }

                //carga del plan y actividades
                var objPlan = new Cls_SE_PlanFincas(App.BD.DatabasePath);
                             
                // Reached only with zero failures; marks the plan as sent, using the device's
                // local time.
                objPlan.SE_PlanFincasEnviar(DateTime.Now, iPK_Plan);

                await DisplayAlert("Envio de Datos", "Datos Asociados al Plan # " + iPK_Plan + " Enviados Correctamente", "Aceptar");
                this.AI_Indicador.IsRunning = false;
                ObtenerLista();
            }
            catch (Exception)
            {
                // An exception anywhere in the loop lands here; sheets uploaded before it stay
                // marked transmitted, while the plan is not marked as sent.
                await DisplayAlert("Error Envio de Datos", "Error al Enviar los Datos al Sistema", "Aceptar");
                this.AI_Indicador.IsRunning = false;
            }
        }
    }
}
