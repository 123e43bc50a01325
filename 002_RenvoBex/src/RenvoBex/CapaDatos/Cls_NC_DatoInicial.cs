/*
 * Opens the SQLite database at the given path and ensures the Obj_NC_DatoInicial table exists. It
 * lists the rows for one i_Fk_Finca and inserts rows keyed by the next i_Pk_DatoInicial.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NC_DatoInicial : SQLiteConnection
    {
        public Cls_NC_DatoInicial(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NC_DatoInicial>();
        }

        public List<Obj_NC_DatoInicial> NC_DatoInicialSelFinca(int i_Fk_Finca)
        {
            try
            {
                // The filter is i_Fk_Finca only, so several rows for one farm key are all
                // returned; errors propagate.
                return new List<Obj_NC_DatoInicial>(Table<Obj_NC_DatoInicial>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int NC_DatoInicialIns(Obj_NC_DatoInicial obj_NC)
        {
            try
            {
                // The row with the highest i_Pk_DatoInicial sets the new key to its value plus
                // one, such as 4 to 5; without rows the key is 1.
                string strQuery = "select * from NC_DatoInicial where i_Pk_DatoInicial = (select max(i_Pk_DatoInicial) from NC_DatoInicial)";
                List<Obj_NC_DatoInicial> lstMax = Query<Obj_NC_DatoInicial>(strQuery);

                if (lstMax.Count > 0)
                {
                    obj_NC.i_Pk_DatoInicial = (lstMax[0].i_Pk_DatoInicial + 1);
                }
                else
                {
                    obj_NC.i_Pk_DatoInicial = 1;
                }

                string strInsert = "insert into NC_DatoInicial (i_Pk_DatoInicial, i_Fk_Finca, dt_FechaRegistro, i_Fk_Agencia, i_Fk_Funcionario, i_Year, d_Fanegas)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?, ?)";

                // The seven values follow the column list above in order, as the placeholders are
                // positional.
                Execute(strInsert, obj_NC.i_Pk_DatoInicial, obj_NC.i_Fk_Finca, obj_NC.dt_FechaRegistro, obj_NC.i_Fk_Agencia, obj_NC.i_Fk_Funcionario, obj_NC.i_Year, obj_NC.d_Fanegas);

                return obj_NC.i_Pk_DatoInicial;
            }
            catch (Exception)
            {
                // Failures are turned into 0, so callers must treat 0 as nothing inserted.
                return 0;
            }
        }
    }
}
