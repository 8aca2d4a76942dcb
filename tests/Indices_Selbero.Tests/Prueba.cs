/*
 * Gives each test a fresh temporary data folder and points the static ClassParametros connection
 * settings at it. It then builds the fixture files the tests need: empty Access files,
 * hand-written dBase III tables and minimal xlsx packages. Since those settings are static and
 * shared, the assembly attribute below turns off parallel test runs. NuevaBase must run first;
 * CreaTablas, Dbf and Libro then work inside the folder it returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Security;
using System.Text;
using System.Windows.Forms;
using Indices_Selbero;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Indices_Selbero.Tests
{
    /// <summary>
    /// Carpeta de datos nueva para cada prueba (Access por el sustituto de OLE DB), libros y DBF hechos por las pruebas.
    /// </summary>
    static class Prueba
    {
        /// <summary>
        /// Kept in one place so that NuevaBase and the CARPETAS row written by Carpetas carry the
        /// same Rut.
        /// </summary>
        public const int Rut = 76543210;

        public static string NuevaBase()
        {
            // A GUID in N format (32 hex digits, no dashes) makes the folder unique per call, so
            // no test sees files left by another.
            string Carpeta = Path.Combine(Path.GetTempPath(), "selbero-" + Guid.NewGuid().ToString("N"));
            // The test files read exported files from subfolder 999. Subfolder 1 is the data
            // source of ConexionCliente and matches CodigoCliente = 1.
            Directory.CreateDirectory(Path.Combine(Carpeta, "999"));
            Directory.CreateDirectory(Path.Combine(Carpeta, "1"));
            // A zero-byte file at the path that ConexionSisconta and ConexionDefecto both name.
            File.WriteAllBytes(Path.Combine(Carpeta, "Sisconta.mdb"), new byte[0]);
            ClassParametros.BaseDatosDefecto = TipoBd.Access.ToString();
            ClassParametros.ConexionSisconta = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Carpeta + @"\Sisconta.mdb";
            ClassParametros.ConexionDefecto = ClassParametros.ConexionSisconta;
            // A dBase connection takes a folder as its Data Source and treats each .DBF in it as a
            // table. That is why Dbf writes PLCUENT.DBF and CECOSTO.DBF straight into this folder.
            ClassParametros.ConexionDbf = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Carpeta + ";Extended Properties=dBASE IV";
            ClassParametros.ConexionCliente = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Carpeta + @"\1;Extended Properties=dBASE IV";
            ClassParametros.CarpetaSistema = Carpeta;
            ClassParametros.CodigoCliente = 1;
            ClassParametros.RutCliente = Rut;
            return Carpeta;
        }

        /// <summary>Crea en la base nueva las tablas que el programa crea al partir.</summary>
        public static void CreaTablas()
        {
            // ValidaBd runs once for each name in Program.TablasDelPrograma, each time on a new
            // ClassBaseDatos.
            foreach (string Tabla in Program.TablasDelPrograma) new ClassBaseDatos().ValidaBd(Tabla);
        }

        /// <summary>
        /// Corre Accion con la copia de ParametrosInicio.mdb del usuario (ruta que recibe) recién vaciada;
        /// la que había se repone al final.
        /// </summary>
        public static void ConParametros(Action<string> Accion)
        {
            // The folder includes the current user name, so each user account has its own
            // ParametrosInicio.mdb.
            string Usuario = @"/:\SISCONTA\DATOS\" + Environment.UserName;
            string Parametros = Usuario + @"\ParametrosInicio.mdb";
            // The current bytes are held in memory, or null when the file is absent, so that
            // finally can restore the file exactly or remove it.
            byte[] Anterior = File.Exists(Parametros) ? File.ReadAllBytes(Parametros) : null;
            Directory.CreateDirectory(Usuario);
            try
            {
                // The file is truncated to zero bytes so that Accion starts from an empty
                // parameters file.
                File.WriteAllBytes(Parametros, new byte[0]);
                Accion(Parametros);
            }
            finally
            {
                // This runs even when Accion throws, so a failing test does not leave the user's
                // file emptied.
                if (Anterior != null) File.WriteAllBytes(Parametros, Anterior); else File.Delete(Parametros);
            }
        }

        /// <summary>CARPETAS con una fila que apunta a Datos, en la base de Parametros.</summary>
        public static void Carpetas(string Parametros, string Datos)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            // The default connection points at the parameters file only for the CREATE TABLE and
            // the INSERT, and is then set back.
            string Anterior = ClassParametros.ConexionDefecto;
            ClassParametros.ConexionDefecto = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + Parametros;
            Bd.Graba("CREATE TABLE CARPETAS (CARPETADATOS CHAR(200), BASEDATOS CHAR(200), CONEXION CHAR(200), DATOSORIGEN CHAR(200), RUTEMPRESA INTEGER, CODIGOEMPRESA INTEGER, SQLSERVIDOR CHAR(200), SQLBASEDATOS CHAR(200), BDDEFECTO CHAR(200), CONEXDEFECTO CHAR(200))");
            // All the CARPETAS columns exist, but the row fills only CARPETADATOS, RUTEMPRESA,
            // CODIGOEMPRESA and BDDEFECTO.
            Bd.Graba(Bd.SqlGraba("CARPETAS", new string[,] { { "CARPETADATOS", Datos, "Caracter" }, { "RUTEMPRESA", Rut.ToString(), "Numero" }, { "CODIGOEMPRESA", "7", "Numero" }, { "BDDEFECTO", "Access", "Caracter" } }, "INSERT", "", false));
            ClassParametros.ConexionDefecto = Anterior;
        }

        /// <summary>Cierra los MessageBox que abre el código probado mientras corre Accion.</summary>
        public static void SinMensajes(Action Accion)
        {
            // A Windows Forms timer ticks on the UI thread, so it fires only while a message loop
            // is pumping, such as the one a modal window runs while Accion waits inside it.
            Timer Reloj = new Timer { Interval = 100 };
            Reloj.Tick += (s, e) =>
            {
                // OpenForms is copied first because closing a form removes it from that
                // collection. Only modal forms are closed, so the window under test stays open.
                foreach (Form F in new List<Form>(EnumeraFormularios()))
                    if (F.Modal) F.Close();
            };
            Reloj.Start();
            // The timer is stopped and disposed even if Accion throws, so no stray tick can close
            // forms in a later test.
            try { Accion(); } finally { Reloj.Stop(); Reloj.Dispose(); }
        }

        private static IEnumerable<Form> EnumeraFormularios()
        {
            // Application.OpenForms is a non-generic collection; yielding each item gives the
            // typed sequence that the List constructor copies.
            foreach (Form F in Application.OpenForms) yield return F;
        }

        /// <summary>dBase III: Campos "NOMBRE TIPO LARGO [DECIMALES]".</summary>
        public static void Dbf(string Ruta, string[] Campos, params object[][] Filas)
        {
            List<byte> Datos = new List<byte>();
            // Record length starts at 1 for the deletion flag that precedes every record, then
            // adds each field's width. For COSCODI N 4 and COSNOMB C 20 that is 1 + 4 + 20 = 25.
            int Largo = 1;
            foreach (string C in Campos) Largo += int.Parse(C.Split(' ')[2]);
            // The header is 32 bytes, plus one 32-byte descriptor per field, plus a terminator
            // byte: two fields give 32 + 64 + 1 = 97.
            int Cabecera = 32 + 32 * Campos.Length + 1;
            Datos.AddRange(new byte[] { 3, 124, 1, 1 });
            // The lead bytes are followed by the record count as a 32-bit integer and the header
            // and record sizes as 16-bit integers.
            Datos.AddRange(BitConverter.GetBytes(Filas.Length));
            Datos.AddRange(BitConverter.GetBytes((short)Cabecera));
            Datos.AddRange(BitConverter.GetBytes((short)Largo));
            // Twenty reserved zero bytes complete the 32-byte file header.
            Datos.AddRange(new byte[20]);
            foreach (string C in Campos)
            {
                string[] P = C.Split(' ');
                // Each descriptor holds the name from offset 0, the type letter at 11, the width
                // at 16 and the decimals at 17. Decimals are 0 when the spec has no fourth part.
                byte[] Descriptor = new byte[32];
                Encoding.ASCII.GetBytes(P[0]).CopyTo(Descriptor, 0);
                Descriptor[11] = (byte)P[1][0];
                Descriptor[16] = byte.Parse(P[2]);
                Descriptor[17] = P.Length > 3 ? byte.Parse(P[3]) : (byte)0;
                Datos.AddRange(Descriptor);
            }
            // 0x0D closes the descriptor list, and the records follow right after it.
            Datos.Add(0x0D);
            foreach (object[] Fila in Filas)
            {
                // A space flag marks the record as not deleted.
                Datos.Add((byte)' ');
                for (int i = 0; i < Campos.Length; i++)
                {
                    string[] P = Campos[i].Split(' ');
                    int N = int.Parse(P[2]);
                    object V = Fila[i];
                    // DateTime values are written as yyyyMMdd and all others with the invariant
                    // culture, so decimals use a dot on any machine.
                    string Texto = V is DateTime ? ((DateTime)V).ToString("yyyyMMdd") : Convert.ToString(V, System.Globalization.CultureInfo.InvariantCulture);
                    // Numeric fields are right-aligned and character fields left-aligned.
                    // Substring then cuts any value wider than N, so every field takes exactly N
                    // characters.
                    Texto = P[1] == "N" ? Texto.PadLeft(N) : Texto.PadRight(N);
                    // ISO-8859-1 writes one byte per character, so accented names such as Té keep
                    // the byte count equal to the field width.
                    Datos.AddRange(Encoding.GetEncoding("iso-8859-1").GetBytes(Texto.Substring(0, N)));
                }
            }
            // 0x1A marks the end of the file after the last record.
            Datos.Add(0x1A);
            File.WriteAllBytes(Ruta, Datos.ToArray());
        }

        /// <summary>Libro xlsx con una hoja por nombre; la primera fila de cada hoja son los títulos.</summary>
        public static void Libro(string Ruta, string[] Hojas, params object[][][] Filas)
        {
            // The package holds only the content types, the package relationships, the workbook
            // and its relationships, the styles and one worksheet per name.
            using (ZipArchive Zip = ZipFile.Open(Ruta, ZipArchiveMode.Create))
            {
                // These builders collect the per-sheet entries that go into [Content_Types].xml,
                // workbook.xml and workbook.xml.rels once the loop ends.
                StringBuilder Tipos = new StringBuilder(), Libro = new StringBuilder(), Enlaces = new StringBuilder();
                for (int h = 0; h < Hojas.Length; h++)
                {
                    Tipos.Append("<Override PartName=\"/xl/worksheets/sheet" + (h + 1) + ".xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/>");
                    // Sheet h gets sheetId h+1 and relationship Id rId(h+1), which must match the
                    // Id in Enlaces and the part name sheet(h+1).xml.
                    Libro.Append("<sheet name=\"" + Hojas[h] + "\" sheetId=\"" + (h + 1) + "\" r:id=\"rId" + (h + 1) + "\"/>");
                    Enlaces.Append("<Relationship Id=\"rId" + (h + 1) + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet\" Target=\"worksheets/sheet" + (h + 1) + ".xml\"/>");
                    StringBuilder Hoja = new StringBuilder("<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>");
                    foreach (object[] Fila in Filas[h])
                    {
                        // Rows and cells carry no r references, so cells are placed left to right
                        // in the order given.
                        Hoja.Append("<row>");
                        foreach (object V in Fila)
                        {
                            // A null leaves an empty cell. A DateTime becomes its OLE Automation
                            // serial with style 1, a string is written inline and XML-escaped, and
                            // any other value is written as an invariant-culture number.
                            if (V == null) Hoja.Append("<c/>");
                            else if (V is DateTime) Hoja.Append("<c s=\"1\"><v>" + ((DateTime)V).ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture) + "</v></c>");
                            else if (V is string) Hoja.Append("<c t=\"inlineStr\"><is><t>" + SecurityElement.Escape((string)V) + "</t></is></c>");
                            else Hoja.Append("<c><v>" + Convert.ToString(V, System.Globalization.CultureInfo.InvariantCulture) + "</v></c>");
                        }
                        Hoja.Append("</row>");
                    }
                    Escribe(Zip, "xl/worksheets/sheet" + (h + 1) + ".xml", Hoja.Append("</sheetData></worksheet>").ToString());
                }
                Escribe(Zip, "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/><Override PartName=\"/xl/styles.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml\"/>" + Tipos + "</Types>");
                Escribe(Zip, "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
                Escribe(Zip, "xl/workbook.xml", "<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"><sheets>" + Libro + "</sheets></workbook>");
                // The styles relationship uses the Id rIdE, which cannot clash with the numbered
                // sheet Ids.
                Escribe(Zip, "xl/_rels/workbook.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + Enlaces + "<Relationship Id=\"rIdE\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles\" Target=\"styles.xml\"/></Relationships>");
                // Cell format 0 is plain. Format 1 applies built-in number format 14, the one that
                // date cells reach through s="1".
                Escribe(Zip, "xl/styles.xml", "<styleSheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><cellXfs count=\"2\"><xf numFmtId=\"0\"/><xf numFmtId=\"14\" applyNumberFormat=\"1\"/></cellXfs></styleSheet>");
            }
        }

        private static void Escribe(ZipArchive Zip, string Nombre, string Texto)
        {
            // Each part is a new zip entry, written through a StreamWriter that closes the entry
            // when disposed.
            using (StreamWriter W = new StreamWriter(Zip.CreateEntry(Nombre).Open())) W.Write(Texto);
        }
    }
}
