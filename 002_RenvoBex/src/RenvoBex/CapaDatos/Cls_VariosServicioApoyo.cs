/*
 * Reads support-service lookup tables and records one PuenteAgro entry's support-service answers
 * in six link tables of a SQLite file via sqlite-net. The constructor creates or updates only the
 * Obj_TipoOrganizacion table. The lookup list reads rethrow any read error, and the single-row
 * reads throw when the key is absent. The insert methods write raw SQL with ? parameters and
 * report failure as false instead of throwing. EliminarServicioApoyo clears all six link tables
 * for one PuenteAgro id, so calling it before the inserts replaces earlier answers instead of
 * adding to them.
 */
using RenvoBex.CapaEntidad;
using System;
using System.Collections.Generic;
using System.Linq;
using SQLite;

namespace RenvoBex.CapaDatos
{
    public class Cls_VariosServicioApoyo : SQLiteConnection
    {        
        public Cls_VariosServicioApoyo(string path) : base(path, true)
        {
            CrearTablas();
        }


        //Se definen las tablas a utilizar
        private void CrearTablas()
        {
            CreateTable<Obj_TipoOrganizacion>();
        }

        public List<Obj_TipoOrganizacion> ObtenerTipoOrganizacion()
        {
            try
            {
                return new List<Obj_TipoOrganizacion>(Table<Obj_TipoOrganizacion>().ToList());
            }
            catch (Exception e)
            {
                // The message is read into a local, and the exception is rethrown with throw;,
                // which keeps its stack trace, so callers see the original error. The same pattern
                // repeats in the list reads below.
                var m = e.Message;

                throw;
            }                   
        }

        public List<Obj_TipoActProd> ObtenerTipoActProd()
        {
            try
            {
                return new List<Obj_TipoActProd>(Table<Obj_TipoActProd>().ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
            
        }

        public Obj_TipoActProd ObtenerTipoActProd(int iPk_TipoProduccion)
        {
            // First throws InvalidOperationException when no row has this iPk_TipoProduccion; the
            // single-row reads below behave the same way.
            return Table<Obj_TipoActProd>().Where(t => t.iPk_TipoProduccion == iPk_TipoProduccion).First();
        }

        public List<Obj_Situaciones> ObtenerSituaciones()
        {
            try
            {
                return new List<Obj_Situaciones>(Table<Obj_Situaciones>().ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
        }

        public Obj_Situaciones ObtenerSituaciones(int i_Pk_TipoSituacion)
        {
            return Table<Obj_Situaciones>().Where(t => t.i_Pk_TipoSituacion == i_Pk_TipoSituacion).First();
        }
        
        public List<Obj_FuenteFinanciamiento> ObtenerFuentes()
        {
            try
            {
                return new List<Obj_FuenteFinanciamiento>(Table<Obj_FuenteFinanciamiento>().ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
        }

        public Obj_FuenteFinanciamiento ObtenerFuentes(int iPK)
        {
            return Table<Obj_FuenteFinanciamiento>().Where(t => t.iPk_TipoFinanciamiento == iPK).First();
        }

        public List<Obj_Instituciones> ObtenerInstituciones()
        {
            try
            {
                return new List<Obj_Instituciones>(Table<Obj_Instituciones>().ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
        }

        public List<Obj_Instituciones> ObtenerInstitucionesPA()
        {
            try
            {
                // Keeps only the institutions flagged b_PuenteAgro; ObtenerInstitucionesPANo
                // narrows this set further.
                return new List<Obj_Instituciones>(Table<Obj_Instituciones>().Where(t => t.b_PuenteAgro == true).ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
        }

        public List<Obj_Instituciones> ObtenerInstitucionesPANo()
        {
            try
            {
                // Both flags must be true. For example, a row with b_PuenteAgro true and
                // b_NoReembolsable false appears in ObtenerInstitucionesPA but not here.
                return new List<Obj_Instituciones>(Table<Obj_Instituciones>().Where(t => t.b_PuenteAgro == true && t.b_NoReembolsable == true).ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
        }

        public Obj_Instituciones ObtenerInstitucion(int iPK)
        {
            return Table<Obj_Instituciones>().Where(t => t.i_PK_Institucion == iPK).First();
        }

        public List<Obj_InstitucionServicio> ObtenerInstitucionServicio()
        {
            try
            {
                return new List<Obj_InstitucionServicio>(Table<Obj_InstitucionServicio>().ToList());
            }
            catch (Exception e)
            {
                var m = e.Message;

                throw;
            }
        }

        public Obj_InstitucionServicio ObtenerInstitucionServicio(int iPK)
        {
            return Table<Obj_InstitucionServicio>().Where(t => t.i_Pk_InstitucionServicio == iPK).First();
        }
               
        //SE UTILIZAN TABLAS NORMALES Y NO CLASES            
        //INST
        public Boolean PA_SA_InstitucionesIns(int iPk_PuenteAgro, int i_Pk_Institucion)
        {
            try
            {
                // vc_Otro is always written as an empty string; the same holds in the service and
                // organization inserts.
                string sSQL = "INSERT INTO PA_SA_Instituciones (i_Fk_PuenteAgro, i_Fk_Institucion, vc_Otro) VALUES(?, ?, ?)";

                // Execute returns the affected row count, which is ignored here; reaching the next
                // line is taken as success.
                Execute(sSQL, iPk_PuenteAgro, i_Pk_Institucion, "");
                return true;
            }
            catch
            {
                // Any failure, such as a missing table or a constraint error, is swallowed and
                // reported only as false.
                return false;
            }
        }

        //INSTSERVICIO
        public Boolean PA_SA_InstitucionServicioIns(int iPk_PuenteAgro, int i_Pk_Institucion)
        {
            try
            {
                string sSQL = "INSERT INTO PA_SA_InstitucionServicio (i_Fk_PuenteAgro, i_Fk_InstitucionServicio, vc_Otro) VALUES(?, ?, ?)";

                Execute(sSQL, iPk_PuenteAgro, i_Pk_Institucion, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        //RECURSO NO REEMBOLSABLE RECIBIO
        public Boolean PA_SA_RecursoNoReembolsableRIns(int iPk_PuenteAgro, int i_Pk_Institucion)
        {
            try
            {
                // b_Recibio and b_Tramita are fixed literals in the SQL, so only the two ids are
                // bound. This method always inserts a new row, so for both flags to end up in one
                // row, call it before PA_SA_RecursoNoReembolsableTIns.
                string sSQL = "INSERT INTO PA_SA_RecursoNoReembolsable (i_Fk_PuenteAgro, i_Fk_Institucion, b_Recibio, b_Tramita) VALUES(?, ?, 1, 0)";

                Execute(sSQL, iPk_PuenteAgro, i_Pk_Institucion);
                return true;
            }
            catch
            {
                return false;
            }
        }
        //RECURSO NO REEMBOLSABLE TRAMITA
        public Boolean PA_SA_RecursoNoReembolsableTIns(int iPk_PuenteAgro, int i_Pk_Institucion)
        {
            try
            {
                string sSQL = "";

                // Looks for an existing row with the same PuenteAgro and institution pair. For
                // example, if PA_SA_RecursoNoReembolsableRIns(5, 3) stored (5, 3, 1, 0), this call
                // updates that row to (5, 3, 1, 1); with no such row, it inserts (5, 3, 0, 1).
                if(Query<Obj_SA_RecursoNoRem>("select * from PA_SA_RecursoNoReembolsable where i_Fk_PuenteAgro = ? and i_Fk_Institucion = ?", iPk_PuenteAgro, i_Pk_Institucion).Count > 0)
                {
                    sSQL = "Update PA_SA_RecursoNoReembolsable set b_Tramita = 1 where i_Fk_PuenteAgro = ? and i_Fk_Institucion = ?";
                }else
                {
                    sSQL = "INSERT INTO PA_SA_RecursoNoReembolsable (i_Fk_PuenteAgro, i_Fk_Institucion, b_Recibio, b_Tramita) VALUES(?, ?, 0, 1)";
                }
                
                // Both statements bind the same two parameters in the same order, so one Execute
                // call serves either branch.
                Execute(sSQL, iPk_PuenteAgro, i_Pk_Institucion);
                return true;
            }
            catch(Exception error)
            {
                // The error text goes to the console before false is returned; the exception
                // itself is not passed on.
                Console.WriteLine( error.Message);
                return false;
            }
        }

        //REG ACT PROD
        public Boolean PA_SA_RegActProductivaIns(int iPk_PuenteAgro, int i_Pk_ActProductiva)
        {
            try
            {
                string sSQL = "INSERT INTO PA_SA_RegActProductiva (i_Fk_TipoProduccion, i_Fk_PuenteAgro) VALUES(?, ?)";

                // The arguments are passed activity first because the column list starts with
                // i_Fk_TipoProduccion, which is the reverse of the method's parameter order.
                Execute(sSQL, i_Pk_ActProductiva, iPk_PuenteAgro);
                return true;
            }
            catch
            {
                return false;
            }
        }

        //SITUACIONES
        public Boolean PA_SA_SituacionesIns(int iPk_PuenteAgro, int i_Fk_Situacion)
        {
            try
            {
                string sSQL = "INSERT INTO PA_SA_Situaciones (i_Fk_PuenteAgro, i_Fk_Situacion) VALUES(?, ?)";

                Execute(sSQL, iPk_PuenteAgro, i_Fk_Situacion);
                return true;
            }
            catch
            {
                return false;
            }
        }

        //TIPO ORGANIZACION
        public Boolean PA_SA_TipoOrganizacionIns(int iPk_PuenteAgro, int i_Fk_TipoOrganizacion)
        {
            try
            {
                string sSQL = "INSERT INTO PA_SA_TipoOrganizacion (i_Fk_PuenteAgro, i_Fk_TipoOrganizacion, vc_Otro) VALUES(?, ?, ?)";

                Execute(sSQL, iPk_PuenteAgro, i_Fk_TipoOrganizacion, "");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public Boolean EliminarServicioApoyo(int iPk_PuenteAgro)
        {
            try
            {
                // The six deletes run one by one without a transaction. If one throws, the earlier
                // deletes stay applied, the later ones are skipped and false is returned. A
                // PuenteAgro id with no rows deletes nothing and still returns true.
                Execute("delete from PA_SA_Instituciones where i_Fk_PuenteAgro = ?", iPk_PuenteAgro);
                Execute("delete from PA_SA_InstitucionServicio where i_Fk_PuenteAgro = ?", iPk_PuenteAgro);
                Execute("delete from PA_SA_RecursoNoReembolsable where i_Fk_PuenteAgro = ?", iPk_PuenteAgro);
                Execute("delete from PA_SA_RegActProductiva where i_Fk_PuenteAgro = ?", iPk_PuenteAgro);
                Execute("delete from PA_SA_Situaciones where i_Fk_PuenteAgro = ?", iPk_PuenteAgro);
                Execute("delete from PA_SA_TipoOrganizacion where i_Fk_PuenteAgro = ?", iPk_PuenteAgro);

                return true;
            }
            catch (Exception error)
            {
                Console.WriteLine(error.Message);
                return false;
            }
        }

    }
}
