/*
 * Lets the user record and remove a farm's production activities in five categories (crops,
 * livestock, aquaculture, beekeeping and agro-industry) against the local database at
 * App.BD.DatabasePath. The constructor fills every picker from lookup tables, and two pickers
 * refill a dependent picker when their selection changes. Each add button copies the form into a
 * new entity through its LlenarDatos method, inserts it through Cls_PA_Actividades and reloads
 * that category's grid; each delete button asks for confirmation, deletes the grid's selected row
 * and reloads. The farm in obj_F is shared state: every load, insert and delete is keyed on its
 * i_PK_DatosFinca, so it must be assigned before the page appears.
 */
using System;
using System.Collections.Generic;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAActividades : ContentPage
    {
        public Obj_PA_PuenteAgro obj_PA;
        /// <summary>
        /// Farm whose activities this page edits; OnAppearing and every handler dereference it, so
        /// the caller must assign it after construction and before the page is shown.
        /// </summary>
        public Obj_PA_Fincas obj_F;
        /// <summary>
        /// Entity objects rebuilt from the form on each add click; each is replaced by a new
        /// instance in its LlenarDatos method, so values never carry over from one insert to the
        /// next.
        /// </summary>
        public Obj_Cultivo obj_C;
        public Obj_Pecuario obj_PE;
        public Obj_Acuicola obj_AC;
        public Obj_Apicola obj_AP;
        public Obj_AgroIndustrial obj_AI;
        /// <summary>
        /// Picker sources are loaded here, once per page instance, while the grids are loaded in
        /// OnAppearing because obj_F is not yet set when the constructor runs.
        /// </summary>
        public PAActividades()
        {
            InitializeComponent();
            CargarPlanAT();
            CargarCombos();
        }

        /// <summary>
        /// Reloads all five grids from the database each time the page becomes visible, filtered by
        /// the current farm's key.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            var clsP = new Cls_PA_Actividades(App.BD.DatabasePath);
            Dxgv_Cultivo.ItemsSource = clsP.ObtenerCultivoVWPA(obj_F.i_PK_DatosFinca);
            Dxgv_Pecuario.ItemsSource = clsP.ObtenerPecuarioVWPA(obj_F.i_PK_DatosFinca);
            Dxgv_Acuicola.ItemsSource = clsP.ObtenerAcuicolaVWPA(obj_F.i_PK_DatosFinca);
            Dxgv_Apicola.ItemsSource = clsP.ObtenerApicolaVWPA(obj_F.i_PK_DatosFinca);
            Dxgv_AgroInd.ItemsSource = clsP.ObtenerAgroIndustrialVWPA(obj_F.i_PK_DatosFinca);
        }
        /// <summary>
        /// Adds a crop record: builds obj_C from the form, checks its area against the farm's
        /// declared crop extension, inserts it and refreshes the crop grid.
        /// </summary>
        private async void btn_Cultivo_Clicked(object sender, EventArgs e)
        {
            try
            {
                var clsA = new Cls_PA_Actividades(App.BD.DatabasePath);
                // Any unparsable number or empty picker throws here and is reported by the catch
                // below as "Error al Registrar", so nothing is inserted.
                LlenarDatosCultivo();
                // The activity's area may not exceed the farm's crop extension; with f_Cultivos 5
                // and f_Area 7 the insert is refused, while 5 and 5 or 7 and 5 pass.
                if (obj_F.f_Cultivos < obj_C.f_Area)
                {
                    await DisplayAlert("Validación Cultivos", "La extensión de cultivos indicada en la finca es menor a la indicada en la actividad.", "Aceptar");
                    return;
                }
                // A return value above zero is treated as a successful insert; zero or less shows
                // the error alert and leaves the grid as it is.
                if (clsA.PA_AP_CultivosIns(obj_C) > 0)
                {
                    await DisplayAlert("Cultivos", "Registro Ingresado Correctamente", "OK");
                    // The grid is reloaded from the database rather than appended to, so it shows
                    // the stored view for the farm including the new row.
                    Dxgv_Cultivo.ItemsSource = clsA.ObtenerCultivoVWPA(obj_F.i_PK_DatosFinca);
                }
                else
                    await DisplayAlert("Cultivos", "Error al Registrar", "OK");
            }
            catch { await DisplayAlert("Error", "Error al Registrar", "OK"); }
        }
        /// <summary>
        /// Copies the crop form into a new Obj_Cultivo, taking each foreign key from the key
        /// property of the object selected in the matching picker.
        /// </summary>
        private void LlenarDatosCultivo()
        {
            try
            {
                obj_C = new Obj_Cultivo();
                obj_C.i_Fk_DatosFinca = obj_F.i_PK_DatosFinca;
                // The rubro picker only has items after a plan has been chosen in cmb_PlanAT; with
                // no selection the cast yields null and the property access throws.
                var cmbr = (Obj_Rubro)cmb_Rubro.SelectedItem;
                obj_C.i_Fk_Rubro = cmbr.iPk_Rubro;
                // double.Parse follows the device's current culture, so the decimal separator the
                // user must type depends on it; empty or non-numeric text throws FormatException.
                obj_C.f_Area = double.Parse(txt_ExtensionC.Text);
                obj_C.f_ProCantidad = double.Parse(txt_CantidadC.Text);
                var cmbVede = (Obj_Canal)cmb_VendeC.SelectedItem;
                obj_C.i_Fk_Canal = cmbVede.i_Pk_CanalComercializacion;
                obj_C.i_Fk_DatosFinca = obj_F.i_PK_DatosFinca;
                var cmbDes = (Obj_Destino)cmb_DestinoC.SelectedItem;
                obj_C.i_Fk_Destino = cmbDes.i_Pk_Destino;
                var cmbP = (Obj_Periodo)cmb_PeriodoC.SelectedItem;
                // The period picker's items carry their key in iPk_TipoProducion, which is stored
                // as the period foreign key.
                obj_C.i_Fk_Periodo = cmbP.iPk_TipoProducion;
                var cmbUM = (Obj_UnidadMedida)cmb_UnidadC.SelectedItem;
                obj_C.i_Fk_UnidadMedida = cmbUM.i_PK_UnidadMedida;
            }
            catch { throw; }
        }
        /// <summary>
        /// Builds obj_PE from the livestock form; the purpose key comes from cmb_PropositoP, which
        /// is filled only after a livestock unit has been picked.
        /// </summary>
        private void LlenarDatosPecuario()
        {
            obj_PE = new Obj_Pecuario();
            var cmbVede = (Obj_Canal)cmb_VendeP.SelectedItem;
            obj_PE.i_Fk_Canal = cmbVede.i_Pk_CanalComercializacion;
            obj_PE.i_Fk_DatosFinca = obj_F.i_PK_DatosFinca;
            var cmbDes = (Obj_Destino)cmb_DestinoP.SelectedItem;
            obj_PE.i_Fk_Destino = cmbDes.i_Pk_Destino;
            var cmbP = (Obj_Proposito)cmb_PropositoP.SelectedItem;
            obj_PE.i_FK_Proposito = cmbP.iPk_ActividadUnidadPecuaria;
            var cmbUNP = (Obj_UnidadPecuaria)cmb_UnidadPecuaria.SelectedItem;
            obj_PE.i_Fk_UnidadPecuaria = cmbUNP.iPk_TipoUnidadPecuaria;
            // Female and male head counts are parsed as whole numbers, so a value such as 2.5 or
            // an empty field throws and aborts the insert.
            obj_PE.i_Hembra = int.Parse(txt_Hembras.Text);
            obj_PE.i_Macho = int.Parse(txt_Machos.Text);
        }
        /// <summary>
        /// Builds obj_AC from the aquaculture form, pairing the species and a parsed quantity with
        /// the shared channel, destination, period and unit pickers.
        /// </summary>
        private void LlenarDatosAcuicola()
        {
            obj_AC = new Obj_Acuicola();
            var cmbE = (Obj_Especie)cmb_EspecieAcuicola.SelectedItem;
            obj_AC.i_Fk_Especie = cmbE.i_Pk_EspecieAcuicola;
            obj_AC.f_Cantidad = double.Parse(txt_CantidadAcuicola.Text);
            var cmbVede = (Obj_Canal)cmb_VendeAC.SelectedItem;
            obj_AC.i_Fk_Canal = cmbVede.i_Pk_CanalComercializacion;
            obj_AC.i_Fk_DatosFinca = obj_F.i_PK_DatosFinca;
            var cmbDes = (Obj_Destino)cmb_DestinoAC.SelectedItem;
            obj_AC.i_Fk_Destino = cmbDes.i_Pk_Destino;
            var cmbP = (Obj_Periodo)cmb_PeriodoAC.SelectedItem;
            obj_AC.i_Fk_Periodo = cmbP.iPk_TipoProducion;
            var cmbUM = (Obj_UnidadMedida)cmb_UnidadAC.SelectedItem;
            obj_AC.i_Fk_UnidadMedida = cmbUM.i_PK_UnidadMedida;
        }
        /// <summary>
        /// Builds obj_AP from the beekeeping form, using the same shape as the aquaculture and
        /// agro-industry builders.
        /// </summary>
        private void LlenarDatosApicola()
        {
            obj_AP = new Obj_Apicola();
            // The product picker is filled with Obj_Proposito items, so the product key is read
            // from their iPk_ActividadUnidadPecuaria property.
            var cmbE = (Obj_Proposito)cmb_ProductoApicola.SelectedItem;
            obj_AP.i_Fk_ProductoApicola = cmbE.iPk_ActividadUnidadPecuaria;
            obj_AP.f_Cantidad = double.Parse(txt_CantidadApicola.Text);
            var cmbVede = (Obj_Canal)cmb_VendeAP.SelectedItem;
            obj_AP.i_Fk_Canal = cmbVede.i_Pk_CanalComercializacion;
            obj_AP.i_Fk_DatosFinca = obj_F.i_PK_DatosFinca;
            var cmbDes = (Obj_Destino)cmb_DestinoAP.SelectedItem;
            obj_AP.i_Fk_Destino = cmbDes.i_Pk_Destino;
            var cmbP = (Obj_Periodo)cmb_PeriodoAP.SelectedItem;
            obj_AP.i_Fk_Periodo = cmbP.iPk_TipoProducion;
            var cmbUM = (Obj_UnidadMedida)cmb_UnidadAP.SelectedItem;
            obj_AP.i_Fk_UnidadMedida = cmbUM.i_PK_UnidadMedida;
        }
        /// <summary>
        /// Builds obj_AI from the agro-industry form; the product is free text rather than a picker
        /// choice, while the quantity must parse as a number.
        /// </summary>
        private void LlenarDatosAgroIndustrial()
        {
            obj_AI = new Obj_AgroIndustrial();
            // The entry text is stored as typed, with no trimming or emptiness check here.
            obj_AI.vc_Producto = txt_ProductoAI.Text;
            obj_AI.f_Cantidad = double.Parse(txt_CantidadAgroInd.Text);
            var cmbVede = (Obj_Canal)cmb_VendeAI.SelectedItem;
            obj_AI.i_Fk_Canal = cmbVede.i_Pk_CanalComercializacion;
            obj_AI.i_Fk_DatosFinca = obj_F.i_PK_DatosFinca;
            var cmbDes = (Obj_Destino)cmb_DestinoAI.SelectedItem;
            obj_AI.i_Fk_Destino = cmbDes.i_Pk_Destino;
            var cmbP = (Obj_Periodo)cmb_PeriodoAI.SelectedItem;
            obj_AI.i_Fk_Periodo = cmbP.iPk_TipoProducion;
            var cmbUM = (Obj_UnidadMedida)cmb_UnidadAI.SelectedItem;
            obj_AI.i_Fk_UnidadMedida = cmbUM.i_PK_UnidadMedida;
        }
        /// <summary>
        /// Fills the plan picker, whose selection drives the rubro list used by the crop form.
        /// </summary>
        private void CargarPlanAT()
        {
            var clsR = new Cls_Rubros(App.BD.DatabasePath);
            List<Obj_PlanAT> listado = clsR.ObtenerPlanAT();
            cmb_PlanAT.ItemsSource = listado;
            // The binding path names the property shown for each item; it must match a property of
            // Obj_PlanAT or the picker displays no text for the items.
            cmb_PlanAT.ItemDisplayBinding = new Binding("vc_PlanAT");
        }
        /// <summary>
        /// Queries each lookup table once and assigns the same list instance to every picker that
        /// uses it; each picker still keeps its own selection.
        /// </summary>
        private void CargarCombos()
        {
            var clsVar = new Cls_VariosAct(App.BD.DatabasePath);
            List<Obj_UnidadMedida> listUM = clsVar.ObtenerUnidadMedidaPA();
            List<Obj_Canal> listCanal = clsVar.ObtenerCanalPA();
            List<Obj_Periodo> listPeriodo = clsVar.ObtenerPeriodo();
            List<Obj_Destino> listDestino = clsVar.ObtenerDestinoPA();
            // Unit, channel, period and destination lists are reused by the crop, aquaculture,
            // beekeeping and agro-industry sections, with the livestock section reusing channel
            // and destination.
            cmb_UnidadC.ItemsSource = listUM;
            cmb_UnidadC.ItemDisplayBinding = new Binding("vc_Descripcion");

            cmb_VendeC.ItemsSource = listCanal;
            cmb_VendeC.ItemDisplayBinding = new Binding("vc_CanalComercializacion");

            cmb_PeriodoC.ItemsSource = listPeriodo;
            cmb_PeriodoC.ItemDisplayBinding = new Binding("vc_TipoProduccion");

            cmb_DestinoC.ItemsSource = listDestino;
            cmb_DestinoC.ItemDisplayBinding = new Binding("vc_Destino");

            cmb_DestinoP.ItemsSource = listDestino;
            cmb_DestinoP.ItemDisplayBinding = new Binding("vc_Destino");

            cmb_VendeP.ItemsSource = listCanal;
            cmb_VendeP.ItemDisplayBinding = new Binding("vc_CanalComercializacion");

            // Livestock units also drive cmb_UnidadPecuaria_SelectedIndexChanged, which loads the
            // purposes for the chosen unit.
            List<Obj_UnidadPecuaria> listUP = clsVar.ObtenerUnidadPecuariaPA();
            cmb_UnidadPecuaria.ItemsSource = listUP;
            cmb_UnidadPecuaria.ItemDisplayBinding = new Binding("vc_TipoUnidadPecuaria");

            List<Obj_Especie> listE = clsVar.ObtenerEspecieAcuicola();
            cmb_EspecieAcuicola.ItemsSource = listE;
            cmb_EspecieAcuicola.ItemDisplayBinding = new Binding("vc_Especie");

            cmb_UnidadAC.ItemsSource = listUM;
            cmb_UnidadAC.ItemDisplayBinding = new Binding("vc_Descripcion");

            cmb_VendeAC.ItemsSource = listCanal;
            cmb_VendeAC.ItemDisplayBinding = new Binding("vc_CanalComercializacion");

            cmb_PeriodoAC.ItemsSource = listPeriodo;
            cmb_PeriodoAC.ItemDisplayBinding = new Binding("vc_TipoProduccion");

            cmb_DestinoAC.ItemsSource = listDestino;
            cmb_DestinoAC.ItemDisplayBinding = new Binding("vc_Destino");

            // Beekeeping products come from the same purpose type as the livestock purposes but
            // through a separate query.
            List<Obj_Proposito> listProductoApi = clsVar.ObtenerPropositosProductos();
            cmb_ProductoApicola.ItemsSource = listProductoApi;
            cmb_ProductoApicola.ItemDisplayBinding = new Binding("vc_Actividad");

            cmb_UnidadAP.ItemsSource = listUM;
            cmb_UnidadAP.ItemDisplayBinding = new Binding("vc_Descripcion");

            cmb_VendeAP.ItemsSource = listCanal;
            cmb_VendeAP.ItemDisplayBinding = new Binding("vc_CanalComercializacion");

            cmb_PeriodoAP.ItemsSource = listPeriodo;
            cmb_PeriodoAP.ItemDisplayBinding = new Binding("vc_TipoProduccion");

            cmb_DestinoAP.ItemsSource = listDestino;
            cmb_DestinoAP.ItemDisplayBinding = new Binding("vc_Destino");

            cmb_UnidadAI.ItemsSource = listUM;
            cmb_UnidadAI.ItemDisplayBinding = new Binding("vc_Descripcion");

            cmb_VendeAI.ItemsSource = listCanal;
            cmb_VendeAI.ItemDisplayBinding = new Binding("vc_CanalComercializacion");

            cmb_PeriodoAI.ItemsSource = listPeriodo;
            cmb_PeriodoAI.ItemDisplayBinding = new Binding("vc_TipoProduccion");

            cmb_DestinoAI.ItemsSource = listDestino;
            cmb_DestinoAI.ItemDisplayBinding = new Binding("vc_Destino");
        }

        /// <summary>
        /// Refills the rubro picker with the rubros of the selected plan, so a rubro chosen earlier
        /// no longer applies after the plan changes.
        /// </summary>
        private void cmb_PlanAT_SelectedIndexChanged(object sender, EventArgs e)
        {
            var clsR = new Cls_Rubros(App.BD.DatabasePath);
            var cmbP =  (Obj_PlanAT)cmb_PlanAT.SelectedItem;
            // The plan's key iPk_PlanAT filters the rubro query in Cls_Rubros.
            cmb_Rubro.ItemsSource = clsR.ObtenerRubroPlanAT(cmbP.iPk_PlanAT);
            cmb_Rubro.ItemDisplayBinding = new Binding("vc_Rubro");
        }

        /// <summary>
        /// Refills the purpose picker with the purposes that belong to the selected livestock unit,
        /// keyed by iPk_TipoUnidadPecuaria.
        /// </summary>
        private void cmb_UnidadPecuaria_SelectedIndexChanged(object sender, EventArgs e)
        {
            var clsVar = new Cls_VariosAct(App.BD.DatabasePath);
            var cmbUP = (Obj_UnidadPecuaria)cmb_UnidadPecuaria.SelectedItem;
            var listUP = clsVar.ObtenerPropositosUP(cmbUP.iPk_TipoUnidadPecuaria);
            cmb_PropositoP.ItemsSource = listUP;
            cmb_PropositoP.ItemDisplayBinding = new Binding("vc_Actividad");

        }
        /// <summary>
        /// Adds a livestock record; unlike the crop handler it applies no area check before
        /// inserting.
        /// </summary>
        private async void btn_Pecuario_Clicked(object sender, EventArgs e)
        {
            try
            {
                var clsA = new Cls_PA_Actividades(App.BD.DatabasePath);
                LlenarDatosPecuario();
                // Success again means a return above zero; any exception from the form builder or
                // the insert ends in the generic error alert.
                if (clsA.PA_AP_PecuarioIns(obj_PE) > 0)
                {
                    await DisplayAlert("Pecuarias", "Registro Ingresado Correctamente", "OK");
                    Dxgv_Pecuario.ItemsSource = clsA.ObtenerPecuarioVWPA(obj_F.i_PK_DatosFinca);
                }
                else
                    await DisplayAlert("Pecuarias", "Error al Registrar", "OK");
            }
            catch { await DisplayAlert("Error", "Error al Registrar", "OK"); }
        }
        /// <summary>
        /// Adds an aquaculture record and reloads its grid on success, in the same order as the
        /// other add handlers.
        /// </summary>
        private async void btn_Acuicola_Clicked(object sender, EventArgs e)
        {
            try
            {
                var clsA = new Cls_PA_Actividades(App.BD.DatabasePath);
                LlenarDatosAcuicola();
                if (clsA.PA_AP_AcuicolasIns(obj_AC) > 0)
                {
                    await DisplayAlert("Acuícolas", "Registro Ingresado Correctamente", "OK");
                    Dxgv_Acuicola.ItemsSource = clsA.ObtenerAcuicolaVWPA(obj_F.i_PK_DatosFinca);
                }
                else
                    await DisplayAlert("Acuícolas", "Error al Registrar", "OK");
            }
            catch { await DisplayAlert("Error", "Error al Registrar", "OK"); }
        }
        /// <summary>
        /// Adds a beekeeping record and reloads its grid on success.
        /// </summary>
        private async void btn_Apicola_Clicked(object sender, EventArgs e)
        {
            try
            {
                var clsA = new Cls_PA_Actividades(App.BD.DatabasePath);
                LlenarDatosApicola();
                if (clsA.PA_AP_ApicolasIns(obj_AP) > 0)
                {
                    await DisplayAlert("Apícolas", "Registro Ingresado Correctamente", "OK");
                    Dxgv_Apicola.ItemsSource = clsA.ObtenerApicolaVWPA(obj_F.i_PK_DatosFinca);
                }
                else
                    await DisplayAlert("Apícolas", "Error al Registrar", "OK");
            }
            catch { await DisplayAlert("Error", "Error al Registrar", "OK"); }
        }
        /// <summary>
        /// Adds an agro-industry record and reloads its grid on success.
        /// </summary>
        private async void btn_AgroInd_Clicked(object sender, EventArgs e)
        {
            try
            {
                var clsA = new Cls_PA_Actividades(App.BD.DatabasePath);
                LlenarDatosAgroIndustrial();
                if (clsA.PA_AP_AgroIndustrialIns(obj_AI) > 0)
                {
                    await DisplayAlert("AgroIndustrial", "Registro Ingresado Correctamente", "OK");
                    Dxgv_AgroInd.ItemsSource = clsA.ObtenerAgroIndustrialVWPA(obj_F.i_PK_DatosFinca);
                }
                else
                    await DisplayAlert("AgroIndustrial", "Error al Registrar", "OK");
            }
            catch { await DisplayAlert("Error", "Error al Registrar", "OK"); }
        }
        /// <summary>
        /// Deletes the crop row selected in the grid after the user confirms, then reloads the grid
        /// for the farm.
        /// </summary>
        private async void btn_EliminarCultivo_Clicked(object sender, EventArgs e)
        {
            try
            {
                // The two-button DisplayAlert returns true only for the accept button, so
                // cancelling leaves the data untouched.
                var answer = await DisplayAlert("Cultivos", "Desea Eliminar el Regitro Seleccionado", "Aceptar", "Cancelar");
                if (answer == true)
                {
                    var clsI = new Cls_PA_Actividades(App.BD.DatabasePath);
                    // With no row selected the cast gives null and reading its key throws, which
                    // the catch reports as "Error al Eliminar".
                    var cult = (Obj_VWCultivo)Dxgv_Cultivo.SelectedItem;
                    clsI.PA_AP_CultivosDel(cult.i_Pk_AP_Cultivos);
                    var clsD = new Cls_PA_Actividades(App.BD.DatabasePath);
                    // The grid is reloaded from the database so the deleted row disappears and the
                    // selection is cleared.
                    List<Obj_VWCultivo> listado = clsD.ObtenerCultivoVWPA(obj_F.i_PK_DatosFinca);
                    Dxgv_Cultivo.ItemsSource = listado;
                }
            }
            catch { await DisplayAlert("Error", "Error al Eliminar", "OK"); }
        }
        /// <summary>
        /// Deletes the selected livestock row by its i_PK_AP_Pecuarias key after confirmation, then
        /// reloads the grid.
        /// </summary>
        private async void btn_EliminarPecuario_Clicked(object sender, EventArgs e)
        {
            try
            {
                var answer = await DisplayAlert("Pecuarios", "Desea Eliminar el Regitro Seleccionado", "Aceptar", "Cancelar");
                if (answer == true)
                {
                    var clsI = new Cls_PA_Actividades(App.BD.DatabasePath);
                    var pec = (Obj_VWPecuario)Dxgv_Pecuario.SelectedItem;
                    clsI.PA_AP_PecuarioDel(pec.i_PK_AP_Pecuarias);
                    var clsD = new Cls_PA_Actividades(App.BD.DatabasePath);
                    List<Obj_VWPecuario> listado = clsD.ObtenerPecuarioVWPA(obj_F.i_PK_DatosFinca);
                    Dxgv_Pecuario.ItemsSource = listado;
                }
            }
            catch { await DisplayAlert("Error", "Error al Eliminar", "OK"); }
        }
        /// <summary>
        /// Deletes the selected aquaculture row by its i_Pk_AP_Acuicolas key after confirmation,
        /// then reloads the grid.
        /// </summary>
        private async void btn_EliminarAcuicola_Clicked(object sender, EventArgs e)
        {
            try
            {
                var answer = await DisplayAlert("Acuicolas", "Desea Eliminar el Regitro Seleccionado", "Aceptar", "Cancelar");
                if (answer == true)
                {
                    var clsI = new Cls_PA_Actividades(App.BD.DatabasePath);
                    var was = (Obj_VWAcuicola)Dxgv_Acuicola.SelectedItem;
                    clsI.PA_AP_AcuicolasDel(was.i_Pk_AP_Acuicolas);
                    var clsD = new Cls_PA_Actividades(App.BD.DatabasePath);
                    List<Obj_VWAcuicola> listado = clsD.ObtenerAcuicolaVWPA(obj_F.i_PK_DatosFinca);
                    Dxgv_Acuicola.ItemsSource = listado;
                }
            }
            catch { await DisplayAlert("Error", "Error al Eliminar", "OK"); }
        }
        /// <summary>
        /// Deletes the selected beekeeping row by its i_Pk_AP_Apicolas key after confirmation, then
        /// reloads the grid.
        /// </summary>
        private async void btn_EliminarApicola_Clicked(object sender, EventArgs e)
        {
            try
            {
                var answer = await DisplayAlert("Apicolas", "Desea Eliminar el Regitro Seleccionado", "Aceptar", "Cancelar");
                if (answer == true)
                {
                    var clsI = new Cls_PA_Actividades(App.BD.DatabasePath);
                    var was = (Obj_VWApicola)Dxgv_Apicola.SelectedItem;
                    clsI.PA_AP_ApicolasDel(was.i_Pk_AP_Apicolas);
                    var clsD = new Cls_PA_Actividades(App.BD.DatabasePath);
                    List<Obj_VWApicola> listado = clsD.ObtenerApicolaVWPA(obj_F.i_PK_DatosFinca);
                    Dxgv_Apicola.ItemsSource = listado;
                }
            }
            catch { await DisplayAlert("Error", "Error al Eliminar", "OK"); }
        }
        /// <summary>
        /// Deletes the selected agro-industry row by its i_Pk_AP_AgroIndustrial key after
        /// confirmation, then reloads the grid.
        /// </summary>
        private async void btn_EliminarAgroInd_Clicked(object sender, EventArgs e)
        {
            try
            {
                var answer = await DisplayAlert("AgroIndustrial", "Desea Eliminar el Regitro Seleccionado", "Aceptar", "Cancelar");
                if (answer == true)
                {
                    var clsI = new Cls_PA_Actividades(App.BD.DatabasePath);
                    var was = (Obj_VWAgroIndustrial)Dxgv_AgroInd.SelectedItem;
                    clsI.PA_AP_AgroIndustrialDel(was.i_Pk_AP_AgroIndustrial);
                    var clsD = new Cls_PA_Actividades(App.BD.DatabasePath);
                    List<Obj_VWAgroIndustrial> listado = clsD.ObtenerAgroIndustrialVWPA(obj_F.i_PK_DatosFinca);
                    Dxgv_AgroInd.ItemsSource = listado;
                }
            }
            catch { await DisplayAlert("Error", "Error al Eliminar", "OK"); }
        }
    }
}
