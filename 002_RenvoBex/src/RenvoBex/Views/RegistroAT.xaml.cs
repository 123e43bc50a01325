/*
 * Manages a form for a visit sheet (Obj_SE_HojaVisita) stored in the local database at
 * App.BD.DatabasePath. OnAppearing fills the catalog combos, then writes producer and farm data
 * into the header labels, and in "Modificar" mode loads an existing sheet into the controls. The
 * combos are chained: the action drives the technique list, the region drives the agency list, and
 * the plan drives the rubro list. The register and modify buttons validate the form, copy it into
 * obj_SE_Hoja with LlenarDatos or LlenarDatosFinca (chosen by strTipo), and insert or update it
 * through Cls_SE_HojaVisita. The public fields are read as set from outside; of them, only
 * obj_SE_Hoja is assigned here.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Essentials;
using Xamarin.Forms.Internals;
using RenvoBex.Services;

namespace RenvoBex.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RegistroAT : ContentPage
	{

        /// <summary>
        /// Plan row used in "PLAN" mode: CargarTecnicaActividad shows it in the labels, and
        /// LlenarDatos takes the agency and producer keys from it.
        /// </summary>
        public Obj_SE_PlanFincas Obj_SE_Plan = null;
        /// <summary>
        /// Plan activity shown in lb_Actividad; LlenarDatos stores its i_Pk_ListaActividad in the
        /// sheet.
        /// </summary>
        public Obj_SE_PlanActividades Obj_SE_PlanAct = null;
        /// <summary>
        /// Only its iPk_HojaVisita is read, by CargarDatos, to fetch the stored sheet.
        /// </summary>
        public Obj_SE_HojaVisitaVW obj_SE_HojaVw = null;
        /// <summary>
        /// Sheet being built or edited. Registering replaces it with a new object, and CargarDatos
        /// replaces it with the stored row. CargarDatosFinca reads it without loading it, so in
        /// "FINCA" modify mode it must already hold the sheet.
        /// </summary>
        public Obj_SE_HojaVisita obj_SE_Hoja = null;
        /// <summary>
        /// Farm and producer data. CargarFincaProdcutor reads it on every appearance, and
        /// LlenarDatosFinca takes the agency, producer and farm keys from it.
        /// </summary>
        public Obj_RPF_FincasProductores obj_RPF = null;
        /// <summary>
        /// "FINCA" or "PLAN" chooses which loader, fill method and insert or update call run. With
        /// any other value, none of the switch branches run.
        /// </summary>
        public string strTipo;

        /// <summary>
        /// Only the exact text "Modificar" loads an existing sheet. Any other value, including
        /// null, leaves the form set up for a new registration.
        /// </summary>
        public string __strAccion = null;
        public RegistroAT()
		{
			InitializeComponent ();
		}

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The combos are filled before the load methods run, because CargarDatos and
            // CargarDatosFinca look up the stored keys in the combos' ItemsSource lists.
            CargarCombo();
            CargarComboFincas();
            // Runs whatever strTipo holds. If obj_RPF is null, the exception is only logged and
            // the labels keep their text.
            CargarFincaProdcutor();
            if (__strAccion == "Modificar")
            {
                switch (strTipo)
                {
                    // CargarDatosFinca first fills the form from obj_SE_Hoja as given. CargarDatos
                    // then fetches by obj_SE_HojaVw's key and, if it finds a row, replaces
                    // obj_SE_Hoja and refills the shared controls. If obj_SE_HojaVw is null, that
                    // exception is swallowed inside CargarDatos.
                    case "FINCA":
                        CargarDatosFinca();
                        CargarDatos();
                        break;
                    case "PLAN":
                        CargarTecnicaActividad();
                        CargarDatos();
                        break;
                }
             
            }
           
        }

        /// <summary>
        /// Only closes the modal page; it stores nothing. Saving happens in Dxbtn_Registrar_Clicked
        /// and Dxbtn_Modificar_Clicked.
        /// </summary>
        private async void Save_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        private async void Cancel_Clicked(object sender, EventArgs e)
        {
            await Navigation.PopModalAsync();
        }

        /// <summary>
        /// Adds region names as plain text items, then binds the action combo to its catalog with
        /// nothing selected. The technique list therefore stays empty until an action is picked.
        /// </summary>
        private void CargarCombo()
        {

            Cls_DireccionRegional obj_DR = new Cls_DireccionRegional(App.BD.DatabasePath);
            List<Obj_DireccionRegional> objDireccionRegional = obj_DR.ObtenerDireccionRegional();

            for (int i = 0; i < objDireccionRegional.Count; i++)
            {
                cmb_DirecionRegional.Items.Add(objDireccionRegional[i].vc_NombreDireccion);
            }
            Cls_SE_Cat objCat = new Cls_SE_Cat(App.BD.DatabasePath);
            Dxcmb_Acciones.ItemsSource = objCat.Cat_SE_AccionSel();
            Dxcmb_Acciones.ValueMember = "i_Pk_Accion";
            Dxcmb_Acciones.DisplayMember = "vc_NombreAccion";
            Dxcmb_Acciones.SelectedIndex = -1;
            // LlenarDatos divides the area by 10000 only when the selected unit text is "Metros".
            Dxcmb_UnidadMedida.SelectedIndex = 0;

        }
        /// <summary>
        /// Binds the region, agency and plan combos, and preselects the region, agency and staff
        /// entry that match the current session in App.Obj_SysP. Any exception is shown in an
        /// alert, and the combos filled up to that point stay filled.
        /// </summary>
        private void CargarComboFincas()
        {
            try
            {
                Cls_DireccionRegional obj_DR = new Cls_DireccionRegional(App.BD.DatabasePath);
                List<Obj_DireccionRegional> objDireccionRegional = obj_DR.ObtenerDireccionRegional();
                dxcmb_DirecionRegional.ItemsSource = objDireccionRegional;
                dxcmb_DirecionRegional.ValueMember = "iPk_Direccion";
                dxcmb_DirecionRegional.DisplayMember = "vc_NombreDireccion";
                List<Obj_DireccionRegional> objList = new List<Obj_DireccionRegional>();
                // The cast succeeds because ItemsSource was given a List just above.
                objList = (List<Obj_DireccionRegional>)dxcmb_DirecionRegional.ItemsSource;
                int i = 0;
                while (i < objList.Count)
                {
                    if (objList[i].iPk_Direccion == App.Obj_SysP.i_Fk_DireccionActual)
                    {
                        dxcmb_DirecionRegional.SelectedIndex = i;
                        // Setting i to Count, followed by the i++ below, ends the loop after the
                        // first match. For example, with 5 items and a match at 2, i becomes 5 and
                        // then 6, and the loop stops.
                        i = objList.Count;
                    }
                    i++;
                }
                i = 0;

                Cls_Agencia obj_Age = new Cls_Agencia(App.BD.DatabasePath);
                // The agencies come from the session's current region, which matches the
                // preselected region. Later region changes reload them through CargarAgencias.
                List<Obj_Agencia> objAgencia = obj_Age.ObtenerAgencia(App.Obj_SysP.i_Fk_DireccionActual);
                dxcmb_Agencia.ItemsSource = objAgencia;
                dxcmb_Agencia.ValueMember = "iPk_Agencia";
                dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                for (i = 0; i < objAgencia.Count; i++)
                {
                    try
                    {
                        if (App.Obj_SysP.i_Fk_AgenciaActual == objAgencia[i].iPk_Agencia)
                        {
                            dxcmb_Agencia.SelectedIndex = i;
                            i = objAgencia.Count;
                        }
                    }
                    catch
                    {
                    }
                }

                Cls_NivelFuncionario obj_NF = new Cls_NivelFuncionario(App.BD.DatabasePath);
                List<obj_NivelFuncionario> objNivelFuncionario = obj_NF.ObtenerNivelFuncionario();
                // This loop does not stop early. If several entries match the current user, the
                // last one stays selected. Each entry's text is the cédula and full name joined by
                // "-".
                for (i = 0; i < objNivelFuncionario.Count; i++)
                {
                    cmb_Funcionario.Items.Add(objNivelFuncionario[i].vc_Cedula + "-" + objNivelFuncionario[i].NombreCompleto);
                    if (App.Obj_SysP.i_Fk_UsuarioActual == objNivelFuncionario[i].i_Fk_Funcionario)
                    {
                        cmb_Funcionario.SelectedIndex = i;
                    }
                }

                Cls_Rubros obj_Rubros = new Cls_Rubros(App.BD.DatabasePath);
                List<Obj_PlanAT> objPlanAT = obj_Rubros.ObtenerPlanAT();
                // No plan is selected here, so the rubro combo stays empty until a plan is picked
                // or CargarDatosFinca selects one.
                dxcmb_PlanAT.ItemsSource = objPlanAT;
                dxcmb_PlanAT.ValueMember = "iPk_PlanAT";
                dxcmb_PlanAT.DisplayMember = "vc_PlanAT";
            }
            catch (Exception ex)
            {
                // Not awaited, so the method returns while the alert is still showing.
                DisplayAlert("Error", ex.Message, "ok");
            }
        }
        async private void Btn_Probar_Clicked(object sender, EventArgs e)
        {
            string strLogin = await DisplayPromptAsync("Autenticar", "Usuario:", "OK", "Cancel", null, -1, Keyboard.Text, "");
            string strClave = await DisplayPromptAsync("Autenticar", "Clave:", "OK", "Cancel", null, -1, Keyboard.Text, "");
            bool blnResult = await App.TodoManager.Loguear(strLogin, strClave);
            if (blnResult==false)
            {
                await DisplayAlert("Autenticación", "Error a verificar su Usuario y Clave", "Aceptar");
            }
            else
            {
                await DisplayAlert("Autenticación", "Validación Correcta", "Aceptar");
            }
        }

        private void Btn_Cancelar_Clicked(object sender, EventArgs e)
        {
            // Pops the navigation stack without awaiting it. Save_Clicked and Cancel_Clicked pop
            // the modal stack instead.
            Navigation.PopAsync();
        }

        private void Dxcmb_Acciones_SelectionChanged(object sender, EventArgs e)
        {
            try
            {

                // Exceptions from CargarTecnica, such as a null SelectedItem when the action
                // selection is cleared, are only written to the console.
                CargarTecnica();

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Loads the techniques for the selected action and clears the technique selection. If no
        /// action is selected, the NullReferenceException goes back to the caller.
        /// </summary>
        private void CargarTecnica()
        {
            try
            {
                Cls_SE_Cat objCat = new Cls_SE_Cat(App.BD.DatabasePath);
                Obj_Cat_SE_Accion obj_a = new Obj_Cat_SE_Accion();
                obj_a = (Obj_Cat_SE_Accion)Dxcmb_Acciones.SelectedItem;
                Dxcmb_Tecnicas.ItemsSource = objCat.Cat_SE_TecnicaSel(obj_a.i_Pk_Accion);
                Dxcmb_Tecnicas.ValueMember = "i_Pk_Tecnica";
                Dxcmb_Tecnicas.DisplayMember = "vc_NombreTecnica";

                // With the selection cleared, ValidarDatos rejects the form until a technique is
                // chosen. CargarDatos therefore reselects the stored technique after calling this
                // method.
                Dxcmb_Tecnicas.SelectedIndex = -1;
            }
            catch
            {
                throw;
            }
        }

        private void Dxcmb_Tecnicas_SelectionChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Adds the plan and activity data after whatever text each label already holds. If either
        /// object is null, the labels updated before the failure keep their changes, and the
        /// exception is only logged.
        /// </summary>
        public void CargarTecnicaActividad()
        {
            try
            {
                lb_Productor.Text = lb_Productor.Text + " " + Obj_SE_Plan.vc_NombreProductor;
                lb_PlanFinca.Text = lb_PlanFinca.Text + " " + Obj_SE_Plan.i_Pk_Diagnostico.ToString();
                lb_Finca.Text = lb_Finca.Text + " " + Obj_SE_Plan.vc_DescripcionProvincia + ", " + Obj_SE_Plan.vc_DescripcionCanton + ", " + Obj_SE_Plan.vc_DescripcionDistrito + ", " +Obj_SE_Plan.vc_DirFinca;
                lb_Actividad.Text = lb_Actividad.Text + " " + Obj_SE_PlanAct.vc_EjeTematico + ", " + Obj_SE_PlanAct.vc_Tema + ", " + Obj_SE_PlanAct.vc_Actividad + ", Rubro: " + Obj_SE_PlanAct.vc_Rubro + " Problema Situación:" + Obj_SE_PlanAct.vc_Problema;
              
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Adds farm and producer data to three labels and replaces lb_Actividad with a single
        /// space. A null obj_RPF fails on the first line, so no label changes.
        /// </summary>
        public void CargarFincaProdcutor()
        {
            try
            {
                lb_Productor.Text = lb_Productor.Text + " " + obj_RPF.vc_Identificacion + " "+ obj_RPF.vc_NombreProductor;
                lb_PlanFinca.Text = lb_PlanFinca.Text + " Finca # " + obj_RPF.iPk_Fincas.ToString();
                lb_Finca.Text = lb_Finca.Text + " " + obj_RPF.vc_DescripcionProvincia + ", " + obj_RPF.vc_DescripcionCanton + ", " + obj_RPF.vc_DescripcionDistrito + ", " + obj_RPF.vc_DirFinca ;
                lb_Actividad.Text = " " ;

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Validates the form, builds a new sheet, fills it according to strTipo and inserts it.
        /// The insert's return value becomes the sheet key. Parse or null errors raised by the fill
        /// methods reach the catch and are shown with their message.
        /// </summary>
        async private void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (await ValidarDatos())
                {
                    obj_SE_Hoja=new Obj_SE_HojaVisita();
                    Cls_SE_HojaVisita objHV = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                    switch (strTipo) {

                        case "FINCA":
                            LlenarDatosFinca();
                            obj_SE_Hoja.iPk_HojaVisita = objHV.SE_HojaVisitaFincaIns(obj_SE_Hoja);
                            break;
                        case "PLAN":
                            LlenarDatos();
                            obj_SE_Hoja.iPk_HojaVisita = objHV.SE_HojaVisitaIns(obj_SE_Hoja);
                            break;


                    }
                    // A key of 0 is treated as a failed insert. The page stays open so the user
                    // can retry.
                    if (obj_SE_Hoja.iPk_HojaVisita == 0)
                    {
                        await DisplayAlert("Error Registro Hoja Visita", "Error al registrar la Hoja de Visita", "Aceptar");
                        return;
                    }
                    await DisplayAlert("Registro Hoja Visita", "Registro Ingresado Correctamente", "Aceptar");
                    await Navigation.PopAsync();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error Registro Hoja Visita", "Error al registrar: " + ex.Message, "Aceptar");
            }
        }
        /// <summary>
        /// Checks the coordinates, the technique, and in "FINCA" mode the rubro, in that order. It
        /// stops at the first failure with one alert, and any exception returns false with no
        /// alert.
        /// </summary>
        async private Task<bool> ValidarDatos()
        {
            try
            {
                // Only the exact text "0" is rejected. Empty or non-numeric text passes here and
                // fails later in decimal.Parse, inside the fill method.
                if (d_Latitud.Text == "0")
                {
                    await DisplayAlert("Registro Hoja Visita", "Coordenadas Sin Indicar", "OK");
                    return false;
                }
                if (Dxcmb_Tecnicas.SelectedIndex == -1)
                {
                    await DisplayAlert("Registro Hoja Visita", "Técnicas Sin Indicar", "OK");
                    return false;
                }
                if (strTipo == "FINCA" && dxcmb_Rubro.SelectedIndex == -1)
                {
                    await DisplayAlert("Registro Hoja Visita", "Rubro Sin Indicar", "OK");
                    return false;
                }
                return true;



            }
            catch (Exception)
            {
                return false;
            }


        }
        /// <summary>
        /// Copies the form and the plan objects into obj_SE_Hoja for "PLAN" mode. The staff record
        /// is looked up by the session's user name, and its i_Fk_Funcionario fills both the staff
        /// and the user key.
        /// </summary>
        private void LlenarDatos()
        {
            try
            {

                Cls_Tools tools = new Cls_Tools();
                obj_SE_Hoja.d_NumeroHoja = 0;
                obj_SE_Hoja.iFk_Agencia = Obj_SE_Plan.iPK_Agencia;
                obj_SE_Hoja.dt_Fecha = DateTime.Now;
                obj_SE_Hoja.iFk_Productor = Obj_SE_Plan.i_Fk_Productor;
                obj_SE_Hoja.vc_Recomendaciones = txt_Recomendaciones.Text;
                obj_SE_Hoja.vc_Observaciones = txt_Observaciones.Text;
                Cls_NivelFuncionario obj_NF = new Cls_NivelFuncionario(App.BD.DatabasePath);
                obj_NivelFuncionario obj_fun = obj_NF.ObtenerNivelFuncionarioUsuario(App.Obj_SysP.vc_UsuarioActual);
                obj_SE_Hoja.iFk_Funcionario = obj_fun.i_Fk_Funcionario;
               

                Obj_Cat_SE_Tecnica obj_t = new Obj_Cat_SE_Tecnica();
                obj_t = (Obj_Cat_SE_Tecnica)Dxcmb_Tecnicas.SelectedItem;
                obj_SE_Hoja.iFk_Tecnica = obj_t.i_Pk_Tecnica;
                obj_SE_Hoja.dt_FechaRegistro = DateTime.Now;
                obj_SE_Hoja.iFk_Usuario = obj_fun.i_Fk_Funcionario;
                // Worked example: an area of 25000 with "Metros" selected is stored as 2.5. Any
                // other unit keeps the value unchanged.
                obj_SE_Hoja.d_Area = decimal.Parse(dxne_Area.Value.ToString());
                if ((string)Dxcmb_UnidadMedida.SelectedItem== "Metros")
                {
                    obj_SE_Hoja.d_Area = obj_SE_Hoja.d_Area / 10000;
                }
                // decimal.Parse uses the current culture, which is the same culture the
                // geolocation handler used when it formatted these texts.
                obj_SE_Hoja.d_Latitud = decimal.Parse(d_Latitud.Text);
                obj_SE_Hoja.d_Logitud = decimal.Parse(d_Longitud.Text);
                obj_SE_Hoja.i_Fk_ListaActividad = Obj_SE_PlanAct.i_Pk_ListaActividad;
                // The start and the end are each built from a date picker plus the hours, minutes
                // and seconds of its time picker, with 0 as the last argument to tools.ChangeTime.
                obj_SE_Hoja.dt_Inicio = tools.ChangeTime(dt_FechaI.Date, dt_HoraI.Time.Hours, dt_HoraI.Time.Minutes, dt_HoraI.Time.Seconds, 0);
                obj_SE_Hoja.dt_Final = tools.ChangeTime(dt_FechaF.Date, dt_HoraF.Time.Hours, dt_HoraF.Time.Minutes, dt_HoraF.Time.Seconds, 0);
                obj_SE_Hoja.b_Completada = (bool)Dxchk_Completada.IsChecked;

            }
            catch
            {
                // Rethrows the exception, so the calling button handler shows it in an alert.
                throw;
            }
        }
        /// <summary>
        /// Works like LlenarDatos, but for "FINCA" mode: the keys come from obj_RPF, the farm and
        /// rubro keys are added, and no plan activity is set.
        /// </summary>
        private void LlenarDatosFinca()
        {
            try
            {

                Cls_Tools tools = new Cls_Tools();
                obj_SE_Hoja.d_NumeroHoja = 0;
                obj_SE_Hoja.iFk_Agencia = obj_RPF.iPK_Agencia;
                obj_SE_Hoja.dt_Fecha = DateTime.Now;
                obj_SE_Hoja.iFk_Productor = obj_RPF.iFk_Productores;
                obj_SE_Hoja.vc_Recomendaciones = txt_Recomendaciones.Text;
                obj_SE_Hoja.vc_Observaciones = txt_Observaciones.Text;
                Cls_NivelFuncionario obj_NF = new Cls_NivelFuncionario(App.BD.DatabasePath);
                obj_NivelFuncionario obj_fun = obj_NF.ObtenerNivelFuncionarioUsuario(App.Obj_SysP.vc_UsuarioActual);
                obj_SE_Hoja.iFk_Funcionario = obj_fun.i_Fk_Funcionario;


                Obj_Cat_SE_Tecnica obj_t = new Obj_Cat_SE_Tecnica();
                obj_t = (Obj_Cat_SE_Tecnica)Dxcmb_Tecnicas.SelectedItem;
                obj_SE_Hoja.iFk_Tecnica = obj_t.i_Pk_Tecnica;
                obj_SE_Hoja.dt_FechaRegistro = DateTime.Now;
                obj_SE_Hoja.iFk_Usuario = obj_fun.i_Fk_Funcionario;
                obj_SE_Hoja.d_Area = decimal.Parse(dxne_Area.Value.ToString());
                if ((string)Dxcmb_UnidadMedida.SelectedItem== "Metros")
                {
                    obj_SE_Hoja.d_Area = obj_SE_Hoja.d_Area / 10000;
                }
                obj_SE_Hoja.d_Latitud = decimal.Parse(d_Latitud.Text);
                obj_SE_Hoja.d_Logitud = decimal.Parse(d_Longitud.Text);
             
                obj_SE_Hoja.dt_Inicio = tools.ChangeTime(dt_FechaI.Date, dt_HoraI.Time.Hours, dt_HoraI.Time.Minutes, dt_HoraI.Time.Seconds, 0);
                obj_SE_Hoja.dt_Final = tools.ChangeTime(dt_FechaF.Date, dt_HoraF.Time.Hours, dt_HoraF.Time.Minutes, dt_HoraF.Time.Seconds, 0);
                obj_SE_Hoja.b_Completada = (bool)Dxchk_Completada.IsChecked;
                obj_SE_Hoja.iFk_Finca = obj_RPF.iPk_Fincas;
                // This method is only called from the "FINCA" branches, so the rubro always comes
                // from the selected item, which ValidarDatos has already required.
                if (strTipo == "FINCA")
                {
                    Obj_Rubro obj_Rubros = new Obj_Rubro();
                    obj_Rubros = (Obj_Rubro)dxcmb_Rubro.SelectedItem;
                    obj_SE_Hoja.iFk_Rubro=obj_Rubros.iPk_Rubro;
                }
                else
                {
                    obj_SE_Hoja.iFk_Rubro =0;
                }



            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Fetches the sheet by obj_SE_HojaVw.iPk_HojaVisita. If no row comes back, nothing changes
        /// and the register button stays visible. If a row is found, the register button is swapped
        /// for the modify button and the stored values are loaded into the controls. Any exception
        /// is swallowed, which can leave the form partly filled.
        /// </summary>
        public void CargarDatos()
        {
            try
            {
                Cls_SE_HojaVisita objHoja = new Cls_SE_HojaVisita(App.BD.DatabasePath);
                List<Obj_SE_HojaVisita> objHV = objHoja.SE_HojaVisitaSeliPK(obj_SE_HojaVw.iPk_HojaVisita);
                if (objHV.Count > 0)
                {
                    Dxbtn_Registrar.IsVisible = false;
                    Dxbtn_Modificar.IsVisible = true;
                    obj_SE_Hoja = objHV[0];

                    d_Latitud.Text = obj_SE_Hoja.d_Latitud.ToString();
                    d_Longitud.Text = obj_SE_Hoja.d_Logitud.ToString();

                    Cls_SE_Cat objCat = new Cls_SE_Cat(App.BD.DatabasePath);
                    // The stored technique's own row gives its action key, which is used to select
                    // the parent action first.
                    List<Obj_Cat_SE_Tecnica> objTecnica = objCat.Cat_SE_TecnicaSeliPK(obj_SE_Hoja.iFk_Tecnica);
                    int i = 0;
                    List<Obj_Cat_SE_Accion> objAccion = new List<Obj_Cat_SE_Accion>();
                    objAccion = (List<Obj_Cat_SE_Accion>)Dxcmb_Acciones.ItemsSource;
                    while (i < objAccion.Count)
                    {
                        if (objAccion[i].i_Pk_Accion == objTecnica[0].i_Fk_Accion)
                        {
                            Dxcmb_Acciones.SelectedIndex = i;
                            i = objAccion.Count;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    i = 0;
                    // Must run after the action is selected, because CargarTecnica reads
                    // Dxcmb_Acciones.SelectedItem. If no action matched, it throws, and the empty
                    // catch skips the rest of the form.
                    CargarTecnica();
                    objTecnica = (List<Obj_Cat_SE_Tecnica>)Dxcmb_Tecnicas.ItemsSource;
                    while (i < objTecnica.Count)
                    {
                        if (objTecnica[i].i_Pk_Tecnica == obj_SE_Hoja.iFk_Tecnica)
                        {
                            Dxcmb_Tecnicas.SelectedIndex = i;
                            i = objTecnica.Count;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    i = 0;

                    txt_Observaciones.Text = obj_SE_Hoja.vc_Observaciones;
                    txt_Recomendaciones.Text = obj_SE_Hoja.vc_Recomendaciones;
                    dt_FechaI.Date = obj_SE_Hoja.dt_Inicio;
                    dt_FechaF.Date = obj_SE_Hoja.dt_Final;
                    // Formatting the time as "HH:mm:ss" and parsing it back gives a time of day
                    // for the picker, which drops any fractional seconds.
                    dt_HoraI.Time = TimeSpan.Parse(obj_SE_Hoja.dt_Inicio.ToString("HH:mm:ss"));
                    dt_HoraF.Time = TimeSpan.Parse(obj_SE_Hoja.dt_Final.ToString("HH:mm:ss"));
                    dxne_Area.Value = obj_SE_Hoja.d_Area;
                    // Resets the unit combo to its first entry, the same default that CargarCombo
                    // sets.
                    Dxcmb_UnidadMedida.SelectedIndex = 0;
                    Dxchk_Completada.IsChecked = obj_SE_Hoja.b_Completada;

                }


            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Fills the form from obj_SE_Hoja as it already stands, then restores the cascading
        /// selections. The region is found through the stored agency's region, then the agency list
        /// is reloaded and the agency selected. If a rubro key is stored, the plan is found through
        /// the rubro's plan, then the rubro list is reloaded and the rubro selected. Any exception
        /// is swallowed, which can leave the form partly filled.
        /// </summary>
        public void CargarDatosFinca()
        {
            try
            {
                Cls_SE_HojaVisita objHoja = new Cls_SE_HojaVisita(App.BD.DatabasePath);

                Dxbtn_Registrar.IsVisible = false;
                Dxbtn_Modificar.IsVisible = true;

                d_Latitud.Text = obj_SE_Hoja.d_Latitud.ToString();
                d_Longitud.Text = obj_SE_Hoja.d_Logitud.ToString();

                    Cls_SE_Cat objCat = new Cls_SE_Cat(App.BD.DatabasePath);
                    List<Obj_Cat_SE_Tecnica> objTecnica = objCat.Cat_SE_TecnicaSeliPK(obj_SE_Hoja.iFk_Tecnica);
                    int i = 0;
                    List<Obj_Cat_SE_Accion> objAccion = new List<Obj_Cat_SE_Accion>();
                    objAccion = (List<Obj_Cat_SE_Accion>)Dxcmb_Acciones.ItemsSource;
                    while (i < objAccion.Count)
                    {
                        if (objAccion[i].i_Pk_Accion == objTecnica[0].i_Fk_Accion)
                        {
                            Dxcmb_Acciones.SelectedIndex = i;
                            i = objAccion.Count;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    i = 0;
                    CargarTecnica();
                    objTecnica = (List<Obj_Cat_SE_Tecnica>)Dxcmb_Tecnicas.ItemsSource;
                    while (i < objTecnica.Count)
                    {
                        if (objTecnica[i].i_Pk_Tecnica == obj_SE_Hoja.iFk_Tecnica)
                        {
                            Dxcmb_Tecnicas.SelectedIndex = i;
                            i = objTecnica.Count;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    i = 0;

                    txt_Observaciones.Text = obj_SE_Hoja.vc_Observaciones;
                    txt_Recomendaciones.Text = obj_SE_Hoja.vc_Recomendaciones;
                    dt_FechaI.Date = obj_SE_Hoja.dt_Inicio;
                    dt_FechaF.Date = obj_SE_Hoja.dt_Final;
                    dt_HoraI.Time = TimeSpan.Parse(obj_SE_Hoja.dt_Inicio.ToString("HH:mm:ss"));
                    dt_HoraF.Time = TimeSpan.Parse(obj_SE_Hoja.dt_Final.ToString("HH:mm:ss"));
                    dxne_Area.Value = obj_SE_Hoja.d_Area;
                    Dxcmb_UnidadMedida.SelectedIndex = 0;
                    Dxchk_Completada.IsChecked = obj_SE_Hoja.b_Completada;
                    i = 0;
                Cls_Agencia obj_A = new Cls_Agencia(App.BD.DatabasePath);
                Obj_Agencia obj_Age = new Obj_Agencia();
                obj_Age=obj_A.ObtenerAgenciaID(obj_SE_Hoja.iFk_Agencia);

                List<Obj_DireccionRegional> objdr = new List<Obj_DireccionRegional>();
                objdr = (List<Obj_DireccionRegional>)dxcmb_DirecionRegional.ItemsSource;
                while (i < objdr.Count)
                {
                    if (objdr[i].iPk_Direccion == obj_Age.iFk_DireccionRegional)
                    {
                        dxcmb_DirecionRegional.SelectedIndex = i;
                        i = objdr.Count;
                    }
                    else
                    {
                        i++;
                    }
                }
                i = 0;
                // Called directly so that the agency list matches the region just selected before
                // the stored agency is searched for in it.
                CargarAgencias();
                List<Obj_Agencia> objAgen = new List<Obj_Agencia>();
                objAgen = (List<Obj_Agencia>)dxcmb_Agencia.ItemsSource;
                while (i < objAgen.Count)
                {
                    if (objAgen[i].iPk_Agencia == obj_SE_Hoja.iFk_Agencia)
                    {
                        dxcmb_Agencia.SelectedIndex = i;
                        i = objAgen.Count;
                    }
                    else
                    {
                        i++;
                    }
                }
                i = 0;

                // A rubro key of 0 or less means no rubro, so the plan and rubro combos are left
                // as they were.
                if (obj_SE_Hoja.iFk_Rubro>0)
                {
                    Cls_Rubros objR = new Cls_Rubros(App.BD.DatabasePath);
                    Obj_Rubro obj_R = new Obj_Rubro();
                    obj_R=objR.ObtenerRubro(obj_SE_Hoja.iFk_Rubro);

                    List<Obj_PlanAT> objPlan = new List<Obj_PlanAT>();
                    objPlan = (List<Obj_PlanAT>)dxcmb_PlanAT.ItemsSource;
                    while (i < objPlan.Count)
                    {
                        if (objPlan[i].iPk_PlanAT == obj_R.iFk_PlanAT)
                        {
                            dxcmb_PlanAT.SelectedIndex = i;
                            i = objPlan.Count;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    i = 0;
                    // Reloads the rubros for the plan just selected. CargarRubros clears the rubro
                    // selection, and the loop below sets it again.
                    CargarRubros();
                    List<Obj_Rubro> objRub = new List<Obj_Rubro>();
                    objRub = (List<Obj_Rubro>)dxcmb_Rubro.ItemsSource;
                    while (i < objRub.Count)
                    {
                        if (objRub[i].iPk_Rubro== obj_SE_Hoja.iFk_Rubro)
                        {
                            dxcmb_Rubro.SelectedIndex = i;
                            i = objRub.Count;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    i = 0;
                }
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// Requests a medium-accuracy position and writes the latitude and longitude as
        /// current-culture text. A null location or any exception leaves both fields unchanged, and
        /// the exceptions are only logged.
        /// </summary>
        async private void Dxbtn_Georeferencia_Clicked(object sender, EventArgs e)
        {
            try
            {
                var location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));
                if (location != null)
                {
                    d_Latitud.Text = location.Latitude.ToString();
                    d_Longitud.Text = location.Longitude.ToString();
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                Console.WriteLine(fnsEx.Message);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                Console.WriteLine(fneEx.Message);
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                Console.WriteLine(pEx.Message);
            }
            catch (Exception ex)
            {
                // Unable to get location
                Console.WriteLine(ex.Message);
            }

        }
        /// <summary>
        /// Works like the register handler but calls the update methods. No check is made on the
        /// returned key here, so the success alert follows any update that does not throw.
        /// </summary>
        async private void Dxbtn_Modificar_Clicked(object sender, EventArgs e)
        { 
            try
            {
                if (await ValidarDatos())
                {
                    Cls_SE_HojaVisita objHV = new Cls_SE_HojaVisita(App.BD.DatabasePath);

                    switch (strTipo)
                    {

                        case "FINCA":
                            LlenarDatosFinca();
                            obj_SE_Hoja.iPk_HojaVisita = objHV.SE_HojaVisitaFincaUpd(obj_SE_Hoja);
                            break;
                        case "PLAN":
                            LlenarDatos();
                            obj_SE_Hoja.iPk_HojaVisita = objHV.SE_HojaVisitaUpd(obj_SE_Hoja);
                            break;

                    }
                    await DisplayAlert("Actualizar Hoja Visita", "Registro Modificado Correctamente", "Aceptar");
                    await Navigation.PopAsync();
                }
            }
            catch (Exception ex)
            {
                await DisplayAlert("Error Actualizar Hoja Visita", "Error al modificar: " + ex.Message, "Aceptar");

            }
        }

        /// <summary>
        /// Each region change reloads the agency list and clears the agency selection.
        /// </summary>
        private void dxcmb_DirecionRegional_SelectionChanged(object sender, EventArgs e)
        {
            CargarAgencias();
        }
        /// <summary>
        /// Loads the agencies for the selected region. With no region selected, the exception is
        /// swallowed and the previous list stays in place.
        /// </summary>
        private void CargarAgencias()
        {
            try
            {
                Obj_DireccionRegional objDir = (Obj_DireccionRegional)dxcmb_DirecionRegional.SelectedItem;

                Cls_Agencia obj_Age = new Cls_Agencia(App.BD.DatabasePath);
                List<Obj_Agencia> objAgencia = obj_Age.ObtenerAgencia(objDir.iPk_Direccion);
                dxcmb_Agencia.ItemsSource = objAgencia;
                dxcmb_Agencia.ValueMember = "iPk_Agencia";
                dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                dxcmb_Agencia.SelectedIndex = -1;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each plan change reloads the rubro list and clears the rubro selection.
        /// </summary>
        private void dxcmb_PlanAT_SelectionChanged(object sender, EventArgs e)
        {
            CargarRubros();
            
        }
        /// <summary>
        /// Loads the rubros for the selected plan. With no plan selected, the exception is
        /// swallowed and the previous rubro list stays in place.
        /// </summary>
        private void CargarRubros()
        {
            try
            {
                Obj_PlanAT objPlan = (Obj_PlanAT)dxcmb_PlanAT.SelectedItem;

                Cls_Rubros obj_Rubros = new Cls_Rubros(App.BD.DatabasePath);
                List<Obj_Rubro> objPlanAT = obj_Rubros.ObtenerRubroPlanAT(objPlan.iPk_PlanAT);
                dxcmb_Rubro.ItemsSource = objPlanAT;
                dxcmb_Rubro.ValueMember = "iPk_Rubro";
                dxcmb_Rubro.DisplayMember = "vc_Rubro";
                dxcmb_Rubro.SelectedIndex = -1;

            }
            catch (Exception)
            {
            }
        }
    }
}
