/*
 * Builds SQL text and runs it against the backend named by ClassParametros.BaseDatosDefecto: SQL
 * Server through SqlClient, or Access through OleDb. The backend is chosen by comparing that
 * setting with the TipoBd member names. Graba and EliminaRegistro return false on a caught error
 * and leave its text in ClassParametros.Mensaje, so callers read that field after a false result;
 * the TablaConFiltro overloads fill DataTables through data adapters. SqlGraba turns rows of
 * column, value and type tag into INSERT, UPDATE or DELETE text, and ConvfechaAno formats dates
 * for it. DevSqlLike and TablaCombo build lookup queries from the column lists of CamposAyuda and
 * DatosCbo, with DevStr supplying dialect fragments. When the setting matches neither backend,
 * Graba and EliminaRegistro return true and the TablaConFiltro overloads that test it return an
 * empty table.
 */
using System;
using System.Linq;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

namespace Indices_Selbero
{
    partial class ClassBaseDatos
    {
       /// <summary>
       /// Runs one statement inside its own transaction: it commits on success, and on failure it
       /// stores the message and tries a rollback. A rollback error is swallowed, so the first
       /// message stays in Mensaje. Open and BeginTransaction sit outside the try, so a connection
       /// failure is thrown to the caller rather than returned as false. The SQL Server branch
       /// connects with ConexionSqlServer and the Access branch with ConexionDefecto.
       /// </summary>
       public bool Graba(string Sql)
       {
           bool Bien = true;
           
           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               SqlConnection Cnn = new SqlConnection(ClassParametros.ConexionSqlServer);
               SqlCommand cmd = new SqlCommand("", Cnn);
               Cnn.Open();
               SqlTransaction Tran = Cnn.BeginTransaction();
               cmd.Transaction = Tran;

               try
               {
                   cmd.CommandText = Sql;
                   cmd.ExecuteNonQuery();
                   Tran.Commit();
               }
               catch (Exception err)
               {
                   Bien = false;
                   ClassParametros.Mensaje = err.Message;
                   try
                   {Tran.Rollback();}
                   catch { }
               }
               Cnn.Close();
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
               OleDbCommand cmd = new OleDbCommand("",Cnn);
               Cnn.Open();
               OleDbTransaction Tran = Cnn.BeginTransaction();
               cmd.Transaction = Tran;

               try
               {
                   cmd.CommandText = Sql;
                   cmd.ExecuteNonQuery();
                   Tran.Commit();
               }
               catch (Exception err)
               {
                   Bien = false;
                   ClassParametros.Mensaje = err.Message;
                   try
                   {Tran.Rollback();}
                   catch { }
               }
               Cnn.Close();           
           }

           return Bien;
       }

       /// <summary>
       /// Como Graba, con los valores de Sql pasados como parámetros ("?" en orden).
       /// </summary>
       public bool Graba(string Sql, object[] Valores)
       {
           bool Bien = true;
           try
           {
               // Unlike the single-argument Graba, this overload uses no transaction and wraps the
               // whole body in one try, so a failed Open is also reported as false with its
               // message in Mensaje.
               if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
               {
                   SqlConnection Cnn = new SqlConnection(ClassParametros.ConexionSqlServer);
                   SqlCommand cmd = new SqlCommand("", Cnn);
                   // The text is rewritten before execution because ParametrosSql creates each @P
                   // name together with its placeholder in the command's parameter collection.
                   cmd.CommandText = ParametrosSql(Sql, Valores, cmd.Parameters);
                   Cnn.Open();
                   cmd.ExecuteNonQuery();
                   Cnn.Close();
               }
               else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
               {
                   OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
                   OleDbCommand cmd = new OleDbCommand(Sql, Cnn);
                   // OleDb binds parameters by position, not by name, so each value is added under
                   // "?" in the same order as the marks in Sql.
                   foreach (object Valor in Valores)
                   {
                       cmd.Parameters.AddWithValue("?", Valor);
                   }
                   Cnn.Open();
                   cmd.ExecuteNonQuery();
                   Cnn.Close();
               }
           }
           catch (Exception err)
           {
               Bien = false;
               ClassParametros.Mensaje = err.Message;
           }
           return Bien;
       }

       /// <summary>
       /// SQL Server no acepta "?": cada uno pasa a @P1, @P2... con su valor en Parametros.
       /// </summary>
       private string ParametrosSql(string Sql, object[] Valores, SqlParameterCollection Parametros)
       {
           // Every ? character counts as a mark, including one inside a quoted literal. Example:
           // "UPDATE T SET A=? WHERE B=?" splits into "UPDATE T SET A=", " WHERE B=" and "". That
           // gives "UPDATE T SET A=@P1 WHERE B=@P2", with @P1 = Valores[0] and @P2 = Valores[1].
           // Text without ? is one part and gets no parameters.
           string[] Partes = Sql.Split('?');
           StringBuilder Texto = new StringBuilder(Partes[0]);
           for (int i = 1; i < Partes.Length; i++)
           {
               Texto.Append("@P" + i + Partes[i]);
               // With more marks than values, Valores[i - 1] throws IndexOutOfRangeException,
               // which the public callers turn into false or pass on; extra values beyond the
               // marks are not added.
               Parametros.AddWithValue("@P" + i, Valores[i - 1]);
           }
           return Texto.ToString();
       }

       /// <summary>
       /// Builds statement text from Datos, where each row holds the column name in [i,0], the
       /// value as text in [i,1] and a type tag in [i,2]. Values go into the text as literals, not
       /// as parameters. Tipo must be exactly "INSERT", "UPDATE" or "DELETE"; any other value
       /// yields an empty string.
       /// </summary>
       public string SqlGraba(string Tabla, string[,] Datos,string Tipo,string Were,bool SqlServer)
       {
           string Cadena = "";
           StringBuilder SQl = new StringBuilder();
           StringBuilder Valores = new StringBuilder();

           DateTime fecha=new DateTime(); 

           switch (Tipo)
           {
               case "INSERT":

                   // The column list and the VALUES list are built in separate builders and joined
                   // at the end. Example: rows {Id,5,Numero} and {Nom,Ana,Caracter} on table T
                   // give "INSERT INTO T( Id,Nom) VALUES(5,'Ana')".
                   SQl.Append("INSERT INTO " + Tabla + "( ");
                   Valores.Append(" VALUES(");

                   for (int i = 0; i < Datos.GetLength(0); i++)
                   {
                       SQl.Append(Datos[i, 0]);

                       switch (Datos[i, 2])
                       {
                           case "Numero":
                               {
                                   // A comma decimal separator is turned into a dot, so "12,5" is
                                   // written as 12.5.
                                   Valores.Append(Datos[i, 1].Replace(",", "."));
                               }
                               break;
                           case "Caracter":
                               {                                   
                                   // Single quotes are doubled so the value stays inside the
                                   // literal: it's becomes 'it''s'.
                                   Valores.Append("'" + Datos[i, 1].Replace("'", "''") + "'");
                               }
                               break;
                           case "Boleano":
                               {
                                   // The text "true" or "false", in any case, becomes 1 or 0; any
                                   // other text makes Convert.ToBoolean throw FormatException,
                                   // which this method does not catch.
                                   Valores.Append(Convert.ToInt32(Convert.ToBoolean(Datos[i, 1])).ToString());
                               }
                               break;
                           case "Fecha":
                               {
                                   fecha=new DateTime(1900,1,1);
                                   
                                   // Parsing uses the current culture. A parsed date goes through
                                   // ConvfechaAno and is wrapped in # for Access or in quotes
                                   // otherwise, so 5 March 2024 becomes '20240305' on SQL Server.
                                   // Text that does not parse, empty text included, is written as
                                   // 1900-01-01.
                                   if (DateTime.TryParse(Datos[i, 1],out fecha))
                                   {
                                       if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
                                       {
                                           Valores.Append("#"+ConvfechaAno(Convert.ToDateTime(Datos[i, 1])) + "#");
                                       }                                     
                                       else
                                       {
                                           Valores.Append("'"+ConvfechaAno(Convert.ToDateTime(Datos[i,1])) + "'");
                                       }
                                   }
                                   else
                                   {
                                       if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
                                       {
                                           Valores.Append("#1900-01-01#");
                                       }
                                       else
                                       {
                                           Valores.Append("'1900-01-01'");
                                       }
                                   }
                               }
                               break;
                       }

                       // The last row closes both lists with ")" and every other row adds a comma
                       // to each.
                       if ((i + 1) == Datos.GetLength(0))
                       {
                           SQl.Append(")");
                           Valores.Append(")");
                       }
                       else
                       {
                           SQl.Append(",");
                           Valores.Append(",");
                       }
                   }
                   break;
               case "UPDATE":
               
                   // UPDATE writes comma-separated column=value pairs with the same value formats
                   // as INSERT. Example: the same two rows with Were "WHERE Id=5" give "UPDATE T
                   // SET Id=5,Nom='Ana' WHERE Id=5".
                   SQl.Append("UPDATE " + Tabla + " SET ");

                   for (int i = 0; i < Datos.GetLength(0); i++)
                   {
                       
                       SQl.Append(Datos[i, 0] + "=");

                       switch (Datos[i, 2])
                       {
                           case "Numero":
                               {
                                   SQl.Append(Datos[i,1].Replace(",","."));
                               }
                               break;
                           case "Caracter":
                               {                                   
                                   SQl.Append("'" + Datos[i, 1].Replace("'", "''") + "'");                                   
                               }
                               break;
                           case "Boleano":
                               {
                                   SQl.Append(Convert.ToInt32(Convert.ToBoolean(Datos[i, 1])).ToString());
                               }
                               break;
                           case "Fecha":
                               {
                                   // Access takes a date between #, as in INSERT.
                                   string Marca = ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString() ? "#" : "'";
                                   if (DateTime.TryParse(Datos[i, 1], out fecha))
                                   {
                                       SQl.Append(Marca + ConvfechaAno(Convert.ToDateTime(Datos[i, 1])) + Marca);
                                   }
                                   else
                                   {
                                       SQl.Append(Marca + "1900-01-01" + Marca);
                                   }
                               }
                               break;
                       }

                       if ((i + 1) != Datos.GetLength(0))
                       {
                           SQl.Append(",");
                       }
                   }

                   // Were is appended after a space exactly as given, so it must include its own
                   // WHERE keyword. Text of two characters or fewer is treated as no condition,
                   // and the statement then covers every row; a null Were throws on Length.
                   if (Were.Length > 2)
                   {
                       SQl.Append(" " + Were);
                   }
                   
                   break;
               case "DELETE":
                   // Datos is not read for DELETE, which lets EliminaRegistro pass an empty array.
                   SQl.Append("DELETE FROM  " + Tabla);
                   if (Were.Length > 2)
                   {
                       SQl.Append(" " + Were);
                   }
                   break;
           }

           // Valores is filled only for INSERT, so for UPDATE and DELETE the result is the SQl
           // text alone.
           Cadena = SQl.ToString() + Valores.ToString();
         
           return Cadena;
       }

       /// <summary>
       /// Replaces DBNull in every row with 0 for decimal, Int32, Int64, double and single columns,
       /// and with an empty string for string columns. Columns of other types, such as dates or
       /// booleans, keep their nulls. The table passed in is changed in place.
       /// </summary>
       public void LlenaCeroNuloTodo(ref DataTable Dt)
       {
           DataColumnCollection Col= Dt.Columns;
           string TipoChar="";

           for(int Filas=0;Filas < Dt.Rows.Count;Filas++)
           {
               for (int Columnas = 0; Columnas < Col.Count; Columnas++)
               {
                   TipoChar = Col[Columnas].DataType.ToString();
                   switch (Col[Columnas].DataType.ToString())
                   {
                       case "System.Decimal":
                       case "System.Int32":
                       case "System.Int64":
                       case "System.Double":
                       case "System.Single":
                           {
                               if (Dt.Rows[Filas][Col[Columnas].ColumnName] == DBNull.Value)
                               {
                                   Dt.Rows[Filas][Col[Columnas].ColumnName] = 0; ;
                               }
                           }
                           break;
                       case "System.String":
                           {
                               if (Dt.Rows[Filas][Col[Columnas].ColumnName] == DBNull.Value)
                               {
                                   Dt.Rows[Filas][Col[Columnas].ColumnName] = "";
                               }
                           }
                           break;
                   }
               }
           }
       }

       /// <summary>
       /// Returns only the date part; the time of day is dropped. Month and day are padded to two
       /// digits, the year is not. SQL Server gets yyyyMMdd, for example 5 March 2024 gives
       /// "20240305", a form SQL Server reads the same under any language setting; any other
       /// backend gets "2024-03-05".
       /// </summary>
       public string ConvfechaAno(DateTime Fecha)
       {
           string Dia, Ano, Mes,Tiempo;
           string  Fec="";

           Dia = Fecha.Day.ToString().PadLeft(2,System.Convert.ToChar("0"));
           Mes = Fecha.Month.ToString().PadLeft(2,System.Convert.ToChar("0"));
           Ano = Fecha.Year.ToString();
           Tiempo = Fecha.ToLongTimeString();

           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               Fec = Ano + Mes + Dia;
           }
           else
           {
               Fec = Ano + "-" + Mes + "-" + Dia;
           }

           return Fec;
       }

       /// <summary>
       /// Sql must return one number, such as a COUNT, and the result is true when that number is
       /// not zero. A query with no rows returns null, which Convert.ToInt32 turns into 0. A
       /// conversion or query error is stored in Mensaje and also gives false, so false alone does
       /// not tell absence from failure.
       /// </summary>
       public bool ExisteRegistro(string Sql)
       {
           bool Bien = true;
           int TotReg = 0;
   
           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               SqlConnection Cnn = new SqlConnection(ClassParametros.ConexionDefecto);
               SqlCommand cmd = new SqlCommand(Sql, Cnn);
               Cnn.Open();

               try
               {
                   TotReg = System.Convert.ToInt32(cmd.ExecuteScalar());
               }
               catch (Exception Err)
               {
                   ClassParametros.Mensaje = Err.Message;
               }

               Cnn.Close();
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
               OleDbCommand cmd = new OleDbCommand(Sql, Cnn);
               Cnn.Open();

               try
               {
                   TotReg = System.Convert.ToInt32(cmd.ExecuteScalar());
               }
               catch (Exception Err)
               {
                   ClassParametros.Mensaje = Err.Message;
               }

               Cnn.Close();           
           }

           if (TotReg == 0)
           {
               Bien = false;
           }

           // As a side effect, the count is left in ClassParametros.InformeFinanzas as the
           // two-item array {count, ""}, replacing its previous value.
           string[] Lin = { TotReg.ToString(), "" };
           ClassParametros.InformeFinanzas = Lin;

           return Bien;
       }
       
       /// <summary>
       /// Deletes rows of Tabla through the DELETE text from SqlGraba, without a transaction. When
       /// Were has two characters or fewer, the statement has no WHERE and removes every row of the
       /// table. Execution errors return false with the message in Mensaje, while a failed Open is
       /// thrown to the caller.
       /// </summary>
       public bool EliminaRegistro(string Tabla,string Were)
       {
           bool Bien = true;

           // TipoGrabacion.DELETE.ToString() must give exactly "DELETE" to reach that case in
           // SqlGraba; the 1-by-0 array is never read there.
           StringBuilder SQL= new StringBuilder(SqlGraba(Tabla, new string[1, 0], TipoGrabacion.DELETE.ToString(),Were,false));           

           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               SqlConnection Cnn = new SqlConnection(ClassParametros.ConexionSqlServer);
               SqlCommand cmd = new SqlCommand("", Cnn);
               Cnn.Open();

               try
               {
                   cmd.CommandText = SQL.ToString();
                   cmd.ExecuteNonQuery();
               }
               catch (Exception Err)
               {
                   Bien = false;
                   ClassParametros.Mensaje = Err.Message;
               }
               Cnn.Close();
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               OleDbConnection Cnn = new OleDbConnection(ClassParametros.ConexionDefecto);
               OleDbCommand cmd = new OleDbCommand("", Cnn);
               Cnn.Open();

               try
               {
                   cmd.CommandText = SQL.ToString();
                   cmd.ExecuteNonQuery();
               }
               catch (Exception Err)
               {
                   Bien = false;
                   ClassParametros.Mensaje = Err.Message;
               }
               Cnn.Close();
           }

           return Bien;
       }
  
       /// <summary>
       /// Only the SQL Server path exists here: with SqlServer false, an empty table with no
       /// columns is returned.
       /// </summary>
       public DataTable TablaConFiltro(string Tabla, bool SqlServer, string Sql)
       {
           DataTable Dt =new DataTable();

           if (SqlServer)
           {
               SqlDataAdapter DtaTabla= new SqlDataAdapter(Sql,ClassParametros.ConexionSqlServer);
               DtaTabla.Fill(Dt);
           }
           return Dt;
       }
       /// <summary>
       /// Fill adds the query's rows to any rows already in Dt, merging by primary key if Dt has
       /// one, so a caller can gather results over several calls. Access queries connect with
       /// ConexionSisconta.
       /// </summary>
       public void TablaConFiltro(string Tabla, string Sql,ref DataTable Dt)
       {

           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               SqlDataAdapter DtaTabla = new SqlDataAdapter(Sql, ClassParametros.ConexionSqlServer);
               DtaTabla.Fill(Dt);
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               OleDbDataAdapter DtaTabla = new OleDbDataAdapter(Sql.ToString(), ClassParametros.ConexionSisconta);
               DtaTabla.Fill(Dt);
           }

       }

       /// <summary>
       /// Runs the same query into a new table and returns it; the Access branch also connects with
       /// ConexionSisconta.
       /// </summary>
       public DataTable TablaConFiltro(string Tabla, string Sql)
       {
           DataTable Dt = new DataTable();

           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               SqlDataAdapter DtaTabla = new SqlDataAdapter(Sql, ClassParametros.ConexionSqlServer);
               DtaTabla.Fill(Dt);
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               OleDbDataAdapter DtaTabla = new OleDbDataAdapter(Sql.ToString(), ClassParametros.ConexionSisconta);
               DtaTabla.Fill(Dt);
           }

           return Dt;
       }
    
       public DataTable TablaConFiltro(StringBuilder SQL, string Were)
       {
           DataTable Dt = new DataTable();

           // Were is joined after one space and may be empty. It must carry its own WHERE or ORDER
           // BY keywords.
           string SqlTotal = SQL.ToString() + " " + Were;

           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               SqlDataAdapter DtaTabla = new SqlDataAdapter(SqlTotal, ClassParametros.ConexionSqlServer);
               DtaTabla.Fill(Dt);
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               OleDbDataAdapter DtaTabla = new OleDbDataAdapter(SqlTotal,ClassParametros.ConexionSisconta);
               DtaTabla.Fill(Dt);
           }

           return Dt;
       }

       /// <summary>
       /// Como la anterior, con los valores de SQL pasados como parámetros ("?" en orden).
       /// </summary>
       public DataTable TablaConFiltro(StringBuilder SQL, object[] Valores)
       {
           DataTable Dt = new DataTable();

           if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
           {
               // The text and parameters are set after the adapter exists because the parameters
               // belong to its SelectCommand. Fill opens and closes the connection itself.
               SqlDataAdapter DtaTabla = new SqlDataAdapter("", ClassParametros.ConexionSqlServer);
               DtaTabla.SelectCommand.CommandText = ParametrosSql(SQL.ToString(), Valores, DtaTabla.SelectCommand.Parameters);
               DtaTabla.Fill(Dt);
           }
           else if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString())
           {
               // Access binds by position, so the values are added under "?" in the order of the
               // marks.
               OleDbDataAdapter DtaTabla = new OleDbDataAdapter(SQL.ToString(), ClassParametros.ConexionSisconta);
               foreach (object Valor in Valores)
               {
                   DtaTabla.SelectCommand.Parameters.AddWithValue("?", Valor);
               }
               DtaTabla.Fill(Dt);
           }

           return Dt;
       }

        /// <summary>
        /// Builds a lookup query that selects the CamposAyuda columns of TablaL. When Filtro is not
        /// blank, it adds a WHERE that matches Filtro anywhere in one column through LIKE '%...%'.
        /// Codigo true searches the first column of the list; false searches a name column wrapped
        /// in an upper-case function. Columns are taken by position from V, so the order in
        /// CamposAyuda decides which column is searched and sorted.
        /// </summary>
        public string DevSqlLike(string TablaL,bool Codigo, string Filtro)
        {
            string[] V = (CamposAyuda(TablaL,false)).Split(',');
            StringBuilder SQL = new StringBuilder("SELECT " + CamposAyuda(TablaL,false) + " FROM " + TablaL);
            StringBuilder Were = new StringBuilder();

            string BaseDatos = ClassParametros.BaseDatosDefecto;

            // Quotes in the filter are doubled because it is placed inside a quoted LIKE literal.
            Filtro = Filtro.Replace("'", "''");

            // WHERE is added only for a non-blank filter, while the ORDER BY clauses below are
            // appended either way.
            if (Filtro.Trim().Length > 0)
            {
                Were.Append(" WHERE ");
            }

            if (Codigo == true)
            {
                switch (TablaL)
                {
                    case "PLCUENT":
                        {
                            if (Filtro.Trim().Length > 0)
                            {
                                Were.Append("PCTCODI>0 AND ");
                                // DevStr returns an opening fragment that this line closes with
                                // ")),5,3)". On SQL Server this gives
                                // SUBSTRING(STR((PCTCODI)),5,3)<>'000', which drops codes whose
                                // three characters from position 5 of that text are 000. Together
                                // with PCTCODI>0, it restricts the accounts that can match.
                                Were.Append(DevStr("Subst", BaseDatos, "PCTCODI") + ")),5,3)<>'000' AND ");

                                if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString())
                                {
                                    // On SQL Server the code is cast to NVARCHAR so LIKE can be
                                    // applied to it.
                                    Were.Append(" CAST(" + V[0] + " AS NVARCHAR) LIKE '%" + Filtro + "%'");
                                }
                                else
                                {
                                    Were.Append(V[0] + " LIKE '%" + Filtro + "%'");
                                }
                            }
                            // In code search, only PLCUENT gets an ORDER BY clause.
                            Were.Append(" ORDER BY PCTCODI");
                        }
                        break;
                    default:
                        {
                            if (Filtro.Trim().Length > 0)
                            {
                                Were.Append(V[0] + " LIKE '%" + Filtro + "%'");
                            }
                        }
                        break;
                }
            }
            else
            {
                switch (TablaL)
                {
                    case "Clientes":
                        {
                            if (Filtro.Trim().Length > 0)
                            {
                                // Here V[2] is CNombreRs. The upper-case fragment opened here is
                                // closed on the LIKE line after CApPaterno and CApMaterno, so it
                                // covers the whole joined text, for example UPPER(CNombreRs+' '+
                                // CASE WHEN CApPaterno IS NULL THEN ' ' ELSE CApPaterno END +' '+
                                // ...) LIKE '%ana%'.
                                Were.Append(DevStr("Uper", BaseDatos, V[2]));
                                // The Case fragment swaps NULL for a space, so a missing
                                // CApPaterno or CApMaterno does not make the whole joined text
                                // NULL.
                                Were.Append("+' '+ " + DevStr("Case", BaseDatos, "CApPaterno"));
                                Were.Append("+' '+" + DevStr("Case", BaseDatos, "CApMaterno"));
                                Were.Append(") LIKE '%" + Filtro + "%'");
                            }
                            Were.Append(" ORDER BY CNombreRs,CApPaterno,CApMaterno");
                        }
                        break;
                    case "Empresas":
                        {
                            if (Filtro.Trim().Length > 0)
                            {
                                // Same pattern for Empresas, where V[2] is EmNombreRs and the
                                // joined columns are EmApPaterno and EmpMaterno.
                                Were.Append(DevStr("Uper",BaseDatos, V[2]));
                                Were.Append("+' '+ " + DevStr("Case",BaseDatos,"EmApPaterno"));
                                Were.Append("+' '+" + DevStr("Case", BaseDatos, "EmpMaterno"));
                                Were.Append(") LIKE '%" + Filtro + "%'");
                            }
                            Were.Append(" ORDER BY EmNombreRs,EmApPaterno,EmpMaterno");
                        }
                        break;
                    case "PLCUENT":
                        {
                            if (Filtro.Trim().Length > 0)
                            {
                                Were.Append("PCTCODI>0 AND ");
                                Were.Append(DevStr("Subst",BaseDatos, "PCTCODI") + ")),5,3)<>'000' AND ");
                                // Name search on PLCUENT keeps the same code conditions and
                                // matches on V[1], which is PCTNOMB.
                                Were.Append(DevStr("Uper", BaseDatos, V[1]));

                                Were.Append(") LIKE '%" + Filtro + "%'");
                                
                            }
                            Were.Append(" ORDER BY PCTNOMB");
                        }
                        break;
                    default:
                        {
                            if (Filtro.Trim().Length > 0)
                            {
                                // For other tables, the name column is the second one from
                                // DatosCbo, and the results are sorted by the first.
                                Were.Append(DevStr("Uper",BaseDatos,V[1]));
                                Were.Append(") LIKE '%" + Filtro + "%'");
                            
                            }
                            Were.Append(" ORDER BY "+V[0]);
                        }
                        break;
                }
            }
            return SQL.ToString() + Were.ToString();
        }
        /// <summary>
        /// Returns a two-column COD/DES table. Names listed in the TbVir enum take their items from
        /// RegCombo; every other name is read from the database, using the code and description
        /// columns that DatosCbo gives.
        /// </summary>
        public DataTable TablaCombo(string Tabla, string Filtro)
        {
            DataTable Dt = new DataTable();
            Dt.Columns.Add("COD", typeof(string));
            Dt.Columns.Add("DES", typeof(string));
            
            string[] V=new string[0];
            string[] Total;

            Total = System.Enum.GetNames(typeof(TbVir));
            
            if (System.Linq.Enumerable.Contains(Total,Tabla))
            {
                V = RegCombo(Tabla); 
                
                for (int i = 0; i < V.Length; i++)
                {
                    // Codes are positions counted from 1: items {"A","B"} give the rows (1,A) and
                    // (2,B).
                    Dt.Rows.Add((i + 1).ToString(), V[i]);
                }
            }
            else
            {
                StringBuilder SQL = new StringBuilder("SELECT ");

                V = DatosCbo(Tabla);

                // Example: with DatosCbo giving {Id,Nom} and Filtro " WHERE Act=1", the text is
                // SELECT Id, then the function named by Trimc() applied to Nom AS Nom, FROM T
                // WHERE Act=1 ORDER BY Nom. Filtro is appended right after the table name, so it
                // must be empty or start with a space. The alias keeps the column name so the loop
                // below can read it through V[1].
                SQL.Append(V[0] + "," + Trimc() + "(" + V[1] + ") AS " + V[1]);
                SQL.Append(" FROM " + Tabla + Filtro + " ORDER BY " + V[1]);

                DataTable Tab = TablaConFiltro(Tabla, SQL.ToString());
                for (int i = 0; i < Tab.Rows.Count; i++)
                {
                    // ToString turns DBNull into an empty string, so a null code or description
                    // becomes "".
                    Dt.Rows.Add(Tab.Rows[i][V[0]].ToString(), Tab.Rows[i][V[1]].ToString());
                }
            }
            
            return Dt;
        }        
        /// <summary>
        /// Returns the comma-separated column list for lookups, code column first. DevSqlLike
        /// relies on these positions, taking the name column at index 2 for Clientes and Empresas
        /// and at index 1 otherwise. Any table not listed here uses the first two entries from
        /// DatosCbo.
        /// </summary>
        private string CamposAyuda(string TablaC, bool WereBusca)
        {
            string SqlMaes="";

            if(TablaC == Tablas.CentroCosto.ToString())
            {
                SqlMaes = "CcCodigo,CcNombre ";
            }
            else if (TablaC == Tablas.CentroFamilia.ToString())
            {
                SqlMaes = "CcFamCodigo,CcFamNombre ";
            }
            else if (TablaC == Tablas.CentroGranFam.ToString())
            {
                SqlMaes = "CcGranFamCodigo,CcGranFamNombre ";
            }
            else if (TablaC == Tablas.Clientes.ToString())
            {
                SqlMaes = "CRut,CDv,CNombreRs,CApPaterno,CApMaterno";
            }
            else if (TablaC == Tablas.Empresas.ToString())
            {
                SqlMaes = "EmRut,EmDv,EmNombreRs,EmApPaterno,EmpMaterno";
            }
            else if (TablaC == Tablas.PLCUENT.ToString())
            {
                SqlMaes = "PCTCODI,PCTNOMB";
            }
            else
            {
                string[] Cbo = DatosCbo(TablaC);
                SqlMaes= Cbo[0] +","+ Cbo[1];           
            }

            return SqlMaes;
        }
        /// <summary>
        /// Returns an SQL fragment for the dialect in Lenguaje, which must be the literal "Access"
        /// or "SqlServer"; any other value, or an unknown Cual, gives an empty string. Case returns
        /// a complete expression that turns NULL into a space. Uper and Subst return fragments with
        /// open parentheses that the caller must close, for example "UPPER(" + Campo needs a ")"
        /// after it.
        /// </summary>
        private string DevStr(string Cual, string Lenguaje, string Campo)
        {
            string Mes = "";

            switch (Cual)
            {
                case "Case":
                    {
                        switch (Lenguaje)
                        {
                            case "Access":
                                {
                                    Mes = "IIF(" + Campo + " IS NULL,' '," + Campo + ")";
                                }
                                break;
                            case "SqlServer":
                                {
                                   Mes = " CASE WHEN " + Campo + " IS NULL THEN ' ' ELSE " + Campo + " END " ;
                                }
                                break;
                        }                       
                    }
                    break;
                case "Uper":
                    {
                        switch (Lenguaje)
                        {
                            case "Access":
                                {
                                    Mes = "UCASE(" + Campo;
                                }
                                break;
                            case "SqlServer":
                                {
                                    Mes = "UPPER(" + Campo;
                                }
                                break;
                        }
                    }
                    break;
                case "Subst":
                    {
                        switch (Lenguaje)
                        {
                            case "Access":
                                {
                                    Mes = "MID(TRIM(STR(INT(" + Campo + ")";
                                }
                                break;
                            case "SqlServer":
                                {
                                    Mes = "SUBSTRING(STR((" + Campo;
                                }
                                break;
                        }
                    }
                    break;
            }
            return Mes;
        }
    }
}
