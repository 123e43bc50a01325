/*
 * Shows the visit sheets stored on the device for one farm and acts on them: create, modify,
 * delete, clear all, sign, view a signature, share as text over WhatsApp, and send untransmitted
 * sheets to the remote QUARITEC system. The caller must set Obj_RPF before the page appears,
 * because OnAppearing loads the grid through Obj_RPF.iPk_Fincas. Data actions open a new
 * Cls_SE_HojaVisita on App.BD.DatabasePath, and after a delete, a clear or a send, ObtenerLista
 * runs again so the grid matches the database. Sending goes through a connectivity check, a
 * confirmation, a login popup and a remote login, and then EnviarDatos posts each sheet whose
 * b_Transmitida is false.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenvoBex.Views;
using Plugin.Connectivity;
using RenvoBex.MRV;
using Rg.Plugins.Popup.Services;
using RenvoBex.CapaEntidad;
using RenvoBex.CapaDatos;

using RenvoBex.CapaDatosQUARITEC;


namespace RenvoBex.RPF
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RPF_ListadoHojaVisita : ContentPage
    {
        /// <summary>
        /// Farm and producer record that scopes the page. It is read by the loading, clearing,
        /// sending and navigation code, so a null value makes ObtenerLista fail quietly and leaves
        /// the grid empty.
        /// </summary>
        public Obj_RPF_FincasProductores Obj_RPF;
        public RPF_ListadoHojaVisita()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Reloading here refreshes the grid each time the page becomes visible again, including
        /// after a pushed page such as RegistroAT or Firmar is popped.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ObtenerLista();
        }

        /// <summary>
        /// Binds the farm's rows to the grid. Any exception is swallowed, so the previous
        /// ItemsSource stays in place.
        /// </summary>
        private void ObtenerLista()
        {
            try
            {
                Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                List<Obj_SE_HojaVisitaFinca> lstHojaVisita= objSE_HV.SE_HojaVisitaVWSelFinca(Obj_RPF.iPk_Fincas);
                Dxgv_PlanFincas.ItemsSource = lstHojaVisita;           
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens RegistroAT for a new sheet with an empty view object and no __strAccion, which
        /// separates this path from the modify handler.
        /// </summary>
        void Dxbtn_Nuevo_Clicked(object sender, EventArgs e)
        {
            try
            {
                RegistroAT registroAT = new RegistroAT();

                registroAT.obj_SE_HojaVw = new Obj_SE_HojaVisitaVW();
                registroAT.obj_RPF = this.Obj_RPF;
                registroAT.strTipo = "FINCA";
                this.Navigation.PushAsync(registroAT);
            }
            catch
            {

            }
        }

        /// <summary>
        /// The grid holds Obj_SE_HojaVisitaFinca rows, but RegistroAT gets an Obj_SE_HojaVisita, so
        /// the full row is read again by primary key. This handler has no try/catch.
        /// </summary>
        private void Dxbtn_Modificar_Clicked(object sender, EventArgs e)
        {
            RegistroAT registroAT = new RegistroAT();

            Obj_SE_HojaVisitaFinca obj_SE_Hoja_V = (Obj_SE_HojaVisitaFinca)Dxgv_PlanFincas.SelectedItem;
            if (obj_SE_Hoja_V == null)
            {
                // DisplayAlert is not awaited, so the return runs at once and the alert appears on
                // its own.
                DisplayAlert("Modificar Hoja de Visita", "Debe seleccionar la Hoja de Visita", "Aceptar");
                return;
            }
            Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
            List<Obj_SE_HojaVisita> lstHojaHojaVisita = objSE_HV.SE_HojaVisitaSeliPK(obj_SE_Hoja_V.iPk_HojaVisita);

            // The object created here is replaced on the next line by index 0 of the lookup, so
            // the code depends on the key returning at least one row.
            registroAT.obj_SE_Hoja = new Obj_SE_HojaVisita();
            registroAT.obj_SE_Hoja = lstHojaHojaVisita[0];
            registroAT.obj_RPF = this.Obj_RPF;
            registroAT.strTipo = "FINCA";
            // Sets the action marker and the "FINCA" type for RegistroAT. The new-sheet path
            // leaves the marker unset.
            registroAT.__strAccion = "Modificar";
            this.Navigation.PushAsync(registroAT);

        }

        /// <summary>
        /// With nothing selected, the cast gives null, reading iPk_HojaVisita throws inside the
        /// try, and the handler ends with no message.
        /// </summary>
        private async void Dxbtn_Eliminar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaFinca obj_SE_Hoja_V = (Obj_SE_HojaVisitaFinca)Dxgv_PlanFincas.SelectedItem;
                if (await DisplayAlert("Eliminar Hoja de Visita", "Desea Eliminar la Hoja de Visita Seleccionada #" + obj_SE_Hoja_V.iPk_HojaVisita, "Aceptar", "Cancelar"))
                {
                    Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                    // SE_HojaVisitaDel returns a count. Only a positive count refreshes the grid
                    // and shows the confirmation; zero ends silently.
                    if (objSE_HV.SE_HojaVisitaDel(obj_SE_Hoja_V.iPk_HojaVisita) > 0)
                    {
                        ObtenerLista();
                        await DisplayAlert("Eliminar Registro", "Registro Eliminado Correctamente", "OK");
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Deletes every local sheet of the farm one at a time, whatever its b_Transmitida flag,
        /// and ignores each delete's return value. For example, three listed rows lead to three
        /// SE_HojaVisitaDel calls and then one refresh.
        /// </summary>
        private async void Dxbtn_Limpiar_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (await DisplayAlert("Limpiar Datos", "¿Desea Limpiar del Móvil las Hojas de Visita de la Finca del Productor " + this.Obj_RPF.vc_NombreProductor + "?", "SI", "NO"))
                {
                    Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                    List<Obj_SE_HojaVisitaFinca> lstHojaVisita = objSE_HV.SE_HojaVisitaVWSelFinca(Obj_RPF.iPk_Fincas);

                    for (var i = 0; i < lstHojaVisita.Count; i++)
                    {
                        objSE_HV.SE_HojaVisitaDel(lstHojaVisita[i].iPk_HojaVisita);
                    }

                    ObtenerLista();
                    await DisplayAlert("Limpiar Datos", "Información Local Limpiada Correctamente", "Aceptar");
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Starts the activity indicator first. Each early exit below turns it off, and on the send
        /// path EnviarDatos turns it off itself.
        /// </summary>
        private async void Dxbtn_Enviar_Clicked(object sender, EventArgs e)
        {
            try
            {

                AI_Indicador.IsRunning = true;

                if (!this.ValidarInternetConex())
                {
                    AI_Indicador.IsRunning = false;
                    await DisplayAlert("Conexión", "No tienes conexión al sitio del MAG", "Aceptar");
                    return;
                }

                bool resultado = await DisplayAlert("Enviar Datos SisQUARITEC", "¿Desea Enviar los Datos de la Finca del Productor# " + this.Obj_RPF.vc_NombreProductor + ", Al Sistema Información de la QUARITEC?" ,"Aceptar", "Cancelar");
                if (resultado)
                {
                    var popupLogin = new PopupLogin();
                    await PopupNavigation.Instance.PushAsync(popupLogin);
                    // PopupClosedTask yields a string. Any value other than "Autenticar" counts as
                    // cancellation and shows the connection message.
                    if (await popupLogin.PopupClosedTask == "Autenticar")
                    {
                        // The username is trimmed before login; the password is passed as typed.
                        popupLogin.strUsuario = popupLogin.strUsuario.Trim();
                        if (!await App.TodoManager.Loguear(popupLogin.strUsuario, popupLogin.strPassword))
                        {
                            AI_Indicador.IsRunning = false;
                            await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "Aceptar");
                            return;
                        }
                        // EnviarDatos is async void and is not awaited, so this handler returns
                        // while sending continues. EnviarDatos then stops the indicator, shows its
                        // own result and refreshes the grid.
                        EnviarDatos();
                    }
                    else
                    {
                        AI_Indicador.IsRunning = false;
                        await DisplayAlert("Conexión", "No tienes conexión al sitio del MAG", "Aceptar");
                    }

                    return;

                }
                AI_Indicador.IsRunning = false;
                return;
            }
            catch
            {
                AI_Indicador.IsRunning = false;
                return;
            }
        }

        /// <summary>
        /// Builds a one-line text from the selected sheet and a chain of lookups: the sheet's
        /// iFk_Agencia gives the agency, its iFk_DireccionRegional gives the regional directorate,
        /// and the current user gives the officer's full name.
        /// </summary>
        private async void Dxbtn_Compartir_Clicked(object sender, EventArgs e)
        {
            try
            {
                try
                {
                    Obj_SE_HojaVisitaFinca  Obj_SE_HojaVF = new Obj_SE_HojaVisitaFinca();
                    Obj_SE_HojaVF = (Obj_SE_HojaVisitaFinca)Dxgv_PlanFincas.SelectedItem;
                    Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                    List<Obj_SE_HojaVisita> lstTecnca = objSE_HV.SE_HojaVisitaSeliPK(Obj_SE_HojaVF.iPk_HojaVisita);

                    Cls_NivelFuncionario __objNivelFun = new Cls_NivelFuncionario(App.BD.DatabasePath);
                    obj_NivelFuncionario obj_Nivel = __objNivelFun.ObtenerNivelFuncionarioUsuario(App.Obj_SysP.vc_UsuarioActual);

                    Cls_Agencia __objAgen = new Cls_Agencia(App.BD.DatabasePath);
                    Obj_Agencia obj_Agencia = new Obj_Agencia();
                    obj_Agencia = __objAgen.ObtenerAgenciaID(lstTecnca[0].iFk_Agencia);
                     
                    Cls_DireccionRegional __objDireccion = new Cls_DireccionRegional(App.BD.DatabasePath);
                    Obj_DireccionRegional  obj_DireccionRegional = new Obj_DireccionRegional();
                    obj_DireccionRegional = __objDireccion.ObtenerDireccionRegionalID(obj_Agencia.iFk_DireccionRegional);

                    string strHojaVisita = "HOJA DE VISITA.  Direccion Regional: " + obj_DireccionRegional.vc_NombreDireccion +
                                                    " Agencia Extension: " + obj_Agencia.vc_NombreAgencia +
                                                    " Fecha-Hora Inicio: " + lstTecnca[0].dt_Inicio.ToString("dd/MM/yyyy HH:mm:ss") +
                                                    " Fecha-Hora Final: " + lstTecnca[0].dt_Final.ToString("dd/MM/yyyy HH:mm:ss") +
                                                    " Accion: " + Obj_SE_HojaVF.vc_NombreAccion +
                                                    " Tecnica: " + Obj_SE_HojaVF.vc_NombreTecnica +
                                                    " Observaciones: " + lstTecnca[0].vc_Observaciones +
                                                    " Recomendaciones: " + lstTecnca[0].vc_Recomendaciones +
                                                    " Funcionario: " + obj_Nivel.NombreCompleto;

                    // The prompt allows up to 8 characters on a numeric keyboard. Cancel or an
                    // empty entry ends without sharing.
                    String CelularProductor = await DisplayPromptAsync("Enviar Datos", "Digitar # Celular del Productor", "Aceptar", "Cancelar", null, 8, Keyboard.Numeric, "");

                    if (!string.IsNullOrEmpty(CelularProductor))
                    {
                        // A fixed prefix is prepended to the typed number; for example, 12345678
                        // becomes +50612345678.
                        CelularProductor = "+506" + CelularProductor;
                        Xamarin.Forms.OpenWhatsApp.Chat.Open(CelularProductor, strHojaVisita);
                    }
                }
                catch (Exception exc)
                {
                    // The inner catch shows any lookup or sharing error, such as a missing
                    // selection. The outer catch only rethrows what escapes this, for example a
                    // failing alert.
                    await DisplayAlert("Alerta", exc.Message, "OK");
                    return;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// For each listed row, the full sheet is read again by key, and only sheets with
        /// b_Transmitida false are posted.
        /// </summary>
        private async void EnviarDatos()
        {
            try
            {
                
                /*******ENVIAR HOJAS Y VINCULAR ID DE QUARITEC*********************************************/
                Cls_SE_HojaVisita objSE_HV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                //Damos Envio las que estan existe pendientes o nuevas EXISTENTES
                List<Obj_SE_HojaVisitaFinca> lstHojaVisita = objSE_HV.SE_HojaVisitaVWSelFinca(Obj_RPF.iPk_Fincas);
                int iNoEnviadas = 0;

                for (var i = 0; i < lstHojaVisita.Count; i++)
                {
                    List<Obj_SE_HojaVisita> __lstSE_HojaVisita = objSE_HV.SE_HojaVisitaSeliPK(lstHojaVisita[i].iPk_HojaVisita);

                    if (__lstSE_HojaVisita[0].b_Transmitida == false)
                    {
                        Cls_SE_HojasVisitas objHojaVisitasCapaDatos = new Cls_SE_HojasVisitas();

                        // A null signature becomes an empty byte array, and null observations and
                        // recommendations become a single space before the remote insert.
                        if (__lstSE_HojaVisita[0].img_Firma == null)
                        {
                            __lstSE_HojaVisita[0].img_Firma = new byte[0];
                        }

                        if (__lstSE_HojaVisita[0].vc_Observaciones == null)
                        {
                            __lstSE_HojaVisita[0].vc_Observaciones = " ";
                        }

                        if (__lstSE_HojaVisita[0].vc_Recomendaciones == null)
                        {
                            __lstSE_HojaVisita[0].vc_Recomendaciones = " ";
                        }

                        // A positive id returned by the remote insert is stored as
                        // iPk_HojaVisitaQuaritec, and the flag is set and saved locally so later
                        // sends skip the sheet. Zero or less counts as not sent. For example, with
                        // four pending sheets and one returning 0, three are marked and the
                        // message reports 1.
                        Int32 iIdHojaVisitas = objHojaVisitasCapaDatos.SE_HojaVisitaFincaInsFirma(__lstSE_HojaVisita[0]);
                        if (iIdHojaVisitas > 0)
                        {
                            __lstSE_HojaVisita[0].iPk_HojaVisitaQuaritec = iIdHojaVisitas;
                            __lstSE_HojaVisita[0].b_Transmitida = true; //Para que no la siga enviando
                            //actualizar Hoja Visita
                            objSE_HV.SE_HojaVisitaUpdEnviarTecnica(__lstSE_HojaVisita[0]);
                        }
                        else
                        {
                            iNoEnviadas++;
                        }
                    }
                }

                // Counts only failed inserts. Sheets skipped because they were already transmitted
                // count as neither sent nor failed.
                if (iNoEnviadas > 0)
                    await DisplayAlert("Envio de Datos", "No se Enviaron " + iNoEnviadas + " Hojas de Visita de la Finca del Productor # " + this.Obj_RPF.vc_NombreProductor, "Aceptar");
                else
                    await DisplayAlert("Envio de Datos", "Datos Asociados a la Finca del Productor # " + this.Obj_RPF.vc_NombreProductor + ", Enviados Correctamente", "Aceptar");
                AI_Indicador.IsRunning = false;
                ObtenerLista();
            }
            catch (Exception exc)
            {
                // An exception stops the loop. Sheets saved as transmitted before it keep their
                // flag, so a later send goes on with the rest.
                await DisplayAlert("Envio de Datos", exc.Message, "OK");
                AI_Indicador.IsRunning = false;
            }
        }

        /// <summary>
        /// Reports the device's general network state from the connectivity plugin. An exception
        /// while reading it counts as offline.
        /// </summary>
        private Boolean ValidarInternetConex()
        {
            try
            {
                if (CrossConnectivity.Current.IsConnected)
                    return true;
                else
                    return false;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Opens the signing page for the selected sheet's key. Exceptions are rethrown rather than
        /// swallowed.
        /// </summary>
        private void Dxbtn_Firmar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaFinca obj_SE_Hoja_V = (Obj_SE_HojaVisitaFinca)Dxgv_PlanFincas.SelectedItem;
                if (obj_SE_Hoja_V == null)
                {
                    DisplayAlert("Firmar Hoja de Visita", "Debe seleccionar la Hoja de Visita", "Aceptar");
                    return;
                }
                Firmar pageFirmar = new Firmar();
                pageFirmar.iPk_Hoja = obj_SE_Hoja_V.iPk_HojaVisita;
                this.Navigation.PushAsync(pageFirmar);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// There is no null check: an empty selection throws inside the try, the exception is
        /// swallowed and no page opens.
        /// </summary>
        private void Dxbtn_VerFirmar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_SE_HojaVisitaFinca obj_SE_Hoja_V = (Obj_SE_HojaVisitaFinca)Dxgv_PlanFincas.SelectedItem;
                FirmaVer pageVer = new FirmaVer();
                pageVer.iPk_Hoja = obj_SE_Hoja_V.iPk_HojaVisita;
                this.Navigation.PushAsync(pageVer);
            }
            catch (Exception)
            {
                
            }
        }
    }
}
