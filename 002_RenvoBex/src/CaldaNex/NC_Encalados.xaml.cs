using System;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_Encalados : ContentPage {
        public NC_Encalados() {
            InitializeComponent ();
        }

        void Dxbtn_Registrar_Clicked(object sender, System.EventArgs e) {
        }
    }
}
