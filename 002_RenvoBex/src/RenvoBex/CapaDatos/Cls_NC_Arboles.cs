/*
 * Opens the SQLite database at the given path and makes sure the Obj_NC_Arboles table exists. It
 * then lists that table's rows for one i_Fk_Finca and inserts new rows under a key it computes
 * itself.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NC_Arboles : SQLiteConnection
    {
        public Cls_NC_Arboles(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NC_Arboles>();
        }

        public List<Obj_NC_Arboles> NC_ArbolesSelFinca(int i_Fk_Finca)
        {
            try
            {
                // The filter runs on i_Fk_Finca; with no match the list is empty, and any error
                // goes on to the caller.
                return new List<Obj_NC_Arboles>(Table<Obj_NC_Arboles>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int NC_ArbolesIns(Obj_NC_Arboles obj_NC)
        {
            try
            {
                // The next key is the largest stored iPk_Arbol plus one, or 1 when the table is
                // empty: with keys 3 and 7 stored, the new row gets 8.
                string strQuery = "select * from NC_Arboles where iPk_Arbol = (select max(iPk_Arbol) from NC_Arboles)";
                List<Obj_NC_Arboles> lstMax = Query<Obj_NC_Arboles>(strQuery);

                if (lstMax.Count > 0)
                {
                    obj_NC.iPk_Arbol = (lstMax[0].iPk_Arbol + 1);
                }
                else
                {
                    obj_NC.iPk_Arbol = 1;
                }

                string strInsert = "insert into NC_Arboles (iPk_Arbol, i_Fk_Finca, vc_Especie, i_Cantidad, i_Edad, b_Capacidad)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?)";

                Execute(strInsert, obj_NC.iPk_Arbol, obj_NC.i_Fk_Finca, obj_NC.vc_Especie, obj_NC.i_Cantidad, obj_NC.i_Edad, obj_NC.b_Capacidad);

                return obj_NC.iPk_Arbol;
            }
            catch (Exception)
            {
                // Any failure in reading the maximum or in the insert is swallowed and reported as
                // 0; obj_NC may still carry the key computed above.
                return 0;
            }
        }
    }
}
