/*
 * Maps one SE_HojaVisita row. It holds integer ids for agency, productor, organization, project,
 * funcionario, técnica, user, quemas, finca, rubro and activity, along with recommendation and
 * observation text and a decimal area and coordinates. It also carries start, end and registration
 * dates, transmitted and completed flags, and a signature image as bytes.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("SE_HojaVisita")]
    public class Obj_SE_HojaVisita
    {

        public int iPk_HojaVisita { get; set; }

        /// <summary>
        /// Integer despite the d_ prefix, so the sheet number is a whole number.
        /// </summary>
        public int d_NumeroHoja { get; set; }

        public int iFk_Agencia { get; set; }

        public DateTime dt_Fecha { get; set; }

        public int iFk_Productor { get; set; }

        public int IFk_Organizacion { get; set; }

        public int iFk_Proyecto { get; set; }

        public string vc_Recomendaciones { get; set; }

        public string vc_Observaciones { get; set; }

        public int iFk_Funcionario { get; set; }

        public int iFk_Tecnica { get; set; }

        public DateTime dt_FechaRegistro { get; set; }

        public int iFk_Usuario { get; set; }

        public int iFk_Quemas { get; set; }

        public decimal d_Area { get; set; }

        public decimal d_Latitud { get; set; }

        /// <summary>
        /// Spelled d_Logitud; since properties map to columns by name, renaming it changes the
        /// column it reads.
        /// </summary>
        public decimal d_Logitud { get; set; }

        public int i_Fk_ListaActividad { get; set; }

        /// <summary>
        /// A second integer key beside iPk_HojaVisita; both vw_ classes carry this field too.
        /// </summary>
        public int iPk_HojaVisitaQuaritec { get; set; }

        public bool b_Transmitida { get; set; }

        public DateTime dt_Inicio { get; set; }

        public DateTime dt_Final { get; set; }

        public Boolean b_Completada { get; set; }

        public int iFk_Finca { get; set; }

        public int iFk_Rubro { get; set; }

        /// <summary>
        /// A byte array mapped as a blob; a new object holds null here until an image is assigned.
        /// </summary>
        public Byte[] img_Firma { get; set; }

    }
}
