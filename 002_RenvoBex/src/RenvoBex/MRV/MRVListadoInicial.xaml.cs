/*
 * Xamarin.Forms page that lists the MRV records stored on the device for one farm, opens the
 * register, edit, removals, emissions and map pages, and uploads a selected record to the QUARITEC
 * system. The caller must set objRPF before the page appears, because OnAppearing reads it to fill
 * the labels and to reload Dxgv_PlanFincas from the local database. Most buttons act on the grid's
 * SelectedItem. Sending passes through several checks in order: connectivity, selection,
 * confirmation, popup login, Loguear and the already-sent key. EnviarMRVSisQUARITEC then reads the
 * local emission, removal, tree, herd, fence and fertilizer rows, inserts the header remotely,
 * re-keys the child rows with the returned keys, writes them, and marks the local record as sent.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaDatosQUARITEC;
using RenvoBex.CapaEntidad;
using RenvoBex.RPF;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Data;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.MRV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MRVListadoInicial : ContentPage
    {
        /// <summary>
        /// Farm and producer whose records are listed; it is also handed on to MRVInicial. If it is
        /// null, CargarProductor's exception is silently swallowed and ObtenerLista shows the
        /// "Seleccionar la Finca" alert.
        /// </summary>
        public Obj_RPF_FincasProductores objRPF;

        public MRVListadoInicial()
        {
            InitializeComponent();
            
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Runs every time the page becomes visible again, for example after a pushed page is
            // popped. Records registered or modified on those pages therefore appear without any
            // explicit refresh call.
            CargarProductor();
            ObtenerLista();
        }

        private void CargarProductor()
        {
            try
            {
                lb_Nombre.Text = "Productor: " + objRPF.vc_NombreProductor;   
                // Null parts concatenate as empty text while the commas and spaces remain, so a
                // farm with no caserío still shows the separators around the empty slot.
                lb_Finca.Text = " Ubicacion Finca: " + objRPF.vc_DescripcionProvincia + ", " + objRPF.vc_DescripcionCanton + " " + objRPF.vc_DescripcionDistrito + ",  " + objRPF.vc_Caserio + ", " + objRPF.vc_DirFinca;
            }
            catch (Exception)
            {

                
            }
        }

        private void ObtenerLista()
        {
            try
            {
                // Builds a data class over the local database path and binds the farm's records,
                // keyed by objRPF.iPk_Fincas, as the grid's ItemsSource. This replaces the
                // previous list on each call. Any failure here, including a database error, shows
                // the same alert.
                Cls_NG_DatosInicial _cls_NG_DatosInicial = new Cls_NG_DatosInicial(App.BD.DatabasePath);
                List<Obj_NG_DatosInicial> obj_Lista = _cls_NG_DatosInicial.NG_DatosInicialSelFinca(objRPF.iPk_Fincas);
                Dxgv_PlanFincas.ItemsSource = obj_Lista;
            }
            catch (Exception)
            {
                // Not awaited, so the method returns while the alert is still on screen.
                DisplayAlert("Error", "Seleccionar la Finca", "OK");
            }
        }

        private void Dxbtn_IniciarMRV_Clicked(object sender, EventArgs e)
        {
            try
            {
                // A new registration sets no _obj_NG; only the action text "Registrar" and the
                // farm tell MRVInicial that it is creating a record.
                MRVInicial _Frm_NGInicial = new MRVInicial();
                _Frm_NGInicial._strAccion = "Registrar";
                _Frm_NGInicial.objRPF = objRPF;
                Navigation.PushAsync(_Frm_NGInicial);
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "ok");
            }
        }

        private void Dxbtn_IniciarMRV_Clicked_1(object sender, EventArgs e)
        {
            
        }

        private void Dxbtn_ModificarMRV_Clicked(object sender, EventArgs e)
        {
            try
            {
                MRVInicial _Frm_NGInicial = new MRVInicial();
                // SelectedItem is null when no row is chosen; casting null gives null, which the
                // following check turns into the alert instead of opening the form.
                _Frm_NGInicial._obj_NG = (Obj_NG_DatosInicial)Dxgv_PlanFincas.SelectedItem;
                if (_Frm_NGInicial._obj_NG != null)
                {
                    _Frm_NGInicial._strAccion = "Modificar";
                    _Frm_NGInicial.objRPF = objRPF;
                    Navigation.PushAsync(_Frm_NGInicial);
                }
                else
                    DisplayAlert("Modificar MRV", "Debe tener inicializado o seleccionado el MRV", "Aceptar");

            }
            catch (Exception)
            {

                // Rethrows with the original stack trace, so this handler does not itself handle
                // any failure.
                throw;
            }
        }

        /// <summary>
        /// Reports only whether the device has a network connection according to CrossConnectivity.
        /// Any exception while querying it is treated as not connected.
        /// </summary>
        private bool ValidarInternetConex()
        {
            try
            {
                if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
                {
                    
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {

                return false;
            }
        }

        private async void Dxbtn_EnviarMRV_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Each failed check ends the handler with its own alert. Cancelling the
                // confirmation, or closing the popup in any way other than Autenticar, returns
                // silently.
                if (ValidarInternetConex() == false)
                {
                    await DisplayAlert("Conexión", "No tienes conexión al sitio del MAG, Verificar Conectividad a Internet", "Aceptar");
                    return;
                }
                Obj_NG_DatosInicial _ObJ_NG = (Obj_NG_DatosInicial)Dxgv_PlanFincas.SelectedItem;
                if (_ObJ_NG == null)
                {
                    await DisplayAlert("Enviar Datos SisQUARITEC", "Debe tener inicializado o seleccionado el MRV", "Aceptar");
                    return;
                }
                if (await DisplayAlert("Enviar Datos SisQUARITEC", "¿Desea Enviar los Datos del MRV # " + _ObJ_NG.i_Pk_DatosInicial.ToString() + " Al Sistema Información de la QUARITEC?", "Aceptar", "Cancelar"))
                {
                    PopupLogin pLogin = new PopupLogin();
                    await PopupNavigation.Instance.PushAsync(pLogin, true); //Abrimos la pantalla PopupLogin
                    // PopupClosedTask completes when the popup closes and yields the button
                    // result. Only the "Autenticar" result continues to the credential check.
                    if (await pLogin.PopupClosedTask == "Autenticar") //Si la pantalla Popup se cerró utilizando el botón autenticar
                    {
                        // The user name is trimmed before Loguear is called; the password is
                        // passed exactly as it was typed.
                        pLogin.strUsuario = pLogin.strUsuario.Trim();
                       

                        //WS Loguear por medio de las credenciales de usuario y password
                        if (await App.TodoManager.Loguear(pLogin.strUsuario, pLogin.strPassword) == false)
                        {
                            await DisplayAlert("Autenticación", "Error al verificar su Usuario y Clave", "OK");
                            return;
                        }
                        else
                        {


                            // Only records with a positive local key are considered. A nonzero
                            // i_Pk_DatosInicialQUARITEC produces the "already sent" alert.
                            // EnviarMRVSisQUARITEC runs synchronously and reads SelectedItem again
                            // itself rather than receiving _ObJ_NG.
                            if (_ObJ_NG.i_Pk_DatosInicial > 0)
                            {
                                if (_ObJ_NG.i_Pk_DatosInicialQUARITEC == 0)
                                    EnviarMRVSisQUARITEC();
                                else
                                    await DisplayAlert("Error Enviar MRV a SisQUARITEC", "EL registro seleccionado ya fue enviado anteriormente", "OK");
                            }


                        }
                    }
                    
                }

                
            }
            catch (Exception ex)
            {
                // Catches failures from the alerts, the popup and the Loguear call. Failures
                // inside EnviarMRVSisQUARITEC are reported by that method's own catch.
                await DisplayAlert("Error", "Error al Enviar " + ex.Message, "OK");
            }
        }

        private void Dxbtn_RemocionesMRV_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (Dxgv_PlanFincas.SelectedItem != null)
                {
                    // The removals page receives only the selected record and not objRPF.
                    MRemociones frmRemociones = new MRemociones((Obj_NG_DatosInicial)Dxgv_PlanFincas.SelectedItem);
                    Navigation.PushAsync(frmRemociones);
                }
                else
                    DisplayAlert("Remociones", "Debe tener inicializado o seleccionado el MRV", "Aceptar");
            }
            catch (Exception)
            {

                
            }
        }

        private void Dxbtn_EmisionesMRV_Clicked(object sender, EventArgs e)
        {
            try
            {

                if (Dxgv_PlanFincas.SelectedItem != null)
                {
                    MEmisiones frmEmisiones = new MEmisiones((Obj_NG_DatosInicial)Dxgv_PlanFincas.SelectedItem);
                    Navigation.PushAsync(frmEmisiones);
                }
                else
                    DisplayAlert("Emisiones", "Debe tener inicializado o seleccionado el MRV", "Aceptar");
            }
            catch (Exception)
            {

                
            }
        }

        private void Dxbtn_MapaMRV_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Unlike the removals and emissions buttons, there is no selection check here, so
                // MAPAS can open with _obj_NG set to null.
                MAPAS frmMapa = new MAPAS();
                frmMapa._obj_NG = (Obj_NG_DatosInicial)Dxgv_PlanFincas.SelectedItem;
                Navigation.PushAsync(frmMapa);
            }
            catch (Exception)
            {
                
            }
        }

        // Enviar MRV a QUARITEC


        private void EnviarMRVSisQUARITEC()
        {
            try
            {
                // Every exit path (success, empty insert result, or exception) sets the indicator
                // back to false.
                AI_Indicador.IsRunning = true;
                Cls_NG_EstimacionEmision _NG_EstimacionEmision = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                Cls_NG_EstimacionRemocion _NG_EstimacionRemociones = new Cls_NG_EstimacionRemocion(App.BD.DatabasePath);
                // Builds a fresh header that carries only the fields copied below. The local key
                // is not copied, because the remote insert returns its own key.
                Obj_NG_DatosInicial _OBj_NG_Inicial = new Obj_NG_DatosInicial();
                Cls_NG_DatosInicialQUARITEC _NG_DatosInicialQUARITEC = new Cls_NG_DatosInicialQUARITEC();
                Obj_NG_DatosInicial _obj_NG = (Obj_NG_DatosInicial)Dxgv_PlanFincas.SelectedItem;
                //Recuperar Datos SisQUARITEC evaluaciones

                _OBj_NG_Inicial.i_Fk_ActividadPecuaria = _obj_NG.i_Fk_ActividadPecuaria;
                _OBj_NG_Inicial.dt_FechaEvaluacion = _obj_NG.dt_FechaEvaluacion;
                _OBj_NG_Inicial.i_Fk_Agencia = _obj_NG.i_Fk_Agencia;
                _OBj_NG_Inicial.i_Fk_Finca = _obj_NG.i_Fk_Finca;
                _OBj_NG_Inicial.i_Fk_Funcionario = _obj_NG.i_Fk_Funcionario;
                _OBj_NG_Inicial.i_Year = _obj_NG.i_Year;
                _OBj_NG_Inicial.i_YearPlanificacion = _obj_NG.i_YearPlanificacion;
                _OBj_NG_Inicial.d_Latitud = _obj_NG.d_Latitud;
                _OBj_NG_Inicial.d_Longitud = _obj_NG.d_Longitud;
                Obj_NG_EstimacionEmision _ObjNG_EstimacionEmision = new Obj_NG_EstimacionEmision();
                // All local reads happen before the remote insert. If this lookup returns null,
                // the field access throws and the catch reports the error before anything has been
                // sent.
                Obj_NG_EstimacionEmision _EstimacionEmision = _NG_EstimacionEmision.NG_EstimacionEmisionNG(_obj_NG.i_Pk_DatosInicial);
                _ObjNG_EstimacionEmision.i_VLP_Peso = _EstimacionEmision.i_VLP_Peso;
                _ObjNG_EstimacionEmision.i_VLP_Produccion = _EstimacionEmision.i_VLP_Produccion;
                _ObjNG_EstimacionEmision.i_VLP_Cantidad = _EstimacionEmision.i_VLP_Cantidad;
                _ObjNG_EstimacionEmision.i_Fk_CP_Especie = _EstimacionEmision.i_Fk_CP_Especie;
                // A null i_CP_EspecieOtra is sent as an empty string; every other emission field
                // is copied as it is.
                if (_EstimacionEmision.i_CP_EspecieOtra==null)
                    _ObjNG_EstimacionEmision.i_CP_EspecieOtra = "";
                else
                    _ObjNG_EstimacionEmision.i_CP_EspecieOtra = _EstimacionEmision.i_CP_EspecieOtra;
                _ObjNG_EstimacionEmision.i_CP_FND = _EstimacionEmision.i_CP_FND;
                _ObjNG_EstimacionEmision.i_CP_DIgestibilidad = _EstimacionEmision.i_CP_DIgestibilidad;
                _ObjNG_EstimacionEmision.i_CF_Diesel = _EstimacionEmision.i_CF_Diesel;
                _ObjNG_EstimacionEmision.i_CF_Regular = _EstimacionEmision.i_CF_Regular;
                _ObjNG_EstimacionEmision.i_CF_LP = _EstimacionEmision.i_CF_LP;
                _ObjNG_EstimacionEmision.i_AL_LitrosDia = _EstimacionEmision.i_AL_LitrosDia;
                _ObjNG_EstimacionEmision.i_Caballos = _EstimacionEmision.i_Caballos;
                _ObjNG_EstimacionEmision.i_AR_Habitan = _EstimacionEmision.i_AR_Habitan;
                _ObjNG_EstimacionEmision.i_AR_Trabajan = _EstimacionEmision.i_AR_Trabajan;

                Obj_NG_EstimacionRemocion _ObjNG_EstimacionRemocion = new Obj_NG_EstimacionRemocion();
                Obj_NG_EstimacionRemocion _EstimacionRemocion = _NG_EstimacionRemociones.NG_EstimacionRemocionNG(_obj_NG.i_Pk_DatosInicial);
                _ObjNG_EstimacionRemocion.i_Pk_EstimacionRemocion = _EstimacionRemocion.i_Pk_EstimacionRemocion;
                _ObjNG_EstimacionRemocion.i_Fk_DatosInicial = _EstimacionRemocion.i_Fk_DatosInicial;
                _ObjNG_EstimacionRemocion.dt_RB_FechaMuestreo = _EstimacionRemocion.dt_RB_FechaMuestreo;
                _ObjNG_EstimacionRemocion.d_RB_TotalArea = _EstimacionRemocion.d_RB_TotalArea;
                _ObjNG_EstimacionRemocion.d_RB_Carbono = _EstimacionRemocion.d_RB_Carbono;
                _ObjNG_EstimacionRemocion.dt_RSP_Fecha = _EstimacionRemocion.dt_RSP_Fecha;
                _ObjNG_EstimacionRemocion.d_RSP_Latitud = _EstimacionRemocion.d_RSP_Latitud;
                _ObjNG_EstimacionRemocion.d_RSP_Longitud = _EstimacionRemocion.d_RSP_Longitud;
                _ObjNG_EstimacionRemocion.d_RSP_Area = _EstimacionRemocion.d_RSP_Area;
                _ObjNG_EstimacionRemocion.i_RADF_Latitud = _EstimacionRemocion.i_RADF_Latitud;
                _ObjNG_EstimacionRemocion.i_RADF_Longitud =_EstimacionRemocion.i_RADF_Longitud;
                _ObjNG_EstimacionRemocion.i_RADF_Arboles = _EstimacionRemocion.i_RADF_Arboles;
                List<Obj_NG_ER_Arboles> _lstArboles= new List<Obj_NG_ER_Arboles>();
                Cls_NG_ER_Arboles _cls_NG_ER_Arboles = new Cls_NG_ER_Arboles(App.BD.DatabasePath);
                _lstArboles = _cls_NG_ER_Arboles.NG_ER_ArbolesSelNG(_obj_NG.i_Pk_DatosInicial);
                int i;
                // Sums DAP and height over all trees, truncating each height toward zero first, so
                // heights of 3.9 and 4.9 add as 3 + 4 = 7. After the loop, i equals the tree count
                // and is used as the divisor for the mean.
                for ( i = 0; i < _lstArboles.Count; i++)
                {
                    _ObjNG_EstimacionRemocion.i_RADF_DAP = _ObjNG_EstimacionRemocion.i_RADF_DAP + _lstArboles[i].i_DAP;
                    
                    _ObjNG_EstimacionRemocion.i_RADF_Altura = _ObjNG_EstimacionRemocion.i_RADF_Altura + (int) _lstArboles[i].d_Altura;
                }
                // With no trees, the division is skipped, which avoids dividing by zero and leaves
                // both fields at the values the new object started with.
                if (i > 0)
                {
                    _ObjNG_EstimacionRemocion.i_RADF_DAP = _ObjNG_EstimacionRemocion.i_RADF_DAP / i;
                    _ObjNG_EstimacionRemocion.i_RADF_Altura = _ObjNG_EstimacionRemocion.i_RADF_Altura / i;
                }
                _ObjNG_EstimacionRemocion.dt_RADF_Fecha = _EstimacionRemocion.dt_RADF_Fecha;
                // Inserts the header remotely. The first row of the returned table supplies three
                // keys: the new header key and the emission and removal keys. These keys are then
                // used in the Upd calls.
                DataTable dtRegistroI = _NG_DatosInicialQUARITEC.NG_DatosInicialIns(_OBj_NG_Inicial);
                
                if (dtRegistroI.Rows.Count > 0)
                {
                    DataRow _Registro = dtRegistroI.Rows[0];
                    // int.Parse throws if a column is missing or not numeric. That exception goes
                    // to the catch after the header has already been inserted.
                    _OBj_NG_Inicial.i_Pk_DatosInicial = int.Parse(_Registro["i_Pk_DatosInicial"].ToString());
                    _ObjNG_EstimacionEmision.i_Pk_EstimacionEmision = int.Parse(_Registro["i_Pk_EstimacionEmision"].ToString()); //   Emisiones
                    _ObjNG_EstimacionEmision.i_FK_DatosInicial = _OBj_NG_Inicial.i_Pk_DatosInicial;                             //   Emisiones
                    _ObjNG_EstimacionRemocion.i_Pk_EstimacionRemocion = int.Parse(_Registro["i_Pk_EstimacionRemocion"].ToString());   //Remociones
                    _ObjNG_EstimacionRemocion.i_Fk_DatosInicial = _OBj_NG_Inicial.i_Pk_DatosInicial;                               //Remociones
                    
                    _NG_DatosInicialQUARITEC.NG_EmisicionesUpd(_ObjNG_EstimacionEmision);
                    _NG_DatosInicialQUARITEC.NG_RemocionesUpd(_ObjNG_EstimacionRemocion); //Actualiza el registro de remoción
                    // Each local tree is re-parented to the remote removal key before it is
                    // inserted; i is reused as the loop counter.
                    for (i = 0; i < _lstArboles.Count; i++)
                    {
                        _lstArboles[i].i_Fk_EstimacionRemocion = _ObjNG_EstimacionRemocion.i_Pk_EstimacionRemocion;
                        _NG_DatosInicialQUARITEC.NG_ER_ArbolIns(_lstArboles[i]);
                    }

                    Cls_NG_ComposicionHato _cls_NG_ComposicionHato = new Cls_NG_ComposicionHato(App.BD.DatabasePath);
                    // Herd composition, living fences and fertilizer rows are each read by the
                    // local record key, then re-pointed to the remote header key before each
                    // insert or upsert.
                    List<Obj_NG_ComposicionHato> _lstComposicionHato = _cls_NG_ComposicionHato.NG_ComposicionHatoSelNG(_obj_NG.i_Pk_DatosInicial);
                    for (i = 0; i < _lstComposicionHato.Count; i++)
                    {
                        _lstComposicionHato[i].i_Fk_DatosInicial = _OBj_NG_Inicial.i_Pk_DatosInicial;
                        _NG_DatosInicialQUARITEC.NG_ComposicionHatoIns(_lstComposicionHato[i]);
                    }
                    Cls_NG_ER_CercasVivas _cls_NG_ER_CercasVivas = new Cls_NG_ER_CercasVivas(App.BD.DatabasePath);
                    List<Obj_NG_ER_CercasVivas> _lstCercasVivas = _cls_NG_ER_CercasVivas.NG_ER_CercasVivasNG(_obj_NG.i_Pk_DatosInicial);
                    for (i = 0; i < _lstCercasVivas.Count; i++)
                    {
                        _lstCercasVivas[i].i_Fk_DatosInicial = _OBj_NG_Inicial.i_Pk_DatosInicial;
                        _NG_DatosInicialQUARITEC.NG_ER_CercasVivasIns(_lstCercasVivas[i]);
                    }

                    //Fertilizante 
                    Cls_NG_EstimacionEmision _cls_NG_EstimacionEmision = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                    List<Obj_NG_EstimacionFetilizante> _lstEstimacionFertilizante = _cls_NG_EstimacionEmision.NG_EstimacionFetilizanteNG(_obj_NG.i_Pk_DatosInicial);
                    for (i = 0; i < _lstEstimacionFertilizante.Count; i++)
                    {
                        _lstEstimacionFertilizante[i].i_Fk_DatosInicial = _OBj_NG_Inicial.i_Pk_DatosInicial;
                        _NG_DatosInicialQUARITEC.NG_EstimacionFetilizanteInsUpd(_lstEstimacionFertilizante[i]);
                    }

                    // Stores the remote key against the local record, then reloads the grid so its
                    // new state shows. These steps run one after another with no undo: an
                    // exception after the header insert leaves the earlier remote writes in place
                    // and the local record unmarked.
                    Cls_NG_DatosInicial _cls_NG_DatosInicial = new Cls_NG_DatosInicial(App.BD.DatabasePath);
                    _cls_NG_DatosInicial.NG_DatosInicialUpdEnviado(_obj_NG.i_Pk_DatosInicial, _OBj_NG_Inicial.i_Pk_DatosInicial);
                    ObtenerLista();
                    AI_Indicador.IsRunning = false;
                    // Not awaited; the method ends while the success message is displayed.
                    DisplayAlert("Enviar Datos MRV", "Datos Enviados Correctamente ID MRV QUARITEC = " + _OBj_NG_Inicial.i_Pk_DatosInicial.ToString(), "Aceptar");

                }
                else
                {
                    // An empty result table means nothing beyond the header call went out, and the
                    // local record stays unsent.
                    AI_Indicador.IsRunning = false;
                    DisplayAlert("Error al Enviar", "No se Enviaron los Datos del MRV Seleccionado", "Aceptar");
                }

            }
            catch (Exception ex)
            {

                // Stops the indicator here too, so it does not keep running after a failure
                // partway through the upload.
                AI_Indicador.IsRunning = false;
                DisplayAlert("Error", "Error al Enviar los Datos " + ex.Message, "OK");
            }
        }

    }
}
