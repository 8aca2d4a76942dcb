using System;
using System.Data;
using System.Text;

namespace Indices_Selbero
{
    /// <summary>
    /// Libros de compras y ventas: encabezados en LIBROCOMPRAS o LIBROVENTAS y líneas en
    /// DETALLECOMPRAS o DETALLEVENTAS, o los DBF del año en la carpeta de la empresa.
    /// </summary>
    class ClassFacturas
    {
        private int FacRutEmpresa = 0;
        private int FacMes = 0;
        private int FacAno = 0;
        private bool DBF = false;

        public ClassFacturas()
        {
        }

        public ClassFacturas(string RutEmpresa, string Mes, string Año, string Libro, bool Dbf)
        {
            FacRutEmpresa = Convert.ToInt32(RutEmpresa);
            FacMes = Convert.ToInt32(Mes);
            FacAno = Convert.ToInt32(Año);
            DBF = Dbf;
        }

        public bool DBF_
        {
            get { return DBF; }
            set { DBF = value; }
        }
        public int F_FacMes
        {
            get { return FacMes; }
            set { FacMes = value; }
        }
        public int F_FacAno
        {
            get { return FacAno; }
            set { FacAno = value; }
        }

        /// <summary>
        /// Encabezamiento y Detalle del libro en el mes F_FacMes de F_FacAno. En dBase el libro es
        /// el archivo del año (Subruti.NombreLibro) y su detalle el mismo nombre con "D" en la
        /// tercera letra, de cuyas líneas se toman las del mes por DCOFEC; si no está, el libro
        /// viene vacío.
        /// </summary>
        public DataSet RecupArchivos(string Libro, string Mes, string Año, bool Dbf)
        {
            Subruti Sub = new Subruti();
            DataTable Enca = new DataTable();
            DataTable Deta = new DataTable();
            if (Dbf)
            {
                string Nombre = Sub.NombreLibro(Libro, Mes, Año);
                string Detalle = Nombre.Substring(0, 2) + "D" + Nombre.Substring(3, 5);
                if (Sub.ExisteArchivo(false, Nombre))
                {
                    Enca = Sub.Tabla(Nombre, "", ClassParametros.ConexionCliente);
                }
                if (Sub.ExisteArchivo(false, Detalle))
                {
                    Deta = Sub.Tabla(new StringBuilder("SELECT * FROM " + Detalle + " WHERE MONTH(DCOFEC)=?"), ClassParametros.ConexionCliente, new object[] { FacMes });
                }
            }
            else
            {
                ClassBaseDatos BaseDato = new ClassBaseDatos();
                bool Ventas = Libro == Libros.Ventas.ToString();
                string[] Tabla = { Ventas ? Tablas.LIBROVENTAS.ToString() : Tablas.LIBROCOMPRAS.ToString(), Ventas ? Tablas.DETALLEVENTAS.ToString() : Tablas.DETALLECOMPRAS.ToString() };
                object[] Valores = { FacRutEmpresa, FacMes, FacAno };
                Enca = BaseDato.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tabla[0] + " WHERE FacRutEmpresa=? AND FacMes=? AND FacAno=? ORDER BY FacFolio"), Valores);
                Deta = BaseDato.TablaConFiltro(new StringBuilder("SELECT * FROM " + Tabla[1] + " WHERE DetRutEmpresa=? AND DetMes=? AND DetAno=?"), Valores);
            }
            Enca.TableName = EncabDetalle.Encabezamiento.ToString();
            Deta.TableName = EncabDetalle.Detalle.ToString();
            DataSet Ds = new DataSet();
            Ds.Tables.Add(Enca);
            Ds.Tables.Add(Deta);
            return Ds;
        }
    }
}
