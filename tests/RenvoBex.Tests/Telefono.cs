using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
using SQLite;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenvoBex.Tests
{
    /// <summary>El teléfono de las pruebas: el reemplazo de SIDNEA (uno para todas) y un arranque limpio de la app por prueba.</summary>
    public static class Telefono
    {
        /// <summary>
        /// One server for every test, started on first use; test parallelization is disabled
        /// because this and the app's static state are shared.
        /// </summary>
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
            // Starts the server before launch so SIDNEA_CONNECTION is already set when the app
            // reads it.
            _ = Sidnea;
            // A new empty data folder per call, so every launch is a first start with no local
            // data.
            Environment.SetEnvironmentVariable("RENVOBEX_DATA", Directory.CreateTempSubdirectory("renvobex-data-").FullName);
            // Clears popups, dialogs, responder and App.Obj_SysP left over from the previous test.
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
            Tocar(login, "btn_Ingresar");
        }

        /// <summary>Elige una entrada del menú principal, como el usuario; devuelve la página que queda a la vista.</summary>
        public static Page Menu(string titulo)
        {
            var lista = ((MainPage)Application.Current.MainPage).Master.Control<ListView>("ListViewMenu");
            // Single throws if no menu item, or more than one, has this title.
            lista.SelectedItem = ((IEnumerable<HomeMenuItem>)lista.ItemsSource).Single(e => e.Title == titulo);
            return Application.CurrentPage;
        }

        /// <summary>Sesión iniciada; Fincas → Cargar → Identificación 203450678 → Descargar al Movil; la finca queda elegida en la lista.</summary>
        public static RPF_ListadoFincaProductor FincaDescargada()
        {
            Arrancar();
            IniciarSesion();
            var fincas = (RPF_ListadoFincaProductor)Menu("Fincas");
            Tocar(fincas, "Dxbtn_CargarFinca");
            var carga = Assert.IsType<RPF_FincaProductor>(Application.CurrentPage);
            carga.Control<ComboBoxEdit>("Dxcmb_Busqueda").SelectedIndex = 0;
            carga.Control<TextEdit>("Dxtxt_Busqueda").Text = "203450678";
            Tocar(carga, "Cargar Finca");
            var tarjetas = carga.Control<DXCollectionView>("DXcv_ListadoProductores");
            // Takes the first card; ItemsSource must be an IList.
            tarjetas.SelectedItem = ((IList)tarjetas.ItemsSource)[0];
            Tocar(carga, "Dxbtn_CargarLocal");
            Elegir(fincas, "Dxgv_PlanFincas");
            return fincas;
        }

        /// <summary>Las respuestas, en orden, a las próximas alertas y preguntas (luego, la respuesta por defecto).</summary>
        public static void Responder(params string[] respuestas)
        {
            var cola = new Queue<string>(respuestas);
            // Replaces any earlier queue; once it is empty, every answer comes from the default
            // responder.
            Dialogs.Responder = r => cola.Count > 0 ? cola.Dequeue() : Dialogs.DefaultResponder(r);
        }

        /// <summary>El mensaje de la última alerta o pregunta.</summary>
        public static string Ultima => Dialogs.Shown.Last().Message;

        /// <summary>Toca un botón (Button o SimpleButton) por su x:Name o, si no tiene, por su texto.</summary>
        public static void Tocar(Element e, string boton) =>
            (e.FindByName(boton) as Button ?? Elementos(e).OfType<Button>().FirstOrDefault(b => b.Text == boton) ?? e.Control<Button>(boton)).SendClicked();

        /// <summary>Elige como el usuario: en una cuadrícula la fila (desde 0; la primera si no se da), en un Picker la opción por su índice o su texto.</summary>
        public static DataGridView Elegir(Element p, string nombre, object opcion = null)
        {
            var c = p.Control<View>(nombre);
            // An int is taken as the index; otherwise the option is looked up as the item text.
            if (c is Picker x) x.SelectedIndex = opcion as int? ?? x.Items.IndexOf((string)opcion);
            // Without an option the first row, index 0, is chosen.
            if (c is DataGridView g) g.SelectedItem = g.GetRowItem(opcion as int? ?? 0);
            return c as DataGridView;
        }

        public static List<T> Filas<T>(Element p, string grid) => ((IEnumerable)p.Control<DataGridView>(grid).ItemsSource).Cast<T>().ToList();

        /// <summary>El primer valor de una consulta a la base local (App.BD.DatabasePath) o al reemplazo de SIDNEA (Sidnea.DatabasePath).</summary>
        public static T Cuenta<T>(string db, string sql, params object[] args) { using var c = new SQLiteConnection(db); return c.ExecuteScalar<T>(sql, args); }

        /// <summary>
        /// Depth-first, with each element before its children.
        /// </summary>
        public static IEnumerable<Element> Elementos(Element e) => e.LogicalChildren.SelectMany(Elementos).Prepend(e);

        /// <summary>Un control por su x:Name o, en una vista hecha en código (PAfinca), por su campo.</summary>
        public static T Control<T>(this Element pagina, string nombre) where T : class =>
            pagina.FindByName<T>(nombre) ?? pagina.GetType().GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(pagina) as T
            ?? throw new InvalidOperationException(nombre + " no está en " + pagina.GetType().Name);
    }
}
