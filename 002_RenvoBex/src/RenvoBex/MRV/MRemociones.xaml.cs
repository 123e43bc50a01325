/*
 * Backs a Xamarin.Forms page that edits records tied to one initial-data record passed to its
 * constructor: a single removal estimate, a list of pasture trees and a list of living fences,
 * each stored through a data-layer class opened on App.BD.DatabasePath. The constructor resets the
 * numeric inputs, fills the catalogue combo boxes, loads any existing estimate (and its tree
 * grid), and then fills the fence grid. Three fields carry state between handlers: _obj_NG keys
 * every query and insert, _obj_ER decides whether saving the estimate inserts or updates, and
 * _obj_CercasVivas holds the fence picked for editing while the add button reads "Actualizar".
 * Many handlers swallow exceptions silently, while the save handlers report failure through an
 * alert.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.MRV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MRemociones : ContentPage
    {
        /// <summary>
        /// Parent record whose i_Pk_DatosInicial is the key for every load and save on this page;
        /// it is set only by the second constructor, so that constructor must be used for the
        /// loaders and handlers to work.
        /// </summary>
        public Obj_NG_DatosInicial _obj_NG ;
        /// <summary>
        /// Estimate currently on screen, set by CargarRemocion or after a successful save; a key
        /// greater than 0 makes the register handler update instead of insert.
        /// </summary>
        public Obj_NG_EstimacionRemocion _obj_ER;
        /// <summary>
        /// Fence chosen for editing by CargarDatosCercas, whose key is reused on update;
        /// LimpiarCerca swaps it for a blank object.
        /// </summary>
        public Obj_NG_ER_CercasVivas _obj_CercasVivas;
        public MRemociones()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Limpiar runs before the loaders so every numeric editor starts at 0, and any stored
        /// estimate values loaded afterwards then overwrite those zeros.
        /// </summary>
        public MRemociones(Obj_NG_DatosInicial obj_NG)
        {
            this.InitializeComponent();
            _obj_NG = obj_NG;
            Limpiar();
            CargarCombos();
            CargarRemocion();
            CargarCercas();
            
        }
        /// <summary>
        /// Sets the fence inputs and the estimate and tree numeric editors to 0, the value the
        /// Focused handlers below clear to empty when the user taps a field.
        /// </summary>
        private void Limpiar()
        {
            try
            {

                LimpiarCerca();
                Dxne_Altura.Value = 0;
                Dxne_DAP.Value = 0;
                Dxne_RADF_Arboles.Value = 0;
                Dxne_RB_TotalArea.Value = 0;
                Dxne_RSP_Area.Value = 0;
            }
            catch (Exception)
            {
            }
        }

        #region Estimacion de Remocion
        /// <summary>
        /// Uses the last known location rather than a fresh fix and converts each coordinate to
        /// decimal through its text form; if no location is known, the null access throws, the
        /// exception is swallowed and the fields keep their values.
        /// </summary>
        private async void Dxbtn_RSP_ObtenerGPS_Clicked(object sender, EventArgs e)
        {
            try
            {
                var ubicacion = await Geolocation.GetLastKnownLocationAsync();
                Dxne_RSP_Latitud.Value = decimal.Parse( ubicacion.Latitude.ToString());
                Dxne_RSP_Longitud.Value = decimal.Parse(ubicacion.Longitude.ToString());
            }
            catch (Exception)
            {
               
            }

        }
        private async void Dxbtn_RADF_ObtenerGPS_Clicked(object sender, EventArgs e)
        {
            try
            {
                var ubicacion = await Geolocation.GetLastKnownLocationAsync();
                Dxne_RADF_Latitud.Value = decimal.Parse(ubicacion.Latitude.ToString());
                Dxne_RADF_Longitud.Value = decimal.Parse(ubicacion.Longitude.ToString());
            }
            catch (Exception)
            {

            }

        }
        /// <summary>
        /// Unlike the other two GPS handlers, this one returns early when no location is known,
        /// leaving the fence coordinates unchanged without relying on an exception.
        /// </summary>
        private async void Dxbtn_Cerca_ObtenerGPS_Clicked(object sender, EventArgs e)
        {
            try
            {
                var ubicacion = await Geolocation.GetLastKnownLocationAsync();
                if (ubicacion == null) { return; }
                Dxne_Cerca_Latitud.Value = decimal.Parse(ubicacion.Latitude.ToString());
                Dxne_Cerca_Longitud.Value = decimal.Parse(ubicacion.Longitude.ToString());
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Builds a fresh estimate from the form, whose key LlenarRemocion sets to 0, then chooses
        /// update or insert from the key of the estimate held in _obj_ER.
        /// </summary>
        private void Dxbtn_RegistrarRemocion_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NG_EstimacionRemocion cls = new Cls_NG_EstimacionRemocion(App.BD.DatabasePath);
                Obj_NG_EstimacionRemocion obj_NG = new Obj_NG_EstimacionRemocion();
                LlenarRemocion(obj_NG);
                if (_obj_ER.i_Pk_EstimacionRemocion > 0)
                {
                    // The value returned by the update call is stored as the key, so the success
                    // test below treats any result greater than 0 as success for both paths.
                    obj_NG.i_Pk_EstimacionRemocion = cls.NG_EstimacionRemocionUpd(obj_NG);
                }
                else { obj_NG.i_Pk_EstimacionRemocion = cls.NG_EstimacionRemocionIns(obj_NG); }
                
                // On success the saved object replaces _obj_ER, so a first insert is followed by
                // updates on later clicks; e.g. insert returns 7, _obj_ER key becomes 7, and the
                // next click takes the update branch.
                if(obj_NG.i_Pk_EstimacionRemocion > 0 )
                {
                    _obj_ER = obj_NG;
                    // The alert is not awaited, so the method returns without waiting for the user
                    // to dismiss it.
                    DisplayAlert("Registro Remociones", "Remociones Registradas Correctamente", "Aceptar");
                }
                else { DisplayAlert("ERROR Remociones", "Error al Registrar las Remociones", "Aceptar"); }

            }
            catch (Exception)
            {
                DisplayAlert("ERROR", "Error al Registrar las Remociones", "OK");
            }
        }
        /// <summary>
        /// Copies the form into the estimate; each .Value.Value throws InvalidOperationException
        /// when an editor or date picker is empty, and the rethrow lets the register handler show
        /// its error alert.
        /// </summary>
        private void LlenarRemocion(Obj_NG_EstimacionRemocion obj_NG)
        {
            try
            {
                // The key is zeroed here; the caller decides between insert and update.
                obj_NG.i_Pk_EstimacionRemocion = 0;
                obj_NG.i_Fk_DatosInicial = _obj_NG.i_Pk_DatosInicial;
                obj_NG.dt_RB_FechaMuestreo = Dxde_RB_FechaMuestreo.Date.Value;
                obj_NG.d_RB_TotalArea = Dxne_RB_TotalArea.Value.Value;
                // Carbon is not entered on this page and is always saved as 0.
                obj_NG.d_RB_Carbono = 0;
                obj_NG.dt_RSP_Fecha = Dxde_RSP_Fecha.Date.Value;
                obj_NG.d_RSP_Latitud = Dxne_RSP_Latitud.Value.Value;
                obj_NG.d_RSP_Longitud = Dxne_RSP_Longitud.Value.Value;
                obj_NG.d_RSP_Area = Dxne_RSP_Area.Value.Value;
                obj_NG.i_RADF_Latitud = Dxne_RADF_Latitud.Value.Value;
                obj_NG.i_RADF_Longitud = Dxne_RADF_Longitud.Value.Value;
                // The tree count is truncated toward zero, so an entry of 3.7 is saved as 3.
                obj_NG.i_RADF_Arboles = (int)Dxne_RADF_Arboles.Value.Value;
                obj_NG.dt_RADF_Fecha = Dxde_RADF_Fecha.Date.Value;
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Looks up the estimate for the parent key; a key greater than 0 means one exists and its
        /// values are pushed into the form.
        /// </summary>
        private void CargarRemocion()
        {
            try
            {
                Cls_NG_EstimacionRemocion cls = new Cls_NG_EstimacionRemocion(App.BD.DatabasePath);
                Obj_NG_EstimacionRemocion obj_NG = cls.NG_EstimacionRemocionNG (_obj_NG.i_Pk_DatosInicial);
                if (obj_NG.i_Pk_EstimacionRemocion > 0)
                {
                    _obj_ER = obj_NG;
                    Dxde_RB_FechaMuestreo.Date = obj_NG.dt_RB_FechaMuestreo;
                    Dxne_RB_TotalArea.Value = obj_NG.d_RB_TotalArea;
                    Dxde_RSP_Fecha.Date = obj_NG.dt_RSP_Fecha;
                    Dxne_RSP_Latitud.Value = obj_NG.d_RSP_Latitud;
                    Dxne_RSP_Longitud.Value = obj_NG.d_RSP_Longitud;
                    Dxne_RSP_Area.Value = obj_NG.d_RSP_Area;
                    Dxne_RADF_Latitud.Value = obj_NG.i_RADF_Latitud;
                    Dxne_RADF_Longitud.Value = obj_NG.i_RADF_Longitud;
                    Dxne_RADF_Arboles.Value = obj_NG.i_RADF_Arboles;
                    Dxde_RADF_Fecha.Date = obj_NG.dt_RADF_Fecha;
                    // The tree grid is filled only when an estimate already exists.
                    CargarArboles();
                }
                else { _obj_ER = obj_NG; }
                
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region Area de Pastura
        /// <summary>
        /// Replaces the tree grid's items with the trees stored under the parent key; on failure
        /// the grid keeps its previous items.
        /// </summary>
        private void CargarArboles()
        {
            try
            {
                Cls_NG_ER_Arboles cls = new Cls_NG_ER_Arboles(App.BD.DatabasePath);
                List < Obj_NG_ER_Arboles > lista= cls.NG_ER_ArbolesSelNG(_obj_NG.i_Pk_DatosInicial);
                Dxgv_Arboles.ItemsSource = lista;
            }
            catch (Exception)
            {
               
            }
        }
        #endregion

        /// <summary>
        /// Replaces the fence grid's items with the fences stored under the parent key, the same
        /// key used when fences are inserted.
        /// </summary>
        private void CargarCercas()
        {
            try
            {
                Cls_NG_ER_CercasVivas cls = new Cls_NG_ER_CercasVivas(App.BD.DatabasePath);
                List<Obj_NG_ER_CercasVivas> lista = cls.NG_ER_CercasVivasNG(_obj_NG.i_Pk_DatosInicial);
                Dxgv_Cercas.ItemsSource = lista;
            }
            catch (Exception)
            {
            }
        }
        #region Area de Pastura
        /// <summary>
        /// Inserts one pasture tree from the height, DAP and plate fields and refreshes the grid on
        /// success; an empty height makes the parse fail and the error alert is shown.
        /// </summary>
        private void Dxbtn_AgregarArbol_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NG_ER_Arboles cls = new Cls_NG_ER_Arboles(App.BD.DatabasePath);
                Obj_NG_ER_Arboles obj_NG = new Obj_NG_ER_Arboles();
                obj_NG.d_Altura = decimal.Parse(Dxne_Altura.Value.ToString());
                // DAP is truncated to an int, so a computed 12.74 is saved as 12.
                obj_NG.i_DAP = (int)Dxne_DAP.Value.Value;
                // The tree's foreign key receives the parent initial-data key, the same key
                // CargarArboles queries with, so newly added trees appear after the reload.
                obj_NG.i_Fk_EstimacionRemocion = _obj_NG.i_Pk_DatosInicial;
                obj_NG.vc_Placa = Dxtxt_Placa.Text;
                // The insert returns the new key; only a value greater than 0 counts as success
                // and triggers the grid reload.
                obj_NG.iPk_ER_Arboles = cls.NG_ER_ArbolesIns(obj_NG);
                if (obj_NG.iPk_ER_Arboles > 0)
                {
                    DisplayAlert("Registro Arbol Pastura", "Arbol Registrado Correctamente", "Aceptar");
                    CargarArboles();
                }
                else
                {
                    DisplayAlert("Error", "Error al registrar el Arbol", "Aceptar");
                }

            }
            catch (Exception)
            {
                DisplayAlert("Error", "Error al registrar el Arbol", "Aceptar");
            }
            
        }
        /// <summary>
        /// Deletes the selected tree after a yes/no prompt; with nothing selected the cast gives
        /// null, the key access throws and the exception is swallowed silently.
        /// </summary>
        private async void Dxbtn_EliminarArbol_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NG_ER_Arboles cls_Ar = new Cls_NG_ER_Arboles(App.BD.DatabasePath);
                Obj_NG_ER_Arboles obj_NG = new Obj_NG_ER_Arboles();
                if (await DisplayAlert("Arboles en Pastura", "Desea Eliminar el Arbol Seleccionado", "SI", "NO"))
                {
                    obj_NG = (Obj_NG_ER_Arboles)Dxgv_Arboles.SelectedItem;
                    // The grid is reloaded only when the delete call returns a value greater than
                    // 0.
                    if (cls_Ar.NG_ER_ArbolesDel(obj_NG.iPk_ER_Arboles) > 0)
                    {
                        CargarArboles();
                    }
                }
            }
            catch (Exception)
            {
               
            }
        }

        #endregion

        /// <summary>
        /// Binds each combo to a catalogue list; ValueMember and DisplayMember are property names
        /// given as strings, so they must match the catalogue types exactly or the combo shows and
        /// returns the wrong values.
        /// </summary>
        private void CargarCombos()
        {
            try
            {
                Cls_NG_Cat cls = new Cls_NG_Cat(App.BD.DatabasePath);
                List<Obj_NG_Cat_TipoArbol> listaTipoArbol = cls.NG_Cat_TipoArbolSel();
                List<Obj_NG_Cat_TipoPoda> listaPoda = cls.NG_Cat_TipoPodaSel();
                List<Obj_NG_Cat_TipoFuncion> listaFuncion = cls.NG_Cat_TipoFuncionSel();
                List<Obj_NG_Cat_TipoPropagacion> listaPropagacion = cls.NG_Cat_TipoPropagacionSel();
                Dxcmb_EspecieArboles.ItemsSource = listaTipoArbol;
                Dxcmb_EspecieArboles.ValueMember = "i_Pk_TipoArbol";
                Dxcmb_EspecieArboles.DisplayMember = "vc_TipoArbol";
                Dxcmb_Funcion.ItemsSource = listaFuncion;
                Dxcmb_Funcion.ValueMember = "i_Pk_TipoFuncion";
                Dxcmb_Funcion.DisplayMember = "vc_TipoFuncion";
                Dxcmb_Poda.ItemsSource = listaPoda;
                Dxcmb_Poda.ValueMember = "i_Pk_TipoPoda";
                Dxcmb_Poda.DisplayMember = "vc_TipoPoda";
                Dxcmb_Propagacion.ItemsSource = listaPropagacion;
                Dxcmb_Propagacion.ValueMember = "i_Pk_TipoPropagacion";
                Dxcmb_Propagacion.DisplayMember = "vc_TipoPropagacion";
                // One fixed list with keys 1 to 4 feeds both the species-count and strata combos;
                // the selected key is what LlenarCerca stores for each.
                List<Obj_NG_Cat_Estractos> listaEstractos = new List<Obj_NG_Cat_Estractos>();
                listaEstractos.Add(new Obj_NG_Cat_Estractos(1, "Uno"));
                listaEstractos.Add(new Obj_NG_Cat_Estractos(2, "Dos"));
                listaEstractos.Add(new Obj_NG_Cat_Estractos(3, "Tres"));
                listaEstractos.Add(new Obj_NG_Cat_Estractos(4, "Cuatro"));
                Dxcmb_Especies.ItemsSource = listaEstractos;
                Dxcmb_Especies.ValueMember ="iPk_Estractos";
                Dxcmb_Especies.DisplayMember = "vc_Estractos";
                Dxcmb_Estratos.ItemsSource = listaEstractos;
                Dxcmb_Estratos.ValueMember = "iPk_Estractos";
                Dxcmb_Estratos.DisplayMember = "vc_Estractos";
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// The button text acts as the mode flag: "Actualizar" (set by CargarDatosCercas) updates
        /// the held fence, anything else inserts a new one; validation runs first so no database
        /// work happens on incomplete input.
        /// </summary>
        private async void Dxbtn_AgregarCerca_Clicked(object sender, EventArgs e)
        {
            if (!ValidarDatos())
            {
                await DisplayAlert("ERROR Registo Cercas", "DATOS REQUERIDOS SIN ESPECIFICAR", "OK");
                return;
            }
            try
            {
                Cls_NG_ER_CercasVivas cls = new Cls_NG_ER_CercasVivas(App.BD.DatabasePath);
                Obj_NG_ER_CercasVivas obj_CV = new Obj_NG_ER_CercasVivas();
                LlenarCerca(obj_CV);

                if (Dxbtn_AgregarCerca.Text == "Actualizar")
                {
                    // LlenarCerca zeroed the key, so the key of the fence chosen for editing is
                    // restored before the update.
                    obj_CV.i_Pk_ER_Cercas = _obj_CercasVivas.i_Pk_ER_Cercas;
                    // The update reports success as a bool; on success the form returns to add
                    // mode, is cleared and the grid is refreshed.
                    if (cls.NG_ER_CercasVivasUpd(obj_CV))
                    {
                        await DisplayAlert("Actualizar Cercas", "Registro Actualizado Correctamente", "Aceptar");
                        Dxbtn_AgregarCerca.Text = "Agregar";
                        LimpiarCerca();
                        CargarCercas();
                    }
                    else { await DisplayAlert("Error Actualizar Cercas", "Error al Actualizar los datos de la Cerca Viva", "OK"); }
                }
                else
                {
                    // The insert returns the new key, and only a value greater than 0 counts as
                    // success.
                    obj_CV.i_Pk_ER_Cercas = cls.NG_ER_CercasVivasIns(obj_CV);
                    if (obj_CV.i_Pk_ER_Cercas > 0)
                    {
                        await DisplayAlert("Registro de Cercas", "Registro Ingresado Correctamente", "Aceptar");
                        LimpiarCerca();
                        CargarCercas();
                    }
                    else { await DisplayAlert("Error Registrar Cerca", "Error al registrar al cerca viva", "OK"); }
                }

            }
            catch (Exception ex)
            {
                // Any exception, including one from LlenarCerca for an empty editor, is shown with
                // its message text.
                await DisplayAlert("ERROR Registo Cercas", ex.Message, "OK");
            }
        }
        /// <summary>
        /// Treats a zero in coordinates, length or diameter and any combo without a selection as
        /// missing data; an empty (null) editor compares unequal to 0 and passes here, then throws
        /// later in LlenarCerca.
        /// </summary>
        private bool ValidarDatos()
        {
            if (Dxne_Cerca_Longitud.Value == 0) { return false; }
            if (Dxne_Cerca_Latitud.Value == 0) { return false; }
            if (Dxne_LongitudCerca.Value == 0) { return false; }
            if (Dxne_DiametroCerca.Value == 0) { return false; }
            if (Dxcmb_EspecieArboles.SelectedIndex < 0) { return false; }
            if (Dxcmb_Especies.SelectedIndex < 0) { return false; }
            if (Dxcmb_Estratos.SelectedIndex < 0) { return false; }
            if (Dxcmb_Funcion.SelectedIndex < 0) { return false; }
            if (Dxcmb_Poda.SelectedIndex < 0) { return false; }
            if (Dxcmb_Propagacion.SelectedIndex < 0) { return false; }
            return true; }
        /// <summary>
        /// Loads the fence selected in the grid into the form and switches the add button to update
        /// mode.
        /// </summary>
        private void Dxbtn_ModificarCerca_Clicked(object sender, EventArgs e)
        {
            try
            {
                CargarDatosCercas();             
            }
            catch (Exception)
            {
               
            }
        }
        /// <summary>
        /// Deletes the selected fence after confirmation and reloads the grid whatever the delete
        /// call returns; with nothing selected the exception is swallowed.
        /// </summary>
        private async void Dxbtn_EliminarCerca_Clicked(object sender, EventArgs e)
        {
            try
            {
                if (await DisplayAlert("Eliminar Cerca Viva", "Desea Eliminar la Cerca Viva Seleccionada?", "SI", "NO"))
                {
                    Cls_NG_ER_CercasVivas cls = new Cls_NG_ER_CercasVivas(App.BD.DatabasePath);
                    Obj_NG_ER_CercasVivas _obj = (Obj_NG_ER_CercasVivas)Dxgv_Cercas.SelectedItem;
                    cls.NG_ER_CercasVivasDel(_obj.i_Pk_ER_Cercas);
                    CargarCercas();
                }

            }
            catch (Exception)
            {
               
            }
        }
        /// <summary>
        /// Copies the fence form into obj_CV; every .Value.Value throws when its editor is empty,
        /// and the rethrow sends the exception to the add handler's alert.
        /// </summary>
        private void LlenarCerca(Obj_NG_ER_CercasVivas obj_CV)
        {
            try
            {
                obj_CV.d_Altura = Dxne_AlturaCerca.Value.Value;
                obj_CV.d_CercaLatitud = Dxne_Cerca_Latitud.Value.Value;
                obj_CV.d_CercaLongitud = Dxne_Cerca_Longitud.Value.Value;
                obj_CV.d_Diametro = Dxne_DiametroCerca.Value.Value;
                // Live trees is the one field read with GetValueOrDefault, so an empty editor is
                // saved as 0 instead of throwing.
                obj_CV.i_ArbolesVivos =(int) Dxne_ArbolesVivos.Value.GetValueOrDefault();
                obj_CV.i_CantidadEspecies = (int)Dxcmb_Especies.SelectedValue;
                obj_CV.i_Estractos = (int)Dxcmb_Estratos.SelectedValue;
                obj_CV.i_Fk_DatosInicial = _obj_NG.i_Pk_DatosInicial;
                obj_CV.i_Fk_Funcion = (int)Dxcmb_Funcion.SelectedValue;
                obj_CV.i_Fk_TipoPoda = (int)Dxcmb_Poda.SelectedValue;
                obj_CV.i_Fk_TipoPropagacion = (int)Dxcmb_Propagacion.SelectedValue;
                // The length is truncated to an int, so 25.8 is saved as 25.
                obj_CV.i_LongitudFinca = (int)Dxne_LongitudCerca.Value.Value;
                // The key is zeroed; the add handler supplies the stored key when updating.
                obj_CV.i_Pk_ER_Cercas = 0;
                // The tree-type combo is read through its selected item, not its value, because
                // both the name and the key are stored.
                Obj_NG_Cat_TipoArbol obj = (Obj_NG_Cat_TipoArbol)Dxcmb_EspecieArboles.SelectedItem;
                obj_CV.vc_TipoArbol = obj.vc_TipoArbol;
                obj_CV.i_Fk_TipoArbol = obj.i_Pk_TipoArbol;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Pushes the selected fence into the form and keeps it in _obj_CercasVivas; setting the
        /// button text here is what makes the next add click update rather than insert.
        /// </summary>
        private void CargarDatosCercas()
        {
            try
            {
                Obj_NG_ER_CercasVivas _obj = (Obj_NG_ER_CercasVivas)Dxgv_Cercas.SelectedItem;
                _obj_CercasVivas = _obj;
                Dxbtn_AgregarCerca.Text = "Actualizar";
                // Combos are selected by key, so they rely on CargarCombos having bound the
                // catalogue lists first.
                Dxcmb_EspecieArboles.SelectedValue = _obj.i_Fk_TipoArbol;
                Dxcmb_Especies.SelectedValue = _obj.i_CantidadEspecies;
                Dxcmb_Estratos.SelectedValue = _obj.i_Estractos;
                Dxcmb_Funcion.SelectedValue = _obj.i_Fk_Funcion;
                Dxcmb_Poda.SelectedValue = _obj.i_Fk_TipoPoda;
                Dxcmb_Propagacion.SelectedValue= _obj.i_Fk_TipoPropagacion;
                Dxne_ArbolesVivos.Value = _obj.i_ArbolesVivos;
                Dxne_AlturaCerca.Value = _obj.d_Altura;
                Dxne_Cerca_Latitud.Value = _obj.d_CercaLatitud;
                Dxne_Cerca_Longitud.Value = _obj.d_CercaLongitud;
                Dxne_DiametroCerca.Value = _obj.d_Diametro;
                Dxne_LongitudCerca.Value = _obj.i_LongitudFinca;
            }
            catch (Exception)
            {
               
            }
        }

        private void Dxbtn_LimpiarCerca_Clicked(object sender, EventArgs e)
        {
            try
            {
                LimpiarCerca();
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Returns the fence form to add mode, zeroes its numeric editors and replaces the held
        /// fence with a blank object; combo selections and the circumference field are left as they
        /// are.
        /// </summary>
        private void LimpiarCerca()
        {
            try
            {
                Dxbtn_AgregarCerca.Text = "Agregar";

                Dxne_ArbolesVivos.Value = 0;
                Dxne_AlturaCerca.Value = 0;
                Dxne_LongitudCerca.Value = 0;
                Dxne_DiametroCerca.Value = 0;
                Dxne_Cerca_Latitud.Value = 0;
                Dxne_Cerca_Longitud.Value = 0;
                Dxne_DiametroCerca.Value= 0;
                _obj_CercasVivas = new Obj_NG_ER_CercasVivas();

            }
            catch (Exception)
            {
              
            }
        }
        private void Dxne_Circuferencia_Unfocused(object sender, EventArgs e)
        {
        }

        private void Dxne_DAP_Unfocused(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// DAP is the circumference truncated to an int and divided by 3.14, then rounded to two
        /// places; e.g. 40.9 becomes 40, 40 / 3.14 is 12.738..., giving 12.74; an empty
        /// circumference throws and DAP keeps its value.
        /// </summary>
        private void Dxbtn_ObtenerDAP_Clicked(object sender, EventArgs e)
        {
            try
            {
                Dxne_DAP.Value = (decimal)((int)Dxne_Circuferencia.Value.Value / 3.14);

                Dxne_DAP.Value = Decimal.Round(Dxne_DAP.Value.Value,2);
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Each Focused handler below clears a zero to empty so typing starts on a blank field; a
        /// field left empty stays null, which LlenarRemocion and LlenarCerca reject by throwing.
        /// </summary>
        private void Dxne_RSP_Latitud_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RSP_Latitud.Value == 0) { Dxne_RSP_Latitud.Value = null; }
        }

        private void Dxne_RSP_Longitud_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RSP_Longitud.Value == 0) { Dxne_RSP_Longitud.Value = null; }
        }

        private void Dxne_RB_TotalArea_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RB_TotalArea.Value == 0) { Dxne_RB_TotalArea.Value = null; }
        }

        private void Dxne_RSP_Area_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RSP_Area.Value == 0) { Dxne_RSP_Area.Value = null; }
        }

        private void Dxne_RADF_Latitud_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RADF_Latitud.Value == 0) { Dxne_RADF_Latitud.Value = null; }
        }

        private void Dxne_RADF_Longitud_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RADF_Longitud.Value == 0) { Dxne_RADF_Longitud.Value = null; }
        }

        private void Dxne_RADF_Arboles_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_RADF_Arboles.Value == 0) { Dxne_RADF_Arboles.Value = null; }
        }

        /// <summary>
        /// Same zero-to-empty rule for the tree height, circumference and DAP editors used by the
        /// add-tree and DAP buttons.
        /// </summary>
        private void Dxne_Altura_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_Altura.Value == 0) { Dxne_Altura.Value = null; }
        }

        private void Dxne_Circuferencia_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_Circuferencia.Value == 0) { Dxne_Circuferencia.Value = null; }
        }

        private void Dxne_DAP_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_DAP.Value == 0) { Dxne_DAP.Value = null; }
        }

        /// <summary>
        /// Same zero-to-empty rule for the fence editors; an emptied coordinate, length or diameter
        /// editor then passes ValidarDatos as null and fails in LlenarCerca.
        /// </summary>
        private void Dxne_Cerca_Latitud_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_Cerca_Latitud.Value == 0) { Dxne_Cerca_Latitud.Value = null; }
        }

        private void Dxne_Cerca_Longitud_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_Cerca_Longitud.Value == 0) { Dxne_Cerca_Longitud.Value = null; }
        }

        private void Dxne_LongitudCerca_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_LongitudCerca.Value == 0) { Dxne_LongitudCerca.Value = null; }
        }

        private void Dxne_ArbolesVivos_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_ArbolesVivos.Value == 0) { Dxne_ArbolesVivos.Value = null; }
        }

        private void Dxne_DiametroCerca_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_DiametroCerca.Value == 0) { Dxne_DiametroCerca.Value = null; }
        }

        private void Dxne_AlturaCerca_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_AlturaCerca.Value == 0) { Dxne_AlturaCerca.Value = null; }
        }

        private void Dxne_CircuferenciaCerca_Focused(object sender, FocusEventArgs e)
        {
            if (Dxne_CircuferenciaCerca.Value == 0) { Dxne_CircuferenciaCerca.Value = null; }
        }

        private void Dxne_CircuferenciaCerca_Unfocused(object sender, FocusEventArgs e)
        {
        }

        /// <summary>
        /// Fills the fence diameter the same way as the tree DAP: the circumference truncated to an
        /// int, divided by 3.14 and rounded to two places, so 31 gives 9.87.
        /// </summary>
        private void Dxbtn_ObtenerDAPCerca_Clicked(object sender, EventArgs e)
        {
            try
            {
                Dxne_DiametroCerca.Value = (decimal)((int)Dxne_CircuferenciaCerca.Value.Value / 3.14);

                Dxne_DiametroCerca.Value = Decimal.Round(Dxne_DiametroCerca.Value.Value, 2);

            }
            catch (Exception)
            {
               
            }
        }
    }
}
