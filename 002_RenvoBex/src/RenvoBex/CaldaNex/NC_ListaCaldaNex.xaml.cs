/*
 * Shows a grid of records for one farm and opens the farm's related pages from its buttons. The
 * caller must set _objRPF before the page appears, because the grid is reloaded from the local
 * database on every appearance, filtered by that object's iPk_Fincas key. Each navigation handler
 * hands the same _objRPF object to the page it pushes.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_ListaCaldaNex : ContentPage
    {
        /// <summary>
        /// Must be assigned before the page appears. If it is null, the load raises an exception
        /// that is caught and shown as an alert.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_ListaCaldaNex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The list reloads each time the page appears, so returning from a pushed page shows the
        /// current rows.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarDatos();
        }

        void CargarDatos()
        {
            try
            {
                Cls_NC_DatoInicial objCls = new Cls_NC_DatoInicial(App.BD.DatabasePath);
                Dxgv_CaldaNex.ItemsSource = objCls.NC_DatoInicialSelFinca(_objRPF.iPk_Fincas);
            }
            catch (Exception ex)
            {
                // The alert is not awaited. On failure the grid keeps whatever ItemsSource it
                // already had.
                DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        private void Dxbtn_Nuevo_Clicked(object sender, EventArgs e)
        {
            NC_DatoInicial _pDatoInicial = new NC_DatoInicial();
            // The pushed page receives this page's own _objRPF object.
            _pDatoInicial._objRPF = _objRPF;
            Navigation.PushAsync(_pDatoInicial);
        }

        private void Dxbtn_Encalados_Clicked(object sender, EventArgs e)
        {
            NC_Encalados _pEncalados = new NC_Encalados();
            _pEncalados._objRPF = _objRPF;
            Navigation.PushAsync(_pEncalados);
        }

        private void Dxbtn_Ciclos_Clicked(object sender, EventArgs e)
        {
            NC_CicloFertilizacion _pCiclos = new NC_CicloFertilizacion();
            _pCiclos._objRPF = _objRPF;
            Navigation.PushAsync(_pCiclos);
        }

        private void Dxbtn_Arboles_Clicked(object sender, EventArgs e)
        {
            NC_Arboles _pArboles = new NC_Arboles();
            _pArboles._objRPF = _objRPF;
            Navigation.PushAsync(_pArboles);
        }

        private void Dxbtn_Transmitir_Clicked(object sender, EventArgs e)
        {

        }

        private void Dxbtn_BPAs_Clicked(object sender, EventArgs e)
        {
            NC_BPAs _pBPAs = new NC_BPAs();
            _pBPAs._objRPF = _objRPF;
            Navigation.PushAsync(_pBPAs);
        }
    }


}
