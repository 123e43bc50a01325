/*
 * Keeps tree measurements (plate, height, DAP) in a local SQLite table, and the class is the
 * connection to the file at path. Rows are listed by their i_Fk_EstimacionRemocion value. They are
 * added with a self-assigned key of the current maximum plus one and deleted by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using RenvoBex.CapaEntidad;

namespace RenvoBex.CapaDatos
{
    public class Cls_NG_ER_Arboles : SQLiteConnection
    {
        public Cls_NG_ER_Arboles(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NG_ER_Arboles>();
        }

        public List<Obj_NG_ER_Arboles> NG_ER_ArbolesSelNG(int iPk_DatoInicial)
        {
            try
            {
                // Filters on i_Fk_EstimacionRemocion, so the argument must hold that column's
                // value. Errors give an empty list.
                return new List<Obj_NG_ER_Arboles>(Table<Obj_NG_ER_Arboles>().Where(t => t.i_Fk_EstimacionRemocion == iPk_DatoInicial));
            }
            catch (Exception)
            {
                return new List<Obj_NG_ER_Arboles>();
            }
        }

        public Int32 NG_ER_ArbolesIns(Obj_NG_ER_Arboles obj_NG)
        {
            try
            {
                // Same max-plus-one rule as the other tables: a largest iPk_ER_Arboles of 12 gives
                // 13, and an empty table gives 1.
                List<Obj_NG_ER_Arboles> objNGER = Query<Obj_NG_ER_Arboles>("select * from NG_ER_Arboles where iPk_ER_Arboles = (select max(iPk_ER_Arboles) from NG_ER_Arboles)");

                if (objNGER.Count > 0)
                {
                    obj_NG.iPk_ER_Arboles = objNGER[0].iPk_ER_Arboles + 1;
                }
                else
                {
                    obj_NG.iPk_ER_Arboles = 1;
                }

                string strCon = "insert into NG_ER_Arboles (iPk_ER_Arboles, i_Fk_EstimacionRemocion, vc_Placa, d_Altura, i_DAP)  ";
                strCon += "values(?, ?, ?, ?, ?)";

                Execute(strCon, obj_NG.iPk_ER_Arboles, obj_NG.i_Fk_EstimacionRemocion, obj_NG.vc_Placa, obj_NG.d_Altura, obj_NG.i_DAP);

                return obj_NG.iPk_ER_Arboles;

            }
            catch (Exception)
            {
                // 0 signals failure, since generated keys start at 1.
                return 0;
            }
        }

        public Int32 NG_ER_ArbolesDel(Int32 iPk_ER_Arboles)
        {
            try
            {
               // Returns the number of rows affected: 1 when the key existed and 0 when it did
               // not. So 0 alone does not mean an error occurred.
               return Execute("delete from NG_ER_Arboles where iPk_ER_Arboles = ? ", iPk_ER_Arboles);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);                
                return 0;
            }
        }
    }
}
