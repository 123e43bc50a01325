/*
 * Code-built page whose only setting is its title.
 */
using Xamarin.Forms;

namespace RenvoBex.Views
{
    public class NewItemPage : ContentPage
    {
        public NewItemPage()
        {
            Title = "Nuevo";
        }
    }
}
