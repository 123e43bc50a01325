using RenvoBex.Catalogo;
using RenvoBex.Clases;
using RenvoBex.Resources;
using RenvoBex.Vistas;
using DevExpress.XamarinForms.Navigation;
using Microsoft.Data.SqlClient;
using Rg.Plugins.Popup.Extensions;
using SQLite;
using System.Data.SqlClient;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_BPAs : ContentPage
    {
        public NC_BPAs()
        {
            InitializeComponent();
        }
    }
}
