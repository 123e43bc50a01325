/*
 * Page built in code for one item: binds to the view model, takes its title and shows the item's
 * Description, an empty label when Item is null.
 */
using RenvoBex.ViewModels;
using Xamarin.Forms;

namespace RenvoBex.Views
{
    public class ItemDetailPage : ContentPage
    {
        public ItemDetailPage(ItemDetailViewModel viewModel)
        {
            BindingContext = viewModel;
            Title = viewModel.Title;
            Content = new Label { Text = viewModel.Item?.Description };
        }
    }
}
