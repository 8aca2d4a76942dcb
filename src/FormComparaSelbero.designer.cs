namespace Indices_Selbero
{
    partial class FormComparaSelbero
    {
        /// <summary>
        /// Variable del diseñador requerida.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpiar los recursos que se estén utilizando.
        /// </summary>
        /// <param name="disposing">true si los recursos administrados se deben descartar; false en caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código generado por el Diseñador de Windows Forms

        /// <summary>
        /// Método necesario para admitir el Diseñador. No se puede modificar
        /// el contenido de este método con el editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.texArchivo = new System.Windows.Forms.TextBox();
            this.btnBuscar = new System.Windows.Forms.Button();
            this.btnSalir = new System.Windows.Forms.Button();
            this.btnExcel = new System.Windows.Forms.Button();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.lblCarpeta = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.texAño = new System.Windows.Forms.TextBox();
            this.texMes = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage8 = new System.Windows.Forms.TabPage();
            this.BtnExcelStk = new System.Windows.Forms.Button();
            this.dataGridView2 = new System.Windows.Forms.DataGridView();
            this.tabPage9 = new System.Windows.Forms.TabPage();
            this.btnCostoStore = new System.Windows.Forms.Button();
            this.dataGridView3 = new System.Windows.Forms.DataGridView();
            this.tabPage10 = new System.Windows.Forms.TabPage();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioConStock = new System.Windows.Forms.RadioButton();
            this.label32 = new System.Windows.Forms.Label();
            this.texCantProd = new System.Windows.Forms.TextBox();
            this.label31 = new System.Windows.Forms.Label();
            this.btnMostrarEstad = new System.Windows.Forms.Button();
            this.label30 = new System.Windows.Forms.Label();
            this.ComboTipoEstad = new System.Windows.Forms.ComboBox();
            this.BtnExcelEstad = new System.Windows.Forms.Button();
            this.dataGridView12 = new System.Windows.Forms.DataGridView();
            this.tabPage16 = new System.Windows.Forms.TabPage();
            this.btnVerCosto = new System.Windows.Forms.Button();
            this.btnBuscarSalidas = new System.Windows.Forms.Button();
            this.texArchSalida = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.btnBuscarIngreso = new System.Windows.Forms.Button();
            this.texArchIngreso = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl2.SuspendLayout();
            this.tabPage8.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).BeginInit();
            this.tabPage9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).BeginInit();
            this.tabPage10.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView12)).BeginInit();
            this.SuspendLayout();
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(768, 16);
            this.button1.Margin = new System.Windows.Forms.Padding(4);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 28);
            this.button1.TabIndex = 1;
            this.button1.Text = "Ver";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(24, 68);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 17);
            this.label1.TabIndex = 2;
            this.label1.Text = "Archivo";
            this.label1.Click += new System.EventHandler(this.label1_Click);
            // 
            // texArchivo
            // 
            this.texArchivo.Location = new System.Drawing.Point(108, 59);
            this.texArchivo.Margin = new System.Windows.Forms.Padding(4);
            this.texArchivo.Name = "texArchivo";
            this.texArchivo.Size = new System.Drawing.Size(467, 22);
            this.texArchivo.TabIndex = 3;
            // 
            // btnBuscar
            // 
            this.btnBuscar.Location = new System.Drawing.Point(585, 53);
            this.btnBuscar.Margin = new System.Windows.Forms.Padding(4);
            this.btnBuscar.Name = "btnBuscar";
            this.btnBuscar.Size = new System.Drawing.Size(65, 28);
            this.btnBuscar.TabIndex = 4;
            this.btnBuscar.Text = "Buscar";
            this.btnBuscar.UseVisualStyleBackColor = true;
            this.btnBuscar.Click += new System.EventHandler(this.btnBuscar_Click);
            // 
            // btnSalir
            // 
            this.btnSalir.Location = new System.Drawing.Point(904, 16);
            this.btnSalir.Margin = new System.Windows.Forms.Padding(4);
            this.btnSalir.Name = "btnSalir";
            this.btnSalir.Size = new System.Drawing.Size(100, 28);
            this.btnSalir.TabIndex = 5;
            this.btnSalir.Text = "Salir";
            this.btnSalir.UseVisualStyleBackColor = true;
            this.btnSalir.Click += new System.EventHandler(this.btnSalir_Click);
            // 
            // btnExcel
            // 
            this.btnExcel.Location = new System.Drawing.Point(1033, 16);
            this.btnExcel.Margin = new System.Windows.Forms.Padding(4);
            this.btnExcel.Name = "btnExcel";
            this.btnExcel.Size = new System.Drawing.Size(100, 28);
            this.btnExcel.TabIndex = 6;
            this.btnExcel.Text = "A Excel";
            this.btnExcel.UseVisualStyleBackColor = true;
            // 
            // lblCarpeta
            // 
            this.lblCarpeta.AutoSize = true;
            this.lblCarpeta.Location = new System.Drawing.Point(683, 62);
            this.lblCarpeta.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblCarpeta.Name = "lblCarpeta";
            this.lblCarpeta.Size = new System.Drawing.Size(46, 17);
            this.lblCarpeta.TabIndex = 7;
            this.lblCarpeta.Text = "label2";
            this.lblCarpeta.Visible = false;
            this.lblCarpeta.Click += new System.EventHandler(this.lblCarpeta_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(447, -2);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 17);
            this.label3.TabIndex = 13;
            this.label3.Text = "Año";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(379, -1);
            this.label4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 17);
            this.label4.TabIndex = 12;
            this.label4.Text = "Mes";
            // 
            // texAño
            // 
            this.texAño.Location = new System.Drawing.Point(436, 18);
            this.texAño.Margin = new System.Windows.Forms.Padding(4);
            this.texAño.Name = "texAño";
            this.texAño.Size = new System.Drawing.Size(44, 22);
            this.texAño.TabIndex = 11;
            this.texAño.TextChanged += new System.EventHandler(this.texAño_TextChanged);
            // 
            // texMes
            // 
            this.texMes.Location = new System.Drawing.Point(369, 18);
            this.texMes.Margin = new System.Windows.Forms.Padding(4);
            this.texMes.Name = "texMes";
            this.texMes.Size = new System.Drawing.Size(44, 22);
            this.texMes.TabIndex = 10;
            this.texMes.TextChanged += new System.EventHandler(this.texMes_TextChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(13, 111);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1336, 629);
            this.tabControl1.TabIndex = 15;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tabControl2);
            this.tabPage2.Controls.Add(this.btnVerCosto);
            this.tabPage2.Controls.Add(this.btnBuscarSalidas);
            this.tabPage2.Controls.Add(this.texArchSalida);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Controls.Add(this.btnBuscarIngreso);
            this.tabPage2.Controls.Add(this.texArchIngreso);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Location = new System.Drawing.Point(4, 25);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage2.Size = new System.Drawing.Size(1328, 600);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "TStore";
            this.tabPage2.UseVisualStyleBackColor = true;
            this.tabPage2.Enter += new System.EventHandler(this.tabPage2_Enter);
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage8);
            this.tabControl2.Controls.Add(this.tabPage9);
            this.tabControl2.Controls.Add(this.tabPage10);
            this.tabControl2.Controls.Add(this.tabPage16);
            this.tabControl2.Location = new System.Drawing.Point(8, 76);
            this.tabControl2.Margin = new System.Windows.Forms.Padding(4);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(1312, 516);
            this.tabControl2.TabIndex = 12;
            // 
            // tabPage8
            // 
            this.tabPage8.Controls.Add(this.BtnExcelStk);
            this.tabPage8.Controls.Add(this.dataGridView2);
            this.tabPage8.Location = new System.Drawing.Point(4, 25);
            this.tabPage8.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage8.Name = "tabPage8";
            this.tabPage8.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage8.Size = new System.Drawing.Size(1304, 487);
            this.tabPage8.TabIndex = 0;
            this.tabPage8.Text = "tabPage8";
            this.tabPage8.UseVisualStyleBackColor = true;
            // 
            // BtnExcelStk
            // 
            this.BtnExcelStk.Location = new System.Drawing.Point(1056, 33);
            this.BtnExcelStk.Margin = new System.Windows.Forms.Padding(4);
            this.BtnExcelStk.Name = "BtnExcelStk";
            this.BtnExcelStk.Size = new System.Drawing.Size(100, 28);
            this.BtnExcelStk.TabIndex = 7;
            this.BtnExcelStk.Text = "A Excel";
            this.BtnExcelStk.UseVisualStyleBackColor = true;
            this.BtnExcelStk.Click += new System.EventHandler(this.BtnExcelStk_Click);
            // 
            // dataGridView2
            // 
            this.dataGridView2.AllowUserToAddRows = false;
            this.dataGridView2.AllowUserToDeleteRows = false;
            this.dataGridView2.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView2.Location = new System.Drawing.Point(35, 49);
            this.dataGridView2.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView2.Name = "dataGridView2";
            this.dataGridView2.RowHeadersVisible = false;
            this.dataGridView2.Size = new System.Drawing.Size(971, 252);
            this.dataGridView2.TabIndex = 0;
            this.dataGridView2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView2_CellClick_1);
            // 
            // tabPage9
            // 
            this.tabPage9.Controls.Add(this.btnCostoStore);
            this.tabPage9.Controls.Add(this.dataGridView3);
            this.tabPage9.Location = new System.Drawing.Point(4, 25);
            this.tabPage9.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage9.Name = "tabPage9";
            this.tabPage9.Padding = new System.Windows.Forms.Padding(4);
            this.tabPage9.Size = new System.Drawing.Size(1304, 487);
            this.tabPage9.TabIndex = 1;
            this.tabPage9.Text = "tabPage9";
            this.tabPage9.UseVisualStyleBackColor = true;
            // 
            // btnCostoStore
            // 
            this.btnCostoStore.Location = new System.Drawing.Point(1023, 123);
            this.btnCostoStore.Margin = new System.Windows.Forms.Padding(4);
            this.btnCostoStore.Name = "btnCostoStore";
            this.btnCostoStore.Size = new System.Drawing.Size(100, 28);
            this.btnCostoStore.TabIndex = 8;
            this.btnCostoStore.Text = "A Excel";
            this.btnCostoStore.UseVisualStyleBackColor = true;
            this.btnCostoStore.Click += new System.EventHandler(this.btnCostoStore_Click);
            // 
            // dataGridView3
            // 
            this.dataGridView3.AllowUserToAddRows = false;
            this.dataGridView3.AllowUserToDeleteRows = false;
            this.dataGridView3.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView3.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView3.Location = new System.Drawing.Point(24, 21);
            this.dataGridView3.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView3.Name = "dataGridView3";
            this.dataGridView3.RowHeadersVisible = false;
            this.dataGridView3.Size = new System.Drawing.Size(971, 252);
            this.dataGridView3.TabIndex = 1;
            this.dataGridView3.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView3_CellContentClick);
            // 
            // tabPage10
            // 
            this.tabPage10.Controls.Add(this.radioButton2);
            this.tabPage10.Controls.Add(this.radioConStock);
            this.tabPage10.Controls.Add(this.label32);
            this.tabPage10.Controls.Add(this.texCantProd);
            this.tabPage10.Controls.Add(this.label31);
            this.tabPage10.Controls.Add(this.btnMostrarEstad);
            this.tabPage10.Controls.Add(this.label30);
            this.tabPage10.Controls.Add(this.ComboTipoEstad);
            this.tabPage10.Controls.Add(this.BtnExcelEstad);
            this.tabPage10.Controls.Add(this.dataGridView12);
            this.tabPage10.Location = new System.Drawing.Point(4, 25);
            this.tabPage10.Margin = new System.Windows.Forms.Padding(4);
            this.tabPage10.Name = "tabPage10";
            this.tabPage10.Size = new System.Drawing.Size(1304, 487);
            this.tabPage10.TabIndex = 2;
            this.tabPage10.Text = "Estadisticas";
            this.tabPage10.UseVisualStyleBackColor = true;
            this.tabPage10.Click += new System.EventHandler(this.tabPage10_Click);
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Location = new System.Drawing.Point(683, 15);
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size(69, 21);
            this.radioButton2.TabIndex = 85;
            this.radioButton2.Text = "Todos";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioConStock
            // 
            this.radioConStock.AutoSize = true;
            this.radioConStock.Checked = true;
            this.radioConStock.Location = new System.Drawing.Point(556, 14);
            this.radioConStock.Name = "radioConStock";
            this.radioConStock.Size = new System.Drawing.Size(121, 21);
            this.radioConStock.TabIndex = 84;
            this.radioConStock.TabStop = true;
            this.radioConStock.Text = "Solo con stock";
            this.radioConStock.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new System.Drawing.Point(464, 11);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(61, 17);
            this.label32.TabIndex = 83;
            this.label32.Text = "articulos";
            // 
            // texCantProd
            // 
            this.texCantProd.Location = new System.Drawing.Point(413, 10);
            this.texCantProd.Margin = new System.Windows.Forms.Padding(4);
            this.texCantProd.Name = "texCantProd";
            this.texCantProd.Size = new System.Drawing.Size(44, 22);
            this.texCantProd.TabIndex = 82;
            this.texCantProd.Text = "50";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(351, 11);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(64, 17);
            this.label31.TabIndex = 81;
            this.label31.Text = "Primeros";
            // 
            // btnMostrarEstad
            // 
            this.btnMostrarEstad.Location = new System.Drawing.Point(1092, 8);
            this.btnMostrarEstad.Margin = new System.Windows.Forms.Padding(4);
            this.btnMostrarEstad.Name = "btnMostrarEstad";
            this.btnMostrarEstad.Size = new System.Drawing.Size(100, 28);
            this.btnMostrarEstad.TabIndex = 80;
            this.btnMostrarEstad.Text = "Mostrar";
            this.btnMostrarEstad.UseVisualStyleBackColor = true;
            this.btnMostrarEstad.Click += new System.EventHandler(this.btnMostrarEstad_Click);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(20, 8);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(76, 17);
            this.label30.TabIndex = 79;
            this.label30.Text = "Tipo Estad";
            // 
            // ComboTipoEstad
            // 
            this.ComboTipoEstad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.ComboTipoEstad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ComboTipoEstad.FormattingEnabled = true;
            this.ComboTipoEstad.Location = new System.Drawing.Point(114, 8);
            this.ComboTipoEstad.Margin = new System.Windows.Forms.Padding(4);
            this.ComboTipoEstad.Name = "ComboTipoEstad";
            this.ComboTipoEstad.Size = new System.Drawing.Size(230, 24);
            this.ComboTipoEstad.TabIndex = 78;
            // 
            // BtnExcelEstad
            // 
            this.BtnExcelEstad.Location = new System.Drawing.Point(1200, 4);
            this.BtnExcelEstad.Margin = new System.Windows.Forms.Padding(4);
            this.BtnExcelEstad.Name = "BtnExcelEstad";
            this.BtnExcelEstad.Size = new System.Drawing.Size(100, 28);
            this.BtnExcelEstad.TabIndex = 9;
            this.BtnExcelEstad.Text = "A Excel";
            this.BtnExcelEstad.UseVisualStyleBackColor = true;
            this.BtnExcelEstad.Click += new System.EventHandler(this.BtnExcelEstad_Click);
            // 
            // dataGridView12
            // 
            this.dataGridView12.AllowUserToAddRows = false;
            this.dataGridView12.AllowUserToDeleteRows = false;
            this.dataGridView12.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dataGridView12.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView12.Location = new System.Drawing.Point(20, 69);
            this.dataGridView12.Margin = new System.Windows.Forms.Padding(4);
            this.dataGridView12.Name = "dataGridView12";
            this.dataGridView12.RowHeadersVisible = false;
            this.dataGridView12.Size = new System.Drawing.Size(1280, 400);
            this.dataGridView12.TabIndex = 1;
            // 
            // tabPage16
            // 
            this.tabPage16.Location = new System.Drawing.Point(4, 25);
            this.tabPage16.Name = "tabPage16";
            this.tabPage16.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage16.Size = new System.Drawing.Size(1304, 487);
            this.tabPage16.TabIndex = 3;
            this.tabPage16.Text = "tabPage16";
            this.tabPage16.UseVisualStyleBackColor = true;
            // 
            // btnVerCosto
            // 
            this.btnVerCosto.Location = new System.Drawing.Point(964, 21);
            this.btnVerCosto.Margin = new System.Windows.Forms.Padding(4);
            this.btnVerCosto.Name = "btnVerCosto";
            this.btnVerCosto.Size = new System.Drawing.Size(100, 28);
            this.btnVerCosto.TabIndex = 11;
            this.btnVerCosto.Text = "Mostrar";
            this.btnVerCosto.UseVisualStyleBackColor = true;
            this.btnVerCosto.Click += new System.EventHandler(this.btnVerCosto_Click);
            // 
            // btnBuscarSalidas
            // 
            this.btnBuscarSalidas.Location = new System.Drawing.Point(722, 44);
            this.btnBuscarSalidas.Margin = new System.Windows.Forms.Padding(4);
            this.btnBuscarSalidas.Name = "btnBuscarSalidas";
            this.btnBuscarSalidas.Size = new System.Drawing.Size(65, 28);
            this.btnBuscarSalidas.TabIndex = 10;
            this.btnBuscarSalidas.Text = "Buscar";
            this.btnBuscarSalidas.UseVisualStyleBackColor = true;
            this.btnBuscarSalidas.Click += new System.EventHandler(this.btnBuscarSalidas_Click);
            // 
            // texArchSalida
            // 
            this.texArchSalida.Location = new System.Drawing.Point(245, 49);
            this.texArchSalida.Margin = new System.Windows.Forms.Padding(4);
            this.texArchSalida.Name = "texArchSalida";
            this.texArchSalida.Size = new System.Drawing.Size(467, 22);
            this.texArchSalida.TabIndex = 9;
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(99, 54);
            this.label19.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(108, 17);
            this.label19.TabIndex = 8;
            this.label19.Text = "Arch. productos";
            // 
            // btnBuscarIngreso
            // 
            this.btnBuscarIngreso.Location = new System.Drawing.Point(722, 11);
            this.btnBuscarIngreso.Margin = new System.Windows.Forms.Padding(4);
            this.btnBuscarIngreso.Name = "btnBuscarIngreso";
            this.btnBuscarIngreso.Size = new System.Drawing.Size(65, 28);
            this.btnBuscarIngreso.TabIndex = 7;
            this.btnBuscarIngreso.Text = "Buscar";
            this.btnBuscarIngreso.UseVisualStyleBackColor = true;
            this.btnBuscarIngreso.Click += new System.EventHandler(this.btnBuscarIngreso_Click);
            // 
            // texArchIngreso
            // 
            this.texArchIngreso.Location = new System.Drawing.Point(245, 16);
            this.texArchIngreso.Margin = new System.Windows.Forms.Padding(4);
            this.texArchIngreso.Name = "texArchIngreso";
            this.texArchIngreso.Size = new System.Drawing.Size(467, 22);
            this.texArchIngreso.TabIndex = 6;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(99, 21);
            this.label18.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(87, 17);
            this.label18.TabIndex = 5;
            this.label18.Text = "Arch. ventas";
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(1033, 54);
            this.button2.Margin = new System.Windows.Forms.Padding(4);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 28);
            this.button2.TabIndex = 16;
            this.button2.Text = "A Excel Ts";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // FormComparaSelbero
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1365, 753);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.texAño);
            this.Controls.Add(this.texMes);
            this.Controls.Add(this.lblCarpeta);
            this.Controls.Add(this.btnExcel);
            this.Controls.Add(this.btnSalir);
            this.Controls.Add(this.btnBuscar);
            this.Controls.Add(this.texArchivo);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "FormComparaSelbero";
            this.Text = "FormComparaSelbero";
            this.Load += new System.EventHandler(this.FormComparaSelbero_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabControl2.ResumeLayout(false);
            this.tabPage8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView2)).EndInit();
            this.tabPage9.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView3)).EndInit();
            this.tabPage10.ResumeLayout(false);
            this.tabPage10.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView12)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox texArchivo;
        private System.Windows.Forms.Button btnBuscar;
        private System.Windows.Forms.Button btnSalir;
        private System.Windows.Forms.Button btnExcel;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Label lblCarpeta;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox texAño;
        private System.Windows.Forms.TextBox texMes;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.DataGridView dataGridView2;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TabControl tabControl2;
        private System.Windows.Forms.TabPage tabPage8;
        private System.Windows.Forms.TabPage tabPage9;
        private System.Windows.Forms.Button btnVerCosto;
        private System.Windows.Forms.Button btnBuscarSalidas;
        private System.Windows.Forms.TextBox texArchSalida;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Button btnBuscarIngreso;
        private System.Windows.Forms.TextBox texArchIngreso;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button BtnExcelStk;
        private System.Windows.Forms.DataGridView dataGridView3;
        private System.Windows.Forms.Button btnCostoStore;
        private System.Windows.Forms.TabPage tabPage10;
        private System.Windows.Forms.Button BtnExcelEstad;
        private System.Windows.Forms.DataGridView dataGridView12;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.ComboBox ComboTipoEstad;
        private System.Windows.Forms.Button btnMostrarEstad;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox texCantProd;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioConStock;
        private System.Windows.Forms.TabPage tabPage16;
    }
}
