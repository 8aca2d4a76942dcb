/*
 * Describes in code the columns each database table must have, and brings a live SQL Server or
 * Access database in line with that description. It also provides helpers that supply combo-box
 * lists and fill name columns in DataTables. ValidaBd reads the server's table list. It then
 * builds either a CREATE TABLE statement or, when SiFaltanCampos finds columns absent, an ALTER
 * TABLE ... ADD statement through DevuelveStringTabla, CamposDeTablas and TipoDato, and passes it
 * to Graba. Every schema method branches on ClassParametros.BaseDatosDefecto, so that setting and
 * its connection strings must be in place before any call. Campos is the catalog the schema
 * methods share, while RegCombo and DatosCbo play the same role for combo lists, keyed by TbVir
 * and Tablas names.
 */
using System;
using System.Linq;
using System.Text;
using System.Net.Mail;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data;

namespace Indices_Selbero {
    partial class ClassBaseDatos {
        
        /// <summary>
        /// Returns the fixed option list of a virtual table named by a TbVir member, without the
        /// name itself. For example, RegCombo("Sexo") gives {"Masculino", "Femenino"}. An unknown
        /// name gives an empty array, never null.
        /// </summary>
        public string[] RegCombo(string Tabla ) {
            // Stays empty unless some row's first element equals Tabla exactly, compared ordinally
            // and case-sensitively.
            string[] Registros = new string[0];

            //El primer elemento es el nombre del campo y el resto son los valores.
            string[][] Vr ={ new string[]{TbVir.ApvTipo.ToString() , "Pesos", "Uf","%" }
            , new string[]{ TbVir.EstCivil.ToString() , "Soltero", "Casado"}    //Estado civil trabajadores
            , new string[]{ TbVir.FormaPago.ToString() , "Efectivo", "Cheque", "Depósito","Vale Vista","Ef. Servipag" }  //Forma pago finiquitos
            , new string[]{ TbVir.FormatoContrato.ToString() , "Ver" } //Formato contrato de trabajo
            , new string[]{ TbVir.TipoContrato.ToString() , "Indefinido", "Plazo fijo","Obra"} //Tipo Contrato trabajador.
                , new string[]{ TbVir.TipoCotIsapre.ToString() , "Pesos", "Uf","7% mas pesos","7% + uf"} //Tipo cotización isapre.
            , new string[]{ TbVir.TipoCtaBancaria.ToString() , "Corriente", "Ahorro","Vista","Rut" } //Tipo de cta.bancaria.
            , new string[]{ TbVir.TipoGrat.ToString() , "Legal", "Sin Gratif.","Pactada"}   // Valor Grat.Legal o Garntizada 4,75 Ingles
                , new string[]{ TbVir.TipoSueldo.ToString() , "Por Mes", "Por Dia"}
                , new string[]{ TbVir.Jubilado.ToString() , "No", "Si,y no cotiza","Si,y cotiza"}
            , new string[]{ TbVir.Sexo.ToString(),"Masculino","Femenino"} //Sexo trabajador.
            //Haberes.
            , new string[]{TbVir.TipoHabDesc.ToString() , "Imponible", "No Imponible", "Descuento"} //Tipos haeres y descuentos
                , new string[]{TbVir.SeInclCcaf.ToString() , "No", "Cred.Personales", "Conv.Dentales", "Leasing Ahorro", "Seguro vida","otros","Inp ley 15.386"} 
                    , new string[]{TbVir.Moneda.ToString() , "Pesos", "Uf"} //Moneda en que esta expresado en pesos o moneda extranjera.
                    , new string[]{TbVir.MonedaEq .ToString(), "Uf", "Us$", "Euro"} //Moneda equivalente en que se imprimira procentaje de haderes ej. GrantiaEscolar en Pesos=4.75% en UF=0,2%
                    , new string[]{ TbVir.Monedas.ToString(), "Pesos", "Uf","Us$","Euro"} //Monedas
                , new string[]{TbVir.MesLab.ToString() , "30 dias", "Dias del mes"} //Mes laboral.
                , new string[]{ TbVir.CalcGrat.ToString(), "Sobre el Sueldo", "Sobre total imponible"} // Para calcular gratificaciones en finiquito
                , new string[]{ TbVir.CalcHr100.ToString(), "Sobre el Sueldo", "Sobre total imponible"} // Para calcular Horas 100% en finiquito
                , new string[]{ TbVir.CalcHr50.ToString(), "Sobre el Sueldo", "Sobre total imponible"} // Para calcular Horas 50% en finiquito
                , new string[]{ TbVir.CalcVac.ToString(), "Sobre el Sueldo", "Sobre total imponible","Sobre total Ganado" } // Para calcular Vacaciones en finiquito
                , new string[]{ TbVir.TipoHd.ToString(), "Permanente", "Cuotas","Una sola vez" }
                , new string[]{ TbVir.MovPerTipo .ToString(),"Contrato Indefinido","Retiro","Subsidios","Permiso sin goce Sueldo",
                "Incorporac. Lugar trabajo","Accidente trabajo","Contrato plazo fijo","Cambio Contr.pzo.fijo a indefinido","Ausentismo","Reliquidac., premio,bono"} //Tipo de Mov.personal
                , new string[]{ TbVir.GratZona.ToString(), "Sin Grat.Zona", "Grat.Zona Norte", "Grat.Zona Sur" }
                , new string[]{ TbVir.IfrsGrupo.ToString(), "Activos corrientes", "Activos No Corrientes", "Pasivos Corrientes", "Pasivos no Corrientes",
                "Patrimonio", "Margen Bruto", "Operacioneal", "Antes Imptos", "Resultado Ejercicio" }
                , new string[]{ TbVir.IfrsFam.ToString(), "Activos", "Pasivos", "Patrimonio", "Resultado" }
                , new string[]{ TbVir.TipoComprobante.ToString(), "Ingreso", "Egreso", "Traspaso", "Centralizción", "Ifrs" }
                , new string[]{ TbVir.Prioridad.ToString(), "Urgente", "Normal", "Sin apuro" }
                , new string[]{ TbVir.EstadoTareas.ToString(), "Pendiente", "En proceso", "Terminado" }
                , new string[]{ TbVir.SiiHacer.ToString(), "Traspasar a Libro", "Comparar con Libro" }
                , new string[]{ TbVir.SiiArchDesde.ToString(), "Historial Dte", "Creación Libro", "Desde Rcv" }
                , new string[]{ TbVir.SiiTipoArch.ToString(), "Xml", "Excel", "Csv" }
                , new string[]{ TbVir.Centralizaciones.ToString(), "Compras", "Ventas", "Honorarios", "Sueldos", "ActivoFijo", "Pago Clientes",
                "Pago Proveedores", "Pago Sueldos", "Pago Honorarios", "Pago imposiciones", "Pago Iva", "Apertura" }
                , new string[]{ TbVir.Libros.ToString(), "Compras", "Ventas", "Honorarios", "Sueldos", "Contabilidad" }
                , new string[]{ TbVir.TipoBol.ToString(), "Por Dia", "Cada Una" }
                , new string[]{ TbVir.Modulos.ToString(), "Compras", "Ventas", "Honorarios", "Sueldos", "Contabilidad", "Activo Fijo", "Fut,Rap,Rai", "14 Ter" }
                , new string[]{ TbVir.TiposUsuarios.ToString(), "Administrador", "Usuario" }
                , new string[]{ TbVir.RegimTrib.ToString(), "Atribuida (T.2020)", "Semi integrado(T.2020),(14A(T.2021)", "14Ter (T.2020)", "Propyme (14D)",
                "ProPyme transparente (14D8)", "Presunta Agricola", "Presunta Transporte.", "Presunta Mineria", "No Suj.Art.14" }
                , new string[]{ TbVir.SiiObsTipo.ToString(), "Renta", "Iva", "Decl.Jutadas", "Inic.Activ.", "Verif.Actividad", "Verif.domicilio" }
                , new string[]{ TbVir.TipoPresu.ToString(), "Monto", "Mixto", "% s/vta.", "% s/Cta.Clie" }
                    };
            // Linear search by row name that stops at the first match, so a name listed twice
            // would only ever return its first list.
            for (int T = 0; T < Vr.Length; T++) {
                if (Tabla == Vr[T][0]) {
                    // One slot shorter than the row because element 0 is the table name, not a
                    // value. "FormatoContrato" thus yields the one-element array {"Ver"}.
                    Registros = new string[Vr[T].Length - 1];
                    for (int C = 1; C < Vr[T].Length; C++) {
                        Registros[C - 1] = Vr[T][C];
                    }
                    break;
                }
            }
           
            return Registros;
        }
                
        /// <summary>
        /// Gives the code and description column names used to bind a combo box for Tabla, as
        /// {valueColumn, displayColumn}. TbVir member names map to the fixed pair "COD"/"DES".
        /// Listed physical tables map to their own columns, e.g. "Afp" gives {"AfCodigo",
        /// "AfNombre"}. An unknown name returns {"", ""}.
        /// </summary>
        public string[] DatosCbo(string Tabla) {
            string[] As;
            As = new string[2] { "", "" };

            // Every TbVir member is included, so any virtual-table name resolves to COD/DES here
            // even if RegCombo has no row for it.
            string[] EnTablaIndep = Enum.GetNames(typeof(TbVir));  //Devuelve el nombre de los elemento de TbVir Tabla Virtual.
    // Buscar la tabla en el enum y en arreglo 
            string[,] TablasBaseDatos = new string[18,3] {{Tablas.CentroCosto.ToString(),"CcCodigo", "CcNombre" }, {Tablas.Afp.ToString(), "AfCodigo","AfNombre"}
            , {Tablas.Bancos.ToString(),"BcCodigo", "BcNombre"}, {Tablas.Cargos.ToString(),"CarCodigo", "CarDescripcion"},{Tablas.Ciudad.ToString(),"Ciudad","Nombre"}
            , {Tablas.Comuna.ToString(),"Comuna","Nombre"}, {Tablas.Region.ToString(),"Region", "Nombre"}, {Tablas.Isapre.ToString(),"IsCodigo", "IsNombre"}
            , {Tablas.Ccaf.ToString(),"CfCodigo", "CfNombre"}, {Tablas.Mutual.ToString(), "MtCodigo","MtNombre"}
            , {Tablas.HaberesyDesc.ToString(),"HdCodigo", "HdDescripcion"}, {Tablas.OcProductos.ToString(),"OcPCodigo", "OcPDescrip"}
            , {Tablas.CondPago.ToString(),"CpCodigo", "CpNombre"}
            , {Tablas.HorarioTabla.ToString(),"HCodigo", "HDescripcion"}, { Tablas.FechaPago.ToString() , "FecPagoCodigo", "FecPagoNombre" }
                , {Tablas.PlcueIfrs.ToString(), "PCTCODI","PCTNOMB"}
                , { Tablas.Usuarios.ToString(), "NombreCorto","Nombres" } , { Tablas.AfijoParam.ToString(), "AfTipo","AfDescrip" }
            };

             // The combined lookup holds the TbVir rows first and the physical tables after them.
             // A name present in both enums would therefore resolve to the virtual COD/DES pair.
             string[,] CbTablas = new string[EnTablaIndep.Length + TablasBaseDatos.GetLength(0) , 3];

            for (int T = 0; T < EnTablaIndep.Length; T++) {
                CbTablas[T, 0] = EnTablaIndep[T];
                CbTablas[T, 1] = "COD"; CbTablas[T, 2] = "DES"; //La primera Columna siempre llamara Cod y la segunda Des.
            }
            for (int T = 0; T < TablasBaseDatos.GetLength(0); T++) {
                CbTablas[T + EnTablaIndep.Length, 0] = TablasBaseDatos[T, 0];
                CbTablas[T + EnTablaIndep.Length, 1] = TablasBaseDatos[T, 1];
                CbTablas[T + EnTablaIndep.Length, 2] = TablasBaseDatos[T, 2];
            }
            int I = 0; bool Encontro = false;
            for (int T = 0; T < CbTablas.GetLength(0); T++) {
                if (CbTablas[T, 0] == Tabla) {
                    I = T; Encontro = true; break;
                }
            }
            if (Encontro) {
                As[0] = CbTablas[I, 1];
                As[1] = CbTablas[I, 2];
            }
            return As;
        }

        /// <summary>
        /// Chooses the trim function name for SQL text: "RTRIM" when the default database is SQL
        /// Server, otherwise "TRIM".
        /// </summary>
        private string Trimc() {
            string Trim = "TRIM";
            switch (ClassParametros.BaseDatosDefecto) {
                // Any other BaseDatosDefecto value, Access included, falls through and keeps
                // "TRIM".
                case "SqlServer": Trim = "RTRIM"; break;
            }
            return Trim;
        }

        /// <summary>
        /// Creates Tabla, or adds its missing columns, so the database matches the catalog in
        /// Campos. The server's table list decides between CREATE and ALTER. Nothing is written
        /// when the table already exists with every catalog column.
        /// </summary>
        public void ValidaBd(string Tabla) {

            DataTable SchemaDeTablas = new DataTable();
            Boolean OkConex = false;
            // The comparison uses TipoBd names, so BaseDatosDefecto must be exactly "SqlServer" or
            // "Access". Any other value leaves OkConex false and the method does nothing.
            if (ClassParametros.BaseDatosDefecto == TipoBd.SqlServer.ToString()) { //si la Base es Sql2008
                SqlConnection conn = new SqlConnection(ClassParametros.ConexionSqlServer);
                // An exception while opening SQL Server or reading its schema is caught here.
                // OkConex then stays false and the method returns without touching the database.
                try {
                    conn.Open();
                    SchemaDeTablas = conn.GetSchema("TABLES");
                    conn.Close();
                    OkConex = true;
                } catch { }
            } else
                if (ClassParametros.BaseDatosDefecto == TipoBd.Access.ToString()) { //si la Base es Access
                    // This branch has no try block, so an Access connection or schema failure
                    // propagates to the caller.
                    OleDbConnection GConexion = new OleDbConnection(ClassParametros.ConexionSisconta);
                    GConexion.Open();
                    // The restriction array limits the OLE DB schema rows to TABLE_TYPE "TABLE",
                    // so the later TABLE_NAME lookup sees only user tables, not views or system
                    // tables.
                    SchemaDeTablas = GConexion.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                    GConexion.Close();
                    OkConex = true;
                }

            bool OkF = true;
            if (OkConex) {//Conexion abierta y con datos.
                if (OkF) {
                    // An empty result means the server has no table with this name, so it will be
                    // created from scratch.
                    DataRow[] Sr = SchemaDeTablas.Select("TABLE_NAME='" + Tabla + "'");

                    StringBuilder Cad = new StringBuilder();
                    bool Grabar = true;
                    if (Sr.Length == 0) { //No existe
                        Cad.Append(DevuelveStringTabla(Tabla, false, false));  // Lo crea desde cero
                    } else {
                        // For an existing table, the live columns are compared against Campos.
                        // DevuelveStringTabla repeats this check before building the ALTER text.
                        if (SiFaltanCampos(Tabla)) {// si la encuentra preguntar si faltan campos
                            Cad.Append(DevuelveStringTabla(Tabla, false, true));
                        } else {
                            Grabar = false; //Ya existe tabla  y no faltan campos.No hay que grabar nada.
                        }
                    }
                    // Grabar is false only when the table exists and already has every catalog
                    // column.
                    if (Grabar) {
                        Graba(Cad.ToString());
                    }
                }
            }

        }

        /// <summary>
        /// Builds one DDL statement for Tabla from the Campos catalog. With Modifica false it
        /// produces a full CREATE TABLE with every column. With Modifica true it produces "ALTER
        /// TABLE Tabla ADD" followed only by the columns the live table lacks, without parentheses.
        /// Types come from TipoDato, which follows ClassParametros.BaseDatosDefecto. Example on SQL
        /// Server: "CREATE TABLE Region(Region VARCHAR(10) NOT NULL DEFAULT '' ,Nombre VARCHAR(60)
        /// DEFAULT '' )".
        /// </summary>
        public string DevuelveStringTabla(string Tabla, bool SqlServer, bool Modifica) {
            //Crear String para crear tabla con tipos de datos.
            StringBuilder Sb=new StringBuilder();
            string[,] Campos = new string[1, 0];
            if (Modifica == false) {
                Sb.Append("CREATE TABLE " + Tabla + "(");
            } else {//modificar
                // Rechecks the live table. When nothing is missing, no ALTER prefix is written and
                // CamposDeTablas returns zero rows, so the result is an empty string.
                if (SiFaltanCampos(Tabla)) {
                    Sb.Append("ALTER TABLE " + Tabla + " ADD ");
                }
            }
            Campos = CamposDeTablas(Tabla, SqlServer, Modifica);
            // Columns are joined with commas. The closing parenthesis is added only after the last
            // column, and only for CREATE.
            for (int i = 0; i < Campos.GetLength(0); i++) {
                Sb.Append(Campos[i, 0] + " " + Campos[i, 1]);
                if ((i + 1) == Campos.GetLength(0)) {
                    if (Modifica == false) {
                        Sb.Append(")");
                    }
                } else {
                    Sb.Append(",");
                }
            }
            return Sb.ToString();
        }

        /// <summary>
        /// Returns true when at least one catalog column for Tabla is absent from the live table.
        /// Returns false when all are present or when Campos has no entry for Tabla.
        /// </summary>
        public bool SiFaltanCampos(string Tabla) {
            bool Falta = false;
            string[,] Campos = this.Campos(Tabla);
            DataTable Dt = new DataTable();
            // With any BaseDatosDefecto value other than the two cases, Dt stays without columns
            // and every catalog column counts as missing.
            switch(ClassParametros.BaseDatosDefecto){
                case "Access":
                    OleDbConnection Cn = new OleDbConnection(ClassParametros.ConexionDefecto);
                    // TOP 1 limits the read to at most one row, and only the column set of the
                    // result is used. Fill opens and closes the connection itself because it is
                    // passed closed.
                    OleDbDataAdapter Ad = new OleDbDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cn);
                    Ad.Fill(Dt);
                    break;
                case "SqlServer":
                    SqlConnection Cn1 = new SqlConnection(ClassParametros.ConexionSqlServer);
                    SqlDataAdapter Ad1 = new SqlDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cn1);
                    Ad1.Fill(Dt);
                    break;
            }

            DataColumnCollection Cols = Dt.Columns;
            for (int i = 0; i < Campos.GetLength(0); i++) {
                // Columns are matched by name only. A live column with a different type or length
                // counts as present.
                if (Cols.Contains(Campos[i, 0]) == false) {
                    Falta = true; break;
                }
            }
            return Falta;
        }

         /// <summary>
         /// Returns the catalog columns to emit, one row per column, with only positions 0 (name)
         /// and 1 (type text from TipoDato) filled. With Modifica false every column in Campos is
         /// returned. With Modifica true only the columns the live table lacks are returned, in
         /// catalog order.
         /// </summary>
         public string[,] CamposDeTablas(string Tabla, bool SqlServer,bool Modifica) {
            string[,] Rt = new string[1,0];
            string[,] Campos = new string[1, 0];
            Campos = this.Campos(Tabla);
            int Cta = 0;
            DataTable Dt = new DataTable();
            // Reads at most one row of the live table, as SiFaltanCampos does, solely to obtain
            // its column names.
            if (Modifica) { //La primera vez crea todo los campos.
                switch(ClassParametros.BaseDatosDefecto){
                    case "Access":
                        OleDbConnection Cn = new OleDbConnection(ClassParametros.ConexionDefecto);
                        OleDbDataAdapter Ad = new OleDbDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cn);
                        Ad.Fill(Dt);
                        break;
                    case "SqlServer":
                        SqlConnection Cn1 = new SqlConnection(ClassParametros.ConexionSqlServer);
                        SqlDataAdapter Ad1 = new SqlDataAdapter("SELECT TOP 1 * FROM " + Tabla, Cn1);
                        Ad1.Fill(Dt);
                        break;
                }
                DataColumnCollection Cols = Dt.Columns;
                // The first pass only counts the missing columns so the result can be sized
                // exactly. Example: a live VtasProductosTram with 9 of its 11 catalog columns
                // gives a 2-row result.
                for (int i = 0; i < Campos.GetLength(0); i++) {
                    if (Cols.Contains(Campos[i, 0]) == false) {
                        Cta = Cta + 1;
                    }
                }
                //Devuelve array campos nuevos
                Rt = new string[Cta, 4];
                // Cta is reset here so it can serve as the write index of the second pass.
                Cta = 0;
                for (int i = 0; i < Campos.GetLength(0); i++) {
                    if (Cols.Contains(Campos[i, 0]) == false) {
                        Rt[Cta, 0] = Campos[i, 0];
                        // The result row Cta and the catalog row i differ here. TipoDato receives
                        // the catalog array and i.
                        Rt[Cta, 1] = TipoDato(ref Campos, i);
                        Cta = Cta + 1;
                    }
                }
                
            } else {
                // On the create path every catalog row maps one-to-one to a result row.
                Rt = new string[Campos.GetLength(0),4];
                for (int i = 0; i < Campos.GetLength(0); i++) {
                    Rt[i, 0] = Campos[i, 0];
                    Rt[i, 1] = TipoDato(ref Campos, i);
                }
            }
            return Rt;
        }

        /// <summary>
        /// Translates catalog row Campos[Registro] into column type text for the current database,
        /// SQL Server first and Access second. ENTERO becomes INT or DOUBLE; NUMEROLARGO becomes
        /// BIGINT or DECIMAL; FECHA becomes DATETIME or DATE. CARACTER becomes VARCHAR(n) or
        /// CHAR(n); CARACTERLARGO becomes VARCHAR(MAX) or LONGCHAR; DECIMAL becomes FLOAT or
        /// DOUBLE. BOOL becomes BIT or YesNo, and FOTO becomes VARBINARY(MAX) or OLEOBJECT. An
        /// unlisted type string returns "".
        /// </summary>
        private string TipoDato(ref string[,] Campos, int Registro) {
            // Any BaseDatosDefecto value other than "SqlServer" gets the Access types.
            bool SqlServer = true;
            if (ClassParametros.BaseDatosDefecto != TipoBd.SqlServer.ToString())
                SqlServer = false;
            StringBuilder Sb = new StringBuilder();
            switch (Campos[Registro, 1]) {
                case "ENTERO":
                    if (SqlServer) {
                        Sb.Append("INT");
                        // "NO" in position 3 marks a non-nullable column. Only the SQL Server
                        // branches add NOT NULL, so Access columns are created without it.
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                        // SQL Server numeric columns default to 0, so rows inserted without this
                        // column read 0 rather than NULL.
                        Sb.Append(" DEFAULT (0) ");
                    } else {//Access
                        // On Access, ENTERO is created as DOUBLE, not as an integer type, so the
                        // same catalog column accepts fractional values there.
                        Sb.Append("DOUBLE DEFAULT 0");
                    }
                    break;
                case "NUMEROLARGO":
                    if (SqlServer) {
                        Sb.Append("BIGINT");
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                        Sb.Append(" DEFAULT (0) ");
                    } else {//Access
                        Sb.Append("DECIMAL DEFAULT 0");
                    }
                    break;
                case "FECHA":
                    if (SqlServer) {
                        // Date columns get neither NOT NULL nor a default in either dialect, even
                        // when position 3 is "NO".
                        Sb.Append("DATETIME");
                    } else {
                        Sb.Append("DATE");
                    }
                    break;
                case "CARACTER":
                    if (SqlServer) {
                        // Position 2 holds the length. For example,
                        // {"VtTipoVta","CARACTER","50",""} gives "VARCHAR(50) DEFAULT '' " on SQL
                        // Server and "CHAR(50)" on Access.
                        Sb.Append("VARCHAR(" + Campos[Registro, 2] + ")");
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                        Sb.Append(" DEFAULT '' ");
                    } else {//Access
                        Sb.Append("CHAR(" + Campos[Registro, 2] + ")");
                    }
                    break;
                case "CARACTERLARGO":
                    if (SqlServer) {
                        Sb.Append("VARCHAR(MAX) ");
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                    } else {//Access
                        Sb.Append("LONGCHAR ");
                    }
                    break;
                case "DECIMAL":
                    if (SqlServer) {
                        Sb.Append("FLOAT ");
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                        Sb.Append(" DEFAULT (0) ");
                    } else {//Access
                        // DECIMAL columns are floating point in both dialects: FLOAT on SQL
                        // Server, DOUBLE on Access.
                        Sb.Append(" DOUBLE DEFAULT 0");
                    }
                    break;
                case "BOOL":
                     if (SqlServer) {
                        Sb.Append("BIT ");
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                     } else {//Access
                         Sb.Append(" YesNo ");
                     }
                     break;
                case "FOTO":
                    if (SqlServer) {
                        Sb.Append("VARBINARY(MAX) ");
                        if (Campos[Registro, 3] == "NO") {
                            Sb.Append(" NOT NULL");
                        }
                    } else {//Access
                        Sb.Append(" OLEOBJECT ");
                    }
                    break;
            }
            return Sb.ToString();

        }
        /// <summary>
        /// Columnas de cada tabla, en orden: nombre, tipo (ENTERO, NUMEROLARGO, FECHA, CARACTER,
        /// CARACTERLARGO, DECIMAL, BOOL, FOTO), largo para CARACTER y "NO" si no acepta nulos.
        /// Una tabla no listada da un arreglo sin filas.
        /// </summary>
        public string[,] Campos(string Tabla) {
            string[,] Cmp = new string[0, 4];
            switch (Tabla) {
                case "VtasProductosTram":
                    Cmp = new string[,] { { "VtEmpresa", "ENTERO", "", "NO" }, { "VtCc", "ENTERO", "", "" }, { "VtFecha", "FECHA", "", "" },
                    { "VtTipoVta", "CARACTER", "50", "" }, { "VtTipoDoc", "CARACTER", "50", "" }, { "VtTipoDocSii", "ENTERO", "", "" },
                    { "VtNroDoc", "NUMEROLARGO", "", "" }, { "VtCodigo", "CARACTER", "30", "" }, { "VtCantidad", "NUMEROLARGO", "", "" },
                    { "Vtprecio", "DECIMAL", "", "" }, { "VtTotal", "NUMEROLARGO", "", "" } };
                    break;
                case "ProdTram":
                    Cmp = new string[,] { { "ProdEmpresa", "ENTERO", "", "NO" }, { "ProdCodigo", "CARACTER", "30", "" }, { "ProdFamilia", "CARACTER", "50", "" },
                    { "ProdDescrip", "CARACTER", "100", "" }, { "ProdPrecio", "DECIMAL", "", "" }, { "ProdCosto", "DECIMAL", "", "" },
                    { "ProdStock", "NUMEROLARGO", "", "" } };
                    break;
                case "StockTram":
                    Cmp = new string[,] { { "ProdEmpresa", "ENTERO", "", "NO" }, { "ProdCc", "ENTERO", "", "" }, { "ProdCodigo", "CARACTER", "30", "" },
                    { "ProdDescrip", "CARACTER", "100", "" }, { "ProdMes", "ENTERO", "", "" }, { "ProdAño", "ENTERO", "", "" },
                    { "ProdPrecioVta", "DECIMAL", "", "" }, { "ProdPrecioCosto", "DECIMAL", "", "" }, { "ProdStock", "NUMEROLARGO", "", "" } };
                    break;
                case "PLCUENT":
                    // The 39 rows are the 15 fixed columns at indices 0 to 14, monthly debits at
                    // 15 to 26 (14+Mes) and monthly credits at 27 to 38 (26+Mes).
                    Cmp = new string[39, 4];
                    string[,] Plan = { { "PCTCODI", "ENTERO", "", "NO" }, { "PCTNOMB", "CARACTER", "50", "" }, { "PCTTIPO", "ENTERO", "", "" },
                    { "PCTDEBE", "NUMEROLARGO", "", "" }, { "PCTHABE", "NUMEROLARGO", "", "" }, { "PCTACIN", "ENTERO", "", "" },
                    { "PCTAFUF", "ENTERO", "", "" }, { "PCTANAL", "ENTERO", "", "" }, { "PCTCIER", "FECHA", "", "" },
                    { "PCTUSUA", "CARACTER", "20", "" }, { "PCTFEIN", "FECHA", "", "" }, { "PCTCLAS", "ENTERO", "", "" },
                    { "PCTSII", "CARACTER", "20", "" }, { "PCTBCO", "ENTERO", "", "" }, { "PCTVEND", "ENTERO", "", "" } };
                    Subruti Sub = new Subruti();
                    for (int i = 0; i < Plan.GetLength(0); i++) {
                        for (int j = 0; j < 4; j++) { Cmp[i, j] = Plan[i, j]; }
                    }
                    // Siguen los saldos mensuales PCTDE01..PCTDE12 y PCTHA01..PCTHA12.
                    for (int Mes = 1; Mes <= 12; Mes++) {
                        // For Mes = 1 the debit lands at row 15, right after PCTVEND at 14. For
                        // Mes = 12 the credit lands at row 38, the last slot.
                        Cmp[14 + Mes, 0] = "PCTDE" + Sub.mesp(Mes); Cmp[14 + Mes, 1] = "NUMEROLARGO"; Cmp[14 + Mes, 2] = ""; Cmp[14 + Mes, 3] = "";
                        Cmp[26 + Mes, 0] = "PCTHA" + Sub.mesp(Mes); Cmp[26 + Mes, 1] = "NUMEROLARGO"; Cmp[26 + Mes, 2] = ""; Cmp[26 + Mes, 3] = "";
                    }
                    break;
                case "Region":
                    Cmp = new string[,] { { "Region", "CARACTER", "10", "NO" }, { "Nombre", "CARACTER", "60", "" } };
                    break;
                case "Ciudad":
                    Cmp = new string[,] { { "Ciudad", "CARACTER", "10", "NO" }, { "Nombre", "CARACTER", "60", "" }, { "Region", "CARACTER", "10", "" } };
                    break;
                case "Comuna":
                    Cmp = new string[,] { { "Comuna", "CARACTER", "10", "NO" }, { "Nombre", "CARACTER", "60", "" }, { "Ciudad", "CARACTER", "10", "" } };
                    break;
                case "Clientes":
                    // CRut, CNombreRs, CApPaterno and CApMaterno are the columns that LlenaRs
                    // reads to compose a client's name.
                    Cmp = new string[,] { { "CRut", "ENTERO", "", "NO" }, { "CDv", "CARACTER", "1", "" }, { "CNombreRs", "CARACTER", "100", "" },
                    { "CApPaterno", "CARACTER", "50", "" }, { "CApMaterno", "CARACTER", "50", "" } };
                    break;
                case "Empresas":
                    Cmp = new string[,] { { "EmRut", "ENTERO", "", "NO" }, { "EmDv", "CARACTER", "1", "" }, { "EmNombreRs", "CARACTER", "100", "" },
                    { "EmApPaterno", "CARACTER", "50", "" }, { "EmpMaterno", "CARACTER", "50", "" }, { "EmCtHonxpa", "ENTERO", "", "" },
                    { "EmCtProvee", "ENTERO", "", "" }, { "EmCtIvaRetC", "ENTERO", "", "" }, { "EmCtIvaCre", "ENTERO", "", "" }, { "EmCtIvaIla", "ENTERO", "", "" },
                    { "EmCtClient", "ENTERO", "", "" }, { "EmCtIvaDeb", "ENTERO", "", "" }, { "EmCtCliebo", "ENTERO", "", "" }, { "EmCtVentas", "ENTERO", "", "" } };
                    break;
                case "LibroHonorarios":
                // Both table names share this layout through case fall-through, so a change here
                // alters both tables.
                case "LibroIngresos":
                    Cmp = new string[,] { { "FacRutEmpresa", "ENTERO", "", "NO" }, { "FacMes", "ENTERO", "", "" }, { "FacAno", "ENTERO", "", "" },
                    { "FacRutPro", "ENTERO", "", "" }, { "FacTipoDoc", "ENTERO", "", "" }, { "FacTipoSii", "ENTERO", "", "" }, { "FacAfe", "ENTERO", "", "" },
                    { "FacNumero", "NUMEROLARGO", "", "" }, { "FacFolio", "ENTERO", "", "" }, { "FacFechaEm", "FECHA", "", "" }, { "FacFechaVen", "FECHA", "", "" },
                    { "FacCondPago", "ENTERO", "", "" }, { "FacTotal", "NUMEROLARGO", "", "" }, { "FacRetenc", "NUMEROLARGO", "", "" },
                    { "FacRetpres", "NUMEROLARGO", "", "" }, { "FacAPago", "NUMEROLARGO", "", "" }, { "FacTc", "DECIMAL", "", "" }, { "FacTotalUs", "DECIMAL", "", "" },
                    { "FacGlosa", "CARACTER", "100", "" }, { "FacCuenta", "ENTERO", "", "" }, { "FacCc", "ENTERO", "", "" } };
                    break;
                case "LIBROCOMPRAS":
                case "LIBROVENTAS":
                    Cmp = new string[,] { { "FacRutEmpresa", "ENTERO", "", "NO" }, { "FacMes", "ENTERO", "", "" }, { "FacAno", "ENTERO", "", "" },
                    { "FacRutPro", "ENTERO", "", "" }, { "FacTipoDoc", "ENTERO", "", "" }, { "FacTipoSii", "ENTERO", "", "" }, { "FacAfe", "ENTERO", "", "" },
                    { "FacNumero", "NUMEROLARGO", "", "" }, { "FacFolio", "ENTERO", "", "" }, { "FacFechaEm", "FECHA", "", "" }, { "FacFechaVen", "FECHA", "", "" },
                    { "FacCondPago", "ENTERO", "", "" }, { "FacTotal", "NUMEROLARGO", "", "" }, { "FacIva", "NUMEROLARGO", "", "" },
                    { "FacExento", "NUMEROLARGO", "", "" }, { "FacIvaRet", "NUMEROLARGO", "", "" }, { "FacHarina", "NUMEROLARGO", "", "" },
                    { "FacPetr", "NUMEROLARGO", "", "" }, { "FacTc", "DECIMAL", "", "" }, { "FacTotalUs", "DECIMAL", "", "" },
                    { "FacGlosa", "CARACTER", "100", "" }, { "FacCuenta", "ENTERO", "", "" }, { "FacCc", "ENTERO", "", "" },
                    { "FacIl30", "NUMEROLARGO", "", "" }, { "FacIl25", "NUMEROLARGO", "", "" }, { "FacIl15C", "NUMEROLARGO", "", "" },
                    { "FacIl13", "NUMEROLARGO", "", "" }, { "FacIl18", "NUMEROLARGO", "", "" } };
                    break;
                case "DetalleHonorarios":
                case "DetalleIngresos":
                // Four detail tables share this single layout.
                case "DETALLECOMPRAS":
                case "DETALLEVENTAS":
                    Cmp = new string[,] { { "DetRutEmpresa", "ENTERO", "", "NO" }, { "DetMes", "ENTERO", "", "" }, { "DetAno", "ENTERO", "", "" },
                    { "DetRutPro", "ENTERO", "", "" }, { "DetTipoDoc", "ENTERO", "", "" }, { "DetTipoSii", "ENTERO", "", "" }, { "DetAfec", "ENTERO", "", "" },
                    { "DetNumero", "NUMEROLARGO", "", "" }, { "DetFechaEm", "FECHA", "", "" }, { "DetCuenta", "ENTERO", "", "" }, { "DetCc", "ENTERO", "", "" },
                    { "DetNet", "NUMEROLARGO", "", "" }, { "DetTot", "NUMEROLARGO", "", "" }, { "DetExe", "NUMEROLARGO", "", "" },
                    { "DetRutRef", "ENTERO", "", "" }, { "DetDocRef", "NUMEROLARGO", "", "" } };
                    break;
                case "UltimaCta":
                    // Both UltEmpresa and UltCliente are marked non-nullable.
                    Cmp = new string[,] { { "UltEmpresa", "ENTERO", "", "NO" }, { "UltCliente", "ENTERO", "", "NO" }, { "UltCompra", "ENTERO", "", "" },
                    { "UltVenta", "ENTERO", "", "" }, { "UltHonorarios", "ENTERO", "", "" }, { "UltProveedor", "ENTERO", "", "" },
                    { "UltClieCobrar", "ENTERO", "", "" }, { "UltHonorXpagar", "ENTERO", "", "" }, { "UltIngresos", "ENTERO", "", "" } };
                    break;
                case "Centralizaciones":
                    Cmp = new string[,] { { "CenRutEmpresa", "ENTERO", "", "NO" }, { "CenAño", "ENTERO", "", "" }, { "CenMes", "ENTERO", "", "" },
                    { "CenLibro", "CARACTER", "30", "" }, { "CenComprob", "ENTERO", "", "" } };
                    break;
                case "Comprobantes":
                    Cmp = new string[,] { { "cbtEmpresa", "ENTERO", "", "NO" }, { "cbtAño", "ENTERO", "", "" }, { "cbtTipo", "ENTERO", "", "" },
                    { "cbtNumero", "ENTERO", "", "" }, { "cbtLinea", "ENTERO", "", "" }, { "cbtNombre", "CARACTER", "60", "" },
                    { "cbtGlosaGral", "CARACTER", "100", "" }, { "cbtGlosa", "CARACTER", "100", "" }, { "cbtCuenta", "ENTERO", "", "" },
                    { "cbtCcosto", "ENTERO", "", "" }, { "cbtFechaEmi", "FECHA", "", "" }, { "cbtFechaVen", "FECHA", "", "" },
                    { "cbtDebe", "NUMEROLARGO", "", "" }, { "cbtHaber", "NUMEROLARGO", "", "" }, { "cbtDebeUf", "DECIMAL", "", "" },
                    { "cbtHaberUf", "DECIMAL", "", "" }, { "cbtValorUf", "DECIMAL", "", "" }, { "cbtRut", "ENTERO", "", "" },
                    { "cbtDocum", "NUMEROLARGO", "", "" } };
                    break;
                case "Fut":
                    // The 41 rows are 5 key columns plus 12 months for each of three prefixes.
                    Cmp = new string[41, 4];
                    string[] Claves = { "PctCliente", "PctEmpresa", "PctAño", "PCTCODI", "PCTCCOS" };
                    Subruti Rutina = new Subruti();
                    for (int i = 0; i < Cmp.GetLength(0); i++) {
                        // Las 5 columnas clave y luego PCTDE, PCTHA y PCTPT de los meses 01 a 12.
                        Cmp[i, 0] = i < 5 ? Claves[i] : new string[] { "PCTDE", "PCTHA", "PCTPT" }[(i - 5) / 12] + Rutina.mesp((i - 5) % 12 + 1);
                        // The five keys are ENTERO and every monthly amount is NUMEROLARGO. Only
                        // PctCliente and PctEmpresa, the first two keys, are marked "NO".
                        Cmp[i, 1] = i < 5 ? "ENTERO" : "NUMEROLARGO"; Cmp[i, 2] = ""; Cmp[i, 3] = i < 2 ? "NO" : "";
                    }
                    break;
                case "CentroCosto":
                    Cmp = new string[,] { { "CcCodigo", "ENTERO", "", "NO" }, { "CcNombre", "CARACTER", "50", "" }, { "CcEncargado", "CARACTER", "50", "" },
                    { "CcCorreo", "CARACTER", "50", "" }, { "CcFamCodigo", "ENTERO", "", "" } };
                    break;
            }
            return Cmp;
        }

        //Llenar datos de DataTable faltantes
        public void LlenaRs(ref DataTable Dt, string CampoRut, string CampoRs) {
            // Loads every client once, then for each row of Dt writes the composed client name
            // into CampoRs: CNombreRs, then CApPaterno, then CApMaterno, separated by single
            // spaces.
            DataTable DtClientes = TablaConFiltro(new StringBuilder("Select CRut,CDv,CNombreRs,CApMaterno,CApPaterno from Clientes"), "");
            DataRow[] R;
            StringBuilder Cad = new StringBuilder();
            for (int i = 0; i < Dt.Rows.Count; i++) {
                // The CampoRut value is spliced into a numeric filter, so it must hold a number,
                // or DataTable.Select throws. Rows with no matching client keep their current
                // CampoRs value.
                R = DtClientes.Select("CRut=" + Dt.Rows[i][CampoRut].ToString());
                if (R.Length > 0) {
                    Cad = new StringBuilder(R[0]["CNombreRs"].ToString().Trim());
                    // Blank surnames are skipped so no extra spaces appear. For example, a name
                    // "Comercial Sur" with both surnames empty stays "Comercial Sur".
                    if (R[0]["CApPaterno"].ToString().Trim().Length > 0) {
                        Cad.Append(" " + R[0]["CApPaterno"].ToString().Trim());
                    }
                    if (R[0]["CApMaterno"].ToString().Trim().Length > 0) {
                        Cad.Append(" " + R[0]["CApMaterno"].ToString().Trim());
                    }
                    Dt.Rows[i][CampoRs] = Cad.ToString();
                }
            }
        }
        //Llenar datos de DataTable faltantes
        public string LlenaRs(ref DataTable Dt, string Rut) {
            // Composes the name the same way as the other overload, but against a table the caller
            // already loaded. That table must carry CRut, CNombreRs, CApPaterno and CApMaterno. A
            // Rut with no match yields "No existe".
            StringBuilder Cad = new StringBuilder();
            // Rut is spliced into the filter as a number, so it must be numeric text.
            DataRow[] R = Dt.Select("CRut=" + Rut);
            if (R.Length > 0) {
                Cad.Append( R[0]["CNombreRs"].ToString().Trim());
                if (R[0]["CApPaterno"].ToString().Trim().Length > 0) {
                    Cad.Append(" " + R[0]["CApPaterno"].ToString().Trim());
                }
                if (R[0]["CApMaterno"].ToString().Trim().Length > 0) {
                    Cad.Append(" " + R[0]["CApMaterno"].ToString().Trim());
                }
                
            } else { Cad.Append("No existe"); }
            return Cad.ToString();
        }

        //Llenar Nombre cuentas DataTable faltantes
        public void LlenaCtaCc(ref DataTable Dt, string CampoCtaCc, string CampoNombre, Boolean Cta) {
            // Cta selects the source. True reads PLCUENT, matches PCTCODI and fills from PCTNOMB.
            // False reads CentroCosto, matches CcCodigo and fills from CcNombre. The source is
            // loaded once and each Dt row is then looked up in memory.
            string BaseDatos = "";
            if (Cta) { BaseDatos = Tablas.PLCUENT.ToString(); } else { BaseDatos = Tablas.CentroCosto.ToString(); }
            DataTable DtLocal = TablaConFiltro(new StringBuilder("Select * from " + BaseDatos), "");
            DataRow[] R;
            for (int i = 0; i < Dt.Rows.Count; i++) {
                // The code value is spliced into a numeric filter, so it must hold a number. Rows
                // without a match keep their current name value.
                if (Cta) { R = DtLocal.Select("PCTCODI=" + Dt.Rows[i][CampoCtaCc].ToString()); } else { R = DtLocal.Select("CcCodigo=" + Dt.Rows[i][CampoCtaCc].ToString()); }
                if (R.Length > 0) {
                    if (Cta) { Dt.Rows[i][CampoNombre] = R[0]["PCTNOMB"].ToString().Trim(); }
                    else { Dt.Rows[i][CampoNombre] = R[0]["CcNombre"].ToString().Trim(); }
                }
            }
        }

        //Llenar Nombre cuentas DataTable faltantes Desde Dbf
        public void LlenaCtaCc(ref DataTable Dt, string CampoCtaCc, string CampoNombre, Boolean Cta,Boolean Dbf) {
            // Fills names like the four-argument overload, but the sources come from
            // ClassPlanCuentas and ClassCcosto. With Dbf true, the cost-center source is matched
            // on COSCODI and read from COSNOMB instead of CcCodigo and CcNombre.
            DataTable DtLocal=new DataTable();
            if (Cta) { 
                // Dbf also goes to the ClassPlanCuentas constructor, so the account source depends
                // on it too. The account columns PCTCODI and PCTNOMB stay the same either way.
                ClassPlanCuentas Cl = new ClassPlanCuentas(Dbf);
                Cl.Recupera();
                DtLocal = Cl.c_DtPlcuents;
            } else {
                ClassCcosto Cl = new ClassCcosto();
                // C_Tabla is set before either retrieval call runs.
                Cl.C_Tabla = Tablas.CentroCosto.ToString();
                
                if (Dbf) { Cl.RecuperaDbf(); DtLocal = Cl.CcDbf_; } else { DtLocal = Cl.RecuperaToda(false); }
            }
            DataRow[] R;
            for (int i = 0; i < Dt.Rows.Count; i++) {
                if (Cta) { R = DtLocal.Select("PCTCODI=" + Dt.Rows[i][CampoCtaCc].ToString()); } else { if (Dbf) { R = DtLocal.Select("COSCODI=" + Dt.Rows[i][CampoCtaCc].ToString()); } else { R = DtLocal.Select("CcCodigo=" + Dt.Rows[i][CampoCtaCc].ToString()); } } // desde base
                if (R.Length > 0) {
                    if (Cta) { Dt.Rows[i][CampoNombre] = R[0]["PCTNOMB"].ToString().Trim(); } else {
                        if (Dbf) { Dt.Rows[i][CampoNombre] = R[0]["COSNOMB"].ToString().Trim(); } else { Dt.Rows[i][CampoNombre] = R[0]["CcNombre"].ToString().Trim(); }
                    }
                }
            }
        }
        /// <summary>
        /// Strips dots, hyphens, spaces and commas from a formatted RUT and drops its last
        /// character, the check digit. Example: "12.345.678-9" becomes "123456789", and "12345678"
        /// is returned. An input left empty after stripping makes Substring throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public string RutCondig(string RutC) {
            RutC = RutC.Replace(".", "").Replace("-", "").Replace(" ", "").Replace(",", "");
            return RutC.Substring(0, RutC.Length - 1);
        }
        /// <summary>
        /// Appends Nvo to a comma-separated message. Example: Msj("", "A") gives "A" and Msj("A",
        /// "B") gives "A, B". A whitespace-only Txt is kept with no separator added, so Msj(" ",
        /// "B") gives " B".
        /// </summary>
        public string Msj(string Txt, string Nvo) {
            StringBuilder Sb = new StringBuilder( Txt);
            if (Sb.ToString().Trim().Length >0) {
                Sb.Append(", ");
            }
            return Sb.Append(Nvo).ToString();
        }
    }
}
