using System;
using System.Data;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// Empresa de la tabla Empresas, buscada por su RUT.
    /// </summary>
    class ClassEmpresas
    {
        private int EmRut = 0;
        private string EmRs = "";
        private bool Dbf = false;
        private DataTable DtEmpresa = new DataTable();

        public ClassEmpresas()
        {
        }
        public ClassEmpresas(bool Dbf)
        {
            this.Dbf = Dbf;
        }

        public int EmRut_
        {
            get { return EmRut; }
            set { EmRut = value; }
        }
        /// <summary>
        /// Razón social seguida de los apellidos, si los tiene.
        /// </summary>
        public string EmRs_
        {
            get { return EmRs; }
        }

        public void RecuperaDatos()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            DtEmpresa = Bd.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tablas.Empresas.ToString() + " WHERE EmRut=?"), new object[] { EmRut });
            EmRs = "";
            if (DtEmpresa.Rows.Count > 0)
            {
                StringBuilder Cad = new StringBuilder(DtEmpresa.Rows[0]["EmNombreRs"].ToString().Trim());
                foreach (string Campo in new string[] { "EmApPaterno", "EmpMaterno" })
                {
                    if (DtEmpresa.Rows[0][Campo].ToString().Trim().Length > 0)
                    {
                        Cad.Append(" " + DtEmpresa.Rows[0][Campo].ToString().Trim());
                    }
                }
                EmRs = Cad.ToString();
            }
        }
    }
}
