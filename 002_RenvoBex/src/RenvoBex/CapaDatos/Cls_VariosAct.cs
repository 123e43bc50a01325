/*
 * Reads lookup rows from a SQLite file through sqlite-net, with one connection per instance. The
 * constructor opens the file at the given path and creates or updates the Obj_Destino, Obj_Canal
 * and Obj_UnidadMedida tables before any query runs. The list methods return whole tables, or rows
 * filtered by b_PuenteAgro or by a foreign key. The single-row overloads return the first row
 * whose key matches, and they throw when none does.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace RenvoBex.CapaDatos
{
    public class Cls_VariosAct : SQLiteConnection
    {
        /// <summary>
        /// The second base argument is sqlite-net's storeDateTimeAsTicks flag.
        /// </summary>
        public Cls_VariosAct(string path) : base(path, true)
        {
            CrearTablas();
        }

        //Se definen las tablas a utilizar
        private void CrearTablas()
        {
            // CreateTable adds a missing table or missing columns and keeps existing rows, so
            // reopening the same file does not wipe the catalog.
            CreateTable<Obj_Destino>();
            CreateTable<Obj_Canal>();
            CreateTable<Obj_UnidadMedida>();
        }

        public List<Obj_UnidadMedida> ObtenerUnidadMedidaPA()
        {
            // sqlite-net turns the b_PuenteAgro lambda into a SQL WHERE clause, so only flagged
            // rows are read from the file.
            return new List<Obj_UnidadMedida>(Table<Obj_UnidadMedida>().Where(t => t.b_PuenteAgro == true).ToList());
        }

        public Obj_UnidadMedida ObtenerUnidadMedida(int i_Pk_Unidad)
        {
            // First throws InvalidOperationException when no row has this key, so callers must
            // pass an id that exists.
            return Table<Obj_UnidadMedida>().Where(t => t.i_PK_UnidadMedida == i_Pk_Unidad).First();
        }

        public List<Obj_Destino> ObtenerDestinoPA()
        {
            return new List<Obj_Destino>(Table<Obj_Destino>().Where(t => t.b_PuenteAgro == true).ToList());
        }

        public Obj_Destino ObtenerDestino(int i_Pk_Destino)
        {
            return Table<Obj_Destino>().Where(t => t.i_Pk_Destino == i_Pk_Destino).First();
        }

        public List<Obj_Canal> ObtenerCanalPA()
        {
            return new List<Obj_Canal>(Table<Obj_Canal>().Where(t => t.b_PuenteAgro == true).ToList());
        }

        public Obj_Canal ObtenerCanal(int i_Pk_Canal)
        {
            return Table<Obj_Canal>().Where(t => t.i_Pk_CanalComercializacion == i_Pk_Canal).First();
        }

        public List<Obj_Periodo> ObtenerPeriodo()
        {
            // Obj_Periodo is not created in CrearTablas, so this read and its overload need the
            // table to already exist in the file; the same holds for the livestock-unit, purpose
            // and species tables further down.
            return new List<Obj_Periodo>(Table<Obj_Periodo>().ToList());
        }

        public Obj_Periodo ObtenerPeriodo(int i_Pk_Periodo)
        {
            // The id is compared with iPk_TipoProducion, and the first matching row is returned.
            return Table<Obj_Periodo>().Where(t => t.iPk_TipoProducion == i_Pk_Periodo).First();
        }

        public List<Obj_UnidadPecuaria> ObtenerUnidadPecuariaPA()
        {
            // The raw SQL leaves out the rows with ids 7 and 8. ObtenerPropositosProductos reads
            // purposes tied to 8, one of the excluded ids.
            return Query<Obj_UnidadPecuaria>("SELECT * FROM [Cat_TipoUnidadPecuaria] where iPk_TipoUnidadPecuaria not in(7, 8)");
        }

        public Obj_UnidadPecuaria ObtenerUnidadPecuaria(int i_PK_UP)
        {
            return Table<Obj_UnidadPecuaria>().Where(t=> t.iPk_TipoUnidadPecuaria == i_PK_UP).First();
        }

        public List<Obj_Proposito> ObtenerPropositosUP(int iFk_TipoUnidadPecuaria)
        {
            return new List<Obj_Proposito>(Table<Obj_Proposito>().Where(t => t.iFk_TipoUnidadPecuaria == iFk_TipoUnidadPecuaria).ToList());
        }

        public Obj_Proposito ObtenerPropositos(int i_PK_AUP)
        {            
            return Table<Obj_Proposito>().Where(t => t.iPk_ActividadUnidadPecuaria == i_PK_AUP).First();            
        }

        public List<Obj_Proposito> ObtenerPropositosProductos()
        {
            // The fixed value 8 selects purposes linked to a type that ObtenerUnidadPecuariaPA
            // leaves out.
            return new List<Obj_Proposito>(Table<Obj_Proposito>().Where(t => t.iFk_TipoUnidadPecuaria == 8).ToList());
        }

        public List<Obj_Especie> ObtenerEspecieAcuicola()
        {
            return new List<Obj_Especie>(Table<Obj_Especie>().ToList());
        }

        public Obj_Especie ObtenerEspecieAcuicola(int iPk_Especie)
        {
            return Table<Obj_Especie>().Where(t => t.i_Pk_EspecieAcuicola == iPk_Especie).First();
        }
    }
}
