/*
 * Lists the tree records of one farm and registers new ones in the local database at
 * App.BD.DatabasePath. The constructor fills the species picker from the tree-type catalog. Each
 * time the page appears, the grid is reloaded for the farm in _objRPF. The register button builds
 * a record from the form controls, inserts it, and reloads the grid only when the insert reports
 * success.
 */
using System;
using Xamarin.Forms;
using Microsoft.Data.SqlClient;
using Microsoft.Data.Sql;

using RenvoBex;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xamarin.Forms.Xaml;
using SQLite;
using Rg.Plugins.Popup.Extensions;
using System.Data.SqlClient;

using DevExpress.Utils;
using DevExpress.XamarinForms.Navigation;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_Arboles : ContentPage
    {
        /// <summary>
        /// Must be set by the caller before the page appears; if it is null, loading and
        /// registering throw, and the error is shown as an alert.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        public NC_Arboles()
        {
            InitializeComponent();
            Dxcmb_Especie.ItemsSource = new Cls_NG_Cat(App.BD.DatabasePath).NG_Cat_TipoArbolSel();
            // The picker shows each catalog item's vc_TipoArbol, and that same text is stored as
            // the species on registration.
            Dxcmb_Especie.DisplayMember = "vc_TipoArbol";
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Reloading here refreshes the grid whenever the page comes back into view, not only
            // the first time.
            CargarArboles();
        }

        void CargarArboles()
        {
            try
            {
                Cls_NC_Arboles objCls = new Cls_NC_Arboles(App.BD.DatabasePath);
                Dxgv_Arboles.ItemsSource = objCls.NC_ArbolesSelFinca(_objRPF.iPk_Fincas);
            }
            catch (Exception ex)
            {
                DisplayAlert("Error", ex.Message, "Aceptar");
            }
        }

        private void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            try
            {
                Obj_NC_Arboles obj_NC = new Obj_NC_Arboles();
                obj_NC.i_Fk_Finca = _objRPF.iPk_Fincas;
                // With no species selected, SelectedItem is null and reading vc_TipoArbol throws,
                // so the catch below shows the generic error.
                obj_NC.vc_Especie = ((Obj_NG_Cat_TipoArbol)Dxcmb_Especie.SelectedItem).vc_TipoArbol;
                // An empty editor makes .Value.Value throw, and the cast drops any fraction, so
                // 3.7 becomes 3.
                obj_NC.i_Cantidad = (int)Dxne_Cantidad.Value.Value;
                obj_NC.i_Edad = (int)Dxne_Edad.Value.Value;
                // Comparing with true stores a null IsChecked as false.
                obj_NC.b_Capacidad = Dxchk_Capacidad.IsChecked == true;

                Cls_NC_Arboles objCls = new Cls_NC_Arboles(App.BD.DatabasePath);
                // A positive count means the row was inserted.
                if (objCls.NC_ArbolesIns(obj_NC) > 0)
                {
                    DisplayAlert("Registro Arboles", "Arbol Registrado Correctamente", "Aceptar");
                    CargarArboles();
                }
                else
                {
                    DisplayAlert("Error", "Error al registrar el Arbol", "Aceptar");
                }
            }
            catch (Exception)
            {
                // Every exception, including a missing selection or an empty number, gives this
                // same message, and its details are discarded.
                DisplayAlert("Error", "Error al registrar el Arbol", "Aceptar");
            }
        }
    }
}
