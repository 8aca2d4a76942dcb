using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    public class AccesoDatosTests
    {
        [Fact]
        public void UnaTablaCreadaDesdeCamposSeGrabaYSeLee()
        {
            Prueba.NuevaBase();
            ClassBaseDatos Bd = new ClassBaseDatos();
            // Una tabla que ya existe con menos columnas recibe las que faltan en un solo ALTER.
            Bd.Graba("CREATE TABLE ProdTram(ProdEmpresa DOUBLE DEFAULT 0)");
            Bd.ValidaBd(Tablas.ProdTram.ToString());
            Assert.False(Bd.SiFaltanCampos(Tablas.ProdTram.ToString()));

            string[,] Fila = { { "ProdEmpresa", "76543210", "Numero" }, { "ProdCodigo", "A-1", "Caracter" }, { "ProdDescrip", "Té O'Higgins", "Caracter" },
                               { "ProdPrecio", "1990,5", "Numero" }, { "ProdStock", "12", "Numero" } };
            Assert.True(Bd.Graba(Bd.SqlGraba("ProdTram", Fila, "INSERT", "", false)));
            DataTable Dt = Bd.TablaConFiltro("ProdTram", "SELECT * FROM ProdTram WHERE ProdCodigo='A-1'");

            Assert.Single(Dt.Rows);
            Assert.Equal("Té O'Higgins", Dt.Rows[0]["ProdDescrip"]);
            Assert.Equal(1990.5, Dt.Rows[0]["ProdPrecio"]);
            Assert.Equal(76543210.0, Dt.Rows[0]["ProdEmpresa"]);
            Assert.Equal(12m, Dt.Rows[0]["ProdStock"]);
            Assert.Equal(0.0, Dt.Rows[0]["ProdCosto"]);
        }

        [Fact]
        public void UnaHojaDeLibroSeLeeConSusTipos()
        {
            string Libro = Path.Combine(Prueba.NuevaBase(), "ventas.xlsx");
            Prueba.Libro(Libro, new[] { "Hoja1" }, new[] {
                new object[] { "FECHA", "PRODUCTO", "TOTAL", "NOMBRE" },
                new object[] { new DateTime(2024, 3, 5), 101, 5000, "Té" },
                new object[] { new DateTime(2024, 4, 1), 102, 800, "Café" } });
            Subruti Sub = new Subruti();

            Assert.Equal("Hoja1$", Sub.RecuperaEstruExcel(Libro).Rows[0]["TABLE_NAME"]);
            DataTable Hoja = Sub.RecuperaHojaExcel(Libro, "Hoja1$");
            Assert.Equal(2, Hoja.Rows.Count);
            Assert.Equal(new DateTime(2024, 3, 5), Hoja.Rows[0]["FECHA"]);
            Assert.Equal(101.0, Hoja.Rows[0]["PRODUCTO"]);
            Assert.Equal("Café", Hoja.Rows[1]["NOMBRE"]);
            DataTable Filtrada = Sub.RecuperaHojaExcel(Libro, "Hoja1$", "WHERE TOTAL>1000");
            Assert.Equal(5000.0, Assert.Single(Filtrada.Rows.Cast<DataRow>())["TOTAL"]);
        }

        [Fact]
        public void UnDbfSeLeeSinLosRegistrosBorrados()
        {
            string Datos = Prueba.NuevaBase();
            Prueba.Dbf(Path.Combine(Datos, "PLCUENT.DBF"), new[] { "PCTCODI N 8", "PCTNOMB C 30", "PCTCIER D 8", "PCTVIGE L 1" },
                new object[] { 1010100, "CAJA", new DateTime(2023, 12, 31), true },
                new object[] { 1010200, "BANCO", new DateTime(2023, 12, 31), false, "borrado" },
                new object[] { 2010100, "PROVEEDORES ÑUÑOA", "", false });

            DataTable Dt = new Subruti().Tabla("PLCUENT", " ORDER BY PCTCODI", ClassParametros.ConexionDbf);

            Assert.Equal(2, Dt.Rows.Count);
            Assert.Equal(1010100.0, Dt.Rows[0]["PCTCODI"]);
            Assert.Equal(new DateTime(2023, 12, 31), Dt.Rows[0]["PCTCIER"]);
            Assert.Equal(true, Dt.Rows[0]["PCTVIGE"]);
            Assert.Equal("PROVEEDORES ÑUÑOA", Dt.Rows[1]["PCTNOMB"]);
            Assert.Equal(DBNull.Value, Dt.Rows[1]["PCTCIER"]);
        }
    }
}
