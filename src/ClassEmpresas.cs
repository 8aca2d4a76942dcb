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
        private int EmCtHonxpa = 0;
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

        /// <summary>
        /// Cuenta de honorarios por pagar de la empresa.
        /// </summary>
        public int EmCtHonxpa_
        {
            get { return EmCtHonxpa; }
            set { EmCtHonxpa = value; }
        }

        /// <summary>
        /// La empresa desde MAEP_10.DBF de la carpeta de datos (MAEPRAS, MAEPAPE, MAEPAPM; la
        /// cuenta de honorarios por pagar en MAEPCHXP, si el archivo la tiene).
        /// </summary>
        public void RecuperaDatosDbf()
        {
            Subruti Sub = new Subruti();
            DtEmpresa = Sub.Tabla("MAEP_10", " WHERE MAEPRUT=" + EmRut, ClassParametros.ConexionDbf);
            EmRs = "";
            if (DtEmpresa.Rows.Count > 0)
            {
                DataRow Fila = DtEmpresa.Rows[0];
                StringBuilder Cad = new StringBuilder(Fila["MAEPRAS"].ToString().Trim());
                foreach (string Campo in new string[] { "MAEPAPE", "MAEPAPM" })
                {
                    if (DtEmpresa.Columns.Contains(Campo) && Fila[Campo].ToString().Trim().Length > 0)
                    {
                        Cad.Append(" " + Fila[Campo].ToString().Trim());
                    }
                }
                EmRs = Cad.ToString();
                if (DtEmpresa.Columns.Contains("MAEPCHXP"))
                {
                    int.TryParse(Fila["MAEPCHXP"].ToString(), out EmCtHonxpa);
                }
            }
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
                int.TryParse(DtEmpresa.Rows[0]["EmCtHonxpa"].ToString(), out EmCtHonxpa);
            }
        }
    }
}
