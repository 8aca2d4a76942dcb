/*
 * Checks ClassBaseDatos on a new database. A table created with one column gets the rest of its
 * columns from ValidaBd. A row built from name, value and type triples is inserted and read back.
 * dBase field names map to the table's column names.
 */
using System.Data;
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

            // Each row holds a column name, its value as text and its type. "1990,5" uses a
            // decimal comma and is expected back as 1990.5. The quote in O'Higgins must survive
            // the INSERT.
            string[,] Fila = { { "ProdEmpresa", "76543210", "Numero" }, { "ProdCodigo", "A-1", "Caracter" }, { "ProdDescrip", "Té O'Higgins", "Caracter" },
                               { "ProdPrecio", "1990,5", "Numero" }, { "ProdStock", "12", "Numero" } };
            Assert.True(Bd.Graba(Bd.SqlGraba("ProdTram", Fila, "INSERT", "", false)));
            DataTable Dt = Bd.TablaConFiltro("ProdTram", "SELECT * FROM ProdTram WHERE ProdCodigo='A-1'");

            Assert.Single(Dt.Rows);
            Assert.Equal("Té O'Higgins", Dt.Rows[0]["ProdDescrip"]);
            Assert.Equal(1990.5, Dt.Rows[0]["ProdPrecio"]);
            Assert.Equal(76543210.0, Dt.Rows[0]["ProdEmpresa"]);
            Assert.Equal(12m, Dt.Rows[0]["ProdStock"]);
            // ProdCosto was not in the CREATE but reads back as 0.0, so ValidaBd must have added
            // it. ProdStock comes back as decimal, while the other numbers come back as double.
            Assert.Equal(0.0, Dt.Rows[0]["ProdCosto"]);

            // Al importar, cada campo dBase va a la columna de su nombre.
            Assert.Equal("HdTiempo", Bd.CamposEquiv(true, "HaberesyDescVar")["HDTIEMPO"]);
            Assert.Equal("HdTipo", Bd.CamposEquiv(true, "HaberesyDescVar")["HDTIPO"]);
        }
    }
}
