/*
 * Manages live-fence records (location, length, living trees, diameter, height, pruning and
 * propagation types) in a local SQLite table through a connection opened at path. Each fence row
 * belongs to one initial-data record through i_Fk_DatosInicial. Rows are listed by that value,
 * inserted with a key of the current maximum plus one, rewritten whole by key on update, and
 * deleted by key. Failures never reach the caller as exceptions: inserts and deletes return 0,
 * updates return false and lists come back empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using RenvoBex.CapaEntidad;

namespace RenvoBex.CapaDatos
{
    public class Cls_NG_ER_CercasVivas : SQLiteConnection
    {
        public Cls_NG_ER_CercasVivas(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NG_ER_CercasVivas>();
        }

        public List<Obj_NG_ER_CercasVivas> NG_ER_CercasVivasNG(int iPk_DatoInicial)
        {
            try
            {
                // Returns all fences of one initial-data record. The list is empty both when there
                // are none and on error.
                return new List<Obj_NG_ER_CercasVivas>(Table<Obj_NG_ER_CercasVivas>().Where(t => t.i_Fk_DatosInicial == iPk_DatoInicial));
            }
            catch (Exception)
            {
                return new List<Obj_NG_ER_CercasVivas>();
            }
        }

        public Int32 NG_ER_CercasVivasIns(Obj_NG_ER_CercasVivas obj_NG)
        {
            try
            {
                // The largest i_Pk_ER_Cercas plus one becomes the key, so 4 gives 5. With no rows
                // the first key is 1.
                List<Obj_NG_ER_CercasVivas> objNGEC = Query<Obj_NG_ER_CercasVivas>("select * from NG_ER_CercasVivas where i_Pk_ER_Cercas = (select max(i_Pk_ER_Cercas) from NG_ER_CercasVivas)");

                if (objNGEC.Count > 0)
                {
                    obj_NG.i_Pk_ER_Cercas = objNGEC[0].i_Pk_ER_Cercas + 1;
                }
                else
                {
                    obj_NG.i_Pk_ER_Cercas = 1;
                }

                string strCon = "insert into NG_ER_CercasVivas (i_Pk_ER_Cercas, i_Fk_DatosInicial, i_Fk_TipoArbol, d_CercaLatitud, d_CercaLongitud, i_LongitudFinca, i_ArbolesVivos, d_Diametro, d_Altura, i_Fk_TipoPoda, i_Fk_TipoPropagacion, i_CantidadEspecies, i_Estractos, i_Fk_Funcion, vc_TipoArbol)  ";
                strCon += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                // Fifteen values in the same order as the column list; moving one side without the
                // other stores data in the wrong column.
                Execute(strCon, obj_NG.i_Pk_ER_Cercas, obj_NG.i_Fk_DatosInicial, obj_NG.i_Fk_TipoArbol, obj_NG.d_CercaLatitud, obj_NG.d_CercaLongitud, obj_NG.i_LongitudFinca, obj_NG.i_ArbolesVivos, obj_NG.d_Diametro, obj_NG.d_Altura, obj_NG.i_Fk_TipoPoda, obj_NG.i_Fk_TipoPropagacion, obj_NG.i_CantidadEspecies, obj_NG.i_Estractos, obj_NG.i_Fk_Funcion, obj_NG.vc_TipoArbol);

                return obj_NG.i_Pk_ER_Cercas;

            }
            catch (Exception)
            {
                return 0;
            }
        }

        public bool NG_ER_CercasVivasUpd(Obj_NG_ER_CercasVivas obj_NG)
        {
            try
            {
                string strCon = "update NG_ER_CercasVivas set i_Fk_DatosInicial = ?, i_Fk_TipoArbol = ?, d_CercaLatitud = ?, d_CercaLongitud = ?, i_LongitudFinca = ?, i_ArbolesVivos = ?, d_Diametro = ?, d_Altura = ?, i_Fk_TipoPoda = ?, i_Fk_TipoPropagacion = ?, i_CantidadEspecies = ?, i_Estractos = ?, i_Fk_Funcion = ?, vc_TipoArbol = ? ";
                strCon += " where i_Pk_ER_Cercas = ? ";

                // Rewrites every non-key column, including i_Fk_DatosInicial, so changing that
                // field moves the fence to another record.
                Execute(strCon, obj_NG.i_Fk_DatosInicial, obj_NG.i_Fk_TipoArbol, obj_NG.d_CercaLatitud, obj_NG.d_CercaLongitud, obj_NG.i_LongitudFinca, obj_NG.i_ArbolesVivos, obj_NG.d_Diametro, obj_NG.d_Altura, obj_NG.i_Fk_TipoPoda, obj_NG.i_Fk_TipoPropagacion, obj_NG.i_CantidadEspecies, obj_NG.i_Estractos, obj_NG.i_Fk_Funcion, obj_NG.vc_TipoArbol, obj_NG.i_Pk_ER_Cercas);
                // Returns true whenever Execute does not throw, even when no row has the given
                // key.
                return true;

            }
            catch (Exception)
            {
                return false;
            }
        }

        public Int32 NG_ER_CercasVivasDel(Int32 i_Pk_ER_Cercas)
        {
            try
            {
                // Returns the affected-row count: 1 when the fence existed, and 0 when it did not
                // or when the delete failed.
                return Execute("delete from NG_ER_CercasVivas where i_Pk_ER_Cercas = ? ", i_Pk_ER_Cercas);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return 0;
            }
        }

    }
}
