/*
 * Keeps diagnosis headers in the NC_Diagnostico table, and the constructor ensures that table
 * exists. Inserts compute the next key as the maximum plus one, and both updates match rows on
 * i_Pk_NC_Diagnostico. A finca query lists that finca's diagnoses, and the delete first removes
 * rows in ROG_HGE_Respuestas. Every method catches exceptions and reports failure as 0, false or
 * an empty list instead of throwing.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NC_Diagnostico : SQLiteConnection
    {
        public Cls_NC_Diagnostico(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NC_Diagnostico>();
        }

        public int NC_DiagnosticoIns(Obj_NC_Diagnostico objNC)
        {
            try
            {
                // The next key is the largest existing i_Pk_NC_Diagnostico plus one, so 41 becomes
                // 42 and an empty table starts at 1. The value is stored in objNC before the
                // insert and returned on success.
                string strQuery = "select * from NC_Diagnostico where i_Pk_NC_Diagnostico = (select max(i_Pk_NC_Diagnostico) from NC_Diagnostico)";
                List<Obj_NC_Diagnostico> lstMax = Query<Obj_NC_Diagnostico>(strQuery);

                if (lstMax.Count > 0)
                {
                    objNC.i_Pk_NC_Diagnostico = lstMax[0].i_Pk_NC_Diagnostico + 1;
                }
                else
                {
                    objNC.i_Pk_NC_Diagnostico = 1;
                }


                string strInsert = "insert into NC_Diagnostico (i_Pk_NC_Diagnostico, i_Fk_Finca, i_Fk_Agencia, i_Fk_Funcionario, dt_FechaRegistro, vc_Usuario)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?)";

                Execute(strInsert, objNC.i_Pk_NC_Diagnostico, objNC.i_Fk_Finca, objNC.i_Fk_Agencia, objNC.i_Fk_Funcionario, objNC.dt_FechaRegistro,
                    objNC.vc_Usuario);

                return objNC.i_Pk_NC_Diagnostico;
            }
            catch (Exception iErrIns)
            {
                string strMsg = iErrIns.Message;
                return 0;
            }
        }

        /// <summary>
        /// Every column except the key is overwritten from objNG. The affected-row count from
        /// Execute is not checked, so true only means no exception was thrown, and a key with no
        /// row still gives true.
        /// </summary>
        public bool NC_DiagnosticoUpd(Obj_NC_Diagnostico objNG)
        {
            try
            {
                string strUpd = "Update NC_Diagnostico set i_Fk_Finca = ?, i_Fk_Agencia = ?, i_Fk_Funcionario = ?, dt_FechaRegistro = ?, vc_Usuario = ? ";
                strUpd += "where (i_Pk_NC_Diagnostico = ?) ";

                Execute(strUpd, objNG.i_Fk_Finca, objNG.i_Fk_Agencia, objNG.i_Fk_Funcionario, objNG.dt_FechaRegistro, objNG.vc_Usuario,
                    objNG.i_Pk_NC_Diagnostico);

                return true;
            }
            catch (Exception iErrUpd)
            {
                string strMsg = iErrUpd.Message;
                return false;
            }            
        }

        public List<Obj_NC_Diagnostico> NC_DiagnosticoSelFinca(int i_Fk_Finca)
        {
            try
            {
                return new List<Obj_NC_Diagnostico>((Table<Obj_NC_Diagnostico>().Where(t => t.i_Fk_Finca == i_Fk_Finca).ToList()));
            }
            catch (Exception iErrSel)
            {
                string strErr = iErrSel.Message;
                return new List<Obj_NC_Diagnostico>();
            }
        }

        public bool NC_DiagnosticoDel(int i_Pk_NC_Diagnostico)
        {
            try
            {
                string strDel;

                // Rows in ROG_HGE_Respuestas whose i_Fk_NC_PerfilProductor equals the id are
                // deleted first, then the header row. If the second delete throws, the first has
                // already run and the method returns false.
                strDel = "DELETE FROM ROG_HGE_Respuestas where (i_Fk_NC_PerfilProductor = ?) ";
                Execute(strDel, i_Pk_NC_Diagnostico);



                strDel = "DELETE FROM NC_Diagnostico where (i_Pk_NC_Diagnostico = ?) ";
                Execute(strDel, i_Pk_NC_Diagnostico);

                return true;
            }
            catch (Exception iErrDel)
            {
                string strErr = iErrDel.Message;
                return false;
            }

        }

        /// <summary>
        /// Writes i_Pk_NC_DiagnosticoQUARITEC onto the local row with the given key. As with the
        /// other update, true is returned whether or not a row matched.
        /// </summary>
        public bool NC_DiagnosticoUpdEnviado(int i_Pk_NC_Diagnostico, int i_Pk_NC_DiagnosticoQUARITEC)
        {
            try
            {
                string strUpd = "Update NC_Diagnostico set i_Pk_NC_DiagnosticoQUARITEC = ?  ";
                strUpd += "where (i_Pk_NC_Diagnostico = ?) ";

                Execute(strUpd, i_Pk_NC_DiagnosticoQUARITEC, i_Pk_NC_Diagnostico);
                return true;
            }
            catch (Exception iErrEnviado)
            {
                string strErr = iErrEnviado.Message;
                return false;
            }            
        }
    }
}
