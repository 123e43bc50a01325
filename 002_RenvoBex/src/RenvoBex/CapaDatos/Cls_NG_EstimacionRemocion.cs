/*
 * Stores the removal-estimate row of an initial-data record (sampling dates, area and carbon,
 * sample-point and tree coordinates) in a local SQLite table opened at path. Inserts take the
 * current maximum key plus one. Updating does not change the row in place: it deletes every row
 * with the same i_Fk_DatosInicial, inserts the object again under a new key and returns that key.
 * Callers must therefore use the returned key afterwards. Reads fetch the first row of a record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using RenvoBex.CapaEntidad;

namespace RenvoBex.CapaDatos
{
    public class Cls_NG_EstimacionRemocion : SQLiteConnection
    {
        public Cls_NG_EstimacionRemocion(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NG_EstimacionRemocion>();
        }

        public int NG_EstimacionRemocionIns(Obj_NG_EstimacionRemocion obj_NG)
        {
            try
            {
                // The largest i_Pk_EstimacionRemocion plus one becomes the key, so 6 gives 7, and
                // an empty table gives 1.
                List<Obj_NG_EstimacionRemocion> r = Query<Obj_NG_EstimacionRemocion>("select * from NG_EstimacionRemocion where i_Pk_EstimacionRemocion = (select max(i_Pk_EstimacionRemocion) from NG_EstimacionRemocion)");

                if (r.Count > 0)
                {
                    obj_NG.i_Pk_EstimacionRemocion = r[0].i_Pk_EstimacionRemocion + 1;
                }
                else
                {
                    obj_NG.i_Pk_EstimacionRemocion = 1;
                }

                string strCom = "insert into NG_EstimacionRemocion (i_Pk_EstimacionRemocion, i_Fk_DatosInicial, dt_RB_FechaMuestreo, d_RB_TotalArea, d_RB_Carbono, dt_RSP_Fecha, d_RSP_Latitud, d_RSP_Longitud, d_RSP_Area, i_RADF_Latitud, i_RADF_Longitud, i_RADF_Arboles, dt_RADF_Fecha)  ";
                strCom += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                // Thirteen values in column-list order; the computed key is also left in obj_NG.
                Execute(strCom, obj_NG.i_Pk_EstimacionRemocion, obj_NG.i_Fk_DatosInicial, obj_NG.dt_RB_FechaMuestreo, obj_NG.d_RB_TotalArea, obj_NG.d_RB_Carbono, obj_NG.dt_RSP_Fecha, obj_NG.d_RSP_Latitud, obj_NG.d_RSP_Longitud, obj_NG.d_RSP_Area, obj_NG.i_RADF_Latitud, obj_NG.i_RADF_Longitud, obj_NG.i_RADF_Arboles, obj_NG.dt_RADF_Fecha);

                return obj_NG.i_Pk_EstimacionRemocion;

            }
            catch (Exception)
            {
                return 0;
            }
        }

        public Int32 NG_EstimacionRemocionUpd(Obj_NG_EstimacionRemocion obj_NG)
        {
            try
            {
                try
                {
                    // Removes all rows of this record first. This delete has its own try, so a
                    // failure here is only printed and the insert still runs.
                    Execute("delete from NG_EstimacionRemocion where i_Fk_DatosInicial = ? ", obj_NG.i_Fk_DatosInicial);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }

                // The key is recomputed after the delete. If the removed row held the largest key
                // 5 and the next is 4, the new key is 5 again; if it held 2 while the largest is
                // 5, the new key is 6.
                List<Obj_NG_EstimacionRemocion> r = Query<Obj_NG_EstimacionRemocion>("select * from NG_EstimacionRemocion where i_Pk_EstimacionRemocion = (select max(i_Pk_EstimacionRemocion) from NG_EstimacionRemocion)");

                if (r.Count > 0)
                {
                    obj_NG.i_Pk_EstimacionRemocion = r[0].i_Pk_EstimacionRemocion + 1;
                }
                else
                {
                    obj_NG.i_Pk_EstimacionRemocion = 1;
                }

                string strCom = "insert into NG_EstimacionRemocion (i_Pk_EstimacionRemocion, i_Fk_DatosInicial, dt_RB_FechaMuestreo, d_RB_TotalArea, d_RB_Carbono, dt_RSP_Fecha, d_RSP_Latitud, d_RSP_Longitud, d_RSP_Area, i_RADF_Latitud, i_RADF_Longitud, i_RADF_Arboles, dt_RADF_Fecha)  ";
                strCom += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                Execute(strCom, obj_NG.i_Pk_EstimacionRemocion, obj_NG.i_Fk_DatosInicial, obj_NG.dt_RB_FechaMuestreo, obj_NG.d_RB_TotalArea, obj_NG.d_RB_Carbono, obj_NG.dt_RSP_Fecha, obj_NG.d_RSP_Latitud, obj_NG.d_RSP_Longitud, obj_NG.d_RSP_Area, obj_NG.i_RADF_Latitud, obj_NG.i_RADF_Longitud, obj_NG.i_RADF_Arboles, obj_NG.dt_RADF_Fecha);

                // The caller gets the new key, and the old key no longer exists in the table.
                return obj_NG.i_Pk_EstimacionRemocion;
            }
            catch (Exception)
            {
                // 0 means failure, since generated keys start at 1.
                return 0;
            }
        }


        public Obj_NG_EstimacionRemocion NG_EstimacionRemocionNG(int iPk_NG)
        {
            try
            {
                // First throws when the record has no row, and the catch hands back a
                // default-valued object instead of null.
                return Table<Obj_NG_EstimacionRemocion>().Where(t => t.i_Fk_DatosInicial == iPk_NG).First();
            }
            catch (Exception)
            {
                return new Obj_NG_EstimacionRemocion();
            }
        }
    }

}
