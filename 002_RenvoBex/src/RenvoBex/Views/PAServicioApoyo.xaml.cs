/*
 * A Xamarin.Forms page lets the user edit the support-service data of one `obj_PA` record, using
 * one picker, a set of checkbox lists and some text fields. The constructor loads each catalog
 * into its list, and `OnAppearing` fills the controls from `obj_PA`. It also marks the catalog
 * items already linked to the record in the database. On save, `LlenarDatos` copies the form into
 * `obj_PA`, and `GuardarListas` deletes the record's saved links and inserts one link for each
 * checked item. `PA_AP_PuenteAgroSer` then writes the record, and its count decides which alert is
 * shown.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAServicioApoyo : ContentPage
    {
        /// <summary>
        /// `obj_PA` must be assigned before the page appears, because `OnAppearing` reads its
        /// fields straight away. Its `i_Pk_PuenteAgro` is the key used to load and save every list.
        /// </summary>
        public Obj_PA_PuenteAgro obj_PA;
        public Obj_PA_Fincas obj_F;
    
        /// <summary>
        /// The catalogs are loaded once here, unselected; each later appearance only adds the saved
        /// selections on top of them.
        /// </summary>
        public PAServicioApoyo()
        {
            InitializeComponent();
            Listados();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // This runs on every appearance, so returning to the page reloads the text, the picker
            // and the checked items from `obj_PA` and the database.
            CargarDatos();
        }

        /// <summary>
        /// Binds each list control to the full catalog from `Cls_VariosServicioApoyo`. Later the
        /// save code casts these same `ItemsSource` values back to `List&lt;T&gt;`.
        /// </summary>
        public void Listados()
        {
            var LR = new Cls_VariosServicioApoyo(App.BD.DatabasePath);
            List<Obj_TipoOrganizacion> list_TipoOrg = LR.ObtenerTipoOrganizacion();
            lst_TipoOrganizacion.ItemsSource = list_TipoOrg;

            List<Obj_TipoActProd> list_TipoActProd = LR.ObtenerTipoActProd();
            lst_RegistroActPro.ItemsSource = list_TipoActProd;

            List<Obj_Situaciones> list_Situaciones = LR.ObtenerSituaciones();
            lst_Situaciones.ItemsSource = list_Situaciones;

            List<Obj_Instituciones> list_Institucion = LR.ObtenerInstitucionesPA();
            lst_Institucion.ItemsSource = list_Institucion;

            List<Obj_InstitucionServicio> list_InstitucionServicio = LR.ObtenerInstitucionServicio();
            lst_InstitucionServicio.ItemsSource = list_InstitucionServicio;

            List<Obj_Instituciones> list_InstitucionRR = LR.ObtenerInstitucionesPANo();
            lst_InstitucionRR.ItemsSource = list_InstitucionRR;

            // The "RR" and "TR" lists use the same catalog query, but each list is bound to the
            // result of its own call.
            List<Obj_Instituciones> list_InstitucionTR = LR.ObtenerInstitucionesPANo();
            lst_InstitucionTR.ItemsSource = list_InstitucionTR;

            List<Obj_FuenteFinanciamiento> Resultado = LR.ObtenerFuentes();
            cmb_FuenteFinancia.ItemsSource = Resultado;
            // The picker shows `vc_TipoFinanciamiento` for each item, and `CargarDatos` matches a
            // saved source against these display strings.
            cmb_FuenteFinancia.ItemDisplayBinding = new Binding("vc_TipoFinanciamiento");
        }

        void CheckBox_CheckChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Copies the edited fields from the controls into `obj_PA`; it must run before the record
        /// is written, so the write uses the current form values.
        /// </summary>
        void LlenarDatos()
        {
            obj_PA.vc_PrincipalLimitante = txt_Limitante.Text;

            //Combo Fuente Financiamiento
            //---------------------------
            Obj_FuenteFinanciamiento objFuente = (Obj_FuenteFinanciamiento)cmb_FuenteFinancia.SelectedItem;
            // `SelectedItem` is not null here, because the save handler checks it before calling
            // this method.
            obj_PA.i_Fk_FuenteFinancia = objFuente.iPk_TipoFinanciamiento;
            obj_PA.vc_OtraFuenteFinancia = "";
            obj_PA.b_BancaDesarrollo = chk_BancaDesarrollo.IsChecked;
            obj_PA.vc_Comentarios = txt_DatosAdicionales.Text;
        }

        /// <summary>
        /// Fills the controls from `obj_PA`. For each of the seven lists it loads the saved links
        /// for `i_Pk_PuenteAgro` and sets `b_Select` on the matching catalog items.
        /// </summary>
        void CargarDatos()
        {
            txt_Limitante.Text = obj_PA.vc_PrincipalLimitante;

            var LR = new Cls_VariosServicioApoyo(App.BD.DatabasePath);
            int i = 0;
            int j = 0;

            // A key of 0 or less means no source is stored, so the picker keeps its current
            // selection.
            if (obj_PA.i_Fk_FuenteFinancia > 0)
            {
                Obj_FuenteFinanciamiento Fuente = LR.ObtenerFuentes(obj_PA.i_Fk_FuenteFinancia);
                // This is a linear search by display text. For example, with items "A", "B", "C"
                // and a stored source "B", i=0 does not match, i=1 does, so `SelectedIndex`
                // becomes 1. If nothing matches, the selection is left unchanged.
                while (i < cmb_FuenteFinancia.Items.Count)
                {
                    if (cmb_FuenteFinancia.Items[i].ToString() == Fuente.vc_TipoFinanciamiento)
                    {
                        cmb_FuenteFinancia.SelectedIndex = i;
                        // Setting `i` to the item count makes the loop condition false, so the
                        // search stops at the first match.
                        i = cmb_FuenteFinancia.Items.Count;
                    }
                    else
                    {
                        i++;
                    }
                }
            }

            var SA = new Cls_ServiciosApoyo(App.BD.DatabasePath);

            //ObtenerInstitucionServicio
            var list_ListaServicios = SA.ObtenerInstitucionServicio(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            // If no links are saved, the list keeps whatever source it already has. Otherwise a
            // fresh catalog is loaded, and every item whose key equals a saved foreign key gets
            // `b_Select` set. The same pattern repeats for each list below.
            if (list_ListaServicios.Count>0)
            {
                var Listado = LR.ObtenerInstitucionServicio();
                for (; i < list_ListaServicios.Count; i++)
                {
                    j = 0;
                    // Every saved link is compared with every catalog item, so the cost is links
                    // times catalog size. A key that is saved twice just sets the same flag again.
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].i_Pk_InstitucionServicio == list_ListaServicios[i].i_Fk_InstitucionServicio)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                // The marked list replaces the list's source, and `GuardarListas` later reads the
                // `b_Select` flags from exactly this object.
                lst_InstitucionServicio.ItemsSource = Listado;
            }

            //ObtenerInstituciones
            var Lista_Instituciones = SA.ObtenerInstituciones(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            if (Lista_Instituciones.Count>0)
            {
                var Listado = LR.ObtenerInstitucionesPA();
                for (; i < Lista_Instituciones.Count; i++)
                {
                    j = 0;
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].i_PK_Institucion == Lista_Instituciones[i].i_Fk_Institucion)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                lst_Institucion.ItemsSource = Listado;
            }
            
            //ObtenerInstitucionesRR
            var Lista_InstitucionRR = SA.ObtenerInstitucionesRR(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            if (Lista_InstitucionRR.Count>0)
            {
                // The "RR" selections are matched against the same institution catalog that
                // `Listados` uses for this list.
                var Listado = LR.ObtenerInstitucionesPANo();
                for (; i < Lista_InstitucionRR.Count; i++)
                {
                    j = 0;
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].i_PK_Institucion == Lista_InstitucionRR[i].i_Fk_Institucion)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                lst_InstitucionRR.ItemsSource = Listado;
            }

            //ObtenerInstitucionesTR
            var Lista_InstitucionTR = SA.ObtenerInstitucionesTR(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            if (Lista_InstitucionTR.Count>0)
            {
                var Listado = LR.ObtenerInstitucionesPANo();
                for (; i < Lista_InstitucionTR.Count; i++)
                {
                    j = 0;
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].i_PK_Institucion == Lista_InstitucionTR[i].i_Fk_Institucion)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                lst_InstitucionTR.ItemsSource = Listado;
            }

            //ObtenerRegActProd
            var Lista_RegActProd = SA.ObtenerRegActProd(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            if (Lista_RegActProd.Count>0)
            {
                var Listado = LR.ObtenerTipoActProd();
                for (; i < Lista_RegActProd.Count; i++)
                {
                    j = 0;
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].iPk_TipoProduccion == Lista_RegActProd[i].i_Fk_TipoProduccion)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                lst_RegistroActPro.ItemsSource = Listado;
            }

            //ObtenerSituaciones
            var Lista_Situaciones = SA.ObtenerSituaciones(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            if (Lista_Situaciones.Count>0)
            {
                var Listado = LR.ObtenerSituaciones();
                for (; i < Lista_Situaciones.Count; i++)
                {
                    j = 0;
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].i_Pk_TipoSituacion == Lista_Situaciones[i].i_Fk_Situacion)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                lst_Situaciones.ItemsSource = Listado;
            }

            //ObtenerTipoOrganizacion
            var Lista_TipoOrg = SA.ObtenerTipoOrganizacion(obj_PA.i_Pk_PuenteAgro);
            i = 0;
            if (Lista_TipoOrg.Count>0)
            {
                var Listado = LR.ObtenerTipoOrganizacion();
                for (; i < Lista_TipoOrg.Count; i++)
                {
                    j = 0;
                    for (; j < Listado.Count; j++)
                    {
                        if (Listado[j].i_Pk_TipoOrganizacion == Lista_TipoOrg[i].i_Fk_TipoOrganizacion)
                        {
                            Listado[j].b_Select = true;
                        }
                    }
                }
                lst_TipoOrganizacion.ItemsSource = Listado;
            }
            
            // `vc_OtraFuenteFinancia` is reset to an empty string on load, and `LlenarDatos`
            // resets it the same way on save.
            obj_PA.vc_OtraFuenteFinancia = "";
            chk_BancaDesarrollo.IsChecked = obj_PA.b_BancaDesarrollo;
            txt_DatosAdicionales.Text = obj_PA.vc_Comentarios;
        }

        /// <summary>
        /// Saves in a fixed order: validate the picker, copy the form into `obj_PA`, rewrite the
        /// linked lists, then update the record itself.
        /// </summary>
        private async void btn_ActualizarServicioApoyo_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Without this check, the cast in `LlenarDatos` would produce null and reading its
                // key would throw; instead the user gets a prompt and nothing is saved.
                if (cmb_FuenteFinancia.SelectedItem == null)
                {
                    await DisplayAlert("Servicios de Apoyo", "Debe seleccionar la Fuente de Financiamiento", "Aceptar");
                    return;
                }
                LlenarDatos();
                // If any delete or insert fails, `GuardarListas` throws, the record update below
                // is skipped, and the catch block shows the generic alert.
                GuardarListas();

                var PA = new Cls_PA_PuenteAgro(App.BD.DatabasePath);
                // A result greater than 0 is taken as success; 0 or less gives the error alert.
                if(PA.PA_AP_PuenteAgroSer(obj_PA) > 0)
                {
                    await DisplayAlert("Servicios de Apoyo", "Registro Actualizado Correctamente", "OK");

                }else
                {
                    await DisplayAlert("Servicios de Apoyo", "Error al Actualizar los datos del Jefe de Hogar(Productor)", "OK");
                }


            }
            catch
            {
                // This catches exceptions from `GuardarListas`, from the record update, and from
                // any other step in the try block.
                await DisplayAlert("Error", "Error al Actualizar", "OK");
            }
        }

        /// <summary>
        /// Deletes all saved links for `i_Pk_PuenteAgro`, then inserts one row for each checked
        /// item in each of the seven lists. Unchecked items are simply left out, so the stored sets
        /// match the checkboxes.
        /// </summary>
        void GuardarListas()
        {
            try
            {
                var SA = new Cls_VariosServicioApoyo(App.BD.DatabasePath);
                //Eliminar lita Anterior
                if (!SA.EliminarServicioApoyo(obj_PA.i_Pk_PuenteAgro)) throw new Exception("Error al Eliminar");

                //Insitituciones
                int i = 0;
                // The cast needs `ItemsSource` to still be the `List<T>` set by `Listados` or
                // `CargarDatos`.
                var Lista_Institucion = (List<Obj_Instituciones>)lst_Institucion.ItemsSource;
                for (; i < Lista_Institucion.Count;i++)
                {
                    if (Lista_Institucion[i].b_Select)
                    {
                        // The first insert that returns false stops the whole save by throwing,
                        // and the remaining items and lists are not written.
                        if (!SA.PA_SA_InstitucionesIns(obj_PA.i_Pk_PuenteAgro, Lista_Institucion[i].i_PK_Institucion)) throw new Exception("Error al Registrar");
                    }
                }

                //Servicio Instituciones
                i = 0;
                var Lista_ServicioIns = (List<Obj_InstitucionServicio>)lst_InstitucionServicio.ItemsSource;
                for (; i < Lista_ServicioIns.Count; i++)
                {
                    if (Lista_ServicioIns[i].b_Select)
                    {
                        if (!SA.PA_SA_InstitucionServicioIns(obj_PA.i_Pk_PuenteAgro, Lista_ServicioIns[i].i_Pk_InstitucionServicio)) throw new Exception("Error al Registrar");
                    }
                }

                //Recurso No Reembolsable Realizada
                i = 0;
                var Lista_InstitucionRRealizado = (List<Obj_Instituciones>)lst_InstitucionRR.ItemsSource;
                for (; i < Lista_InstitucionRRealizado.Count; i++)
                {
                    if (Lista_InstitucionRRealizado[i].b_Select)
                    {
                        if (!SA.PA_SA_RecursoNoReembolsableRIns(obj_PA.i_Pk_PuenteAgro, Lista_InstitucionRRealizado[i].i_PK_Institucion)) throw new Exception("Error al Registrar");
                    }
                }

                //Recurso No Reembolsable Tramite
                i = 0;
                var Lista_InstitucionTramite = (List<Obj_Instituciones>)lst_InstitucionTR.ItemsSource;
                for (; i < Lista_InstitucionTramite.Count; i++)
                {
                    if (Lista_InstitucionTramite[i].b_Select)
                    {
                        if (!SA.PA_SA_RecursoNoReembolsableTIns(obj_PA.i_Pk_PuenteAgro, Lista_InstitucionTramite[i].i_PK_Institucion)) throw new Exception("Error al Registrar");
                    }
                }

                //Situaciones
                i = 0;
                var Lista_Situaciones = (List<Obj_Situaciones>)lst_Situaciones.ItemsSource;
                for (; i < Lista_Situaciones.Count; i++)
                {
                    if (Lista_Situaciones[i].b_Select)
                    {
                        if (!SA.PA_SA_SituacionesIns(obj_PA.i_Pk_PuenteAgro, Lista_Situaciones[i].i_Pk_TipoSituacion)) throw new Exception("Error al Registrar");
                    }
                }

                //Tipo de Organización
                i = 0;
                var Lista_TipoOrg = (List<Obj_TipoOrganizacion>)lst_TipoOrganizacion.ItemsSource;
                for(; i < Lista_TipoOrg.Count; i++)
                {
                    if (Lista_TipoOrg[i].b_Select)
                    {
                        if (!SA.PA_SA_TipoOrganizacionIns(obj_PA.i_Pk_PuenteAgro, Lista_TipoOrg[i].i_Pk_TipoOrganizacion)) throw new Exception("Error al Registrar");
                    }
                }

                //Registro Actividad Productiva
                i = 0;
                var Lista_ActProd = (List<Obj_TipoActProd>)lst_RegistroActPro.ItemsSource;
                for (; i < Lista_ActProd.Count; i++)
                {
                    if (Lista_ActProd[i].b_Select)
                    {
                        if (!SA.PA_SA_RegActProductivaIns(obj_PA.i_Pk_PuenteAgro, Lista_ActProd[i].iPk_TipoProduccion)) throw new Exception("Error al Registrar");
                    }
                }
            }
            catch(Exception ex)
            {
                // The message is written to the console and the exception is rethrown, so the
                // caller can still show its alert.
                System.Console.WriteLine(ex.Message);
                throw;
            }
        }

        private void CheckBox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {

        }
    }
}
