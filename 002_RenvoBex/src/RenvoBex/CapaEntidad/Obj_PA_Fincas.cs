/*
 * Maps one PA_DATOSFINCA row. i_Fk_PuenteAgro matches the key of Obj_PA_PuenteAgro by name, and
 * i_Fk_RPF_Finca refers to a finca record. Area fields are doubles while coordinates are decimal.
 * Several yes/no answers sit next to a text field of related name, and catalog answers are held as
 * integer ids.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_DATOSFINCA")]
    public class Obj_PA_Fincas
    {

        public int i_PK_DatosFinca { get; set; }

        public int i_Fk_PuenteAgro { get; set; }

        public int i_Fk_RPF_Finca { get; set; }


        public decimal d_Latitud { get; set; }


        public decimal d_Longitud { get; set; }


        public int i_Altitud { get; set; }


        public int i_Distrito { get; set; }


        public string vc_Direccion { get; set; }


        public int i_Fk_Tenencua { get; set; }


        /// <summary>
        /// Total extent as a double; nothing here checks that f_Cultivos, f_Pastos, f_Bosques and
        /// f_Otras add up to it.
        /// </summary>
        public double f_Extesion { get; set; }


        public double f_Cultivos { get; set; }


        public double f_Pastos { get; set; }


        public double f_Bosques { get; set; }


        public double f_Otras { get; set; }


        public bool b_ProduceTerreno { get; set; }


        public bool b_Asalariado { get; set; }


        public bool b_CuentaPropia { get; set; }


        public bool b_LimitacionFisica { get; set; }


        public bool b_FaltaRecusos { get; set; }


        /// <summary>
        /// Paired by name with vc_OtroCual; the class does not require the text to be set when the
        /// flag is true, or cleared when it is false.
        /// </summary>
        public bool b_Otro { get; set; }


        public string vc_OtroCual { get; set; }


        /// <summary>
        /// b_IniciarProyecto, b_ActividadFortalecer and b_ActividadAdicional each pair by name with
        /// the text field that follows them, with no rule linking flag and text.
        /// </summary>
        public bool b_IniciarProyecto { get; set; }


        public string vc_Proyecto { get; set; }


        public bool b_ActividadFortalecer { get; set; }


        public string vc_ActividadFortalecer { get; set; }


        public bool b_ActividadAdicional { get; set; }


        public string vc_ActividadAdicional { get; set; }


        public int i_Fk_RubroPrincipal { get; set; }


        public int i_Fk_YearProducir { get; set; }


        public int i_Fk_MensualGastos { get; set; }


        public int i_Pk_MensualVentas { get; set; }


        public bool b_Contratan { get; set; }


        /// <summary>
        /// i_HombreP, i_MujerP, i_HombreT and i_MujerT are plain integers with no range limits
        /// applied here.
        /// </summary>
        public int i_HombreP { get; set; }


        public int i_MujerP { get; set; }


        public int i_HombreT { get; set; }


        public int i_MujerT { get; set; }

    }

}
