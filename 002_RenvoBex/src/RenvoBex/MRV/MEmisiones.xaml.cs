/*
 * Backs a Xamarin.Forms page that collects the inputs for an emissions estimate tied to one
 * initial-data record: herd composition rows, one emission record of fuel, water, people, horse,
 * pasture and milk figures, and three nitrogen-fertilizer rows. The constructor zeroes the numeric
 * editors, fills the combo boxes and herd grid from the local database, then loads any stored
 * emission and fertilizer data into the controls. Every query and save is keyed on
 * _obj_NG.i_Pk_DatosInicial, and _obj_EE holds the stored emission record whose key the update
 * path reuses. Saving an emission, whether new or updated, also replaces the three fertilizer rows
 * through GuardarEF.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System.Collections.Generic;

namespace RenvoBex.MRV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MEmisiones : ContentPage
    {
        /// <summary>
        /// Record passed in by the caller; its i_Pk_DatosInicial is the foreign key used for every
        /// load, insert and delete on this page.
        /// </summary>
        public Obj_NG_DatosInicial _obj_NG;
        /// <summary>
        /// Emission record loaded by CargarEE or replaced after a successful insert;
        /// Dxbtn_ActualizarEmision_Clicked takes its primary key, so it must be assigned before an
        /// update runs.
        /// </summary>
        public Obj_NG_EstimacionEmision _obj_EE;
        public string strAccion;
        /// <summary>
        /// Call order matters: Limpiar gives the editors numeric values before anything reads them,
        /// and the catalog loaders must run before CargarEE and CargarEF because those select combo
        /// entries by index into the lists the loaders bound.
        /// </summary>
        public MEmisiones(Obj_NG_DatosInicial obj_NG)
        {
            InitializeComponent();
            _obj_NG = obj_NG;
            Limpiar();
            CargarTipoHatos();
            CargarTipoPastos();
            CargarHatos();
            CargarNitrogeno();
            CargarEE();
            CargarEF();
        }

        /// <summary>
        /// Sets every numeric editor to zero; the Value.Value reads in LlenarHatos, LlenarEE and
        /// GuardarEF throw on a null nullable value, so this gives each field a starting number.
        /// Any exception is swallowed.
        /// </summary>
        void Limpiar()
        {
            try
            {
                Dxne_AL_Listros.Value = 0;
                Dxne_AR_Habitan.Value = 0;
                Dxne_AR_Trabajan.Value = 0;
                Dxse_Caballos.Value = 0;
                Dxne_Cantidad.Value = 0;
                Dxne_Concentrado.Value = 0;
                Dxne_Diesel.Value = 0;
                Dxne_Digestibilidad.Value = 0;
                Dxne_FDN.Value = 0;
                Dxne_GasLP.Value = 0;
                Dxne_KGlechedia.Value = 0;
                Dxne_NF_Cantidad1.Value = 0;
                Dxne_NF_Cantidad2.Value = 0;
                Dxne_NF_Cantidad3.Value = 0;
                Dxne_NF_Nitrogeno1.Value = 0;
                Dxne_NF_Nitrogeno2.Value = 0;
                Dxne_NF_Nitrogeno3.Value = 0;
                Dxne_PesoVivo.Value = 0;
                Dxne_Regular.Value = 0;
                Dxne_VLCantidad.Value = 0;
                Dxne_VLPeso.Value = 0;
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Binds the animal-type catalog; LlenarHatos later casts SelectedItem back to
        /// Obj_MFP_Cat_TipoHato, so the bound items must stay of that type.
        /// </summary>
        void CargarTipoHatos()
        {
            try
            {
                Cls_NG_ComposicionHato cls_NG = new Cls_NG_ComposicionHato(App.BD.DatabasePath);
                List<Obj_MFP_Cat_TipoHato> lstHato = cls_NG.Cat_TipoHatoSel();
                Dxcmb_TipoAnimal.ItemsSource = lstHato;
                Dxcmb_TipoAnimal.ValueMember = "i_Pk_TipoHato";
                Dxcmb_TipoAnimal.DisplayMember = "vc_DescripcionTipoHato";
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Rebinds the herd grid to the rows stored for the current initial-data record; it is
        /// called again after each insert or delete so the grid reflects the database.
        /// </summary>
        void CargarHatos()
        {
            try
            {
                Cls_NG_ComposicionHato cls_NG = new Cls_NG_ComposicionHato(App.BD.DatabasePath);
                List<Obj_NG_ComposicionHato> lstHatos = cls_NG.NG_ComposicionHatoSelNG(_obj_NG.i_Pk_DatosInicial);
                Dxgv_Animales.ItemsSource = lstHatos;
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Binds the pasture-species catalog and sets index -1, so nothing is chosen until CargarEE
        /// or the user picks one.
        /// </summary>
        void CargarTipoPastos()
        {
            try
            {
                Cls_NG_Cat cls_NG = new Cls_NG_Cat(App.BD.DatabasePath);
                List<Obj_Cat_EspeciePasto> lstPasto = cls_NG.Cat_EspeciePastoSel();

                Dxcmb_EspeciePasto.ItemsSource = lstPasto;
                Dxcmb_EspeciePasto.ValueMember = "i_Pk_EspeciePasto";
                Dxcmb_EspeciePasto.DisplayMember = "vc_EspeciePasto";
                Dxcmb_EspeciePasto.SelectedIndex = -1;
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// The complete-fertilizer combo gets the "Completa" list, and both other combos share one
        /// "Otra" list instance.
        /// </summary>
        void CargarNitrogeno()
        {
            try
            {
                Cls_NG_Cat cls_NG = new Cls_NG_Cat(App.BD.DatabasePath);

                List<Obj_Cat_NG_Fertilizante> lstFert = cls_NG.Cat_NG_FertilizanteSelTipo("Completa");
                Dxcmb_NF_FertComp.ItemsSource = lstFert;
                lstFert = cls_NG.Cat_NG_FertilizanteSelTipo("Otra");
                Dxcmb_NF_FertOtro1.ItemsSource = lstFert;
                Dxcmb_NF_FertOtro2.ItemsSource= lstFert;
                
                Dxcmb_NF_FertComp.ValueMember = "i_Pk_Fertilizante";
                Dxcmb_NF_FertOtro1.ValueMember = "i_Pk_Fertilizante";
                Dxcmb_NF_FertOtro2.ValueMember = "i_Pk_Fertilizante";

                Dxcmb_NF_FertComp.DisplayMember = "vc_Fertilizante";
                Dxcmb_NF_FertOtro1.DisplayMember = "vc_Fertilizante";
                Dxcmb_NF_FertOtro2.DisplayMember = "vc_Fertilizante";

                // Defaults pick the first entry, and the second entry for the last combo so the
                // two "Otra" slots start on different fertilizers; CargarEF may overwrite these
                // with stored choices.
                Dxcmb_NF_FertComp.SelectedIndex = 0;
                Dxcmb_NF_FertOtro1.SelectedIndex = 0;
                Dxcmb_NF_FertOtro2.SelectedIndex = 1;
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// A stored key above zero means a record exists, so Update is shown and the fields are
        /// filled from it; otherwise Register is shown and the editors keep Limpiar's zeros.
        /// </summary>
        void CargarEE()
        {
            try
            {
                Cls_NG_EstimacionEmision cls_NG = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                _obj_EE = cls_NG.NG_EstimacionEmisionNG(_obj_NG.i_Pk_DatosInicial);
                if(_obj_EE.i_Pk_EstimacionEmision>0)
                {
                    Dxbtn_ActualizarEmision.IsVisible = true;
                    Dxbtn_RegistrarEmision.IsVisible = false;
                    Dxne_AL_Listros.Value= _obj_EE.i_AL_LitrosDia;
                    Dxne_AR_Habitan.Value= _obj_EE.i_AR_Habitan;
                    Dxne_AR_Trabajan.Value= _obj_EE.i_AR_Trabajan;
                    Dxse_Caballos.Value= _obj_EE.i_Caballos;
                    Dxne_Diesel.Value= _obj_EE.i_CF_Diesel;
                    Dxne_GasLP.Value= _obj_EE.i_CF_LP;
                    Dxne_Regular.Value= _obj_EE.i_CF_Regular;

                    Dxne_Digestibilidad.Value= _obj_EE.i_CP_DIgestibilidad;
                    Dxtxt_EspecieOtra.Text= _obj_EE.i_CP_EspecieOtra;
                    Dxne_FDN.Value= _obj_EE.i_CP_FND;
                    // The species list is fetched again to turn the stored foreign key into a
                    // combo index, which lines up only while this list has the same order as the
                    // one CargarTipoPastos bound.
                    Cls_NG_Cat cls_NG_Cat = new Cls_NG_Cat(App.BD.DatabasePath);
                    List<Obj_Cat_EspeciePasto> lstPasto = cls_NG_Cat.Cat_EspeciePastoSel();

                    // Linear search; setting iRecorrer to Count ends the loop after the first
                    // match. Example: with three species and a match at index 1, SelectedIndex
                    // becomes 1 and iRecorrer becomes 3, so the loop stops. No match leaves the
                    // index CargarTipoPastos set.
                    for(int iRecorrer=0; iRecorrer<lstPasto.Count; iRecorrer++)
                    {
                        if (_obj_EE.i_Fk_CP_Especie == lstPasto[iRecorrer].i_Pk_EspeciePasto)
                        {
                            Dxcmb_EspeciePasto.SelectedIndex = iRecorrer;
                            iRecorrer = lstPasto.Count;
                        }
                    }
                    Dxne_VLCantidad.Value = _obj_EE.i_VLP_Cantidad;
                    Dxne_VLPeso.Value = _obj_EE.i_VLP_Peso;

                    Dxne_KGlechedia.Value = _obj_EE.i_VLP_Produccion;
                }
                else
                {
                    Dxbtn_ActualizarEmision.IsVisible = false;
                    Dxbtn_RegistrarEmision.IsVisible = true;
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Fills the three fertilizer slots from stored rows by position: row 0 goes to the
        /// complete-fertilizer combo, rows 1 and 2 to the two other combos, each combo index found
        /// by matching i_Fk_Fertilizante in a freshly fetched catalog list of the same type. An
        /// empty result keeps the defaults. With one or two rows, the loop indexes past the end of
        /// lstFert, the exception is swallowed, and slots already filled keep their values.
        /// </summary>
        void CargarEF()
        {
            try
            {
                Cls_NG_EstimacionEmision cls_NG_EE = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                List<Obj_NG_EstimacionFetilizante> lstFert = cls_NG_EE.NG_EstimacionFetilizanteNG(_obj_NG.i_Pk_DatosInicial);
                if(lstFert.Count > 0)
                {
                    Cls_NG_Cat cls_NG = new Cls_NG_Cat(App.BD.DatabasePath);
                    for(int iRecorrer=0; iRecorrer<3; iRecorrer++)
                    {
                        if(iRecorrer==0)
                        {
                            Dxne_NF_Nitrogeno1.Value = lstFert[iRecorrer].i_PorcentajeNitrogeno;
                            Dxne_NF_Cantidad1.Value = lstFert[iRecorrer].i_Cantidad;
                            List<Obj_Cat_NG_Fertilizante> lstFert_Cat = cls_NG.Cat_NG_FertilizanteSelTipo("Completa");
                            for (int iR = 0; iR < lstFert_Cat.Count; iR++)
                            {
                                if(lstFert[iRecorrer].i_Fk_Fertilizante== lstFert_Cat[iR].i_Pk_Fertilizante)
                                {
                                    Dxcmb_NF_FertComp.SelectedIndex = iR;
                                    iR = lstFert_Cat.Count;
                                }
                            }
                        }
                        if(iRecorrer==1)
                        {
                            Dxne_NF_Nitrogeno2.Value = lstFert[iRecorrer].i_PorcentajeNitrogeno;
                            Dxne_NF_Cantidad2.Value = lstFert[iRecorrer].i_Cantidad;
                            List<Obj_Cat_NG_Fertilizante> lstFert_Cat = cls_NG.Cat_NG_FertilizanteSelTipo("Otra");
                            for (int iR = 0; iR < lstFert_Cat.Count; iR++)
                            {
                                if (lstFert[iRecorrer].i_Fk_Fertilizante == lstFert_Cat[iR].i_Pk_Fertilizante)
                                {
                                    Dxcmb_NF_FertOtro1.SelectedIndex = iR;
                                    iR = lstFert_Cat.Count;
                                }
                            }
                        }
                        if (iRecorrer == 2)
                        {
                            Dxne_NF_Nitrogeno3.Value = lstFert[iRecorrer].i_PorcentajeNitrogeno;
                            Dxne_NF_Cantidad3.Value = lstFert[iRecorrer].i_Cantidad;
                            List<Obj_Cat_NG_Fertilizante> lstFert_Cat = cls_NG.Cat_NG_FertilizanteSelTipo("Otra");
                            for (int iR = 0; iR < lstFert_Cat.Count; iR++)
                            {
                                if (lstFert[iRecorrer].i_Fk_Fertilizante == lstFert_Cat[iR].i_Pk_Fertilizante)
                                {
                                    Dxcmb_NF_FertOtro2.SelectedIndex = iR;
                                    iR = lstFert_Cat.Count;
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Builds a herd row from the form, inserts it, and treats a returned key above zero as
        /// success before reloading the grid. A missing type selection or null editor value makes
        /// LlenarHatos throw, which lands in the catch and shows the error alert. DisplayAlert is
        /// not awaited, so CargarHatos runs without waiting for the alert to close.
        /// </summary>
        void Dxbtn_AgregarAnimal_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NG_ComposicionHato cls_NG = new Cls_NG_ComposicionHato(App.BD.DatabasePath);
                Obj_NG_ComposicionHato obj_CH = new Obj_NG_ComposicionHato();
                LlenarHatos(obj_CH);

                obj_CH.i_Pk_ComposicionHato = cls_NG.NG_ComposicionHatoIns(obj_CH);
                if (obj_CH.i_Pk_ComposicionHato > 0)
                {
                    DisplayAlert("Registro Hatos", "Registro de Hato Registrado", "OK");
                    CargarHatos();
                }
                else
                {
                    DisplayAlert("Error", "Error al Agregar el Hato", "OK");
                }
            }
            catch(Exception)
            {
                DisplayAlert("Error", "Error al Agregar el Hato", "OK");
            }
        }

        /// <summary>
        /// Count and weight are cast to int, truncating any fraction (450.8 becomes 450), while the
        /// concentrate value is assigned as read. A null type selection makes the tipoHato
        /// dereference throw, and the catch rethrows to the caller.
        /// </summary>
        void LlenarHatos(Obj_NG_ComposicionHato obj_CH)
        {
            try
            {
                obj_CH.d_Concetrado = Dxne_Concentrado.Value.Value;
                obj_CH.i_Cantidad = (int)Dxne_Cantidad.Value.Value;
                obj_CH.i_Fk_DatosInicial = _obj_NG.i_Pk_DatosInicial;

                Obj_MFP_Cat_TipoHato tipoHato = (Obj_MFP_Cat_TipoHato)Dxcmb_TipoAnimal.SelectedItem;
                obj_CH.i_Fk_TipoAnimal = tipoHato.i_Pk_TipoHato;
                obj_CH.vc_TipoAnimal = tipoHato.vc_DescripcionTipoHato;

                obj_CH.i_Peso = (int)Dxne_PesoVivo.Value.Value;
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// Awaits the confirmation before deleting; a delete result above zero counts as success
        /// and reloads the grid. With no row selected, obj_NG_CH is null, reading its key throws,
        /// and the catch shows the same error alert.
        /// </summary>
        async void Dxbtn_EliminarAnimal_Clicked(object sender, EventArgs e)
        {
            try
            {
                bool blnRespuesta = await DisplayAlert("Eliminar Hato", "Desea Eliminar el Hato Seleccionado?", "SI", "NO");
                if(blnRespuesta)
                {
                    Cls_NG_ComposicionHato cls_NG = new Cls_NG_ComposicionHato(App.BD.DatabasePath);
                    Obj_NG_ComposicionHato obj_NG_CH = (Obj_NG_ComposicionHato)Dxgv_Animales.SelectedItem;

                    if(cls_NG.NG_ComposicionHatoDel(obj_NG_CH.i_Pk_ComposicionHato)>0)
                    {
                        CargarHatos();
                    }
                    else
                    {
                        await DisplayAlert("Error", "Error al Elimianr", "OK");
                    }
                }
            }
            catch(Exception)
            {
                await DisplayAlert("Error", "Error al Elimianr", "OK");
            }
        }

        /// <summary>
        /// Copies the chosen species' catalog FDN and digestibility into the editors, overwriting
        /// whatever was typed or loaded. A null SelectedItem throws and is swallowed, leaving the
        /// editors unchanged.
        /// </summary>
        void Dxcmb_EspeciePasto_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                Obj_Cat_EspeciePasto obj_EP = (Obj_Cat_EspeciePasto)Dxcmb_EspeciePasto.SelectedItem;
                Dxne_FDN.Value = obj_EP.d_FDN;
                Dxne_Digestibilidad.Value = obj_EP.d_Digestibilidad;
            }
            catch(Exception)
            { }
        }

        /// <summary>
        /// Copies every emission input from the controls into obj_EE, truncating each numeric
        /// editor to int, and sets the initial-data foreign key. Shared by the register and update
        /// handlers; exceptions are rethrown so the caller shows its error alert.
        /// </summary>
        void LlenarEE(Obj_NG_EstimacionEmision obj_EE)
        {
            try
            {
                obj_EE.i_AL_LitrosDia = (int)Dxne_AL_Listros.Value.Value;
                obj_EE.i_AR_Habitan = (int)Dxne_AR_Habitan.Value.Value;
                obj_EE.i_AR_Trabajan = (int)Dxne_AR_Trabajan.Value.Value;
                obj_EE.i_Caballos = (int)Dxse_Caballos.Value.Value;
                obj_EE.i_CF_Diesel = (int)Dxne_Diesel.Value.Value;
                obj_EE.i_CF_LP = (int)Dxne_GasLP.Value.Value;
                obj_EE.i_CF_Regular= (int)Dxne_Regular.Value.Value;
                obj_EE.i_CP_DIgestibilidad = (int)Dxne_Digestibilidad.Value.Value;
                obj_EE.i_CP_EspecieOtra = Dxtxt_EspecieOtra.Text;
                obj_EE.i_CP_FND = (int)Dxne_FDN.Value.Value;
                Obj_Cat_EspeciePasto obj_EP = (Obj_Cat_EspeciePasto)Dxcmb_EspeciePasto.SelectedItem;

                // The species key is set only when a species is selected; otherwise
                // i_Fk_CP_Especie keeps the value it had on obj_EE.
                if (obj_EP != null)
                    obj_EE.i_Fk_CP_Especie = obj_EP.i_Pk_EspeciePasto;
                obj_EE.i_FK_DatosInicial = _obj_NG.i_Pk_DatosInicial;
                obj_EE.i_VLP_Cantidad = (int)Dxne_VLCantidad.Value.Value;
                obj_EE.i_VLP_Peso = (int)Dxne_VLPeso.Value.Value;
                obj_EE.i_VLP_Produccion = (int)Dxne_KGlechedia.Value.Value;
            }
            catch (Exception)
            { throw; }
        }

        /// <summary>
        /// A returned key above zero means success, so the buttons switch to update mode and
        /// _obj_EE is replaced so a later update targets this key; the fertilizer rows are then
        /// rewritten. If GuardarEF throws, the emission record is already saved and the buttons
        /// already switched, yet the catch shows the register error.
        /// </summary>
        void Dxbtn_RegistrarEmision_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NG_EstimacionEmision cls_NG = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                Obj_NG_EstimacionEmision obj_EE = new Obj_NG_EstimacionEmision();

                LlenarEE(obj_EE);
                obj_EE.i_Pk_EstimacionEmision = cls_NG.NG_EstimacionEmisionIns(obj_EE);
                if (obj_EE.i_Pk_EstimacionEmision > 0)
                {
                    Dxbtn_RegistrarEmision.IsVisible = false;
                    Dxbtn_ActualizarEmision.IsVisible = true;
                    _obj_EE = obj_EE;
                    cls_NG.NG_EstimacionFetilizanteDel(obj_EE.i_FK_DatosInicial);
                    GuardarEF(obj_EE.i_FK_DatosInicial);

                    DisplayAlert("Registro Emisiones", "Registro Ingresado Correctamente", "OK");
                }
                else
                {
                    DisplayAlert("Error", "Error al Registrar", "OK");
                }
            }
            catch (Exception)
            {
                DisplayAlert("Error", "Error al Registrar", "OK");
            }
        }

        /// <summary>
        /// Copies the form into a new object and gives it _obj_EE's key; only a true update result
        /// leads to rewriting the three fertilizer rows. The catch shows the register error text
        /// for any exception, including one from LlenarEE or GuardarEF.
        /// </summary>
        void Dxbtn_ActualizarEmision_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NG_EstimacionEmision cls_NG = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                Obj_NG_EstimacionEmision obj_EE = new Obj_NG_EstimacionEmision();

                LlenarEE(obj_EE);
                obj_EE.i_Pk_EstimacionEmision = _obj_EE.i_Pk_EstimacionEmision;
                obj_EE.i_FK_DatosInicial = _obj_NG.i_Pk_DatosInicial;
                if(cls_NG.NG_EstimacionEmisionUpd(obj_EE))
                {
                    cls_NG.NG_EstimacionFetilizanteDel(_obj_NG.i_Pk_DatosInicial);
                    GuardarEF(_obj_NG.i_Pk_DatosInicial);
                    DisplayAlert("Registro Emisiones", "Registro Actualizado Correctamente", "OK");
                }
                else
                {
                    DisplayAlert("Error", "Error al Actualizar", "OK");
                }
            }
            catch (Exception)
            {
                DisplayAlert("Error", "Error al Registrar", "OK");
            }
        }

        /// <summary>
        /// Deletes the existing rows first so repeated saves do not add duplicates, then inserts
        /// exactly three rows: slot 0 from the complete-fertilizer combo and slots 1 and 2 from the
        /// other two, the positions CargarEF reads back. Each percentage and quantity is truncated
        /// to int. A null combo selection throws partway, leaving any rows already inserted, and
        /// the exception goes to the caller.
        /// </summary>
        void GuardarEF(int iFk_DatosInicial)
        {
            try
            {
                Cls_NG_EstimacionEmision cls_NG_EE = new Cls_NG_EstimacionEmision(App.BD.DatabasePath);
                cls_NG_EE.NG_EstimacionFetilizanteDel(iFk_DatosInicial);
                Obj_NG_EstimacionFetilizante obj_NG_EE;
                for (int iRecorrer=0; iRecorrer<3; iRecorrer++)
                {
                    if (iRecorrer == 0)
                    {
                        obj_NG_EE = new Obj_NG_EstimacionFetilizante();
                        obj_NG_EE.i_PorcentajeNitrogeno = (int)Dxne_NF_Nitrogeno1.Value.Value;
                        obj_NG_EE.i_Cantidad = (int)Dxne_NF_Cantidad1.Value.Value;
                        Obj_Cat_NG_Fertilizante objFert = (Obj_Cat_NG_Fertilizante)Dxcmb_NF_FertComp.SelectedItem;
                        obj_NG_EE.i_Fk_Fertilizante = objFert.i_Pk_Fertilizante;
                        obj_NG_EE.i_Fk_DatosInicial = iFk_DatosInicial;
                        cls_NG_EE.NG_EstimacionFetilizanteIns(obj_NG_EE);
                    }
                    if (iRecorrer == 1)
                    {
                        obj_NG_EE = new Obj_NG_EstimacionFetilizante();
                        obj_NG_EE.i_PorcentajeNitrogeno = (int)Dxne_NF_Nitrogeno2.Value.Value;
                        obj_NG_EE.i_Cantidad = (int)Dxne_NF_Cantidad2.Value.Value;
                        Obj_Cat_NG_Fertilizante objFert = (Obj_Cat_NG_Fertilizante)Dxcmb_NF_FertOtro1.SelectedItem;
                        obj_NG_EE.i_Fk_Fertilizante = objFert.i_Pk_Fertilizante;
                        obj_NG_EE.i_Fk_DatosInicial = iFk_DatosInicial;
                        cls_NG_EE.NG_EstimacionFetilizanteIns(obj_NG_EE);
                    }
                    if (iRecorrer == 2)
                    {
                        obj_NG_EE = new Obj_NG_EstimacionFetilizante();
                        obj_NG_EE.i_PorcentajeNitrogeno = (int)Dxne_NF_Nitrogeno3.Value.Value;
                        obj_NG_EE.i_Cantidad = (int)Dxne_NF_Cantidad3.Value.Value;
                        Obj_Cat_NG_Fertilizante objFert = (Obj_Cat_NG_Fertilizante)Dxcmb_NF_FertOtro2.SelectedItem;
                        obj_NG_EE.i_Fk_Fertilizante = objFert.i_Pk_Fertilizante;
                        obj_NG_EE.i_Fk_DatosInicial = iFk_DatosInicial;
                        cls_NG_EE.NG_EstimacionFetilizanteIns(obj_NG_EE);
                    }

                }
            }
            catch(Exception)
            { throw; }
        }
    }
}
