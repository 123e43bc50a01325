/*
 * Wraps an SQLite connection around the visit-sheet table and gives it read, insert, update and
 * delete methods. The constructor opens the database at the given path and creates the table
 * before any other call, so later queries can assume it exists. Reads filter the table, or one of
 * two related mapped types, by an activity-list, sheet or farm key and return new lists. Writes
 * bind values to positional '?' parameters in hand-written SQL, and inserts compute their own key
 * from the current maximum. Every method but the unfiltered read turns an exception into an empty
 * list, 0 or false instead of throwing.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenvoBex.CapaDatos
{
    public class Cls_SE_HojaVisita : SQLiteConnection
    {
        /// <summary>
        /// In sqlite-net the second base argument makes DateTime values stored as ticks; creating
        /// the table here makes a new instance usable at once.
        /// </summary>
        public Cls_SE_HojaVisita(string path) : base(path, true)
        {
            CrearTablas();
        }

        // Permite crear una tabla en caso de que no exista
        private void CrearTablas()
        {
            // CreateTable leaves an existing table in place, so calling this on every construction
            // does not wipe data.
            CreateTable<Obj_SE_HojaVisita>();
        }

        /// <summary>
        /// Returns every row with no filter and no try/catch, so unlike the filtered reads a
        /// database error here reaches the caller.
        /// </summary>
        public List<Obj_SE_HojaVisita> SE_HojaVisitaSel()
        {
            List<Obj_SE_HojaVisita> lItemInicio = Table<Obj_SE_HojaVisita>().ToList();

            return new List<Obj_SE_HojaVisita>(lItemInicio);
        }

        /// <summary>
        /// Returns the sheets whose i_Fk_ListaActividad equals the given key; an error also yields
        /// an empty list, so callers can't tell failure from no matches.
        /// </summary>
        public List<Obj_SE_HojaVisita> SE_HojaVisitaSel(int iPk_ListaActividad)
        {
            try
            {
                List<Obj_SE_HojaVisita> lItemInicio2 = Table<Obj_SE_HojaVisita>().Where(t => t.i_Fk_ListaActividad == iPk_ListaActividad).ToList();

                return new List<Obj_SE_HojaVisita>(lItemInicio2);

            }
            catch (Exception ex)
            {
                string strMensajeError = ex.Message;
                return new List<Obj_SE_HojaVisita>();
            }

        }

        /// <summary>
        /// Looks a sheet up by primary key but still returns a list, which holds at most one item
        /// while keys stay unique as the insert methods generate them.
        /// </summary>
        public List<Obj_SE_HojaVisita> SE_HojaVisitaSeliPK(int iPk_HojaVisita)
        {
            try
            {
                List<Obj_SE_HojaVisita> lHojaVisita = Table<Obj_SE_HojaVisita>().Where(t => t.iPk_HojaVisita == iPk_HojaVisita).ToList();

                return new List<Obj_SE_HojaVisita>(lHojaVisita);

            }
            catch (Exception ex)
            {
                string strMensajeError = ex.Message;
                return new List<Obj_SE_HojaVisita>();
            }

        }

        /// <summary>
        /// Same activity filter as the overload above, but over the Obj_SE_HojaVisitaVW mapped
        /// type; errors again give an empty list.
        /// </summary>
        public List<Obj_SE_HojaVisitaVW> SE_HojaVisitaVWSel(int iPk_ListaActividad)
        {
            try
            {
                List<Obj_SE_HojaVisitaVW> lHojaVisita = Table<Obj_SE_HojaVisitaVW>().Where(t => t.i_Fk_ListaActividad == iPk_ListaActividad).ToList();

                return new List<Obj_SE_HojaVisitaVW>(lHojaVisita);

            }
            catch (Exception ex)
            {
                return new List<Obj_SE_HojaVisitaVW>();
            }

        }

        /// <summary>
        /// Filters the Obj_SE_HojaVisitaFinca mapped type by iFk_Finca; errors give an empty list.
        /// </summary>
        public List<Obj_SE_HojaVisitaFinca> SE_HojaVisitaVWSelFinca(int iPk_Finca)
        {
            try
            {
                List<Obj_SE_HojaVisitaFinca> lHojaVisita = Table<Obj_SE_HojaVisitaFinca>().Where(t => t.iFk_Finca == iPk_Finca).ToList();

                return new List<Obj_SE_HojaVisitaFinca>(lHojaVisita);

            }
            catch (Exception ex)
            {
                return new List<Obj_SE_HojaVisitaFinca>();
            }

        }

        /// <summary>
        /// Inserts a sheet linked to an activity list and returns its new key, or 0 if anything
        /// throws.
        /// </summary>
        public int SE_HojaVisitaIns(Obj_SE_HojaVisita obj_SE)
        {
            try
            {
                //Obteniendo el nuevo código
                List<Obj_SE_HojaVisita> datos = Query<Obj_SE_HojaVisita>("select * from SE_HojaVisita where iPk_HojaVisita = (select max(iPk_HojaVisita) from SE_HojaVisita)");

                // The key is max+1: if the largest existing iPk_HojaVisita is 7 the new sheet gets
                // 8, and an empty table gives 1. The key is written into obj_SE before the insert
                // runs, so the caller's object holds it even when the insert then fails.
                if (datos.Count > 0)
                {
                    obj_SE.iPk_HojaVisita = datos[0].iPk_HojaVisita + 1;
                }
                else
                {
                    obj_SE.iPk_HojaVisita = 1;
                }

                // The column list and the arguments to Execute must keep the same order and count,
                // 18 here; adding a column means editing both.
                string strQry = "insert into SE_HojaVisita (iPk_HojaVisita, d_NumeroHoja, iFk_Agencia, dt_Fecha, iFk_Productor, ";
                strQry += "vc_Recomendaciones, vc_Observaciones, iFk_Funcionario, iFk_Tecnica, ";
                strQry += "dt_FechaRegistro, iFk_Usuario, d_Area, d_Latitud, d_Logitud, i_Fk_ListaActividad, ";
                strQry += "dt_Inicio, dt_Final, b_Completada) ";
                strQry += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                Execute(strQry, obj_SE.iPk_HojaVisita, obj_SE.d_NumeroHoja, obj_SE.iFk_Agencia, obj_SE.dt_Fecha,
                                obj_SE.iFk_Productor, obj_SE.vc_Recomendaciones, obj_SE.vc_Observaciones, obj_SE.iFk_Funcionario,
                                obj_SE.iFk_Tecnica, obj_SE.dt_FechaRegistro, obj_SE.iFk_Usuario, obj_SE.d_Area, obj_SE.d_Latitud,
                                obj_SE.d_Logitud, obj_SE.i_Fk_ListaActividad, obj_SE.dt_Inicio, obj_SE.dt_Final, obj_SE.b_Completada);

                return obj_SE.iPk_HojaVisita;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Same key scheme and return rule as SE_HojaVisitaIns, but the sheet is tied to iFk_Finca
        /// and iFk_Rubro, and i_Fk_ListaActividad is left out of the insert.
        /// </summary>
        public int SE_HojaVisitaFincaIns(Obj_SE_HojaVisita obj_SE)
        {
            try
            {
                //Obteniendo el nuevo código
                List<Obj_SE_HojaVisita> datos = Query<Obj_SE_HojaVisita>("select * from SE_HojaVisita where iPk_HojaVisita = (select max(iPk_HojaVisita) from SE_HojaVisita)");

                if (datos.Count > 0)
                {
                    obj_SE.iPk_HojaVisita = datos[0].iPk_HojaVisita + 1;
                }
                else
                {
                    obj_SE.iPk_HojaVisita = 1;
                }

                // 19 columns, matched one to one and in order by the 19 arguments passed to
                // Execute below.
                string strQry = "insert into SE_HojaVisita (iPk_HojaVisita, d_NumeroHoja, iFk_Agencia, dt_Fecha, iFk_Productor, ";
                strQry += "vc_Recomendaciones, vc_Observaciones, iFk_Funcionario, iFk_Tecnica, ";
                strQry += "dt_FechaRegistro, iFk_Usuario, d_Area, d_Latitud, d_Logitud, ";
                strQry += "dt_Inicio, dt_Final, b_Completada, iFk_Finca, iFk_Rubro) ";
                strQry += "values(?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";

                Execute(strQry, obj_SE.iPk_HojaVisita, obj_SE.d_NumeroHoja, obj_SE.iFk_Agencia, obj_SE.dt_Fecha,
                                obj_SE.iFk_Productor, obj_SE.vc_Recomendaciones, obj_SE.vc_Observaciones, obj_SE.iFk_Funcionario,
                                obj_SE.iFk_Tecnica, obj_SE.dt_FechaRegistro, obj_SE.iFk_Usuario, obj_SE.d_Area, obj_SE.d_Latitud,
                                obj_SE.d_Logitud, obj_SE.dt_Inicio, obj_SE.dt_Final, obj_SE.b_Completada, obj_SE.iFk_Finca, obj_SE.iFk_Rubro);

                return obj_SE.iPk_HojaVisita;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Overwrites every editable field of the row matching obj_SE.iPk_HojaVisita, including
        /// i_Fk_ListaActividad, and returns the rows changed; 0 means either no such key or an
        /// exception.
        /// </summary>
        public int SE_HojaVisitaUpd(Obj_SE_HojaVisita obj_SE)
        {
            try
            {
                string strQry = "UPDATE SE_HojaVisita SET d_NumeroHoja = ?, iFk_Agencia = ?, dt_Fecha = ?, iFk_Productor = ?, ";
                strQry += "vc_Recomendaciones = ?, vc_Observaciones = ?, iFk_Funcionario = ?, iFk_Tecnica = ?, ";
                strQry += "dt_FechaRegistro = ?, iFk_Usuario = ?, d_Area = ?, d_Latitud = ?, d_Logitud = ?, i_Fk_ListaActividad = ?, ";
                strQry += "dt_Inicio = ?, dt_Final = ?, b_Completada = ? ";
                strQry += "WHERE iPk_HojaVisita = ? ";

                // The key is passed last because it fills the WHERE placeholder, which comes after
                // all SET placeholders.
                return Execute(strQry, obj_SE.d_NumeroHoja, obj_SE.iFk_Agencia, obj_SE.dt_Fecha,
                                obj_SE.iFk_Productor, obj_SE.vc_Recomendaciones, obj_SE.vc_Observaciones, obj_SE.iFk_Funcionario,
                                obj_SE.iFk_Tecnica, obj_SE.dt_FechaRegistro, obj_SE.iFk_Usuario, obj_SE.d_Area, obj_SE.d_Latitud,
                                obj_SE.d_Logitud, obj_SE.i_Fk_ListaActividad, obj_SE.dt_Inicio, obj_SE.dt_Final, obj_SE.b_Completada,
                                obj_SE.iPk_HojaVisita);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Actualiza la Hoja de Visita con la Finca y/o Rubro
        /// </summary>
        /// <param name="obj_SE"></param>
        /// <returns></returns>
        public int SE_HojaVisitaFincaUpd(Obj_SE_HojaVisita obj_SE)
        {
            // Like SE_HojaVisitaUpd but sets iFk_Finca and iFk_Rubro and leaves
            // i_Fk_ListaActividad untouched; 0 again covers both a missing row and an error.
            try
            {
                string strQry = "UPDATE SE_HojaVisita SET d_NumeroHoja = ?, iFk_Agencia = ?, dt_Fecha = ?, iFk_Productor = ?, ";
                strQry += "vc_Recomendaciones = ?, vc_Observaciones = ?, iFk_Funcionario = ?, iFk_Tecnica = ?, ";
                strQry += "dt_FechaRegistro = ?, iFk_Usuario = ?, d_Area = ?, d_Latitud = ?, d_Logitud = ?, ";
                strQry += "dt_Inicio = ?, dt_Final = ?, b_Completada = ?,  iFk_Finca = ?, iFk_Rubro = ? ";
                strQry += "WHERE iPk_HojaVisita = ? ";

                return Execute(strQry, obj_SE.d_NumeroHoja, obj_SE.iFk_Agencia, obj_SE.dt_Fecha,
                                obj_SE.iFk_Productor, obj_SE.vc_Recomendaciones, obj_SE.vc_Observaciones, obj_SE.iFk_Funcionario,
                                obj_SE.iFk_Tecnica, obj_SE.dt_FechaRegistro, obj_SE.iFk_Usuario, obj_SE.d_Area, obj_SE.d_Latitud,
                                obj_SE.d_Logitud, obj_SE.dt_Inicio, obj_SE.dt_Final, obj_SE.b_Completada,
                                obj_SE.iFk_Finca, obj_SE.iFk_Rubro, obj_SE.iPk_HojaVisita);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

        /// <summary>
        /// Changes only b_Transmitida and iPk_HojaVisitaQuaritec, leaving the sheet's content as it
        /// is; returns rows changed or 0.
        /// </summary>
        public int SE_HojaVisitaUpdEnviarTecnica(Obj_SE_HojaVisita obj_SE)
        {
            try
            {
                string strQry = "UPDATE SE_HojaVisita SET b_Transmitida = ?, iPk_HojaVisitaQuaritec = ? WHERE iPk_HojaVisita = ? ";

                return Execute(strQry, obj_SE.b_Transmitida, obj_SE.iPk_HojaVisitaQuaritec, obj_SE.iPk_HojaVisita);

            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Stores the signature bytes on one sheet; true only means no exception, since a key with
        /// no matching row still returns true.
        /// </summary>
        public bool SE_HojaVisitaUpdFirma (int iPk_HojaVisita, byte[] img_Firma)
        {
            try
            {
                string strQry = "UPDATE SE_HojaVisita SET img_Firma = ? WHERE iPk_HojaVisita = ? ";

                Execute(strQry, img_Firma, iPk_HojaVisita);

                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the number of rows removed, so 0 covers both an unknown key and an error; rows
        /// in other tables are not touched.
        /// </summary>
        public int SE_HojaVisitaDel(int iPk_HojaVisita)
        {
            try
            {
                return Execute("delete from SE_HojaVisita where iPk_HojaVisita = ? ", iPk_HojaVisita);
            }
            catch (Exception ex)
            {
                return 0;
            }
        }

    }
 }
