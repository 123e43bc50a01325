/*
 * Xamarin.Forms page that creates or edits an Obj_PA_PuenteAgro record in the local database. The
 * parameterless constructor fills the regional direction, agency and officer pickers, preselecting
 * the values in App.Obj_SysP, and shows the start button. The other constructor takes an existing
 * record, fills the same pickers with that record's values and shows the update button. Changing
 * the direction reloads the agency list for that direction. Both save paths turn the picker texts
 * back into records through the Cls_ data classes, write the record, show an alert and close the
 * page.
 */
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenvoBex.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PAInicial : ContentPage
    {
        /// <summary>
        /// Record being edited. Only the second constructor sets it, so it is null in create mode,
        /// and ActualizarDatos and CargarDatos need it set.
        /// </summary>
        public Obj_PA_PuenteAgro obj_PAE;
        public PAInicial()
        {
            InitializeComponent();
            CargarCombo();
            // Which button is visible decides which save path the user can reach: insert here,
            // update in the other constructor.
            btn_Iniciar.IsVisible = true;
            btn_Actualizar.IsVisible = false;
        }
        public PAInicial(Obj_PA_PuenteAgro obj_PA)
        {
            InitializeComponent();
            // Must be assigned before CargarDatos, which reads the key, agency and officer from
            // it.
            obj_PAE = obj_PA;
            CargarDatos();
            btn_Iniciar.IsVisible = false;
            btn_Actualizar.IsVisible = true;
        }

        private async void btn_Iniciar_Clicked(object sender, EventArgs e)
        {
            // If any of the three pickers has no selection, the click does nothing and shows no
            // message.
            if (cmb_DirecionRegional.SelectedItem == null || cmb_Agencia.SelectedItem == null || cmb_Funcionario.SelectedItem == null)
                return;

            Obj_PA_PuenteAgro Obj_PAL = new Obj_PA_PuenteAgro();
            Obj_Agencia Obj_A = new Obj_Agencia();
            Obj_DireccionRegional Obj_DRegio = new Obj_DireccionRegional();
            obj_NivelFuncionario obj_Fun = new obj_NivelFuncionario();

            Cls_Agencia cslAg = new Cls_Agencia(App.BD.DatabasePath);
            Cls_DireccionRegional cslDir = new Cls_DireccionRegional(App.BD.DatabasePath);
            Cls_PA_PuenteAgro cslPaLoc = new Cls_PA_PuenteAgro(App.BD.DatabasePath);
            Cls_NivelFuncionario cslFun = new Cls_NivelFuncionario(App.BD.DatabasePath);

            cslDir.ObtenerDireccionRegional(cmb_DirecionRegional.SelectedItem.ToString());
            Obj_A = cslAg.ObtenerAgencia(cmb_Agencia.SelectedItem.ToString());
            // Officer items are built as cedula, a dash, then full name, so the first part is the
            // cedula used for the lookup; for example "123-Ana Solis" gives "123".
            string[] info = cmb_Funcionario.SelectedItem.ToString().Split('-');
            obj_Fun = cslFun.ObtenerNivelFuncionario(info[0].ToString());
            // A new record takes the date from the date picker, the fixed dependency "MAG" and the
            // state "Parcial". The registering user is the selected officer's vc_UsuarioAD.
            Obj_PAL.dt_FechaRegistro = dt_Fecha.Date;
            Obj_PAL.i_Fk_Agencia = Obj_A.iPk_Agencia;
            Obj_PAL.i_Fk_Funcionario = obj_Fun.i_Fk_Funcionario;
            Obj_PAL.vc_Dependencia = "MAG";
            Obj_PAL.vc_Estado = "Parcial";
            Obj_PAL.vc_UsuarioRegistra = obj_Fun.vc_UsuarioAD;
            cslPaLoc.ObtenerPA_PuenteAgro();
            // The insert returns the new key. The page confirms and closes only when that key is
            // positive; otherwise it stays open with no message.
            Obj_PAL.i_Pk_PuenteAgro = cslPaLoc.PA_PuenteAgroIns(Obj_PAL);

            if (Obj_PAL.i_Pk_PuenteAgro > 0)
            {
                await DisplayAlert("Puente Agro", "Puente Agro Local #" + Obj_PAL.i_Pk_PuenteAgro.ToString() + " Iniciado Correctamente", "OK");
                await Navigation.PopAsync();
            }
        }

        /// <summary>
        /// Resolves agency and officer from the picker texts the same way the insert does, but only
        /// replaces the agency, the officer and the registering user on obj_PAE. Every other field
        /// keeps the value loaded with the record. Any exception in this method ends in the "Error
        /// al Actualizar" alert, and the page then stays open.
        /// </summary>
        private async void ActualizarDatos()
        {
            try
            {
                Obj_Agencia Agencia = new Obj_Agencia();
                Obj_DireccionRegional DirReg = new Obj_DireccionRegional();
                Cls_Agencia cslAgen = new Cls_Agencia(App.BD.DatabasePath);
                Cls_DireccionRegional cslDirReg = new Cls_DireccionRegional(App.BD.DatabasePath);
                obj_NivelFuncionario __Usuario = new obj_NivelFuncionario();

                Agencia = cslAgen.ObtenerAgencia(cmb_Agencia.SelectedItem.ToString());
                cslDirReg.ObtenerDireccionRegional(cmb_DirecionRegional.SelectedItem.ToString());
                string[] Info = cmb_Funcionario.SelectedItem.ToString().Split('-');
                Cls_NivelFuncionario clsUsu = new Cls_NivelFuncionario(App.BD.DatabasePath);
                __Usuario = clsUsu.ObtenerNivelFuncionario(Info[0].ToString());
                obj_PAE.i_Fk_Agencia = Agencia.iPk_Agencia;
                obj_PAE.i_Fk_Funcionario = __Usuario.i_Fk_Funcionario;
                obj_PAE.vc_UsuarioRegistra = __Usuario.vc_UsuarioAD;
                Cls_PA_PuenteAgro cslPA_Loc = new Cls_PA_PuenteAgro(App.BD.DatabasePath);
                cslPA_Loc.PA_PuenteAgroUpd(obj_PAE);
                await DisplayAlert("Puente Agro", "Puente Agro Local #" + obj_PAE.i_Pk_PuenteAgro.ToString() + " Actualizado Correctamente", "OK");
                await Navigation.PopAsync();
            }
            catch { await DisplayAlert("Error", "Error al Actualizar", "OK"); }

        }

        /// <summary>
        /// Fills the pickers only when the record has a positive key; otherwise they stay empty.
        /// Exceptions are swallowed, so a failed lookup leaves the pickers partly filled.
        /// </summary>
        private void CargarDatos()
        {
            try
            {
                if (obj_PAE.i_Pk_PuenteAgro > 0)
                {
                    Cls_NivelFuncionario clsFun = new Cls_NivelFuncionario(App.BD.DatabasePath);
                    // Each officer's item index equals its list index, because items are added in
                    // the same loop that checks the match. This lets SelectedIndex be set
                    // directly.
                    List<obj_NivelFuncionario> __Usuario = clsFun.ObtenerNivelFuncionario();
                    for (int ix = 0; ix < __Usuario.Count; ix++)
                    {
                        cmb_Funcionario.Items.Add(__Usuario[ix].vc_Cedula + "-" + __Usuario[ix].NombreCompleto);
                        if (obj_PAE.i_Fk_Funcionario == __Usuario[ix].i_Fk_Funcionario)
                        {
                            cmb_Funcionario.SelectedIndex = ix;
                        }
                    }
                    Cls_Agencia cslAg = new Cls_Agencia(App.BD.DatabasePath);
                    Obj_Agencia Obj_A = new Obj_Agencia();
                    // The agency is looked up by id to learn its regional direction. That
                    // direction chooses both the preselected direction and the agencies listed
                    // below.
                    Obj_A = cslAg.ObtenerAgenciaID(obj_PAE.i_Fk_Agencia);
                    List<Obj_Agencia> Obj_Ag = cslAg.ObtenerAgencia(Obj_A.iFk_DireccionRegional);
                    Cls_DireccionRegional cslDir = new Cls_DireccionRegional(App.BD.DatabasePath);
                    List<Obj_DireccionRegional> Obj_DRegio = cslDir.ObtenerDireccionRegional();

                    for (int i1 = 0; i1 < Obj_DRegio.Count; i1++)
                    {
                        cmb_DirecionRegional.Items.Add(Obj_DRegio[i1].vc_NombreDireccion);
                        if (Obj_A.iFk_DireccionRegional == Obj_DRegio[i1].iPk_Direccion)
                        {
                            cmb_DirecionRegional.SelectedIndex = i1;
                        }
                    }
                    // Cleared first so that the picker holds only the agencies of this record's
                    // direction, whatever it held before.
                    cmb_Agencia.Items.Clear();
                    for (int i1 = 0; i1 < Obj_Ag.Count; i1++)
                    {
                        cmb_Agencia.Items.Add(Obj_Ag[i1].vc_NombreAgencia);
                        if (Obj_A.iPk_Agencia == Obj_Ag[i1].iPk_Agencia)
                        {
                            cmb_Agencia.SelectedIndex = i1;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Create-mode fill. The preselections come from the current direction, agency and user in
        /// App.Obj_SysP. Exceptions are swallowed, leaving the pickers as far as they got.
        /// </summary>
        private void CargarCombo()
        {
            try
            {
                Cls_DireccionRegional cslDir = new Cls_DireccionRegional(App.BD.DatabasePath);
                List<Obj_DireccionRegional> Obj_DRegio = cslDir.ObtenerDireccionRegional();

                for (int i = 0; i < Obj_DRegio.Count; i++)
                {
                    cmb_DirecionRegional.Items.Add(Obj_DRegio[i].vc_NombreDireccion);
                    if (App.Obj_SysP.i_Fk_DireccionActual == Obj_DRegio[i].iPk_Direccion)
                    {
                        cmb_DirecionRegional.SelectedIndex = i;
                    }
                }
                Cls_Agencia cslAg = new Cls_Agencia(App.BD.DatabasePath);
                // Agencies are loaded from the stored current direction id, not from the direction
                // picker's selection.
                List<Obj_Agencia> Obj_Ag = cslAg.ObtenerAgencia(App.Obj_SysP.i_Fk_DireccionActual);
                cmb_Agencia.Items.Clear();
                for (int i = 0; i < Obj_Ag.Count; i++)
                {
                    cmb_Agencia.Items.Add(Obj_Ag[i].vc_NombreAgencia);
                    // The inner try lets a failed comparison skip only that item's selection. The
                    // rest of the agencies are still added.
                    try
                    {
                        if (App.Obj_SysP.i_Fk_AgenciaActual == Obj_Ag[i].iPk_Agencia)
                        {
                            cmb_Agencia.SelectedIndex = i;
                        }
                    }
                    catch { }
                }

                Cls_NivelFuncionario clsFun = new Cls_NivelFuncionario(App.BD.DatabasePath);
                List<obj_NivelFuncionario> __Usuario = clsFun.ObtenerNivelFuncionario();
                for (int ix = 0; ix < __Usuario.Count; ix++)
                {
                    cmb_Funcionario.Items.Add(__Usuario[ix].vc_Cedula + "-" + __Usuario[ix].NombreCompleto);
                    if (App.Obj_SysP.i_Fk_UsuarioActual == __Usuario[ix].i_Fk_Funcionario)
                    {
                        cmb_Funcionario.SelectedIndex = ix;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Looks up the selected direction by its display name. Its key then selects the agencies
        /// that fill the agency picker.
        /// </summary>
        private void cmb_DirecionRegional_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cls_DireccionRegional cslDirecion = new Cls_DireccionRegional(App.BD.DatabasePath);
            Obj_DireccionRegional DR = new Obj_DireccionRegional();
            DR = cslDirecion.ObtenerDireccionRegional(cmb_DirecionRegional.SelectedItem.ToString());
            Cls_Agencia cslAgencia = new Cls_Agencia(App.BD.DatabasePath);
            List<Obj_Agencia> Agencia = cslAgencia.ObtenerAgencia();
            List<Obj_Agencia> Agencia2 = cslAgencia.ObtenerAgencia(DR.iPk_Direccion);
            // Clearing the items also drops any agency selection. The user has to pick an agency
            // again before saving.
            cmb_Agencia.Items.Clear();
            for (int i1 = 0; i1 < Agencia2.Count; i1++)
            {
                cmb_Agencia.Items.Add(Agencia2[i1].vc_NombreAgencia);
            }

        }

        private void btn_Actualizar_Clicked(object sender, EventArgs e)
        {
            // ActualizarDatos reports its own errors through the alert in its catch block.
            try { ActualizarDatos(); } catch { }
        }
    }
}
