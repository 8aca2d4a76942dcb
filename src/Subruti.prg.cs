/*
 * Builds and returns a fixed, in-memory table of client records with seven typed columns and 336
 * hard-coded rows; no database, file or other member is read. Each call creates a fresh DataTable,
 * so the caller owns the result and can change it without affecting other callers or later calls.
 * Every row is passed to Rows.Add as a positional list, so the order of the values must match the
 * order in which the columns are created. The table declares no primary key, unique constraint or
 * sort, so repeated COD values, repeated RUT values, zero RUT values and out-of-order rows all
 * load exactly as written.
 */
using System.Data;
namespace Indices_Selbero
{
	public partial class Subruti
	{
		/// <summary>
		/// Takes no arguments and reads no instance fields; the result depends only on the literals
		/// below. Every call repeats all 336 insertions, so a caller that needs the data several
		/// times can keep the returned table rather than calling again.
		/// </summary>
		public DataTable ClieOfired()
		{
			// The local variable has the same name as the method; inside the body that identifier
			// means this table, not a recursive call. The table is returned at the end and stored
			// nowhere else, so the caller ends up with the only reference to it.
			DataTable ClieOfired = new DataTable();
			// RUT is typed int. The largest value below, 760689327, still fits because
			// int.MaxValue is 2147483647. Zero appears on many rows, so a filter on RUT = 0
			// matches dozens of rows instead of one.
			ClieOfired.Columns.Add(new DataColumn("RUT",typeof(int)));
			// COD is typed int but is not made the primary key, so DataTable.Rows.Find throws a
			// MissingPrimaryKeyException unless a key is set first. A key cannot be set on COD as
			// the data stands, because the values 178, 456 and 486 each occur twice. A filter on
			// COD can therefore return more than one row.
			ClieOfired.Columns.Add(new DataColumn("COD",typeof(int)));
			// RS is empty on several rows (for example COD 110, 243 and 250). Code that shows or
			// matches on RS must handle blank text, because missing values are stored as empty
			// strings rather than DBNull.
			ClieOfired.Columns.Add(new DataColumn("RS",typeof(string)));
			// DI and FO are not always filled together. COD 130, 261 and 271 have a DI value but
			// an empty FO, while most rows from COD 240 onward have both empty. Checking one
			// column says nothing about the other.
			ClieOfired.Columns.Add(new DataColumn("DI",typeof(string)));
			// Where FO is present, it holds three groups of digits separated by spaces. It is not
			// unique: COD 149 carries 000 01 05, the same value as COD 105, so FO cannot identify
			// a row.
			ClieOfired.Columns.Add(new DataColumn("FO",typeof(string)));
			// OK is set independently of COMPRO. COD 120, 126 and 166 have OK true with an empty
			// COMPRO, while COD 106 and 122 have OK false with a non-empty one, so neither column
			// can be inferred from the other.
			ClieOfired.Columns.Add(new DataColumn("OK",typeof(bool)));
			// COMPRO is a digit string whose length differs from row to row, from empty or two
			// characters up to 23. Any code that reads a character by position must check Length
			// first. For example, "01" on COD 178 has only indices 0 and 1, so reading index 5
			// throws IndexOutOfRangeException.
			ClieOfired.Columns.Add(new DataColumn("COMPRO",typeof(string)));
			// Rows.Add(params object[]) assigns its arguments in column order: RUT, COD, RS, DI,
			// FO, OK, COMPRO. If a literal cannot be converted to its column's type, such as text
			// in an int column, Add throws, so adding or reordering a column means editing every
			// row. AcceptChanges is never called, so every row is left in the Added RowState.
			ClieOfired.Rows.Add(0,102,"Cliente Ejemplo 102","Calle Ejemplo 102","000 01 02",true,"1111111101111111111111");
			// RUT values mix seven-, eight- and nine-digit numbers (for example 7983856, 77543140
			// and 760689327), so formatting or padding code cannot assume a fixed width.
			ClieOfired.Rows.Add(77543140,103,"Cliente Ejemplo 103","Calle Ejemplo 103","000 01 03",false,"");
			ClieOfired.Rows.Add(77194350,104,"Cliente Ejemplo 104","Calle Ejemplo 104","000 01 04",false,"");
			ClieOfired.Rows.Add(96791130,105,"Cliente Ejemplo 105","Calle Ejemplo 105","000 01 05",true,"1111111101111101111111");
			// COD 106 has RUT 0 and empty DI and FO, yet it holds a non-empty COMPRO with OK
			// false. An empty address does not imply an empty COMPRO.
			ClieOfired.Rows.Add(0,106,"Cliente Ejemplo 106","","",false,"00110000010");
			ClieOfired.Rows.Add(72024300,107,"Cliente Ejemplo 107","Calle Ejemplo 107","000 01 07",false,"0001");
			ClieOfired.Rows.Add(7983856,108,"Cliente Ejemplo 108","Calle Ejemplo 108","000 01 08",false,"");
			ClieOfired.Rows.Add(8458142,109,"Cliente Ejemplo 109","Calle Ejemplo 109","000 01 09",false,"");
			// COD 110 has RUT 0 and every text column empty, but it is still returned as a row.
			// Anything listing RS will produce a blank entry for it.
			ClieOfired.Rows.Add(0,110,"","","",false,"");
			ClieOfired.Rows.Add(79515350,111,"Cliente Ejemplo 111","Calle Ejemplo 111","000 01 11",true,"000100110101111111111");
			ClieOfired.Rows.Add(4229269,112,"Cliente Ejemplo 112","Calle Ejemplo 112","000 01 12",false,"");
			ClieOfired.Rows.Add(77023550,113,"Cliente Ejemplo 113","Calle Ejemplo 113","000 01 13",false,"");
			ClieOfired.Rows.Add(96803190,114,"Cliente Ejemplo 114","Calle Ejemplo 114","000 01 14",false,"");
			ClieOfired.Rows.Add(6618231,115,"Cliente Ejemplo 115","Calle Ejemplo 115","000 01 15",false,"");
			ClieOfired.Rows.Add(9251503,116,"Cliente Ejemplo 116","Calle Ejemplo 116","000 01 16",false,"");
			ClieOfired.Rows.Add(78073430,117,"Cliente Ejemplo 117","Calle Ejemplo 117","000 01 17",true,"000100110101111111111");
			ClieOfired.Rows.Add(3342789,118,"Cliente Ejemplo 118","Calle Ejemplo 118","000 01 18",false,"");
			ClieOfired.Rows.Add(5717875,119,"Cliente Ejemplo 119","Calle Ejemplo 119","000 01 19",true,"000100110101111111111");
			// COD 120 repeats the RUT, RS, DI and FO of COD 115, but it has OK true where 115 has
			// OK false. Grouping rows by RUT merges these two even though their OK values differ.
			ClieOfired.Rows.Add(6618231,120,"Cliente Ejemplo 115","Calle Ejemplo 115","000 01 15",true,"");
			ClieOfired.Rows.Add(2937768,121,"Cliente Ejemplo 121","Calle Ejemplo 121","000 01 21",false,"");
			ClieOfired.Rows.Add(83217600,122,"Cliente Ejemplo 122","Calle Ejemplo 122","000 01 22",false,"00000000010100");
			ClieOfired.Rows.Add(96844080,123,"Cliente Ejemplo 123","Calle Ejemplo 123","000 01 23",false,"");
			ClieOfired.Rows.Add(96775350,124,"Cliente Ejemplo 124","Calle Ejemplo 124","000 01 24",false,"");
			ClieOfired.Rows.Add(78314050,125,"Cliente Ejemplo 125","Calle Ejemplo 125","000 01 25",false,"");
			ClieOfired.Rows.Add(70659800,126,"Cliente Ejemplo 126","Calle Ejemplo 126","000 01 26",true,"");
			ClieOfired.Rows.Add(96631310,127,"Cliente Ejemplo 127","Calle Ejemplo 127","000 01 27",false,"");
			ClieOfired.Rows.Add(9937451,128,"Cliente Ejemplo 128","Calle Ejemplo 128","000 01 28",true,"000100110101111111111");
			ClieOfired.Rows.Add(8568037,129,"Cliente Ejemplo 129","Calle Ejemplo 129","000 01 29",false,"");
			ClieOfired.Rows.Add(6000551,130,"Cliente Ejemplo 130","Calle Ejemplo 130","",false,"");
			ClieOfired.Rows.Add(79635410,131,"Cliente Ejemplo 131","Calle Ejemplo 131","000 01 31",false,"");
			ClieOfired.Rows.Add(96796000,132,"Cliente Ejemplo 132","Calle Ejemplo 132","000 01 32",false,"");
			ClieOfired.Rows.Add(0,133,"SET FILTER TO (ARPERS)->MFPAGO>2","LINEA:=0","DO WHILE !EOF()",false,"");
			ClieOfired.Rows.Add(6206421,134,"Cliente Ejemplo 134","Calle Ejemplo 134","000 01 34",false,"");
			ClieOfired.Rows.Add(8051396,135,"Cliente Ejemplo 135","Calle Ejemplo 135","000 01 35",false,"11111111011111111111");
			ClieOfired.Rows.Add(73112100,136,"Cliente Ejemplo 136","Calle Ejemplo 136","000 01 36",false,"");
			ClieOfired.Rows.Add(10093678,137,"Cliente Ejemplo 137","Calle Ejemplo 137","000 01 37",false,"");
			ClieOfired.Rows.Add(78307040,138,"Cliente Ejemplo 138","Calle Ejemplo 138","000 01 38",false,"");
			ClieOfired.Rows.Add(4763130,139,"Cliente Ejemplo 139","Calle Ejemplo 139","000 01 39",false,"");
			ClieOfired.Rows.Add(79980330,140,"Cliente Ejemplo 140","Calle Ejemplo 140","000 01 40",true,"1111111100000101011011");
			ClieOfired.Rows.Add(96672530,141,"Cliente Ejemplo 141","Calle Ejemplo 141","000 01 41",false,"");
			ClieOfired.Rows.Add(96777010,142,"Cliente Ejemplo 142","Calle Ejemplo 142","",false,"");
			ClieOfired.Rows.Add(72322300,143,"Cliente Ejemplo 143","Calle Ejemplo 143","000 01 43",false,"");
			ClieOfired.Rows.Add(70024920,144,"Cliente Ejemplo 144","Calle Ejemplo 144","000 01 44",false,"");
			ClieOfired.Rows.Add(73045200,145,"Cliente Ejemplo 145","Calle Ejemplo 145","000 01 45",false,"");
			ClieOfired.Rows.Add(3591861,146,"Cliente Ejemplo 146","Calle Ejemplo 146","000 01 46",false,"");
			ClieOfired.Rows.Add(9252830,147,"Cliente Ejemplo 147","Calle Ejemplo 147","000 01 47",false,"");
			ClieOfired.Rows.Add(73260400,148,"Cliente Ejemplo 148","Calle Ejemplo 148","000 01 48",false,"");
			ClieOfired.Rows.Add(77134079,149,"Cliente Ejemplo 149","Calle Ejemplo 149","000 01 05",false,"");
			ClieOfired.Rows.Add(3291066,150,"Cliente Ejemplo 150","Calle Ejemplo 150","000 01 50",false,"00000000010");
			// COD 151 repeats the RUT, RS, DI and FO of COD 134 exactly; only COD tells them
			// apart. Deduplicating on any other column would collapse the two rows into one.
			ClieOfired.Rows.Add(6206421,151,"Cliente Ejemplo 134","Calle Ejemplo 134","000 01 34",false,"");
			ClieOfired.Rows.Add(78528530,152,"Cliente Ejemplo 152","Calle Ejemplo 152","000 01 52",false,"");
			ClieOfired.Rows.Add(6374269,153,"Cliente Ejemplo 153","Calle Ejemplo 153","000 01 53",false,"");
			ClieOfired.Rows.Add(78540750,154,"Cliente Ejemplo 154","Calle Ejemplo 154","000 01 54",false,"");
			ClieOfired.Rows.Add(87152900,155,"Cliente Ejemplo 155","Calle Ejemplo 155","000 01 55",false,"");
			ClieOfired.Rows.Add(96554080,156,"Cliente Ejemplo 156","Calle Ejemplo 156","000 01 56",false,"");
			ClieOfired.Rows.Add(0,157,"Cliente Ejemplo 157","","",true,"1111111101111101111111");
			ClieOfired.Rows.Add(96572390,158,"Cliente Ejemplo 158","Calle Ejemplo 158","000 01 58",false,"");
			ClieOfired.Rows.Add(77006250,159,"Cliente Ejemplo 159","Calle Ejemplo 159","000 01 59",false,"");
			ClieOfired.Rows.Add(96644400,160,"Cliente Ejemplo 160","Calle Ejemplo 160","000 01 60",false,"");
			ClieOfired.Rows.Add(0,161,"Cliente Ejemplo 161","","",false,"00000011010");
			ClieOfired.Rows.Add(10492142,162,"Cliente Ejemplo 162","Calle Ejemplo 162","000 01 62",true,"1111111101111101111111");
			ClieOfired.Rows.Add(3205494,163,"Cliente Ejemplo 163","Calle Ejemplo 163","000 01 63",false,"");
			ClieOfired.Rows.Add(8631404,164,"Cliente Ejemplo 164","Calle Ejemplo 164","000 01 64",true,"111111110111110111111");
			ClieOfired.Rows.Add(96638740,165,"Cliente Ejemplo 165","Calle Ejemplo 165","000 01 65",false,"");
			ClieOfired.Rows.Add(65005530,166,"Cliente Ejemplo 166","Calle Ejemplo 166","000 01 66",true,"");
			ClieOfired.Rows.Add(78763840,167,"Cliente Ejemplo 167","Calle Ejemplo 167","000 01 67",false,"");
			ClieOfired.Rows.Add(78500110,168,"Cliente Ejemplo 168","Calle Ejemplo 168","",false,"");
			ClieOfired.Rows.Add(78453990,169,"Cliente Ejemplo 169","Calle Ejemplo 169","000 01 69",false,"");
			ClieOfired.Rows.Add(77313090,170,"Cliente Ejemplo 170","Calle Ejemplo 170","000 01 70",false,"");
			ClieOfired.Rows.Add(0,171,"Cliente Ejemplo 171","Calle Ejemplo 171","000 01 71",false,"");
			ClieOfired.Rows.Add(0,172,"Cliente Ejemplo 171","Calle Ejemplo 171","000 01 71",false,"");
			ClieOfired.Rows.Add(5718037,173,"Cliente Ejemplo 173","Calle Ejemplo 173","000 01 73",false,"");
			ClieOfired.Rows.Add(0,174,"Cliente Ejemplo 174","Calle Ejemplo 174","000 01 74",false,"");
			ClieOfired.Rows.Add(6197233,175,"Cliente Ejemplo 175","Calle Ejemplo 175","000 01 75",true,"");
			ClieOfired.Rows.Add(78055900,176,"Cliente Ejemplo 176","Calle Ejemplo 176","000 01 76",false,"");
			ClieOfired.Rows.Add(86009400,177,"Cliente Ejemplo 177","Calle Ejemplo 177","",false,"");
			// This is the first of two rows with COD 178; the next line adds the second, with a
			// different RUT, RS, DI and FO. A filter such as Select("COD = 178") returns both, so
			// code that expects a single match must pick one explicitly.
			ClieOfired.Rows.Add(78139940,178,"Cliente Ejemplo 178","Calle Ejemplo 178","000 01 78",false,"01");
			ClieOfired.Rows.Add(87606800,178,"Cliente Ejemplo 178B","Calle Ejemplo 183","000 01 74",false,"");
			ClieOfired.Rows.Add(79535340,179,"Cliente Ejemplo 179","Calle Ejemplo 179","000 01 79",false,"");
			ClieOfired.Rows.Add(8193179,180,"Cliente Ejemplo 180","Calle Ejemplo 180","000 01 80",false,"");
			ClieOfired.Rows.Add(5313869,181,"Cliente Ejemplo 181","Calle Ejemplo 173","000 01 81",true,"00011000010111010111");
			ClieOfired.Rows.Add(9123134,182,"Cliente Ejemplo 182","Calle Ejemplo 182","000 01 82",false,"");
			// RUT 78139940 also appears on the first COD 178 row. This row also reuses the DI and
			// FO of the second COD 178 row (Calle Ejemplo 183, 000 01 74), so rows are linked by
			// shared values across several columns without any declared relation.
			ClieOfired.Rows.Add(78139940,183,"Cliente Ejemplo 178","Calle Ejemplo 183","000 01 74",false,"");
			ClieOfired.Rows.Add(78938220,184,"Cliente Ejemplo 184","Calle Ejemplo 184","000 01 84",false,"");
			ClieOfired.Rows.Add(9214972,185,"Cliente Ejemplo 185","Calle Ejemplo 185","000 01 85",false,"");
			ClieOfired.Rows.Add(87500200,186,"Cliente Ejemplo 186","Calle Ejemplo 186","000 01 86",false,"");
			ClieOfired.Rows.Add(4557739,187,"Cliente Ejemplo 187","Calle Ejemplo 187","000 01 87",true,"000100110111111111111");
			ClieOfired.Rows.Add(7073913,188,"Cliente Ejemplo 188","Calle Ejemplo 188","000 01 88",true,"0011011111101101011111");
			ClieOfired.Rows.Add(5827409,189,"Cliente Ejemplo 189","Calle Ejemplo 189","000 01 89",false,"");
			ClieOfired.Rows.Add(11620709,190,"Cliente Ejemplo 190","Calle Ejemplo 190","000 01 90",false,"");
			ClieOfired.Rows.Add(9797565,191,"Cliente Ejemplo 191","Calle Ejemplo 191","000 01 91",false,"");
			ClieOfired.Rows.Add(77011300,192,"Cliente Ejemplo 192","Calle Ejemplo 192","000 01 92",false,"");
			ClieOfired.Rows.Add(96606310,193,"Cliente Ejemplo 193","Calle Ejemplo 193","000 01 93",false,"");
			ClieOfired.Rows.Add(4044581,194,"Cliente Ejemplo 194","Calle Ejemplo 194","000 01 94",true,"111111110111111111111");
			ClieOfired.Rows.Add(77802330,195,"Cliente Ejemplo 195","Calle Ejemplo 195","000 01 95",false,"");
			ClieOfired.Rows.Add(8995502,196,"Cliente Ejemplo 196","Calle Ejemplo 196","000 01 96",true,"");
			ClieOfired.Rows.Add(3697517,197,"Cliente Ejemplo 197","Calle Ejemplo 197","000 01 97",false,"");
			ClieOfired.Rows.Add(4668470,198,"Cliente Ejemplo 198","Calle Ejemplo 198","000 01 98",true,"1111111101111111111111");
			ClieOfired.Rows.Add(8169723,199,"Cliente Ejemplo 199","Calle Ejemplo 199","000 01 99",false,"");
			ClieOfired.Rows.Add(79840480,200,"Cliente Ejemplo 200","Calle Ejemplo 200","000 02 00",false,"");
			ClieOfired.Rows.Add(77334260,201,"Cliente Ejemplo 201","Calle Ejemplo 201","000 02 01",false,"");
			ClieOfired.Rows.Add(77449220,202,"Cliente Ejemplo 202","Calle Ejemplo 202","000 02 02",false,"");
			ClieOfired.Rows.Add(14581152,203,"Cliente Ejemplo 203","Calle Ejemplo 203","000 02 03",false,"");
			ClieOfired.Rows.Add(5476726,204,"Cliente Ejemplo 204","Calle Ejemplo 204","000 02 04",false,"");
			ClieOfired.Rows.Add(6483632,205,"Cliente Ejemplo 205","Calle Ejemplo 205","000 02 05",false,"");
			ClieOfired.Rows.Add(0,206,"Cliente Ejemplo 206","Calle Ejemplo 206","000 02 06",false,"");
			ClieOfired.Rows.Add(5366646,207,"Cliente Ejemplo 207","Calle Ejemplo 207","000 02 07",true,"000100110111111111111");
			ClieOfired.Rows.Add(8834665,208,"Cliente Ejemplo 208","Calle Ejemplo 208","000 02 08",true,"0001001111011101011111");
			ClieOfired.Rows.Add(12580743,209,"Cliente Ejemplo 209","Calle Ejemplo 209","000 02 09",false,"");
			ClieOfired.Rows.Add(96594030,210,"Cliente Ejemplo 210","Calle Ejemplo 210","000 02 10",true,"0111101101111000001111");
			ClieOfired.Rows.Add(77303490,211,"Cliente Ejemplo 211","Calle Ejemplo 211","000 02 11",false,"");
			ClieOfired.Rows.Add(4041837,212,"Cliente Ejemplo 212","Calle Ejemplo 212","000 02 12",false,"00000010");
			ClieOfired.Rows.Add(80696700,213,"Cliente Ejemplo 213","Calle Ejemplo 213","",true,"0011110011011101011111");
			ClieOfired.Rows.Add(78133030,214,"Cliente Ejemplo 214","Calle Ejemplo 214","000 02 14",false,"");
			ClieOfired.Rows.Add(71103000,215,"Cliente Ejemplo 215","Calle Ejemplo 215","000 02 15",true,"0001");
			ClieOfired.Rows.Add(96644100,216,"Cliente Ejemplo 216","Calle Ejemplo 216","000 02 16",false,"");
			ClieOfired.Rows.Add(9123841,217,"Cliente Ejemplo 217","Calle Ejemplo 217","000 02 17",true,"1111111101111111111111");
			ClieOfired.Rows.Add(79535530,218,"Cliente Ejemplo 218","Calle Ejemplo 218","000 02 18",false,"");
			ClieOfired.Rows.Add(4567369,219,"Cliente Ejemplo 219","Calle Ejemplo 219","000 02 19",false,"");
			ClieOfired.Rows.Add(6417350,220,"Cliente Ejemplo 220","Calle Ejemplo 220","000 02 20",true,"0111010001111111111111");
			ClieOfired.Rows.Add(78594300,221,"Cliente Ejemplo 221","Calle Ejemplo 221","000 02 21",false,"");
			ClieOfired.Rows.Add(77479170,222,"SELBERO DE CHILE LT","Calle Ejemplo 222","000 02 22",true,"1111111111111101111111");
			ClieOfired.Rows.Add(77118100,223,"Cliente Ejemplo 223","Calle Ejemplo 223","000 02 23",false,"");
			ClieOfired.Rows.Add(77096700,224,"Cliente Ejemplo 224","Calle Ejemplo 224","000 02 24",false,"");
			ClieOfired.Rows.Add(0,225,"Cliente Ejemplo 225","Calle Ejemplo 225","000 02 25",false,"");
			ClieOfired.Rows.Add(96819490,226,"Cliente Ejemplo 226","Calle Ejemplo 225","000 02 25",false,"");
			ClieOfired.Rows.Add(8032304,227,"Cliente Ejemplo 227","Calle Ejemplo 227","000 02 27",false,"");
			ClieOfired.Rows.Add(77217460,228,"Cliente Ejemplo 228","Calle Ejemplo 182","000 01 82",true,"1010101101111101011111");
			ClieOfired.Rows.Add(77275420,229,"Cliente Ejemplo 229","Calle Ejemplo 229","000 02 29",false,"");
			// COD 229 and COD 230 share RUT 77275420 and DI, but their RS and FO differ. A lookup
			// by RUT alone returns both.
			ClieOfired.Rows.Add(77275420,230,"Cliente Ejemplo 230","Calle Ejemplo 229","000 01 22",false,"");
			ClieOfired.Rows.Add(78727440,231,"Cliente Ejemplo 231","Calle Ejemplo 231","000 02 31",false,"");
			ClieOfired.Rows.Add(9186917,232,"Cliente Ejemplo 232","Calle Ejemplo 232","000 02 32",true,"000000000101111111111");
			ClieOfired.Rows.Add(9302735,233,"Cliente Ejemplo 233","Calle Ejemplo 233","000 02 33",false,"");
			ClieOfired.Rows.Add(13553984,234,"Cliente Ejemplo 234","Calle Ejemplo 234","000 02 34",false,"");
			ClieOfired.Rows.Add(96900530,235,"Cliente Ejemplo 235","Calle Ejemplo 235","000 02 35",true,"");
			ClieOfired.Rows.Add(78720810,236,"Cliente Ejemplo 236","Calle Ejemplo 236","",false,"01");
			ClieOfired.Rows.Add(77242800,237,"Cliente Ejemplo 237","Calle Ejemplo 237","000 02 37",false,"");
			ClieOfired.Rows.Add(16300672,238,"Cliente Ejemplo 238","Calle Ejemplo 238","000 02 38",false,"");
			ClieOfired.Rows.Add(96953340,239,"Cliente Ejemplo 239","Calle Ejemplo 239","000 02 39",false,"");
			// From COD 240 through COD 274 every row has RUT 0, and most have empty DI and FO.
			// Sorting or grouping by RUT places all of them together with the earlier zero-RUT
			// rows.
			ClieOfired.Rows.Add(0,240,"Cliente Ejemplo 240","","",false,"");
			ClieOfired.Rows.Add(0,241,"Cliente Ejemplo 241","","",true,"001001110111110101111");
			ClieOfired.Rows.Add(0,242,"Cliente Ejemplo 242","","",true,"");
			ClieOfired.Rows.Add(0,243,"","","",false,"");
			ClieOfired.Rows.Add(0,244,"Cliente Ejemplo 244","","",false,"");
			ClieOfired.Rows.Add(0,245,"Cliente Ejemplo 245","","",true,"00010011010111010111");
			ClieOfired.Rows.Add(0,246,"Cliente Ejemplo 246","","",true,"0010001100000111111");
			ClieOfired.Rows.Add(0,247,"Cliente Ejemplo 247","","",true,"1111111101111111111111");
			ClieOfired.Rows.Add(0,248,"Cliente Ejemplo 248","","",false,"");
			ClieOfired.Rows.Add(0,249,"Cliente Ejemplo 249","","",false,"");
			ClieOfired.Rows.Add(0,250,"","","",false,"");
			ClieOfired.Rows.Add(0,251,"Cliente Ejemplo 251","","",true,"0001001111011101011111");
			ClieOfired.Rows.Add(0,252,"Cliente Ejemplo 252","","",true,"0010001101111101011111");
			ClieOfired.Rows.Add(0,253,"opc3","","",false,"");
			ClieOfired.Rows.Add(0,254,"Cliente Ejemplo 254","","",false,"0001");
			ClieOfired.Rows.Add(0,255,"","","",false,"");
			ClieOfired.Rows.Add(0,256,"YES","","",false,"");
			ClieOfired.Rows.Add(0,257,"Cliente Ejemplo 257","","",false,"");
			ClieOfired.Rows.Add(0,258,"Cliente Ejemplo 258","","",false,"");
			ClieOfired.Rows.Add(0,259,"Cliente Ejemplo 259","","",false,"");
			ClieOfired.Rows.Add(0,260,"Cliente Ejemplo 260","","",false,"0000000000001");
			ClieOfired.Rows.Add(0,261,"Cliente Ejemplo 261","Calle Ejemplo 261","",false,"");
			ClieOfired.Rows.Add(0,262,"Cliente Ejemplo 262","","",true,"011100010111101100111");
			ClieOfired.Rows.Add(0,263,"Cliente Ejemplo 263","","",false,"");
			ClieOfired.Rows.Add(0,264,"Cliente Ejemplo 264","","",false,"");
			ClieOfired.Rows.Add(0,265,"Cliente Ejemplo 265","","",true,"1111000001011101011111");
			ClieOfired.Rows.Add(0,266,"Cliente Ejemplo 266","","",false,"");
			ClieOfired.Rows.Add(0,267,"Cliente Ejemplo 267","","",false,"");
			ClieOfired.Rows.Add(0,268,"Cliente Ejemplo 268","","",true,"000000000111011111111");
			ClieOfired.Rows.Add(0,269,"Cliente Ejemplo 269","","",false,"");
			ClieOfired.Rows.Add(0,270,"Cliente Ejemplo 270","","",false,"");
			ClieOfired.Rows.Add(0,271,"Cliente Ejemplo 271","Calle Ejemplo 271","",false,"");
			ClieOfired.Rows.Add(0,272,"Cliente Ejemplo 272","","",false,"");
			ClieOfired.Rows.Add(0,273,"Cliente Ejemplo 273","Calle Ejemplo 273","000 02 73",true,"0011011101011101111111");
			ClieOfired.Rows.Add(0,274,"Cliente Ejemplo 274","","",false,"");
			ClieOfired.Rows.Add(78018410,275,"Cliente Ejemplo 275","Calle Ejemplo 275","000 02 75",true,"0001111101111111111111");
			ClieOfired.Rows.Add(0,276,"Cliente Ejemplo 276","","",true,"0001");
			ClieOfired.Rows.Add(0,277,"Cliente Ejemplo 277","","",false,"");
			ClieOfired.Rows.Add(0,278,"Cliente Ejemplo 278","","",false,"");
			ClieOfired.Rows.Add(0,279,"","","",false,"");
			ClieOfired.Rows.Add(0,280,"","","",false,"");
			ClieOfired.Rows.Add(0,281,"Cliente Ejemplo 281","Calle Ejemplo 281","000 02 81",true,"000100110111111111111");
			ClieOfired.Rows.Add(0,282,"Cliente Ejemplo 282","","",false,"");
			ClieOfired.Rows.Add(0,283,"Cliente Ejemplo 283","","",false,"");
			ClieOfired.Rows.Add(0,284,"Cliente Ejemplo 284","","",false,"");
			ClieOfired.Rows.Add(0,285,"Cliente Ejemplo 285","","",false,"");
			ClieOfired.Rows.Add(0,286,"Cliente Ejemplo 286","","",false,"");
			ClieOfired.Rows.Add(0,287,"Cliente Ejemplo 287","","",false,"");
			ClieOfired.Rows.Add(0,288,"Cliente Ejemplo 288","","",false,"");
			ClieOfired.Rows.Add(0,289,"Cliente Ejemplo 289","","",false,"");
			ClieOfired.Rows.Add(0,290,"Cliente Ejemplo 290","","",false,"");
			ClieOfired.Rows.Add(0,291,"Cliente Ejemplo 291","","",false,"");
			ClieOfired.Rows.Add(0,292,"Cliente Ejemplo 292","","",false,"");
			ClieOfired.Rows.Add(0,293,"Cliente Ejemplo 293","","",true,"00000011010011111111");
			ClieOfired.Rows.Add(0,294,"Cliente Ejemplo 294","","",false,"");
			ClieOfired.Rows.Add(0,295,"Cliente Ejemplo 295","","",false,"");
			ClieOfired.Rows.Add(0,296,"Cliente Ejemplo 296","","",false,"");
			ClieOfired.Rows.Add(0,297,"Cliente Ejemplo 297","","",false,"");
			ClieOfired.Rows.Add(0,298,"Cliente Ejemplo 298","","",true,"0011111101011101111111");
			ClieOfired.Rows.Add(0,299,"Cliente Ejemplo 299","","",false,"");
			ClieOfired.Rows.Add(0,300,"Cliente Ejemplo 300","","",false,"");
			ClieOfired.Rows.Add(0,301,"Cliente Ejemplo 301","","",false,"");
			ClieOfired.Rows.Add(0,302,"Cliente Ejemplo 302","","",true,"0011111101011101111111");
			ClieOfired.Rows.Add(0,303,"Cliente Ejemplo 303","","",false,"");
			ClieOfired.Rows.Add(0,304,"Cliente Ejemplo 304","","",false,"");
			ClieOfired.Rows.Add(0,305,"Cliente Ejemplo 305","","",false,"");
			ClieOfired.Rows.Add(0,306,"Cliente Ejemplo 306","","",false,"");
			// At 23 characters, this COMPRO is the longest in the table, one more than the
			// 22-character values on rows such as COD 102 and 105. Code that assumes a fixed
			// COMPRO width must allow for it.
			ClieOfired.Rows.Add(0,307,"Cliente Ejemplo 307","","",true,"00111111010111011111111");
			ClieOfired.Rows.Add(0,308,"Cliente Ejemplo 308","","",false,"");
			ClieOfired.Rows.Add(0,309,"Cliente Ejemplo 309","","",false,"");
			ClieOfired.Rows.Add(0,310,"Cliente Ejemplo 310","","",true,"1111111101111111111111");
			ClieOfired.Rows.Add(0,311,"Cliente Ejemplo 284","","",false,"");
			ClieOfired.Rows.Add(0,312,"Cliente Ejemplo 312","","",false,"");
			ClieOfired.Rows.Add(0,313,"Cliente Ejemplo 313","","",false,"");
			ClieOfired.Rows.Add(0,314,"Cliente Ejemplo 314","","",true,"11111111011111111111");
			// COD 315 repeats the RS, OK and COMPRO of COD 314, so these two rows differ only in
			// COD.
			ClieOfired.Rows.Add(0,315,"Cliente Ejemplo 314","","",true,"11111111011111111111");
			ClieOfired.Rows.Add(0,316,"Cliente Ejemplo 316","","",false,"");
			ClieOfired.Rows.Add(0,317,"Cliente Ejemplo 317","","",false,"");
			ClieOfired.Rows.Add(0,318,"Cliente Ejemplo 161","","",false,"");
			ClieOfired.Rows.Add(0,319,"Cliente Ejemplo 319","","",true,"");
			ClieOfired.Rows.Add(0,320,"Cliente Ejemplo 320","","",false,"");
			ClieOfired.Rows.Add(0,321,"Cliente Ejemplo 287","","",false,"");
			ClieOfired.Rows.Add(0,322,"Cliente Ejemplo 322","","",true,"000000000101");
			ClieOfired.Rows.Add(0,323,"Cliente Ejemplo 323","","",true,"");
			ClieOfired.Rows.Add(0,324,"Cliente Ejemplo 324","Calle Ejemplo 324","000 03 24",true,"");
			ClieOfired.Rows.Add(6173196,325,"Cliente Ejemplo 325","Calle Ejemplo 325","000 03 25",false,"");
			ClieOfired.Rows.Add(15480295,326,"Cliente Ejemplo 326","Calle Ejemplo 326","000 03 26",false,"");
			ClieOfired.Rows.Add(78400030,327,"Cliente Ejemplo 327","Calle Ejemplo 327","000 03 27",false,"");
			ClieOfired.Rows.Add(8912793,328,"Cliente Ejemplo 328","Calle Ejemplo 328","000 03 28",false,"");
			ClieOfired.Rows.Add(7019709,329,"Cliente Ejemplo 329","","",false,"");
			ClieOfired.Rows.Add(77680320,330,"Cliente Ejemplo 330","","",true,"011110110111111111111");
			ClieOfired.Rows.Add(99545790,331,"Cliente Ejemplo 331","","",true,"0111101101111");
			ClieOfired.Rows.Add(76147952,332,"Cliente Ejemplo 332","Calle Ejemplo 332","000 03 32",false,"");
			ClieOfired.Rows.Add(0,333,"Cliente Ejemplo 286","","",true,"");
			ClieOfired.Rows.Add(8570685,334,"Cliente Ejemplo 334","","",true,"000000000101011111111");
			ClieOfired.Rows.Add(59152790,335,"Cliente Ejemplo 335","","",true,"");
			ClieOfired.Rows.Add(15350967,336,"Cliente Ejemplo 336","","",true,"");
			// COD jumps from 336 to 338 here. Codes are not contiguous (337, 344 and 346 are among
			// the missing values), so a COD value cannot be turned into a row index by subtracting
			// a base.
			ClieOfired.Rows.Add(76951470,338,"Cliente Ejemplo 338","","",true,"");
			ClieOfired.Rows.Add(76110049,339,"Cliente Ejemplo 339","","",false,"");
			ClieOfired.Rows.Add(3988789,340,"Cliente Ejemplo 340","","",false,"");
			ClieOfired.Rows.Add(8546792,341,"Cliente Ejemplo 341","","",false,"");
			ClieOfired.Rows.Add(8546792,342,"Cliente Ejemplo 342","","",false,"");
			ClieOfired.Rows.Add(0,343,"Cliente Ejemplo 343","","",true,"");
			ClieOfired.Rows.Add(0,345,"Cliente Ejemplo 345","","",true,"001100000101111111111");
			// COD 348 is added before 347; further down, 352 precedes 350 and 371 follows 383. Row
			// order is therefore not sorted by COD. Output that must be ordered needs an explicit
			// sort, for example a DataView with Sort set to "COD".
			ClieOfired.Rows.Add(0,348,"Cliente Ejemplo 348","","",true,"0011111101011");
			ClieOfired.Rows.Add(0,347,"Cliente Ejemplo 347","","",true,"001001000101110111111");
			ClieOfired.Rows.Add(77007330,349,"Cliente Ejemplo 349","","",true,"1111111101111101011111");
			ClieOfired.Rows.Add(77536530,352,"Cliente Ejemplo 352","","",true,"0111");
			// COD 350 reuses the RUT, DI and FO of COD 217 but has its own RS. It also has OK true
			// with an empty COMPRO, whereas 217 has a 22-character COMPRO.
			ClieOfired.Rows.Add(9123841,350,"Cliente Ejemplo 350","Calle Ejemplo 217","000 02 17",true,"");
			ClieOfired.Rows.Add(0,353,"Cliente Ejemplo 353","","",false,"");
			ClieOfired.Rows.Add(0,354,"Cliente Ejemplo 354","","",false,"");
			ClieOfired.Rows.Add(0,356,"Cliente Ejemplo 356","","",true,"");
			ClieOfired.Rows.Add(0,358,"Cliente Ejemplo 358","","",true,"00000011");
			ClieOfired.Rows.Add(0,360,"Cliente Ejemplo 360","","",true,"1111111101111111111111");
			ClieOfired.Rows.Add(0,361,"Cliente Ejemplo 361","","",true,"");
			ClieOfired.Rows.Add(0,362,"Cliente Ejemplo 362","","",true,"0000000001101");
			ClieOfired.Rows.Add(0,363,"Cliente Ejemplo 363","","",false,"0000000000001");
			ClieOfired.Rows.Add(0,364,"Cliente Ejemplo 364","","",false,"");
			ClieOfired.Rows.Add(0,365,"Cliente Ejemplo 365","","",true,"");
			ClieOfired.Rows.Add(0,366,"Cliente Ejemplo 366","","",true,"001000110111");
			ClieOfired.Rows.Add(0,367,"Cliente Ejemplo 252","","",true,"001000110111110101111");
			ClieOfired.Rows.Add(0,368,"Cliente Ejemplo 368","","",true,"001000110101111111111");
			ClieOfired.Rows.Add(0,372,"Cliente Ejemplo 372","","",true,"001000110111");
			ClieOfired.Rows.Add(0,374,"Cliente Ejemplo 374","","",true,"001111110101110010");
			ClieOfired.Rows.Add(0,375,"Cliente Ejemplo 375","","",true,"001111110101110010");
			ClieOfired.Rows.Add(0,376,"Cliente Ejemplo 376","","",true,"0011111111011101011111");
			ClieOfired.Rows.Add(0,377,"Cliente Ejemplo 377","","",true,"0011111101011101011111");
			ClieOfired.Rows.Add(0,378,"Cliente Ejemplo 378","","",true,"00111111010111");
			ClieOfired.Rows.Add(0,379,"Cliente Ejemplo 379","","",false,"00111111110111");
			ClieOfired.Rows.Add(76857770,380,"Cliente Ejemplo 380","","",true,"0011111101111101111011");
			// RUT 760689327 is the largest RUT in the table and appears on both COD 381 and COD
			// 382. Those two rows differ in OK and in COMPRO, including COMPRO length (22 against
			// 21 characters).
			ClieOfired.Rows.Add(760689327,381,"Cliente Ejemplo 381","","",true,"0011111101111101011111");
			ClieOfired.Rows.Add(760689327,382,"Cliente Ejemplo 382","","",false,"001111111111110101111");
			ClieOfired.Rows.Add(65193948,383,"Cliente Ejemplo 383","","",true,"0011111111111101011111");
			// COD 371 is placed after COD 383. Nothing sorts or validates rows as they are added,
			// so the position of a row in Rows says nothing about its COD.
			ClieOfired.Rows.Add(78984330,371,"Cliente Ejemplo 371","Calle Ejemplo 371","000 03 71",false,"");
			ClieOfired.Rows.Add(0,390,"Cliente Ejemplo 390","","",true,"001000110101111111111");
			ClieOfired.Rows.Add(0,391,"Cliente Ejemplo 391","","",false,"00000000010");
			// Every other COMPRO value uses only 0 and 1, but this one also contains a 2. A test
			// written as c == '1' treats that position as not set, while a test written as c !=
			// '0' treats it as set.
			ClieOfired.Rows.Add(0,392,"Cliente Ejemplo 392","","",true,"002000000110100000111");
			ClieOfired.Rows.Add(0,400,"Cliente Ejemplo 400","","",false,"");
			ClieOfired.Rows.Add(0,401,"","","",false,"");
			ClieOfired.Rows.Add(0,403,"Cliente Ejemplo 403","","",false,"");
			ClieOfired.Rows.Add(0,404,"Cliente Ejemplo 404","","",false,"");
			ClieOfired.Rows.Add(0,406,"Cliente Ejemplo 406","","",false,"");
			ClieOfired.Rows.Add(0,407,"Cliente Ejemplo 407","","",false,"");
			ClieOfired.Rows.Add(0,408,"Cliente Ejemplo 408","","",false,"");
			ClieOfired.Rows.Add(0,410,"Cliente Ejemplo 410","","",false,"");
			ClieOfired.Rows.Add(0,411,"Cliente Ejemplo 411","","",false,"");
			ClieOfired.Rows.Add(0,412,"Cliente Ejemplo 412","","",false,"");
			ClieOfired.Rows.Add(0,414,"Cliente Ejemplo 414","","",true,"0111001101111111111111");
			ClieOfired.Rows.Add(0,415,"Cliente Ejemplo 415","","",true,"000010110111111111111");
			ClieOfired.Rows.Add(0,416,"Cliente Ejemplo 416","","",true,"011100110111111111111");
			ClieOfired.Rows.Add(0,418,"Cliente Ejemplo 418","","",false,"");
			ClieOfired.Rows.Add(0,419,"Cliente Ejemplo 419","","",false,"");
			ClieOfired.Rows.Add(0,420,"Cliente Ejemplo 420","","",false,"01010011010");
			ClieOfired.Rows.Add(0,421,"Cliente Ejemplo 421","","",false,"");
			ClieOfired.Rows.Add(0,422,"Cliente Ejemplo 422","","",false,"");
			ClieOfired.Rows.Add(0,423,"Cliente Ejemplo 423","","",false,"");
			ClieOfired.Rows.Add(0,424,"Cliente Ejemplo 424","","",false,"");
			ClieOfired.Rows.Add(0,425,"Cliente Ejemplo 425","","",false,"");
			ClieOfired.Rows.Add(0,426,"Cliente Ejemplo 426","","",false,"");
			ClieOfired.Rows.Add(0,427,"Cliente Ejemplo 427","","",false,"");
			ClieOfired.Rows.Add(0,428,"Cliente Ejemplo 428","","",false,"");
			ClieOfired.Rows.Add(0,429,"Cliente Ejemplo 429","","",false,"");
			ClieOfired.Rows.Add(0,430,"Cliente Ejemplo 430","","",false,"");
			ClieOfired.Rows.Add(0,431,"Cliente Ejemplo 431","","",false,"");
			ClieOfired.Rows.Add(0,432,"Cliente Ejemplo 432","","",false,"");
			ClieOfired.Rows.Add(0,433,"Cliente Ejemplo 433","","",false,"");
			ClieOfired.Rows.Add(0,434,"Cliente Ejemplo 434","Calle Ejemplo 434","000 04 34",true,"");
			ClieOfired.Rows.Add(0,435,"Cliente Ejemplo 435","","",false,"");
			ClieOfired.Rows.Add(77490097,436,"Cliente Ejemplo 436","","",true,"");
			ClieOfired.Rows.Add(78224690,438,"Cliente Ejemplo 438","","",true,"0111");
			ClieOfired.Rows.Add(0,450,"Cliente Ejemplo 450","","",false,"");
			// COD 456 is added twice, the second time with RS ending in B; COD 486 below follows
			// the same pattern. Together with 178, these are the three COD values that occur more
			// than once in the table.
			ClieOfired.Rows.Add(0,456,"Cliente Ejemplo 456","","",false,"");
			ClieOfired.Rows.Add(0,456,"Cliente Ejemplo 456B","","",false,"");
			ClieOfired.Rows.Add(0,457,"Cliente Ejemplo 457","","",false,"");
			ClieOfired.Rows.Add(0,458,"Cliente Ejemplo 458","","",false,"");
			ClieOfired.Rows.Add(0,460,"Cliente Ejemplo 460","","",false,"");
			ClieOfired.Rows.Add(0,461,"Cliente Ejemplo 461","","",true,"000100100101111111111");
			ClieOfired.Rows.Add(0,462,"Cliente Ejemplo 462","","",true,"0111101101111000001111");
			ClieOfired.Rows.Add(0,485,"Cliente Ejemplo 485","","",false,"");
			ClieOfired.Rows.Add(0,486,"Cliente Ejemplo 486","","",false,"");
			ClieOfired.Rows.Add(0,486,"Cliente Ejemplo 486B","","",false,"");
			ClieOfired.Rows.Add(0,499,"Cliente Ejemplo 499","","",false,"");
			// COD 501 repeats the RS, DI and FO of COD 434. This row has a non-zero RUT and a
			// 22-character COMPRO, whereas the 434 row has RUT 0 and an empty COMPRO.
			ClieOfired.Rows.Add(10919203,501,"Cliente Ejemplo 434","Calle Ejemplo 434","000 04 34",true,"0110001001011101111111");
			ClieOfired.Rows.Add(0,502,"Cliente Ejemplo 502","","",false,"");
			ClieOfired.Rows.Add(0,503,"Cliente Ejemplo 503","","",false,"");
			ClieOfired.Rows.Add(0,504,"Cliente Ejemplo 504","","",true,"");
			ClieOfired.Rows.Add(0,510,"Cliente Ejemplo 510","","",true,"011110110111111111111");
			ClieOfired.Rows.Add(0,511,"Cliente Ejemplo 511","","",false,"");
			ClieOfired.Rows.Add(0,580,"Cliente Ejemplo 580","","",false,"");
			ClieOfired.Rows.Add(0,581,"Cliente Ejemplo 581","","",false,"");
			// COD 604 repeats the RUT, RS, DI, FO and OK of COD 210. Their COMPRO values share the
			// first 13 characters, 0111101101111, and differ after that. The next row, COD 650,
			// repeats COD 150 exactly except for COD.
			ClieOfired.Rows.Add(96594030,604,"Cliente Ejemplo 210","Calle Ejemplo 210","000 02 10",true,"0111101101111111111111");
			ClieOfired.Rows.Add(3291066,650,"Cliente Ejemplo 150","Calle Ejemplo 150","000 01 50",false,"00000000010");
			ClieOfired.Rows.Add(96774390,658,"Cliente Ejemplo 658","Calle Ejemplo 658","000 06 58",true,"001111110100111111111");
			ClieOfired.Rows.Add(0,701,"Cliente Ejemplo 701","","",true,"0111010001011101011111");
			ClieOfired.Rows.Add(9781230,951,"Cliente Ejemplo 951","","",true,"0000100001011111011111");
			// COD 952 shares RUT 77543140, DI and FO with COD 103. It has OK true and a
			// five-character COMPRO, while COD 103 has OK false and an empty COMPRO.
			ClieOfired.Rows.Add(77543140,952,"Cliente Ejemplo 952","Calle Ejemplo 103","000 01 03",true,"01001");
			// The last row, COD 987, repeats the RS and COMPRO of COD 368 but has OK false,
			// whereas 368 has OK true. This is another case where COMPRO does not determine OK.
			ClieOfired.Rows.Add(0,987,"Cliente Ejemplo 368","","",false,"001000110101111111111");
			// Returns the table holding all 336 rows, in the Added state, with no key, constraint
			// or default view sort applied. The caller receives the only reference to it.
			return ClieOfired;
		}
	}
}
