/*
 * Builds the farm survey page entirely in code. It creates every named control, attaches its event
 * handlers, and arranges the controls into four scrolling tabs: location, producer, farm data and
 * production. The tab view then becomes the page content. The handlers themselves live in other
 * parts of this partial class.
 */
using DevExpress.XamarinForms.Editors.Internal;
using DevExpress.XamarinForms.Navigation;
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using SQLite;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    public partial class PAfinca : ContentPage
    {
        /// <summary>
        /// Receives one TabViewItem per section, in display order, and is assigned as the page
        /// Content as the last step.
        /// </summary>
        private TabView Dxtv_Fincas;
        private Button btn_Georeferencia;
        private Entry d_Latitud;
        private Entry d_Longitud;
        private Entry d_Altitud;
        private Picker cmb_Provincia;
        private Picker cmb_Canton;
        private Picker cmb_Distrito;
        private Editor Direccion;
        private Button Btn_ActualizarLocalizacion;
        private Picker cmb_TipoIndentificacion;
        private Entry txt_Identificacion;
        private Entry txt_Nombre;
        private Entry txt_Apellido1;
        private Entry txt_Apellido2;
        private DatePicker dt_FechaNacimiento;
        private Entry txt_Telefono;
        private Entry txt_Correo;
        private CheckBox chk_Residen;
        private Picker cmb_ProvinciaJH;
        private Picker cmb_CantonJH;
        private Picker cmb_DistritoJH;
        private Editor txt_DireccionJH;
        private Picker cmb_Etnia;
        private Picker cmb_Escolaridad;
        private Picker cmb_IngresoBruto;
        private Button Btn_JefeHogar;
        private Picker cmb_Tenencia;
        private Entry f_Extension;
        private Entry f_Cultivos;
        private Entry f_Pastos;
        private Entry f_Bosques;
        private Entry f_Otros;
        /// <summary>
        /// Set to checked only after its CheckedChanged handler is attached, so that handler runs
        /// once while the page is being built.
        /// </summary>
        private CheckBox b_ProduceTerreno;
        private CheckBox b_Asalariado;
        private CheckBox b_CuentaPropia;
        private CheckBox b_LimitacionFisica;
        private CheckBox b_FaltaRecusos;
        private CheckBox b_Otro;
        private Entry txt_Otro;
        private CheckBox b_IniciarProyecto;
        private Entry txt_Proyecto;
        private Label lb_FinEntrevista;
        private CheckBox b_ActividadFortalecer;
        private Entry txt_ActividadFortalecer;
        private CheckBox b_ActividadAdicional;
        private Entry txt_ActividadAdicional;
        private Picker cmb_PlanAT;
        private Picker cmb_Rubro;
        private Button Btn_ActualizarCar;
        private Picker cmb_YearProduccir;
        private Picker cmb_ValorVentas;
        private Picker cmb_ValorGastos;
        /// <summary>
        /// Gets no handler here. The four worker-count entries below it start at "0" and sit in a
        /// two-column grid whose headings span both columns.
        /// </summary>
        private CheckBox chk_Contratan;
        private Entry txt_HombreP;
        private Entry txt_MujerP;
        private Entry txt_HombreT;
        private Entry txt_MujerT;
        private Button btn_ActualizarProducir;

        /// <summary>
        /// Every control must be created before the handler subscriptions and layouts that refer to
        /// it, since a field left null would fail there.
        /// </summary>
        private void InitializeComponent()
        {
            // Controles con nombre
            Dxtv_Fincas = new TabView();
            btn_Georeferencia = new Button { Text = "Georeferencia" };
            d_Latitud = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            d_Longitud = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            d_Altitud = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            cmb_Provincia = new Picker { Title = "Provincia" };
            cmb_Canton = new Picker { Title = "Cantón" };
            cmb_Distrito = new Picker { Title = "Distrito" };
            Direccion = new Editor();
            Btn_ActualizarLocalizacion = new Button { Text = "Registrar Localización" };

            cmb_TipoIndentificacion = new Picker { Title = "Tipo Identificación" };
            txt_Identificacion = new Entry { Text = "" };
            txt_Nombre = new Entry();
            txt_Apellido1 = new Entry();
            txt_Apellido2 = new Entry();
            dt_FechaNacimiento = new DatePicker();
            txt_Telefono = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            txt_Correo = new Entry { Keyboard = Keyboard.Email };
            chk_Residen = new CheckBox();
            cmb_ProvinciaJH = new Picker { Title = "Provincia" };
            cmb_CantonJH = new Picker { Title = "Cantón" };
            cmb_DistritoJH = new Picker { Title = "Distrito" };
            txt_DireccionJH = new Editor();
            cmb_Etnia = new Picker { Title = "Etnia" };
            cmb_Escolaridad = new Picker { Title = "Escolaridad" };
            cmb_IngresoBruto = new Picker { Title = "Ingreso Bruto" };
            Btn_JefeHogar = new Button { Text = "Actualizar Jefe Hogar" };

            cmb_Tenencia = new Picker { Title = "Tenencia" };
            f_Extension = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            f_Cultivos = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            f_Pastos = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            f_Bosques = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            f_Otros = new Entry { Keyboard = Keyboard.Numeric, Text = "0" };
            b_ProduceTerreno = new CheckBox();
            b_Asalariado = new CheckBox();
            b_CuentaPropia = new CheckBox();
            b_LimitacionFisica = new CheckBox();
            b_FaltaRecusos = new CheckBox();
            b_Otro = new CheckBox();
            txt_Otro = new Entry();
            b_IniciarProyecto = new CheckBox();
            txt_Proyecto = new Entry();
            lb_FinEntrevista = new Label { Text = "FIN DE LA ENTREVISTA", IsVisible = true };
            b_ActividadFortalecer = new CheckBox();
            txt_ActividadFortalecer = new Entry();
            b_ActividadAdicional = new CheckBox();
            txt_ActividadAdicional = new Entry();
            cmb_PlanAT = new Picker { Title = "Grupo" };
            cmb_Rubro = new Picker { Title = "Rubro" };
            Btn_ActualizarCar = new Button { Text = "Actualizar Características" };

            cmb_YearProduccir = new Picker { Title = "Años Producir" };
            cmb_ValorVentas = new Picker { Title = "Valor Ventas" };
            cmb_ValorGastos = new Picker { Title = "Valor Gastos" };
            chk_Contratan = new CheckBox();
            txt_HombreP = new Entry { Text = "0" };
            txt_MujerP = new Entry { Text = "0" };
            txt_HombreT = new Entry { Text = "0" };
            txt_MujerT = new Entry { Text = "0" };
            btn_ActualizarProducir = new Button { Text = "Actualizar Datos Produccir" };

            // Pestaña Localización
            btn_Georeferencia.Clicked += btn_Georeferencia_Clicked;
            cmb_Provincia.SelectedIndexChanged += cmb_Provincia_SelectedIndexChanged;
            cmb_Canton.SelectedIndexChanged += cmb_Canton_SelectedIndexChanged;
            Btn_ActualizarLocalizacion.Clicked += Btn_ActualizarLocalizacion_Clicked;

            var stackLocalizacion = new StackLayout
            {
                Children =
                {
                    btn_Georeferencia,
                    new Label { Text = "Latitud:" },
                    d_Latitud,
                    new Label { Text = "Longitud:" },
                    d_Longitud,
                    new Label { Text = "Altitud:" },
                    d_Altitud,
                    cmb_Provincia,
                    cmb_Canton,
                    cmb_Distrito,
                    new Label { Text = "Dirección:" },
                    Direccion,
                    Btn_ActualizarLocalizacion
                }
            };

            Dxtv_Fincas.Items.Add(new TabViewItem
            {
                HeaderText = "Localizacion",
                Content = new ScrollView
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                    Content = stackLocalizacion
                }
            });

            // Pestaña Productor
            chk_Residen.CheckedChanged += chk_Residen_CheckedChanged;
            cmb_ProvinciaJH.SelectedIndexChanged += cmb_ProvinciaJH_SelectedIndexChanged_1;
            cmb_CantonJH.SelectedIndexChanged += cmb_CantonJH_SelectedIndexChanged_1;
            Btn_JefeHogar.Clicked += Btn_JefeHogar_Clicked;

            var stackProductor = new StackLayout
            {
                Children =
                {
                    cmb_TipoIndentificacion,
                    new Label { Text = "Identificación:" },
                    txt_Identificacion,
                    new Label { Text = "Nombre del jefe(a) del hogar::" },
                    txt_Nombre,
                    new Label { Text = "Primer Apellido:" },
                    txt_Apellido1,
                    new Label { Text = "Segundo Apellido:" },
                    txt_Apellido2,
                    new Label { Text = "Fecha de Nacimiento:" },
                    dt_FechaNacimiento,
                    new Label { Text = "Teléfono:" },
                    txt_Telefono,
                    new Label { Text = "Correo Electrónico:" },
                    txt_Correo,
                    new Label { Text = "¿Los miembros del hogar residen en la finca?" },
                    chk_Residen,
                    cmb_ProvinciaJH,
                    cmb_CantonJH,
                    cmb_DistritoJH,
                    new Label { Text = "Dirección:" },
                    txt_DireccionJH,
                    new Label { Text = "Se define como una persona:" },
                    cmb_Etnia,
                    new Label { Text = "Último Nivel Aprobado" },
                    cmb_Escolaridad,
                    new Label { Text = "Ingreso Bruto Promedio Mensual" },
                    cmb_IngresoBruto,
                    Btn_JefeHogar
                }
            };

            Dxtv_Fincas.Items.Add(new TabViewItem
            {
                HeaderText = "Productor",
                Content = new ScrollView
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                    Content = stackProductor
                }
            });

            // Pestaña Datos Finca
            f_Extension.Focused += f_Extension_Focused;
            f_Cultivos.Focused += f_Cultivos_Focused;
            f_Pastos.Focused += f_Pastos_Focused;
            f_Bosques.Focused += f_Bosques_Focused;
            f_Otros.Focused += f_Otros_Focused;
            b_ProduceTerreno.CheckedChanged += b_ProduceTerreno_CheckedChanged;
            b_ProduceTerreno.IsChecked = true;

            var gridRazones = new Grid
            {
                Margin = new Thickness(20, 35, 20, 20),
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.25, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.75, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            b_Asalariado.IsEnabled = false;
            gridRazones.Children.Add(b_Asalariado, 0, 0);
            gridRazones.Children.Add(new Label { Text = "Es asalariado (a)" }, 1, 0);
            b_CuentaPropia.IsEnabled = false;
            gridRazones.Children.Add(b_CuentaPropia, 0, 1);
            gridRazones.Children.Add(new Label { Text = "Otra actividad por cuenta propia" }, 1, 1);
            b_LimitacionFisica.IsEnabled = false;
            gridRazones.Children.Add(b_LimitacionFisica, 0, 2);
            gridRazones.Children.Add(new Label { Text = "Limitaciones Físicas" }, 1, 2);
            b_FaltaRecusos.IsEnabled = false;
            gridRazones.Children.Add(b_FaltaRecusos, 0, 3);
            gridRazones.Children.Add(new Label { Text = "Falta de recursos para inversión" }, 1, 3);
            b_Otro.IsEnabled = false;
            gridRazones.Children.Add(b_Otro, 0, 4);
            gridRazones.Children.Add(new Label { Text = "Otras" }, 1, 4);
            gridRazones.Children.Add(txt_Otro, 1, 5);

            var gridInteres = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.40, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            gridInteres.Children.Add(new Label { Text = "¿Le interesa iniciar un proyecto productivo en la finca?" }, 0, 0);
            b_IniciarProyecto.IsEnabled = false;
            gridInteres.Children.Add(b_IniciarProyecto, 1, 0);
            gridInteres.Children.Add(txt_Proyecto, 2, 0);
            gridInteres.Children.Add(lb_FinEntrevista, 0, 1);
            gridInteres.Children.Add(new Label { Text = "¿Le interesa fortalecer una actividad productiva existente en la finca?" }, 0, 2);
            gridInteres.Children.Add(b_ActividadFortalecer, 1, 2);
            gridInteres.Children.Add(txt_ActividadFortalecer, 2, 2);
            gridInteres.Children.Add(new Label { Text = "¿Le interesa implementar una actividad productiva adicional en la finca?" }, 0, 3);
            gridInteres.Children.Add(b_ActividadAdicional, 1, 3);
            gridInteres.Children.Add(txt_ActividadAdicional, 2, 3);

            cmb_PlanAT.SelectedIndexChanged += cmb_PlanAT_SelectedIndexChanged;
            Btn_ActualizarCar.Clicked += Btn_ActualizarCar_Clicked;

            var stackFinca = new StackLayout
            {
                Children =
                {
                    new Label { Text = "Tenencia de la tierra:" },
                    cmb_Tenencia,
                    new Label { Text = "Extensión total Hectáreas de la finca:" },
                    f_Extension,
                    new Label { Text = "Cultivos Ha (anuales, permanentes, tierras en descanso):" },
                    f_Cultivos,
                    new Label { Text = "Pastos Ha:" },
                    f_Pastos,
                    new Label { Text = "Bosques Ha:" },
                    f_Bosques,
                    new Label { Text = "Otros Ha:" },
                    f_Otros,
                    new Label { Text = "¿Produce en su terreno bienes agrícolas, pecuarios o acuícolas?:" },
                    b_ProduceTerreno,
                    new Label { Text = "¿Cuál es la razón principal para no producir bienes agrícolas, pecuarios o acuícolas en la finca?" },
                    gridRazones,
                    gridInteres,
                    new Label { Text = "¿Cuál es la actividad principal de la finca?" },
                    cmb_PlanAT,
                    cmb_Rubro,
                    Btn_ActualizarCar
                }
            };

            Dxtv_Fincas.Items.Add(new TabViewItem
            {
                HeaderText = "DatosFinca",
                Content = new ScrollView
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                    Content = stackFinca
                }
            });

            // Pestaña Datos Producción
            var gridContratados = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(0.50, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };
            gridContratados.Children.Add(new Label { Text = "Por 6 meses o más (permanentes)" }, 0, 2, 0, 1);
            gridContratados.Children.Add(new Label { Text = "Hombres" }, 0, 1);
            gridContratados.Children.Add(txt_HombreP, 1, 1);
            gridContratados.Children.Add(new Label { Text = "Mujeres" }, 0, 2);
            gridContratados.Children.Add(txt_MujerP, 1, 2);
            gridContratados.Children.Add(new Label { Text = "Por menos de 6 meses (temporales)" }, 0, 2, 3, 4);
            gridContratados.Children.Add(new Label { Text = "Hombres" }, 0, 4);
            gridContratados.Children.Add(txt_HombreT, 1, 4);
            gridContratados.Children.Add(new Label { Text = "Mujeres" }, 0, 5);
            gridContratados.Children.Add(txt_MujerT, 1, 5);

            btn_ActualizarProducir.Clicked += btn_ActualizarProducir_Clicked;

            var stackProduccion = new StackLayout
            {
                Children =
                {
                    new Label { Text = "¿Cuántos años tiene de producir?" },
                    cmb_YearProduccir,
                    new Label { Text = "¿Cuál es el valor promedio de las ventas mensuales asociadas a la actividad agropecuaria?" },
                    cmb_ValorVentas,
                    new Label { Text = "¿Cuál es el valor promedio de los gastos mensuales asociados a la actividad agropecuaria?" },
                    cmb_ValorGastos,
                    new Label { Text = "¿Durante el último año, se contrataron personas en la finca?" },
                    chk_Contratan,
                    gridContratados,
                    btn_ActualizarProducir
                }
            };

            Dxtv_Fincas.Items.Add(new TabViewItem
            {
                HeaderText = "Datos Producción",
                Content = new ScrollView
                {
                    VerticalScrollBarVisibility = ScrollBarVisibility.Default,
                    Content = stackProduccion
                }
            });

            Content = Dxtv_Fincas;
        }



    }
}
