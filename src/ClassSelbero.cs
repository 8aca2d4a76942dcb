/*
 * Builds sales statistics as ADO.NET tables from Excel workbooks and from a fixed-width sales text
 * file. EstadTstore reads a sales sheet and a product sheet and pivots sales into per-product
 * monthly amounts and quantities. DsEstadisTsVarias ranks products from that result and finds its
 * tables by the names EstadTstore gives them, so it needs EstadTstore's DataSet as input.
 * EstadistVtex and EstadProd query one sheet of another workbook through OleDb, totalling per SKU,
 * or per year and month for one SKU. ArchivoVentas parses the text file line by line through the
 * column helper R, and apart from the properties no method touches the class fields.
 */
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
		/// Reads the first sheet that Sb.RecuperaEstruExcel lists in each workbook. The sales sheet
		/// needs FECHA, PRODUCTO, TOTAL and CANTIDAD columns, and the product sheet needs PRODUCTO
		/// and DESCRIPCION. Returns VentasPorMes, with one row per product code holding twelve
		/// amount columns, twelve quantity columns and their totals, plus the two source sheets
		/// renamed VentasPorDoc and Productos.
		/// </summary>
		public DataSet EstadTstore(string Archivo, string Productos)
		{
			DataSet Ds = new DataSet();
			Subruti Sb = new Subruti();
			DataTable DtHojas = Sb.RecuperaEstruExcel(Archivo);
			DataTable DtVentas = Sb.RecuperaHojaExcel(Archivo, DtHojas.Rows[0]["TABLE_NAME"].ToString());
			DtHojas = Sb.RecuperaEstruExcel(Productos);
			DataTable DtProductos = Sb.RecuperaHojaExcel(Productos, DtHojas.Rows[0]["TABLE_NAME"].ToString());
			DataTable DtPorMes = new DataTable();
			// Codigo is a long, so the unquoted Select filter below compares numerically, and a
			// non-numeric PRODUCTO makes the filter or Convert.ToInt64 throw.
			DtPorMes.Columns.Add("Codigo", typeof(long));
			DtPorMes.Columns.Add("Desc", typeof(string));
			for (int Mes = 1; Mes <= 12; Mes++)
			{
				// Amount columns are "Mes" plus Sb.mesp of the month, and quantity columns are
				// "MesC" plus the same text. Every later lookup rebuilds the names this way, so
				// any change here must be made there too.
				DtPorMes.Columns.Add("Mes" + Sb.mesp(Mes), typeof(long));
			}
			DtPorMes.Columns.Add("Total", typeof(long));
			for (int Mes = 1; Mes <= 12; Mes++)
			{
				DtPorMes.Columns.Add("MesC" + Sb.mesp(Mes), typeof(long));
			}
			DtPorMes.Columns.Add("Totalc", typeof(long));
			DateTime Fecha;
			long[] Acumulado;
			long[] Valor;
			checked
			{
				for (int i = 0; i < DtVentas.Rows.Count; i++)
				{
					// A date that does not parse becomes 1 January 1900, and the year check then
					// skips the row. Sales with a blank or bad FECHA are dropped, and so is a
					// genuine 1900 date.
					if (!DateTime.TryParse(DtVentas.Rows[i]["FECHA"].ToString(), out Fecha))
					{
						Fecha = new DateTime(1900, 1, 1);
					}
					if (Fecha.Year != 1900)
					{
						// Sized 13 so they can be indexed directly by month 1 to 12; index 0 stays
						// zero.
						Acumulado = new long[13];
						Valor = new long[13];
						// Within this unchecked block the monthly additions wrap on overflow
						// instead of throwing, unlike the rest of the method.
						unchecked
						{
							// A TOTAL that does not parse leaves zero, so the sale still creates
							// or touches its product row with nothing added.
							long.TryParse(DtVentas.Rows[i]["TOTAL"].ToString(), out Valor[Fecha.Month]);
							DataRow[] Filas = DtPorMes.Select("Codigo=" + DtVentas.Rows[i]["PRODUCTO"].ToString());
							if (Filas.Length > 0)
							{
								// Example: product 100 already holds 500 for March. A new March
								// sale with TOTAL 300 and CANTIDAD 1 makes the March amount 800
								// and adds 1 to the March quantity. An empty month cell is DBNull,
								// whose text fails to parse and reads as 0.
								long.TryParse(Filas[0]["Mes" + Sb.mesp(Fecha.Month)].ToString(), out Acumulado[Fecha.Month]);
								Filas[0]["Mes" + Sb.mesp(Fecha.Month)] = Acumulado[Fecha.Month] + Valor[Fecha.Month];
								Acumulado[Fecha.Month] = 0L;
								Valor[Fecha.Month] = 0L;
								long.TryParse(DtVentas.Rows[i]["CANTIDAD"].ToString(), out Valor[Fecha.Month]);
								long.TryParse(Filas[0]["MesC" + Sb.mesp(Fecha.Month)].ToString(), out Acumulado[Fecha.Month]);
								Filas[0]["MesC" + Sb.mesp(Fecha.Month)] = Acumulado[Fecha.Month] + Valor[Fecha.Month];
							}
							else
							{
								// On the first sale of a code, the new row gets only this month's
								// amount and quantity. Other months stay DBNull until a later sale
								// and are read as 0 in the totals pass.
								DataRow Dr = DtPorMes.NewRow();
								Dr["Codigo"] = Convert.ToInt64(DtVentas.Rows[i]["PRODUCTO"].ToString());
								Dr["Mes" + Sb.mesp(Fecha.Month)] = Valor[Fecha.Month];
								Valor[Fecha.Month] = 0L;
								long.TryParse(DtVentas.Rows[i]["CANTIDAD"].ToString(), out Valor[Fecha.Month]);
								Dr["MesC" + Sb.mesp(Fecha.Month)] = Valor[Fecha.Month];
								DtPorMes.Rows.Add(Dr);
							}
						}
					}
				}
				for (int i = 0; i < DtPorMes.Rows.Count; i++)
				{
					// Codes with no match in the product sheet keep Desc empty.
					DataRow[] FilasProd = DtProductos.Select("PRODUCTO='" + DtPorMes.Rows[i]["Codigo"].ToString() + "'");
					if (FilasProd.Length > 0)
					{
						DtPorMes.Rows[i]["Desc"] = FilasProd[0]["DESCRIPCION"].ToString();
					}
					Acumulado = new long[13];
					Valor = new long[13];
					for (int Mes = 1; Mes <= 12; Mes++)
					{
						long.TryParse(DtPorMes.Rows[i]["Mes" + Sb.mesp(Mes)].ToString(), out Acumulado[Mes]);
						long.TryParse(DtPorMes.Rows[i]["MesC" + Sb.mesp(Mes)].ToString(), out Valor[Mes]);
					}
					// Total and Totalc get Sb.Totmatriz of the amount and quantity arrays, whose
					// index 0 is always zero.
					DtPorMes.Rows[i]["Total"] = Sb.Totmatriz(Acumulado);
					DtPorMes.Rows[i]["Totalc"] = Sb.Totmatriz(Valor);
				}
				// DsEstadisTsVarias looks tables up by these names, so renaming them breaks it.
				DtPorMes.TableName = "VentasPorMes";
				DtVentas.TableName = "VentasPorDoc";
				DtProductos.TableName = "Productos";
				Ds.Tables.Add(DtPorMes);
				Ds.Tables.Add(DtVentas);
				Ds.Tables.Add(DtProductos);
				return Ds;
			}
		}

		/// <summary>
		/// Builds a table named RankingPorVenta from a DataSet shaped like EstadTstore's result.
		/// Cual selects the mode: "1" ranks by Total, "2" by Totalc, "3" by unit price, and "4"
		/// lists products with no sales; any other value returns an empty DataSet. CantArtic is how
		/// many ranked products keep their own row. Ds is only read, even though it is passed by
		/// ref.
		/// </summary>
		public DataSet DsEstadisTsVarias(ref DataSet Ds, string Cual, int CantArtic, bool SoloConStock)
		{
			checked
			{
				// Slots 0 and 1 hold the values already in a ranking row, and slots 2 and 3 hold
				// the current product's amount and quantity.
				long[] Valores = new long[5];
				DataSet DsRanking = new DataSet();
				DataView Dv;
				DataTable DtRanking;
				DataTable DtOrdenada;
				string Texto = "";
				if (Cual == "1")
				{
					Dv = new DataView(Ds.Tables["VentasPorMes"]);
					Dv.Sort = "Total desc";
					DtRanking = new DataTable();
					DtRanking.Columns.Add("Producto", typeof(string));
					DtRanking.Columns.Add("Descripción", typeof(string));
					DtRanking.Columns.Add("Venta", typeof(long));
					DtRanking.Columns.Add("Cantidad", typeof(long));
					// ToTable copies rows in sort order, so loop index i is the rank.
					DtOrdenada = Dv.ToTable();
					for (int i = 0; i < DtOrdenada.Rows.Count; i++)
					{
						Texto = DtOrdenada.Rows[i]["Codigo"].ToString();
						Valores = new long[5];
						long.TryParse(DtOrdenada.Rows[i]["Total"].ToString(), out Valores[2]);
						long.TryParse(DtOrdenada.Rows[i]["Totalc"].ToString(), out Valores[3]);
						DataRow[] Filas;
						// Rank positions 0..CantArtic-1 keep their own row, so the first CantArtic
						// products are listed. Every later product is folded into a single "Otros"
						// row.
						if (i < CantArtic)
						{
							Filas = DtRanking.Select("Producto='" + DtOrdenada.Rows[i]["Codigo"].ToString() + "'");
						}
						else
						{
							Filas = DtRanking.Select("Producto='Otros'");
							Texto = "Otros";
						}
						// VentasPorMes has one row per code, so in practice a match here is the
						// Otros row, which accumulates. Example: CantArtic 2 and Totals 900, 700,
						// 500, 100 give rows for the first two, plus Otros with Venta 600.
						if (Filas.Length > 0)
						{
							Valores[0] = 0L;
							Valores[1] = 0L;
							long.TryParse(Filas[0]["Venta"].ToString(), out Valores[0]);
							long.TryParse(Filas[0]["Cantidad"].ToString(), out Valores[1]);
							Filas[0]["Venta"] = Valores[0] + Valores[2];
							Filas[0]["Cantidad"] = Valores[1] + Valores[3];
						}
						else
						{
							DataRow Dr = DtRanking.NewRow();
							Dr["Producto"] = Texto;
							Dr["Venta"] = Valores[2];
							Dr["Cantidad"] = Valores[3];
							DtRanking.Rows.Add(Dr);
						}
					}
					// Otros and codes missing from Productos keep an empty description.
					for (int i = 0; i < DtRanking.Rows.Count; i++)
					{
						DataRow[] FilasProd = Ds.Tables["Productos"].Select("PRODUCTO='" + DtRanking.Rows[i]["Producto"].ToString() + "'");
						if (FilasProd.Length > 0)
						{
							DtRanking.Rows[i]["Descripción"] = FilasProd[0]["DESCRIPCION"].ToString();
						}
					}
					DtRanking.TableName = "RankingPorVenta";
					DsRanking.Tables.Add(DtRanking);
				}
				else if (Cual == "2")
				{
					Dv = new DataView(Ds.Tables["VentasPorMes"]);
					// Same steps as mode 1, but ordered by total quantity, so the first CantArtic
					// rows are the products sold in the most units.
					Dv.Sort = "Totalc desc";
					DtRanking = new DataTable();
					DtRanking.Columns.Add("Producto", typeof(string));
					DtRanking.Columns.Add("Descripción", typeof(string));
					DtRanking.Columns.Add("Venta", typeof(long));
					DtRanking.Columns.Add("Cantidad", typeof(long));
					DtOrdenada = Dv.ToTable();
					for (int i = 0; i < DtOrdenada.Rows.Count; i++)
					{
						Texto = DtOrdenada.Rows[i]["Codigo"].ToString();
						Valores = new long[5];
						long.TryParse(DtOrdenada.Rows[i]["Total"].ToString(), out Valores[2]);
						long.TryParse(DtOrdenada.Rows[i]["Totalc"].ToString(), out Valores[3]);
						DataRow[] Filas;
						if (i < CantArtic)
						{
							Filas = DtRanking.Select("Producto='" + DtOrdenada.Rows[i]["Codigo"].ToString() + "'");
						}
						else
						{
							Filas = DtRanking.Select("Producto='Otros'");
							Texto = "Otros";
						}
						if (Filas.Length > 0)
						{
							Valores[0] = 0L;
							Valores[1] = 0L;
							long.TryParse(Filas[0]["Venta"].ToString(), out Valores[0]);
							long.TryParse(Filas[0]["Cantidad"].ToString(), out Valores[1]);
							Filas[0]["Venta"] = Valores[0] + Valores[2];
							Filas[0]["Cantidad"] = Valores[1] + Valores[3];
						}
						else
						{
							DataRow Dr = DtRanking.NewRow();
							Dr["Producto"] = Texto;
							Dr["Venta"] = Valores[2];
							Dr["Cantidad"] = Valores[3];
							DtRanking.Rows.Add(Dr);
						}
					}
					for (int i = 0; i < DtRanking.Rows.Count; i++)
					{
						DataRow[] FilasProd = Ds.Tables["Productos"].Select("PRODUCTO='" + DtRanking.Rows[i]["Producto"].ToString() + "'");
						if (FilasProd.Length > 0)
						{
							DtRanking.Rows[i]["Descripción"] = FilasProd[0]["DESCRIPCION"].ToString();
						}
					}
					DtRanking.TableName = "RankingPorVenta";
					DsRanking.Tables.Add(DtRanking);
				}
				else if (Cual == "3")
				{
					// Works on a copy so the Precio column is not added to the caller's
					// VentasPorMes.
					DataTable DtConPrecio = Ds.Tables["VentasPorMes"].Copy();
					DtConPrecio.Columns.Add("Precio", typeof(long));
					long[] ParaPrecio = new long[4];
					DtRanking = new DataTable();
					DtRanking.Columns.Add("Producto", typeof(string));
					DtRanking.Columns.Add("Descripción", typeof(string));
					DtRanking.Columns.Add("Venta", typeof(long));
					DtRanking.Columns.Add("Cantidad", typeof(long));
					for (int i = 0; i < DtConPrecio.Rows.Count; i++)
					{
						long.TryParse(DtConPrecio.Rows[i]["Total"].ToString(), out ParaPrecio[0]);
						long.TryParse(DtConPrecio.Rows[i]["Totalc"].ToString(), out ParaPrecio[1]);
						// Unit price is integer division of amount by quantity. Example: 1000 / 3
						// gives 333. A product whose quantity total is 0 gets price 0.
						long.TryParse((ParaPrecio[1] == 0L ? 0L : ParaPrecio[0] / ParaPrecio[1]).ToString(), out ParaPrecio[2]);
						DtConPrecio.Rows[i]["Precio"] = ParaPrecio[2];
					}
					// Sorting by price descending means the first CantArtic rows are the highest
					// unit prices.
					DataView DvPrecio = new DataView(DtConPrecio);
					DvPrecio.Sort = "Precio desc";
					DtOrdenada = DvPrecio.ToTable();
					for (int i = 0; i < DtOrdenada.Rows.Count; i++)
					{
						Texto = DtOrdenada.Rows[i]["Codigo"].ToString();
						Valores = new long[5];
						long.TryParse(DtOrdenada.Rows[i]["Precio"].ToString(), out Valores[2]);
						long.TryParse(DtOrdenada.Rows[i]["Totalc"].ToString(), out Valores[3]);
						DataRow[] Filas;
						if (i < CantArtic)
						{
							Filas = DtRanking.Select("Producto='" + DtOrdenada.Rows[i]["Codigo"].ToString() + "'");
						}
						else
						{
							Filas = DtRanking.Select("Producto='Otros'");
							Texto = "Otros";
						}
						if (Filas.Length > 0)
						{
							Valores[0] = 0L;
							Valores[1] = 0L;
							long.TryParse(Filas[0]["Venta"].ToString(), out Valores[0]);
							long.TryParse(Filas[0]["Cantidad"].ToString(), out Valores[1]);
							// In this mode Venta is overwritten rather than summed. The Otros row
							// therefore ends with the price of the last product folded in, which
							// is the lowest under the descending sort, while Cantidad is summed.
							Filas[0]["Venta"] = Valores[2];
							Filas[0]["Cantidad"] = Valores[1] + Valores[3];
						}
						else
						{
							DataRow Dr = DtRanking.NewRow();
							Dr["Producto"] = Texto;
							Dr["Venta"] = Valores[2];
							Dr["Cantidad"] = Valores[3];
							DtRanking.Rows.Add(Dr);
						}
					}
					for (int i = 0; i < DtRanking.Rows.Count; i++)
					{
						DataRow[] FilasProd = Ds.Tables["Productos"].Select("PRODUCTO='" + DtRanking.Rows[i]["Producto"].ToString() + "'");
						if (FilasProd.Length > 0)
						{
							DtRanking.Rows[i]["Descripción"] = FilasProd[0]["DESCRIPCION"].ToString();
						}
					}
					DtRanking.TableName = "RankingPorVenta";
					DsRanking.Tables.Add(DtRanking);
				}
				else if (Cual == "4")
				{
					// Mode 4 walks the product sheet instead of the sales, keeping only products
					// with no VentasPorMes row. With SoloConStock set, a STOCK below 1, or one
					// that is not a whole number, excludes the product.
					DataTable DtProductos = Ds.Tables["Productos"].Copy();
					DtRanking = new DataTable();
					DtRanking.Columns.Add("Producto", typeof(string));
					DtRanking.Columns.Add("Descripción", typeof(string));
					DtRanking.Columns.Add("Venta", typeof(long));
					DtRanking.Columns.Add("Cantidad", typeof(long));
					double Costo = 0.0;
					bool Incluir = true;
					for (int i = 0; i < DtProductos.Rows.Count; i++)
					{
						Incluir = true;
						if (SoloConStock)
						{
							Valores[0] = 0L;
							long.TryParse(DtProductos.Rows[i]["STOCK"].ToString(), out Valores[0]);
							if (Valores[0] < 1L)
							{
								Incluir = false;
							}
						}
						if (Incluir)
						{
							DataRow[] FilasVenta = Ds.Tables["VentasPorMes"].Select("Codigo='" + DtProductos.Rows[i]["PRODUCTO"].ToString() + "'");
							if (FilasVenta.Length == 0)
							{
								Valores[0] = 0L;
								Texto = DtProductos.Rows[i]["COSTO PROMEDIO"].ToString().Replace(",", ".");
								// Parsing uses the original text with the current culture, so the
								// comma-to-dot version in Texto is not what gets read.
								double.TryParse(DtProductos.Rows[i]["COSTO PROMEDIO"].ToString(), out Costo);
								// Convert.ToInt64 rounds the cost to the nearest whole number,
								// with halves going to the even value. A cost that does not parse
								// gives 0.
								Valores[0] = Convert.ToInt64(Costo);
								DataRow Dr = DtRanking.NewRow();
								Dr["Producto"] = DtProductos.Rows[i]["PRODUCTO"].ToString();
								Dr["Venta"] = Valores[0];
								Dr["Cantidad"] = DtProductos.Rows[i]["STOCK"].ToString();
								DtRanking.Rows.Add(Dr);
							}
						}
					}
					for (int i = 0; i < DtRanking.Rows.Count; i++)
					{
						DataRow[] FilasProd = Ds.Tables["Productos"].Select("PRODUCTO='" + DtRanking.Rows[i]["Producto"].ToString() + "'");
						if (FilasProd.Length > 0)
						{
							DtRanking.Rows[i]["Descripción"] = FilasProd[0]["DESCRIPCION"].ToString();
						}
					}
					DtRanking.TableName = "RankingPorVenta";
					DsRanking.Tables.Add(DtRanking);
				}
				return DsRanking;
			}
		}

		/// <summary>
		/// Reads sheet Hoja of an Excel workbook through OleDb. It first loads each distinct ID_SKU
		/// with its name. For Cual "1" it then sums quantity and total price per ID_SKU and adds a
		/// Nombre column with the SKU name. Fill opens and closes the connection itself.
		/// </summary>
		public DataTable EstadistVtex(string Cual, string ArchVtex, string Hoja)
		{
			Subruti Sb = new Subruti();
			StringBuilder Sql = new StringBuilder();
			OleDbConnection Conexion = new OleDbConnection(Sb.ConexionExcel(ArchVtex));
			// [SKU Name] in brackets is the column whose names are looked up below.
			OleDbDataAdapter Da = new OleDbDataAdapter("select distinct ID_SKU,[SKU Name] FROM [" + Hoja + "]", Conexion);
			DataTable Dt = new DataTable();
			DataTable DtNombres = new DataTable();
			Da.Fill(DtNombres);
			if (Cual == "1")
			{
				Sql.Append("SELECT ID_SKU,sum(Quantity_SKU),sum([SKU Total Price]) FROM [" + Hoja + "] group by ID_SKU");
			}
			Da.SelectCommand.CommandText = Sql.ToString();
			// The es-CL locale governs how this table compares text, including in Select filters;
			// it is set before Fill.
			Dt.Locale = new CultureInfo("es-CL");
			Da.Fill(Dt);
			Dt.Columns.Add("Nombre", typeof(string));
			checked
			{
				for (int i = 0; i < Dt.Rows.Count; i++)
				{
					// Rows with a blank ID_SKU get no name. The unquoted filter treats ID_SKU as a
					// number.
					if (Dt.Rows[i]["ID_SKU"].ToString().Trim().Length > 0)
					{
						DataRow[] Filas = DtNombres.Select("ID_SKU=" + Dt.Rows[i]["ID_SKU"].ToString());
						if (Filas.Length > 0)
						{
							Dt.Rows[i]["Nombre"] = Filas[0]["SKU Name"].ToString();
						}
					}
				}
				return Dt;
			}
		}

		/// <summary>
		/// Sums quantity and amount by year and month for the single SKU in Codigo; a Codigo that
		/// does not parse as a long is queried as 0. OleDb parameters are positional, so only the
		/// order of the "?" placeholders matters, not their names.
		/// </summary>
		public DataTable EstadProd(string Codigo, string ArchVtex, string Hoja)
		{
			Subruti Sb = new Subruti();
			OleDbConnection Conexion = new OleDbConnection(Sb.ConexionExcel(ArchVtex));
			OleDbDataAdapter Da = new OleDbDataAdapter("select * FROM [" + Hoja + "] where ID_SKU=?", Conexion);
			long CodigoSku = 0L;
			long.TryParse(Codigo, out CodigoSku);
			Da.SelectCommand.Parameters.AddWithValue("?", CodigoSku);
			DataTable Dt = new DataTable();
			Da.Fill(Dt);
			Dt.Columns.Add("Fecha", typeof(DateTime));
			checked
			{
				long[] Valores;
				DataTable DtMeses = new DataTable();
				DtMeses.Columns.Add("MesAño", typeof(int));
				DtMeses.Columns.Add("Cant", typeof(long));
				DtMeses.Columns.Add("Monto", typeof(long));
				DateTime Fecha;
				for (int i = 0; i < Dt.Rows.Count; i++)
				{
					// Unlike EstadTstore, an unparseable Creation Date is not skipped; its row
					// goes into the January 1900 bucket.
					if (!DateTime.TryParse(Dt.Rows[i]["Creation Date"].ToString(), out Fecha))
					{
						Fecha = new DateTime(1900, 1, 1);
					}
					Valores = new long[4];
					long.TryParse(Dt.Rows[i]["Quantity_SKU"].ToString(), out Valores[0]);
					long.TryParse(Dt.Rows[i]["SKU Total Price"].ToString(), out Valores[1]);
					// The key is the year text followed by Sb.mesp of the month, read as an int.
					// The filter here and the stored value below use the same concatenation, so
					// both must stay identical.
					DataRow[] Filas = DtMeses.Select("MesAño=" + Fecha.Year.ToString() + Sb.mesp(Fecha.Month));
					if (Filas.Length == 0)
					{
						DataRow Dr = DtMeses.NewRow();
						Dr["MesAño"] = Convert.ToInt32(Fecha.Year.ToString() + Sb.mesp(Fecha.Month));
						Dr["Cant"] = Valores[0];
						Dr["Monto"] = Valores[1];
						DtMeses.Rows.Add(Dr);
					}
					else
					{
						long.TryParse(Filas[0]["Cant"].ToString(), out Valores[2]);
						long.TryParse(Filas[0]["Monto"].ToString(), out Valores[3]);
						Filas[0]["Cant"] = Valores[0] + Valores[2];
						Filas[0]["Monto"] = Valores[1] + Valores[3];
					}
				}
				return DtMeses;
			}
		}

		/// <summary>
		/// Parses the file one line at a time into a table of sales documents, using 1-based
		/// inclusive positions through R. A line produces a row only when its characters at 116 and
		/// 122 form one of the six accepted pairs and its issue date parses. Other lines are
		/// skipped but still advance the Nro counter.
		/// </summary>
		public DataTable ArchivoVentas(string Archivo)
		{
			checked
			{
				DataTable Dt = new DataTable();
				Dt.Columns.Add("Nro", typeof(long));
				Dt.Columns.Add("TipoDoc", typeof(int));
				Dt.Columns.Add("Folio", typeof(long));
				Dt.Columns.Add("Fecha", typeof(DateTime));
				Dt.Columns.Add("Total", typeof(long));
				Dt.Columns.Add("Neto", typeof(long));
				Dt.Columns.Add("IVA", typeof(long));
				Dt.Columns.Add("Rut", typeof(int));
				Dt.Columns.Add("Rs", typeof(string));
				Dt.Columns.Add("Venc", typeof(DateTime));
				Dt.Columns.Add("Exento", typeof(long));
				Dt.Columns.Add("Cc", typeof(int));
				string Rut = "";
				using (StreamReader Lector = new StreamReader(Archivo))
				{
					string Linea = "";
					int[] Numeros = new int[7];
					DateTime[] Fechas = new DateTime[]
					{
						new DateTime(1900, 1, 1),
						new DateTime(1900, 1, 1)
					};
					while (!Lector.EndOfStream)
					{
						// Numeros[4] is incremented before each read, so Nro is the 1-based line
						// number in the file.
						Numeros[4]++;
						Linea = Lector.ReadLine();
						Fechas[0] = new DateTime(1900, 1, 1);
						Fechas[1] = new DateTime(1900, 1, 1);
						if ((R(Linea, 116, 116) == "1" && R(Linea, 122, 122) == "1") || (R(Linea, 116, 116) == "2" && R(Linea, 122, 122) == "2") || (R(Linea, 116, 116) == "A" && R(Linea, 122, 122) == "1") || (R(Linea, 116, 116) == "B" && R(Linea, 122, 122) == "1") || (R(Linea, 116, 116) == "N" && R(Linea, 122, 122) == "2") || (R(Linea, 116, 116) == "4" && R(Linea, 122, 122) == "1"))
						{
							Numeros[0] = 0;
							Numeros[1] = 0;
							Numeros[2] = 0;
							Numeros[3] = 0;
							// The issue date takes the day from columns 30-31, the month from
							// 33-34 and the year from 36-39. They are joined as year/month/day and
							// parsed with the current culture. A blank field reads as 0, which
							// makes the date fail and drops the line.
							int.TryParse(R(Linea, 33, 34), out Numeros[1]);
							int.TryParse(R(Linea, 30, 31), out Numeros[0]);
							int.TryParse(R(Linea, 36, 39), out Numeros[2]);
							if (DateTime.TryParse(Numeros[2].ToString() + "/" + Numeros[1].ToString() + "/" + Numeros[0].ToString(), out Fechas[0]))
							{
								DataRow Dr = Dt.NewRow();
								Dr["Nro"] = Numeros[4];
								// The type comes from character 116: 1 or A gives 33, B gives 39,
								// 4 gives 56, and 2 or N fall through to 61.
								if (R(Linea, 116, 116) == "1" || R(Linea, 116, 116) == "A")
								{
									Dr["TipoDoc"] = 33;
								}
								else if (R(Linea, 116, 116) == "1" || R(Linea, 116, 116) == "B")
								{
									Dr["TipoDoc"] = 39;
								}
								else if (R(Linea, 116, 116) == "4" && R(Linea, 122, 122) == "1")
								{
									Dr["TipoDoc"] = 56;
								}
								else
								{
									Dr["TipoDoc"] = 61;
								}
								// Folio, Total, Neto and IVA are assigned as text and converted by
								// the DataRow to the long column type.
								Dr["Folio"] = R(Linea, 1, 9).Trim();
								Numeros[0] = 0;
								Numeros[1] = 0;
								Numeros[2] = 0;
								int.TryParse(R(Linea, 44, 45), out Numeros[1]);
								int.TryParse(R(Linea, 41, 42), out Numeros[0]);
								int.TryParse(R(Linea, 47, 50), out Numeros[2]);
								// Fecha is the issue date; Venc falls back to it, and the second date
								// from columns 41-50 replaces it only when its day, month and year are
								// not all zero and it parses.
								Fechas[1] = Fechas[0];
								if (Numeros[0] + Numeros[1] + Numeros[2] > 0 && !DateTime.TryParse(Numeros[2].ToString() + "/" + Numeros[1].ToString() + "/" + Numeros[0].ToString(), out Fechas[1]))
								{
									Fechas[1] = Fechas[0];
								}
								Dr["Fecha"] = Fechas[0];
								Dr["Total"] = R(Linea, 82, 92);
								Dr["Neto"] = R(Linea, 52, 62);
								Dr["IVA"] = R(Linea, 67, 77);
								// Dots and hyphens are removed and the last character is dropped;
								// for example "12.345.678-9" is stored as 12345678. An empty field
								// makes Substring throw.
								Rut = R(Linea, 11, 22).Replace(".", "").Replace("-", "").Trim();
								Dr["Rut"] = Rut.Substring(0, Rut.Length - 1);
								Dr["Rs"] = R(Linea, 174, 219).Trim();
								Dr["Venc"] = Fechas[1];
								// Cc defaults to 200 and becomes 601 when columns 161-166 hold
								// either listed code.
								Dr["Cc"] = 200;
								if (R(Linea, 161, 166) == "035100" || R(Linea, 161, 166) == "035000")
								{
									Dr["Cc"] = 601;
								}
								Dt.Rows.Add(Dr);
							}
						}
					}
				}
				return Dt;
			}
		}

		/// <summary>
		/// Returns the 1-based inclusive slice Desde..Hasta of Tex, clipped at the end of the text.
		/// Example: R("ABCDE", 4, 9) shifts the bounds to 3..8, clips Hasta to 4 and returns "DE".
		/// A start past the end, as in R("AB", 5, 6), returns an empty string. Every call here
		/// passes Hasta not below Desde, since a smaller Hasta would give Substring a negative
		/// length.
		/// </summary>
		private string R(string Tex, int Desde, int Hasta)
		{
			checked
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
		}
	}
}
