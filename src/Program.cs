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
            // Form1 is the main window started here; this helper form is not the one opened at
            // startup.
            Application.Run(new Form1());
        }
    }
}
