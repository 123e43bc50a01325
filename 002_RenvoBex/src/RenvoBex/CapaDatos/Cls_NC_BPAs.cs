/*
 * Opens the SQLite database at the given path and ensures the Obj_NC_BPAs table exists. It reads
 * every row for one i_Fk_Finca and adds rows keyed by the next free iPk_BPA.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NC_BPAs : SQLiteConnection
    {
        public Cls_NC_BPAs(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NC_BPAs>();
        }

        public List<Obj_NC_BPAs> NC_BPAsSelFinca(int i_Fk_Finca)
        {
            try
            {
                // Rows are matched on i_Fk_Finca alone; none gives an empty list, and exceptions
                // are rethrown unchanged.
                return new List<Obj_NC_BPAs>(Table<Obj_NC_BPAs>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int NC_BPAsIns(Obj_NC_BPAs obj_NC)
        {
            try
            {
                // This fetches the row holding the highest iPk_BPA. An empty table returns no row,
                // so the key falls back to 1; a stored maximum of 12 gives 13.
                string strQuery = "select * from NC_BPAs where iPk_BPA = (select max(iPk_BPA) from NC_BPAs)";
                List<Obj_NC_BPAs> lstMax = Query<Obj_NC_BPAs>(strQuery);

                if (lstMax.Count > 0)
                {
                    obj_NC.iPk_BPA = (lstMax[0].iPk_BPA + 1);
                }
                else
                {
                    obj_NC.iPk_BPA = 1;
                }

                string strInsert = "insert into NC_BPAs (iPk_BPA, i_Fk_Finca, b_AnalisisSuelo, b_FertilizaProduccion, b_ManejoTejidos, b_MuestreoPlagas)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?)";

                // The four flags are bound in the same order as the column list above, since ?
                // placeholders are matched by position.
                Execute(strInsert, obj_NC.iPk_BPA, obj_NC.i_Fk_Finca, obj_NC.b_AnalisisSuelo, obj_NC.b_FertilizaProduccion, obj_NC.b_ManejoTejidos, obj_NC.b_MuestreoPlagas);

                return obj_NC.iPk_BPA;
            }
            catch (Exception)
            {
                // Every exception ends here as a 0 result instead of a key.
                return 0;
            }
        }
    }
}
