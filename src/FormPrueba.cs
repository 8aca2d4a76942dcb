/*
 * Generates C# source text for a data class from a table's column list and writes it to clase.cla
 * in the 999 subfolder of ClassParametros.CarpetaSistema. Entering the first tab fills the table
 * combo from the tbl enum names. The button then reads the chosen name from the combo's selected
 * value and asks ClassBaseDatos.Campos for rows of column name and type code. It walks five
 * sections in a fixed order, each a loop over the same rows that turns the type code into C# text,
 * and recreates the file on every click.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Indices_Selbero
{
    public class FormPrueba : Form
    {
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnClase;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ComboTablas;
        /// <summary>
        /// The designer code never assigns this container, so it stays null and Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public FormPrueba()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the generated text line by line straight into the stream rather than as one
        /// string, so a failure partway leaves a partial file.
        /// </summary>
        private void btnClase_Click(object sender, EventArgs e)
        {
            ClassBaseDatos Bd = new ClassBaseDatos();
            // Each row of Cmp holds the column name at index 0 and a type code such as ENTERO or
            // FECHA at index 1; every section below reads only these two cells.
            string[,] Cmp = Bd.Campos(ComboTablas.SelectedValue.ToString());

            // FileMode.Create truncates an existing clase.cla, so each click replaces the previous
            // output entirely.
            System.IO.FileStream Fichero = new System.IO.FileStream(ClassParametros.CarpetaSistema + @"\999\clase.cla", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            System.IO.StreamWriter sw = new System.IO.StreamWriter(Fichero);
            System.Text.StringBuilder sCampo = new System.Text.StringBuilder();

            // Valor carries the initial value from the type switch to the field line; every case,
            // including default, sets it, so no value leaks from the previous column.
            string Valor = "";
            // The array fixes the section order in the file: fields and properties, then reset
            // statements, row loading, the insert array, and form filling. Each section ends with
            // a blank line.
            foreach (var ax in new[] { "Clase", "Variables vacio", "Variables Tabla", "Ins","LlenaClase" })
            {
                switch (ax)
                {
                    case "Clase":
                        // For a column Cantidad of type ENTERO this loop writes "private Int32
                        // Cantidad=0;", and for CARACTER it writes the empty string followed by a
                        // space before the semicolon.
                        for (int i = 0; i < Cmp.GetLength(0); i++)
                        {
                            sCampo = new StringBuilder("private ");
                            switch (Cmp[i, 1])
                            {
                                case "ENTERO":
                                    sCampo.Append("Int32 ");
                                    Valor = "0";
                                    break;
                                case "FECHA":
                                    sCampo.Append("DateTime ");
                                    Valor = "new DateTime(1900,1,1)";
                                    break;
                                case "CARACTER":
                                    sCampo.Append("string ");
                                    Valor = "\"\" ";
                                    break;
                                case "NUMEROLARGO":
                                    sCampo.Append("Int64 ");
                                    Valor = "0";
                                    break;
                                case "DECIMAL":
                                    sCampo.Append("double ");
                                    Valor = "0";
                                    break;
                                case "CARACTERLARGO":
                                    sCampo.Append("string ");
                                    Valor = "\"\" ";
                                    break;
                                case "BOOL":
                                    sCampo.Append("bool ");
                                    Valor = "true";
                                    break;
                                // An unknown type code writes the word NO in place of the type and
                                // leaves the initializer empty, giving "private NO Campo=;".
                                default:
                                    sCampo.Append("NO ");
                                    Valor = "";
                                    break;
                            }
                            sCampo.Append(Cmp[i, 0]);
                            sCampo.Append("=" + Valor + ";");
                            sw.WriteLine(sCampo.ToString());
                        }
                        // The second pass writes a property per column, named with a trailing
                        // underscore so it differs from the field it wraps, e.g. "public Int32
                        // Cantidad_" followed by a get and set block on Cantidad.
                        for (int i = 0; i < Cmp.GetLength(0); i++) //propoedades
                            {
                            sCampo = new StringBuilder("public ");
                            switch (Cmp[i, 1])
                            {
                                case "ENTERO":
                                    sCampo.Append("Int32 ");
                                    break;
                                case "FECHA":
                                    sCampo.Append("DateTime ");
                                    break;
                                case "CARACTER":
                                    sCampo.Append("string ");
                                    break;
                                case "NUMEROLARGO":
                                    sCampo.Append("Int64 ");
                                    break;
                                case "DECIMAL":
                                    sCampo.Append("double ");
                                    break;
                                case "CARACTERLARGO":
                                    sCampo.Append("string ");
                                    break;
                                case "BOOL":
                                    sCampo.Append("bool ");
                                    break;
                                default:
                                    sCampo.Append("NO ");
                                    break;
                            }
                            sCampo.Append(Cmp[i, 0] + "_");
                            sw.WriteLine(sCampo.ToString());
                            sw.WriteLine("{");
                            sw.WriteLine("get {return " + Cmp[i, 0] + ";}");
                            sw.WriteLine("set {" + Cmp[i, 0] + "=value;}");
                            sw.WriteLine("}");
                        }
                        sw.WriteLine("");
                        break;
                    // Writes one assignment per column that returns each field to the same start
                    // value used in its declaration, e.g. "Fecha=new DateTime(1900,1,1);"; BOOL
                    // goes back to true here as well.
                    case "Variables vacio":
                        for (int i = 0; i < Cmp.GetLength(0); i++)
                        {
                            sCampo = new StringBuilder(Cmp[i, 0] + "=");
                            switch (Cmp[i, 1])
                            {
                                case "ENTERO":
                                case "NUMEROLARGO":
                                case "DECIMAL":
                                    sCampo.Append("0;");
                                    break;
                                case "FECHA":
                                    sCampo.Append("new DateTime(1900,1,1);");
                                    break;
                                case "CARACTER":
                                case "CARACTERLARGO":
                                    sCampo.Append("\"\";");
                                    break;
                                case "BOOL":
                                    sCampo.Append("true ;");
                                    break;
                                default:
                                    sCampo.Append("NO ");
                                    break;
                            }
                            sw.WriteLine(sCampo.ToString());
                        }
                        sw.WriteLine("");
                        break;
                    // The emitted lines read from row 0 of a DataTable named Dt, which the code
                    // receiving them has to provide, and index its columns by the same names as
                    // the fields.
                    case "Variables Tabla":
                        for (int i = 0; i < Cmp.GetLength(0); i++)
                        {
                            sCampo = new StringBuilder();
                            switch (Cmp[i, 1])
                            {
                                case "ENTERO":
                                    // The value is parsed straight into the field of the same name.
                                    sCampo.Append(@"Int32.TryParse(Dt.Rows[0][""" + Cmp[i, 0] + @"""].ToString(),out " + Cmp[i, 0] + ");");
                                    break;
                                case "NUMEROLARGO":
                                    sCampo.Append(@"Int64.TryParse(Dt.Rows[0][""" + Cmp[i, 0] + @"""].ToString(),out " + Cmp[i, 0] + ");");
                                    break;
                                case "DECIMAL":
                                    sCampo.Append(@"double.TryParse(Dt.Rows[0][""" + Cmp[i, 0] + @"""].ToString(),out " + Cmp[i, 0] + ");");
                                    break;
                                case "FECHA":
                                    // The date, text and bool values are assigned to the field of the same name.
                                    sCampo.Append(Cmp[i, 0] + @"=Convert.ToDateTime(Dt.Rows[0][""" + Cmp[i, 0] + @"""].ToString());");
                                    break;
                                case "CARACTER":
                                case "CARACTERLARGO":
                                    sCampo.Append(Cmp[i, 0] + @"=Dt.Rows[0][""" + Cmp[i, 0] + @"""].ToString();");
                                    break;
                                case "BOOL":
                                    sCampo.Append(Cmp[i, 0] + @"=Convert.ToBoolean(Dt.Rows[0][""" + Cmp[i, 0] + @"""].ToString());");
                                    break;
                                default:
                                    sCampo.Append("NO ");
                                    break;
                            }
                            sw.WriteLine(sCampo.ToString());
                        }
                        sw.WriteLine("");
                        break;
                    case "Ins":
                        // The Ins section builds name, text value and type-name triples for an
                        // insert, closed after the last row.
                        sw.WriteLine("string[,] Rt = { { } };");
                        sw.WriteLine("Subruti Sub = new Subruti();");
                        sw.WriteLine("Rt = new string[,] {");
                        for (int i = 0; i < Cmp.GetLength(0); i++)
                        {

                            // For Cantidad the row reads
                            // {"Cantidad",Cantidad.ToString(),Sub.CampoTipo(Cantidad.GetType().ToString())},
                            // and the trailing comma after the last row is allowed in a C# array
                            // initializer.
                            sCampo = new StringBuilder(@"{""" + Cmp[i, 0] + @""",");
                            sCampo.Append(Cmp[i, 0] + @".ToString(),Sub.CampoTipo(" + Cmp[i, 0] + @".GetType().ToString())},");
                            sw.WriteLine(sCampo.ToString());
                        }
                        sw.WriteLine("};");
                        sw.WriteLine("");
                        break;
                    case "LlenaClase":
                        // Writes one assignment per column, all from the same text box name txbox,
                        // e.g. "Clase.Cantidad=  txbox.Text;".
                        for (int i = 0; i < Cmp.GetLength(0); i++)
                        {
                            sw.WriteLine(@"Clase." + Cmp[i, 0]+"=  txbox.Text;");
                        }
                        sw.WriteLine("");
                        break;
                }

            }
            // Closing the writer also closes the FileStream it wraps and flushes the buffered text
            // to disk.
            sw.Close();
            MessageBox.Show("Archivo  clase.cla grabado en " + ClassParametros.CarpetaSistema + @"\999\");
        }

        /// <summary>
        /// Hooked to Load by InitializeComponent, but does nothing; the combo is filled when the
        /// tab is entered instead.
        /// </summary>
        private void FormPrueba_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs on every entry into the tab and rebinds the combo to a freshly built table each
        /// time.
        /// </summary>
        private void tabPage1_Enter(object sender, EventArgs e)
        {
            string[] names = Enum.GetNames(typeof(tbl));
            DataTable dt = new DataTable();
            dt.Columns.Add("COD", typeof(int));
            dt.Columns.Add("DES", typeof(string));

            for (int i = 0; i < names.Length; i++)
            {
                // The code column is the enum position, e.g. StockTram becomes the row (2,
                // "StockTram").
                dt.Rows.Add(i, names[i]);
            }

            ComboTablas.DataSource = dt;
            ComboTablas.DisplayMember = "DES";
            // ValueMember is DES rather than COD, so SelectedValue is the table name text that
            // btnClase_Click passes to Campos.
            ComboTablas.ValueMember = "DES";
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides layout, this wires the three handlers in the form: Load, the first tab's Enter
        /// event and the button's Click event.
        /// </summary>
        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.btnClase = new System.Windows.Forms.Button();
            this.ComboTablas = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 29);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1048, 397);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.ComboTablas);
            this.tabPage1.Controls.Add(this.btnClase);
            this.tabPage1.Location = new System.Drawing.Point(4, 25);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(1040, 368);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Clases";
            this.tabPage1.UseVisualStyleBackColor = true;
            this.tabPage1.Enter += new System.EventHandler(this.tabPage1_Enter);
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(1040, 368);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // btnClase
            // 
            this.btnClase.Location = new System.Drawing.Point(330, 29);
            this.btnClase.Name = "btnClase";
            this.btnClase.Size = new System.Drawing.Size(75, 23);
            this.btnClase.TabIndex = 0;
            this.btnClase.Text = "Crea clase";
            this.btnClase.UseVisualStyleBackColor = true;
            this.btnClase.Click += new System.EventHandler(this.btnClase_Click);
            // 
            // ComboTablas
            // 
            this.ComboTablas.FormattingEnabled = true;
            this.ComboTablas.Location = new System.Drawing.Point(110, 29);
            this.ComboTablas.Name = "ComboTablas";
            this.ComboTablas.Size = new System.Drawing.Size(214, 24);
            this.ComboTablas.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(23, 35);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Tabla";
            // 
            // FormPrueba
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1106, 475);
            this.Controls.Add(this.tabControl1);
            this.Name = "FormPrueba";
            this.Text = "FormPrueba";
            this.Load += new System.EventHandler(this.FormPrueba_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The names of this enum are the only tables the combo offers, and each one is passed as
        /// text to Campos as the table name.
        /// </summary>
        enum tbl { VtasProductosTram, ProdTram, StockTram }
    }
}
