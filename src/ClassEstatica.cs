/*
 * Extension method that returns a string's rightmost Largo characters, padding short strings with
 * leading spaces first.
 */
using System.Windows.Forms;

namespace Indices_Selbero
{
    static class ClassEstatica
    {
        public static string Rigth(this string Texto, int Largo)
        {
            if (Texto.Length < Largo) { Texto = Texto.PadLeft(Largo, ' '); }

            // For example, "ab" with Largo 4 gives "  ab", and "abcdef" gives "cdef".
            return Texto.Substring(Texto.Length - Largo);
        }

    }
}
