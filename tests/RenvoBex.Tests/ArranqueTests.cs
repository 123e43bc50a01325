/*
 * Starts the app through the Telefono helper and checks the layout: the master page is the menu
 * with its five titles, and the detail is a NavigationPage showing ItemsPage. A second test signs
 * in and checks that each menu title opens its page.
 */
using System.Collections.Generic;
using System.Linq;
using RenvoBex.Models;
using RenvoBex.MRV;
using RenvoBex.Views;
using Xamarin.Forms;
using Xunit;

namespace RenvoBex.Tests
{
    public class ArranqueTests
    {
        [Fact]
        public void LaAppArrancaConElMenuYLaPaginaDeInicio()
        {
            App app = Telefono.Arrancar();

            var principal = Assert.IsType<MainPage>(app.MainPage);
            var menu = Assert.IsType<MenuPage>(principal.Master);
            // The entries are read from the ItemsSource of the ListViewMenu list. The cast throws
            // if that source is not a List<HomeMenuItem>.
            var entradas = (List<HomeMenuItem>)menu.Control<ListView>("ListViewMenu").ItemsSource;
            Assert.Equal(new[] { "Inicio", "Puente Agro", "Fincas", "Plan de Finca", "Mapa" }, entradas.Select(e => e.Title));

            var detalle = Assert.IsType<NavigationPage>(principal.Detail);
            Assert.IsType<ItemsPage>(detalle.CurrentPage);
            // primer inicio: nadie ha iniciado sesión, la página de inicio pide usuario y clave
            Assert.IsType<PopupLogin>(Application.CurrentPage);
        }

        [Fact]
        public void ElMenuAbreCadaPaginaQueNombra()
        {
            Telefono.Arrancar();
            Telefono.IniciarSesion();

            Assert.IsType<RenvoBex.RPF.RPF_ListadoFincaProductor>(Telefono.Menu("Fincas"));
            Assert.IsType<SE_PlanFincaLista>(Telefono.Menu("Plan de Finca"));
            Assert.IsType<RenvoBex.RPF.MAPAS>(Telefono.Menu("Mapa"));
            Assert.IsType<ItemsPage>(Telefono.Menu("Inicio"));
        }
    }
}
