/*
 * Lets the user record and edit a diagnostic for a farm, in two stages: a header row (date,
 * agency, official and farm) and then one answer per question, followed by a computed score. The
 * constructor fills the question list and the three pickers. OnAppearing switches to edit mode
 * when _strAccion is "Modificar", and then reloads the saved header, answers and score. The
 * header's database id is kept in _iPkDatoInicial, and every answer insert or update reuses it, so
 * the header has to be saved or loaded before answers can be stored. The Si/No/N/A radio handlers
 * change flags on the bound question objects, and the save and update buttons read those flags
 * back.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.CaldaNex
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NC_DiagnosticoPreguntas : ContentPage
    {
        /// <summary>
        /// Id of the diagnostic header; 0 means no header exists yet. It is set by
        /// Dxbtn_RegistrarInicial_Clicked or by whoever opens the page, and it is written into both
        /// the diagnostic and the producer-profile foreign keys of every answer.
        /// </summary>
        public int _iPkDatoInicial = 0;
        /// <summary>
        /// Only the value "Modificar" has an effect: OnAppearing then shows the update buttons and
        /// loads the stored data.
        /// </summary>
        public string _strAccion;
        /// <summary>
        /// Stored header used by CargarDatos to restore the agency and the date; it must be set
        /// before the page appears in "Modificar" mode.
        /// </summary>
        public Obj_NC_Diagnostico _obj_NC;
        /// <summary>
        /// Supplies the farm id for the header insert and update; if it is null, those handlers
        /// throw and show their error alert.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;

        /// <summary>
        /// InitializeComponent has to run first, because both loaders assign ItemsSource and
        /// selection on the XAML controls it creates.
        /// </summary>
        public NC_DiagnosticoPreguntas()
        {
            InitializeComponent();
            IniciarListaPreguntas();
            CargarCombo();
        }

        /// <summary>
        /// Runs every time the page becomes visible, so in edit mode the pickers, answers and score
        /// are read from the database again on each return.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (_strAccion == "Modificar")
            {
                Dxbtn_ActualizarRes.IsVisible = true;
                Dxbtn_ActualizarInicial.IsVisible = true;
                Dxbtn_Registrar.IsVisible = false;
                Dxbtn_RegistrarInicial.IsVisible = false;
                CargarDatos();
            }
        }

        /// <summary>
        /// Restores the pickers in a fixed order. It selects the region of the stored agency,
        /// reloads that region's agencies, and then selects the agency. The agency list depends on
        /// the selected region, so doing this in another order would search the wrong list. Any
        /// failure, including a null _obj_NC, ends in one alert.
        /// </summary>
        void CargarDatos()
        {
            try
            {
                Cls_Agencia clsAgencia = new Cls_Agencia(App.BD.DatabasePath);
                var objAgencia = clsAgencia.ObtenerAgenciaID(_obj_NC.i_Fk_Agencia);
                int orden = 0;
                List<Obj_DireccionRegional> lstDir = (List<Obj_DireccionRegional>)Dxcmb_Direccion.ItemsSource;
                // A linear search for the region; setting orden to Count makes it stop at the
                // first match.
                for (; orden < lstDir.Count; orden++)
                {
                    if (objAgencia.iFk_DireccionRegional == lstDir[orden].iPk_Direccion)
                    {
                        Dxcmb_Direccion.SelectedIndex = orden; orden = lstDir.Count;
                    }
                }

                orden = 0;
                // CargarAgencias replaces the agency list and sets its selection to -1, so the
                // agency has to be selected again below.
                CargarAgencias();
                List<Obj_Agencia> lstAgen = (List<Obj_Agencia>)Dxcmb_Agencia.ItemsSource;
                for (; orden < lstAgen.Count; orden++)
                {
                    if (objAgencia.iPk_Agencia == lstAgen[orden].iPk_Agencia)
                    {
                        Dxcmb_Agencia.SelectedIndex = orden; orden = lstAgen.Count;
                    }
                }
                orden = 0;

                Dxde_FechaInicio.Date = _obj_NC.dt_FechaRegistro;
                // Answers are loaded before the score, so GenerarResultado works on the same
                // diagnostic id.
                CargarRespuestas();
                GenerarResultado();
            }
            catch (Exception ex) { DisplayAlert("Error Registro Diagnostico", ex.Message, "OK"); }
        }

        /// <summary>
        /// Overlays the saved answers on a freshly loaded question list. For each answer it
        /// searches the questions for a matching id and sets exactly one of the three flags. If no
        /// answers exist, it leaves the current list in place and shows the Registrar button, so
        /// that a first save inserts rather than updates.
        /// </summary>
        void CargarRespuestas()
        {
            try
            {
                Cls_vw_ROG_HGE_Pregunta objPreg = new Cls_vw_ROG_HGE_Pregunta(App.BD.DatabasePath);
                Cls_ROG_HGE objHGE = new Cls_ROG_HGE(App.BD.DatabasePath);
                var lst = objHGE.NC_RespuestasSelNC(_iPkDatoInicial);
                int ind = 0;
                if (lst.Count>0)
                {
                    // Loads a new copy of the questions instead of reusing
                    // cvlst_Preguntas.ItemsSource, so flags from earlier edits are replaced by the
                    // stored values.
                    var listado = objPreg.vw_ROG_HGE_Pregunta(8);
                    for (; ind < lst.Count; ind++)
                    {
                        for (int x = 0; x < listado.Count; x++)
                        {
                            if (listado[x].i_Pk_HGE_Pregunta == lst[ind].i_Fk_HGE_Pregunta)
                            {
                                // Type 11 maps to Si and 12 to No, which are the same codes the
                                // save handlers write; any other type, including 15, is shown as
                                // N/A.
                                if (lst[ind].i_FK_HGE_TipoRespuesta == 11)
                                {
                                    listado[x].b_SelectSi = true;
                                    listado[x].b_SelectNo = false;
                                    listado[x].b_SelectNoAplica = false;
                                }
                                else if(lst[ind].i_FK_HGE_TipoRespuesta == 12)
                                {
                                    listado[x].b_SelectSi = false;
                                    listado[x].b_SelectNo =true;
                                    listado[x].b_SelectNoAplica = false;
                                }
                                else
                                {
                                    listado[x].b_SelectSi = false;
                                    listado[x].b_SelectNo = false;
                                    listado[x].b_SelectNoAplica = true;
                                }
                                // Keeps the answer row's id on the question, so
                                // Dxbtn_ActualizarRes_Clicked can send updates to existing rows.
                                listado[x].i_Pk_HGE_Respuestas = lst[ind].i_Pk_HGE_Respuestas;
                            }
                            // Repeats the N/A-enabled rule from IniciarListaPreguntas, because
                            // this list is a new load. It runs once per answer, but it always
                            // gives the same result for a question.
                            if (listado[x].i_Pk_HGE_Pregunta == 160 || listado[x].i_Pk_HGE_Pregunta == 161 ||
                            listado[x].i_Pk_HGE_Pregunta == 162 || listado[x].i_Pk_HGE_Pregunta == 163 ||
                            listado[x].i_Pk_HGE_Pregunta == 164 || listado[x].i_Pk_HGE_Pregunta == 165 ||
                            listado[x].i_Pk_HGE_Pregunta == 166 || listado[x].i_Pk_HGE_Pregunta == 167 ||
                            listado[x].i_Pk_HGE_Pregunta == 175)
                            {
                                listado[x].b_HabilitadoNoAplica = true;
                            }
                            else
                            {
                                    listado[x].b_HabilitadoNoAplica = false;
                            }
                        }
                    }
                    cvlst_Preguntas.ItemsSource = listado;
                }
                else
                {
                    Dxbtn_ActualizarRes.IsVisible = false;
                    Dxbtn_Registrar.IsVisible = true;
                }
            }
            catch (Exception ex) { DisplayAlert("Error Respuestas Diagnostico", ex.Message, "OK"); }
        }

        /// <summary>
        /// Fills the region, agency and official pickers and preselects the values held in
        /// App.Obj_SysP. The outer catch is empty, so a failure partway through leaves the later
        /// pickers unfilled without any message.
        /// </summary>
        void CargarCombo()
        {
            try
            {
                Cls_DireccionRegional clsDirRegional = new Cls_DireccionRegional(App.BD.DatabasePath);
                var lstDireccion = clsDirRegional.ObtenerDireccionRegional();
                Dxcmb_Direccion.ItemsSource = lstDireccion;
                Dxcmb_Direccion.ValueMember = "iPk_Direccion";
                Dxcmb_Direccion.DisplayMember = "vc_NombreDireccion";
                List<Obj_DireccionRegional> lstDirSel = new List<Obj_DireccionRegional>();
                lstDirSel = (List<Obj_DireccionRegional>)Dxcmb_Direccion.ItemsSource;
                // Selects the region whose id equals the current region in App.Obj_SysP; if none
                // matches, nothing is selected.
                for (int x = 0; x < lstDirSel.Count; x++)
                    if (lstDirSel[x].iPk_Direccion == App.Obj_SysP.i_Fk_DireccionActual)
                    {
                        Dxcmb_Direccion.SelectedIndex = x; x = lstDirSel.Count;
                    }
                int j = 0;

                Cls_Agencia clsAgen = new Cls_Agencia(App.BD.DatabasePath);
                // The agencies are loaded from the session's region id directly, not from the
                // picker selection, so the list matches the region preselected above.
                var lstAgencia = clsAgen.ObtenerAgencia(App.Obj_SysP.i_Fk_DireccionActual);
                Dxcmb_Agencia.ItemsSource = lstAgencia;
                Dxcmb_Agencia.ValueMember = "iPk_Agencia";
                Dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                for (j = 0; j < lstAgencia.Count; j++)
                {
                    try
                    {
                        // Each comparison has its own empty try/catch, so a failed cast or element
                        // skips that entry and the loop goes on.
                        if (App.Obj_SysP.i_Fk_AgenciaActual == ((List<Obj_Agencia>)Dxcmb_Agencia.ItemsSource)[j].iPk_Agencia)
                        {
                            Dxcmb_Agencia.SelectedIndex = j;
                            j = lstAgencia.Count;
                        }
                    }
                    catch
                    {
                    }
                }

                Cls_NivelFuncionario clsUsrD = new Cls_NivelFuncionario(App.BD.DatabasePath);
                var lstUsrD = clsUsrD.ObtenerNivelFuncionario();
                Dxcmb_Funcionario.ItemsSource = lstUsrD;
                Dxcmb_Funcionario.ValueMember = "i_Fk_Funcionario";
                Dxcmb_Funcionario.DisplayMember = "NombreCompleto";
                // Preselects the logged-in user as the official, matched on i_Fk_Funcionario.
                for (j = 0; j < lstUsrD.Count; j++)
                {
                    try
                    {
                        if (App.Obj_SysP.i_Fk_UsuarioActual == ((List<obj_NivelFuncionario>)Dxcmb_Funcionario.ItemsSource)[j].i_Fk_Funcionario)
                        {
                            Dxcmb_Funcionario.SelectedIndex = j;
                            j = lstUsrD.Count;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds the full question list for a new diagnostic. b_HabilitadoNoAplica is set true only
        /// for the nine question ids listed and false for all others. Errors are caught and
        /// dropped, which leaves cvlst_Preguntas empty.
        /// </summary>
        void IniciarListaPreguntas()
        {
            try
            {
                Cls_vw_ROG_HGE_Pregunta objPreg = new Cls_vw_ROG_HGE_Pregunta(App.BD.DatabasePath);
                var lst = objPreg.vw_ROG_HGE_Pregunta(8);
                try
                {
                    for (int x = 0; x < lst.Count; x++)
                    {
                        if (lst[x].i_Pk_HGE_Pregunta == 160 || lst[x].i_Pk_HGE_Pregunta == 161 ||
                            lst[x].i_Pk_HGE_Pregunta == 162 || lst[x].i_Pk_HGE_Pregunta == 163 ||
                            lst[x].i_Pk_HGE_Pregunta == 164 || lst[x].i_Pk_HGE_Pregunta == 165 ||
                            lst[x].i_Pk_HGE_Pregunta == 166 || lst[x].i_Pk_HGE_Pregunta == 167 ||
                            lst[x].i_Pk_HGE_Pregunta == 175)
                        {
                            lst[x].b_HabilitadoNoAplica = true;
                        }
                        else
                        {
                            lst[x].b_HabilitadoNoAplica = false;
                        }
                    }
                    cvlst_Preguntas.ItemsSource = lst;
                }
                catch (Exception ex)
                {
                    string mensaje = ex.Message;
                }

            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// The three radio handlers all set the item's three flags so that exactly one is true.
        /// This handler sets Si when checked and No when unchecked.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var rb = sender as RadioButton;
            // The RadioButton's BindingContext is the question row it sits in, so the change goes
            // directly into the bound list that the save handlers read.
            var item = (Obj_vw_ROG_HGE_Pregunta)rb.BindingContext;
            if (item != null)
            {
                if (e.Value)
                {
                    item.b_SelectSi = true;
                    item.b_SelectNo = false;
                    item.b_SelectNoAplica = false;
                }
                else
                {
                    item.b_SelectSi = false;
                    item.b_SelectNo = true;
                    item.b_SelectNoAplica = false;
                }

            }
        }
        
        /// <summary>
        /// Sets No when checked and falls back to Si when unchecked.
        /// </summary>
        private void RadioButton_CheckedChanged_1(object sender, CheckedChangedEventArgs e)
        {
            var rb = sender as RadioButton;
            var item = (Obj_vw_ROG_HGE_Pregunta)rb.BindingContext;
            if (item != null)
            {
                if (e.Value)
                {
                    item.b_SelectSi = false;
                    item.b_SelectNo = true;
                    item.b_SelectNoAplica = false;
                }
                else
                {
                    item.b_SelectSi = true;
                    item.b_SelectNo = false;
                    item.b_SelectNoAplica = false;
                }
            }
        }

        /// <summary>
        /// Sets N/A when checked and falls back to No when unchecked.
        /// </summary>
        private void RadioButton_CheckedChanged_NA(object sender, CheckedChangedEventArgs e)
        {
            var rb = sender as RadioButton;
            var item = (Obj_vw_ROG_HGE_Pregunta)rb.BindingContext;
            if (item != null)
            {
                if (e.Value)
                {
                    item.b_SelectSi = false;
                    item.b_SelectNo = false;
                    item.b_SelectNoAplica = true;
                }
                else
                {
                    item.b_SelectSi = false;
                    item.b_SelectNo = true;
                    item.b_SelectNoAplica = false;
                }
            }
        }

        /// <summary>
        /// Inserts one answer row per question inside a transaction. If no header exists
        /// (_iPkDatoInicial is 0), it stops with an alert. The type is chosen in order Si, No,
        /// otherwise N/A, so a question with no flag set is stored as N/A (15). After the commit,
        /// the buttons switch to update mode.
        /// </summary>
        private void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            // Declared outside the try, so the catch can roll back; the null-conditional call
            // covers a failure before the object is created.
            Cls_ROG_HGE objROG = null;
            try
            {
                if (_iPkDatoInicial == 0)
                {
                    DisplayAlert("Registro Respuestas Diagnostico", "Debe tener inicializado el Diagnostico", "OK");
                    return;
                }
                objROG = new Cls_ROG_HGE(App.BD.DatabasePath);
                objROG.BeginTransaction();   // todas las respuestas o ninguna
                for (int x = 0; x < ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource).Count; x++)
                {
                    Obj_ROG_HGE_Respuestas objRes = new Obj_ROG_HGE_Respuestas();
                    objRes.i_Fk_HGE_Diagnostico = _iPkDatoInicial;
                    objRes.i_Fk_HGE_Pregunta = ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].i_Pk_HGE_Pregunta;
                    objRes.i_Fk_NC_PerfilProductor = _iPkDatoInicial;
                    if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].b_SelectSi)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 11;
                        objRes.vc_Respuesta = "Si";
                    }
                    else if(((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].b_SelectNo)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 12;
                        objRes.vc_Respuesta = "No";
                    }
                    else
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 15;
                        objRes.vc_Respuesta = "N/A";
                    }
                    objROG.NC_RespuestasIns(objRes);
                }
                objROG.Commit();
                DisplayAlert("Registro Respuestas Diagnostico", "Respuestas Ingresadas Correctamente", "OK");
                Dxbtn_Registrar.IsVisible = false;
                Dxbtn_ActualizarRes.IsVisible = true;
                // Reloading gives each question its new answer id, which the update handler needs.
                CargarRespuestas();
            }
            catch (Exception ex)
            {
                objROG?.Rollback();
                DisplayAlert("Error Respuestas Diagnostico", "Error al Registrar las Respuestas", "OK");
            }
        }

        /// <summary>
        /// Creates the diagnostic header from the picked date, agency and official, plus the farm
        /// in _objRPF. A missing date or picker selection throws and goes to the error alert. The
        /// returned id is kept only if it is positive; otherwise it is reset to 0, so answers
        /// cannot be saved against a failed header.
        /// </summary>
        private void Dxbtn_RegistrarInicial_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NC_Diagnostico objNC = new Cls_NC_Diagnostico(App.BD.DatabasePath);
                Obj_NC_Diagnostico objDiag = new Obj_NC_Diagnostico();
                objDiag.dt_FechaRegistro = Dxde_FechaInicio.Date.Value;
                Obj_Agencia objAgen = (Obj_Agencia)Dxcmb_Agencia.SelectedItem; ;
                objDiag.i_Fk_Agencia = objAgen.iPk_Agencia;
                objDiag.i_Fk_Finca = _objRPF.iPk_Fincas;
                obj_NivelFuncionario objFunc = (obj_NivelFuncionario)Dxcmb_Funcionario.SelectedItem;
                objDiag.i_Fk_Funcionario = objFunc.i_Fk_Funcionario;
                objDiag.i_Pk_NC_Diagnostico= objNC.NC_DiagnosticoIns(objDiag);
                if(objDiag.i_Pk_NC_Diagnostico>0)
                {
                    // From this point Dxbtn_Registrar_Clicked can pass its header check.
                    _iPkDatoInicial = objDiag.i_Pk_NC_Diagnostico;
                    DisplayAlert("Registro Diagnostico", "Registro Ingresado Correctamente", "OK");
                    Dxbtn_RegistrarInicial.IsVisible = false;
                    Dxbtn_ActualizarInicial.IsVisible = true;
                }
                else
                {
                    _iPkDatoInicial = 0;
                    DisplayAlert("Registro Diagnostico", "Error al Registrar el Diagnostico", "OK");
                }
            }
            catch (Exception ex)
            {
                _iPkDatoInicial = 0;
                DisplayAlert("Error Registro Diagnostico", "Error al Registrar el Diagnostico", "OK");
            }
        }

        /// <summary>
        /// When the user changes the region, the agency list is reloaded and its selection is
        /// cleared.
        /// </summary>
        private void dxcmb_DirecionRegional_SelectionChanged(object sender, EventArgs e)
        {
            CargarAgencias();
        }

        /// <summary>
        /// Loads the agencies of the selected region and clears the selection, so the user has to
        /// pick again. If no region is selected, the cast yields null, and the exception is caught
        /// without a message.
        /// </summary>
        void CargarAgencias()
        {
            try
            {
                Obj_DireccionRegional objSeldirReg = (Obj_DireccionRegional)Dxcmb_Direccion.SelectedItem;
                Cls_Agencia clsAgen = new Cls_Agencia(App.BD.DatabasePath);
                var lstAgencia = clsAgen.ObtenerAgencia(objSeldirReg.iPk_Direccion);
                Dxcmb_Agencia.ItemsSource = lstAgencia;
                Dxcmb_Agencia.ValueMember = "iPk_Agencia";
                Dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                Dxcmb_Agencia.SelectedIndex = -1;
            }
            catch (Exception ex)
            {
            }
        }

        private void Dxbtn_Resultado_Clicked(object sender, EventArgs e)
        {
            try
            {
                GenerarResultado();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Gets per-section notes for the diagnostic, rounds each one to two decimals and sums the
        /// rounded values, labels each section through CalcularCategoria with its i_Orden, and then
        /// labels the total with order 0. For example, notes of 15.004 and 4.5 become 15.00 and
        /// 4.50, giving a total of 19.50.
        /// </summary>
        void GenerarResultado()
        {
            try
            {
                Cls_ROG_HGE objRog = new Cls_ROG_HGE(App.BD.DatabasePath);
                var lstResult = objRog.NC_DiagnosticoResultado(_iPkDatoInicial);
                int orden = 0;
                decimal Resultado = 0;
                string categoria = "";
                for (; orden < lstResult.Count; orden++)
                {
                    lstResult[orden].iNota = Math.Round(lstResult[orden].iNota, 2);
                    Resultado = Resultado + lstResult[orden].iNota;
                    lstResult[orden].strCategoria = CalcularCategoria(lstResult[orden].iNota, lstResult[orden].i_Orden);
                }
                // Order 0 skips scaling, so the raw total is compared directly with the 70/90/100
                // thresholds.
                categoria = CalcularCategoria(Resultado, 0);
                cvlst_Resultado.ItemsSource = lstResult;
                lb_ResultadoFinal.Text = "RESULTADO FINAL: " + Math.Round(Resultado, 2) + " CATEGORIA: " + categoria.ToUpper();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Converts a note to a percentage of its section maximum and maps it to a label: below 70,
        /// from 70 up to 90, from 90 up to 100, and 100 or more. Orders 1 to 3 are treated as out
        /// of 20 and any other non-zero order as out of 5. For example, order 2 with 15 gives
        /// 15*100/20 = 75, which is "Bueno", and order 4 with 4.5 gives 90, which is "Muy Bueno".
        /// </summary>
        string CalcularCategoria(decimal dResul, int iOrden)
        {
            switch (iOrden)
            {
                case 1:
                    dResul = (dResul * 100) / 20;
                    break;
                case 2:
                    dResul = (dResul * 100) / 20;
                    break;
                case 3:
                    dResul = (dResul * 100) / 20;
                    break;
                // Used for the final total, which is already on the threshold scale.
                case 0:
                    break;
                default:
                    dResul = (dResul * 100) / 5;
                    break;
            }
            if (dResul<70)
            {
                return "Necesita Mejorar";
            }
            else if(dResul>=70 && dResul<90)
            {
                return "Bueno";
            }
            else if(dResul>=90 && dResul < 100)
            {
                return "Muy Bueno";
            }
            else if(dResul >= 100)
            {
                return "Excelente";
            }
            return "";
        }

        /// <summary>
        /// Rewrites the existing header (id _iPkDatoInicial) with the current picker, date and farm
        /// values. NC_DiagnosticoUpd returns a bool that selects the success or the failure alert.
        /// </summary>
        private void Dxbtn_ActualizarInicial_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_NC_Diagnostico objNC = new Cls_NC_Diagnostico(App.BD.DatabasePath);
                Obj_NC_Diagnostico objDiag = new Obj_NC_Diagnostico();
                objDiag.dt_FechaRegistro = Dxde_FechaInicio.Date.Value;
                Obj_Agencia objAgen = (Obj_Agencia)Dxcmb_Agencia.SelectedItem; ;
                objDiag.i_Fk_Agencia = objAgen.iPk_Agencia;
                objDiag.i_Fk_Finca = _objRPF.iPk_Fincas;
                obj_NivelFuncionario objFunc = (obj_NivelFuncionario)Dxcmb_Funcionario.SelectedItem;
                objDiag.i_Fk_Funcionario = objFunc.i_Fk_Funcionario;
                objDiag.i_Pk_NC_Diagnostico = _iPkDatoInicial;
                if(objNC.NC_DiagnosticoUpd(objDiag))
                {
                    DisplayAlert("Registro Diagnostico", "Registro Actualizado Correctamente", "OK");
                }
                else
                {
                    DisplayAlert("Registro Diagnostico", "Error al Actualizar el Diagnostico", "OK");
                }
                    
            }
            catch (Exception ex)
            {
                DisplayAlert("Error Registro Diagnostico", "Error al Actualizar el Diagnostico", "OK");
            }
        }

        /// <summary>
        /// Sends one update per question, using the answer id copied in CargarRespuestas and the
        /// same flag-to-type mapping as the insert. Unlike the insert, it does not use a
        /// transaction, so an exception partway through leaves the earlier updates already written.
        /// </summary>
        private void Dxbtn_ActualizarRes_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_ROG_HGE objROG = new Cls_ROG_HGE(App.BD.DatabasePath);
                for (int x = 0; x < ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource).Count; x++)
                {
                    Obj_ROG_HGE_Respuestas objRes = new Obj_ROG_HGE_Respuestas();
                    objRes.i_Fk_HGE_Diagnostico = _iPkDatoInicial;
                    objRes.i_Fk_HGE_Pregunta = ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].i_Pk_HGE_Pregunta;
                    objRes.i_Fk_NC_PerfilProductor = _iPkDatoInicial;
                    objRes.i_Pk_HGE_Respuestas = ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].i_Pk_HGE_Respuestas;
                    if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].b_SelectSi)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 11;
                        objRes.vc_Respuesta = "Si";
                    }
                    else if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[x].b_SelectNo)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 12;
                        objRes.vc_Respuesta = "No";
                    }
                    else
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 15;
                        objRes.vc_Respuesta = "N/A";
                    }
                    objROG.NC_RespuestasUpd(objRes);
                }
                DisplayAlert("Respuestas Diagnostico", "Respuestas Actualizadas Correctamente", "OK");
            }
            catch (Exception ex)
            {
                DisplayAlert("Error Respuestas Diagnostico", "Error al Actualizar las Respuestas", "OK");
            }
        }
    }
}
