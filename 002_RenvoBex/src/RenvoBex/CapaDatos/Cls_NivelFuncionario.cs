/*
 * Keeps a local SQLite copy of Funcionario level records, where each row combines level, agency,
 * direction and personal data of one person. Lookups read all rows, or the first row that matches
 * a cedula or a vc_UsuarioAD value. They fall back to a new default object when the argument is
 * empty or nothing matches. Rows are added one at a time with the key supplied by the caller; no
 * key is computed here.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;

namespace RenvoBex.CapaDatos
{
    public class Cls_NivelFuncionario : SQLiteConnection
    {
        public Cls_NivelFuncionario(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<obj_NivelFuncionario>();
        }

        public List<obj_NivelFuncionario> ObtenerNivelFuncionario()
        {
            try
            {
                // Returns every stored row; an error yields an empty list.
                return new List<obj_NivelFuncionario>(Table<obj_NivelFuncionario>().ToList());
            }
            catch (Exception ex)
            {
                var re = ex.Message;
                return new List<obj_NivelFuncionario>();
            }
        }

        public obj_NivelFuncionario ObtenerNivelFuncionario(string strCedula) 
        {
            try
            {
                // An empty cedula returns a default object without querying the table.
                if (strCedula == "")
                {
                    return new obj_NivelFuncionario();
                }
                else
                {
                    // First throws when no row has this cedula, and the catch turns that into a
                    // default object. So a missing person and an error look the same to callers.
                    return Table<obj_NivelFuncionario>().Where(t => t.vc_Cedula == strCedula).First();
                }

            }
            catch (Exception ex)
            {
                var re = ex.Message;
                return new obj_NivelFuncionario();
            }
        }

        public obj_NivelFuncionario ObtenerNivelFuncionarioUsuario(string strUsuario)
        {
            try
            {
                if (strUsuario == "")
                {
                    return new obj_NivelFuncionario();
                }
                else
                {
                    // Same rule keyed on vc_UsuarioAD: empty input or no match gives a default
                    // object.
                    return Table<obj_NivelFuncionario>().Where(t => t.vc_UsuarioAD == strUsuario).First();
                }

            }
            catch (Exception ex)
            {
                var re = ex.Message;
                return new obj_NivelFuncionario();
            }
        }


        public bool IngresarNivelFuncionario(obj_NivelFuncionario obj_NF)
        {
            try
            {
                // Writes 27 columns into vw_NivelFuncionario, and i_Pk_NivelFuncionario is taken
                // from obj_NF exactly as given.
                string strCom = "insert into vw_NivelFuncionario(i_Pk_NivelFuncionario, i_Fk_Nivel, i_ValorNivel, vc_Usuario, i_Fk_Estado, vc_UsuarioRegistro, dt_FechaRegistro, vc_UsuarioModificacion, dt_FechaModificacion, i_Fk_ValorAgencia, i_Fk_ValorDireccion, i_Fk_Funcionario, vc_Codigo, vc_Nombre, vc_Descripcion, vc_Cedula, vc_NombreFuncionario, vc_PrimerApellido, vc_SegundoApellido, NombreCompleto, vc_Email, vc_UsuarioAD, i_Pk_Funcionario, vc_NombreAgencia, vc_CodigoAgencia, vc_NombreDireccion, vc_CodigoDireccion) values(?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?,?) ";

                // The values follow the column list one for one, so adding a column means changing
                // both lists in the same position.
                Execute(strCom, obj_NF.i_Pk_NivelFuncionario, obj_NF.i_Fk_Nivel, obj_NF.i_ValorNivel, obj_NF.vc_Usuario, obj_NF.i_Fk_Estado, obj_NF.vc_UsuarioRegistro, obj_NF.dt_FechaRegistro, obj_NF.vc_UsuarioModificacion, obj_NF.dt_FechaModificacion, obj_NF.i_Fk_ValorAgencia, obj_NF.i_Fk_ValorDireccion, obj_NF.i_Fk_Funcionario, obj_NF.vc_Codigo, obj_NF.vc_Nombre, obj_NF.vc_Descripcion, obj_NF.vc_Cedula, obj_NF.vc_NombreFuncionario, obj_NF.vc_PrimerApellido, obj_NF.vc_SegundoApellido, obj_NF.NombreCompleto, obj_NF.vc_Email, obj_NF.vc_UsuarioAD, obj_NF.i_Pk_Funcionario, obj_NF.vc_NombreAgencia, obj_NF.vc_CodigoAgencia, obj_NF.vc_NombreDireccion, obj_NF.vc_CodigoDireccion);

                return true;

            }
            catch (Exception)
            {
                // Any exception from building or running the insert returns false, and nothing is
                // written when it does.
                return false;
            }
        }



    }




}
