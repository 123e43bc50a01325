/*
 * Checks the local database the app creates at startup. Every catalog query the pages use must
 * return rows, a few ids the pages rely on must exist, and the views must join inserted rows to
 * their catalog labels. Both tests call Telefono.Arrancar first and then build each data class on
 * App.BD.DatabasePath, so they depend on startup having created that file.
 */
using System.Collections;
using System.Linq;
using RenvoBex.CapaDatos;
using RenvoBex.CapaEntidad;
using Xunit;

namespace RenvoBex.Tests
{
    /// <summary>La base local que trae la app (Assets/RenvoBex.sql), creada en el primer inicio.</summary>
    public class BaseLocalTests
    {
        [Fact]
        public void CadaCatalogoQueLeeUnaPaginaTraeFilas()
        {
            // Must run before App.BD is read, since the path below comes from the database opened
            // at startup.
            Telefono.Arrancar();
            string bd = App.BD.DatabasePath;
            // Every data class takes the same file path, so all of them query the one database
            // just created.
            var se = new Cls_SE_Cat(bd); var rub = new Cls_Rubros(bd); var ng = new Cls_NG_Cat(bd); var ubi = new Cls_Ubicaciones(bd);
            var fin = new Cls_VariosFinca(bd); var hog = new Cls_VariosHogar(bd); var act = new Cls_VariosAct(bd);
            var sa = new Cls_VariosServicioApoyo(bd); var preg = new Cls_vw_ROG_HGE_Pregunta(bd);
            // Arguments such as 1, 2, 203, 8 and 7 are the parent keys the pages pass, so each
            // list also proves that the parent key has children.
            IList[] listas =
            {
                // PAInicial, RegistroAT, MRVInicial
                new Cls_DireccionRegional(bd).ObtenerDireccionRegional(), se.Cat_SE_AccionSel(), se.Cat_SE_TecnicaSel(1),
                rub.ObtenerPlanAT(), rub.ObtenerRubroPlanAT(1), new Cls_Cat_ActividadUnidadPecuaria(bd).Cat_ActividadUnidadPecuariaSelTipo(1),
                // MEmisiones, MRemociones
                new Cls_NG_ComposicionHato(bd).Cat_TipoHatoSel(), ng.Cat_EspeciePastoSel(), ng.Cat_NG_FertilizanteSelTipo("Completa"),
                ng.Cat_NG_FertilizanteSelTipo("Otra"), ng.NG_Cat_TipoArbolSel(), ng.NG_Cat_TipoPodaSel(), ng.NG_Cat_TipoFuncionSel(), ng.NG_Cat_TipoPropagacionSel(),
                // PAfinca, PAHogarRegistro
                ubi.ObtenerProvincia(), ubi.ObtenerCanton(2), ubi.ObtenerDistrito(203), fin.ObtenerTenencia(), fin.ObtenerYearProducir(), fin.ObtenerMensualVenta(),
                fin.ObtenerMensualGasto(), hog.ObtenerEtnia(), hog.ObtenerEscolaridad(), hog.ObtenerIngresoBruto(), hog.ObtenerParentesco(), hog.ObtenerCondicion(),
                hog.ObtenerEstadoCivil(),
                // PAActividades, PAServicioApoyo
                act.ObtenerUnidadMedidaPA(), act.ObtenerCanalPA(), act.ObtenerPeriodo(), act.ObtenerDestinoPA(), act.ObtenerUnidadPecuariaPA(),
                act.ObtenerEspecieAcuicola(), act.ObtenerPropositosProductos(), act.ObtenerPropositosUP(1), sa.ObtenerTipoOrganizacion(), sa.ObtenerTipoActProd(),
                sa.ObtenerSituaciones(), sa.ObtenerInstitucionesPA(), sa.ObtenerInstitucionServicio(), sa.ObtenerInstitucionesPANo(), sa.ObtenerFuentes(),
                // CaldaNex (8) y TuModelo (7)
                preg.vw_ROG_HGE_Pregunta(8), preg.vw_ROG_HGE_Pregunta(7)
            };
            // One empty catalog fails the whole test, and xUnit reports which element of the array
            // failed.
            Assert.All(listas, l => Assert.NotEmpty(l));
            // ids que nombran las páginas: jefe de hogar, preguntas CaldaNex con "No aplica"
            Assert.NotNull(hog.ObtenerParentesco(9).vc_Parentesco);
            // The first argument is the superset, so this requires every listed id to be among the
            // questions returned for 8, while extra questions are allowed.
            Assert.Subset(preg.vw_ROG_HGE_Pregunta(8).Select(p => p.i_Pk_HGE_Pregunta).ToHashSet(), new[] { 160, 161, 162, 163, 164, 165, 166, 167, 175 }.ToHashSet());
        }

        [Fact]
        public void LasVistasJuntanLoQueGuardaLaApp()
        {
            Telefono.Arrancar();
            string bd = App.BD.DatabasePath;
            // Only foreign keys are inserted; the view must supply the labels.
            new Cls_Hogar(bd).PA_HogarIns(new Obj_Hogar { i_Fk_PuenteAgro = 5, vc_Miembro = "Ana", i_Fk_Parentesco = 9, i_Fk_Condicion = 1, i_Fk_EstadoCivil = 2 });
            // Assert.Single also proves the view does not duplicate the member through its joins.
            var miembro = Assert.Single(new Cls_VariosHogar(bd).ObtenerHogarVW(5));
            // Parentesco 9, condición 1 and estado civil 2 must resolve through the view to these
            // labels; a missing catalog row would leave a label empty.
            Assert.Equal(("Ana", "Jefe(a) de hogar", "Trabaja"), (miembro.vc_Miembro, miembro.vc_Parentesco, miembro.vc_Condicion));

            // vw_PA_AP_Cultivos es una vista sobre PA_AP_Cultivos: lo que Cls_PA_Actividades inserta aparece en la cuadrícula
            var pa = new Cls_PA_Actividades(bd);
            // As with the household insert, only keys go in: rubro 1, unidad 2 and destino 2 must
            // come back from the view as the expected text.
            pa.PA_AP_CultivosIns(new Obj_Cultivo { i_Fk_DatosFinca = 5, i_Fk_Rubro = 1, f_Area = 2, i_Fk_UnidadMedida = 2, i_Fk_Destino = 2 });
            var cultivo = Assert.Single(pa.ObtenerCultivoVWPA(5));
            Assert.Equal(("Café", "Quintal", "Venta"), (cultivo.vc_Rubro, cultivo.vc_UnidadMedida, cultivo.vc_Destino));
        }
    }
}
