/*
 * Root master-detail page: MenuPage is the master and each menu section gets its own
 * NavigationPage as detail. NavigateFromMenu builds a section's page the first time its id is
 * chosen, keeps it in MenuPages and swaps it into Detail, so each section keeps its navigation
 * stack across menu switches.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RenvoBex.Models;
using RenvoBex.RPF;
using Xamarin.Forms;

namespace RenvoBex.Views
{
    public class MainPage : MasterDetailPage
    {
        /// <summary>
        /// Keyed by the int value of MenuItemType; an entry is added once and never replaced.
        /// </summary>
        Dictionary<int, NavigationPage> MenuPages = new Dictionary<int, NavigationPage>();

        public MainPage()
        {
            Master = new MenuPage();
            Detail = new NavigationPage(new ItemsPage());

            // Registers the start page under Inicio so choosing it reuses this page.
            MenuPages.Add((int)MenuItemType.Inicio, (NavigationPage)Detail);
        }

        public async Task NavigateFromMenu(int id)
        {
            if (!MenuPages.ContainsKey(id))
            {
                // Only these four ids build a page; the id must already be a key or match a case,
                // since the lookup below uses the indexer.
                switch (id)
                {
                    case (int)MenuItemType.PuenteAgro:
                        MenuPages.Add(id, new NavigationPage(new PAListado()));
                        break;
                    case (int)MenuItemType.MRV:
                        MenuPages.Add(id, new NavigationPage(new RPF_ListadoFincaProductor()));
                        break;
                    case (int)MenuItemType.PlanFinca:
                        MenuPages.Add(id, new NavigationPage(new SE_PlanFincaLista()));
                        break;
                    case (int)MenuItemType.Mapa:
                        MenuPages.Add(id, new NavigationPage(new MAPAS()));
                        break;
                }
            }

            var newPage = MenuPages[id];

            // Choosing the section already shown leaves Detail untouched.
            if (newPage != null && Detail != newPage)
                Detail = newPage;

            // Closes the menu panel whether or not the page changed.
            IsPresented = false;
        }
    }
}
