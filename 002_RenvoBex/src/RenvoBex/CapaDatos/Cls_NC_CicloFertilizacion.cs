/*
 * Opens the SQLite database at the given path and creates the Obj_NC_CicloFertilizacion table if
 * needed. It reads the rows for one i_Fk_Finca and inserts new rows numbered by the next
 * iPk_Ciclo.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NC_CicloFertilizacion : SQLiteConnection
    {
        public Cls_NC_CicloFertilizacion(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NC_CicloFertilizacion>();
        }

        public List<Obj_NC_CicloFertilizacion> NC_CicloFertilizacionSelFinca(int i_Fk_Finca)
        {
            try
            {
                // Only rows whose i_Fk_Finca equals the argument are returned; an error is passed
                // up as is.
                return new List<Obj_NC_CicloFertilizacion>(Table<Obj_NC_CicloFertilizacion>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList());
            }
            catch (Exception)
            {
                throw;
            }
        }

        public int NC_CicloFertilizacionIns(Obj_NC_CicloFertilizacion obj_NC)
        {
            try
            {
                // The key is taken as the current maximum iPk_Ciclo plus one: keys 1, 2 and 5 give
                // 6, and an empty table gives 1.
                string strQuery = "select * from NC_CicloFertilizacion where iPk_Ciclo = (select max(iPk_Ciclo) from NC_CicloFertilizacion)";
                List<Obj_NC_CicloFertilizacion> lstMax = Query<Obj_NC_CicloFertilizacion>(strQuery);

                if (lstMax.Count > 0)
                {
                    obj_NC.iPk_Ciclo = (lstMax[0].iPk_Ciclo + 1);
                }
                else
                {
                    obj_NC.iPk_Ciclo = 1;
                }

                // The fifteen columns listed here must stay in the same order as the fifteen
                // arguments passed to Execute, because each ? is bound by position; adding a
                // column means changing all three.
                string strInsert = "insert into NC_CicloFertilizacion (iPk_Ciclo, i_Fk_Finca, vc_Ciclo, vc_TipoFertilizacion, vc_CasaComercial, d_Nitrogeno, d_Fosforo, d_Potasio, d_Calcio, d_Magnesio, d_Boro, d_Azufre, d_Area, d_Sacos, dt_Fecha)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                Execute(strInsert, obj_NC.iPk_Ciclo, obj_NC.i_Fk_Finca, obj_NC.vc_Ciclo, obj_NC.vc_TipoFertilizacion, obj_NC.vc_CasaComercial, obj_NC.d_Nitrogeno, obj_NC.d_Fosforo, obj_NC.d_Potasio, obj_NC.d_Calcio, obj_NC.d_Magnesio, obj_NC.d_Boro, obj_NC.d_Azufre, obj_NC.d_Area, obj_NC.d_Sacos, obj_NC.dt_Fecha);

                return obj_NC.iPk_Ciclo;
            }
            catch (Exception)
            {
                // A failure in either query is reported as 0; the object's iPk_Ciclo may already
                // hold the computed value.
                return 0;
            }
        }
    }
}
