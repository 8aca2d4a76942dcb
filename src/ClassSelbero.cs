using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;
namespace Indices_Selbero
{
	internal class ClassSelbero
	{
		private enum TblVtex
		{
			Vtex,
			TransbankVta,
			TransbankTc,
			TransbankTd,
			MercadoPagoTram,
			MercadoPagoMl
		}

		private DataSet DsVtex = new DataSet();

		private DataSet DsCuad = new DataSet();

		private DataTable DtVtaStore = new DataTable();

		public DataTable DtVtaStore_
		{
			get
			{
				return this.DtVtaStore;
			}
			set
			{
				this.DtVtaStore = value;
			}
		}

		public DataSet DsVtex_
		{
			get
			{
				return this.DsVtex;
			}
		}

		public DataSet DsCuad_
		{
			get
			{
				return this.DsCuad;
			}
		}

		/// <summary>
		/// Builds three tables from the first sheet of each workbook: VentasPorMes (one row per
		/// product with amount Mes01..Mes12, quantity MesC01..MesC12 and their Totals), the raw
		/// sales sheet as VentasPorDoc, and the product sheet as Productos.
		/// </summary>
		public DataSet EstadTstore(string Archivo, string Productos)
		{
			DataSet dataSet = new DataSet();
			Subruti subruti = new Subruti();
			FileInfo fileInfo = new FileInfo(Archivo);
			DataTable dataTable = subruti.RecuperaEstruExcel(Archivo);
			DataTable dataTable2 = subruti.RecuperaHojaExcel(Archivo, dataTable.Rows[0]["TABLE_NAME"].ToString());
			dataTable = subruti.RecuperaEstruExcel(Productos);
			DataTable dataTable3 = subruti.RecuperaHojaExcel(Productos, dataTable.Rows[0]["TABLE_NAME"].ToString());
			DataTable dataTable4 = new DataTable();
			dataTable4.Columns.Add("Codigo", typeof(long));
			dataTable4.Columns.Add("Desc", typeof(string));
			int num = 1;
			while (num <= 12)
			{
				dataTable4.Columns.Add("Mes" + subruti.mesp(num), typeof(long));
				num++;
			}
			dataTable4.Columns.Add("Total", typeof(long));
			int num2 = 1;
			while (num2 <= 12)
			{
				dataTable4.Columns.Add("MesC" + subruti.mesp(num2), typeof(long));
				num2++;
			}
			dataTable4.Columns.Add("Totalc", typeof(long));
			DateTime t = new DateTime(1900, 1, 1);
			long[] array = new long[13];
			long[] array2 = new long[13];
			checked
			{
				for (int num3 = 0; num3 < dataTable2.Rows.Count; num3++)
				{
					t = new DateTime(1900, 1, 1);
					// Rows whose FECHA does not parse keep year 1900 and are ignored. Months from
					// all years add into the same twelve columns.
					if (!DateTime.TryParse(dataTable2.Rows[num3]["FECHA"].ToString(), out t))
					{
						t = new DateTime(1900, 1, 1);
					}
					if (t.Year != 1900)
					{
						// Fresh arrays per row so that values left over from an earlier row never
						// add into this one.
						array = new long[13];
						array2 = new long[13];
						unchecked
						{
							long.TryParse(dataTable2.Rows[num3]["TOTAL"].ToString(), out array2[t.Month]);
							// The product code is put unquoted into the filter against a long
							// column, so a blank or non-numeric PRODUCTO makes Select throw.
							DataRow[] array3 = dataTable4.Select("Codigo=" + dataTable2.Rows[num3]["PRODUCTO"].ToString());
							if (array3.Length > 0)
							{
								long.TryParse(array3[0]["Mes" + subruti.mesp(t.Month)].ToString(), out array[t.Month]);
								array3[0]["Mes" + subruti.mesp(t.Month)] = array[t.Month] + array2[t.Month];
								array[t.Month] = 0L;
								array2[t.Month] = 0L;
								long.TryParse(dataTable2.Rows[num3]["CANTIDAD"].ToString(), out array2[t.Month]);
								long.TryParse(array3[0]["MesC" + subruti.mesp(t.Month)].ToString(), out array[t.Month]);
								array3[0]["MesC" + subruti.mesp(t.Month)] = array[t.Month] + array2[t.Month];
							}
							else
							{
								DataRow dataRow = dataTable4.NewRow();
								// A new product row only fills the month of this sale; the other
								// months stay DBNull, which TryParse reads as 0 when totals are
								// built.
								dataRow["Codigo"] = Convert.ToInt64(dataTable2.Rows[num3]["PRODUCTO"].ToString());
								dataRow["Mes" + subruti.mesp(t.Month)] = array2[t.Month];
								array2[t.Month] = 0L;
								long.TryParse(dataTable2.Rows[num3]["CANTIDAD"].ToString(), out array2[t.Month]);
								dataRow["MesC" + subruti.mesp(t.Month)] = array2[t.Month];
								dataTable4.Rows.Add(dataRow);
							}
						}
					}
				}
				for (int num4 = 0; num4 < dataTable4.Rows.Count; num4++)
				{
					// Description is looked up by code as text, so the sheet's PRODUCTO must match
					// the code without leading zeros.
					DataRow[] array4 = dataTable3.Select("PRODUCTO='" + dataTable4.Rows[num4]["Codigo"].ToString() + "'");
					if (array4.Length > 0)
					{
						dataTable4.Rows[num4]["Desc"] = array4[0]["DESCRIPCION"].ToString();
					}
					array = new long[13];
					array2 = new long[13];
					int num5 = 1;
					while (num5 <= 12)
					{
						long.TryParse(dataTable4.Rows[num4]["Mes" + subruti.mesp(num5)].ToString(), out array[num5]);
						long.TryParse(dataTable4.Rows[num4]["MesC" + subruti.mesp(num5)].ToString(), out array2[num5]);
						num5++;
					}
					dataTable4.Rows[num4]["Total"] = subruti.Totmatriz(array);
					dataTable4.Rows[num4]["Totalc"] = subruti.Totmatriz(array2);
				}
				dataTable4.TableName = "VentasPorMes";
				dataTable2.TableName = "VentasPorDoc";
				dataTable3.TableName = "Productos";
				dataSet.Tables.Add(dataTable4);
				dataSet.Tables.Add(dataTable2);
				dataSet.Tables.Add(dataTable3);
				return dataSet;
			}
		}

		/// <summary>
		/// Builds one ranking table named RankingPorVenta from the EstadTstore DataSet. Cual "1"
		/// ranks by amount, "2" by quantity, "3" by unit price, "4" lists products with no sales.
		/// Unknown values return an empty DataSet.
		/// </summary>
		public DataSet DsEstadisTsVarias(ref DataSet Ds, string Cual, int CantArtic, bool SoloConStock)
		{
			checked
			{
				long[] array = new long[5];
				DataSet dataSet = new DataSet();
				DataView dataView = new DataView();
				DataTable dataTable = new DataTable();
				DataTable dataTable2 = new DataTable();
				string text = "";
				string cual = Cual;
				int cantArtic;
				if (cual == "1")
				{
					dataView = new DataView(Ds.Tables["VentasPorMes"]);
					dataView.Sort = "Total desc";
					dataTable = new DataTable();
					dataTable.Columns.Add("Producto", typeof(string));
					dataTable.Columns.Add("Descripción", typeof(string));
					dataTable.Columns.Add("Venta", typeof(long));
					dataTable.Columns.Add("Cantidad", typeof(long));
					dataTable2 = dataView.ToTable();
					cantArtic = 0;
					while (cantArtic < dataTable2.Rows.Count)
					{
						text = dataTable2.Rows[cantArtic]["Codigo"].ToString();
						array = new long[5];
						long.TryParse(dataTable2.Rows[cantArtic]["Total"].ToString(), out array[2]);
						long.TryParse(dataTable2.Rows[cantArtic]["Totalc"].ToString(), out array[3]);
						DataRow[] array2;
						// Rank positions 0..CantArtic-1 keep their own row, so the first CantArtic
						// products are listed. Every later product is folded into a single "Otros"
						// row.
						if (cantArtic < CantArtic)
						{
							array2 = dataTable.Select("Producto='" + dataTable2.Rows[cantArtic]["Codigo"].ToString() + "'");
						}
						else
						{
							array2 = dataTable.Select("Producto='Otros'");
							text = "Otros";
						}
						if (array2.Length > 0)
						{
							array[0] = 0L;
							array[1] = 0L;
							long.TryParse(array2[0]["Venta"].ToString(), out array[0]);
							long.TryParse(array2[0]["Cantidad"].ToString(), out array[1]);
							array2[0]["Venta"] = array[0] + array[2];
							array2[0]["Cantidad"] = array[1] + array[3];
						}
						else
						{
							DataRow dataRow = dataTable.NewRow();
							dataRow["Producto"] = text;
							dataRow["Venta"] = array[2];
							dataRow["Cantidad"] = array[3];
							dataTable.Rows.Add(dataRow);
						}
						cantArtic++;
					}
					cantArtic = 0;
					while (cantArtic < dataTable.Rows.Count)
					{
						DataRow[] array3 = Ds.Tables["Productos"].Select("PRODUCTO='" + dataTable.Rows[cantArtic]["Producto"].ToString() + "'");
						if (array3.Length > 0)
						{
							dataTable.Rows[cantArtic]["Descripción"] = array3[0]["DESCRIPCION"].ToString();
						}
						cantArtic++;
					}
					dataTable.TableName = "RankingPorVenta";
					dataSet.Tables.Add(dataTable);
				}
				else if (cual == "2")
				{
					dataView = new DataView(Ds.Tables["VentasPorMes"]);
					dataView.Sort = "Totalc desc";
					dataTable = new DataTable();
					dataTable.Columns.Add("Producto", typeof(string));
					dataTable.Columns.Add("Descripción", typeof(string));
					dataTable.Columns.Add("Venta", typeof(long));
					dataTable.Columns.Add("Cantidad", typeof(long));
					dataTable2 = dataView.ToTable();
					cantArtic = 0;
					while (cantArtic < dataTable2.Rows.Count)
					{
						text = dataTable2.Rows[cantArtic]["Codigo"].ToString();
						array = new long[5];
						long.TryParse(dataTable2.Rows[cantArtic]["Total"].ToString(), out array[2]);
						long.TryParse(dataTable2.Rows[cantArtic]["Totalc"].ToString(), out array[3]);
						DataRow[] array4;
						if (cantArtic < CantArtic)
						{
							array4 = dataTable.Select("Producto='" + dataTable2.Rows[cantArtic]["Codigo"].ToString() + "'");
						}
						else
						{
							array4 = dataTable.Select("Producto='Otros'");
							text = "Otros";
						}
						if (array4.Length > 0)
						{
							array[0] = 0L;
							array[1] = 0L;
							long.TryParse(array4[0]["Venta"].ToString(), out array[0]);
							long.TryParse(array4[0]["Cantidad"].ToString(), out array[1]);
							array4[0]["Venta"] = array[0] + array[2];
							array4[0]["Cantidad"] = array[1] + array[3];
						}
						else
						{
							DataRow dataRow2 = dataTable.NewRow();
							dataRow2["Producto"] = text;
							dataRow2["Venta"] = array[2];
							dataRow2["Cantidad"] = array[3];
							dataTable.Rows.Add(dataRow2);
						}
						cantArtic++;
					}
					cantArtic = 0;
					while (cantArtic < dataTable.Rows.Count)
					{
						DataRow[] array5 = Ds.Tables["Productos"].Select("PRODUCTO='" + dataTable.Rows[cantArtic]["Producto"].ToString() + "'");
						if (array5.Length > 0)
						{
							dataTable.Rows[cantArtic]["Descripción"] = array5[0]["DESCRIPCION"].ToString();
						}
						cantArtic++;
					}
					dataTable.TableName = "RankingPorVenta";
					dataSet.Tables.Add(dataTable);
				}
				else if (cual == "3")
				{
					DataTable dataTable3 = Ds.Tables["VentasPorMes"].Copy();
					dataTable3.Columns.Add("Precio", typeof(long));
					long[] array6 = new long[4];
					dataTable = new DataTable();
					dataTable.Columns.Add("Producto", typeof(string));
					dataTable.Columns.Add("Descripción", typeof(string));
					dataTable.Columns.Add("Venta", typeof(long));
					dataTable.Columns.Add("Cantidad", typeof(long));
					cantArtic = 0;
					while (cantArtic < dataTable3.Rows.Count)
					{
						long.TryParse(dataTable3.Rows[cantArtic]["Total"].ToString(), out array6[0]);
						long.TryParse(dataTable3.Rows[cantArtic]["Totalc"].ToString(), out array6[1]);
						// Unit price is integer division of amount by quantity. Example: 1000 / 3
						// gives 333. A product whose quantity total is 0 gets price 0.
						long.TryParse((array6[1] == 0L ? 0L : array6[0] / array6[1]).ToString(), out array6[2]);
						dataTable3.Rows[cantArtic]["Precio"] = array6[2];
						cantArtic++;
					}
					DataView dataView2 = new DataView(dataTable3);
					dataView2.Sort = "Precio desc";
					dataTable2 = dataView2.ToTable();
					cantArtic = 0;
					while (cantArtic < dataTable2.Rows.Count)
					{
						text = dataTable2.Rows[cantArtic]["Codigo"].ToString();
						array = new long[5];
						long.TryParse(dataTable2.Rows[cantArtic]["Precio"].ToString(), out array[2]);
						long.TryParse(dataTable2.Rows[cantArtic]["Totalc"].ToString(), out array[3]);
						DataRow[] array7;
						if (cantArtic < CantArtic)
						{
							array7 = dataTable.Select("Producto='" + dataTable2.Rows[cantArtic]["Codigo"].ToString() + "'");
						}
						else
						{
							array7 = dataTable.Select("Producto='Otros'");
							text = "Otros";
						}
						if (array7.Length > 0)
						{
							array[0] = 0L;
							array[1] = 0L;
							long.TryParse(array7[0]["Venta"].ToString(), out array[0]);
							long.TryParse(array7[0]["Cantidad"].ToString(), out array[1]);
							// For price ranking, Venta keeps the latest price instead of a sum, so
							// the "Otros" row ends up with the lowest price seen while Cantidad
							// still adds up.
							array7[0]["Venta"] = array[2];
							array7[0]["Cantidad"] = array[1] + array[3];
						}
						else
						{
							DataRow dataRow3 = dataTable.NewRow();
							dataRow3["Producto"] = text;
							dataRow3["Venta"] = array[2];
							dataRow3["Cantidad"] = array[3];
							dataTable.Rows.Add(dataRow3);
						}
						cantArtic++;
					}
					cantArtic = 0;
					while (cantArtic < dataTable.Rows.Count)
					{
						DataRow[] array8 = Ds.Tables["Productos"].Select("PRODUCTO='" + dataTable.Rows[cantArtic]["Producto"].ToString() + "'");
						if (array8.Length > 0)
						{
							dataTable.Rows[cantArtic]["Descripción"] = array8[0]["DESCRIPCION"].ToString();
						}
						cantArtic++;
					}
					dataTable.TableName = "RankingPorVenta";
					dataSet.Tables.Add(dataTable);
				}
				else if (cual == "4")
				{
					DataTable dataTable4 = Ds.Tables["Productos"].Copy();
					dataTable = new DataTable();
					dataTable.Columns.Add("Producto", typeof(string));
					dataTable.Columns.Add("Descripción", typeof(string));
					dataTable.Columns.Add("Venta", typeof(long));
					dataTable.Columns.Add("Cantidad", typeof(long));
					double num = 0.0;
					bool flag = true;
					cantArtic = 0;
					while (cantArtic < dataTable4.Rows.Count)
					{
						flag = true;
						// With SoloConStock, products whose STOCK is missing, non-numeric or below
						// 1 are left out.
						if (SoloConStock)
						{
							array[0] = 0L;
							long.TryParse(dataTable4.Rows[cantArtic]["STOCK"].ToString(), out array[0]);
							if (array[0] < 1L)
							{
								flag = false;
							}
						}
						if (flag)
						{
							// Only products with no row in VentasPorMes are listed; Venta holds
							// the rounded average cost rather than a sale amount.
							DataRow[] array9 = Ds.Tables["VentasPorMes"].Select("Codigo='" + dataTable4.Rows[cantArtic]["PRODUCTO"].ToString() + "'");
							if (array9.Length == 0)
							{
								array[0] = 0L;
								text = dataTable4.Rows[cantArtic]["COSTO PROMEDIO"].ToString().Replace(",", ".");
								// Parsing uses the original text with the current culture, so the
								// comma-to-dot version in text is not what gets read.
								double.TryParse(dataTable4.Rows[cantArtic]["COSTO PROMEDIO"].ToString(), out num);
								array[0] = Convert.ToInt64(num);
								DataRow dataRow4 = dataTable.NewRow();
								dataRow4["Producto"] = dataTable4.Rows[cantArtic]["PRODUCTO"].ToString();
								dataRow4["Venta"] = array[0];
								dataRow4["Cantidad"] = dataTable4.Rows[cantArtic]["STOCK"].ToString();
								dataTable.Rows.Add(dataRow4);
							}
						}
						cantArtic++;
					}
					cantArtic = 0;
					while (cantArtic < dataTable.Rows.Count)
					{
						DataRow[] array10 = Ds.Tables["Productos"].Select("PRODUCTO='" + dataTable.Rows[cantArtic]["Producto"].ToString() + "'");
						if (array10.Length > 0)
						{
							dataTable.Rows[cantArtic]["Descripción"] = array10[0]["DESCRIPCION"].ToString();
						}
						cantArtic++;
					}
					dataTable.TableName = "RankingPorVenta";
					dataSet.Tables.Add(dataTable);
				}
				return dataSet;
			}
		}

		/// <summary>
		/// Returns per-SKU totals of quantity and price from an online shop export sheet, with the
		/// SKU name added. Only Cual "1" builds a query; any other value leaves the command text
		/// empty.
		/// </summary>
		public DataTable EstadistVtex(string Cual, string ArchVtex, string Hoja)
		{
			ClassBaseDatos classBaseDatos = new ClassBaseDatos();
			Subruti subruti = new Subruti();
			StringBuilder stringBuilder = new StringBuilder();
			OleDbConnection connection = new OleDbConnection(subruti.ConexionExcel(ArchVtex));
			// [SKU Name] in brackets is the column whose names are looked up below.
			string selectCommandText = "select distinct ID_SKU,[SKU Name] FROM [" + Hoja + "]";
			OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, connection);
			DataTable dataTable = new DataTable();
			DataTable dataTable2 = new DataTable();
			oleDbDataAdapter.Fill(dataTable2);
			string cual = Cual;
			if (cual == "1")
			{
				stringBuilder.Append("SELECT ID_SKU,sum(Quantity_SKU),sum([SKU Total Price]) FROM [" + Hoja + "] group by ID_SKU");
			}
			oleDbDataAdapter.SelectCommand.CommandText = stringBuilder.ToString();
			dataTable.Locale = new CultureInfo("es-CL");
			oleDbDataAdapter.Fill(dataTable);
			dataTable.Columns.Add("Nombre", typeof(string));
			checked
			{
				for (int num = 0; num < dataTable.Rows.Count; num++)
				{
					// Blank SKUs are skipped because the unquoted filter below needs a value.
					if (dataTable.Rows[num]["ID_SKU"].ToString().Trim().Length > 0)
					{
						DataRow[] array = dataTable2.Select("ID_SKU=" + dataTable.Rows[num]["ID_SKU"].ToString());
						if (array.Length > 0)
						{
							dataTable.Rows[num]["Nombre"] = array[0]["SKU Name"].ToString();
						}
					}
				}
				return dataTable;
			}
		}

		/// <summary>
		/// Groups one SKU's online orders by month. MesAño is year followed by a two-digit month.
		/// Example: March 2023 becomes 202303.
		/// </summary>
		public DataTable EstadProd(string Codigo, string ArchVtex, string Hoja)
		{
			Subruti subruti = new Subruti();
			StringBuilder stringBuilder = new StringBuilder();
			OleDbConnection connection = new OleDbConnection(subruti.ConexionExcel(ArchVtex));
			string selectCommandText = "select * FROM [" + Hoja + "] where ID_SKU=?";
			OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(selectCommandText, connection);
			long codigoSku = 0L;
			long.TryParse(Codigo, out codigoSku);
			// A Codigo that is not a number is queried as SKU 0.
			oleDbDataAdapter.SelectCommand.Parameters.AddWithValue("?", codigoSku);
			DataTable dataTable = new DataTable();
			oleDbDataAdapter.Fill(dataTable);
			dataTable.Columns.Add("Fecha", typeof(DateTime));
			checked
			{
				long[] array = new long[3];
				DataTable dataTable2 = new DataTable();
				dataTable2.Columns.Add("MesAño", typeof(int));
				dataTable2.Columns.Add("Cant", typeof(long));
				dataTable2.Columns.Add("Monto", typeof(long));
				DateTime t = new DateTime(1900, 1, 1);
				for (int i = 0; i < dataTable.Rows.Count; i++)
				{
					t = new DateTime(1900, 1, 1);
					// Rows with an unreadable Creation Date are grouped under 190001.
					if (!DateTime.TryParse(dataTable.Rows[i]["Creation Date"].ToString(), out t))
					{
						t = new DateTime(1900, 1, 1);
					}
					array = new long[4];
					long.TryParse(dataTable.Rows[i]["Quantity_SKU"].ToString(), out array[0]);
					long.TryParse(dataTable.Rows[i]["SKU Total Price"].ToString(), out array[1]);
					DataRow[] array2 = dataTable2.Select("MesAño=" + t.Year.ToString() + subruti.mesp(t.Month));
					if (array2.Length == 0)
					{
						DataRow dataRow = dataTable2.NewRow();
						dataRow["MesAño"] = Convert.ToInt32(t.Year.ToString() + subruti.mesp(t.Month));
						dataRow["Cant"] = array[0];
						dataRow["Monto"] = array[1];
						dataTable2.Rows.Add(dataRow);
					}
					else
					{
						long.TryParse(array2[0]["Cant"].ToString(), out array[2]);
						long.TryParse(array2[0]["Monto"].ToString(), out array[3]);
						array2[0]["Cant"] = array[0] + array[2];
						array2[0]["Monto"] = array[1] + array[3];
					}
				}
				return dataTable2;
			}
		}

		public DataTable ArchivoVentas(string Archivo)
		{
			checked
			{
				Subruti subruti = new Subruti();
				StringBuilder stringBuilder = new StringBuilder();
				DataTable dataTable = new DataTable();
				dataTable.Columns.Add("Nro", typeof(long));
				dataTable.Columns.Add("TipoDoc", typeof(int));
				dataTable.Columns.Add("Folio", typeof(long));
				dataTable.Columns.Add("Fecha", typeof(DateTime));
				dataTable.Columns.Add("Total", typeof(long));
				dataTable.Columns.Add("Neto", typeof(long));
				dataTable.Columns.Add("IVA", typeof(long));
				dataTable.Columns.Add("Rut", typeof(int));
				dataTable.Columns.Add("Rs", typeof(string));
				dataTable.Columns.Add("Venc", typeof(DateTime));
				dataTable.Columns.Add("Exento", typeof(long));
				dataTable.Columns.Add("Cc", typeof(int));
				DataRow dataRow = null;
				string text = "";
				using (StreamReader streamReader = new StreamReader(Archivo))
				{
					string s = "";
					int[] array = new int[7];
					long[] array2 = new long[4];
					DateTime[] array3 = new DateTime[]
					{
						new DateTime(1900, 1, 1),
						new DateTime(1900, 1, 1)
					};
					while (!streamReader.EndOfStream)
					{
						// Nro is the 1-based physical line number in the file, counted before
						// filtering, so skipped lines leave gaps in Nro.
						array[4]++;
						s = streamReader.ReadLine();
						array3[0] = new DateTime(1900, 1, 1);
						array3[1] = new DateTime(1900, 1, 1);
						// Only lines whose column 116 / column 122 pair is one of these six
						// combinations become rows; every other line is skipped but still counted in
						// Nro.
						if ((R(s, 116, 116) == "1" && R(s, 122, 122) == "1") || (R(s, 116, 116) == "2" && R(s, 122, 122) == "2") || (R(s, 116, 116) == "A" && R(s, 122, 122) == "1") || (R(s, 116, 116) == "B" && R(s, 122, 122) == "1") || (R(s, 116, 116) == "N" && R(s, 122, 122) == "2") || (R(s, 116, 116) == "4" && R(s, 122, 122) == "1"))
						{
							array[0] = 0;
							array[1] = 0;
							array[2] = 0;
							array[3] = 0;
							int.TryParse(R(s, 33, 34), out array[1]);
							int.TryParse(R(s, 30, 31), out array[0]);
							int.TryParse(R(s, 36, 39), out array[2]);
							// The issue date is built as year/month/day from columns 36-39, 33-34 and
							// 30-31 and parsed with the current culture; a line whose date does not
							// parse produces no row.
							if (DateTime.TryParse(array[2].ToString() + "/" + array[1].ToString() + "/" + array[0].ToString(), out array3[0]))
							{
								dataRow = dataTable.NewRow();
								dataRow["Nro"] = array[4];
								// Branches are tested in order, so a "1" in column 116 always lands in
								// the first branch and the "1" test in the second branch never matches
								// on its own.
								if (R(s, 116, 116) == "1" || R(s, 116, 116) == "A")
								{
									dataRow["TipoDoc"] = 33;
								}
								else if (R(s, 116, 116) == "1" || R(s, 116, 116) == "B")
								{
									dataRow["TipoDoc"] = 39;
								}
								else if (R(s, 116, 116) == "4" && R(s, 122, 122) == "1")
								{
									dataRow["TipoDoc"] = 56;
								}
								else
								{
									dataRow["TipoDoc"] = 61;
								}
								dataRow["Folio"] = R(s, 1, 9).Trim();
								array[0] = 0;
								array[1] = 0;
								array[2] = 0;
								int.TryParse(R(s, 44, 45), out array[1]);
								int.TryParse(R(s, 41, 42), out array[0]);
								int.TryParse(R(s, 47, 50), out array[2]);
								// Fecha is the issue date; Venc falls back to it, and the second date
								// from columns 41-50 replaces it only when its day, month and year are
								// not all zero and it parses.
								array3[1] = array3[0];
								if (array[0] + array[1] + array[2] > 0 && !DateTime.TryParse(array[2].ToString() + "/" + array[1].ToString() + "/" + array[0].ToString(), out array3[1]))
								{
									array3[1] = array3[0];
								}
								dataRow["Fecha"] = array3[0];
								// The raw substrings are stored in long columns, so DataTable converts
								// them on assignment and throws when a field holds text that is not a
								// number.
								dataRow["Total"] = R(s, 82, 92);
								dataRow["Neto"] = R(s, 52, 62);
								dataRow["IVA"] = R(s, 67, 77);
								// Dots and dash are removed and the last character (the check digit)
								// is dropped. Example: " 12.345.678-9" becomes "123456789", and Rut
								// gets 12345678. An empty field makes Substring throw.
								text = R(s, 11, 22).Replace(".", "").Replace("-", "").Trim();
								dataRow["Rut"] = text.Substring(0, text.Length - 1);
								dataRow["Rs"] = R(s, 174, 219).Trim();
								dataRow["Venc"] = array3[1];
								dataRow["Cc"] = 200;
								text = R(s, 161, 166);
								// Cost centre is 200 unless columns 161-166 hold one of these two
								// codes, which map to 601.
								if (R(s, 161, 166) == "035100" || R(s, 161, 166) == "035000")
								{
									dataRow["Cc"] = 601;
								}
								dataTable.Rows.Add(dataRow);
							}
						}
					}
				}
				return dataTable;
			}
		}

		/// <summary>
		/// Returns the 1-based, inclusive character range Desde..Hasta of Tex, clipped at the end
		/// of the line; empty when the line is shorter than Desde. Example: R("ABCDEF", 2, 4) gives
		/// "BCD"; R("ABC", 2, 9) gives "BC".
		/// </summary>
		private string R(string Tex, int Desde, int Hasta)
		{
			checked
			{
				Desde--;
				Hasta--;
				string result = "";
				if (Tex.Length > Desde)
				{
					if (Tex.Length - 1 < Hasta)
					{
						Hasta = Tex.Length - 1;
					}
					result = Tex.Substring(Desde, Hasta - Desde + 1);
				}
				return result;
			}
		}
	}
}
