/*
 * Menu pane of MainPage: lists five HomeMenuItem entries and, when one is selected, passes its
 * MenuItemType as an int to the app's current MainPage, which switches the detail page.
 */
using System.Collections.Generic;
using RenvoBex.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : ContentPage
    {
        /// <summary>
        /// Read on each use; null when the app's MainPage is not a MainPage.
        /// </summary>
        MainPage RootPage { get => Application.Current.MainPage as MainPage; }
        List<HomeMenuItem> menuItems;

        public MenuPage()
        {
            InitializeComponent();

            menuItems = new List<HomeMenuItem>
            {
                new HomeMenuItem { Id = MenuItemType.Inicio, Title = "Inicio" },
                new HomeMenuItem { Id = MenuItemType.PuenteAgro, Title = "Puente Agro" },
                new HomeMenuItem { Id = MenuItemType.MRV, Title = "Fincas" },
                new HomeMenuItem { Id = MenuItemType.PlanFinca, Title = "Plan de Finca" },
                new HomeMenuItem { Id = MenuItemType.Mapa, Title = "Mapa" }
            };

            ListViewMenu.ItemsSource = menuItems;
            // Set before the handler below is attached, so this first selection of Inicio triggers
            // no navigation.
            ListViewMenu.SelectedItem = menuItems[0];
            ListViewMenu.ItemSelected += async (sender, e) =>
            {
                // A cleared selection is ignored.
                if (e.SelectedItem == null)
                    return;

                // The enum is cast to int to match the keys MainPage stores its pages under.
                var id = (int)((HomeMenuItem)e.SelectedItem).Id;
                await RootPage.NavigateFromMenu(id);
            };
        }
    }
}
