/*
 * Stores diagnosis headers in PS_TM_Diagnostico, each linked to a farm by i_Fk_Finca. A diagnosis
 * is created with a locally chosen key, listed per farm, edited, given a value in
 * i_Pk_PS_DiagnosticoQUARITEC, or deleted together with its rows in ROG_HGE_Respuestas. Failures
 * are returned as 0 or false rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenvoBex.CapaEntidad;
using SQLite;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    public class Cls_PS_TM_Diagnostico : SQLiteConnection
    {
        public Cls_PS_TM_Diagnostico(string path) : base(path)
        {
            CrearTablas();
        }

        void CrearTablas()
        {
            CreateTable<Obj_PS_TM_Diagnostico>();
        }

        /// <summary>
        /// Returns the new key rather than the INSERT's row count: a highest key of 9 gives 10, and
        /// an empty table gives 1. A return of 0 means an error.
        /// </summary>
        public int PS_TM_DiagnosticoIns(Obj_PS_TM_Diagnostico objNC)
        {
            try
            {
                var lpk = Query<Obj_PS_TM_Diagnostico>("select * from PS_TM_Diagnostico where i_Pk_PS_Diagnostico = (select max(i_Pk_PS_Diagnostico) from PS_TM_Diagnostico)", new string[] { });
                if (lpk.Count > 0)
                    objNC.i_Pk_PS_Diagnostico = lpk[0].i_Pk_PS_Diagnostico + 1;
                else
                    objNC.i_Pk_PS_Diagnostico = 1;

                var strIns = "insert into PS_TM_Diagnostico (i_Pk_PS_Diagnostico, i_Fk_Finca, i_Fk_Agencia, i_Fk_Funcionario, dt_FechaRegistro, vc_Usuario)  ";
                    strIns += "values(?, ?, ?, ?, ?, ?)";
                Execute(strIns, new object[] { objNC.i_Pk_PS_Diagnostico, objNC.i_Fk_Finca, objNC.i_Fk_Agencia, objNC.i_Fk_Funcionario,
                                               objNC.dt_FechaRegistro, objNC.vc_Usuario });
                return objNC.i_Pk_PS_Diagnostico;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns true whenever the UPDATE runs without error, even when no row has the key.
        /// </summary>
        public bool PS_TM_DiagnosticoUpd(Obj_PS_TM_Diagnostico objNG)
        {
            try
            {
                string strIns = "Update PS_TM_Diagnostico set i_Fk_Finca = ?, i_Fk_Agencia = ?, i_Fk_Funcionario = ?, dt_FechaRegistro = ?, vc_Usuario = ? ";
                       strIns += "where (i_Pk_PS_Diagnostico = ?) ";
                Execute(strIns, new object[] { objNG.i_Fk_Finca, objNG.i_Fk_Agencia, objNG.i_Fk_Funcionario, objNG.dt_FechaRegistro, objNG.vc_Usuario,
                                               objNG.i_Pk_PS_Diagnostico });
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// All diagnoses of one farm, or an empty list on error.
        /// </summary>
        public List<Obj_PS_TM_Diagnostico> PS_TM_DiagnosticoSelFinca(int i_Fk_Finca)
        {
            try
            {
                return this.Table<Obj_PS_TM_Diagnostico>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList();
            }
            catch (Exception)
            {
                return new List<Obj_PS_TM_Diagnostico>();
            }
        }

        public bool PS_TM_DiagnosticoDel(int i_Pk_PS_Diagnostico)
        {
            try
            {
                // Answer rows are removed before the diagnosis itself, so none is left pointing at
                // a missing diagnosis. If this first delete throws, the diagnosis is kept and
                // false is returned.
                string strDel = "DELETE FROM ROG_HGE_Respuestas where (i_Fk_PS_Diagnostico = ?) ";
                Execute(strDel, new object[] { i_Pk_PS_Diagnostico });                

                strDel = "DELETE FROM PS_TM_Diagnostico where (i_Pk_PS_Diagnostico = ?) ";
                Execute(strDel, new object[] { i_Pk_PS_Diagnostico });

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Stores the second key in i_Pk_PS_DiagnosticoQUARITEC of the local row and leaves the
        /// local key unchanged; the result is true unless the UPDATE throws.
        /// </summary>
        public bool PS_TM_DiagnosticoUpdEnviado(int i_Pk_PS_Diagnostico, int i_Pk_PS_DiagnosticoQUARITEC)
        {
            try
            {
                string strIns = "Update PS_TM_Diagnostico set i_Pk_PS_DiagnosticoQUARITEC = ?  ";
                       strIns += "where (i_Pk_PS_Diagnostico = ?) ";
                Execute(strIns, new object[] { i_Pk_PS_DiagnosticoQUARITEC, i_Pk_PS_Diagnostico});
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
