/*
 * Looks up regional directions in SQLite, and the constructor ensures the Obj_DireccionRegional
 * table exists. The readers return every row, the row whose vc_NombreDireccion equals a given
 * name, or the row with a given iPk_Direccion. Every reader catches errors, so a failure yields an
 * empty list or a blank Obj_DireccionRegional rather than an exception.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenvoBex.CapaDatos
{
    public class Cls_DireccionRegional : SQLiteConnection
    {
        public Cls_DireccionRegional(string path) : base(path)
        {
            CrearTablas();
        }

        private void CrearTablas()
        {
            CreateTable<Obj_DireccionRegional>();
        }

        public List<Obj_DireccionRegional> ObtenerDireccionRegional()
        {
            try 
            {
                return new List<Obj_DireccionRegional>(Table<Obj_DireccionRegional>().ToList());

            }
            catch (Exception ex)
            {
                string strMsg = ex.Message;
                return new List<Obj_DireccionRegional>();
            }
        }

        public Obj_DireccionRegional ObtenerDireccionRegional(string strDireccion)
        {
            try
            {
                // An empty name returns a blank object without a query. A name with no match makes
                // First throw, and the catch turns that into a blank object too, so callers get
                // the same result in both cases.
                if (strDireccion != "")
                {
                    return Table<Obj_DireccionRegional>().Where(t => t.vc_NombreDireccion == strDireccion).First();
                }
                else
                {
                    return new Obj_DireccionRegional();
                }
            }
            catch (Exception ex)
            {
                string strmsg = ex.Message;
                return new Obj_DireccionRegional();
            }

        }

        public Obj_DireccionRegional ObtenerDireccionRegionalID(int iPk_Direccion)
        {
            try
            {
                return Table<Obj_DireccionRegional>().Where(t => t.iPk_Direccion == iPk_Direccion).First();
            }
            catch 
            {
                return new Obj_DireccionRegional();
            }
        }    
    }
}
