/*
 * Maps Cat_Parentesco catalog rows: an integer id, a text label and an active flag.
 */
using System;
using SQLite;

namespace RenvoBex.CapaEntidad
{
    [Table("Cat_Parentesco")]
    public class Obj_Parentesco
    {
        public int i_Pk_Parentesco { get; set; }

        public string vc_Parentesco { get; set; }

        public Boolean b_Activo { get; set; }

    }

}
