/*
 * Stores an evaluation's initial-data records in a local SQLite table, and the class itself is the
 * connection to the file at the given path. The constructor makes sure the table exists, so every
 * later method can rely on it. Inserts choose their own key as the current maximum plus one and
 * hand it back. NG_DatosInicialUpdEnviado later fills a second key column on an existing row. The
 * two select methods read rows back by key or by finca.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;
using RenvoBex.CapaEntidad;

namespace RenvoBex.CapaDatos
{
    public class Cls_NG_DatosInicial : SQLiteConnection
    {
        /// <summary>
        /// Runs CrearTablas before any caller can use the connection, so the query methods never
        /// meet a missing table.
        /// </summary>
        public Cls_NG_DatosInicial(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            // CreateTable builds the table from the entity's mapping when it is missing and keeps
            // the existing rows.
            CreateTable<Obj_NG_DatosInicial>();
        }

        public int NG_DatosInicialIns(Obj_NG_DatosInicial objNG)
        {
            try
            {
                // Reads the row with the largest key, and the new key is that plus one. For
                // example, a largest key of 7 gives 8, and an empty table returns no row, so
                // numbering starts at 1.
                List<Obj_NG_DatosInicial> objResNG = Query<Obj_NG_DatosInicial>("select * from NG_DatosInicial where i_Pk_DatosInicial = (select max(i_Pk_DatosInicial) from NG_DatosInicial)");

                if (objResNG.Count > 0)
                {
                    objNG.i_Pk_DatosInicial = objResNG[0].i_Pk_DatosInicial + 1;
                }
                else
                {
                    objNG.i_Pk_DatosInicial = 1;
                }

                string strCom = "insert into NG_DatosInicial (i_Pk_DatosInicial, i_Fk_Finca, i_Fk_Agencia, i_Fk_Funcionario, i_Year, dt_FechaEvaluacion, i_Fk_ActividadPecuaria, vc_Actividad, d_Latitud, d_Longitud, i_YearPlanificacion)  ";
                strCom += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                // The key is written into objNG before the insert, so the caller's object also
                // carries the stored key. The values must stay in the same order as the column
                // list above.
                Execute(strCom, objNG.i_Pk_DatosInicial, objNG.i_Fk_Finca, objNG.i_Fk_Agencia, objNG.i_Fk_Funcionario, objNG.i_Year, objNG.dt_FechaEvaluacion, objNG.i_Fk_ActividadPecuaria, objNG.vc_Actividad, objNG.d_Latitud, objNG.d_Longitud, objNG.i_YearPlanificacion);

                return objNG.i_Pk_DatosInicial;

            }
            catch (Exception)
            {
                // 0 marks failure, because generated keys start at 1 and 0 never matches a real
                // row.
                return 0;
            }
        }

        public bool NG_DatosInicialUpd(Obj_NG_DatosInicial objNG)
        {
            try
            {
                string strCon = "Update NG_DatosInicial set i_Fk_Finca = ?, i_Fk_Agencia = ?, i_Fk_Funcionario = ?, i_Year = ?, dt_FechaEvaluacion = ?, i_Fk_ActividadPecuaria = ?, vc_Actividad = ?, d_Latitud = ?, d_Longitud = ?, i_YearPlanificacion = ? ";
                strCon += "where (i_Pk_DatosInicial = ?) ";
                // Every column except the key is overwritten from objNG, and the key only selects
                // the row.
                Execute(strCon, objNG.i_Fk_Finca, objNG.i_Fk_Agencia, objNG.i_Fk_Funcionario, objNG.i_Year, objNG.dt_FechaEvaluacion, objNG.i_Fk_ActividadPecuaria, objNG.vc_Actividad, objNG.d_Latitud, objNG.d_Longitud, objNG.i_YearPlanificacion, objNG.i_Pk_DatosInicial);
                // True only means no exception was raised. The affected-row count from Execute is
                // dropped, so a key with no row also returns true.
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Metodo para agregar el interno en la lista.
        /// Esta table me sirve para saber si una finca ya se envio o no.
        /// Y me envia a obtener el interno a la hora de realizar la consulta detallada
        /// </summary>
        public bool NG_DatosInicialUpdEnviado(int i_Pk_DatosInicial, int i_Pk_DatosInicialQUARITEC)
        {
            try
            {
                string strCon = "Update NG_DatosInicial set i_Pk_DatosInicialQUARITEC = ?  ";
                strCon += "where (i_Pk_DatosInicial = ?) ";
                // Only the external key column changes, and every other column of the row keeps
                // its value.
                Execute(strCon, i_Pk_DatosInicialQUARITEC, i_Pk_DatosInicial);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public List<Obj_NG_DatosInicial> NG_DatosInicialSelID(Int32 i_Pk_DatosInicial)
        {
            try
            {
                // Yields zero or more rows for the key. On any exception the caller gets an empty
                // list, which looks the same as no match.
                return new List<Obj_NG_DatosInicial>(Table<Obj_NG_DatosInicial>().Where(t => t.i_Pk_DatosInicial == i_Pk_DatosInicial));
            }
            catch (Exception)
            {
                return new List<Obj_NG_DatosInicial>();
            }
        }

        public List<Obj_NG_DatosInicial> NG_DatosInicialSelFinca(Int32 i_Fk_Finca)
        {
            try
            {
                // Returns every initial-data row recorded for the finca, or an empty list on
                // error.
                return new List<Obj_NG_DatosInicial>(Table<Obj_NG_DatosInicial>().Where(t => t.i_Fk_Finca == i_Fk_Finca));
            }
            catch (Exception)
            {
                return new List<Obj_NG_DatosInicial>();
            }
        }
    }
}
