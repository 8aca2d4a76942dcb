using System;
using System.Windows.Forms;

namespace Indices_Selbero
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // FormComparaSelbero is the main window started here.
            Application.Run(new FormComparaSelbero());
        }
    }
}
