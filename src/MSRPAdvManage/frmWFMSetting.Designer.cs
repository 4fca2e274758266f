namespace IXVOTEC.MSRP.MSRPExcManage.MSRPAdvManage
{
    partial class frmWFMSetting
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmWFMSetting));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tlpDugFaceSetting = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.picDesignTunnelSymbol = new System.Windows.Forms.PictureBox();
            this.btnDesignTunnelSymbol = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.picConstructTunnelSymbol = new System.Windows.Forms.PictureBox();
            this.btnConstructTunnelSymbol = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.picDugBasePointSymbol = new System.Windows.Forms.PictureBox();
            this.btnDugBasePointSymbol = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.picMeasurePointSymbol = new System.Windows.Forms.PictureBox();
            this.picDugLogTunnelSymbol = new System.Windows.Forms.PictureBox();
            this.picTunnelVertexSymbol = new System.Windows.Forms.PictureBox();
            this.btnMeasurePointSymbol = new System.Windows.Forms.Button();
            this.btnDugLogTunnelSymbol = new System.Windows.Forms.Button();
            this.btnTunnelVertexSymbol = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.picDugFaceNameSymbol = new System.Windows.Forms.PictureBox();
            this.btnDugFaceNameSymbol = new System.Windows.Forms.Button();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tlpCoalFaceSetting = new System.Windows.Forms.TableLayoutPanel();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.picCoalFaceSymbol = new System.Windows.Forms.PictureBox();
            this.picCoalGolfSymbol = new System.Windows.Forms.PictureBox();
            this.picCoalStopLineSymbol = new System.Windows.Forms.PictureBox();
            this.picCoalCutLineSymbol = new System.Windows.Forms.PictureBox();
            this.picCoalFaceNameSymbol = new System.Windows.Forms.PictureBox();
            this.picCoalGolfNameSymbol = new System.Windows.Forms.PictureBox();
            this.btnCoalFaceSymbol = new System.Windows.Forms.Button();
            this.btnCoalGolfSymbol = new System.Windows.Forms.Button();
            this.btnCoalStopLineSymbol = new System.Windows.Forms.Button();
            this.btnCoalCutLineSymbol = new System.Windows.Forms.Button();
            this.btnCoalFaceNameSymbol = new System.Windows.Forms.Button();
            this.btnCoalGolfNameSymbol = new System.Windows.Forms.Button();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.tlpFilterSetting = new System.Windows.Forms.TableLayoutPanel();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.txtDugFaceDisplayFilter = new System.Windows.Forms.TextBox();
            this.txtDugLogDisplayFilter = new System.Windows.Forms.TextBox();
            this.txtMeasureLogDisplayFilter = new System.Windows.Forms.TextBox();
            this.txtCoalFaceDisplayFilter = new System.Windows.Forms.TextBox();
            this.txtCoalLogDisplayFilter = new System.Windows.Forms.TextBox();
            this.chkSaveDugFace = new System.Windows.Forms.CheckBox();
            this.chkSaveDugLog = new System.Windows.Forms.CheckBox();
            this.chkSaveMeasureLog = new System.Windows.Forms.CheckBox();
            this.chkSaveCoalFace = new System.Windows.Forms.CheckBox();
            this.chkSaveCoalLog = new System.Windows.Forms.CheckBox();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tlpDugFaceSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDesignTunnelSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picConstructTunnelSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDugBasePointSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMeasurePointSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDugLogTunnelSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTunnelVertexSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDugFaceNameSymbol)).BeginInit();
            this.tabPage2.SuspendLayout();
            this.tlpCoalFaceSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalFaceSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalGolfSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalStopLineSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalCutLineSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalFaceNameSymbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalGolfNameSymbol)).BeginInit();
            this.tabPage3.SuspendLayout();
            this.tlpFilterSetting.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
            this.splitContainer1.Panel2.Controls.Add(this.btnOK);
            this.splitContainer1.Size = new System.Drawing.Size(440, 328);
            this.splitContainer1.SplitterDistance = 277;
            this.splitContainer1.TabIndex = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(440, 277);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.tlpDugFaceSetting);
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(432, 252);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "掘进面维护相关显示";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tlpDugFaceSetting
            // 
            this.tlpDugFaceSetting.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpDugFaceSetting.ColumnCount = 3;
            this.tlpDugFaceSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tlpDugFaceSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpDugFaceSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpDugFaceSetting.Controls.Add(this.label1, 0, 0);
            this.tlpDugFaceSetting.Controls.Add(this.picDesignTunnelSymbol, 1, 0);
            this.tlpDugFaceSetting.Controls.Add(this.btnDesignTunnelSymbol, 2, 0);
            this.tlpDugFaceSetting.Controls.Add(this.label2, 0, 1);
            this.tlpDugFaceSetting.Controls.Add(this.picConstructTunnelSymbol, 1, 1);
            this.tlpDugFaceSetting.Controls.Add(this.btnConstructTunnelSymbol, 2, 1);
            this.tlpDugFaceSetting.Controls.Add(this.label3, 0, 2);
            this.tlpDugFaceSetting.Controls.Add(this.picDugBasePointSymbol, 1, 2);
            this.tlpDugFaceSetting.Controls.Add(this.btnDugBasePointSymbol, 2, 2);
            this.tlpDugFaceSetting.Controls.Add(this.label4, 0, 3);
            this.tlpDugFaceSetting.Controls.Add(this.label5, 0, 4);
            this.tlpDugFaceSetting.Controls.Add(this.label6, 0, 5);
            this.tlpDugFaceSetting.Controls.Add(this.picMeasurePointSymbol, 1, 3);
            this.tlpDugFaceSetting.Controls.Add(this.picDugLogTunnelSymbol, 1, 4);
            this.tlpDugFaceSetting.Controls.Add(this.picTunnelVertexSymbol, 1, 5);
            this.tlpDugFaceSetting.Controls.Add(this.btnMeasurePointSymbol, 2, 3);
            this.tlpDugFaceSetting.Controls.Add(this.btnDugLogTunnelSymbol, 2, 4);
            this.tlpDugFaceSetting.Controls.Add(this.btnTunnelVertexSymbol, 2, 5);
            this.tlpDugFaceSetting.Controls.Add(this.label7, 0, 6);
            this.tlpDugFaceSetting.Controls.Add(this.picDugFaceNameSymbol, 1, 6);
            this.tlpDugFaceSetting.Controls.Add(this.btnDugFaceNameSymbol, 2, 6);
            this.tlpDugFaceSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpDugFaceSetting.Location = new System.Drawing.Point(3, 3);
            this.tlpDugFaceSetting.Name = "tlpDugFaceSetting";
            this.tlpDugFaceSetting.RowCount = 7;
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpDugFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
            this.tlpDugFaceSetting.Size = new System.Drawing.Size(426, 246);
            this.tlpDugFaceSetting.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(4, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "设计巷道显示符号";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picDesignTunnelSymbol
            // 
            this.picDesignTunnelSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picDesignTunnelSymbol.Location = new System.Drawing.Point(165, 4);
            this.picDesignTunnelSymbol.Name = "picDesignTunnelSymbol";
            this.picDesignTunnelSymbol.Size = new System.Drawing.Size(206, 28);
            this.picDesignTunnelSymbol.TabIndex = 1;
            this.picDesignTunnelSymbol.TabStop = false;
            // 
            // btnDesignTunnelSymbol
            // 
            this.btnDesignTunnelSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDesignTunnelSymbol.Location = new System.Drawing.Point(378, 6);
            this.btnDesignTunnelSymbol.Name = "btnDesignTunnelSymbol";
            this.btnDesignTunnelSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnDesignTunnelSymbol.TabIndex = 2;
            this.btnDesignTunnelSymbol.Text = "...";
            this.btnDesignTunnelSymbol.UseVisualStyleBackColor = true;
            this.btnDesignTunnelSymbol.Click += new System.EventHandler(this.btnDesignTunnelSymbol_Click);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(4, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(154, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "施工巷道显示符号";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picConstructTunnelSymbol
            // 
            this.picConstructTunnelSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picConstructTunnelSymbol.Location = new System.Drawing.Point(165, 39);
            this.picConstructTunnelSymbol.Name = "picConstructTunnelSymbol";
            this.picConstructTunnelSymbol.Size = new System.Drawing.Size(206, 28);
            this.picConstructTunnelSymbol.TabIndex = 4;
            this.picConstructTunnelSymbol.TabStop = false;
            // 
            // btnConstructTunnelSymbol
            // 
            this.btnConstructTunnelSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConstructTunnelSymbol.Location = new System.Drawing.Point(378, 41);
            this.btnConstructTunnelSymbol.Name = "btnConstructTunnelSymbol";
            this.btnConstructTunnelSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnConstructTunnelSymbol.TabIndex = 5;
            this.btnConstructTunnelSymbol.Text = "...";
            this.btnConstructTunnelSymbol.UseVisualStyleBackColor = true;
            this.btnConstructTunnelSymbol.Click += new System.EventHandler(this.btnConstructTunnelSymbol_Click);
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(4, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(154, 12);
            this.label3.TabIndex = 6;
            this.label3.Text = "掘进基点显示符号";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picDugBasePointSymbol
            // 
            this.picDugBasePointSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picDugBasePointSymbol.Location = new System.Drawing.Point(165, 74);
            this.picDugBasePointSymbol.Name = "picDugBasePointSymbol";
            this.picDugBasePointSymbol.Size = new System.Drawing.Size(206, 28);
            this.picDugBasePointSymbol.TabIndex = 7;
            this.picDugBasePointSymbol.TabStop = false;
            // 
            // btnDugBasePointSymbol
            // 
            this.btnDugBasePointSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDugBasePointSymbol.Location = new System.Drawing.Point(378, 76);
            this.btnDugBasePointSymbol.Name = "btnDugBasePointSymbol";
            this.btnDugBasePointSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnDugBasePointSymbol.TabIndex = 8;
            this.btnDugBasePointSymbol.Text = "...";
            this.btnDugBasePointSymbol.UseVisualStyleBackColor = true;
            this.btnDugBasePointSymbol.Click += new System.EventHandler(this.btnDugBasePointSymbol_Click);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(4, 117);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(154, 12);
            this.label4.TabIndex = 9;
            this.label4.Text = "巷道测量点显示符号";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(4, 152);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(154, 12);
            this.label5.TabIndex = 10;
            this.label5.Text = "已经掘进巷道显示符号";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(4, 187);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(154, 12);
            this.label6.TabIndex = 11;
            this.label6.Text = "巷道结点显示符号";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picMeasurePointSymbol
            // 
            this.picMeasurePointSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picMeasurePointSymbol.Location = new System.Drawing.Point(165, 109);
            this.picMeasurePointSymbol.Name = "picMeasurePointSymbol";
            this.picMeasurePointSymbol.Size = new System.Drawing.Size(206, 28);
            this.picMeasurePointSymbol.TabIndex = 12;
            this.picMeasurePointSymbol.TabStop = false;
            // 
            // picDugLogTunnelSymbol
            // 
            this.picDugLogTunnelSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picDugLogTunnelSymbol.Location = new System.Drawing.Point(165, 144);
            this.picDugLogTunnelSymbol.Name = "picDugLogTunnelSymbol";
            this.picDugLogTunnelSymbol.Size = new System.Drawing.Size(206, 28);
            this.picDugLogTunnelSymbol.TabIndex = 13;
            this.picDugLogTunnelSymbol.TabStop = false;
            // 
            // picTunnelVertexSymbol
            // 
            this.picTunnelVertexSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picTunnelVertexSymbol.Location = new System.Drawing.Point(165, 179);
            this.picTunnelVertexSymbol.Name = "picTunnelVertexSymbol";
            this.picTunnelVertexSymbol.Size = new System.Drawing.Size(206, 28);
            this.picTunnelVertexSymbol.TabIndex = 14;
            this.picTunnelVertexSymbol.TabStop = false;
            // 
            // btnMeasurePointSymbol
            // 
            this.btnMeasurePointSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMeasurePointSymbol.Location = new System.Drawing.Point(378, 111);
            this.btnMeasurePointSymbol.Name = "btnMeasurePointSymbol";
            this.btnMeasurePointSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnMeasurePointSymbol.TabIndex = 15;
            this.btnMeasurePointSymbol.Text = "...";
            this.btnMeasurePointSymbol.UseVisualStyleBackColor = true;
            this.btnMeasurePointSymbol.Click += new System.EventHandler(this.btnMeasurePointSymbol_Click);
            // 
            // btnDugLogTunnelSymbol
            // 
            this.btnDugLogTunnelSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDugLogTunnelSymbol.Location = new System.Drawing.Point(378, 146);
            this.btnDugLogTunnelSymbol.Name = "btnDugLogTunnelSymbol";
            this.btnDugLogTunnelSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnDugLogTunnelSymbol.TabIndex = 16;
            this.btnDugLogTunnelSymbol.Text = "...";
            this.btnDugLogTunnelSymbol.UseVisualStyleBackColor = true;
            this.btnDugLogTunnelSymbol.Click += new System.EventHandler(this.btnDugLogTunnelSymbol_Click);
            // 
            // btnTunnelVertexSymbol
            // 
            this.btnTunnelVertexSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnTunnelVertexSymbol.Location = new System.Drawing.Point(378, 181);
            this.btnTunnelVertexSymbol.Name = "btnTunnelVertexSymbol";
            this.btnTunnelVertexSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnTunnelVertexSymbol.TabIndex = 17;
            this.btnTunnelVertexSymbol.Text = "...";
            this.btnTunnelVertexSymbol.UseVisualStyleBackColor = true;
            this.btnTunnelVertexSymbol.Click += new System.EventHandler(this.btnTunnelVertexSymbol_Click);
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(4, 222);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(154, 12);
            this.label7.TabIndex = 18;
            this.label7.Text = "掘进面名称显示符号";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picDugFaceNameSymbol
            // 
            this.picDugFaceNameSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picDugFaceNameSymbol.Location = new System.Drawing.Point(165, 214);
            this.picDugFaceNameSymbol.Name = "picDugFaceNameSymbol";
            this.picDugFaceNameSymbol.Size = new System.Drawing.Size(206, 28);
            this.picDugFaceNameSymbol.TabIndex = 19;
            this.picDugFaceNameSymbol.TabStop = false;
            // 
            // btnDugFaceNameSymbol
            // 
            this.btnDugFaceNameSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDugFaceNameSymbol.Location = new System.Drawing.Point(378, 216);
            this.btnDugFaceNameSymbol.Name = "btnDugFaceNameSymbol";
            this.btnDugFaceNameSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnDugFaceNameSymbol.TabIndex = 20;
            this.btnDugFaceNameSymbol.Text = "...";
            this.btnDugFaceNameSymbol.UseVisualStyleBackColor = true;
            this.btnDugFaceNameSymbol.Click += new System.EventHandler(this.btnDugFaceNameSymbol_Click);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tlpCoalFaceSetting);
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(432, 252);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "采煤面维护相关显示";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tlpCoalFaceSetting
            // 
            this.tlpCoalFaceSetting.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpCoalFaceSetting.ColumnCount = 3;
            this.tlpCoalFaceSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 160F));
            this.tlpCoalFaceSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpCoalFaceSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tlpCoalFaceSetting.Controls.Add(this.label8, 0, 0);
            this.tlpCoalFaceSetting.Controls.Add(this.label9, 0, 1);
            this.tlpCoalFaceSetting.Controls.Add(this.label10, 0, 2);
            this.tlpCoalFaceSetting.Controls.Add(this.label11, 0, 3);
            this.tlpCoalFaceSetting.Controls.Add(this.label12, 0, 4);
            this.tlpCoalFaceSetting.Controls.Add(this.label13, 0, 5);
            this.tlpCoalFaceSetting.Controls.Add(this.picCoalFaceSymbol, 1, 0);
            this.tlpCoalFaceSetting.Controls.Add(this.picCoalGolfSymbol, 1, 1);
            this.tlpCoalFaceSetting.Controls.Add(this.picCoalStopLineSymbol, 1, 2);
            this.tlpCoalFaceSetting.Controls.Add(this.picCoalCutLineSymbol, 1, 3);
            this.tlpCoalFaceSetting.Controls.Add(this.picCoalFaceNameSymbol, 1, 4);
            this.tlpCoalFaceSetting.Controls.Add(this.picCoalGolfNameSymbol, 1, 5);
            this.tlpCoalFaceSetting.Controls.Add(this.btnCoalFaceSymbol, 2, 0);
            this.tlpCoalFaceSetting.Controls.Add(this.btnCoalGolfSymbol, 2, 1);
            this.tlpCoalFaceSetting.Controls.Add(this.btnCoalStopLineSymbol, 2, 2);
            this.tlpCoalFaceSetting.Controls.Add(this.btnCoalCutLineSymbol, 2, 3);
            this.tlpCoalFaceSetting.Controls.Add(this.btnCoalFaceNameSymbol, 2, 4);
            this.tlpCoalFaceSetting.Controls.Add(this.btnCoalGolfNameSymbol, 2, 5);
            this.tlpCoalFaceSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpCoalFaceSetting.Location = new System.Drawing.Point(3, 3);
            this.tlpCoalFaceSetting.Name = "tlpCoalFaceSetting";
            this.tlpCoalFaceSetting.RowCount = 6;
            this.tlpCoalFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpCoalFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpCoalFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpCoalFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpCoalFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpCoalFaceSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16.66667F));
            this.tlpCoalFaceSetting.Size = new System.Drawing.Size(426, 246);
            this.tlpCoalFaceSetting.TabIndex = 0;
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(4, 14);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(154, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "采煤面阶段显示符号";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(4, 54);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(154, 12);
            this.label9.TabIndex = 1;
            this.label9.Text = "采空区显示符号";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(4, 94);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(154, 12);
            this.label10.TabIndex = 2;
            this.label10.Text = "采止线显示符号";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(4, 134);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(154, 12);
            this.label11.TabIndex = 3;
            this.label11.Text = "开切眼显示符号";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(4, 174);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(154, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "采煤面名称显示符号";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label13
            // 
            this.label13.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(4, 217);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(154, 12);
            this.label13.TabIndex = 5;
            this.label13.Text = "采空区名称显示符号";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // picCoalFaceSymbol
            // 
            this.picCoalFaceSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoalFaceSymbol.Location = new System.Drawing.Point(165, 4);
            this.picCoalFaceSymbol.Name = "picCoalFaceSymbol";
            this.picCoalFaceSymbol.Size = new System.Drawing.Size(206, 33);
            this.picCoalFaceSymbol.TabIndex = 6;
            this.picCoalFaceSymbol.TabStop = false;
            // 
            // picCoalGolfSymbol
            // 
            this.picCoalGolfSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoalGolfSymbol.Location = new System.Drawing.Point(165, 44);
            this.picCoalGolfSymbol.Name = "picCoalGolfSymbol";
            this.picCoalGolfSymbol.Size = new System.Drawing.Size(206, 33);
            this.picCoalGolfSymbol.TabIndex = 7;
            this.picCoalGolfSymbol.TabStop = false;
            // 
            // picCoalStopLineSymbol
            // 
            this.picCoalStopLineSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoalStopLineSymbol.Location = new System.Drawing.Point(165, 84);
            this.picCoalStopLineSymbol.Name = "picCoalStopLineSymbol";
            this.picCoalStopLineSymbol.Size = new System.Drawing.Size(206, 33);
            this.picCoalStopLineSymbol.TabIndex = 8;
            this.picCoalStopLineSymbol.TabStop = false;
            // 
            // picCoalCutLineSymbol
            // 
            this.picCoalCutLineSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoalCutLineSymbol.Location = new System.Drawing.Point(165, 124);
            this.picCoalCutLineSymbol.Name = "picCoalCutLineSymbol";
            this.picCoalCutLineSymbol.Size = new System.Drawing.Size(206, 33);
            this.picCoalCutLineSymbol.TabIndex = 9;
            this.picCoalCutLineSymbol.TabStop = false;
            // 
            // picCoalFaceNameSymbol
            // 
            this.picCoalFaceNameSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoalFaceNameSymbol.Location = new System.Drawing.Point(165, 164);
            this.picCoalFaceNameSymbol.Name = "picCoalFaceNameSymbol";
            this.picCoalFaceNameSymbol.Size = new System.Drawing.Size(206, 33);
            this.picCoalFaceNameSymbol.TabIndex = 10;
            this.picCoalFaceNameSymbol.TabStop = false;
            // 
            // picCoalGolfNameSymbol
            // 
            this.picCoalGolfNameSymbol.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picCoalGolfNameSymbol.Location = new System.Drawing.Point(165, 204);
            this.picCoalGolfNameSymbol.Name = "picCoalGolfNameSymbol";
            this.picCoalGolfNameSymbol.Size = new System.Drawing.Size(206, 38);
            this.picCoalGolfNameSymbol.TabIndex = 11;
            this.picCoalGolfNameSymbol.TabStop = false;
            // 
            // btnCoalFaceSymbol
            // 
            this.btnCoalFaceSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCoalFaceSymbol.Location = new System.Drawing.Point(378, 9);
            this.btnCoalFaceSymbol.Name = "btnCoalFaceSymbol";
            this.btnCoalFaceSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnCoalFaceSymbol.TabIndex = 12;
            this.btnCoalFaceSymbol.Text = "...";
            this.btnCoalFaceSymbol.UseVisualStyleBackColor = true;
            this.btnCoalFaceSymbol.Click += new System.EventHandler(this.btnCoalFaceSymbol_Click);
            // 
            // btnCoalGolfSymbol
            // 
            this.btnCoalGolfSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCoalGolfSymbol.Location = new System.Drawing.Point(378, 49);
            this.btnCoalGolfSymbol.Name = "btnCoalGolfSymbol";
            this.btnCoalGolfSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnCoalGolfSymbol.TabIndex = 13;
            this.btnCoalGolfSymbol.Text = "...";
            this.btnCoalGolfSymbol.UseVisualStyleBackColor = true;
            this.btnCoalGolfSymbol.Click += new System.EventHandler(this.btnCoalGolfSymbol_Click);
            // 
            // btnCoalStopLineSymbol
            // 
            this.btnCoalStopLineSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCoalStopLineSymbol.Location = new System.Drawing.Point(378, 89);
            this.btnCoalStopLineSymbol.Name = "btnCoalStopLineSymbol";
            this.btnCoalStopLineSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnCoalStopLineSymbol.TabIndex = 14;
            this.btnCoalStopLineSymbol.Text = "...";
            this.btnCoalStopLineSymbol.UseVisualStyleBackColor = true;
            this.btnCoalStopLineSymbol.Click += new System.EventHandler(this.btnCoalStopLineSymbol_Click);
            // 
            // btnCoalCutLineSymbol
            // 
            this.btnCoalCutLineSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCoalCutLineSymbol.Location = new System.Drawing.Point(378, 129);
            this.btnCoalCutLineSymbol.Name = "btnCoalCutLineSymbol";
            this.btnCoalCutLineSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnCoalCutLineSymbol.TabIndex = 15;
            this.btnCoalCutLineSymbol.Text = "...";
            this.btnCoalCutLineSymbol.UseVisualStyleBackColor = true;
            this.btnCoalCutLineSymbol.Click += new System.EventHandler(this.btnCoalCutLineSymbol_Click);
            // 
            // btnCoalFaceNameSymbol
            // 
            this.btnCoalFaceNameSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCoalFaceNameSymbol.Location = new System.Drawing.Point(378, 169);
            this.btnCoalFaceNameSymbol.Name = "btnCoalFaceNameSymbol";
            this.btnCoalFaceNameSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnCoalFaceNameSymbol.TabIndex = 16;
            this.btnCoalFaceNameSymbol.Text = "...";
            this.btnCoalFaceNameSymbol.UseVisualStyleBackColor = true;
            this.btnCoalFaceNameSymbol.Click += new System.EventHandler(this.btnCoalFaceNameSymbol_Click);
            // 
            // btnCoalGolfNameSymbol
            // 
            this.btnCoalGolfNameSymbol.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCoalGolfNameSymbol.Location = new System.Drawing.Point(378, 211);
            this.btnCoalGolfNameSymbol.Name = "btnCoalGolfNameSymbol";
            this.btnCoalGolfNameSymbol.Size = new System.Drawing.Size(44, 23);
            this.btnCoalGolfNameSymbol.TabIndex = 17;
            this.btnCoalGolfNameSymbol.Text = "...";
            this.btnCoalGolfNameSymbol.UseVisualStyleBackColor = true;
            this.btnCoalGolfNameSymbol.Click += new System.EventHandler(this.btnCoalGolfNameSymbol_Click);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.tlpFilterSetting);
            this.tabPage3.Location = new System.Drawing.Point(4, 21);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(432, 252);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "自动过滤设置";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tlpFilterSetting
            // 
            this.tlpFilterSetting.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.tlpFilterSetting.ColumnCount = 3;
            this.tlpFilterSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 144F));
            this.tlpFilterSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpFilterSetting.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 86F));
            this.tlpFilterSetting.Controls.Add(this.label14, 0, 0);
            this.tlpFilterSetting.Controls.Add(this.label15, 0, 1);
            this.tlpFilterSetting.Controls.Add(this.label16, 0, 2);
            this.tlpFilterSetting.Controls.Add(this.label17, 0, 3);
            this.tlpFilterSetting.Controls.Add(this.label18, 0, 4);
            this.tlpFilterSetting.Controls.Add(this.txtDugFaceDisplayFilter, 1, 0);
            this.tlpFilterSetting.Controls.Add(this.txtDugLogDisplayFilter, 1, 1);
            this.tlpFilterSetting.Controls.Add(this.txtMeasureLogDisplayFilter, 1, 2);
            this.tlpFilterSetting.Controls.Add(this.txtCoalFaceDisplayFilter, 1, 3);
            this.tlpFilterSetting.Controls.Add(this.txtCoalLogDisplayFilter, 1, 4);
            this.tlpFilterSetting.Controls.Add(this.chkSaveDugFace, 2, 0);
            this.tlpFilterSetting.Controls.Add(this.chkSaveDugLog, 2, 1);
            this.tlpFilterSetting.Controls.Add(this.chkSaveMeasureLog, 2, 2);
            this.tlpFilterSetting.Controls.Add(this.chkSaveCoalFace, 2, 3);
            this.tlpFilterSetting.Controls.Add(this.chkSaveCoalLog, 2, 4);
            this.tlpFilterSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpFilterSetting.Location = new System.Drawing.Point(3, 3);
            this.tlpFilterSetting.Name = "tlpFilterSetting";
            this.tlpFilterSetting.RowCount = 5;
            this.tlpFilterSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFilterSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFilterSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFilterSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFilterSetting.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tlpFilterSetting.Size = new System.Drawing.Size(426, 246);
            this.tlpFilterSetting.TabIndex = 0;
            // 
            // label14
            // 
            this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(4, 19);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(138, 12);
            this.label14.TabIndex = 0;
            this.label14.Text = "掘进面信息过滤字符串";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label15
            // 
            this.label15.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(4, 68);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(138, 12);
            this.label15.TabIndex = 1;
            this.label15.Text = "掘进日志过滤字符串";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label16
            // 
            this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(4, 117);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(138, 12);
            this.label16.TabIndex = 2;
            this.label16.Text = "测量日志过滤字符串";
            this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label17
            // 
            this.label17.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(4, 166);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(138, 12);
            this.label17.TabIndex = 3;
            this.label17.Text = "采煤面信息过滤字符串";
            this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label18
            // 
            this.label18.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(4, 215);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(138, 12);
            this.label18.TabIndex = 4;
            this.label18.Text = "采煤日志过滤字符串";
            this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtDugFaceDisplayFilter
            // 
            this.txtDugFaceDisplayFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDugFaceDisplayFilter.Location = new System.Drawing.Point(149, 4);
            this.txtDugFaceDisplayFilter.Multiline = true;
            this.txtDugFaceDisplayFilter.Name = "txtDugFaceDisplayFilter";
            this.txtDugFaceDisplayFilter.ReadOnly = true;
            this.txtDugFaceDisplayFilter.Size = new System.Drawing.Size(186, 42);
            this.txtDugFaceDisplayFilter.TabIndex = 5;
            this.txtDugFaceDisplayFilter.Click += new System.EventHandler(this.txtDugFaceDisplayFilter_Click);
            // 
            // txtDugLogDisplayFilter
            // 
            this.txtDugLogDisplayFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtDugLogDisplayFilter.Location = new System.Drawing.Point(149, 53);
            this.txtDugLogDisplayFilter.Multiline = true;
            this.txtDugLogDisplayFilter.Name = "txtDugLogDisplayFilter";
            this.txtDugLogDisplayFilter.ReadOnly = true;
            this.txtDugLogDisplayFilter.Size = new System.Drawing.Size(186, 42);
            this.txtDugLogDisplayFilter.TabIndex = 6;
            this.txtDugLogDisplayFilter.Click += new System.EventHandler(this.txtDugLogDisplayFilter_Click);
            // 
            // txtMeasureLogDisplayFilter
            // 
            this.txtMeasureLogDisplayFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMeasureLogDisplayFilter.Location = new System.Drawing.Point(149, 102);
            this.txtMeasureLogDisplayFilter.Multiline = true;
            this.txtMeasureLogDisplayFilter.Name = "txtMeasureLogDisplayFilter";
            this.txtMeasureLogDisplayFilter.ReadOnly = true;
            this.txtMeasureLogDisplayFilter.Size = new System.Drawing.Size(186, 42);
            this.txtMeasureLogDisplayFilter.TabIndex = 7;
            this.txtMeasureLogDisplayFilter.Click += new System.EventHandler(this.txtMeasureLogDisplayFilter_Click);
            // 
            // txtCoalFaceDisplayFilter
            // 
            this.txtCoalFaceDisplayFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCoalFaceDisplayFilter.Location = new System.Drawing.Point(149, 151);
            this.txtCoalFaceDisplayFilter.Multiline = true;
            this.txtCoalFaceDisplayFilter.Name = "txtCoalFaceDisplayFilter";
            this.txtCoalFaceDisplayFilter.ReadOnly = true;
            this.txtCoalFaceDisplayFilter.Size = new System.Drawing.Size(186, 42);
            this.txtCoalFaceDisplayFilter.TabIndex = 8;
            this.txtCoalFaceDisplayFilter.Click += new System.EventHandler(this.txtCoalFaceDisplayFilter_Click);
            // 
            // txtCoalLogDisplayFilter
            // 
            this.txtCoalLogDisplayFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCoalLogDisplayFilter.Location = new System.Drawing.Point(149, 200);
            this.txtCoalLogDisplayFilter.Multiline = true;
            this.txtCoalLogDisplayFilter.Name = "txtCoalLogDisplayFilter";
            this.txtCoalLogDisplayFilter.ReadOnly = true;
            this.txtCoalLogDisplayFilter.Size = new System.Drawing.Size(186, 42);
            this.txtCoalLogDisplayFilter.TabIndex = 9;
            this.txtCoalLogDisplayFilter.Click += new System.EventHandler(this.txtCoalLogDisplayFilter_Click);
            // 
            // chkSaveDugFace
            // 
            this.chkSaveDugFace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSaveDugFace.AutoSize = true;
            this.chkSaveDugFace.Location = new System.Drawing.Point(342, 17);
            this.chkSaveDugFace.Name = "chkSaveDugFace";
            this.chkSaveDugFace.Size = new System.Drawing.Size(80, 16);
            this.chkSaveDugFace.TabIndex = 10;
            this.chkSaveDugFace.Text = "自动保存";
            this.chkSaveDugFace.UseVisualStyleBackColor = true;
            this.chkSaveDugFace.CheckedChanged += new System.EventHandler(this.chkSaveDugFace_CheckedChanged);
            // 
            // chkSaveDugLog
            // 
            this.chkSaveDugLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSaveDugLog.AutoSize = true;
            this.chkSaveDugLog.Location = new System.Drawing.Point(342, 66);
            this.chkSaveDugLog.Name = "chkSaveDugLog";
            this.chkSaveDugLog.Size = new System.Drawing.Size(80, 16);
            this.chkSaveDugLog.TabIndex = 11;
            this.chkSaveDugLog.Text = "自动保存";
            this.chkSaveDugLog.UseVisualStyleBackColor = true;
            this.chkSaveDugLog.CheckedChanged += new System.EventHandler(this.chkSaveDugLog_CheckedChanged);
            // 
            // chkSaveMeasureLog
            // 
            this.chkSaveMeasureLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSaveMeasureLog.AutoSize = true;
            this.chkSaveMeasureLog.Location = new System.Drawing.Point(342, 115);
            this.chkSaveMeasureLog.Name = "chkSaveMeasureLog";
            this.chkSaveMeasureLog.Size = new System.Drawing.Size(80, 16);
            this.chkSaveMeasureLog.TabIndex = 12;
            this.chkSaveMeasureLog.Text = "自动保存";
            this.chkSaveMeasureLog.UseVisualStyleBackColor = true;
            this.chkSaveMeasureLog.CheckedChanged += new System.EventHandler(this.chkSaveMeasureLog_CheckedChanged);
            // 
            // chkSaveCoalFace
            // 
            this.chkSaveCoalFace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSaveCoalFace.AutoSize = true;
            this.chkSaveCoalFace.Location = new System.Drawing.Point(342, 164);
            this.chkSaveCoalFace.Name = "chkSaveCoalFace";
            this.chkSaveCoalFace.Size = new System.Drawing.Size(80, 16);
            this.chkSaveCoalFace.TabIndex = 13;
            this.chkSaveCoalFace.Text = "自动保存";
            this.chkSaveCoalFace.UseVisualStyleBackColor = true;
            this.chkSaveCoalFace.CheckedChanged += new System.EventHandler(this.chkSaveCoalFace_CheckedChanged);
            // 
            // chkSaveCoalLog
            // 
            this.chkSaveCoalLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.chkSaveCoalLog.AutoSize = true;
            this.chkSaveCoalLog.Location = new System.Drawing.Point(342, 213);
            this.chkSaveCoalLog.Name = "chkSaveCoalLog";
            this.chkSaveCoalLog.Size = new System.Drawing.Size(80, 16);
            this.chkSaveCoalLog.TabIndex = 14;
            this.chkSaveCoalLog.Text = "自动保存";
            this.chkSaveCoalLog.UseVisualStyleBackColor = true;
            this.chkSaveCoalLog.CheckedChanged += new System.EventHandler(this.chkSaveCoalLog_CheckedChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(213, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(121, 12);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // frmWFMSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(440, 328);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmWFMSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "工作面维护设置";
            this.Load += new System.EventHandler(this.frmWFMSetting_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tlpDugFaceSetting.ResumeLayout(false);
            this.tlpDugFaceSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDesignTunnelSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picConstructTunnelSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDugBasePointSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMeasurePointSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDugLogTunnelSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picTunnelVertexSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDugFaceNameSymbol)).EndInit();
            this.tabPage2.ResumeLayout(false);
            this.tlpCoalFaceSetting.ResumeLayout(false);
            this.tlpCoalFaceSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalFaceSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalGolfSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalStopLineSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalCutLineSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalFaceNameSymbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCoalGolfNameSymbol)).EndInit();
            this.tabPage3.ResumeLayout(false);
            this.tlpFilterSetting.ResumeLayout(false);
            this.tlpFilterSetting.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TableLayoutPanel tlpDugFaceSetting;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TableLayoutPanel tlpCoalFaceSetting;


        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.TableLayoutPanel tlpFilterSetting;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox picDesignTunnelSymbol;
        private System.Windows.Forms.Button btnDesignTunnelSymbol;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox picConstructTunnelSymbol;
        private System.Windows.Forms.Button btnConstructTunnelSymbol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox picDugBasePointSymbol;
        private System.Windows.Forms.Button btnDugBasePointSymbol;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox picMeasurePointSymbol;
        private System.Windows.Forms.PictureBox picDugLogTunnelSymbol;
        private System.Windows.Forms.PictureBox picTunnelVertexSymbol;
        private System.Windows.Forms.Button btnMeasurePointSymbol;
        private System.Windows.Forms.Button btnDugLogTunnelSymbol;
        private System.Windows.Forms.Button btnTunnelVertexSymbol;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.PictureBox picDugFaceNameSymbol;
        private System.Windows.Forms.Button btnDugFaceNameSymbol;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.PictureBox picCoalFaceSymbol;
        private System.Windows.Forms.PictureBox picCoalGolfSymbol;
        private System.Windows.Forms.PictureBox picCoalStopLineSymbol;
        private System.Windows.Forms.PictureBox picCoalCutLineSymbol;
        private System.Windows.Forms.PictureBox picCoalFaceNameSymbol;
        private System.Windows.Forms.PictureBox picCoalGolfNameSymbol;
        private System.Windows.Forms.Button btnCoalFaceSymbol;
        private System.Windows.Forms.Button btnCoalGolfSymbol;
        private System.Windows.Forms.Button btnCoalStopLineSymbol;
        private System.Windows.Forms.Button btnCoalCutLineSymbol;
        private System.Windows.Forms.Button btnCoalFaceNameSymbol;
        private System.Windows.Forms.Button btnCoalGolfNameSymbol;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.TextBox txtDugFaceDisplayFilter;
        private System.Windows.Forms.TextBox txtDugLogDisplayFilter;
        private System.Windows.Forms.TextBox txtMeasureLogDisplayFilter;
        private System.Windows.Forms.TextBox txtCoalFaceDisplayFilter;
        private System.Windows.Forms.TextBox txtCoalLogDisplayFilter;
        private System.Windows.Forms.CheckBox chkSaveDugFace;
        private System.Windows.Forms.CheckBox chkSaveDugLog;
        private System.Windows.Forms.CheckBox chkSaveMeasureLog;
        private System.Windows.Forms.CheckBox chkSaveCoalFace;
        private System.Windows.Forms.CheckBox chkSaveCoalLog;
    }
}
