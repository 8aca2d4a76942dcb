/*
 * Opens the main window and checks its start state: the month and year boxes hold the month before
 * today, and the statistics-type combo has four items with value 1 selected.
 */
using System;
using System.Windows.Forms;
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    public class InicioTests
    {
        [Fact]
        public void LaVentanaPrincipalAbreConElMesAnteriorYLosTiposDeEstadistica()
        {
            using (FormComparaSelbero Form = new FormComparaSelbero())
            {
                Form.Show();
                // The expected value comes from the clock, so in January the month is 12 and the
                // year is the previous one.
                DateTime MesAnterior = DateTime.Now.AddMonths(-1);
                Assert.Equal(MesAnterior.Month.ToString(), Form.Controls.Find("texMes", true)[0].Text);
                Assert.Equal(MesAnterior.Year.ToString(), Form.Controls.Find("texAño", true)[0].Text);
                ComboBox Tipo = (ComboBox)Form.Controls.Find("ComboTipoEstad", true)[0];
                Assert.Equal(4, Tipo.Items.Count);
                Assert.Equal(1, Tipo.SelectedValue);
                Form.Close();
            }
        }
    }
}
