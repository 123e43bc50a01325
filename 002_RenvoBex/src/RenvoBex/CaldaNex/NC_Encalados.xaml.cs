/*
 * Records liming applications for one farm and lists the ones already stored for it. The caller
 * must set _objRPF before the page appears, since loading and saving both use its farm key. Each
 * appearance reloads the grid from the local database, and a successful insert reloads it again.
 */
using System;
using System.Collections.Generic;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_Encalados : ContentPage {
        /// <summary>
        /// Farm whose records are shown and saved; stays null until the caller assigns it.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_Encalados() {
            InitializeComponent ();
            // The chosen text is stored as the formula exactly as listed.
            Dxcmb_Formula.ItemsSource = new List<string> { "Carbonato de calcio", "Cal dolomita", "Óxido de calcio" };
        }

        protected override void OnAppearing() {
            base.OnAppearing();
            // Reloading on every appearance keeps the grid current after returning to this page.
            CargarEncalados();
        }

        void CargarEncalados() {
            try {
                Cls_NC_Encalados objCls = new Cls_NC_Encalados(App.BD.DatabasePath);
                Dxgv_Encalados.ItemsSource = objCls.NC_EncaladosSelFinca(_objRPF.iPk_Fincas);
            }
            catch (Exception ex) {
                // Any failure, including an unset farm, shows its message instead of crashing.
                DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        void Dxbtn_Registrar_Clicked(object sender, System.EventArgs e) {
            try {
                Obj_NC_Encalados obj_NC = new Obj_NC_Encalados();
                obj_NC.i_Fk_Finca = _objRPF.iPk_Fincas;
                // Value.Value throws when an editor is empty, and the catch below turns that into
                // the generic error.
                obj_NC.d_CantidadYear = Dxne_Cantidad.Value.Value;
                obj_NC.vc_CasaComercial = Dxtxt_CasaComercial.Text;
                obj_NC.vc_Formula = (string)Dxcmb_Formula.SelectedItem;
                obj_NC.d_Area = Dxne_AreaAplicada.Value.Value;
                // The cast drops the fraction, so 3.7 sacks are stored as 3.
                obj_NC.i_Cantidad = (int)Dxne_CantidadSacos.Value.Value;

                Cls_NC_Encalados objCls = new Cls_NC_Encalados(App.BD.DatabasePath);
                // A positive result counts as saved; zero or less shows an error.
                if (objCls.NC_EncaladosIns(obj_NC) > 0) {
                    DisplayAlert("Registro Encalados", "Registro Ingresado Correctamente", "Aceptar");
                    CargarEncalados();
                }
                else {
                    DisplayAlert("Error", "Error al Registrar el Encalado", "Aceptar");
                }
            }
            catch (Exception) {
                DisplayAlert("Error", "Error al Registrar el Encalado", "Aceptar");
            }
        }
    }
}
