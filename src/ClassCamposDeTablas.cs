/*
 * Turns a raw column name into a short caption for four fixed tables. A two-column table of name
 * and caption pairs is picked by table name and searched for the column. The input name is
 * returned unchanged when the table or column is not listed.
 */
namespace Indices_Selbero
{
    class ClassCamposDeTablas
    {
        /// <summary>
        /// Example: Nombre("COMPROBA", "CODEDEB") returns "Debe", while Nombre("COMPROBA", "XYZ")
        /// or any unknown table returns the input itself.
        /// </summary>
        public string Nombre(string Tabla, string Campo)
        {
            string Nom = Campo;
            // Starts as an empty 0 by 0 array, so an unlisted table skips the search below.
            string[,] tcds = new string[0, 0];
            switch (Tabla)
            {
                case "COVOBRAS":
                    tcds = new string[9, 2] { { "COSCODI", "Código" }, { "OBRARUT", "Empresa" }, { "OBICONS", "I-Constr" }, 
                    { "OBUF", "Val.Uf" }, { "OBPESOS", "Val.Pesos" }, { "OBESTADO", "Estado" }, { "OBCLIENTE", "Cliente" }, { "OBINICIO", "F.Inic." },
                    { "OBNOMBRE", "Nombre Obra" } };
                    break;
                case "COVOC":
                    tcds = new string[18, 2] { { "CC", "Código" }, { "RUTEMP", "Empresa" }, { "NUMERO", "Nro." },
                      { "FECHA", "Fecha" }, { "RUT", "Rut" }, { "NOMBRE", "Proveed" }, {"TIPO" , "TipoDoc"},
                      { "CONCEPTO", "Detalle" }, { "EXENTO", "Exento" }, { "NETO", "Neto" }, { "IVA", "Iva" }, { "RETEN", "Retenc" },
                      { "TOT", "Total" }, { "RECEPCIONADO", "Recepcionado" }, { "SALDORECEP", "Saldo Rec" }, {"PAGO" , "Pago"},
                      {"FECHAENTREGA" , "Fec.Entrega"}, {"SALDOPAGO" , "Por Pagar"}                 };
                    break;
                case "ACTFIJO":
                    tcds = new string[8, 2] {{ "AFCODIG", "Código" }, { "AFCUENT", "Cuenta" }, { "AFCCOST", "C.c.:" }, 
                    { "AFDESCR", "Descripción" },{ "AFFEADQ", "Fecha" },{ "AFDOCUM", "Dcoto." },{ "TIPO", "TipoDoc" },{ "AFVALCO", "Monto" } };
                    break;
                case "COMPROBA":
                    tcds = new string[11, 2] { { "CODELIN", "Lin" }, { "CODECUE", "Cuenta" }, { "CODECEN", "C.c.:" },
                    { "CODEDEB", "Debe" }, { "CODEHAB", "Haber" }, { "CODEFEC", "Fecha" }, { "CODEANA", "Rut" },
                    { "CODENUE", "Docto." }, { "CODETIP", "Tp" }, { "CODENUM", "Nro." }, { "CODEGLO", "Glosa" } };
                    break;
            }
            // The second dimension is 2 for every listed table and 0 for the empty default, which
            // is what this check tells apart.
            if (tcds.GetLength(1) > 0)
            {
                for (int i = 0; i < tcds.GetLength(0); i++)
                {
                    // The comparison is exact and case-sensitive, and the first matching row wins.
                    if (tcds[i, 0] == Campo)
                    {
                        Nom = tcds[i, 1];
                        break;
                    }
                }
            }
            return Nom;
        }
    }
}
