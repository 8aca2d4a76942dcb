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
        private int EmCtProvee = 0;
        private int EmCtIvaRetC = 0;
        private int EmCtIvaCre = 0;
        private int EmCtIvaIla = 0;
        private int EmCtClient = 0;
        private int EmCtIvaDeb = 0;
        private int EmCtCliebo = 0;
        private int EmCtVentas = 0;
        private DataTable DtEmpresa = new DataTable();

        public ClassEmpresas()
        {
        }
        public ClassEmpresas(bool Dbf)
        {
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
        /// Cuentas por defecto de la empresa: proveedores, IVA retenido en compras, IVA crédito,
        /// impuestos adicionales, clientes, IVA débito, clientes de boletas y ventas.
        /// </summary>
        public int EmCtProvee_
        {
            get { return EmCtProvee; }
            set { EmCtProvee = value; }
        }
        public int EmCtIvaRetC_
        {
            get { return EmCtIvaRetC; }
            set { EmCtIvaRetC = value; }
        }
        public int EmCtIvaCre_
        {
            get { return EmCtIvaCre; }
            set { EmCtIvaCre = value; }
        }
        public int EmCtIvaIla_
        {
            get { return EmCtIvaIla; }
            set { EmCtIvaIla = value; }
        }
        public int EmCtClient_
        {
            get { return EmCtClient; }
            set { EmCtClient = value; }
        }
        public int EmCtIvaDeb_
        {
            get { return EmCtIvaDeb; }
            set { EmCtIvaDeb = value; }
        }
        public int EmCtCliebo_
        {
            get { return EmCtCliebo; }
            set { EmCtCliebo = value; }
        }
        public int EmCtVentas_
        {
            get { return EmCtVentas; }
            set { EmCtVentas = value; }
        }

        /// <summary>
        /// La empresa desde MAEP_10.DBF de la carpeta de datos (MAEPRAS, MAEPAPE, MAEPAPM; la
        /// cuenta de honorarios por pagar en MAEPCHXP, si el archivo la tiene).
        /// </summary>
        public void RecuperaDatosDbf()
        {
            Subruti Sub = new Subruti();
            DtEmpresa = Sub.Tabla(new StringBuilder("SELECT * FROM MAEP_10 WHERE MAEPRUT=?"), ClassParametros.ConexionDbf, new object[] { EmRut });
            EmRs = "";
            if (DtEmpresa.Rows.Count > 0)
            {
                DataRow Fila = DtEmpresa.Rows[0];
                EmRs = Nombre(Fila, "MAEPRAS", "MAEPAPE", "MAEPAPM");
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
                DataRow Fila = DtEmpresa.Rows[0];
                EmRs = Nombre(Fila, "EmNombreRs", "EmApPaterno", "EmpMaterno");
                int.TryParse(Fila["EmCtHonxpa"].ToString(), out EmCtHonxpa);
                int.TryParse(Fila["EmCtProvee"].ToString(), out EmCtProvee);
                int.TryParse(Fila["EmCtIvaRetC"].ToString(), out EmCtIvaRetC);
                int.TryParse(Fila["EmCtIvaCre"].ToString(), out EmCtIvaCre);
                int.TryParse(Fila["EmCtIvaIla"].ToString(), out EmCtIvaIla);
                int.TryParse(Fila["EmCtClient"].ToString(), out EmCtClient);
                int.TryParse(Fila["EmCtIvaDeb"].ToString(), out EmCtIvaDeb);
                int.TryParse(Fila["EmCtCliebo"].ToString(), out EmCtCliebo);
                int.TryParse(Fila["EmCtVentas"].ToString(), out EmCtVentas);
            }
        }

        /// <summary>
        /// Razón social seguida de los apellidos que la fila tenga y no estén en blanco.
        /// </summary>
        private string Nombre(DataRow Fila, string CampoRs, params string[] Apellidos)
        {
            StringBuilder Cad = new StringBuilder(Fila[CampoRs].ToString().Trim());
            foreach (string Campo in Apellidos)
            {
                if (Fila.Table.Columns.Contains(Campo) && Fila[Campo].ToString().Trim().Length > 0)
                {
                    Cad.Append(" " + Fila[Campo].ToString().Trim());
                }
            }
            return Cad.ToString();
        }
    }
}
