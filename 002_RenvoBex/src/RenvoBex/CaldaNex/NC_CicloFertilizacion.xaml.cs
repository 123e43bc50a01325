/*
 * Records fertilization cycles for one farm in the local database and lists the cycles already
 * stored. The constructor fills the selection lists once, while every appearance of the page
 * reloads the grid for the farm held in _objRPF. Registering reads the pickers and numeric editors
 * into one record and inserts it, and on success reloads the grid so the new row shows.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Rg.Plugins.Popup.Services;
using SQLite;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_CicloFertilizacion : ContentPage
    {
        /// <summary>
        /// Farm whose cycles are shown and saved; it must be set before the page appears, because
        /// both loading and registering read its iPk_Fincas.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_CicloFertilizacion()
        {
            InitializeComponent();
            CargarCombo();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Loading here rather than in the constructor lets the grid use _objRPF, which the
            // constructor never sets, and refreshes it on every return to the page.
            CargarCiclos();
        }

        void CargarCombo()
        {
            try
            {
                Dxcmb_Ciclo.ItemsSource = new List<string> { "Primer Ciclo", "Segundo Ciclo", "Tercer Ciclo" };
                Dxcmb_TipoFerlizacion.ItemsSource = new Cls_NG_Cat(App.BD.DatabasePath).Cat_NG_FertilizanteSel();
                // Items are catalog objects shown by their vc_Fertilizante text; the registration
                // handler casts the selection back to Obj_Cat_NG_Fertilizante.
                Dxcmb_TipoFerlizacion.DisplayMember = "vc_Fertilizante";
                Dxcmb_CasaComercial.ItemsSource = new List<string> { "Fertica", "Yara", "Otra" };
            }
            catch (Exception)
            {
            }
        }

        void CargarCiclos()
        {
            try
            {
                Cls_NC_CicloFertilizacion objCls = new Cls_NC_CicloFertilizacion(App.BD.DatabasePath);
                Dxgv_Ciclos.ItemsSource = objCls.NC_CicloFertilizacionSelFinca(_objRPF.iPk_Fincas);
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
                Obj_NC_CicloFertilizacion obj_NC = new Obj_NC_CicloFertilizacion();
                obj_NC.i_Fk_Finca = _objRPF.iPk_Fincas;
                obj_NC.vc_Ciclo = (string)Dxcmb_Ciclo.SelectedItem;
                // With no fertilizer selected this dereferences null, and .Value.Value below
                // throws on an empty editor or date, so the catch shows the generic error and
                // nothing is saved.
                obj_NC.vc_TipoFertilizacion = ((Obj_Cat_NG_Fertilizante)Dxcmb_TipoFerlizacion.SelectedItem).vc_Fertilizante;
                obj_NC.vc_CasaComercial = (string)Dxcmb_CasaComercial.SelectedItem;
                obj_NC.d_Nitrogeno = Dxne_Nitrogeno.Value.Value;
                obj_NC.d_Fosforo = Dxne_Fosforo.Value.Value;
                obj_NC.d_Potasio = Dxne_Potasio.Value.Value;
                obj_NC.d_Calcio = Dxne_Calcio.Value.Value;
                obj_NC.d_Magnesio = Dxne_Magnesio.Value.Value;
                obj_NC.d_Boro = Dxne_Boro.Value.Value;
                obj_NC.d_Azufre = Dxne_Azufre.Value.Value;
                obj_NC.d_Area = Dxne_Area.Value.Value;
                obj_NC.d_Sacos = Dxne_Sacos.Value.Value;
                obj_NC.dt_Fecha = Dxde_FechaRegistro.Date.Value;

                Cls_NC_CicloFertilizacion objCls = new Cls_NC_CicloFertilizacion(App.BD.DatabasePath);
                // The insert result is treated as a count, so only a value above zero counts as
                // saved and triggers the grid reload.
                if (objCls.NC_CicloFertilizacionIns(obj_NC) > 0)
                {
                    DisplayAlert("Registro Ciclo Fertilizacion", "Registro Ingresado Correctamente", "Aceptar");
                    CargarCiclos();
                }
                else
                {
                    DisplayAlert("Error", "Error al Registrar el Ciclo", "Aceptar");
                }
            }
            catch (Exception)
            {
                DisplayAlert("Error", "Error al Registrar el Ciclo", "Aceptar");
            }
        }
    }
}
