namespace Indices_Selbero
{
    /// <summary>
    /// Tipos de documento del SII.
    /// </summary>
    class ClassDocSii
    {
    }
}
