/*
 * Shows a farm's producer and that farm's diagnostic profiles, scores each profile from its local
 * result rows, and lets the user create, modify, delete or send a profile. The caller must set
 * _objRPF before the page appears, because the load methods read it and every pushed page receives
 * it. Sending checks connectivity, confirms with the user and collects credentials through a
 * popup. It then logs in, uploads the profile and its answers to the remote system, and stores the
 * returned remote key on the local record. Several handlers swallow exceptions, so a missing
 * selection or record just leaves the screen as it was.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaDatosQUARITEC;
using RenvoBex.CapaEntidad;
using RenvoBex.MRV;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_Opciones : ContentPage
    {
        /// <summary>
        /// Farm and producer record for the page, assigned from outside and passed on to every page
        /// this one opens.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_Opciones()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Runs each time the page becomes visible, so returning from a pushed page reloads the
        /// labels and the grid and shows profiles added or changed there.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarProductor();
            CargarPerfil();
        }

        void CargarProductor()
        {
            try
            {
                // If _objRPF is null, the exception is caught and both labels keep their previous
                // text.
                lb_Nombre.Text = "Productor: " + _objRPF.vc_NombreProductor;
                lb_Finca.Text = " Ubicacion Finca: " + _objRPF.vc_DescripcionProvincia + ", " + _objRPF.vc_DescripcionCanton + " " + _objRPF.vc_DescripcionDistrito + ",  " + _objRPF.vc_Caserio + ", " + _objRPF.vc_DirFinca;
            }
            catch (Exception ex)
            {

            }
        }
        void CargarPerfil()
        {
            try
            {
                Cls_NC_Diagnostico objCDia = new Cls_NC_Diagnostico(App.BD.DatabasePath);
                // Loads only the profiles stored for this farm's key.
                List<Obj_NC_Diagnostico> Lista = objCDia.NC_DiagnosticoSelFinca(_objRPF.iPk_Fincas);

                for (int i = 0; i < Lista.Count; i++)
                {
                    Cls_ROG_HGE objHGE = new Cls_ROG_HGE(App.BD.DatabasePath);
                    List<Obj_vw_NC_DiagnosticoResultado> ListaResu = objHGE.NC_DiagnosticoResultado(Lista[i].i_Pk_NC_Diagnostico);
                    // A profile's score is the sum of its result notes, rounded to two decimals;
                    // notes 3, 4 and 2 give dNota 9.
                    decimal dSum = 0; 
                    for (int j = 0; j < ListaResu.Count; j++)
                    {
                        dSum = dSum + ListaResu[j].iNota;
                    }
                    Lista[i].dNota = Math.Round(dSum,2);
                }

                // The source is assigned only after every score is filled in; if any step above
                // throws, the grid keeps its previous list.
                Dxgv_Diagnostico.ItemsSource = Lista;
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the question page for a new profile, without the key or action that the modify
        /// handler sets.
        /// </summary>
        void Dxbtn_Diagnostico_Clicked(System.Object sender, System.EventArgs e)
        {
            NC_DiagnosticoPreguntas NavPage = new NC_DiagnosticoPreguntas();
            NavPage._objRPF = _objRPF;
            Navigation.PushAsync(NavPage);
        }
        private void Dxbtn_MRV_Clicked(object sender, EventArgs e)
        {
            CaldaNex.NC_ListaCaldaNex NavPage = new CaldaNex.NC_ListaCaldaNex();
            NavPage._objRPF = _objRPF;
            Navigation.PushAsync(NavPage);
        }

        private void Dxbtn_DiagnosticoModificar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected the cast gives null, the next member access throws, and
                // the catch skips navigation.
                Obj_NC_Diagnostico obj_NC = (Obj_NC_Diagnostico)Dxgv_Diagnostico.SelectedItem;

                NC_DiagnosticoPreguntas NavPage = new NC_DiagnosticoPreguntas();
                NavPage._objRPF = _objRPF;
                NavPage._iPkDatoInicial = obj_NC.i_Pk_NC_Diagnostico;
                NavPage._obj_NC = obj_NC;
                // Passes the selected profile's key and object, and the action text "Modificar",
                // so the question page can work on the existing profile.
                NavPage._strAccion = "Modificar";
                Navigation.PushAsync(NavPage);
            }
            catch (Exception ex)
            {

            }
        }

        private async void Dxbtn_DiagnosticoEliminar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_NC_Diagnostico obj_NC = (Obj_NC_Diagnostico)Dxgv_Diagnostico.SelectedItem;
                // The dialog returns true only when the user picks "Aceptar"; a null selection
                // throws here and is swallowed.
                if (await DisplayAlert("Eliminar Perfil", "Desea Eliminar el Perfil Seleccionado #" + obj_NC.i_Pk_NC_Diagnostico, "Aceptar", "Cancelar"))
                {
                    Cls_NC_Diagnostico objSIDA = new Cls_NC_Diagnostico(App.BD.DatabasePath);
                    // The grid is reloaded and the message shown only when the delete reports
                    // success; a false result shows nothing.
                    if(objSIDA.NC_DiagnosticoDel(obj_NC.i_Pk_NC_Diagnostico))
                    {
                        CargarPerfil();
                        await DisplayAlert("Eliminar Registro", "Registro Eliminado Correctamente", "OK");
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Treats any error from the connectivity plugin as no connection.
        /// </summary>
        bool ValidarInternetConex()
        {
            try
            {
                return CrossConnectivity.Current.IsConnected;
            }
            catch (Exception ex)
            {
                return false; 
            }
        }

        async void Dxbtn_DiagnostivoEnviar_Clicked(object sender, EventArgs e)
        {
            try
            {
                if(!ValidarInternetConex())
                {
                    await DisplayAlert("Conexión", "No tienes conexión al sitio del MAG, Verificar Conectividad a Internet", "Aceptar");
                    return;
                }
                // A null selection throws on the next line, and the outer catch shows the
                // exception message.
                Obj_NC_Diagnostico obj_NC = (Obj_NC_Diagnostico)Dxgv_Diagnostico.SelectedItem;
                if (await DisplayAlert("Enviar Datos SisQUARITEC", "¿Desea Enviar los Datos del Pefil Productor Cafe # " + obj_NC.i_Pk_NC_Diagnostico + " Al Sistema Información de la QUARITEC?", "Aceptar", "Cancelar"))
                {
                    PopupLogin pLogin = new PopupLogin();
                    await PopupNavigation.Instance.PushAsync(pLogin);
                    // Waits until the popup closes; any result other than "Autenticar" ends the
                    // handler without a message.
                    var result = await pLogin.PopupClosedTask;
                    if (result == "Autenticar")
                    {
                        // The trimmed user name is written back so that the same value is used for
                        // login and later recorded on the profile.
                        pLogin.strUsuario = pLogin.strUsuario.Trim();
                        var account = await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword);
                        if (account == false)
                        {
                            await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "OK");
                            return;
                        }
                        // Uploads only a saved local profile whose remote key is still zero; a
                        // nonzero remote key means it was already sent.
                        if (obj_NC.i_Pk_NC_Diagnostico > 0)
                        {
                            if (obj_NC.i_Pk_NC_DiagnosticoQUARITEC == 0)
                            {
                                obj_NC.vc_Usuario = pLogin.strUsuario;
                                EnviarNCSisQUARITEC(obj_NC);
                            }
                            else
                            {
                                await DisplayAlert("Error Enviar MRV a SisQUARITEC", "EL registro seleccionado ya fue enviado anteriormente", "OK");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", "Error al Enviar " + ex.Message, "OK");
            }
        }

        void EnviarNCSisQUARITEC(Obj_NC_Diagnostico obj_NC)
        {
            try
            {
                Cls_NC_DiagnosticoQUARITEC objSIDA_QUARITEC = new Cls_NC_DiagnosticoQUARITEC();
                // The remote insert returns the new remote key, which is kept on the object so the
                // answers can be linked to it.
                obj_NC.i_Pk_NC_DiagnosticoQUARITEC = objSIDA_QUARITEC.NC_DatosInicialIns(obj_NC);

                if (obj_NC.i_Pk_NC_DiagnosticoQUARITEC > 0)
                {
                    Cls_ROG_HGE objHGE = new Cls_ROG_HGE(App.BD.DatabasePath);
                    List<Obj_ROG_HGE_Respuestas> ListaResp = objHGE.NC_RespuestasSelNC(obj_NC.i_Pk_NC_Diagnostico);
                    // Each stored answer of this profile is inserted remotely under the remote
                    // key.
                    for (int j = 0; j < ListaResp.Count; j++)
                    {
                        objSIDA_QUARITEC.NC_RespuestasIns(ListaResp[j], obj_NC.i_Pk_NC_DiagnosticoQUARITEC);
                    }

                    Cls_NC_Diagnostico objNC = new Cls_NC_Diagnostico(App.BD.DatabasePath);
                    // Recording the remote key locally makes later send attempts for this profile
                    // take the "already sent" branch.
                    objNC.NC_DiagnosticoUpdEnviado(obj_NC.i_Pk_NC_Diagnostico, obj_NC.i_Pk_NC_DiagnosticoQUARITEC);

                    CargarPerfil();
                    DisplayAlert("Enviar Datos Perfil Productor CaldaNex", "Datos Enviados Correctamente ID Evaluación Perfil = " + obj_NC.i_Pk_NC_Diagnostico, "Aceptar");
                }
                else
                {
                    // A remote key of zero or less means the profile header was not accepted, so
                    // no answers are sent and nothing is marked locally.
                    DisplayAlert("Error al Enviar", "No se Enviaron los Datos de la Evaluación Perfil Seleccionado", "Aceptar");
                }

            }
            catch (Exception ex)
            {
                DisplayAlert("Error", "Error al Enviar los Datos " + ex.Message, "OK");
            }
        }
    }
}
