/*
 * A Xamarin.Forms page that shows and edits a farm record (obj_F) and its producer record
 * (obj_PA). The constructor runs the picker loaders once, and OnAppearing copies both records into
 * the controls every time the page is shown. The Llenar methods copy control values back into the
 * same objects. ValidarCaracterisiticasAsync checks the farm's area breakdown against its total.
 * Code-based pickers are matched by comparing each entry's display text with a description fetched
 * from the local database, and refilled child lists (canton, district, rubro) are loaded from the
 * selected parent.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Plugin.Connectivity;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.OpenWhatsApp;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAfinca : ContentPage
    {
        /// <summary>
        /// Producer record shown in the PRODUCTOR section. It must be assigned before the page
        /// appears, because CargarProductor reads it mostly outside any try block.
        /// </summary>
        public Obj_PA_PuenteAgro obj_PA;
        /// <summary>
        /// Farm record shown in the location and characteristics sections. It must be assigned
        /// before the page appears.
        /// </summary>
        public Obj_PA_Fincas obj_F;

        /// <summary>
        /// InitializeComponent must run first because the loaders below work on the XAML-declared
        /// pickers. The selection loops in OnAppearing search these pickers' Items, so the lists
        /// need to be filled here beforehand.
        /// </summary>
        public PAfinca()
        {
            InitializeComponent();
            CargarProvincia();
            CargarTenencia();
            CargarPlanAT();
            CargarEtnia();
            CargarEscolaridad();
            CargarIngresoBruto();
            CargarComboProducir();
            CargarTipoIdentificacion();
        }

        /// <summary>
        /// Runs on every appearance, so any unsaved edits in the controls are overwritten with the
        /// current values of obj_F and obj_PA.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            CargarDatosLocalizacion();
            CargarCaracteristicas();
            CargarProductor();
            CargarProducir();
        }

        #region " DATOS LOCALIZACIÓN "
        /// <summary>
        /// Copies coordinates and address into the controls. It resolves the stored district up
        /// through its canton to its province. The province is selected in the preloaded picker,
        /// and the canton and district pickers are refilled for that parent before selecting.
        /// </summary>
        private void CargarDatosLocalizacion()
        {
            try
            {
                d_Latitud.Text = obj_F.d_Latitud.ToString();
                d_Longitud.Text = obj_F.d_Longitud.ToString();
                d_Altitud.Text = obj_F.i_Altitud.ToString();
                if (obj_F.i_Distrito > 0)
                {
                    Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);
                    Obj_Distrito objDistrito = objU.ObtenerDistritoID(obj_F.i_Distrito);
                    Obj_Canton objCanton = objU.ObtenerCantonID(objDistrito.i_Fk_Canton);
                    Obj_Provincia objProvincia = objU.ObtenerProvincia(objCanton.i_Fk_Provincia);
                    // Linear search by display text; setting pos to Count ends the loop at the
                    // first match. When nothing matches, SelectedIndex is left unchanged.
                    int pos = 0;
                    while (pos < cmb_Provincia.Items.Count)
                    {
                        if (cmb_Provincia.Items[pos].ToString() == objProvincia.vc_DescripcionProvincia)
                        {
                            cmb_Provincia.SelectedIndex = pos;
                            pos = cmb_Provincia.Items.Count;
                        }
                        else pos++;
                    }
                    pos = 0;
                    // The canton list depends on the province, so it is reloaded here. Once
                    // ItemDisplayBinding is set, Items holds each canton's vc_DescripcionCanton
                    // text, which the loop below compares.
                    cmb_Canton.ItemsSource = objU.ObtenerCanton(objCanton.i_Fk_Provincia);
                    cmb_Canton.ItemDisplayBinding = new Binding("vc_DescripcionCanton");
                    while (pos < cmb_Canton.Items.Count)
                    {
                        if (cmb_Canton.Items[pos].ToString() == objCanton.vc_DescripcionCanton)
                        {
                            cmb_Canton.SelectedIndex = pos;
                            pos = cmb_Canton.Items.Count;
                        }
                        else pos++;
                    }
                    pos = 0;
                    cmb_Distrito.ItemsSource = objU.ObtenerDistrito(objDistrito.i_Fk_Canton);
                    cmb_Distrito.ItemDisplayBinding = new Binding("vc_DescripcionDistrito");
                    while (pos < cmb_Distrito.Items.Count)
                    {
                        if (cmb_Distrito.Items[pos].ToString() == objDistrito.vc_DescripcionDistrito)
                        {
                            cmb_Distrito.SelectedIndex = pos;
                            pos = cmb_Distrito.Items.Count;
                        }
                        else pos++;
                    }
                }
                // Any exception above is swallowed, so the address and any later fields are not
                // refreshed and keep their previous control values.
                Direccion.Text = obj_F.vc_Direccion;
            }
            catch (Exception error)
            {
                string W = error.Message;
            }
        }
        /// <summary>
        /// Writes the location controls back into obj_F. Fields set before a failing line keep
        /// their new values.
        /// </summary>
        private void LlenarDatosLocalizacion()
        {
            // decimal.Parse uses the current culture and throws on empty or malformed text, so
            // latitude and longitude must hold valid numbers.
            obj_F.d_Latitud = decimal.Parse(d_Latitud.Text);
            obj_F.d_Longitud = decimal.Parse(d_Longitud.Text);
            // Altitude is optional: unparsable text stores 0, and a fraction is truncated toward
            // zero ("125.7" gives 125).
            try { obj_F.i_Altitud = decimal.ToInt32(decimal.Parse(d_Altitud.Text)); } catch { obj_F.i_Altitud = 0; }
            // A district must be selected. With no selection the cast yields null and reading
            // i_Pk_Distrito throws.
            Obj_Distrito objDistrito = (Obj_Distrito)cmb_Distrito.SelectedItem;
            obj_F.i_Distrito = objDistrito.i_Pk_Distrito;
            obj_F.vc_Direccion = Direccion.Text;
        }
        #endregion

        #region " CARACTERÍSTICAS "
        /// <summary>
        /// Compares the values already stored in obj_F, not the controls, so LlenarCaracteristicas
        /// must run before this. Returns true only when the four areas sum exactly to the total
        /// extension. On a mismatch it shows an alert and returns false.
        /// </summary>
        private async Task<bool> ValidarCaracterisiticasAsync()
        {
            try
            {
                // Each double is converted to decimal before adding, so binary rounding noise is
                // dropped. For example, 0.1 and 0.2 become 0.1m and 0.2m and sum to exactly 0.3m,
                // whereas double addition gives 0.30000000000000004. A NaN or infinite area makes
                // the conversion throw, which the catch turns into false.
                decimal extensionFinca = (decimal)obj_F.f_Bosques + (decimal)obj_F.f_Cultivos + (decimal)obj_F.f_Otras + (decimal)obj_F.f_Pastos;
                if ((decimal)obj_F.f_Extesion != extensionFinca)
                {
                    await DisplayAlert("Validación de Datos", "La extensión de la finca no es la misma que la suma de la distribución indicada", "Aceptar");
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Writes the characteristics controls into obj_F. A tenencia must be selected, and all
        /// five area boxes must hold numbers parseable by double.Parse. Otherwise the exception
        /// reaches the caller, and the fields assigned before it stay changed.
        /// </summary>
        private void LlenarCaracteristicas()
        {
            try
            {
                Obj_Tenencia objTenencia = (Obj_Tenencia)cmb_Tenencia.SelectedItem;
                obj_F.i_Fk_Tenencua = objTenencia.iPk_Tenencia;
                obj_F.f_Extesion = double.Parse(f_Extension.Text);
                obj_F.f_Cultivos = double.Parse(f_Cultivos.Text);
                obj_F.f_Pastos = double.Parse(f_Pastos.Text);
                obj_F.f_Bosques = double.Parse(f_Bosques.Text);
                obj_F.f_Otras = double.Parse(f_Otros.Text);
                obj_F.b_ProduceTerreno = b_ProduceTerreno.IsChecked;
                obj_F.b_Asalariado = b_Asalariado.IsChecked;
                obj_F.b_CuentaPropia = b_CuentaPropia.IsChecked;
                obj_F.b_LimitacionFisica = b_LimitacionFisica.IsChecked;
                obj_F.b_FaltaRecusos = b_FaltaRecusos.IsChecked;
                obj_F.b_Otro = b_Otro.IsChecked;
                obj_F.vc_OtroCual = txt_Otro.Text;
                obj_F.b_IniciarProyecto = b_IniciarProyecto.IsChecked;
                obj_F.vc_Proyecto = txt_Proyecto.Text;
                obj_F.b_ActividadFortalecer = b_ActividadFortalecer.IsChecked;
                obj_F.vc_ActividadFortalecer = txt_ActividadFortalecer.Text;
                obj_F.b_ActividadAdicional = b_ActividadAdicional.IsChecked;
                obj_F.vc_ActividadAdicional = txt_ActividadAdicional.Text;
                // The principal rubro is optional: with no rubro selected, the null cast throws
                // and 0 is stored instead.
                try
                {
                    Obj_Rubro objRubroP = (Obj_Rubro)cmb_Rubro.SelectedItem;
                    obj_F.i_Fk_RubroPrincipal = objRubroP.iPk_Rubro;
                }
                catch
                {
                    obj_F.i_Fk_RubroPrincipal = 0;
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Fills the characteristics controls from obj_F. It selects the tenencia by description,
        /// then derives the plan from the stored rubro and reloads the rubro picker with that
        /// plan's rubros before selecting both.
        /// </summary>
        private void CargarCaracteristicas()
        {
            try
            {
                Cls_VariosFinca objVF = new Cls_VariosFinca(App.BD.DatabasePath);
                Obj_Tenencia objTenencia = objVF.ObtenerTenencia(obj_F.i_Fk_Tenencua);
                int pos = 0;
                while (pos < cmb_Tenencia.Items.Count)
                {
                    if (cmb_Tenencia.Items[pos].ToString() == objTenencia.vc_Tenencia)
                    {
                        cmb_Tenencia.SelectedIndex = pos;
                        pos = cmb_Tenencia.Items.Count;
                    }
                    else pos++;
                }
                f_Extension.Text = obj_F.f_Extesion.ToString();
                f_Cultivos.Text = obj_F.f_Cultivos.ToString();
                f_Pastos.Text = obj_F.f_Pastos.ToString();
                f_Bosques.Text = obj_F.f_Bosques.ToString();
                f_Otros.Text = obj_F.f_Otras.ToString();
                b_ProduceTerreno.IsChecked = obj_F.b_ProduceTerreno;
                b_Asalariado.IsChecked = obj_F.b_Asalariado;
                b_CuentaPropia.IsChecked = obj_F.b_CuentaPropia;
                b_LimitacionFisica.IsChecked = obj_F.b_LimitacionFisica;
                b_FaltaRecusos.IsChecked = obj_F.b_FaltaRecusos;
                b_Otro.IsChecked = obj_F.b_Otro;
                txt_Otro.Text = obj_F.vc_OtroCual;
                b_IniciarProyecto.IsChecked = obj_F.b_IniciarProyecto;
                txt_Proyecto.Text = obj_F.vc_Proyecto;
                b_ActividadFortalecer.IsChecked = obj_F.b_ActividadFortalecer;
                txt_ActividadFortalecer.Text = obj_F.vc_ActividadFortalecer;
                b_ActividadAdicional.IsChecked = obj_F.b_ActividadAdicional;
                txt_ActividadAdicional.Text = obj_F.vc_ActividadAdicional;
                // Any failure while finding or selecting the rubro resets i_Fk_RubroPrincipal to 0
                // on the record itself, not only in the UI.
                try
                {
                    Cls_Rubros objRubros = new Cls_Rubros(App.BD.DatabasePath);
                    Obj_Rubro objRubro = objRubros.ObtenerRubro(obj_F.i_Fk_RubroPrincipal);
                    Obj_PlanAT objPlanAT = objRubros.ObtenerPlanAT(objRubro.iFk_PlanAT);
                    cmb_Rubro.ItemsSource = objRubros.ObtenerRubroPlanAT(objRubro.iFk_PlanAT);
                    pos = 0;
                    while (pos < cmb_PlanAT.Items.Count)
                    {
                        if (cmb_PlanAT.Items[pos].ToString() == objPlanAT.vc_PlanAT)
                        {
                            cmb_PlanAT.SelectedIndex = pos;
                            pos = cmb_PlanAT.Items.Count;
                        }
                        else pos++;
                    }
                    pos = 0;
                    while (pos < cmb_Rubro.Items.Count)
                    {
                        if (cmb_Rubro.Items[pos].ToString() == objRubro.vc_Rubro)
                        {
                            cmb_Rubro.SelectedIndex = pos;
                            pos = cmb_Rubro.Items.Count;
                        }
                        else pos++;
                    }
                }
                catch
                {
                    obj_F.i_Fk_RubroPrincipal = 0;
                }
                // Reached only if everything above succeeded. An exception anywhere in this method
                // skips this call and the remaining assignments without notice.
                ValidarControlProduce();
            }
            catch
            {
            }
        }
        #endregion

        #region " PRODUCTOR "
        /// <summary>
        /// Fills the producer controls from obj_PA. Only the identification lines are guarded. A
        /// failure in the location or catalogue lookups propagates out of OnAppearing.
        /// </summary>
        private void CargarProductor()
        {
            try { txt_Identificacion.Text = obj_PA.vc_Identificacion; } catch { }      
            txt_Nombre.Text = obj_PA.vc_JefeHogar;
            txt_Apellido1.Text = obj_PA.vc_Apellido1;
            txt_Apellido2.Text = obj_PA.vc_Apellido2;
            dt_FechaNacimiento.Date = obj_PA.dt_FechaNacimiento;
            txt_Telefono.Text = obj_PA.vc_Telefono;
            txt_Correo.Text = obj_PA.vc_Email;
            chk_Residen.IsChecked = obj_PA.b_Residen;
            int pos = 0;
            try
            {
                // An empty identification type selects the first entry. Otherwise the entry whose
                // text equals the stored type is selected. The stored type is the display text
                // written by LlenarProductor.
                if (obj_PA.vc_TipoIdentificacion != "")
                {
                    while (pos < cmb_TipoIndentificacion.Items.Count)
                    {
                        if (cmb_TipoIndentificacion.Items[pos].ToString() == obj_PA.vc_TipoIdentificacion)
                        {
                            cmb_TipoIndentificacion.SelectedIndex = pos;
                            pos = cmb_TipoIndentificacion.Items.Count;
                        }
                        else pos++;

                    }
                }
                else
                {
                    cmb_TipoIndentificacion.SelectedIndex = 0;
                }
            }
            catch
            { }

            // Same district-to-province resolution as the farm location, applied to the producer's
            // own address pickers (JH suffix). It runs only when the producer has a district.
            if (obj_PA.i_Fk_Distrito > 0)
            {
                Cls_Ubicaciones objU = new Cls_Ubicaciones(App.BD.DatabasePath);
                Obj_Distrito objDistrito = objU.ObtenerDistritoID(obj_PA.i_Fk_Distrito);
                Obj_Canton objCanton = objU.ObtenerCantonID(objDistrito.i_Fk_Canton);
                Obj_Provincia objProvincia = objU.ObtenerProvincia(objCanton.i_Fk_Provincia);
                pos = 0;
                while (pos < cmb_ProvinciaJH.Items.Count)
                {
                    if (cmb_ProvinciaJH.Items[pos].ToString() == objProvincia.vc_DescripcionProvincia)
                    {
                        cmb_ProvinciaJH.SelectedIndex = pos;
                        pos = cmb_ProvinciaJH.Items.Count;
                    }
                    else pos++;
                }
                pos = 0;
                cmb_CantonJH.ItemsSource = objU.ObtenerCanton(objCanton.i_Fk_Provincia);
                cmb_CantonJH.ItemDisplayBinding = new Binding("vc_DescripcionCanton");
                while (pos < cmb_CantonJH.Items.Count)
                {
                    if (cmb_CantonJH.Items[pos].ToString() == objCanton.vc_DescripcionCanton)
                    {
                        cmb_CantonJH.SelectedIndex = pos;
                        pos = cmb_CantonJH.Items.Count;
                    }
                    else pos++;
                }
                pos = 0;
                cmb_DistritoJH.ItemsSource = objU.ObtenerDistrito(objDistrito.i_Fk_Canton);
                cmb_DistritoJH.ItemDisplayBinding = new Binding("vc_DescripcionDistrito");
                while (pos < cmb_DistritoJH.Items.Count)
                {
                    if (cmb_DistritoJH.Items[pos].ToString() == objDistrito.vc_DescripcionDistrito)
                    {
                        cmb_DistritoJH.SelectedIndex = pos;
                        pos = cmb_DistritoJH.Items.Count;
                    }
                    else pos++;
                }
            }
            // The search index is reset before each picker search.
            pos = 0;
            txt_DireccionJH.Text = obj_PA.vc_Direccion;
            Cls_VariosHogar objVH = new Cls_VariosHogar(App.BD.DatabasePath);
            // Etnia, Escolaridad and IngresoBruto are each selected only for a positive id. With
            // 0, the picker keeps whatever selection it already had.
            if (obj_PA.i_Fk_Etnia > 0)
            {
                Obj_Etnia objEtnia = objVH.ObtenerEtnia(obj_PA.i_Fk_Etnia);
                while (pos < cmb_Etnia.Items.Count)
                {
                    if (cmb_Etnia.Items[pos].ToString() == objEtnia.vc_Etnia)
                    {
                        cmb_Etnia.SelectedIndex = pos;
                        pos = cmb_Etnia.Items.Count;
                    }
                    else pos++;
                }
            }
            pos = 0;
            if (obj_PA.i_Fk_NivelAprobado > 0)
            {
                Obj_Escolaridad objEscolaridad = objVH.ObtenerEscolaridad(obj_PA.i_Fk_NivelAprobado);
                while (pos < cmb_Escolaridad.Items.Count)
                {
                    if (cmb_Escolaridad.Items[pos].ToString() == objEscolaridad.vc_NivelEducativo)
                    {
                        cmb_Escolaridad.SelectedIndex = pos;
                        pos = cmb_Escolaridad.Items.Count;
                    }
                    else pos++;
                }
            }
            pos = 0;
            if (obj_PA.i_Fk_IngresoBruto > 0)
            {
                Obj_IngresoBruto objIngresoB = objVH.ObtenerIngresoBruto(obj_PA.i_Fk_IngresoBruto);
                while (pos < cmb_IngresoBruto.Items.Count)
                {
                    if (cmb_IngresoBruto.Items[pos].ToString() == objIngresoB.vc_IngresoBruto)
                    {
                        cmb_IngresoBruto.SelectedIndex = pos;
                        pos = cmb_IngresoBruto.Items.Count;
                    }
                    else pos++;
                }
            }
        }
        /// <summary>
        /// Writes the producer controls back into obj_PA. Identification type, district, etnia,
        /// escolaridad and ingreso bruto must all be selected; with any left empty, a null
        /// dereference throws after earlier fields are already written.
        /// </summary>
        private void LlenarProductor()
        {
            // The type is stored as the picker entry's text, which is the form CargarProductor
            // compares against.
            obj_PA.vc_TipoIdentificacion = cmb_TipoIndentificacion.SelectedItem.ToString();
            obj_PA.vc_Identificacion = txt_Identificacion.Text;
            obj_PA.vc_JefeHogar = txt_Nombre.Text;
            obj_PA.vc_Apellido1 = txt_Apellido1.Text;
            obj_PA.vc_Apellido2 = txt_Apellido2.Text;
            obj_PA.dt_FechaNacimiento = dt_FechaNacimiento.Date;
            obj_PA.vc_Telefono = txt_Telefono.Text;
            obj_PA.vc_Email = txt_Correo.Text;
            obj_PA.b_Residen = chk_Residen.IsChecked;
            Obj_Distrito objDistrito = (Obj_Distrito)cmb_DistritoJH.SelectedItem;
            obj_PA.i_Fk_Distrito = objDistrito.i_Pk_Distrito;
            obj_PA.vc_Direccion = txt_DireccionJH.Text;
            Obj_Etnia objEtnia = (Obj_Etnia)cmb_Etnia.SelectedItem;
            obj_PA.i_Fk_Etnia = objEtnia.i_Pk_Etnia;
            Obj_Escolaridad objEscolaridad = (Obj_Escolaridad)cmb_Escolaridad.SelectedItem;
            // Stores the escolaridad's i_Fk_NivelEducativo in i_Fk_NivelAprobado. That is the
            // value CargarProductor later passes to ObtenerEscolaridad.
            obj_PA.i_Fk_NivelAprobado = objEscolaridad.i_Fk_NivelEducativo;
            Obj_IngresoBruto objIngresoB = (Obj_IngresoBruto)cmb_IngresoBruto.SelectedItem;
            obj_PA.i_Fk_IngresoBruto = objIngresoB.i_Pk_IngresoBruto;
        }
        #endregion
    }
}
