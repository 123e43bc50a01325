using RenvoBex.CapaDatos;
using RenvoBex.CapaDatosQUARITEC;
using RenvoBex.CapaEntidad;
using RenvoBex.MRV;
using DevExpress.XamarinForms.DataGrid;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.TuModelo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TM_ListadoDiagnostico : ContentPage
    {
        /// <summary>
        /// Producer and farm record supplied by the caller before navigation. Its iPk_Fincas
        /// filters the grid, and it is passed on to the question page.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public TM_ListadoDiagnostico()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Both loads run on every appearance, so coming back from the question page shows the rows
        /// as they are now.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            CargarProductor();
            CargarDiagnostico();
        }

        /// <summary>
        /// If _objRPF is null, the exception is swallowed and the labels keep their previous text.
        /// </summary>
        private void CargarProductor()
        {
            try
            {
                lb_Nombre.Text = "Productor: " + _objRPF.vc_NombreProductor;
                lb_Finca.Text = " Ubicacion Finca: " + _objRPF.vc_DescripcionProvincia + ", " + _objRPF.vc_DescripcionCanton + " " + _objRPF.vc_DescripcionDistrito + ",  " + _objRPF.vc_Caserio + ", " + _objRPF.vc_DirFinca;
            }
            catch (Exception)
            {

            }
        }

        private void CargarDiagnostico()
        {
            try
            {
                // A new data-access object is opened on the local database path for each load. The
                // grid source is replaced rather than updated.
                Cls_PS_TM_Diagnostico objBDD = new Cls_PS_TM_Diagnostico(App.BD.DatabasePath);
                List<Obj_PS_TM_Diagnostico> objLstDiagnostico = objBDD.PS_TM_DiagnosticoSelFinca(_objRPF.iPk_Fincas);

                Dxgv_Diagnostico.ItemsSource = objLstDiagnostico;
            }
            catch (Exception)
            {

            }
        }

        private void Dxbtn_Diagnostico_Clicked(object sender, EventArgs e)
        {
            // Only the farm is passed, with no key or action, so the question page starts a new
            // diagnostic.
            TM_DiagnosticoPreguntas NavPage = new TM_DiagnosticoPreguntas();
            NavPage._objRPF = _objRPF;
            Navigation.PushAsync(NavPage);
        }

        private void Dxbtn_DiagnosticoModificar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // With no row selected, SelectedItem is null, so reading the key throws. The empty
                // catch then makes the button do nothing.
                Obj_PS_TM_Diagnostico obj = (Obj_PS_TM_Diagnostico)Dxgv_Diagnostico.SelectedItem;
                TM_DiagnosticoPreguntas NavPage = new TM_DiagnosticoPreguntas();
                NavPage._objRPF = _objRPF;
                NavPage._iPkDatoInicial = obj.i_Pk_PS_Diagnostico;
                NavPage._obj_TM = obj;
                // The action string, together with the local key and the row object, tells the
                // question page to edit this record.
                NavPage._strAccion = "Modificar";
                Navigation.PushAsync(NavPage);
            }
            catch (Exception)
            {

            }
        }

        async private void Dxbtn_DiagnosticoEliminar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_PS_TM_Diagnostico obj = (Obj_PS_TM_Diagnostico)Dxgv_Diagnostico.SelectedItem;


                bool answer = await DisplayAlert("Eliminar TuMoDeLo", "Desea Eliminar el Diagnostico Seleccionado #" + obj.i_Pk_PS_Diagnostico.ToString(), "Aceptar", "Cancelar");

                if (answer == true)
                {
                    Cls_PS_TM_Diagnostico objBDD = new Cls_PS_TM_Diagnostico(App.BD.DatabasePath);
                    bool bRes = objBDD.PS_TM_DiagnosticoDel(obj.i_Pk_PS_Diagnostico);

                    // The grid is reloaded only when the delete reports success. A failed delete
                    // shows no message.
                    if (bRes == true)
                    {
                        CargarDiagnostico();

                        await DisplayAlert("Eliminar TuMoDeLo", "Registro Eliminado Correctamente", "OK");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Any exception from the connectivity plugin is treated as being offline.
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

        async private void Dxbtn_DiagnostivoEnviar_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (!ValidarInternetConex())
                {
                    await DisplayAlert("Conexión", "No tienes conexión al sitio del Ministerio, Verificar Conectividad a Internet", "Aceptar");
                    return;
                }

                // This runs after the connectivity check, so an empty selection throws here and
                // reaches the outer catch, which shows the exception message.
                Obj_PS_TM_Diagnostico obj = (Obj_PS_TM_Diagnostico)Dxgv_Diagnostico.SelectedItem;

                bool answer = await DisplayAlert("Enviar Datos SisQUARITEC", "¿Desea Enviar los Datos del Diagnostico Tu-MoDeLo # " + obj.i_Pk_PS_Diagnostico.ToString() + " Al Sistema Información de la QUARITEC?", "Aceptar", "Cancelar");

                if (answer == true)
                {
                    PopupLogin pLogin = new PopupLogin();
                    await PopupNavigation.Instance.PushAsync(pLogin, true);

                    // Waits until the popup closes. Only the result "Autenticar" continues, and
                    // any other result ends the handler without a message.
                    string strres = await pLogin.PopupClosedTask;

                    if (strres == "Autenticar")
                    {
                        // The trimmed name is stored back, so the same value is used for the login
                        // and saved as vc_Usuario.
                        pLogin.strUsuario = pLogin.strUsuario.Trim();
                        bool bResAuth = await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword);

                        if (bResAuth == false)
                        {
                            await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "OK");
                            return;
                        }

                        // A positive local key with a remote key of 0 means the row was never
                        // sent. After a send the remote key is non-zero, so a second attempt gets
                        // the "already sent" alert.
                        if (obj.i_Pk_PS_Diagnostico > 0)
                        {
                            if (obj.i_Pk_PS_DiagnosticoQUARITEC == 0)
                            {
                                obj.vc_Usuario = pLogin.strUsuario;
                                EnviarPSTMSisQUARITEC(obj);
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

        /// <summary>
        /// The header insert returns the remote key, and a value above 0 counts as success. The
        /// answers are then read locally by the local key and each one is inserted under the remote
        /// key. Last, the local row is marked as sent. The return values of the answer inserts are
        /// not checked.
        /// </summary>
        private void EnviarPSTMSisQUARITEC(Obj_PS_TM_Diagnostico objTM)
        {
            try
            {

                Cls_PS_TM_DiagnosticoQUARITEC objBDD = new Cls_PS_TM_DiagnosticoQUARITEC();

                // For example, a return of 57 becomes the remote key. All answers are then
                // inserted with 57, and the local row is updated to 57.
                objTM.i_Pk_PS_DiagnosticoQUARITEC = objBDD.PS_TM_DatosInicialIns(objTM);

                if (objTM.i_Pk_PS_DiagnosticoQUARITEC > 0)
                {
                    Cls_ROG_HGE objBDDNc = new Cls_ROG_HGE(App.BD.DatabasePath);
                    List<Obj_ROG_HGE_Respuestas> objRes = objBDDNc.PS_TM_RespuestasSelNC(objTM.i_Pk_PS_Diagnostico);

                    for (int i = 0; i < objRes.Count; i++)
                    {
                        objBDD.PS_TM_RespuestasIns(objRes[i], objTM.i_Pk_PS_DiagnosticoQUARITEC);
                    }

                    Cls_PS_TM_Diagnostico objBDDEnviado = new Cls_PS_TM_Diagnostico(App.BD.DatabasePath);
                    objBDDEnviado.PS_TM_DiagnosticoUpdEnviado(objTM.i_Pk_PS_Diagnostico, objTM.i_Pk_PS_DiagnosticoQUARITEC);

                    CargarDiagnostico();
                    // The confirmation shows the local diagnostic key, not the remote one.
                    DisplayAlert("Enviar Datos Diagnostico Tu-MoDeLo", "Datos Enviados Correctamente ID Diagnostico Tu-MoDeLo = " + objTM.i_Pk_PS_Diagnostico.ToString(), "Aceptar");

                }
                else
                {
                    DisplayAlert("Error al Enviar", "No se Enviaron los Datos del Diagnostico Tu-MoDeLo Seleccionado", "Aceptar");
                }


            }
            catch (Exception)
            {
                // Exceptions in this method are handled here and never reach the send button's
                // catch.
                DisplayAlert("Error", "Error al Enviar los Datos", "OK");
            }
        }
    }
}
