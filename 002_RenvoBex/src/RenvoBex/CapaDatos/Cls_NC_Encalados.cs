/*
 * Opens the SQLite database at the given path and creates the Obj_NC_Encalados table when missing.
 * It lists rows by i_Fk_Finca and inserts rows with a self-computed iPk_Encalado.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NC_Encalados : SQLiteConnection
    {
        public Cls_NC_Encalados(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NC_Encalados>();
        }

        public List<Obj_NC_Encalados> NC_EncaladosSelFinca(int i_Fk_Finca)
        {
            try
            {
                // The query returns every row with the given i_Fk_Finca, possibly none; exceptions
                // reach the caller.
                return new List<Obj_NC_Encalados>(Table<Obj_NC_Encalados>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int NC_EncaladosIns(Obj_NC_Encalados obj_NC)
        {
            try
            {
                // The new key is the highest iPk_Encalado plus one, so 9 becomes 10, and 1 is used
                // when no row exists.
                string strQuery = "select * from NC_Encalados where iPk_Encalado = (select max(iPk_Encalado) from NC_Encalados)";
                List<Obj_NC_Encalados> lstMax = Query<Obj_NC_Encalados>(strQuery);

                if (lstMax.Count > 0)
                {
                    obj_NC.iPk_Encalado = (lstMax[0].iPk_Encalado + 1);
                }
                else
                {
                    obj_NC.iPk_Encalado = 1;
                }

                string strInsert = "insert into NC_Encalados (iPk_Encalado, i_Fk_Finca, d_CantidadYear, vc_CasaComercial, vc_Formula, d_Area, i_Cantidad)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?, ?)";

                // Arguments follow the column list above one for one, because the ? placeholders
                // are bound by position.
                Execute(strInsert, obj_NC.iPk_Encalado, obj_NC.i_Fk_Finca, obj_NC.d_CantidadYear, obj_NC.vc_CasaComercial, obj_NC.vc_Formula, obj_NC.d_Area, obj_NC.i_Cantidad);

                return obj_NC.iPk_Encalado;
            }
            catch (Exception)
            {
                // Any failure comes back as 0 instead of the key.
                return 0;
            }
        }
    }
}
