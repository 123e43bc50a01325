/*
 * Maps rows of the vw_PA_Hogar view. It carries the same member columns that Cls_Hogar writes to
 * PA_HOGAR, plus the vc_Condicion and vc_Parentesco text columns. No property is marked as a
 * primary key for sqlite-net.
 */
namespace RenvoBex.CapaEntidad
{
    [SQLite.Table("vw_PA_Hogar")]
    public class Obj_VWHogar
    {
        public int i_Pk_Hogar { get; set; }
        public int i_Fk_PuenteAgro { get; set; }
        public string vc_Miembro { get; set; }
        public string vc_Apellido1 { get; set; }
        public string vc_Apellido2 { get; set; }
        public int i_Fk_Parentesco { get; set; }
        public string vc_Sexo { get; set; }
        public int i_Edad { get; set; }
        public int i_Year { get; set; }
        public int i_Fk_Condicion { get; set; }
        public bool b_TrabajaFinca { get; set; }
        public int i_HoraSemanal { get; set; }
        public string vc_TrabajoRealiza { get; set; }
        public string vc_Condicion { get; set; }
        public string vc_Parentesco { get; set; }
        public string vc_Identificacion { get; set; }
        public int i_Fk_EstadoCivil { get; set; }
    }
}
