/*
 * Tests that the Android renderers for the DevExpress TabView, TabPage and DrawerView build native
 * controls and keep both sides in step. Each test first calls Telefono.Arrancar, which launches
 * MainActivity, and only then creates a renderer. The helpers reduce each check to three steps:
 * build a Forms element, render it, then read the native control's adapter, headers or properties.
 * Tests drive the native side with SendTabTapped or SendDrawerStateChanged and the Forms side by
 * setting properties, then assert that the other side followed.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Graphics;
using Android.Views;
using Com.Devexpress.Navigation;
using Com.Devexpress.Navigation.Navigationdrawer;
using Com.Devexpress.Navigation.Tabcontrol;
using DevExpress.XamarinForms.Navigation;
using DevExpress.XamarinForms.Navigation.Droid;
using RenvoBex.CaldaNex;
using RenvoBex.CapaEntidad;
using RenvoBex.MRV;
using RenvoBex.TuModelo;
using RenvoBex.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using Color = Xamarin.Forms.Color;
using DrawerView = DevExpress.XamarinForms.Navigation.DrawerView;
using Position = DevExpress.XamarinForms.Navigation.Position;

namespace RenvoBex.Tests
{
    /// <summary>Parte 001: los renderizadores Android de TabView, TabPage y DrawerView, por el registro que hace MainActivity.</summary>
    public class Parte001Tests
    {
        /// <summary>
        /// The platform picks the renderer registered for the element's type, so which renderer
        /// comes back depends on the registrations made during Arrancar.
        /// </summary>
        static IVisualElementRenderer Renderizar(VisualElement e) => Platform.CreateRendererWithContext(e, Forms.Context);
        /// <summary>
        /// The cast throws if a different renderer is registered for TabView, so every test that
        /// uses Nativo also checks that registration.
        /// </summary>
        static TabControl Nativo(TabView tv) => ((TabViewRenderer)Renderizar(tv)).Control;
        /// <summary>
        /// Header texts come from the adapter's header views in adapter order, so they can be
        /// compared item by item with the TabViewItem HeaderText values.
        /// </summary>
        static string[] Encabezados(TabControl c) => c.Adapter.GetHeaderViews(c).Select(h => h.Text).ToArray();
        /// <summary>
        /// The native appearance exposes colors as packed ints, so Color.Red is converted to an
        /// Android color and then to int for direct comparison.
        /// </summary>
        static int Rojo => (int)Color.Red.ToAndroid();

        /// <summary>
        /// Three items A, B and C, each with a Label as content; selection starts at index 0, which
        /// several tests depend on.
        /// </summary>
        static TabView TresPestanas()
        {
            var tv = new TabView();
            foreach (var t in new[] { "A", "B", "C" }) tv.Items.Add(new TabViewItem { HeaderText = t, Content = new Label { Text = t } });
            return tv;
        }

        [Fact]
        public void LasPaginasConPestanasLasMuestranYCambianPorElControlNativo()
        {
            Telefono.Arrancar();
            var rpf = new Obj_RPF_FincasProductores();
            var paginas = new Page[] { new PAActividades(), new PAServicioApoyo(), new PAfinca(), new MEmisiones(new Obj_NG_DatosInicial()),
                new MRemociones(new Obj_NG_DatosInicial()), new NC_DiagnosticoPreguntas { _objRPF = rpf }, new TM_DiagnosticoPreguntas { _objRPF = rpf } };
            foreach (var pagina in paginas)
            {
                // Elementos walks the page and all its logical descendants; Single fails the test
                // if a page holds no TabView or more than one.
                var tv = Telefono.Elementos(pagina).OfType<TabView>().Single();
                var control = Nativo(tv);
                Assert.Equal(tv.Items.Select(t => t.HeaderText), Encabezados(control));
                // Taps the last tab from the native side; with three items it taps index 2 and
                // expects SelectedItemIndex to become 2.
                control.SendTabTapped(tv.Items.Count - 1);
                Assert.Equal(tv.Items.Count - 1, tv.SelectedItemIndex);
                // The tapped tab's content is expected to come back wrapped in a
                // RendererContainer.
                Assert.IsType<RendererContainer>(control.Adapter.GetView(control, tv.Items.Count - 1));
            }
        }

        [Fact]
        public void LaSeleccionHechaEnElCodigoMueveElControlNativo()
        {
            Telefono.Arrancar();
            var tv = TresPestanas();
            var control = Nativo(tv);
            // This goes in the Forms-to-native direction, the reverse of the tap tests.
            tv.SelectedItemIndex = 1;
            Assert.Equal(1, control.SelectedItemIndex);
            // Setting SelectedItem instead of the index must update both the Forms index and the
            // native index.
            tv.SelectedItem = tv.Items[2];
            Assert.Equal((2, 2), (control.SelectedItemIndex, tv.SelectedItemIndex));
        }

        [Fact]
        public void UnToqueCanceladoEnElEncabezadoNoCambiaDePestana()
        {
            Telefono.Arrancar();
            var tv = TresPestanas();
            var control = Nativo(tv);
            var tocadas = new List<int>();
            // The handler records every tapped index and cancels only the tap on index 2.
            tv.ItemHeaderTapped += (s, e) => { tocadas.Add(e.Index); e.Cancel = e.Index == 2; };
            control.SendTabTapped(2);
            // The canceled tap on index 2 leaves the selection at its starting index 0.
            Assert.Equal(0, tv.SelectedItemIndex);
            control.SendTabTapped(1);
            // Both taps reached the handler, in order, including the canceled one.
            Assert.Equal(new[] { 2, 1 }, tocadas);
            Assert.Equal(1, tv.SelectedItemIndex);
        }

        [Fact]
        public void LaAparienciaDelTabViewPasaAlControlNativo()
        {
            Telefono.Arrancar();
            var tv = TresPestanas();
            tv.HeaderPanelHeight = new TabHeaderLength(50);
            tv.ItemHeaderHeight = new TabItemLength(40);
            tv.ItemHeaderMaxHeight = 60;
            tv.ItemHeaderTextColor = Color.Red;
            tv.ItemHeaderFontAttributes = FontAttributes.Bold;
            tv.ItemHeaderPadding = new Thickness(4);
            var control = Nativo(tv);
            tv.HeaderPanelPosition = Position.Bottom;
            tv.SwipeEnabled = false;
            Assert.Equal(Com.Devexpress.Navigation.Common.Position.Bottom, control.HeaderPanelPosition);
            // Only the height was set, so the native width is expected to stay at -1.
            Assert.Equal((50f, -1f), (control.HeaderPanelHeight, control.HeaderPanelWidth));
            var alto = control.HeaderSettings.ItemHeaderHeight;
            // No minimum was given, so MinValue stays -1; MaxValue 60 comes from
            // ItemHeaderMaxHeight.
            Assert.Equal((40f, -1f, 60f), (alto.Value, alto.MinValue, alto.MaxValue));
            var encabezado = control.Appearance.HeaderItemAppearance;
            Assert.Equal(Rojo, encabezado.ItemHeaderColor);
            Assert.Equal(TypefaceStyle.Bold, encabezado.ItemHeaderFont.Style);
            // Thickness(4) pads every side; only the left side is checked.
            Assert.Equal(4f, encabezado.ItemHeaderPadding.Left);
            Assert.False(control.SwipeEnabled);
        }

        [Fact]
        public void ElEncabezadoSigueLosAjustesDeSuPestana()
        {
            Telefono.Arrancar();
            var tv = TresPestanas();
            var control = Nativo(tv);
            // The header view is taken before the tab changes, so the assertions below show the
            // same object is updated in place.
            var h = control.Adapter.GetHeaderView(control, 0);
            // A tab with no header height of its own gives a null native height.
            Assert.Null(h.HeaderHeight);
            var tab = tv.Items[0];
            tab.HeaderText = "Uno";
            tab.HeaderTextColor = Color.Red;
            tab.HeaderHeight = new TabItemLength(30);
            tab.HeaderVisibleElements = HeaderElements.Icon;
            Assert.Equal(("Uno", Rojo, 30f), (h.Text, h.HeaderItemAppearance.ItemHeaderColor, h.HeaderHeight.Value));
            Assert.Equal(Com.Devexpress.Navigation.Common.HeaderElements.Icon, h.HeaderVisibleElements);
            tab.HeaderTextColor = Color.Default;
            // Resetting the tab color to Color.Default sets the native header color to 0.
            Assert.Equal(0, h.HeaderItemAppearance.ItemHeaderColor);
        }

        /// <summary>
        /// Records each adapter callback as a string with its index, so whole sequences of
        /// notifications can be compared.
        /// </summary>
        sealed class Oyente : ITabControlAdapterItemsChangedListener
        {
            public readonly List<string> Avisos = new List<string>();
            public void OnAddItem(int i) => Avisos.Add("agregada " + i);
            public void OnClearItems() => Avisos.Add("vaciadas");
            public void OnContentChanged(int i) => Avisos.Add("contenido " + i);
            public void OnContentTemplateChanged() => Avisos.Add("plantilla");
            public void OnHeaderContentChanged(int i) => Avisos.Add("encabezado " + i);
            public void OnHeaderTemplateChanged() => Avisos.Add("plantilla encabezado");
            public void OnRemoveItem(int i) => Avisos.Add("quitada " + i);
            public void OnSetItem(int i) => Avisos.Add("cambiada " + i);
        }

        [Fact]
        public void ElAdaptadorDaLosContenidosYAvisaSusCambios()
        {
            Telefono.Arrancar();
            var tv = TresPestanas();
            var control = Nativo(tv);
            var contenido = tv.Items[1].Content;
            var vista = control.Adapter.GetView(control, 1);
            Assert.IsType<RendererContainer>(vista);
            // The content's own renderer view sits inside that container, and repeated GetView
            // calls return the same container.
            Assert.Same(vista, Platform.GetRenderer(contenido).View.Parent);
            Assert.Same(vista, control.Adapter.GetView(control, 1));

            // Builds the header views before the listener is attached.
            Encabezados(control);
            var oyente = new Oyente();
            control.Adapter.AddItemsSetChangedListener(oyente);
            // Replacing content and header content sends one notice each, tagged with the item
            // index.
            tv.Items[1].Content = new Label();
            tv.Items[2].HeaderContent = new Label();
            Assert.Equal(new[] { "contenido 1", "encabezado 2" }, oyente.Avisos);
            // After the content is replaced, the adapter hands out a new container.
            Assert.NotSame(vista, control.Adapter.GetView(control, 1));

            oyente.Avisos.Clear();
            // Trace: Add appends a fourth item at index 3, RemoveAt(0) removes index 0, the
            // indexer replaces index 0 and Clear empties the list, giving the four notices in that
            // order.
            tv.Items.Add(new TabViewItem { HeaderText = "D", Content = new Label() });
            tv.Items.RemoveAt(0);
            tv.Items[0] = new TabViewItem { HeaderText = "E", Content = new Label() };
            tv.Items.Clear();
            Assert.Equal(new[] { "agregada 3", "quitada 0", "cambiada 0", "vaciadas" }, oyente.Avisos);

            // The item has no HeaderText, so its header text comes from the Nombre property of its
            // BindingContext.
            var conDatos = new TabView { ItemHeaderTextDataMember = "Nombre" };
            conDatos.Items.Add(new TabViewItem { BindingContext = new { Nombre = "Finca 11" }, Content = new Label() });
            Assert.Equal(new[] { "Finca 11" }, Encabezados(Nativo(conDatos)));
        }

        [Fact]
        public void ElContenedorMideElElementoDeForms()
        {
            Telefono.Arrancar();
            // Measured width follows the exact 300 spec; the unspecified height lets the Label's
            // HeightRequest of 40 decide.
            var contenedor = new RendererContainer(Forms.Context, Renderizar(new Label { HeightRequest = 40 }));
            contenedor.Measure(Android.Views.View.MeasureSpec.MakeMeasureSpec(300, MeasureSpecMode.Exactly),
                Android.Views.View.MeasureSpec.MakeMeasureSpec(0, MeasureSpecMode.Unspecified));
            Assert.Equal((300, 40), (contenedor.MeasuredWidth, contenedor.MeasuredHeight));
        }

        [Fact]
        public void UnaTabPageDaSusPaginasComoFragmentos()
        {
            Telefono.Arrancar();
            var paginas = new[] { new ContentPage(), new ContentPage() };
            var tp = new TabPage();
            tp.Items.Add(new TabPageItem { HeaderText = "Uno", Content = paginas[0] });
            tp.Items.Add(new TabPageItem { HeaderText = "Dos", Content = paginas[1] });
            var renderer = Assert.IsType<TabPageRenderer>(Renderizar(tp));
            // The TabPageRenderer's first child is the native TabControl.
            var control = (TabControl)renderer.GetChildAt(0);
            Assert.Equal(new[] { "Uno", "Dos" }, Encabezados(control));
            Assert.True(control.Adapter.IsFragmentAdapter);
            // Pages are served as fragments through the activity's SupportFragmentManager, which
            // requires Forms.Context to be a FragmentActivity.
            Assert.Same(((AndroidX.Fragment.App.FragmentActivity)Forms.Context).SupportFragmentManager, control.Adapter.FragmentManager);
            var fragmento = (AndroidX.Fragment.App.Fragment)control.Adapter.GetFragment(1);
            // Calling OnCreateView directly gives a ViewGroup whose first child is the renderer
            // view of the second page.
            var vista = (ViewGroup)fragmento.OnCreateView(LayoutInflater.From(Forms.Context), control, null);
            Assert.Same(Platform.GetRenderer(paginas[1]).View, vista.GetChildAt(0));
            // Taps on index 0 are canceled, so tapping 1 and then 0 leaves the selection at 1.
            tp.ItemHeaderTapped += (s, e) => e.Cancel = e.Index == 0;
            control.SendTabTapped(1);
            control.SendTabTapped(0);
            Assert.Equal(1, tp.SelectedItemIndex);
        }

        [Fact]
        public void ElDrawerViewLlevaSusContenidosYSuEstadoAlNativo()
        {
            Telefono.Arrancar();
            var vistas = new[] { new Label(), new Label(), new Label(), new Label() };
            // Four distinct labels fill the main, drawer, header and footer slots so each can be
            // matched to its adapter getter.
            var drawer = new DrawerView { MainContent = vistas[0], DrawerContent = vistas[1], DrawerHeaderContent = vistas[2], DrawerFooterContent = vistas[3],
                DrawerBehavior = DrawerBehavior.Push, DrawerWidth = new TabItemLength(200), DrawerBackgroundColor = Color.Red };
            var nativo = ((DrawerViewRenderer)Renderizar(drawer)).Control;
            var a = nativo.Adapter;
            // Each adapter getter returns a wrapper whose first child is the matching label's
            // renderer view, in the same order as vistas.
            Assert.Equal(vistas.Select(v => Platform.GetRenderer(v).View), new[] { a.GetContent(nativo), a.GetDrawerContent(nativo), a.GetDrawerHeaderContent(nativo),
                a.GetDrawerFooterContent(nativo) }.Select(c => ((ViewGroup)c).GetChildAt(0)));
            // Push maps to Transition.Push, the width of 200 becomes 200f, and red becomes Rojo.
            Assert.Equal((Transition.Push, 200f, Rojo), (nativo.DrawerTransition, nativo.DrawerWidth.Value, nativo.DrawerBackgroundColor));
            drawer.DrawerBehavior = DrawerBehavior.Reveal;
            drawer.ScrimColor = Color.Red;
            Assert.Equal((Transition.Reveal, Rojo), (nativo.DrawerTransition, nativo.ScrimColor));
            // A native open event sets IsDrawerOpened on the Forms side; the next lines check that
            // closing from Forms reaches the native IsOpened.
            nativo.SendDrawerStateChanged(true);
            Assert.True(drawer.IsDrawerOpened);
            drawer.IsDrawerOpened = false;
            Assert.False(nativo.IsOpened);
            var otro = new Label();
            // Replacing the drawer content after rendering must put the new label's view into the
            // adapter.
            drawer.DrawerContent = otro;
            Assert.Same(Platform.GetRenderer(otro).View, ((ViewGroup)nativo.Adapter.GetDrawerContent(nativo)).GetChildAt(0));
        }

        [Fact]
        public void AlDesecharElRenderizadorSeSueltaDelTabView()
        {
            Telefono.Arrancar();
            var tv = TresPestanas();
            var renderer = (TabViewRenderer)Renderizar(tv);
            var control = renderer.Control;
            // The header view is kept before disposal so it can be checked after the renderer lets
            // go.
            var h = control.Adapter.GetHeaderView(control, 0);
            renderer.Dispose();
            // Disposing the renderer clears the native adapter.
            Assert.Null(control.Adapter);
            // After disposal neither side updates the other. The native tap moves the control to 2
            // while the Forms index stays at 0, and later Forms changes leave the native index at
            // 2 and the header text at "A".
            control.SendTabTapped(2);
            Assert.Equal(0, tv.SelectedItemIndex);
            tv.SelectedItemIndex = 1;
            tv.Items[0].HeaderText = "Nuevo";
            Assert.Equal((2, "A"), (control.SelectedItemIndex, h.Text));
        }
    }
}
