/*
 * Opens a sqlite-net connection on the given file and serves farm lookup data from it. The
 * constructor creates or updates only the Obj_Tenencia table; the other three tables are read as
 * they already exist in the file. Each table has a pair of reads: the whole table as a list, and a
 * single row by primary key. The single-row read uses First, which throws
 * InvalidOperationException if the key is absent.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace RenvoBex.CapaDatos
{
    public class Cls_VariosFinca : SQLiteConnection
    {
        public Cls_VariosFinca(string path) : base(path, true)
        {
            CrearTablas();
        }

        //Se definen las tablas a utilizar
        private void CrearTablas()
        {
            // Only this table is created here, so the Obj_YearProducir, Obj_MensualVenta and
            // Obj_MensualGasto queries fail if those tables are absent from the file.
            CreateTable<Obj_Tenencia>();
        }

        public List<Obj_Tenencia> ObtenerTenencia()
        {
            return new List<Obj_Tenencia>(Table<Obj_Tenencia>().ToList());
        }

        public Obj_Tenencia ObtenerTenencia(int iPk_Tenencia)
        {
            return Table<Obj_Tenencia>().Where(t => t.iPk_Tenencia == iPk_Tenencia).First();
        }

        public List<Obj_YearProducir> ObtenerYearProducir()
        {
            return new List<Obj_YearProducir>(Table<Obj_YearProducir>().ToList());
        }

        public Obj_YearProducir ObtenerYearProducir(int i_Pk_YearProducir)
        {
            return Table<Obj_YearProducir>().Where(t => t.i_Pk_YearProducir == i_Pk_YearProducir).First();
        }

        public List<Obj_MensualVenta> ObtenerMensualVenta()
        {
            return new List<Obj_MensualVenta>(Table<Obj_MensualVenta>().ToList());
        }

        public Obj_MensualVenta ObtenerMensualVenta(int i_Pk_MensualVentas)
        {
            return Table<Obj_MensualVenta>().Where(t => t.i_Pk_MensualVentas == i_Pk_MensualVentas).First();
        }

        public List<Obj_MensualGasto> ObtenerMensualGasto()
        {
            return new List<Obj_MensualGasto>(Table<Obj_MensualGasto>().ToList());
        }

        public Obj_MensualGasto ObtenerMensualGasto(int i_Pk_MensualGastos)
        {
            return Table<Obj_MensualGasto>().Where(t => t.i_Pk_MensualGastos == i_Pk_MensualGastos).First();
        }
    }
}
