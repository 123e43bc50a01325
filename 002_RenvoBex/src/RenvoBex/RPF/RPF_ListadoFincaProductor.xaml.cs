/*
 * Shows farm-producer records from the app's local database in a DevExpress grid and reloads them
 * each time the page appears. The buttons either open a page for a new farm or hand the selected
 * grid row to another module's page. That page is pushed onto the navigation stack only when a row
 * is selected; otherwise an alert asks for a farm. Clearing local data asks for confirmation, then
 * deletes through the same data class and reloads the grid. Most handlers catch exceptions and
 * carry on without reporting them.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using RenvoBex.MRV;
using RenvoBex.CaldaNex;
using RenvoBex.RPF;
using RenvoBex.TuModelo;
using DevExpress.XamarinForms.DataGrid;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.RPF
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RPF_ListadoFincaProductor : ContentPage
    {
        public RPF_ListadoFincaProductor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloading here means that returning from any pushed page rebuilds the grid from the
        /// database.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ObtenerLista();
        }

        /// <summary>
        /// Creates a data object on the database path for each call and binds the query result as
        /// the grid's source; if anything throws, the grid keeps its previous source.
        /// </summary>
        private void ObtenerLista()
        {
            try
            {
                Cls_RPF_FincasProductores obj_fincas = new Cls_RPF_FincasProductores(App.BD.DatabasePath);

                Dxgv_PlanFincas.ItemsSource = obj_fincas.RPF_FincasProductoresSel();
            }
            catch (Exception)
            {
            }
        }

        private void Dxbtn_CargarFinca_Clicked(object sender, EventArgs e)
        {
            try
            {
                // No grid selection is needed to open the entry page.
                RPF_FincaProductor obj_RPF = new RPF_FincaProductor();
                Navigation.PushAsync(obj_RPF);
            }
            catch
            {
            }
        }

        private void Dxbtn_HojaVisita_Clicked(object sender, EventArgs e)
        {
            try
            {
                // SelectedItem is null when no row is chosen, and casting null succeeds, so the
                // null check below chooses between navigating and alerting.
                Obj_RPF_FincasProductores obj_RPF_Fincas = (Obj_RPF_FincasProductores)Dxgv_PlanFincas.SelectedItem;

                RPF_ListadoHojaVisita obj_RPFHojaVisita = new RPF_ListadoHojaVisita();

                // The record is assigned before the page is pushed.
                obj_RPFHojaVisita.Obj_RPF = obj_RPF_Fincas;

                if (obj_RPF_Fincas != null)
                    Navigation.PushAsync(obj_RPFHojaVisita);
                else
                    DisplayAlert("Hoja de Visita", "Debe seleccionar la FINCA", "Aceptar");
            }
            catch
            {
            }
        }

        private void Dxbtn_Transmitir_Clicked(object sender, EventArgs e)
        {

        }

        private async void Dxbtn_Limpiar_Clicked(object sender, EventArgs e)
        {
            try
            {
                // This DisplayAlert overload returns true only for "SI"; "NO" leaves the data
                // untouched.
                if (await DisplayAlert("Limpiar Datos", "Desea Limpiar los datos cargados localmente en tu dispositivo movil?", "SI", "NO"))
                {

                    Cls_RPF_FincasProductores obj_fincas = new Cls_RPF_FincasProductores(App.BD.DatabasePath);

                    obj_fincas.LimpiarDatos();

                    // Reloads so the grid shows the state after clearing instead of the old rows.
                    ObtenerLista();

                }
            }
            catch (Exception)
            {
            }
        }

        private void Dxbtn_CaldaNex_Clicked(object sender, EventArgs e)
        {
            // Unlike most handlers, this one has no try block, so an exception from the cast or
            // the page constructor leaves the handler.
            Obj_RPF_FincasProductores obj_RPF_Fincas = (Obj_RPF_FincasProductores)Dxgv_PlanFincas.SelectedItem;
            NC_Opciones obj_op = new NC_Opciones();
            obj_op._objRPF = obj_RPF_Fincas;
            if (obj_RPF_Fincas != null)
                Navigation.PushAsync(obj_op);
            else
                DisplayAlert("Perfil Café", "Debe seleccionar la FINCA", "Aceptar");
        }

        private void Dxbtn_NamaGanaderia_Clicked(object sender, EventArgs e)
        {
            try
            {
                MRVListadoInicial obj_MRVlistadoInicial = new MRVListadoInicial();
                // If this cast throws, the catch below shows the same selection alert as the null
                // case.
                obj_MRVlistadoInicial.objRPF = (Obj_RPF_FincasProductores)(Dxgv_PlanFincas.SelectedItem);

                if (obj_MRVlistadoInicial.objRPF != null)
                    Navigation.PushAsync(obj_MRVlistadoInicial);
                else
                    DisplayAlert("Perfil Café", "Debe seleccionar la FINCA", "Aceptar");
            }
            catch (Exception)
            {

                DisplayAlert("Perfil Café", "Debe seleccionar la FINCA", "Aceptar");
            }
        }

        private void Dxbtn_TuModelo_Clicked(object sender, EventArgs e)
        {
            // Same select-then-push pattern as the other module buttons, again without a try
            // block.
            Obj_RPF_FincasProductores obj_RPF_Fincas = (Obj_RPF_FincasProductores)Dxgv_PlanFincas.SelectedItem;
            TM_ListadoDiagnostico obj_TMListadoDiagnostico = new TM_ListadoDiagnostico();
            obj_TMListadoDiagnostico._objRPF = obj_RPF_Fincas;
            if (obj_RPF_Fincas != null)
                Navigation.PushAsync(obj_TMListadoDiagnostico);
            else
                DisplayAlert("TuMoDeLo", "Debe seleccionar la FINCA", "Aceptar");
        }

        private void Dxbtn_CaldaNexMRV_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Any exception in this block, not only a missing selection, ends in the catch's
                // selection alert.
                Obj_RPF_FincasProductores obj_RPF_Fincas = (Obj_RPF_FincasProductores)Dxgv_PlanFincas.SelectedItem;
                NC_ListaCaldaNex obj_listaCaldaNex = new NC_ListaCaldaNex();
                obj_listaCaldaNex._objRPF = obj_RPF_Fincas;
                if (obj_RPF_Fincas != null)
                    Navigation.PushAsync(obj_listaCaldaNex);
                else
                    DisplayAlert("MRV Café", "Debe seleccionar la FINCA", "Aceptar");
            }
            catch (Exception)
            {

                DisplayAlert("MRV Café", "Debe seleccionar la FINCA", "Aceptar");
            }
            
        }
    }
}
