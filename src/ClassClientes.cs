using System;
using System.Data;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// Cliente de la tabla Clientes, buscado por su RUT.
    /// </summary>
    class ClassClientes
    {
        private int CRut = 0;
        private string Rs = "";
        private string UltimaCta = "";
        private DataTable DtCliente = new DataTable();
        private DataTable DtClientes = new DataTable();

        public DataTable C_DtClientes
        {
            get { return DtClientes; }
        }

        public int C_CRut
        {
            get { return CRut; }
            set { CRut = value; }
        }
        /// <summary>
        /// Nombre o razón social seguido de los apellidos, como lo arma ClassBaseDatos.LlenaRs.
        /// </summary>
        public string Rs_
        {
            get { return Rs; }
        }

        /// <summary>
        /// Cuenta que GrabaUltimaCta guarda como la última usada con este cliente.
        /// </summary>
        public string UltimaCta_
        {
            get { return UltimaCta; }
            set { UltimaCta = value; }
        }

        /// <summary>
        /// Guarda UltimaCta_ como la última cuenta del libro para la empresa y este cliente:
        /// Detalle la cuenta de las líneas, si no la del encabezado.
        /// </summary>
        public bool GrabaUltimaCta(string Libro, bool Detalle)
        {
            ClassUltimaCta Ultima = new ClassUltimaCta();
            Ultima.UltEmpresa_ = ClassParametros.RutCliente;
            Ultima.UltCliente_ = CRut;
            Ultima.Recupera();
            int Cuenta;
            int.TryParse(UltimaCta, out Cuenta);
            switch (Libro)
            {
                case "Compras":
                    if (Detalle) Ultima.UltCompra_ = Cuenta; else Ultima.UltProveedor_ = Cuenta;
                    break;
                case "Ventas":
                    if (Detalle) Ultima.UltVenta_ = Cuenta; else Ultima.UltClieCobrar_ = Cuenta;
                    break;
                case "Honorarios":
                    if (Detalle) Ultima.UltHonorarios_ = Cuenta; else Ultima.UltHonorXpagar_ = Cuenta;
                    break;
                case "Ingresos":
                    if (Detalle) Ultima.UltIngresos_ = Cuenta; else Ultima.UltClieCobrar_ = Cuenta;
                    break;
            }
            return Ultima.Graba();
        }

        /// <summary>
        /// Última cuenta del libro usada con el proveedor RutSinDv; si no hay, la cuenta MAEPCTA
        /// de Proveedores (PROVEED.DBF). UltimaCta guarda cuentas, no centros de costo: los
        /// llamadores piden la cuenta (Cc false).
        /// </summary>
        public string RecuperaUltCtaCc(string RutSinDv, ref DataTable Proveedores, string Libro, bool Detalle, bool Cc)
        {
            int Rut;
            int.TryParse(RutSinDv, out Rut);
            ClassUltimaCta Ultima = new ClassUltimaCta();
            Ultima.UltEmpresa_ = ClassParametros.RutCliente;
            Ultima.UltCliente_ = Rut;
            int Cuenta = Ultima.UltimasCtas(Libro, Detalle);
            if (Cuenta == 0)
            {
                DataRow[] Filas = Proveedores.Select("MAEPRUT=" + Rut);
                if (Filas.Length > 0)
                {
                    int.TryParse(Filas[0]["MAEPCTA"].ToString(), out Cuenta);
                }
            }
            return Cuenta.ToString();
        }

        /// <summary>
        /// Todos los clientes en C_DtClientes.
        /// </summary>
        public DataTable RecuperaDatos(bool ParaAyuda, string Were)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            DtClientes = Bd.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tablas.Clientes.ToString() + " ORDER BY CRut"), "");
            return DtClientes;
        }

        /// <summary>
        /// Nombre completo del cliente leído por RecuperaDatos().
        /// </summary>
        public string DevRs(bool ConApellidos)
        {
            return Rs;
        }

        public void RecuperaDatos()
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            DtCliente = Bd.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tablas.Clientes.ToString() + " WHERE CRut=?"), new object[] { CRut });
            Rs = "";
            if (DtCliente.Rows.Count > 0)
            {
                Rs = Bd.LlenaRs(ref DtCliente, CRut.ToString());
            }
        }
    }
}
