using System;
using System.Windows.Forms;

namespace Indices_Selbero
{
    static class Program
    {
        /// <summary>
        /// Punto de entrada principal para la aplicación. Con el argumento "FormPrueba" abre el
        /// formulario de desarrollo en lugar de la ventana principal.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Un error en un manejador de la ventana muestra el diálogo de error y el programa sigue, como en Windows.
            Application.ThreadException += (sender, e) => new ThreadExceptionDialog(e.Exception).ShowDialog();
            // La sesión llena ClassParametros y crea en la base las tablas que faltan.
            ClassInicioSesion Inicio = new ClassInicioSesion();
            Inicio.RevisaTablas(TablasDelPrograma);
            // FormComparaSelbero is the main window started here.
            if (args.Length > 0 && args[0] == "FormPrueba")
            {
                Application.Run(new FormPrueba());
            }
            else
            {
                Application.Run(new FormComparaSelbero());
            }
        }

        /// <summary>
        /// Tablas de la base principal que usan los trabajos del programa; su esquema está en ClassBaseDatos.Campos.
        /// </summary>
        internal static readonly string[] TablasDelPrograma = {
            Tablas.Empresas.ToString(), Tablas.Clientes.ToString(), Tablas.CentroCosto.ToString(), Tablas.PLCUENT.ToString(),
            Tablas.Region.ToString(), Tablas.Ciudad.ToString(), Tablas.Comuna.ToString(),
            Tablas.ProdTram.ToString(), Tablas.StockTram.ToString(), Tablas.VtasProductosTram.ToString(),
            Tablas.LibroHonorarios.ToString(), Tablas.DetalleHonorarios.ToString(), Tablas.LibroIngresos.ToString(), Tablas.DetalleIngresos.ToString(),
            Tablas.LIBROCOMPRAS.ToString(), Tablas.DETALLECOMPRAS.ToString(), Tablas.LIBROVENTAS.ToString(), Tablas.DETALLEVENTAS.ToString(),
            Tablas.UltimaCta.ToString(), Tablas.Centralizaciones.ToString(), Tablas.Comprobantes.ToString(), Tablas.Fut.ToString() };
    }
}
