/*
 * Code-behind for a page that only loads its XAML layout and adds no logic.
 */
using DevExpress.XamarinForms.Editors;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_Diagnostico : ContentPage
    {
        public NC_Diagnostico()
        {
            InitializeComponent();
        }
    }
}
