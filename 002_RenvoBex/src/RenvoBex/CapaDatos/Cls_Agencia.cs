/*
 * Reads agency rows from a local SQLite database through sqlite-net. The constructor opens the
 * file at the given path and creates the Obj_Agencia table if it is missing. The lookups then
 * return all agencies, the agencies of one regional direction, or one agency by name or by key.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    class Cls_Agencia : SQLiteConnection
    {
        public Cls_Agencia(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_Agencia>();
        }

        public List<Obj_Agencia> ObtenerAgencia()
        {
            try
            {
                return new List<Obj_Agencia>(Table<Obj_Agencia>().ToList());

            }
            catch (Exception ex)
            {
                string strMsg =  ex.Message;
                return new List<Obj_Agencia>();
            }            
        }
        /// <summary>
        /// Filters on iFk_DireccionRegional, and no match gives an empty list; a query error
        /// reaches the caller because nothing here catches it.
        /// </summary>
        public List<Obj_Agencia> ObtenerAgencia(int iPk_Direccion)
        {
            return new List<Obj_Agencia>(Table<Obj_Agencia>().Where(t => t.iFk_DireccionRegional == iPk_Direccion).ToList());
        }
        public Obj_Agencia ObtenerAgencia(string str_Agencia)
        {
            // An empty name returns a blank Obj_Agencia without querying, while a name with no
            // match makes First throw to the caller; ObtenerAgenciaID instead catches that case
            // and returns a blank object.
            if (str_Agencia != "")
            {
                return Table<Obj_Agencia>().Where(t => t.vc_NombreAgencia == str_Agencia).First();
            }
            else
            {
                return new Obj_Agencia();
            }            
        }

        public Obj_Agencia ObtenerAgenciaID(int iPk_Agencia)
        {
            try
            {
                return Table<Obj_Agencia>().Where(t => t.iPk_Agencia == iPk_Agencia).First();
            }
            catch
            {
                return new Obj_Agencia();
            }
        }    
    }
}
