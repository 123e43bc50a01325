using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.App;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using RenvoBex.Droid;
using RenvoBex.Models;
using RenvoBex.MRV;
using RenvoBex.RPF;
using RenvoBex.Views;
using RenvoBex.Stubs.SqlServer;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenvoBex.Tests
{
    /// <summary>El teléfono de las pruebas: el reemplazo de SIDNEA (uno para todas) y un arranque limpio de la app por prueba.</summary>
    public static class Telefono
    {
        static readonly Lazy<SidneaServer> sidnea = new Lazy<SidneaServer>(() =>
        {
            string carpeta = Directory.CreateTempSubdirectory("renvobex-sidnea-").FullName;
            var servidor = SidneaServer.Start(Path.Combine(carpeta, "sidnea.db3"));
            Environment.SetEnvironmentVariable("SIDNEA_CONNECTION", servidor.ConnectionString);
            return servidor;
        });

        public static SidneaServer Sidnea => sidnea.Value;

        /// <summary>Primer inicio de la app en un almacenamiento nuevo, como lo hace Android con la actividad MainLauncher.</summary>
        public static App Arrancar()
        {
            _ = Sidnea;
            Environment.SetEnvironmentVariable("RENVOBEX_DATA", Directory.CreateTempSubdirectory("renvobex-data-").FullName);
            PopupNavigation.Instance.PopAllAsync();
            Dialogs.Shown.Clear();
            Dialogs.Responder = Dialogs.DefaultResponder;
            App.Obj_SysP = null;
            Activity.Launch(typeof(MainActivity));
            return (App)Application.Current;
        }

        /// <summary>El funcionario sembrado en el reemplazo de SIDNEA entra por el PopupLogin que abre ItemsPage.</summary>
        public static void IniciarSesion(string usuario = "jperez", string clave = "Clave123")
        {
            var login = Assert.IsType<PopupLogin>(Application.CurrentPage);
            login.Control<Entry>("Txt_Usuario").Text = usuario;
            login.Control<Entry>("Txt_Clave").Text = clave;
            login.Control<Button>("btn_Ingresar").SendClicked();
        }

        /// <summary>Elige una entrada del menú principal, como el usuario; devuelve la página que queda a la vista.</summary>
        public static Page Menu(string titulo)
        {
            var lista = ((MainPage)Application.Current.MainPage).Master.Control<ListView>("ListViewMenu");
            lista.SelectedItem = ((IEnumerable<HomeMenuItem>)lista.ItemsSource).Single(e => e.Title == titulo);
            return Application.CurrentPage;
        }

        /// <summary>Sesión iniciada; Fincas → Cargar → Identificación 203450678 → Descargar al Movil; la finca queda elegida en la lista.</summary>
        public static RPF_ListadoFincaProductor FincaDescargada()
        {
            Arrancar();
            IniciarSesion();
            var fincas = (RPF_ListadoFincaProductor)Menu("Fincas");
            fincas.Control<SimpleButton>("Dxbtn_CargarFinca").SendClicked();
            var carga = Assert.IsType<RPF_FincaProductor>(Application.CurrentPage);
            carga.Control<ComboBoxEdit>("Dxcmb_Busqueda").SelectedIndex = 0;
            carga.Control<TextEdit>("Dxtxt_Busqueda").Text = "203450678";
            Todos(carga).OfType<SimpleButton>().Single(b => b.Text == "Cargar Finca").SendClicked();
            var tarjetas = carga.Control<DXCollectionView>("DXcv_ListadoProductores");
            tarjetas.SelectedItem = ((IList)tarjetas.ItemsSource)[0];
            carga.Control<SimpleButton>("Dxbtn_CargarLocal").SendClicked();
            var grid = fincas.Control<DataGridView>("Dxgv_PlanFincas");
            grid.SelectedItem = grid.GetRowItem(0);
            return fincas;
        }

        /// <summary>Las respuestas, en orden, a las próximas alertas y preguntas (luego, la respuesta por defecto).</summary>
        public static void Responder(params string[] respuestas)
        {
            var cola = new Queue<string>(respuestas);
            Dialogs.Responder = r => cola.Count > 0 ? cola.Dequeue() : Dialogs.DefaultResponder(r);
        }

        public static IEnumerable<Element> Todos(Element e) => e.LogicalChildren.SelectMany(Todos).Prepend(e);

        public static T Control<T>(this Element pagina, string nombre) where T : class =>
            pagina.FindByName<T>(nombre) ?? throw new InvalidOperationException(nombre + " no está en " + pagina.GetType().Name);
    }
}
