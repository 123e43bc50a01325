/*
 * Code-behind for a page that registers or edits an initial MRV record (Obj_NG_DatosInicial) for
 * one producer's farm. The caller sets objRPF and _strAccion, and in edit mode also _obj_NG,
 * before the page appears. OnAppearing fills the header labels and loads the activity, regional
 * direction, agency and official pickers from the local database. It then shows either the
 * register or the update button, and in edit mode copies _obj_NG into the controls. Both button
 * handlers call LlenarDatos to copy the control values into _obj_NG, then insert or update through
 * Cls_NG_DatosInicial and pop the page on success; changing the regional direction reloads the
 * agency list.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;

namespace RenvoBex.MRV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MRVInicial : ContentPage
    {
        /// <summary>
        /// Only the exact value "Modificar" switches the page to update mode; any other value, null
        /// included, gives register mode.
        /// </summary>
        public string _strAccion;
        /// <summary>
        /// In update mode the caller must set this before the page appears, because CargarDatos
        /// reads it; the register handler replaces it with a new object.
        /// </summary>
        public Obj_NG_DatosInicial _obj_NG;
        /// <summary>
        /// Farm and producer shown in the header; LlenarDatos takes the farm key from it, so a null
        /// here makes saving fail with an alert.
        /// </summary>
        public Obj_RPF_FincasProductores objRPF;
        public MRVInicial()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Kept outside the try because CargarProductor swallows its own errors.
            CargarProductor();
            try
            {
                // Order matters: both loaders must fill ItemsSource before CargarDatos casts those
                // lists and searches them. ComboActividad rethrows, so its failure reaches the
                // alert below.
                ComboActividad();
                CargarCombo();
                // Defaults to the current year; in edit mode CargarDatos overwrites it with the
                // stored year.
                Dxne_Year.Value = DateTime.Now.Year;

                if (_strAccion == "Modificar")
                {
                    Dxbtn_Actualizar.IsVisible = true;
                    Dxbtn_Registrar.IsVisible = false;

                    CargarDatos();


                }
                else
                {
                    Dxbtn_Actualizar.IsVisible = false;
                    Dxbtn_Registrar.IsVisible = true;
                }
            }
            catch (Exception ex)
            {

                DisplayAlert("Error", ex.Message, "ok");
            }
        }

        void CargarProductor()
        {
            try
            {
                // A null objRPF throws here and is ignored, so the labels keep their XAML text.
                lb_Productor.Text = "Productor: " + objRPF.vc_NombreProductor;
                lb_Finca.Text = " Ubicacion Finca: " + objRPF.vc_DescripcionProvincia + ", " + objRPF.vc_DescripcionCanton + " " + objRPF.vc_DescripcionDistrito + ",  " + objRPF.vc_Caserio + ", " + objRPF.vc_DirFinca;


            }
            catch (Exception)
            {
            }
        }
        void CargarCombo()
        {
            try
            {
                // DIRECCION REGIONAL
                Cls_DireccionRegional orDireccion = new Cls_DireccionRegional(App.BD.DatabasePath);
                List<Obj_DireccionRegional> _lstDirec;
                
                _lstDirec = orDireccion.ObtenerDireccionRegional();
                dxcmb_DirecionRegional.ItemsSource = _lstDirec;
                // These strings must match the property names of Obj_DireccionRegional.
                dxcmb_DirecionRegional.ValueMember = "iPk_Direccion";//el valor 
                dxcmb_DirecionRegional.DisplayMember = "vc_NombreDireccion"; //lo que se muestra en el combo 
                List<Obj_DireccionRegional> _lstDirec2 = new List<Obj_DireccionRegional>();
                _lstDirec2 = (List<Obj_DireccionRegional>)dxcmb_DirecionRegional.ItemsSource;

                // Linear search for the session's current direction; setting i to Count ends the
                // loop at the first match, and with no match the selection is left as it was.
                for (int i = 0; i < _lstDirec2.Count; i++)
                {
                    if (_lstDirec2[i].iPk_Direccion == App.Obj_SysP.i_Fk_DireccionActual)
                    {
                        dxcmb_DirecionRegional.SelectedIndex = i;
                        i = _lstDirec2.Count;
                    }
                }

                // AGENCIA DE EXTENSION
                Cls_Agencia orAgencia = new Cls_Agencia(App.BD.DatabasePath);

                List<Obj_Agencia> _lstAgencia;
                // Agencies are filtered by the session's direction, not by the item just selected
                // in the direction combo.
                _lstAgencia = orAgencia.ObtenerAgencia(App.Obj_SysP.i_Fk_DireccionActual);
                dxcmb_Agencia.ItemsSource = _lstAgencia;
                dxcmb_Agencia.ValueMember = "iPk_Agencia";
                dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";

                for (int i = 0; i < _lstAgencia.Count; i++)
                {
                    // A failure on one item is ignored and the search moves on to the next.
                    try
                    {
                        if (App.Obj_SysP.i_Fk_AgenciaActual == _lstAgencia[i].iPk_Agencia)
                        {
                            dxcmb_Agencia.SelectedIndex = i;
                            i = _lstAgencia.Count;
                        }
                    }
                    catch
                    {

                    }
                }
                //FUNCIONARIO
                Cls_NivelFuncionario objNivelFun = new Cls_NivelFuncionario(App.BD.DatabasePath);
                // This combo gets plain "cedula-nombre" strings, so an index i here matches
                // lstNF[i] only while Items started empty. There is no early exit, so the last
                // match wins.
                List<obj_NivelFuncionario> lstNF = objNivelFun.ObtenerNivelFuncionario();

                for (int i = 0; i < lstNF.Count; i++)
                {
                    cmb_Funcionario.Items.Add(lstNF[i].vc_Cedula + "-" + lstNF[i].NombreCompleto);
                    if (App.Obj_SysP.i_Fk_UsuarioActual == lstNF[i].i_Fk_Funcionario)
                    {
                        cmb_Funcionario.SelectedIndex = i;
                    }
                }

            }
            catch (Exception ex)
            {

                DisplayAlert("Error", ex.Message, "ok");
            }

        }

        private async void Dxbtn_ObtenerGPS_Clicked(object sender, EventArgs e)
        {//obteinemos las coordenadas con gps siempre y cuando se encuentre la opcion habilitada
            try
            {
                // Returns the cached fix and can be null, in which case the fields keep their
                // values; permission or platform errors are swallowed below.
                Location location = await Geolocation.GetLastKnownLocationAsync();
                if (location != null)
                {
                    // Converting with ToString and then decimal.Parse uses the current culture
                    // both ways.
                    Dxne_Latitud.Value = decimal.Parse(location.Latitude.ToString());
                    Dxne_Longitud.Value = decimal.Parse(location.Longitude.ToString());
                }
            }
            catch (Exception) { }
        }
        void ComboActividad()
        {
            try
            {
                Cls_Cat_ActividadUnidadPecuaria orActividad = new Cls_Cat_ActividadUnidadPecuaria(App.BD.DatabasePath);
                List<Obj_Cat_ActividadUnidadPecuaria> lst;

                // Loads only activities of the type passed as 1.
                lst = orActividad.Cat_ActividadUnidadPecuariaSelTipo(1);
                Dxcmb_ActividadPecuaria.ItemsSource = lst;
                Dxcmb_ActividadPecuaria.ValueMember = "iPk_ActividadUnidadPecuaria";
                Dxcmb_ActividadPecuaria.DisplayMember = "vc_Actividad";
                // Leaves the combo unselected so the user must choose; if it stays empty,
                // LlenarDatos throws and the save shows an alert.
                Dxcmb_ActividadPecuaria.SelectedIndex = -1;

            }
            catch (Exception)
            {


                throw;
            }

        }
        private async void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            try
            {
                _obj_NG = new Obj_NG_DatosInicial();

                LlenarDatos();//llenamos los datos 

                Cls_NG_DatosInicial orNG_Datos = new Cls_NG_DatosInicial(App.BD.DatabasePath);

                // The insert returns the new key; a value of zero or less is treated as failure.
                _obj_NG.i_Pk_DatosInicial = orNG_Datos.NG_DatosInicialIns(_obj_NG);

                if (_obj_NG.i_Pk_DatosInicial > 0)
                {
                    await DisplayAlert("Registo Inicial MRV", "Registro Ingresado Correctamente", "Aceptar");
                    // Not awaited; it returns to the previous page.
                    Navigation.PopAsync(); //al ingresar datos nos regrasamos a la lista de MRV
                }
                else
                {

                    await DisplayAlert("Error", "Error al registar MRV ", "Aceptar");
                }


            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "ok");
            }
        }

        void LlenarDatos()
        {
            try
            {
                // The cast throws if the date picker holds no date.
                _obj_NG.dt_FechaEvaluacion = (DateTime)Dxde_FechaEvalaucion.Date;
                Obj_Cat_ActividadUnidadPecuaria actividad = new Obj_Cat_ActividadUnidadPecuaria();
                actividad = (Obj_Cat_ActividadUnidadPecuaria)Dxcmb_ActividadPecuaria.SelectedItem;

                Obj_Agencia agencia = new Obj_Agencia();
                agencia = (Obj_Agencia)dxcmb_Agencia.SelectedItem;

                // A null SelectedItem for the activity or agency throws here, and the calling
                // handler turns it into an alert.
                _obj_NG.i_Fk_ActividadPecuaria = actividad.iPk_ActividadUnidadPecuaria;
                _obj_NG.i_Fk_Agencia = agencia.iPk_Agencia;
                _obj_NG.i_Fk_Finca = objRPF.iPk_Fincas;
                _obj_NG.i_Fk_Funcionario = App.Obj_SysP.i_Fk_UsuarioActual;
                // A null Value gives an empty string and int.Parse throws a FormatException.
                _obj_NG.i_Year = int.Parse(Dxne_Year.Value.ToString());
                _obj_NG.vc_Actividad = actividad.vc_Actividad;
                _obj_NG.d_Latitud = (decimal)Dxne_Latitud.Value;
                _obj_NG.d_Longitud = (decimal)Dxne_Longitud.Value;
                _obj_NG.i_YearPlanificacion = int.Parse(Dxne_YearPlanifica.Value.ToString());
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void dxcmb_DirecionRegional_SelectionChanged(object sender, EventArgs e)
        {//obtenemos la direccion regional para mostar la agencia
            // This reload clears the agency selection, so the user must pick an agency again after
            // changing the direction.
            CargarAgencias();


        }
        void CargarAgencias()
        {
            try
            {
                Obj_DireccionRegional objDirecc = new Obj_DireccionRegional();
                objDirecc = (Obj_DireccionRegional)dxcmb_DirecionRegional.SelectedItem;

                Cls_Agencia orAgencia = new Cls_Agencia(App.BD.DatabasePath);
                List<Obj_Agencia> lst;
                // With no direction selected, objDirecc is null; the exception is swallowed and
                // the agency list stays unchanged.
                lst = orAgencia.ObtenerAgencia(objDirecc.iPk_Direccion);
                dxcmb_Agencia.ItemsSource = lst;
                dxcmb_Agencia.ValueMember = "iPk_Agencia";
                dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                dxcmb_Agencia.SelectedIndex = -1;


            }
            catch (Exception)
            {
            }
        }

        private async void Dxbtn_Actualizar_Clicked(object sender, EventArgs e)
        {
            try
            {//Segun los datos trae los guarda igual que en la anterior 
                // Overwrites fields of the existing _obj_NG and keeps its loaded
                // i_Pk_DatosInicial, so NG_DatosInicialUpd targets that same record; a null
                // _obj_NG ends in the alert below.
                LlenarDatos();

                Cls_NG_DatosInicial objInicial = new Cls_NG_DatosInicial(App.BD.DatabasePath);

                if (objInicial.NG_DatosInicialUpd(_obj_NG))
                {
                    await DisplayAlert("Registo Inicial MRV", "Registro Actualizado Correctamente", "Aceptar");
                    Navigation.PopAsync(); //al ingresar datos nos regrasamos a la lista de MRV

                }
                else
                {

                    await DisplayAlert("Error", "Error al registar MRV ", "Aceptar");
                }


            }
            catch (Exception ex)
            {
                await DisplayAlert("Error", ex.Message, "ok");
            }
        }
        /// <summary>
        /// Copies the stored record into the controls. The agency is looked up by id to find its
        /// regional direction; that direction is selected first, then the agencies for it are
        /// reloaded and the stored agency is re-selected. Any exception stops the method silently,
        /// leaving the remaining controls as they were.
        /// </summary>
        void CargarDatos()
        {
            try
            {

                //metemos datos obtenidos de la tabla a los componentes
                Dxne_Latitud.Value = _obj_NG.d_Latitud;
                Dxne_Longitud.Value = _obj_NG.d_Longitud;
                Dxne_Year.Value = _obj_NG.i_Year;
                Dxde_FechaEvalaucion.Date = _obj_NG.dt_FechaEvaluacion;
                Dxne_YearPlanifica.Value = _obj_NG.i_YearPlanificacion;
                Cls_Agencia objAgencia = new Cls_Agencia(App.BD.DatabasePath);
                Obj_Agencia agencia = new Obj_Agencia();
                // The record stores only the agency, so its direction comes from the agency row.
                agencia = objAgencia.ObtenerAgenciaID(_obj_NG.i_Fk_Agencia);

                List<Obj_DireccionRegional> OrDireccion = (List<Obj_DireccionRegional>)dxcmb_DirecionRegional.ItemsSource;
                for (int i = 0; i < OrDireccion.Count; i++)
                {
                    if (agencia.iFk_DireccionRegional == OrDireccion[i].iPk_Direccion)
                    {
                        dxcmb_DirecionRegional.SelectedIndex = i;
                        i = OrDireccion.Count;
                    }
                }
                // Called explicitly so the agency list matches the direction just selected, before
                // the stored agency is searched for in it.
                CargarAgencias();//cargamos en base a la anterior 
                List<Obj_Agencia> listAgencia = (List<Obj_Agencia>)dxcmb_Agencia.ItemsSource;
                for (int i = 0; i < listAgencia.Count; i++)
                {
                    if (agencia.iPk_Agencia == listAgencia[i].iPk_Agencia)
                    {
                        dxcmb_Agencia.SelectedIndex = i;
                        i = listAgencia.Count;
                    }
                }
                // Relies on ComboActividad having filled ItemsSource earlier in OnAppearing.
                List<Obj_Cat_ActividadUnidadPecuaria> listActividad = (List<Obj_Cat_ActividadUnidadPecuaria>)Dxcmb_ActividadPecuaria.ItemsSource;
                for (int i = 0; i < listActividad.Count; i++)
                {
                    if (_obj_NG.i_Fk_ActividadPecuaria == listActividad[i].iPk_ActividadUnidadPecuaria)
                    {
                        Dxcmb_ActividadPecuaria.SelectedIndex = i;
                        i = listActividad.Count;
                    }

                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Empty handler; selecting an item in this combo has no effect.
        /// </summary>
        private void dxcmb_PlanAT_SelectionChanged(object sender, EventArgs e)
        {

        }
    }
}
