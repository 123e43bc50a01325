/*
 * Maps PA_SA_RecursoNoReembolsable rows: for one PuenteAgro and institution pair, two independent
 * flags, b_Recibio and b_Tramita.
 */
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("PA_SA_RecursoNoReembolsable")]
    public class Obj_SA_RecursoNoRem
    {

        public int i_Fk_PuenteAgro { get; set; }

        public int i_Fk_Institucion { get; set; }

        public bool b_Recibio { get; set; }

        public bool b_Tramita { get; set; }

    }

}
