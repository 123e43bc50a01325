/*
 * Row type for the SQLite table NC_CicloFertilizacion: sqlite-net maps each public property to a
 * column of the same name. It carries two ints, three strings, nine decimal amounts and one
 * DateTime, and no property carries a sqlite-net attribute, so no column is marked as primary key
 * here.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("NC_CicloFertilizacion")]
    public class Obj_NC_CicloFertilizacion
    {
        public int iPk_Ciclo { get; set; }
        public int i_Fk_Finca { get; set; }
        public string vc_Ciclo { get; set; }
        public string vc_TipoFertilizacion { get; set; }
        public string vc_CasaComercial { get; set; }
        public decimal d_Nitrogeno { get; set; }
        public decimal d_Fosforo { get; set; }
        public decimal d_Potasio { get; set; }
        public decimal d_Calcio { get; set; }
        public decimal d_Magnesio { get; set; }
        public decimal d_Boro { get; set; }
        public decimal d_Azufre { get; set; }
        public decimal d_Area { get; set; }
        public decimal d_Sacos { get; set; }
        public DateTime dt_Fecha { get; set; }
    }
}
