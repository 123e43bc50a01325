/*
 * Code-behind for a page that records a Si/No/N/A questionnaire attached to a diagnosis header,
 * storing both in the local database through the data-layer classes. The constructor fills the
 * question list and the regional direction, agency and official pickers, preselecting the session
 * values held in App.Obj_SysP. Saving takes two steps: the header is inserted first and its new
 * key is kept in _iPkDatoInicial, and only then can the answers be inserted, each row pointing to
 * that key. When _strAccion is "Modificar", OnAppearing switches to the update buttons and reloads
 * the header's direction, agency, date and any stored answers into the form. The radio button
 * handlers keep the three selection flags on each question item exclusive, and the save handlers
 * read those flags to choose the answer code.
 */
using System;
using System.Collections.Generic;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.TuModelo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TM_DiagnosticoPreguntas : ContentPage
    {
        #region Variables Locales
        /// <summary>
        /// Key of the diagnosis header that the answers belong to. Zero blocks answer registration.
        /// It is set on a successful header insert, reset to zero on a failed one, and used as the
        /// filter when stored answers are loaded.
        /// </summary>
        public int _iPkDatoInicial;
        /// <summary>
        /// Only the value "Modificar" changes behaviour, in OnAppearing; any other value, including
        /// null, leaves the page in registration mode.
        /// </summary>
        public string _strAccion;
        /// <summary>
        /// Header being edited. CargarDatos reads its agency key and registration date, so it must
        /// be assigned before the page appears in edit mode.
        /// </summary>
        public Obj_PS_TM_Diagnostico _obj_TM;
        /// <summary>
        /// Source of the farm key written into the header on insert and update.
        /// </summary>
        public Obj_RPF_FincasProductores _objRPF;
        #endregion

        public TM_DiagnosticoPreguntas()
        {
            // InitializeComponent must run first because the loaders below touch the named
            // controls it creates.
            InitializeComponent();
            IniciarListaPreguntas();
            CargarCombo();
        }

        /// <summary>
        /// Runs each time the page is shown, so in edit mode the stored direction, agency, date and
        /// answers are read again on every return, replacing choices made since the last load.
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

        #region Metodos

        /// <summary>
        /// Fills the three pickers and preselects the session's direction, agency and official;
        /// when no item matches, that picker's selection is left unchanged. The agency list is
        /// queried with the session's direction key, not with the picker's selection. An exception
        /// outside the per-item try blocks ends the method silently, so the later pickers can stay
        /// empty.
        /// </summary>
        private void CargarCombo()
        {
            try
            {
                Cls_DireccionRegional objDirecion = new Cls_DireccionRegional(App.BD.DatabasePath);
                List<Obj_DireccionRegional> listDirecion = objDirecion.ObtenerDireccionRegional();
                Dxcmb_Direccion.ItemsSource = listDirecion;
                Dxcmb_Direccion.ValueMember = "iPk_Direccion";
                Dxcmb_Direccion.DisplayMember = "vc_NombreDireccion";

                List<Obj_DireccionRegional> objItems = new List<Obj_DireccionRegional>();
                objItems = (List<Obj_DireccionRegional>)Dxcmb_Direccion.ItemsSource;
                for (int i = 0; i < objItems.Count; i++)
                {
                    if (objItems[i].iPk_Direccion == App.Obj_SysP.i_Fk_DireccionActual)
                    {
                        Dxcmb_Direccion.SelectedIndex = i;
                        // Setting the index to the count ends the loop at the first match.
                        i = objItems.Count;
                    }
                }
                int j = 0;

                Cls_Agencia objAgencia = new Cls_Agencia(App.BD.DatabasePath);
                List<Obj_Agencia> listAgencia = objAgencia.ObtenerAgencia(App.Obj_SysP.i_Fk_DireccionActual);
                Dxcmb_Agencia.ItemsSource = listAgencia;
                Dxcmb_Agencia.ValueMember = "iPk_Agencia";
                Dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                for (j = 0; j < listAgencia.Count; j++)//Selección por defecto
                {
                    try
                    {
                        if (App.Obj_SysP.i_Fk_AgenciaActual == listAgencia[j].iPk_Agencia)//Fk Agencia
                        {
                            Dxcmb_Agencia.SelectedIndex = j;//Cuando mi Agencia y la Constante son iguales
                            j = listAgencia.Count;
                        }
                    }
                    catch (Exception)
                    { }
                }

                Cls_NivelFuncionario objUsuario = new Cls_NivelFuncionario(App.BD.DatabasePath);
                List<obj_NivelFuncionario> ObjUsua = objUsuario.ObtenerNivelFuncionario();
                Dxcmb_Funcionario.ItemsSource = ObjUsua;
                Dxcmb_Funcionario.ValueMember = "i_Fk_Funcionario";
                Dxcmb_Funcionario.DisplayMember = "NombreCompleto";
                for (j = 0; j < ObjUsua.Count; j++)//Selección por defecto
                {
                    try
                    {
                        if (App.Obj_SysP.i_Fk_UsuarioActual == ObjUsua[j].i_Fk_Funcionario)//Fk Usuario
                        {
                            Dxcmb_Funcionario.SelectedIndex = j;//Cuando mi Usuario y la Constante son iguales
                            j = ObjUsua.Count;
                        }
                    }
                    catch (Exception)
                    { }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Loads the question rows from the view with the argument 7 and binds them as the list's
        /// items. The save handlers later cast ItemsSource back to
        /// List&lt;Obj_vw_ROG_HGE_Pregunta&gt;, so the bound source has to keep that type.
        /// </summary>
        private void IniciarListaPreguntas()
        {
            try
            {
                Cls_vw_ROG_HGE_Pregunta objHge = new Cls_vw_ROG_HGE_Pregunta(App.BD.DatabasePath);
                List<Obj_vw_ROG_HGE_Pregunta> listaHge = objHge.vw_ROG_HGE_Pregunta(7);
                cvlst_Preguntas.ItemsSource = listaHge;
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Restores the header into the form. The stored agency key is looked up to find its
        /// direction, and the direction is selected before the agency because CargarAgencias reads
        /// the direction picker's selection and then clears the agency selection. A null _obj_TM or
        /// any failed lookup ends in the error alert.
        /// </summary>
        private void CargarDatos()
        {
            try
            {
                Cls_Agencia objAgencia = new Cls_Agencia(App.BD.DatabasePath);
                Obj_Agencia objAge = objAgencia.ObtenerAgenciaID(_obj_TM.i_Fk_Agencia);
                int j = 0;

                List<Obj_DireccionRegional> objItems = new List<Obj_DireccionRegional>();
                objItems = (List<Obj_DireccionRegional>)Dxcmb_Direccion.ItemsSource;
                for (j = 0; j < objItems.Count; j++)
                {
                    if (objAge.iFk_DireccionRegional == objItems[j].iPk_Direccion)
                    {
                        Dxcmb_Direccion.SelectedIndex = j;
                        j = objItems.Count;
                    }
                }
                j = 0;
                // Rebuilds the agency list for the direction just selected and sets its index to
                // -1, so the matching agency can only be searched for after this call.
                CargarAgencias();
                List<Obj_Agencia> objItemsAgencia = new List<Obj_Agencia>();
                objItemsAgencia = (List<Obj_Agencia>)Dxcmb_Agencia.ItemsSource;
                for (j = 0; j < objItemsAgencia.Count; j++)
                {
                    if (objAge.iPk_Agencia == objItemsAgencia[j].iPk_Agencia)
                    {
                        Dxcmb_Agencia.SelectedIndex = j;
                        j = objItemsAgencia.Count;
                    }
                }
                j = 0;
                Dxde_FechaInicio.Date = _obj_TM.dt_FechaRegistro;
                CargarRespuestas();
            }
            catch (Exception ex)
            {
                DisplayAlert("Error TuMoDeLo", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Marks each question with its stored answer by matching question keys between the saved
        /// answers of _iPkDatoInicial and a freshly loaded question list. Codes 8, 9 and 10 select
        /// Si, No and No aplica; any other code leaves the flags as loaded. Example: a saved answer
        /// for question 12 with code 9 sets that question's b_SelectNo.
        /// </summary>
        private void CargarRespuestas()
        {
            try
            {
                Cls_vw_ROG_HGE_Pregunta objHge = new Cls_vw_ROG_HGE_Pregunta(App.BD.DatabasePath);
                Cls_ROG_HGE objRes = new Cls_ROG_HGE(App.BD.DatabasePath);
                List<Obj_ROG_HGE_Respuestas> objListaRes = objRes.PS_TM_RespuestasSelNC(_iPkDatoInicial);
                int i = 0;
                if (objListaRes.Count > 0)
                {
                    List<Obj_vw_ROG_HGE_Pregunta> listaHge = objHge.vw_ROG_HGE_Pregunta(7);
                    for (; i < objListaRes.Count; i++)
                    {
                        for (int j = 0; j < listaHge.Count; j++)
                        {
                            if (listaHge[j].i_Pk_HGE_Pregunta == objListaRes[i].i_Fk_HGE_Pregunta)
                            {
                                if (objListaRes[i].i_FK_HGE_TipoRespuesta == 8)
                                {
                                    listaHge[j].b_SelectSi = true;
                                    listaHge[j].b_SelectNo = false;
                                    listaHge[j].b_SelectNoAplica = false;
                                }
                                else if (objListaRes[i].i_FK_HGE_TipoRespuesta == 9)
                                {
                                    listaHge[j].b_SelectSi = false;
                                    listaHge[j].b_SelectNo = true;
                                    listaHge[j].b_SelectNoAplica = false;
                                }
                                else if (objListaRes[i].i_FK_HGE_TipoRespuesta == 10)
                                {
                                    listaHge[j].b_SelectSi = false;
                                    listaHge[j].b_SelectNo = false;
                                    listaHge[j].b_SelectNoAplica = true;
                                }
                                // The answer key is copied whatever the code, and
                                // Dxbtn_ActualizarRes_Clicked sends it back as the row to update.
                                listaHge[j].i_Pk_HGE_Respuestas = objListaRes[i].i_Pk_HGE_Respuestas;
                            }
                        }
                    }
                    // The list is replaced only when answers exist; otherwise the current items
                    // and their selections stay bound.
                    cvlst_Preguntas.ItemsSource = listaHge;
                }
                else
                {
                    // No stored answers exist for this header, so registration is offered instead
                    // of update.
                    Dxbtn_ActualizarRes.IsVisible = false;
                    Dxbtn_Registrar.IsVisible = true;
                }
                
            }
            catch (Exception ex)
            {
                Dxbtn_ActualizarRes.IsVisible = false;   // sin respuestas cargadas no hay nada que actualizar
                DisplayAlert("Error Respuestas TuMoDeLo", ex.Message, "OK");
            }
        }

        /// <summary>
        /// Reloads the agencies for the newly selected direction.
        /// </summary>
        private void dxcmb_DirecionRegional_SelectionChanged(object sender, EventArgs e)
        {
            CargarAgencias();
        }

        /// <summary>
        /// Replaces the agency items with those of the selected direction and clears the agency
        /// selection. With no direction selected, the cast yields null and reading its key throws.
        /// The exception is swallowed, which leaves the previous agency list in place.
        /// </summary>
        private void CargarAgencias()
        {
            try
            {
                Obj_DireccionRegional objDireccionRegional = (Obj_DireccionRegional)Dxcmb_Direccion.SelectedItem;

                Cls_Agencia objAgencia = new Cls_Agencia(App.BD.DatabasePath);
                List<Obj_Agencia> listAgencia = objAgencia.ObtenerAgencia(objDireccionRegional.iPk_Direccion);
                Dxcmb_Agencia.ItemsSource = listAgencia;
                Dxcmb_Agencia.ValueMember = "iPk_Agencia";
                Dxcmb_Agencia.DisplayMember = "vc_NombreAgencia";
                Dxcmb_Agencia.SelectedIndex = -1;
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Handler for the Si option of a question row, whose binding context is its question item.
        /// Unchecked events (e.Value false) are ignored, so only the newly chosen option writes the
        /// flags, leaving exactly one of the three set.
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            var ObjSeleccion = ((RadioButton)sender).BindingContext as Obj_vw_ROG_HGE_Pregunta;
            if (ObjSeleccion != null)
            {
                if (e.Value == true)
                {
                    ObjSeleccion.b_SelectSi = true;
                    ObjSeleccion.b_SelectNo = false;
                    ObjSeleccion.b_SelectNoAplica = false;
                }
            }
        }
        /// <summary>
        /// Same pattern as above, selecting No.
        /// </summary>
        private void RadioButton_CheckedChanged_1(object sender, CheckedChangedEventArgs e)
        {
            var ObjSeleccion = ((RadioButton)sender).BindingContext as Obj_vw_ROG_HGE_Pregunta;
            if (ObjSeleccion != null)
            {
                if (e.Value == true)
                {
                    ObjSeleccion.b_SelectSi = false;
                    ObjSeleccion.b_SelectNo = true;
                    ObjSeleccion.b_SelectNoAplica = false;
                }
            }
        }
        /// <summary>
        /// Same pattern as above, selecting No aplica.
        /// </summary>
        private void RadioButton_CheckedChanged_2(object sender, CheckedChangedEventArgs e)
        {
            var ObjSeleccion = ((RadioButton)sender).BindingContext as Obj_vw_ROG_HGE_Pregunta;
            if (ObjSeleccion != null)
            {
                if (e.Value == true)
                {
                    ObjSeleccion.b_SelectSi = false;
                    ObjSeleccion.b_SelectNo = false;
                    ObjSeleccion.b_SelectNoAplica = true;
                }
            }
        }

        /// <summary>
        /// Inserts one answer per question under the header key, inside a single transaction. A
        /// question with neither Si nor No flagged falls to code 10, "N/A", so unanswered questions
        /// are saved as not applicable.
        /// </summary>
        private void Dxbtn_Registrar_Clicked(object sender, EventArgs e)
        {
            Cls_ROG_HGE objHGE = null;
            try
            {
                // The header must be inserted first, because its key is what every answer points
                // to.
                if (_iPkDatoInicial == 0)
                {
                    DisplayAlert("Registro Respuestas TuMoDeLo", "Debe tener inicializado el Diagnostico", "OK");
                    return;
                }
                objHGE = new Cls_ROG_HGE(App.BD.DatabasePath);
                objHGE.BeginTransaction();   // todas las respuestas o ninguna
                for (int i = 0; i < ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource).Count; i++)
                {
                    Obj_ROG_HGE_Respuestas objRes = new Obj_ROG_HGE_Respuestas();
                    objRes.i_Fk_HGE_Diagnostico = _iPkDatoInicial;
                    objRes.i_Fk_HGE_Pregunta = ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].i_Pk_HGE_Pregunta;
                    // Both diagnosis foreign keys receive the same header key.
                    objRes.i_Fk_PS_Diagnostico = _iPkDatoInicial;
                    if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].b_SelectSi == true)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 8;
                        objRes.vc_Respuesta = "Si";
                    }
                    else if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].b_SelectNo == true)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 9;
                        objRes.vc_Respuesta = "No";
                    }
                    else
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 10;
                        objRes.vc_Respuesta = "N/A";
                    }
                    objHGE.PS_TM_RespuestasIns(objRes);
                }
                objHGE.Commit();
                DisplayAlert("Registro Respuestas TuMoDeLo", "Respuestas Ingresadas Correctamente", "OK");
                // After the commit the page switches to update mode and reloads the answers. The
                // reload gives each question its new answer key, which the update handler needs.
                Dxbtn_Registrar.IsVisible = false;
                Dxbtn_ActualizarRes.IsVisible = true;
                CargarRespuestas();
            }
            catch (Exception)
            {
                // The null check covers a failure while creating the data object, before any
                // transaction has begun.
                objHGE?.Rollback();
                DisplayAlert("Error Respuestas TuMoDeLo", "Error al Registrar las Respuestas", "OK");
            }
        }

        /// <summary>
        /// Updates each question's answer using the answer key copied in CargarRespuestas, with the
        /// same flag-to-code mapping as registration. Each update is its own call; an exception
        /// stops the loop at that question and shows a generic alert.
        /// </summary>
        private void Dxbtn_ActualizarRes_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_ROG_HGE objHGE = new Cls_ROG_HGE(App.BD.DatabasePath);
                for (int i = 0; i < ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource).Count; i++)
                {
                    Obj_ROG_HGE_Respuestas objRes = new Obj_ROG_HGE_Respuestas();
                    objRes.i_Fk_HGE_Diagnostico = _iPkDatoInicial;
                    objRes.i_Fk_HGE_Pregunta = ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].i_Pk_HGE_Pregunta;
                    objRes.i_Fk_PS_Diagnostico = _iPkDatoInicial;
                    objRes.i_Pk_HGE_Respuestas = ((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].i_Pk_HGE_Respuestas;
                    if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].b_SelectSi == true)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 8;
                        objRes.vc_Respuesta = "Si";
                    }
                    else if (((List<Obj_vw_ROG_HGE_Pregunta>)cvlst_Preguntas.ItemsSource)[i].b_SelectNo == true)
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 9;
                        objRes.vc_Respuesta = "No";
                    }
                    else
                    {
                        objRes.i_FK_HGE_TipoRespuesta = 10;
                        objRes.vc_Respuesta = "N/A";
                    }
                    objHGE.PS_TM_RespuestasUpd(objRes);
                }
                DisplayAlert("Respuestas TuMoDeLo", "Respuestas Actualizadas Correctamente", "OK");
            }
            catch (Exception)
            {
                DisplayAlert("Error Respuestas TuMoDeLo", "Error al Actualizar las Respuestas", "OK");
            }
        }

        /// <summary>
        /// Inserts the diagnosis header from the date, agency and official pickers and the farm in
        /// _objRPF. A positive returned key counts as success and enables answer registration. A
        /// result of zero or less, or any exception such as a missing agency or official selection,
        /// resets the key to zero.
        /// </summary>
        private void Dxbtn_RegistrarInicial_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_PS_TM_Diagnostico objBDD = new Cls_PS_TM_Diagnostico(App.BD.DatabasePath);
                Obj_PS_TM_Diagnostico objSelec = new Obj_PS_TM_Diagnostico();
                objSelec.dt_FechaRegistro =(DateTime)Dxde_FechaInicio.Date;
                Obj_Agencia ObjAgencia = (Obj_Agencia)Dxcmb_Agencia.SelectedItem;
                objSelec.i_Fk_Agencia = ObjAgencia.iPk_Agencia;
                objSelec.i_Fk_Finca = _objRPF.iPk_Fincas;
                obj_NivelFuncionario obj_Funcionario =(obj_NivelFuncionario)Dxcmb_Funcionario.SelectedItem;
                objSelec.i_Fk_Funcionario = obj_Funcionario.i_Fk_Funcionario;

                // The data layer returns the new header key, stored both on the object and, on
                // success, in _iPkDatoInicial.
                objSelec.i_Pk_PS_Diagnostico = objBDD.PS_TM_DiagnosticoIns(objSelec);
                if (objSelec.i_Pk_PS_Diagnostico > 0)
                {
                    _iPkDatoInicial = objSelec.i_Pk_PS_Diagnostico;
                    DisplayAlert("Registro TuMoDeLo", "Registro Ingresado Correctamente", "OK");
                    Dxbtn_RegistrarInicial.IsVisible = false;
                    Dxbtn_ActualizarInicial.IsVisible = true;
                }
                else
                {
                    _iPkDatoInicial = 0;
                    DisplayAlert("Registro Diagnostico", "Error al Registrar el Diagnostico", "OK");
                }
            }
            catch (Exception)
            {
                _iPkDatoInicial = 0;
                DisplayAlert("Error Registro Diagnostico", "Error al Registrar el Diagnostico", "OK");
            }
        }

        /// <summary>
        /// Rewrites the header identified by _iPkDatoInicial with the current picker values; the
        /// boolean result from the data layer picks the message. The key is read from
        /// _iPkDatoInicial, not from _obj_TM, so in edit mode it must already hold the edited
        /// header's key.
        /// </summary>
        private void Dxbtn_ActualizarInicial_Clicked(object sender, EventArgs e)
        {
            try
            {
                Cls_PS_TM_Diagnostico objBDD = new Cls_PS_TM_Diagnostico(App.BD.DatabasePath);
                Obj_PS_TM_Diagnostico objSelec = new Obj_PS_TM_Diagnostico();
                objSelec.dt_FechaRegistro = (DateTime)Dxde_FechaInicio.Date;
                Obj_Agencia ObjAgencia = (Obj_Agencia)Dxcmb_Agencia.SelectedItem;
                objSelec.i_Fk_Agencia = ObjAgencia.iPk_Agencia;
                objSelec.i_Fk_Finca = _objRPF.iPk_Fincas;
                obj_NivelFuncionario obj_Funcionario = (obj_NivelFuncionario)Dxcmb_Funcionario.SelectedItem;
                objSelec.i_Fk_Funcionario = obj_Funcionario.i_Fk_Funcionario;

                objSelec.i_Pk_PS_Diagnostico = _iPkDatoInicial;
                if (objBDD.PS_TM_DiagnosticoUpd(objSelec) == true)
                {
                    DisplayAlert("Actualizar TuMoDeLo", "Registro Actualizado Correctamente", "OK");
                }
                else
                {
                    DisplayAlert("Actualizar TuMoDeLo", "Error al Actualizar el Diagnostico", "OK");
                }
            }
            catch (Exception)
            {
                DisplayAlert("Error Actualizar TuMoDeLo", "Error al Actualizar el Diagnostico", "OK");
            }
        }
    }
}
