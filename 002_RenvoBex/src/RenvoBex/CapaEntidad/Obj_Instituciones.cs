/*
 * Maps table Cat_Instituciones; its three bool properties, b_Select included, are columns read and
 * written by sqlite-net.
 */
namespace RenvoBex.CapaEntidad
{
    using SQLite;
    [Table("Cat_Instituciones")]
    public class Obj_Instituciones
    {
        public int i_PK_Institucion { get; set; }
        public string vc_Institucion { get; set; }
        public bool b_PuenteAgro { get; set; }
        public bool b_NoReembolsable { get; set; }
        public bool b_Select { get; set; }

    }
}
