/*
 * Checks Subruti's helpers with no database: Cantpal writes an amount in uppercase Spanish words
 * ending in PESOS and can split that text into lines of a given width, and the month helpers step
 * months across year ends.
 */
using Indices_Selbero;
using Xunit;

namespace Indices_Selbero.Tests
{
    public class UtilidadesTests
    {
        [Fact]
        public void LosMontosSeEscribenEnPalabras()
        {
            Subruti Sub = new Subruti();
            // Los grupos en cero dejan espacios dobles; se comparan las palabras.
            System.Func<long, string> Palabras = Valor => string.Join(" ", Sub.Cantpal(Valor).Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
            Assert.Equal("CUARENTA Y CINCO PESOS", Palabras(45));
            Assert.Equal("DOCE MIL TRESCIENTOS CUARENTA Y CINCO PESOS", Palabras(12345));
            Assert.Equal("UN MILLON DE PESOS", Palabras(1000000));
            Assert.Equal("CIENTO UN MILLONES DE PESOS", Palabras(101000000));
            Assert.Equal("CUARENTA MILLONES DE PESOS", Palabras(40000000));
            // A negative amount is written without any sign word.
            Assert.Equal("CUARENTA Y DOS MILLONES QUINIENTOS MIL PESOS", Palabras(-42500000));
            // Thousands of millions are written as "MIL MILLONES", starting with "UN" for one.
            Assert.Equal("UN MIL MILLONES DE PESOS", Palabras(1000000000));
            Assert.Equal("DOS MIL QUINIENTOS MILLONES DE PESOS", Palabras(2500000000));
            Assert.Equal("UN MIL DOSCIENTOS TREINTA Y CUATRO MILLONES QUINIENTOS SESENTA Y SIETE MIL OCHOCIENTOS NOVENTA PESOS", Palabras(1234567890));

            // With a width, Cantpal returns the whole text, the first line of at most that width,
            // and the rest.
            string[] Lineas = Sub.Cantpal(12345, 20);
            Assert.Equal(Lineas[0], Lineas[1] + Lineas[2]);
            Assert.True(Lineas[1].Length <= 20);
            Assert.StartsWith(" ", Lineas[2]);
            // Text that fits in the width leaves the rest empty.
            Assert.Equal("", Sub.Cantpal(45, 40)[2]);
        }

        [Fact]
        public void LaAritmeticaDeMesesCruzaElAño()
        {
            Subruti Sub = new Subruti();
            Assert.Equal(new[] { 12, 2023 }, Sub.MesAnterior("1", "2024"));
            Assert.Equal(new[] { 1, 2025 }, Sub.MesSiguiente("12", "2024"));
            // Four months before March 2024: 3 - 4 wraps back to November 2023.
            Assert.Equal(new[] { 11, 2023 }, Sub.MesesAnteriores("3", "2024", 4));
            // With true, MesAño gives the following month as year times 100 plus month: December
            // 2024 becomes 202501.
            Assert.Equal(202501, Sub.MesAño(12, 2024, true));
            Assert.Equal(202403, Sub.MesAño(3, 2024, false));
            // February 2024 is a leap month, so its last day is 29.
            Assert.Equal(29, Sub.UltimoDia(2, 2024));
            Assert.Equal("03", Sub.mesp(3));
            // mesp pads one digit to two and leaves longer numbers as they are.
            Assert.Equal("2023", Sub.mesp(2023));
            // validarut returns the check character for the number.
            Assert.Equal("K", Sub.validarut(11111112));
        }
    }
}
