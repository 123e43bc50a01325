/*
 * Manages herd composition rows tied to an initial-data record, and the constructor ensures the
 * NG_ComposicionHato table exists. NG_ComposicionHatoSelNG lists the rows of one
 * i_Fk_DatosInicial, NG_ComposicionHatoIns adds a row under the next free key, and
 * NG_ComposicionHatoDel removes one row by key. Cat_TipoHatoSel reads the Obj_MFP_Cat_TipoHato
 * catalogue, whose table this class does not create. All methods catch errors and return an empty
 * list or 0.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_NG_ComposicionHato : SQLiteConnection
    {
        public Cls_NG_ComposicionHato(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_NG_ComposicionHato>();
        }


        public List<Obj_NG_ComposicionHato> NG_ComposicionHatoSelNG(int i_Fk_DatosInicial)
        {
            try
            {
                return new List<Obj_NG_ComposicionHato>(Table<Obj_NG_ComposicionHato>().Where(t => t.i_Fk_DatosInicial == i_Fk_DatosInicial).ToList());
            }
            catch (Exception)
            {
                return new List<Obj_NG_ComposicionHato>();
            }
        }

        public List<Obj_MFP_Cat_TipoHato> Cat_TipoHatoSel()
        {
            try
            {
                return new List<Obj_MFP_Cat_TipoHato>(Table<Obj_MFP_Cat_TipoHato>().ToList());
            }
            catch (Exception)
            {
                return new List<Obj_MFP_Cat_TipoHato>();
            }
        }

        public int NG_ComposicionHatoIns(Obj_NG_ComposicionHato obj_NG)
        {
            try
            {
                // The new key is the largest i_Pk_ComposicionHato plus one, so 7 gives 8 and an
                // empty table gives 1. It is written into obj_NG and returned, so the caller gets
                // the key and not a row count.
                string strQuery = "select * from NG_ComposicionHato where i_Pk_ComposicionHato = (select max(i_Pk_ComposicionHato) from NG_ComposicionHato)";
                List<Obj_NG_ComposicionHato> lstMax = Query<Obj_NG_ComposicionHato>(strQuery);

                if (lstMax.Count > 0)
                {
                    obj_NG.i_Pk_ComposicionHato = (lstMax[0].i_Pk_ComposicionHato + 1);
                }
                else
                {
                    obj_NG.i_Pk_ComposicionHato = 1;
                }

                string strInsert = "insert into NG_ComposicionHato (i_Pk_ComposicionHato, i_Fk_DatosInicial, i_Fk_TipoAnimal, i_Peso, i_Cantidad, d_Concetrado, vc_TipoAnimal)  ";
                strInsert += "values(?, ?, ?, ?, ?, ?, ?)";

                Execute(strInsert, obj_NG.i_Pk_ComposicionHato, obj_NG.i_Fk_DatosInicial, obj_NG.i_Fk_TipoAnimal, obj_NG.i_Peso, obj_NG.i_Cantidad,
                    obj_NG.d_Concetrado, obj_NG.vc_TipoAnimal);

                return obj_NG.i_Pk_ComposicionHato;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int NG_ComposicionHatoDel(int i_Pk_ComposicionHato)
        {
            try
            { 
                // Returns the number of rows deleted, which is 0 when the key does not exist.
                // Errors are written to the console and also give 0, so the two cases look alike
                // to callers.
                return Execute("delete from NG_ComposicionHato where i_Pk_ComposicionHato = ? ", new object[] { i_Pk_ComposicionHato });
            }
            catch (Exception iErr)
            {
                System.Console.WriteLine(iErr.Message);
                return 0;
            }
        }
    }
}
