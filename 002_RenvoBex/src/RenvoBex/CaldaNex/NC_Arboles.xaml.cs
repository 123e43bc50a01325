using System;
using Xamarin.Forms;
using Microsoft.Data.SqlClient;
using Microsoft.Data.Sql;

using RenvoBex;
using RenvoBex.Clases;
using Xamarin.Forms.Xaml;
using SQLite;
using Rg.Plugins.Popup.Extensions;
using System.Data.SqlClient;
using RenvoBex.Vistas;

using RenvoBex.Catalogo;
using DevExpress.Utils;
using DevExpress.XamarinForms.Navigation;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_Arboles : ContentPage
    {
        public NC_Arboles()
        {
            InitializeComponent();
        }

        private void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {

        }
    }
}
