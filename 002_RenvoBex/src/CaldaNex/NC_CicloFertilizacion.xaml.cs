using RenvoBex.ClasesSistema;
using RenvoBex.Tablas;
using Rg.Plugins.Popup.Services;
using SQLite;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_CicloFertilizacion : ContentPage
    {
        public NC_CicloFertilizacion()
        {
            InitializeComponent();
        }
    }
}
