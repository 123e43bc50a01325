/*
 * Maps vw_SE_HojaVisita with the same ten properties as Obj_SE_HojaVisitaFinca; only the mapped
 * name differs.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("vw_SE_HojaVisita")]
    public class Obj_SE_HojaVisitaVW
    {
        public int iPk_HojaVisita { get; set; }

        public DateTime dt_Fecha { get; set; }

        public int i_Fk_ListaActividad { get; set; }

        public string vc_NombreTecnica { get; set; }

        public string vc_NombreAccion { get; set; }

        public int i_Fk_Diagnostico { get; set; }

        public string vc_NombreProductor { get; set; }

        public bool b_Transmitida { get; set; }

        public int iPk_HojaVisitaQuaritec { get; set; }
        /// <summary>
        /// Links the row to a finca, as iFk_Finca does in Obj_SE_HojaVisita.
        /// </summary>
        public int iFk_Finca { get; set; }
    }
}
