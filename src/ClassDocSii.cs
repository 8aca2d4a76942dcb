namespace Indices_Selbero
{
    /// <summary>
    /// Tipos de documento del SII, por su código como texto.
    /// </summary>
    class ClassDocSii
    {
        /// <summary>
        /// Boletas: 35, 38, 39 y 41.
        /// </summary>
        public bool SiBoleta(string Tipo)
        {
            return Tipo == "35" || Tipo == "38" || Tipo == "39" || Tipo == "41";
        }
        /// <summary>
        /// Comprobantes de pago con tarjeta (Transbank): 48.
        /// </summary>
        public bool SiTransbank(string Tipo)
        {
            return Tipo == "48";
        }
        /// <summary>
        /// Notas de crédito: 60 y 61.
        /// </summary>
        public bool SiNotaCred(string Tipo)
        {
            return Tipo == "60" || Tipo == "61";
        }
    }
}
