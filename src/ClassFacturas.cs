namespace Indices_Selbero
{
    /// <summary>
    /// Libros de compras y ventas.
    /// </summary>
    class ClassFacturas
    {
        public ClassFacturas()
        {
        }
    }
}
