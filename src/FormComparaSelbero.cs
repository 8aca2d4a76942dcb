/*
 * Loads a sales file and a products file and shows the tables the shared ClassSelbero helper
 * returns for them in two grids. The statistics tab then asks the same helper for a ranking built
 * on that stored DataSet, so "Mostrar" on the TStore tab should run before "Mostrar" on the
 * statistics tab. Load fills the ranking-type combo, reads the TStore connection string into
 * ClassParametros and presets month and year to the previous month. Grid contents can be exported
 * to .xls through Subruti. Private helpers add up monthly movement columns of a DataRow, each
 * named by a prefix plus Sb.mesp(k).
 */
using System;
using System.Text;
using System.Data;
using System.IO;
using System.Data.SqlTypes;

using System.Data.SqlClient;
using System.Configuration;

using System.Windows.Forms;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Windows.Forms.DataVisualization.Charting;



namespace Indices_Selbero
{
    public partial class FormComparaSelbero : Form
    {

        public FormComparaSelbero()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Set to the folder of the file picked with btnBuscar, and reset to "" on load.
        /// </summary>
        public string directorio;
        /// <summary>
        /// One helper instance serves both btnVerCosto and btnMostrarEstad.
        /// </summary>
        private ClassSelbero Ct = new ClassSelbero();
        /// <summary>
        /// Holds the last DataSet from EstadTstore; before any load it is the empty DataSet created
        /// with the form.
        /// </summary>
        private DataSet Ds = new DataSet();



        private void btnBuscar_Click(object sender, EventArgs e)
        {
            // The dialog result is not checked, so a cancel leaves FileName at its previous value,
            // which starts as the designer's text "openFileDialog1"; FileInfo then resolves that
            // relative name against the current directory.
            openFileDialog1.ShowDialog();
            texArchivo.Text = openFileDialog1.FileName;

            FileInfo fi = new FileInfo(texArchivo.Text);
            directorio = fi.DirectoryName;

        }

        private void btnSalir_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormComparaSelbero_Load(object sender, EventArgs e)
        {
            Subruti Sb = new Subruti();

            // The Cod values 1 to 4 become the combo's selected values; BtnExcelEstad uses them as
            // indexes into an array whose entry 0 is blank, so the codes must stay 1-based and
            // match that array's order.
            DataTable DtTemp = new DataTable();
            DtTemp.Columns.Add("Cod", typeof(int));
            DtTemp.Columns.Add("Des", typeof(string));

            DtTemp.Rows.Add(1, "Ranking por Monto Venta");
            DtTemp.Rows.Add(2, "Ranking por Cantidad Prod.");
            DtTemp.Rows.Add(3, "Ranking por Precio de venta");
            DtTemp.Rows.Add(4, "Productos no vendidos");

            Sb.LlenaCombo(ref ComboTipoEstad, DtTemp);


            // The TStore server's user and password live in the program's config file (connectionStrings), not here.
            ClassParametros.ConexTsTore = ConfigurationManager.ConnectionStrings["TStore"]?.ConnectionString;

            directorio = "";

            // Both branches take the previous month and only the year differs: in January
            // AddMonths(-1) gives month 12 of year Y-1; in any other month the year stays Y.
            if (DateTime.Now.Month == 1)
            {
                texMes.Text = DateTime.Now.AddMonths(-1).Month.ToString();
                texAño.Text = DateTime.Now.AddMonths(-1).Year.ToString();
            }
            else
            {
                texMes.Text = DateTime.Now.AddMonths(-1).Month.ToString();
                texAño.Text = DateTime.Now.Year.ToString();

            }

        }

        private void btnPreciosTransferencia_Click(object sender, EventArgs e)
        {
            OleDbDataAdapter Da = new OleDbDataAdapter("", ClassParametros.ConexionCliente);

            DataTable DtLibro = new DataTable();
            DtLibro.Columns.Add("LCOMES", typeof(int));
            DtLibro.Columns.Add("LCORUTP", typeof(int));
            DtLibro.Columns.Add("LCONUME", typeof(int));
            DtLibro.Columns.Add("LCOFOLIO", typeof(int));
            DtLibro.Columns.Add("LCOFEEM", typeof(DateTime));
            DtLibro.Columns.Add("LCOMOUF", typeof(double));
            DtLibro.Columns.Add("LCOTOTA", typeof(long));

            ClassBaseDatos Bd = new ClassBaseDatos();

            int Año;
            // If the text is not a number TryParse leaves Año at 0, so the filter becomes
            // FacAno=0.
            int.TryParse(texAño.Text, out Año);

            StringBuilder Stb = new StringBuilder("select * from " + Tablas.LIBROCOMPRAS.ToString());
            Stb.Append(" where FacAno=" + Año.ToString() + " and FacRutPro<=1000");

            DataTable DtFac = Bd.TablaConFiltro(Tablas.LIBROCOMPRAS.ToString(), Stb.ToString());

            DataRow Dr;
            // Each source row is copied into a new DtLibro row; the DataTable converts the string
            // values to the column types, so an empty or non-numeric value throws.
            for (int i = 0; i < DtFac.Rows.Count; i++)
            {
                Dr = DtLibro.NewRow();
                Dr["LCORUTP"] = DtFac.Rows[i]["FacRutPro"].ToString();
                Dr["LCOMOUF"] = DtFac.Rows[i]["FacTotalUs"].ToString();
                // Convert.ToDateTime parses the text with the current culture.
                Dr["LCOFEEM"] = Convert.ToDateTime(DtFac.Rows[i]["FacFechaEm"].ToString());
                Dr["LCOTOTA"] = DtFac.Rows[i]["FacTotal"].ToString();
                Dr["LCONUME"] = DtFac.Rows[i]["FacNumero"].ToString();
                Dr["LCOFOLIO"] = DtFac.Rows[i]["FacFolio"].ToString();
                Dr["LCOMES"] = DtFac.Rows[i]["FacMes"].ToString();
                DtLibro.Rows.Add(Dr);
            }
        }


        private void tabPage2_Enter(object sender, EventArgs e)
        {

        }

        private void dataGridView2_CellClick(object sender, DataGridViewCellEventArgs e)
        {

            // Row index -1 is the column header row.
            if (e.RowIndex >= 0)
            {

                using (SqlConnection MyConexion = new SqlConnection(ClassParametros.ConexTsTore))
                {
                    DataTable dtCol = MyConexion.GetSchema("Columns");
                }
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Subruti Sb = new Subruti();
            // A cancelled dialog writes no file.
            if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                // dataGridView2 is written as TablasTs.xls in the chosen folder.
                Sb.AExcel(folderBrowserDialog1.SelectedPath, "TablasTs.xls", ref dataGridView2);
            }

        }
        enum TblVtex
        {
            Vtex,
            TransbankVta,
            TransbankTc,
            TransbankTd,
            MercadoPagoTram,
            MercadoPagoMl
        }



        private void dataGridView2_CellClick_1(object sender, DataGridViewCellEventArgs e)
        {
            // The row header (column -1) and an empty cell name no table.
            if (e.RowIndex >= 0 && e.ColumnIndex >= 0 && Convert.ToString(dataGridView2.Rows[e.RowIndex].Cells[e.ColumnIndex].Value).Length > 0)
            {

                // The Softland database's user and password live in the program's config file (connectionStrings).
                using (OdbcConnection MyConex = new OdbcConnection(ConfigurationManager.ConnectionStrings["Softland"]?.ConnectionString))
                {
                    // The clicked cell's text is taken as a table name.
                    string Tabla = dataGridView2.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString();
                    // The name is wrapped in brackets and each ']' is doubled, so a value such as
                    // a]b becomes [a]]b] and stays a single identifier.
                    OdbcDataAdapter Da = new OdbcDataAdapter("select * from [" + Tabla.Replace("]", "]]") + "]", MyConex);

                    DataTable Dt = new DataTable();
                    // Fill opens the connection if needed and returns it to its prior state; the
                    // filled table stays local.
                    Da.Fill(Dt);
                }

            }

        }

        private void btnVerAnalisis_Click(object sender, EventArgs e)
        {

        }
        private void BtnExceGEmp_Click(object sender, EventArgs e)
        {

        }


        private void btnVerTrasp_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Returns the 1-based, inclusive character range Desde..Hasta of Tex, with the end clamped
        /// to the string's length. R("ABCDEF", 2, 4) gives Substring(1, 3) = "BCD"; R("ABC", 2, 10)
        /// clamps Hasta to 2 and gives "BC". A start past the end gives "". Desde must be at least
        /// 1 and Hasta at least Desde-1, otherwise Substring throws.
        /// </summary>
        private string R(string Tex, int Desde, int Hasta)
        {
            Desde--;
            Hasta--;

            string Texto = "";
            if (Tex.Length > Desde)
            {
                if (Tex.Length - 1 < Hasta)
                {
                    Hasta = Tex.Length - 1;
                }
                Texto = Tex.Substring(Desde, Hasta - Desde + 1);
            }
            return Texto;
        }



        private void btnTraspasr_Click(object sender, EventArgs e)
        {


        }


        private void btnGenArrchPct_Click(object sender, EventArgs e)
        {
        }

        private void btnExcelPct_Click(object sender, EventArgs e)
        {


        }

        private void lblCarpeta_Click(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void btnVetComparac_Click(object sender, EventArgs e)
        {
        }

        private void btnClieVer_Click(object sender, EventArgs e)
        {

        }

        private void btnExCliBrasil_Click(object sender, EventArgs e)
        {

        }

        private void btnExCliNoBr_Click(object sender, EventArgs e)
        {
        }

        private void btnExNoCh_Click(object sender, EventArgs e)
        {

        }

        private void BtnExcelVtas_Click(object sender, EventArgs e)
        {

        }

        private void btnBuscarIngreso_Click(object sender, EventArgs e)
        {
            // The dialog is shared, so a cancel puts the path last picked for any field into this
            // box.
            openFileDialog1.ShowDialog();
            texArchIngreso.Text = openFileDialog1.FileName;
        }

        private void btnBuscarSalidas_Click(object sender, EventArgs e)
        {
            openFileDialog1.ShowDialog();
            texArchSalida.Text = openFileDialog1.FileName;
        }

        private void btnVerCosto_Click(object sender, EventArgs e)
        {
            this.Cursor=Cursors.WaitCursor;
            // Replaces the stored DataSet as a whole; each grid binds to a table looked up by
            // name, and a missing name yields null, which empties that grid.
            Ds = Ct.EstadTstore(texArchIngreso.Text, texArchSalida.Text);

            dataGridView2.DataSource = Ds.Tables["VentasPorMes"];
            dataGridView3.DataSource = Ds.Tables["VentasPorDoc"];
              this.Cursor=Cursors.Default;

        }


        /// <summary>
        /// Net units for months 1 to Mes-1: purchases, incoming adjustments and incoming returns
        /// minus sales, outgoing adjustments and outgoing returns. Mes=1 gives 0.
        /// </summary>
        private int StkAnterior(DataRow dr, int Mes)
        {

            int Saldo = 0;


            int[] Cp = new int[4];

            Subruti Sb = new Subruti();

            for (int k = 1; k < Mes; k++)
            {
                // A fresh array each month clears the previous month's values; only indexes 0 to 5
                // are used, and a failed parse, for example of DBNull text, leaves 0.
                Cp = new int[7];

                int.TryParse(dr["UniComp" + Sb.mesp(k)].ToString(), out Cp[0]);
                int.TryParse(dr["UniAjuI" + Sb.mesp(k)].ToString(), out Cp[1]);
                int.TryParse(dr["UniDevI" + Sb.mesp(k)].ToString(), out Cp[2]);
                int.TryParse(dr["UniVenta" + Sb.mesp(k)].ToString(), out Cp[3]);
                int.TryParse(dr["UniAjuS" + Sb.mesp(k)].ToString(), out Cp[4]);
                int.TryParse(dr["UniDevS" + Sb.mesp(k)].ToString(), out Cp[5]);

                // Example month: 10 + 2 + 1 - 5 - 0 - 1 adds 7 to the balance.
                Saldo += Cp[0] + Cp[1] + Cp[2] - Cp[3] - Cp[4] - Cp[5];

            }
            return Saldo;
        }
        /// <summary>
        /// Same month-by-month balance as StkAnterior, over the Pes columns with long arithmetic.
        /// </summary>
        private long StkAnteriorP(DataRow dr, int Mes)
        {

            long Saldo = 0;


            long[] Cp = new long[4];

            Subruti Sb = new Subruti();

            for (int k = 1; k < Mes; k++)
            {
                Cp = new long[7];

                long.TryParse(dr["PesComp" + Sb.mesp(k)].ToString(), out Cp[0]);
                long.TryParse(dr["PesAjuI" + Sb.mesp(k)].ToString(), out Cp[1]);
                long.TryParse(dr["PesDevI" + Sb.mesp(k)].ToString(), out Cp[2]);
                long.TryParse(dr["PesVenta" + Sb.mesp(k)].ToString(), out Cp[3]);
                long.TryParse(dr["PesAjuS" + Sb.mesp(k)].ToString(), out Cp[4]);
                long.TryParse(dr["PesDevS" + Sb.mesp(k)].ToString(), out Cp[5]);

                Saldo += Cp[0] + Cp[1] + Cp[2] - Cp[3] - Cp[4] - Cp[5];

            }
            return Saldo;
        }
        /// <summary>
        /// Sums incoming units (purchases only if SoloCompra, otherwise also incoming adjustments
        /// and returns) over months 1 to Mes, or over Mes alone when DelMes is set. Cp[1] is the
        /// running total. With purchases 4, 5 and 6 and Mes=3 the result is 15, or 6 with DelMes.
        /// Mes below 1 returns 0.
        /// </summary>
        private int SaldoInic(System.Data.DataRow dr, int Mes, bool SoloCompra, bool DelMes)
        {

            int[] Cp = new int[4];


            Subruti Sb = new Subruti();

            int Inicio = 1;
            if (DelMes)
            {
                Inicio = Mes;
            }

            for (int k = Inicio; k <= Mes; k++)
            {

                // Cp[0] is reset before each parse; Cp[2] and Cp[3] need no reset because TryParse
                // always assigns its out value, 0 on failure.
                Cp[0] = 0;
                int.TryParse(dr["UniComp" + Sb.mesp(k)].ToString(), out Cp[0]);
                Cp[1] += Cp[0];

                if (!SoloCompra)
                {
                    int.TryParse(dr["UniAjuI" + Sb.mesp(k)].ToString(), out Cp[2]);
                    int.TryParse(dr["UniDevI" + Sb.mesp(k)].ToString(), out Cp[3]);

                    Cp[1] += Cp[2];
                    Cp[1] += Cp[3];
                }

            }

            return Cp[1];
        }

        /// <summary>
        /// Long version of SaldoInic over the Pes columns, with the same month range and SoloCompra
        /// rules.
        /// </summary>
        private long SaldoInicP(System.Data.DataRow dr, int Mes, bool SoloCompra, bool DelMes)
        {

            long[] Cp = new long[5];

            Subruti Sb = new Subruti();
            int Inicio = 1;
            if (DelMes)
            {
                Inicio = Mes;
            }
            for (int k = Inicio; k <= Mes; k++)
            {
                Cp[0] = 0;

                long.TryParse(dr["PesComp" + Sb.mesp(k)].ToString(), out Cp[0]);
                Cp[1] += Cp[0];

                if (!SoloCompra)
                {
                    long.TryParse(dr["PesAjuI" + Sb.mesp(k)].ToString(), out Cp[2]);
                    long.TryParse(dr["PesDevI" + Sb.mesp(k)].ToString(), out Cp[3]);

                    Cp[1] += Cp[2];
                    Cp[1] += Cp[3];
                }

            }

            return Cp[1];
        }

        /// <summary>
        /// Zeroes 14 columns for each of the 12 months, so the row must have all 168 columns or the
        /// indexer throws.
        /// </summary>
        private void LlenaDatarow(ref DataRow Dr)
        {
            Subruti Sb = new Subruti();


            for (int j = 1; j <= 12; j++)
            {
                Dr["UniComp" + Sb.mesp(j)] = 0;
                Dr["UniDevI" + Sb.mesp(j)] = 0;
                Dr["UniAjuI" + Sb.mesp(j)] = 0;
                Dr["PesComp" + Sb.mesp(j)] = 0;
                Dr["PesDevI" + Sb.mesp(j)] = 0;
                Dr["PesAjuI" + Sb.mesp(j)] = 0;
                Dr["Prom" + Sb.mesp(j)] = 0;
                Dr["UniVenta" + Sb.mesp(j)] = 0;
                Dr["UniCosto" + Sb.mesp(j)] = 0;
                Dr["UniDevS" + Sb.mesp(j)] = 0;
                Dr["UniAjuS" + Sb.mesp(j)] = 0;
                Dr["PesVenta" + Sb.mesp(j)] = 0;
                Dr["PesDevS" + Sb.mesp(j)] = 0;
                Dr["PesAjuS" + Sb.mesp(j)] = 0;

            }

        }

        private void BtnExcelStk_Click(object sender, EventArgs e)
        {
            Subruti Sb = new Subruti();

            // Writes dataGridView2 as stk.xls in the folder Sb.Ruta(true) returns.
            Sb.AExcel(Sb.Ruta(true), "stk.xls", ref dataGridView2);
        }

        private void dataGridView3_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }
        private void btnCostoStore_Click(object sender, EventArgs e)
        {
            Subruti Sb = new Subruti();

            // Writes dataGridView3 as Costo.xls in the same kind of folder.
            Sb.AExcel(Sb.Ruta(true), "Costo.xls", ref dataGridView3);
        }

        private void btnVerSue_Click(object sender, EventArgs e)
        {
        }

        private void btnVer_Click(object sender, EventArgs e)
        {

        }
        private void btnGrabaVtex_Click(object sender, EventArgs e)
        {
        }

        private void btnBuscarVtex_Click(object sender, EventArgs e)
        {

        }

        private void btnBuscaBol_Click(object sender, EventArgs e)
        {

        }

        private void btnGrabaBol_Click(object sender, EventArgs e)
        {

        }

        private void tabPage14_Enter(object sender, EventArgs e)
        {

        }

        private void ComboTablas_SelectionChangeCommitted(object sender, EventArgs e)
        {

        }

        private void btnExcelVtex_Click(object sender, EventArgs e)
        {


        }

        private void texMes_TextChanged(object sender, EventArgs e)
        {

        }

        private void texAño_TextChanged(object sender, EventArgs e)
        {

        }

        private void dataGridView14_CellClick(object sender, DataGridViewCellEventArgs e)
        {

        }

        private void BtnEcomerce_Click(object sender, EventArgs e)
        {


        }

        private void tabPage10_Click(object sender, EventArgs e)
        {

        }

        private void btnMostrarEstad_Click(object sender, EventArgs e)
        {

            Subruti Sb = new Subruti();

            // The local Ds hides the field; the field is passed by ref so the helper can read or
            // replace the stored DataSet. texCantProd must hold an integer (designer default 50),
            // or Convert.ToInt32 throws.
            DataSet Ds = Ct.DsEstadisTsVarias(ref this.Ds, ComboTipoEstad.SelectedValue.ToString(), Convert.ToInt32(texCantProd.Text), radioConStock.Checked);
            dataGridView12.DataSource = Ds.Tables[0];

            string[,] Columnas ={ 
                                    {"Producto","Codigo","c"},
                                     {"Descripción","Descripción","c"},
                                           {"Venta","Venta $","n"},
                                     {"Cantidad","Venta Unid","n"}
                               };

            // The array gives three strings per column and goes to Subruti.FormateaColumDatagrid
            // together with the grid.
            Sb.FormateaColumDatagrid(Columnas, ref dataGridView12);

        }

        private void BtnExcelEstad_Click(object sender, EventArgs e)
        {
            Subruti Sb = new Subruti();
            // Indexed by the combo's Cod value (1 to 4), for example code 2 gives "Ranking por
            // cantidad.xls"; entry 0 only fills the unused index and a code above 4 would throw.
            string[] NomTipoEstad = { "", "Ranking por Venta", "Ranking por cantidad", "rankink por precio", "Productos no vendidos" };

            int IndTipoEstad = Convert.ToInt32(ComboTipoEstad.SelectedValue.ToString());
            Sb.AExcel(Sb.Ruta(true), NomTipoEstad[IndTipoEstad] + ".xls", ref dataGridView12);

        }



    }

}
