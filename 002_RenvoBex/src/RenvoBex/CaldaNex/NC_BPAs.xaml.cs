/*
 * Lists the BPAs records of one farm and saves a new record built from four check boxes to the
 * local database at App.BD.DatabasePath. The grid is reloaded every time the page appears. The
 * register button inserts the record and reloads the grid only when the insert returns a positive
 * count. Both the loading and the registering use _objRPF, so it must be assigned before the page
 * is shown.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using DevExpress.XamarinForms.Navigation;
using Microsoft.Data.SqlClient;
using Rg.Plugins.Popup.Extensions;
using SQLite;
using System;
using System.Data.SqlClient;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_BPAs : ContentPage
    {
        /// <summary>
        /// If this is null when the page appears or the button is pressed, the code throws, and the
        /// error is reported through an alert.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_BPAs()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading here also shows records added elsewhere when the user returns to the page.
            CargarBPAs();
        }

        void CargarBPAs()
        {
            try
            {
                Cls_NC_BPAs objCls = new Cls_NC_BPAs(App.BD.DatabasePath);
                Dxgv_BPAs.ItemsSource = objCls.NC_BPAsSelFinca(_objRPF.iPk_Fincas);
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_NC_BPAs obj_NC = new Obj_NC_BPAs();
                obj_NC.i_Fk_Finca = _objRPF.iPk_Fincas;
                // Each check box maps to one boolean, and a null IsChecked is stored as false, so
                // a record with all four values false can be saved.
                obj_NC.b_AnalisisSuelo = Dxchk_1.IsChecked == true;
                obj_NC.b_FertilizaProduccion = Dxchk_2.IsChecked == true;
                obj_NC.b_ManejoTejidos = Dxchk_3.IsChecked == true;
                obj_NC.b_MuestreoPlagas = Dxchk_4.IsChecked == true;

                Cls_NC_BPAs objCls = new Cls_NC_BPAs(App.BD.DatabasePath);
                // The grid is refreshed only after a successful insert.
                if (objCls.NC_BPAsIns(obj_NC) > 0)
                {
                    DisplayAlert("Registro BPAs", "Registro Ingresado Correctamente", "Aceptar");
                    CargarBPAs();
                }
                else
                {
                    DisplayAlert("Error", "Error al Registrar las BPAs", "Aceptar");
                }
            }
            catch (Exception)
            {
                // The exception's details are discarded, so any failure shows the same message as
                // an insert that returns zero.
                DisplayAlert("Error", "Error al Registrar las BPAs", "Aceptar");
            }
        }
    }
}
