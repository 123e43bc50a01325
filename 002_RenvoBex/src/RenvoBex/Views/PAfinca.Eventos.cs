/*
 * Loads, restores, collects and saves several sections of the PAfinca form against the local
 * database, using data classes built on App.BD.DatabasePath. Pickers are first bound to lookup
 * lists; saved keys in obj_F are then turned back into selections by matching each picker's
 * display text, and the LlenarProducir method copies the controls back into obj_F before it is
 * saved. Save buttons fill the shared obj_F or obj_PA object, call a database method and treat a
 * positive row count as success. Province and canton pickers cascade into canton and district
 * lists, for both the farm set and the household-head (JH) set. The Residen checkbox copies the
 * farm location into the JH set.
 */
using System;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    public partial class PAfinca : ContentPage
    {       
        #region Cargar Productor        
        #region Cargar Ventas,Gastos y Año de producir        
        private void CargarProducir()
        {
            // One data-access object serves all three key lookups below.
            Cls_VariosFinca objVentas = new Cls_VariosFinca(App.BD.DatabasePath);
            // Counts are shown as plain integer text, so LlenarProducir can read them back with
            // int.Parse.
            chk_Contratan.IsChecked = obj_F.b_Contratan;
            txt_HombreP.Text = obj_F.i_HombreP.ToString();
            txt_MujerP.Text = obj_F.i_MujerP.ToString();
            txt_HombreT.Text = obj_F.i_HombreT.ToString();
            txt_MujerT.Text = obj_F.i_MujerT.ToString();
            // A key of 0 or less means nothing was saved, so the picker keeps its current
            // selection.
            if (obj_F.i_Fk_YearProducir > 0)
            {
                Obj_YearProducir listaYearProducir = objVentas.ObtenerYearProducir(obj_F.i_Fk_YearProducir);
                // The match is on display text, so it only succeeds after CargarComboProducir has
                // bound the pickers and filled Items with the vc_YearProducir strings.
                for (int i = 0; i < cmb_YearProduccir.Items.Count; i++)
                {
                    if (cmb_YearProduccir.Items[i].ToString() == listaYearProducir.vc_YearProducir)
                    {
                        cmb_YearProduccir.SelectedIndex = i;
                        // Setting i to Count ends the loop after the first match. For example, if
                        // the third item equals the stored text, SelectedIndex becomes 2 and the
                        // loop stops. Later duplicates of the same text are never chosen.
                        i = cmb_YearProduccir.Items.Count;
                    }
                }
            }

            if (obj_F.i_Fk_MensualGastos > 0)
            {
                Obj_MensualGasto listaGastos = objVentas.ObtenerMensualGasto(obj_F.i_Fk_MensualGastos);
                for (int i = 0; i < cmb_ValorGastos.Items.Count; i++)
                {
                    if (cmb_ValorGastos.Items[i].ToString() == listaGastos.vc_MensualGastos)
                    {
                        cmb_ValorGastos.SelectedIndex = i;
                        i = cmb_ValorGastos.Items.Count;
                    }
                }
            }

            // Ventas follows the same lookup-and-match pattern, keyed by i_Pk_MensualVentas.
            if (obj_F.i_Pk_MensualVentas > 0)
            {
                Obj_MensualVenta listaVentas = objVentas.ObtenerMensualVenta(obj_F.i_Pk_MensualVentas);
                for (int i = 0; i < cmb_ValorVentas.Items.Count; i++)
                {
                    if (cmb_ValorVentas.Items[i].ToString() == listaVentas.vc_IngresoVentas)
                    {
                        cmb_ValorVentas.SelectedIndex = i;
                        i = cmb_ValorVentas.Items.Count;
                    }
                }
            }
        }
        #endregion                      
        
        /// <summary>
        /// Copies the production section into obj_F, which btn_ActualizarProducir_Clicked then
        /// saves.
        /// </summary>
        private void LlenarProducir()
        {
            try
            {
                Cls_VariosFinca objVariosF = new Cls_VariosFinca(App.BD.DatabasePath);
                // The casts assume the pickers hold the object types bound by CargarComboProducir.
                // With no selection, SelectedItem is null and the property reads below throw
                // NullReferenceException.
                Obj_MensualVenta objVent = (Obj_MensualVenta)cmb_ValorVentas.SelectedItem;
                Obj_MensualGasto objGast = (Obj_MensualGasto)cmb_ValorGastos.SelectedItem;
                Obj_YearProducir objYear = (Obj_YearProducir)cmb_YearProduccir.SelectedItem;
                obj_F.b_Contratan = chk_Contratan.IsChecked;
                // int.Parse throws FormatException on empty or non-integer text such as "" or
                // "3.5". Fields assigned before the failing line stay changed in obj_F.
                obj_F.i_HombreP = int.Parse(txt_HombreP.Text);
                obj_F.i_MujerP = int.Parse(txt_MujerP.Text);
                obj_F.i_HombreT = int.Parse(txt_HombreT.Text);
                obj_F.i_MujerT = int.Parse(txt_MujerT.Text);
                obj_F.i_Pk_MensualVentas = objVent.i_Pk_MensualVentas;
                obj_F.i_Fk_MensualGastos = objGast.i_Pk_MensualGastos;
                obj_F.i_Fk_YearProducir = objYear.i_Pk_YearProducir;

            }
            catch
            {
                // The exception is rethrown unchanged, so the caller's catch shows the generic
                // error alert.
                throw;
            }
        }

        #region Cargar combo productor (Años)
        /// <summary>
        /// All three lists are fetched before any picker is bound. A failure while fetching leaves
        /// all three pickers unbound, and the empty catch hides it.
        /// </summary>
        private void CargarComboProducir()
        {
            try
            {
                Cls_VariosFinca objVariosF = new Cls_VariosFinca(App.BD.DatabasePath);
                var listaV = objVariosF.ObtenerMensualVenta();
                var listaG = objVariosF.ObtenerMensualGasto();
                var listaY = objVariosF.ObtenerYearProducir();
                //Años
                cmb_YearProduccir.ItemsSource = listaY;
                // ItemDisplayBinding picks the property shown for each item. CargarProducir later
                // compares against that same text.
                cmb_YearProduccir.ItemDisplayBinding = new Binding("vc_YearProducir");

                //Gastos Mensuales
                cmb_ValorGastos.ItemsSource = listaG;
                cmb_ValorGastos.ItemDisplayBinding = new Binding("vc_MensualGastos");

                //Ventas
                cmb_ValorVentas.ItemsSource = listaV;
                cmb_ValorVentas.ItemDisplayBinding = new Binding("vc_IngresoVentas");
            }
            catch
            {
            }
        }

        #endregion        
        #endregion 

        #region Ubicaciones
        /// <summary>
        /// The province list is fetched twice, so the farm picker and the household-head picker
        /// each get their own list.
        /// </summary>
        private void CargarProvincia()
        {
            Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);            
            cmb_Provincia.ItemsSource = objU.ObtenerProvincia();
            cmb_Provincia.ItemDisplayBinding = new Binding("vc_DescripcionProvincia");
            cmb_ProvinciaJH.ItemsSource = objU.ObtenerProvincia();
            cmb_ProvinciaJH.ItemDisplayBinding = new Binding("vc_DescripcionProvincia");
        }
        #endregion
        #region Cargar Información Finca
        /// <summary>
        /// Binds land-tenure options, shown by vc_Tenencia.
        /// </summary>
        private void CargarTenencia()
        {
            Cls_VariosFinca objVF = new Cls_VariosFinca(App.BD.DatabasePath);
            cmb_Tenencia.ItemsSource = objVF.ObtenerTenencia();
            cmb_Tenencia.ItemDisplayBinding = new Binding("vc_Tenencia");
        }
        #endregion
        #region Cargar Plan Atención Técnica
        /// <summary>
        /// Fills the technical-assistance plan picker. Choosing a plan triggers
        /// cmb_PlanAT_SelectedIndexChanged, which loads the matching rubros.
        /// </summary>
        private void CargarPlanAT()
        {
            Cls_Rubros objR = new Cls_Rubros(App.BD.DatabasePath);
            var lipAT = objR.ObtenerPlanAT();
            cmb_PlanAT.ItemsSource = lipAT;
            cmb_PlanAT.ItemDisplayBinding = new Binding("vc_PlanAT");
        }
        #endregion

        #region Cargar combo (Escolaridad, Etnia y Ingreso Bruto)
        /// <summary>
        /// The education, ethnicity and gross-income pickers each get a list from Cls_VariosHogar,
        /// following the same bind-and-display pattern.
        /// </summary>
        private void CargarEscolaridad()
        {
            Cls_VariosHogar ObjF = new Cls_VariosHogar(App.BD.DatabasePath);
            var listaE = ObjF.ObtenerEscolaridad();
            cmb_Escolaridad.ItemsSource = listaE;
            cmb_Escolaridad.ItemDisplayBinding = new Binding("vc_NivelEducativo");
        }

        private void CargarEtnia()
        {
            Cls_VariosHogar ObjF = new Cls_VariosHogar(App.BD.DatabasePath);
            var listaE = ObjF.ObtenerEtnia();
            cmb_Etnia.ItemsSource = listaE;
            cmb_Etnia.ItemDisplayBinding = new Binding("vc_Etnia");
        }
        private void CargarIngresoBruto()
        {
            Cls_VariosHogar ObjF = new Cls_VariosHogar(App.BD.DatabasePath);
            var listaIB = ObjF.ObtenerIngresoBruto();
            cmb_IngresoBruto.ItemsSource = listaIB;
            cmb_IngresoBruto.ItemDisplayBinding = new Binding("vc_IngresoBruto");
        }

        /// <summary>
        /// Adds four fixed strings straight to Items instead of binding ItemsSource. Any exception
        /// is silently ignored.
        /// </summary>
        private void CargarTipoIdentificacion()
        {
            try
            {
                this.cmb_TipoIndentificacion.Items.Add("Cedula física");
                this.cmb_TipoIndentificacion.Items.Add("Cedula Residencia");
                this.cmb_TipoIndentificacion.Items.Add("DIMEX");
                this.cmb_TipoIndentificacion.Items.Add("Pasaporte");
            }
            catch
            {

            }
        }
        #endregion

        #region Cambios de Index en controles de localización

        /// <summary>
        /// Requests one position fix at medium accuracy and writes it into the three text fields.
        /// </summary>
        private async void btn_Georeferencia_Clicked(object sender, EventArgs e)
        {
            try
            {
                var request = new GeolocationRequest(GeolocationAccuracy.Medium);
                var location = await Geolocation.GetLocationAsync(request);
                // A null location leaves the fields unchanged.
                if (location != null)
                {
                    d_Latitud.Text = "" + location.Latitude;
                    d_Longitud.Text = "" + location.Longitude;
                    // Altitude is a nullable double, so when the device reports none,
                    // concatenating it with "" gives an empty string.
                    d_Altitud.Text = "" + location.Altitude;
                }
            }
            catch (FeatureNotSupportedException fnsEx)
            {
                // Handle not supported on device exception
                System.Console.WriteLine(fnsEx.Message);
            }
            catch (FeatureNotEnabledException fneEx)
            {
                // Handle not enabled on device exception
                System.Console.WriteLine(fneEx.Message);
            }
            catch (PermissionException pEx)
            {
                // Handle permission exception
                System.Console.WriteLine(pEx.Message);
            }
            catch (Exception ex)
            {
                // Unable to get location
                System.Console.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Reloads the canton list for the chosen farm province. When the selection is cleared, pro
        /// is null, so reading its key throws. The catch only logs the exception, and the canton
        /// list stays as it was.
        /// </summary>
        private void cmb_Provincia_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                Obj_Provincia pro = new Obj_Provincia();
                Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);
                pro = (Obj_Provincia)cmb_Provincia.SelectedItem;
                cmb_Canton.ItemsSource = objU.ObtenerCanton(pro.i_PK_Provincia);
                cmb_Canton.ItemDisplayBinding = new Binding("vc_DescripcionCanton");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

        }

        /// <summary>
        /// Same cascade one level down: the chosen canton's key loads its districts.
        /// </summary>
        private void cmb_Canton_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                var cant = (Obj_Canton)cmb_Canton.SelectedItem;
                Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);
                cmb_Distrito.ItemsSource = objU.ObtenerDistrito(cant.i_PK_Canton);
                cmb_Distrito.ItemDisplayBinding = new Binding("vc_DescripcionDistrito");
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex.Message);
            }

        }
        #endregion

        #region Cambios de Index en controles Plan Atención Técnica
        /// <summary>
        /// There is no try here, so a null plan selection throws out of the event handler.
        /// </summary>
        private void cmb_PlanAT_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cls_Rubros objR = new Cls_Rubros(App.BD.DatabasePath);
            Obj_PlanAT objPlanAT = (Obj_PlanAT)cmb_PlanAT.SelectedItem;
            var lir = objR.ObtenerRubroPlanAT(objPlanAT.iPk_PlanAT);
            cmb_Rubro.ItemsSource = lir;
            cmb_Rubro.ItemDisplayBinding = new Binding("vc_Rubro");
        }
        #endregion

        #region Botones Formulario
        /// <summary>
        /// LlenarDatosLocalizacion runs first, then obj_F goes to PA_FincasInsLocalizacion. A row
        /// count of zero or less shows the failure alert. An exception from either call shows the
        /// generic error.
        /// </summary>
        private async void Btn_ActualizarLocalizacion_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_PA_Fincas objA = new Cls_PA_Fincas(App.BD.DatabasePath);
                LlenarDatosLocalizacion();
                int rowA = objA.PA_FincasInsLocalizacion(obj_F);
                if (rowA > 0)
                {
                    await DisplayAlert("Localización", "Registro Actualizado Correctamente", "OK");
                }
                else
                {
                    await DisplayAlert("Localización", "Error al Actualizar Localización", "OK");
                }
            }
            catch
            {
                await DisplayAlert("Error", "Error al Actualizar", "OK");
            }
        }        

        private async void Btn_ActualizarCar_Clicked(object sender, EventArgs e)
        {
            try
            {
                LlenarCaracteristicas();
                // Values are copied into obj_F before validation runs. When validation returns
                // false, nothing is saved and this method shows no alert.
                var valido = await ValidarCaracterisiticasAsync();
                if (valido)
                {
                    Cls_PA_Fincas objPf = new Cls_PA_Fincas(App.BD.DatabasePath);
                    int rowVF = objPf.PA_DatosFincaUpdCar(obj_F);
                    if (rowVF > 0)
                    {
                        await DisplayAlert("Características", "Registro Actualizado Correctamente", "OK");
                    }
                    else
                    {
                        await DisplayAlert("Características", "Error al Actualizar Características", "OK");
                    }
                }                
            }
            catch
            {
                await DisplayAlert("Error", "Error al Actualizar", "OK");
            }
        }      
        /// <summary>
        /// Saves the household-head data through obj_PA and Cls_PA_PuenteAgro, not through obj_F.
        /// </summary>
        private async void Btn_JefeHogar_Clicked(object sender, EventArgs e)
        {
            try
            {
                LlenarProductor();
                Cls_PA_PuenteAgro objPhe = new Cls_PA_PuenteAgro(App.BD.DatabasePath);
                int rowDH = objPhe.PA_PuenteAgroUpdHogar(obj_PA);
                if (rowDH > 0)
                {
                    await DisplayAlert("Jefe Hogar - Productor", "Registro Actualizado Correctamente", "OK");
                }
                else
                {
                    await DisplayAlert("Jefe Hogar - Productor", "Error al Actualizar los datos del Jefe de Hogar(Productor)", "OK");
                }
            }
            catch
            {
                await DisplayAlert("Error", "Error al Actualizar", "OK");
            }
        }
        #endregion
        #region Cambios de Indices

        /// <summary>
        /// Cascades the household-head province into the JH canton picker. Errors are swallowed
        /// without logging, unlike the farm handler.
        /// </summary>
        private void cmb_ProvinciaJH_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            try
            {
                Obj_Provincia pro = new Obj_Provincia();
                Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);
                pro = (Obj_Provincia)cmb_ProvinciaJH.SelectedItem;
                cmb_CantonJH.ItemsSource = objU.ObtenerCanton(pro.i_PK_Provincia);
                cmb_CantonJH.ItemDisplayBinding = new Binding("vc_DescripcionCanton");
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads JH districts for the chosen JH canton. Any exception is silently ignored.
        /// </summary>
        private void cmb_CantonJH_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            try
            {
                var cant = (Obj_Canton)cmb_CantonJH.SelectedItem;
                Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);
                cmb_DistritoJH.ItemsSource = objU.ObtenerDistrito(cant.i_PK_Canton);
                cmb_DistritoJH.ItemDisplayBinding = new Binding("vc_DescripcionDistrito");
            }
            catch
            {
            }
        }        
        /// <summary>
        /// Parse or cast failures rethrown by LlenarProducir land in the catch below and show the
        /// generic error.
        /// </summary>
        private async void btn_ActualizarProducir_Clicked(object sender, EventArgs e)
        {
            try
            {
                LlenarProducir();
                Cls_PA_Fincas objA = new Cls_PA_Fincas(App.BD.DatabasePath);
                int rowA = objA.PA_DatosFincaUpdAct(obj_F);
                if (rowA > 0)
                {
                    await DisplayAlert("Actividades Producción", "Registro Actualizado Correctamente", "OK");
                }
                else
                {
                    await DisplayAlert("Actividades Producción", "Error al Actualizar los datos", "OK");
                }
            }
            catch
            {
                await DisplayAlert("Error", "Error al Actualizar", "OK");
            }
        }
        #endregion

        private void chk_Residen_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Only checking the box copies anything. Unchecking leaves the JH fields as they are.
            if (!chk_Residen.IsChecked)
            {
                return;
            }
            try
            {
                Cls_Ubicaciones Lib = new Cls_Ubicaciones(App.BD.DatabasePath);
                Obj_Provincia pro = new Obj_Provincia();
                Obj_Canton cant = new Obj_Canton();
                Obj_Distrito dist = new Obj_Distrito();
                pro = (Obj_Provincia)cmb_Provincia.SelectedItem;
                for (int i = 0; i < cmb_ProvinciaJH.Items.Count; i++)
                {
                    
                    // Throws if no farm province is selected. The catch then stops the copy before
                    // the canton, district and address steps.
                    if (cmb_ProvinciaJH.Items[i].ToString() == pro.vc_DescripcionProvincia.ToString())
                    {
                        // Setting SelectedIndex can also fire
                        // cmb_ProvinciaJH_SelectedIndexChanged_1. The cantons are still reloaded
                        // explicitly next, so the canton match below always runs against the
                        // copied province's list.
                        cmb_ProvinciaJH.SelectedIndex = i;
                        i = cmb_ProvinciaJH.Items.Count;
                    }                    
                }
                cmb_CantonJH.ItemsSource = Lib.ObtenerCanton(pro.i_PK_Provincia);
                cmb_CantonJH.ItemDisplayBinding = new Binding("vc_DescripcionCanton");
                // The canton is matched by description within the freshly loaded list. With no
                // match, the JH canton keeps its previous index, but districts are still loaded
                // for the farm canton's key.
                cant = (Obj_Canton)cmb_Canton.SelectedItem;
                for (int i = 0; i < cmb_CantonJH.Items.Count; i++)
                {                   
                    if (cmb_CantonJH.Items[i].ToString() == cant.vc_DescripcionCanton)
                    {
                        cmb_CantonJH.SelectedIndex = i;
                        i = cmb_CantonJH.Items.Count;
                    }                  
                }
                // Districts are reloaded explicitly for the same reason as cantons, before the
                // farm district's description is matched.
                cmb_DistritoJH.ItemsSource = Lib.ObtenerDistrito(cant.i_PK_Canton);
                cmb_DistritoJH.ItemDisplayBinding = new Binding("vc_DescripcionDistrito");
                dist = (Obj_Distrito)cmb_Distrito.SelectedItem;
                for (int i = 0; i < cmb_DistritoJH.Items.Count; i++)
                {                    
                    if (cmb_DistritoJH.Items[i].ToString() == dist.vc_DescripcionDistrito)
                    {
                        cmb_DistritoJH.SelectedIndex = i;
                        i = cmb_DistritoJH.Items.Count;
                    } 
                }
                // The address is copied last, so it is only reached when every earlier step ran
                // without throwing.
                txt_DireccionJH.Text = Direccion.Text;
            }
            catch (Exception)
            {

            }
        }
        private async void f_Extension_Focused(object sender, FocusEventArgs e)
        {
            // After a 50 ms pause, the whole entry text is selected from position 0. For text
            // "12.5" that gives SelectionLength 4, so typing replaces the value. Null Text would
            // throw inside this async void handler.
            await System.Threading.Tasks.Task.Delay(50);
            f_Extension.CursorPosition = 0;
            f_Extension.SelectionLength = f_Extension.Text.Length;
        }

        private async void f_Cultivos_Focused(object sender, FocusEventArgs e)
        {
            // Same select-all-on-focus behaviour for the crops field.
            await System.Threading.Tasks.Task.Delay(50);
            f_Cultivos.CursorPosition = 0;
            f_Cultivos.SelectionLength = f_Cultivos.Text.Length;
        }

        private async void f_Pastos_Focused(object sender, FocusEventArgs e)
        {
            // Same select-all-on-focus behaviour for the pasture field.
            await System.Threading.Tasks.Task.Delay(50);
            f_Pastos.CursorPosition = 0;
            f_Pastos.SelectionLength = f_Pastos.Text.Length;
        }

        private async void f_Bosques_Focused(object sender, FocusEventArgs e)
        {
            // Same select-all-on-focus behaviour for the forest field.
            await System.Threading.Tasks.Task.Delay(50);
            f_Bosques.CursorPosition = 0;
            f_Bosques.SelectionLength = f_Bosques.Text.Length;
        }

        private async void f_Otros_Focused(object sender, FocusEventArgs e)
        {
            // Same select-all-on-focus behaviour for the other-use field.
            await System.Threading.Tasks.Task.Delay(50);
            f_Otros.CursorPosition = 0;
            f_Otros.SelectionLength = f_Otros.Text.Length;
        }

        private void b_ProduceTerreno_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // All enabling and disabling lives in ValidarControlProduce, so the checkbox state
            // alone decides which controls are active.
            ValidarControlProduce();
        }

        /// <summary>
        /// Makes two groups of controls exclusive. When the land is producing, the not-producing
        /// reason checkboxes are disabled and cleared, and the activity checkboxes and plan/rubro
        /// pickers are enabled. Otherwise the reverse happens.
        /// </summary>
        private void ValidarControlProduce()
        {
            try
            {
                if (b_ProduceTerreno.IsChecked)
                {
                    this.b_Asalariado.IsEnabled = false;
                    this.b_CuentaPropia.IsEnabled = false;
                    this.b_IniciarProyecto.IsEnabled = false;
                    this.b_FaltaRecusos.IsEnabled = false;
                    this.b_Otro.IsEnabled = false;
                    this.b_IniciarProyecto.IsEnabled = false;
                    this.b_LimitacionFisica.IsEnabled = false;
                    this.b_Asalariado.IsChecked = false;
                    this.b_CuentaPropia.IsChecked = false;
                    this.b_IniciarProyecto.IsChecked = false;
                    this.b_FaltaRecusos.IsChecked = false;
                    this.b_Otro.IsChecked = false;
                    this.b_IniciarProyecto.IsChecked = false;
                    this.b_LimitacionFisica.IsChecked = false;
                    // Focus moves to the first control of the group that just became active.
                    this.b_ActividadFortalecer.IsEnabled = true;                    
                    this.b_ActividadAdicional.IsEnabled = true;
                    this.cmb_PlanAT.IsEnabled = true;
                    this.cmb_Rubro.IsEnabled = true;
                    this.b_ActividadFortalecer.Focus();
                }
                else
                {
                    this.b_Asalariado.IsEnabled = true;
                    this.b_CuentaPropia.IsEnabled = true;
                    this.b_IniciarProyecto.IsEnabled = true;
                    this.b_FaltaRecusos.IsEnabled = true;
                    this.b_Otro.IsEnabled = true;
                    this.b_IniciarProyecto.IsEnabled = true;
                    this.b_LimitacionFisica.IsEnabled = true;
                    this.b_ActividadFortalecer.IsEnabled = false;                    
                    this.b_ActividadAdicional.IsEnabled = false;
                    // Activity checkboxes are cleared, but the plan and rubro picker selections
                    // are only disabled, so their values stay in place.
                    this.b_ActividadFortalecer.IsChecked = false;
                    this.b_ActividadAdicional.IsChecked = false;
                    this.cmb_PlanAT.IsEnabled = false;
                    this.cmb_Rubro.IsEnabled = false;
                    this.b_Asalariado.Focus();
                }
            }
            catch
            {
                // Any exception leaves the controls in whatever state was reached.
                return;
            }
        }
           
    }
}
