/*
 * Lists plans and the items attached to a plan through iFk_PlanAT, and fetches a single plan or
 * item by key. The constructor creates both tables. The list methods turn failures into empty
 * lists, while the single-row lookups throw when nothing matches.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenvoBex.CapaDatos
{
    public class Cls_Rubros:SQLiteConnection
    {
        public Cls_Rubros(string path):base(path)
        {
            
            CrearTablas();

        }

        void CrearTablas()
            {
            CreateTable<Obj_PlanAT>();
            CreateTable<Obj_Rubro>();
            }

        #region RUBRO

        /// <summary>
        /// Returns all plans. The overload taking an int returns one plan instead.
        /// </summary>
        public List<Obj_PlanAT> ObtenerPlanAT()
        {
            try
            {
                return new List<Obj_PlanAT>((from t in Table<Obj_PlanAT>()
                                            select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_PlanAT>();
            }
        }

        /// <summary>
        /// Returns the items whose iFk_PlanAT equals the given plan key, or an empty list on
        /// failure.
        /// </summary>
        public List<Obj_Rubro> ObtenerRubroPlanAT(int iPk_PlanAT)
        {
            try
            {
                return new List<Obj_Rubro>((from t in Table<Obj_Rubro>()
                                                  where t.iFk_PlanAT == iPk_PlanAT
                                                  select t).ToList());

            }
            catch (Exception ex)
            {
                string strMensaje = ex.Message;
                return new List<Obj_Rubro>();
            }
        }



        /// <summary>
        /// First throws InvalidOperationException when no item has this key, and nothing here
        /// catches it.
        /// </summary>
        public Obj_Rubro ObtenerRubro(int iPk_Rubro)
        {
            return Table<Obj_Rubro>().Where(t => t.iPk_Rubro == iPk_Rubro).First();
        }

        public Obj_PlanAT ObtenerPlanAT(int iPk_PlanAT)
        {
            // Like ObtenerRubro, this throws when no plan has the given key.
            return Table<Obj_PlanAT>().Where(t => t.iPk_PlanAT == iPk_PlanAT).First();
        }
        #endregion RUBRO

    }
}
