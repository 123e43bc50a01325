/*
 * Stores household members of a PA record in the PA_HOGAR table, and the constructor ensures that
 * table exists for Obj_Hogar. PA_HogarIns assigns a key and inserts one member, Pa_HogarSel lists
 * the members of one i_Fk_PuenteAgro, and PA_HogarDel removes one member by key.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace RenvoBex.CapaDatos
{
    public class Cls_Hogar : SQLiteConnection
    {
        public Cls_Hogar(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_Hogar>();
        }

        public int PA_HogarIns(Obj_Hogar objH)
        {
            try
            {
                // The key is the current maximum plus one, so a highest i_Pk_Hogar of 12 gives 13
                // and an empty table gives 1. The value is written back into objH, so the caller
                // sees the assigned key.
                string strQuery = "select * from PA_HOGAR where i_Pk_Hogar = (select max(i_Pk_Hogar) from PA_HOGAR)";
                List<Obj_Hogar> lstMax = Query<Obj_Hogar>(strQuery);

                if (lstMax.Count > 0)
                {
                    objH.i_Pk_Hogar = lstMax[0].i_Pk_Hogar + 1;
                }
                else
                {
                    objH.i_Pk_Hogar = 1;
                }

                // Returns the affected-row count from Execute (1 on success), not the new key; any
                // exception, including one from the max query above, returns 0.
                return Execute("INSERT INTO PA_HOGAR (i_Pk_Hogar, i_Fk_PuenteAgro, vc_Miembro, i_Fk_Parentesco, vc_Sexo, i_Edad, " +
                    "i_Year, i_Fk_Condicion, b_TrabajaFinca, i_HoraSemanal, vc_TrabajoRealiza, vc_Apellido1, vc_Apellido2, vc_Identificacion, i_Fk_EstadoCivil) " +
                    "VALUES(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ? ,?, ?)",
                    objH.i_Pk_Hogar, objH.i_Fk_PuenteAgro, objH.vc_Miembro, objH.i_Fk_Parentesco, objH.vc_Sexo,
                    objH.i_Edad, objH.i_Year, objH.i_Fk_Condicion, objH.b_TrabajaFinca, objH.i_HoraSemanal, objH.vc_TrabajoRealiza,
                    objH.vc_Apellido1, objH.vc_Apellido2, objH.vc_Identificacion, objH.i_Fk_EstadoCivil);
            }
            catch
            {
                return 0;
            }
        }

        public List<Obj_Hogar> Pa_HogarSel(int i_Pk_PuenteAgro)
        {
            return new List<Obj_Hogar>(Table<Obj_Hogar>().Where(t => t.i_Fk_PuenteAgro == i_Pk_PuenteAgro).ToList());
        }

        public int PA_HogarDel(int iPk_Hogar)
        {
            return Execute
                ("delete from PA_HOGAR where i_Pk_Hogar = ?",
                iPk_Hogar);
        }
    }
}
