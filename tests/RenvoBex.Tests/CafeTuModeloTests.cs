/*
 * Drives the coffee profile, coffee MRV and TuModelo pages as a user would, starting from the
 * downloaded farm list and checking the shown message, the grid rows and the stored rows. Small
 * helpers chain together: Abrir taps a button and asserts the new page type, Llenar sets editors
 * by name, Opcion finds a radio button in a question row, and Diagnostico combines them into the
 * register-then-answer sequence most diagnosis tests start with. Answers are only stored after
 * "Registrar Inicial", so the helpers keep that order. Sending requires a login and is checked
 * against the Sidnea database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XamarinForms.CollectionView;
using DevExpress.XamarinForms.DataGrid;
using DevExpress.XamarinForms.Editors;
using RenvoBex.CaldaNex;
using RenvoBex.CapaEntidad;
using RenvoBex.RPF;
using RenvoBex.TuModelo;
using SQLite;
using Xamarin.Forms;
using Xunit;
using static RenvoBex.Tests.Telefono;

namespace RenvoBex.Tests
{
    /// <summary>Perfil de café (CaldaNex), MRV de café y TuModelo, desde el listado de fincas.</summary>
    public class CafeTuModeloTests
    {
        static RPF_ListadoFincaProductor Finca() => Telefono.FincaDescargada();

        /// <summary>
        /// Fails the test with the actual page type if the tap did not navigate to a page of type
        /// T, and returns it typed so callers can reach its controls.
        /// </summary>
        static T Abrir<T>(Page p, string boton) where T : Page
        {
            Tocar(p, boton);
            return Assert.IsType<T>(Application.CurrentPage);
        }

        /// <summary>
        /// Compares only the most recent message, so earlier dialogs in the same step are not
        /// checked.
        /// </summary>
        static void Vio(string mensaje) => Assert.Equal(mensaje, Ultima);

        // Lo que el usuario escribe o elige: número, índice, marca, texto o fecha.
        static void Llenar(Page p, params (string Control, object Valor)[] valores)
        {
            // Values are applied in order, so a later pair for the same control wins.
            foreach (var (n, v) in valores)
                switch (p.FindByName(n))
                {
                    // Convert.ToDecimal accepts ints and decimals alike, so callers can write 18
                    // or 2.5m.
                    case NumericEdit e: e.Value = Convert.ToDecimal(v); break;
                    // The other cases unbox directly, so the value must be exactly int, bool,
                    // string or DateTime, or an InvalidCastException is thrown. A name that
                    // resolves to none of these editors, or to nothing, is silently skipped.
                    case ComboBoxEdit e: e.SelectedIndex = (int)v; break;
                    case CheckEdit e: e.IsChecked = (bool)v; break;
                    case TextEdit e: e.Text = (string)v; break;
                    case DateEdit e: e.Date = (DateTime)v; break;
                }
        }
        /// <summary>
        /// The year is fixed, so expected dates in the assertions can be written as Dia(mes, dia)
        /// too.
        /// </summary>
        static DateTime Dia(int mes, int dia) => new DateTime(2025, mes, dia);

        // El botón de opción con ese texto en la fila de la lista de preguntas.
        static RadioButton Opcion(Page p, int fila, string texto)
            => Elementos(p.Control<CollectionView>("cvlst_Preguntas").RowViews[fila]).OfType<RadioButton>().Single(r => (string)r.Content == texto);

        // "Registrar Inicial" con la fecha dada y, si hay respuestas, "Registrar Evaluación"; deja la página abierta.
        static Page Diagnostico<T>(Page lista, DateTime fecha, params (int Fila, string Texto)[] respuestas) where T : Page
        {
            var p = Abrir<T>(lista, "Dxbtn_Diagnostico");
            Llenar(p, ("Dxde_FechaInicio", fecha));
            Tocar(p, "Dxbtn_RegistrarInicial");
            Vio("Registro Ingresado Correctamente");
            // Pairs for the same row are applied in order, so (6, "SI") then (6, "N/A") leaves N/A
            // checked.
            foreach (var r in respuestas) Opcion(p, r.Fila, r.Texto).IsChecked = true;
            // Without answers the page is left after the inicial registration only, with nothing
            // submitted.
            if (respuestas.Length > 0) Tocar(p, "Dxbtn_Registrar");
            return p;
        }

        [Fact]
        public void PerfilCafe_SeRegistraSeContestaYMuestraNotaYCategoria()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            Tocar(Abrir<NC_DiagnosticoPreguntas>(op, "Dxbtn_Diagnostico"), "Dxbtn_RegistrarInicial");
            // The date was never set, so the registration must fail.
            Vio("Error al Registrar el Diagnostico");   // sin fecha
            // Returns to the options page so the next Diagnostico opens a fresh question page.
            Application.CurrentPage.Navigation.PopAsync();

            // Fertilización: un SI y un NO (10 de 20); el beneficiado pasa de SI a N/A; lo no contestado queda N/A
            var p = Diagnostico<NC_DiagnosticoPreguntas>(op, Dia(3, 10), (0, "SI"), (1, "NO"), (6, "SI"), (6, "N/A"));
            Vio("Respuestas Ingresadas Correctamente");
            // The last choice for row 6 must stay checked after saving.
            Assert.True(Opcion(p, 6, "N/A").IsChecked);

            Tocar(p, "Dxbtn_Resultado");
            // With these answers the result label must read 90 and the category MUY BUENO.
            Assert.Equal("RESULTADO FINAL: 90 CATEGORIA: MUY BUENO", p.Control<Label>("lb_ResultadoFinal").Text);
            p.Navigation.PopAsync();
            var fila = Filas<Obj_NC_Diagnostico>(op, "Dxgv_Diagnostico")[0];
            // The grid row carries both the chosen date and the same 90 grade, so the grade is
            // stored and not only shown.
            Assert.Equal((Dia(3, 10), 90m), (fila.dt_FechaRegistro, fila.dNota));
        }

        [Fact]
        public void PerfilCafe_SeModificaConSusRespuestasYSeElimina()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            Diagnostico<NC_DiagnosticoPreguntas>(op, Dia(3, 10), (0, "SI"), (1, "NO")).Navigation.PopAsync();
            var grid = Elegir(op, "Dxgv_Diagnostico");

            var p = Abrir<NC_DiagnosticoPreguntas>(op, "Dxbtn_DiagnosticoModificar");
            // Reopening in modify mode must reload the saved answers, not the defaults.
            Assert.True(Opcion(p, 1, "NO").IsChecked);   // respuestas guardadas
            // Turning the only NO into SI raises the stored grade from 90 to 100, as asserted
            // below.
            Opcion(p, 1, "SI").IsChecked = true;
            Tocar(p, "Dxbtn_ActualizarRes");
            Vio("Respuestas Actualizadas Correctamente");
            Llenar(p, ("Dxde_FechaInicio", Dia(3, 12)));
            Tocar(p, "Dxbtn_ActualizarInicial");
            Vio("Registro Actualizado Correctamente");
            p.Navigation.PopAsync();
            var fila = Filas<Obj_NC_Diagnostico>(op, "Dxgv_Diagnostico")[0];
            // The date change and the answer change both land on the same row, which stays first
            // in the grid.
            Assert.Equal((Dia(3, 12), 100m), (fila.dt_FechaRegistro, fila.dNota));

            grid.SelectedItem = fila;
            // The confirmation answer must be set before the tap that opens the dialog.
            Telefono.Responder("Aceptar");
            Tocar(op, "Dxbtn_DiagnosticoEliminar");
            Vio("Registro Eliminado Correctamente");
            Assert.Equal(0, grid.RowCount);
            // Deleting the diagnosis must also remove its answers from the shared answers table.
            Assert.Equal(0, Cuenta<int>(App.BD.DatabasePath, "select count(*) from ROG_HGE_Respuestas"));
        }

        // Sin "Registrar Inicial" las respuestas no se guardan; un "Actualizar Inicial" fallido no suelta el registro.
        static void SinInicialYActualizacionFallida<T>(Page lista, DateTime fecha) where T : Page
        {
            var p = Abrir<T>(lista, "Dxbtn_Diagnostico");
            Opcion(p, 0, "SI").IsChecked = true;
            // No inicial record exists on this fresh page, so saving answers must be refused.
            Tocar(p, "Dxbtn_Registrar");
            Vio("Debe tener inicializado el Diagnostico");
            // The refusal must also leave the answers table empty, not just show the message.
            Assert.Equal(0, Cuenta<int>(App.BD.DatabasePath, "select count(*) from ROG_HGE_Respuestas"));
            p.Navigation.PopAsync();

            // Registered two days early so that the later successful update can be told apart by
            // its date, for example 3/10 becoming 3/12.
            Diagnostico<T>(lista, fecha.AddDays(-2), (0, "SI")).Navigation.PopAsync();
            Elegir(lista, "Dxgv_Diagnostico");
            p = Abrir<T>(lista, "Dxbtn_DiagnosticoModificar");
            Llenar(p, ("Dxcmb_Direccion", 1));   // otra región: la agencia queda sin elegir
            Tocar(p, "Dxbtn_ActualizarInicial");
            Vio("Error al Actualizar el Diagnostico");
            // Restoring region index 0 first refills the agency list, so the agency is chosen
            // after it and the date is set last.
            Llenar(p, ("Dxcmb_Direccion", 0), ("Dxcmb_Agencia", 0), ("Dxde_FechaInicio", fecha));
            Tocar(p, "Dxbtn_ActualizarInicial");
            Vio("Registro Actualizado Correctamente");
            p.Navigation.PopAsync();
        }

        [Fact]
        public void PerfilCafe_SinInicialNoGuardaRespuestasYTrasUnErrorSeActualizaElMismo()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            SinInicialYActualizacionFallida<NC_DiagnosticoPreguntas>(op, Dia(3, 12));
            // Row 0 holds the updated date, showing that the failed update did not detach the
            // record and that the retry changed that same row.
            Assert.Equal(Dia(3, 12), Filas<Obj_NC_Diagnostico>(op, "Dxgv_Diagnostico")[0].dt_FechaRegistro);
        }

        [Fact]
        public void TuModelo_SinInicialNoGuardaRespuestasYTrasUnErrorSeActualizaElMismo()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            SinInicialYActualizacionFallida<TM_DiagnosticoPreguntas>(tm, Dia(5, 9));
            Assert.Equal(Dia(5, 9), Filas<Obj_PS_TM_Diagnostico>(tm, "Dxgv_Diagnostico")[0].dt_FechaRegistro);
        }

        // Envía la fila 0 de la lista: confirma y se autentica con la clave dada.
        static void Enviar(Page lista, string clave)
        {
            // Selects the first row, because sending works on the selected diagnosis.
            Elegir(lista, "Dxgv_Diagnostico");
            Telefono.Responder("Aceptar");
            Tocar(lista, "Dxbtn_DiagnostivoEnviar");
            // The send asks for credentials again; the user is fixed and only the key varies.
            Telefono.IniciarSesion("jperez", clave);
        }

        [Fact]
        public void PerfilCafe_SeEnviaASidneaUnaSolaVez()
        {
            var op = Abrir<NC_Opciones>(Finca(), "Dxbtn_CaldaNex");
            Diagnostico<NC_DiagnosticoPreguntas>(op, Dia(4, 1), (0, "NO")).Navigation.PopAsync();
            // A wrong key must stop the send before anything reaches Sidnea.
            Enviar(op, "otra");
            Vio("Error al verificar su Usuario y Clave");
            Enviar(op, "Clave123");
            // The message carries the id assigned on the Sidnea side, which is 1 in a fresh
            // database.
            Vio("Datos Enviados Correctamente ID Evaluación Perfil = 1");

            // The grid row stores the Sidnea id after sending, and that id is used to find the
            // sent records.
            int id = Filas<Obj_NC_Diagnostico>(op, "Dxgv_Diagnostico")[0].i_Pk_NC_DiagnosticoQUARITEC;
            string sidnea = Telefono.Sidnea.DatabasePath;
            // The farm is 11, the same farm FincaDescargada leaves on the list.
            Assert.Equal(1, Cuenta<int>(sidnea, "select count(*) from NC_Diagnostico where i_Pk_NC_Diagnostico = ? and i_Fk_Finca = 11", id));
            // The NO answer is stored in Sidnea as the text 'No', keyed by the same diagnosis id.
            Assert.Equal(1, Cuenta<int>(sidnea, "select count(*) from NC_Respuestas where i_Fk_NC_PerfilProductor = ? and vc_Respuesta = 'No'", id));

            // Sending the same row again must be refused, so Sidnea never gets a duplicate.
            Enviar(op, "Clave123");
            Vio("EL registro seleccionado ya fue enviado anteriormente");
        }

        static NC_ListaCaldaNex CafeMRV() => Abrir<NC_ListaCaldaNex>(Finca(), "Dxbtn_CaldaNexMRV");

        [Fact]
        public void CafeMRV_DatoInicialApareceEnLaListaDeLaFinca()
        {
            var fincas = Finca();
            var lista = Abrir<NC_ListaCaldaNex>(fincas, "Dxbtn_CaldaNexMRV");
            var p = Abrir<NC_DatoInicial>(lista, "Dxbtn_Nuevo");
            Llenar(p, ("Dxde_FechaInicio", Dia(6, 1)), ("Dxne_Year", 2025));
            Tocar(p, "Dxbtn_Registrar");
            // Date and year are set but fanegas are not, so the registration must fail.
            Vio("Error al Registrar");   // sin fanegas
            Llenar(p, ("Dxne_Fanegas", 35.5m));
            Tocar(p, "Dxbtn_Registrar");
            Vio("Registro Ingresado Correctamente");
            // On success the page closes itself and returns to the list, unlike the diagnosis
            // pages, which stay open.
            Assert.Same(lista, Application.CurrentPage);
            var fila = Filas<Obj_NC_DatoInicial>(lista, "Dxgv_CaldaNex")[0];
            // Farm and agency are not typed by the user: the record takes the selected farm and
            // the agency of the current session.
            Assert.Equal((11, 2025, 35.5m, App.Obj_SysP.i_Fk_AgenciaActual), (fila.i_Fk_Finca, fila.i_Year, fila.d_Fanegas, fila.i_Fk_Agencia));

            // el botón MRV del perfil de café abre la lista de la misma finca
            lista.Navigation.PopAsync();
            // Selects the farm row again before opening the options, since the options page works
            // on the selected farm.
            Elegir(fincas, "Dxgv_PlanFincas");
            var op = Abrir<NC_Opciones>(fincas, "Dxbtn_CaldaNex");
            // The one row registered above shows up through this second route too, so both routes
            // list the same farm.
            Assert.Equal(1, Abrir<NC_ListaCaldaNex>(op, "Dxbtn_MRV").Control<DataGridView>("Dxgv_CaldaNex").RowCount);
        }

        [Fact]
        public void CafeMRV_CicloDeFertilizacionSeGuardaYSeLista()
        {
            var p = Abrir<NC_CicloFertilizacion>(CafeMRV(), "Dxbtn_Ciclos");
            Llenar(p, ("Dxcmb_Ciclo", 0), ("Dxcmb_TipoFerlizacion", 1), ("Dxcmb_CasaComercial", 0), ("Dxne_Nitrogeno", 18), ("Dxne_Fosforo", 5), ("Dxne_Potasio", 15),
                ("Dxne_Calcio", 6), ("Dxne_Magnesio", 2), ("Dxne_Boro", 0), ("Dxne_Azufre", 0), ("Dxne_Area", 2.5m), ("Dxne_Sacos", 20));
            Tocar(p, "Dxbtn_Registrar");
            // All values except the date are filled, so only the missing date can cause the
            // failure.
            Vio("Error al Registrar el Ciclo");   // sin fecha
            Llenar(p, ("Dxde_FechaRegistro", Dia(5, 15)));
            Tocar(p, "Dxbtn_Registrar");
            Vio("Registro Ingresado Correctamente");
            var fila = Filas<Obj_NC_CicloFertilizacion>(p, "Dxgv_Ciclos")[0];
            // The text columns come from the chosen combo indexes, and farm 11 comes from the
            // selected farm.
            Assert.Equal(("Primer Ciclo", "18-5-15-6-2", "Fertica", 2.5m, 20m, 11), (fila.vc_Ciclo, fila.vc_TipoFertilizacion, fila.vc_CasaComercial, fila.d_Area, fila.d_Sacos, fila.i_Fk_Finca));
        }

        // Abre la página, la llena, pulsa "Registrar" y vuelve; da la primera fila de su cuadrícula.
        static object Registrar(Page lista, string boton, string grid, params (string, object)[] valores)
        {
            // Taps on the list page and takes whatever page opens, without checking its type.
            Tocar(lista, boton);
            var p = Application.CurrentPage;
            Llenar(p, valores);
            Tocar(p, "Dxbtn_Registrar");
            // The page is left right after registering, but its grid is still read below from the
            // same page object.
            p.Navigation.PopAsync();
            // Returns object, so each caller casts to the row type it expects; a wrong type throws
            // InvalidCastException.
            return Filas<object>(p, grid)[0];
        }

        [Fact]
        public void CafeMRV_EncaladoArbolesYBPAsSeGuardanYSeListan()
        {
            var lista = CafeMRV();
            var e = (Obj_NC_Encalados)Registrar(lista, "Dxbtn_Encalados", "Dxgv_Encalados",
                ("Dxne_Cantidad", 1), ("Dxtxt_CasaComercial", "Holcim"), ("Dxcmb_Formula", 1), ("Dxne_AreaAplicada", 2), ("Dxne_CantidadSacos", 40));
            Vio("Registro Ingresado Correctamente");
            // Formula index 1 must resolve to its label; area comes back as decimal and the bag
            // count as int.
            Assert.Equal(("Cal dolomita", "Holcim", 2m, 40, 11), (e.vc_Formula, e.vc_CasaComercial, e.d_Area, e.i_Cantidad, e.i_Fk_Finca));

            var a = (Obj_NC_Arboles)Registrar(lista, "Dxbtn_Arboles", "Dxgv_Arboles", ("Dxcmb_Especie", 0), ("Dxne_Cantidad", 80), ("Dxne_Edad", 6), ("Dxchk_Capacidad", true));
            Vio("Arbol Registrado Correctamente");
            // This page confirms with its own message, unlike the other two registrations.
            Assert.Equal(("Poró (Erythrina sp.)", 80, 6, true), (a.vc_Especie, a.i_Cantidad, a.i_Edad, a.b_Capacidad));

            var b = (Obj_NC_BPAs)Registrar(lista, "Dxbtn_BPAs", "Dxgv_BPAs", ("Dxchk_1", true), ("Dxchk_3", true));
            Vio("Registro Ingresado Correctamente");
            // Dxchk_1 and Dxchk_3 map to the first and third flags, and the unchecked boxes stay
            // false.
            Assert.Equal((true, false, true, false), (b.b_AnalisisSuelo, b.b_FertilizaProduccion, b.b_ManejoTejidos, b.b_MuestreoPlagas));
        }

        /// <summary>
        /// One answer-type id per TuModelo answer row, in question order; the filter on
        /// i_Fk_PS_Diagnostico keeps coffee-profile answers out.
        /// </summary>
        static string RespuestasTM() => string.Join(",", new SQLiteConnection(App.BD.DatabasePath)
            .QueryScalars<int>("select i_FK_HGE_TipoRespuesta from ROG_HGE_Respuestas where i_Fk_PS_Diagnostico > 0 order by i_Fk_HGE_Pregunta"));

        [Fact]
        public void TuModelo_SeRegistraSeContestaYSeCorrigeEnSeguida()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            var p = Diagnostico<TM_DiagnosticoPreguntas>(tm, Dia(5, 2), (0, "SI"), (1, "NO"), (2, "No Aplica"), (3, "SI"));
            Vio("Respuestas Ingresadas Correctamente");
            // With SI, NO, No Aplica and SI on rows 0 to 3, the ids read 8, 9, 10, 8, and the two
            // unanswered rows are stored as 10, the same id as No Aplica.
            Assert.Equal("8,9,10,8,10,10", RespuestasTM());
            Opcion(p, 3, "NO").IsChecked = true;   // corrige sin salir de la página
            Tocar(p, "Dxbtn_ActualizarRes");
            // Only the fourth id changes from 8 to 9, so the update rewrites answers in place
            // rather than adding rows.
            Assert.Equal("8,9,10,9,10,10", RespuestasTM());
            p.Navigation.PopAsync();
            Assert.Equal(Dia(5, 2), Filas<Obj_PS_TM_Diagnostico>(tm, "Dxgv_Diagnostico")[0].dt_FechaRegistro);
        }

        [Fact]
        public void TuModelo_SeModificaConSusRespuestasYSeElimina()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            Diagnostico<TM_DiagnosticoPreguntas>(tm, Dia(5, 2), (0, "SI")).Navigation.PopAsync();
            var grid = Elegir(tm, "Dxgv_Diagnostico");

            var p = Abrir<TM_DiagnosticoPreguntas>(tm, "Dxbtn_DiagnosticoModificar");
            Assert.True(Opcion(p, 0, "SI").IsChecked);
            Opcion(p, 0, "No Aplica").IsChecked = true;
            Tocar(p, "Dxbtn_ActualizarRes");
            Vio("Respuestas Actualizadas Correctamente");
            Llenar(p, ("Dxde_FechaInicio", Dia(5, 9)));
            Tocar(p, "Dxbtn_ActualizarInicial");
            Vio("Registro Actualizado Correctamente");
            // After No Aplica replaces the single SI, all six answers read 10.
            Assert.Equal("10,10,10,10,10,10", RespuestasTM());
            p.Navigation.PopAsync();
            Assert.Equal(Dia(5, 9), Filas<Obj_PS_TM_Diagnostico>(tm, "Dxgv_Diagnostico")[0].dt_FechaRegistro);

            Elegir(tm, "Dxgv_Diagnostico");
            Telefono.Responder("Aceptar");
            Tocar(tm, "Dxbtn_DiagnosticoEliminar");
            Vio("Registro Eliminado Correctamente");
            // The deletion empties the grid and removes every TuModelo answer, so the joined id
            // list is empty.
            Assert.Equal((0, ""), (grid.RowCount, RespuestasTM()));
        }

        [Fact]
        public void TuModelo_SeEnviaASidnea()
        {
            var tm = Abrir<TM_ListadoDiagnostico>(Finca(), "Dxbtn_TuModelo");
            Diagnostico<TM_DiagnosticoPreguntas>(tm, Dia(5, 2), (0, "SI"), (1, "NO")).Navigation.PopAsync();
            Enviar(tm, "Clave123");
            Vio("Datos Enviados Correctamente ID Diagnostico Tu-MoDeLo = 1");

            int id = Filas<Obj_PS_TM_Diagnostico>(tm, "Dxgv_Diagnostico")[0].i_Pk_PS_DiagnosticoQUARITEC;
            string sidnea = Telefono.Sidnea.DatabasePath;
            // The sent diagnosis records the user who logged in for the send.
            Assert.Equal(1, Cuenta<int>(sidnea, "select count(*) from PS_TM_Diagnostico where i_Pk_PS_Diagnostico = ? and vc_Usuario = 'jperez'", id));
            Assert.Equal(1, Cuenta<int>(sidnea, "select count(*) from PS_TM_Respuestas where i_Fk_PS_Diagnostico = ? and vc_Respuesta = 'No'", id));
        }
    }
}
