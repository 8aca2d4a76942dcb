using System;
using System.Data;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// Centros de costo: tabla CentroCosto de la base de datos o CECOSTO.DBF de la carpeta de datos.
    /// </summary>
    class ClassCcosto
    {
        private string Tabla = Tablas.CentroCosto.ToString();
        private DataTable CcDbf = new DataTable();

        public string C_Tabla
        {
            get { return Tabla; }
            set { Tabla = value; }
        }
        public DataTable CcDbf_
        {
            get { return CcDbf; }
        }

        /// <summary>
        /// Todos los centros de costo.
        /// </summary>
        public DataTable RecuperaToda(bool ParaAyuda)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            return Bd.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tabla + " ORDER BY CcCodigo"), "");
        }

        public void RecuperaDbf()
        {
            Subruti Sub = new Subruti();
            CcDbf = Sub.Tabla("CECOSTO", " ORDER BY COSCODI", ClassParametros.ConexionDbf);
        }
    }
}
