/*
 * Serves household lookup lists and household rows from a SQLite file through sqlite-net. The
 * constructor creates or updates the Obj_Etnia and Obj_Escolaridad tables; the other tables read
 * here must already exist in the file. Most types have a full-list read and a single-row read by
 * id. The single-row read returns the first match and throws InvalidOperationException when
 * nothing matches. Household rows can also be read as a list by their i_Fk_PuenteAgro link.
 */
using RenvoBex.CapaEntidad;
using SQLite;
using System.Collections.Generic;
using System.Linq;

namespace RenvoBex.CapaDatos
{
    public class Cls_VariosHogar : SQLiteConnection
    {
        public Cls_VariosHogar(string path) : base(path, true)
        {
            CrearTablas();
        }

        //Se definen las tablas a utilizar
        private void CrearTablas()
        {
            CreateTable<Obj_Etnia>();
            CreateTable<Obj_Escolaridad>();
        }

        public List<Obj_Etnia> ObtenerEtnia()
        {
            return new List<Obj_Etnia>(Table<Obj_Etnia>().ToList());
        }

        public List<Obj_Escolaridad> ObtenerEscolaridad()
        {
            return new List<Obj_Escolaridad>(Table<Obj_Escolaridad>().ToList());
        }

        public Obj_Etnia ObtenerEtnia(int i_Pk_Etnia)
        {
            return Table<Obj_Etnia>().Where(t => t.i_Pk_Etnia == i_Pk_Etnia).First();
        }

        public Obj_Escolaridad ObtenerEscolaridad(int i_Fk_NivelEducativo)
        {
            // This looks up by i_Fk_NivelEducativo rather than by a primary key. If several rows
            // share that level, only the first row SQLite returns comes back.
            return Table<Obj_Escolaridad>().Where(t => t.i_Fk_NivelEducativo == i_Fk_NivelEducativo).First();
        }

        public List<Obj_IngresoBruto> ObtenerIngresoBruto()
        {
            return new List<Obj_IngresoBruto>(Table<Obj_IngresoBruto>().ToList());
        }

        public Obj_IngresoBruto ObtenerIngresoBruto(int i_Pk_IngresoBruto)
        {
            return Table<Obj_IngresoBruto>().Where(t => t.i_Pk_IngresoBruto == i_Pk_IngresoBruto).First();
        }

        public List<Obj_Parentesco> ObtenerParentesco()
        {
            return new List<Obj_Parentesco>(Table<Obj_Parentesco>().ToList());
        }

        public Obj_Parentesco ObtenerParentesco(int i_Pk_Parentesco)
        {
            return Table<Obj_Parentesco>().Where(t => t.i_Pk_Parentesco == i_Pk_Parentesco).First();
        }

        public List<obj_CondicionActividad> ObtenerCondicion()
        {
            return new List<obj_CondicionActividad>(Table<obj_CondicionActividad>().ToList());
        }

        public obj_CondicionActividad ObtenerCondicion(int i_Pk_Condicion)
        {
            return Table<obj_CondicionActividad>().Where(t => t.i_Pk_Condicion == i_Pk_Condicion).First();
        }

        public List<Obj_VWHogar> ObtenerHogarVW(int i_PK_PuenteAgro)
        {
            // Returns all household rows linked to one i_Fk_PuenteAgro; an id with no households
            // gives an empty list, not an exception.
            return new List<Obj_VWHogar>(Table<Obj_VWHogar>().Where(t => t.i_Fk_PuenteAgro == i_PK_PuenteAgro).ToList());
        }

        public Obj_VWHogar ObtenerHogar(int i_Pk_Hogar)
        {
            // Unlike ObtenerHogarVW, this throws when the id is absent.
            return Table<Obj_VWHogar>().Where(t => t.i_Pk_Hogar == i_Pk_Hogar).First();
        }

        public List<Obj_EstadoCivil> ObtenerEstadoCivil()
        {
            return new List<Obj_EstadoCivil>(Table<Obj_EstadoCivil>().ToList());
        }

        public Obj_EstadoCivil ObtenerEstadoCivil(int i_Pk_EstadoCivil)
        {
            return Table<Obj_EstadoCivil>().Where(t => t.i_Pk_EstadoCivil == i_Pk_EstadoCivil).First();
        }
    }
}
