namespace GurpsCharacterGenerator
{
    partial class SkillForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SkillForm));
            this.grpSkillInput = new System.Windows.Forms.GroupBox();
            this.grpUserDefine = new System.Windows.Forms.GroupBox();
            this.lblCpStep = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.cmbSkillDifficultyDetail = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cmbBaseSkill = new System.Windows.Forms.ComboBox();
            this.rdoUserDefine2 = new System.Windows.Forms.RadioButton();
            this.rdoUserDefine1 = new System.Windows.Forms.RadioButton();
            this.cmbSkillType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbSkillDifficulty = new System.Windows.Forms.ComboBox();
            this.cmbBaseStatus = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblBaseStatusPlusTitle = new System.Windows.Forms.Label();
            this.chkEideticMemory = new System.Windows.Forms.CheckBox();
            this.nudBaseStatusPlus = new System.Windows.Forms.NumericUpDown();
            this.txtSpecialty2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txtExtra = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.lstNonLearnSkillBase = new System.Windows.Forms.ListBox();
            this.lstSkillLevel = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.btnRemove = new System.Windows.Forms.Button();
            this.nudTechnologyLevel = new System.Windows.Forms.NumericUpDown();
            this.lblSpecialty = new System.Windows.Forms.Label();
            this.txtSpecialty1 = new System.Windows.Forms.TextBox();
            this.cmbUsedCP = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtSkillName = new System.Windows.Forms.TextBox();
            this.lblUserDefineCP = new System.Windows.Forms.Label();
            this.txtSkillDetail = new System.Windows.Forms.TextBox();
            this.lblTechnologyLevel = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.btnEntrySkill = new System.Windows.Forms.Button();
            this.lblCaution = new System.Windows.Forms.Label();
            this.lstSkillGenre = new System.Windows.Forms.ListBox();
            this.dgSkillList = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnClose = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.grpSkillInput.SuspendLayout();
            this.grpUserDefine.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBaseStatusPlus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTechnologyLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgSkillList)).BeginInit();
            this.SuspendLayout();
            // 
            // grpSkillInput
            // 
            this.grpSkillInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSkillInput.Controls.Add(this.grpUserDefine);
            this.grpSkillInput.Controls.Add(this.txtSpecialty2);
            this.grpSkillInput.Controls.Add(this.label6);
            this.grpSkillInput.Controls.Add(this.txtExtra);
            this.grpSkillInput.Controls.Add(this.label4);
            this.grpSkillInput.Controls.Add(this.lstNonLearnSkillBase);
            this.grpSkillInput.Controls.Add(this.lstSkillLevel);
            this.grpSkillInput.Controls.Add(this.btnRemove);
            this.grpSkillInput.Controls.Add(this.nudTechnologyLevel);
            this.grpSkillInput.Controls.Add(this.lblSpecialty);
            this.grpSkillInput.Controls.Add(this.txtSpecialty1);
            this.grpSkillInput.Controls.Add(this.cmbUsedCP);
            this.grpSkillInput.Controls.Add(this.label3);
            this.grpSkillInput.Controls.Add(this.txtSkillName);
            this.grpSkillInput.Controls.Add(this.lblUserDefineCP);
            this.grpSkillInput.Controls.Add(this.txtSkillDetail);
            this.grpSkillInput.Controls.Add(this.lblTechnologyLevel);
            this.grpSkillInput.Controls.Add(this.label13);
            this.grpSkillInput.Controls.Add(this.btnEntrySkill);
            this.grpSkillInput.Enabled = false;
            this.grpSkillInput.Location = new System.Drawing.Point(1, 7);
            this.grpSkillInput.Name = "grpSkillInput";
            this.grpSkillInput.Size = new System.Drawing.Size(688, 295);
            this.grpSkillInput.TabIndex = 1;
            this.grpSkillInput.TabStop = false;
            this.grpSkillInput.Text = "特徴詳細データ";
            // 
            // grpUserDefine
            // 
            this.grpUserDefine.Controls.Add(this.lblCpStep);
            this.grpUserDefine.Controls.Add(this.label8);
            this.grpUserDefine.Controls.Add(this.cmbSkillDifficultyDetail);
            this.grpUserDefine.Controls.Add(this.label7);
            this.grpUserDefine.Controls.Add(this.cmbBaseSkill);
            this.grpUserDefine.Controls.Add(this.rdoUserDefine2);
            this.grpUserDefine.Controls.Add(this.rdoUserDefine1);
            this.grpUserDefine.Controls.Add(this.cmbSkillType);
            this.grpUserDefine.Controls.Add(this.label1);
            this.grpUserDefine.Controls.Add(this.cmbSkillDifficulty);
            this.grpUserDefine.Controls.Add(this.cmbBaseStatus);
            this.grpUserDefine.Controls.Add(this.label2);
            this.grpUserDefine.Controls.Add(this.lblBaseStatusPlusTitle);
            this.grpUserDefine.Controls.Add(this.chkEideticMemory);
            this.grpUserDefine.Controls.Add(this.nudBaseStatusPlus);
            this.grpUserDefine.Location = new System.Drawing.Point(7, 89);
            this.grpUserDefine.Name = "grpUserDefine";
            this.grpUserDefine.Size = new System.Drawing.Size(347, 86);
            this.grpUserDefine.TabIndex = 30;
            this.grpUserDefine.TabStop = false;
            this.grpUserDefine.Text = "技能データ";
            // 
            // lblCpStep
            // 
            this.lblCpStep.AutoSize = true;
            this.lblCpStep.Location = new System.Drawing.Point(234, 64);
            this.lblCpStep.Name = "lblCpStep";
            this.lblCpStep.Size = new System.Drawing.Size(79, 12);
            this.lblCpStep.TabIndex = 24;
            this.lblCpStep.Text = "0.5/1/2/4/6/8";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(312, 18);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 12);
            this.label8.TabIndex = 23;
            this.label8.Text = "基準";
            // 
            // cmbSkillDifficultyDetail
            // 
            this.cmbSkillDifficultyDetail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkillDifficultyDetail.Enabled = false;
            this.cmbSkillDifficultyDetail.FormattingEnabled = true;
            this.cmbSkillDifficultyDetail.Items.AddRange(new object[] {
            "2cp基準",
            "4cp基準",
            "8cp基準",
            "1cp毎",
            "2cp毎",
            "固定"});
            this.cmbSkillDifficultyDetail.Location = new System.Drawing.Point(236, 41);
            this.cmbSkillDifficultyDetail.Name = "cmbSkillDifficultyDetail";
            this.cmbSkillDifficultyDetail.Size = new System.Drawing.Size(105, 20);
            this.cmbSkillDifficultyDetail.TabIndex = 22;
            this.cmbSkillDifficultyDetail.SelectedIndexChanged += new System.EventHandler(this.cmbSkillDifficultyDetail_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(211, 44);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(17, 12);
            this.label7.TabIndex = 21;
            this.label7.Text = "／";
            // 
            // cmbBaseSkill
            // 
            this.cmbBaseSkill.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseSkill.Enabled = false;
            this.cmbBaseSkill.FormattingEnabled = true;
            this.cmbBaseSkill.Items.AddRange(new object[] {
            "体力",
            "敏捷力",
            "知力",
            "生命力"});
            this.cmbBaseSkill.Location = new System.Drawing.Point(26, 41);
            this.cmbBaseSkill.Name = "cmbBaseSkill";
            this.cmbBaseSkill.Size = new System.Drawing.Size(97, 20);
            this.cmbBaseSkill.TabIndex = 20;
            this.cmbBaseSkill.SelectedIndexChanged += new System.EventHandler(this.cmbBaseSkill_SelectedIndexChanged);
            // 
            // rdoUserDefine2
            // 
            this.rdoUserDefine2.AutoSize = true;
            this.rdoUserDefine2.Location = new System.Drawing.Point(6, 44);
            this.rdoUserDefine2.Name = "rdoUserDefine2";
            this.rdoUserDefine2.Size = new System.Drawing.Size(14, 13);
            this.rdoUserDefine2.TabIndex = 1;
            this.rdoUserDefine2.UseVisualStyleBackColor = true;
            this.rdoUserDefine2.CheckedChanged += new System.EventHandler(this.rdoUserDefine1_CheckedChanged);
            // 
            // rdoUserDefine1
            // 
            this.rdoUserDefine1.AutoSize = true;
            this.rdoUserDefine1.Checked = true;
            this.rdoUserDefine1.Location = new System.Drawing.Point(6, 18);
            this.rdoUserDefine1.Name = "rdoUserDefine1";
            this.rdoUserDefine1.Size = new System.Drawing.Size(14, 13);
            this.rdoUserDefine1.TabIndex = 0;
            this.rdoUserDefine1.TabStop = true;
            this.rdoUserDefine1.UseVisualStyleBackColor = true;
            this.rdoUserDefine1.CheckedChanged += new System.EventHandler(this.rdoUserDefine1_CheckedChanged);
            // 
            // cmbSkillType
            // 
            this.cmbSkillType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkillType.FormattingEnabled = true;
            this.cmbSkillType.Items.AddRange(new object[] {
            "肉体",
            "精神",
            "格闘動作"});
            this.cmbSkillType.Location = new System.Drawing.Point(28, 15);
            this.cmbSkillType.Name = "cmbSkillType";
            this.cmbSkillType.Size = new System.Drawing.Size(83, 20);
            this.cmbSkillType.TabIndex = 10;
            this.cmbSkillType.SelectedIndexChanged += new System.EventHandler(this.cmbSkillType_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(117, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 11;
            this.label1.Text = "／";
            // 
            // cmbSkillDifficulty
            // 
            this.cmbSkillDifficulty.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkillDifficulty.FormattingEnabled = true;
            this.cmbSkillDifficulty.Items.AddRange(new object[] {
            "易",
            "並",
            "難",
            "至難",
            "特殊1",
            "特殊2"});
            this.cmbSkillDifficulty.Location = new System.Drawing.Point(140, 15);
            this.cmbSkillDifficulty.Name = "cmbSkillDifficulty";
            this.cmbSkillDifficulty.Size = new System.Drawing.Size(60, 20);
            this.cmbSkillDifficulty.TabIndex = 13;
            this.cmbSkillDifficulty.SelectedIndexChanged += new System.EventHandler(this.cmbSkillDifficulty_SelectedIndexChanged);
            // 
            // cmbBaseStatus
            // 
            this.cmbBaseStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBaseStatus.FormattingEnabled = true;
            this.cmbBaseStatus.Items.AddRange(new object[] {
            "体力",
            "敏捷力",
            "知力",
            "生命力"});
            this.cmbBaseStatus.Location = new System.Drawing.Point(229, 15);
            this.cmbBaseStatus.Name = "cmbBaseStatus";
            this.cmbBaseStatus.Size = new System.Drawing.Size(77, 20);
            this.cmbBaseStatus.TabIndex = 16;
            this.cmbBaseStatus.SelectedIndexChanged += new System.EventHandler(this.cmbBaseStatus_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(206, 18);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "／";
            // 
            // lblBaseStatusPlusTitle
            // 
            this.lblBaseStatusPlusTitle.AutoSize = true;
            this.lblBaseStatusPlusTitle.Location = new System.Drawing.Point(178, 44);
            this.lblBaseStatusPlusTitle.Name = "lblBaseStatusPlusTitle";
            this.lblBaseStatusPlusTitle.Size = new System.Drawing.Size(29, 12);
            this.lblBaseStatusPlusTitle.TabIndex = 17;
            this.lblBaseStatusPlusTitle.Text = "基準";
            // 
            // chkEideticMemory
            // 
            this.chkEideticMemory.AutoSize = true;
            this.chkEideticMemory.Location = new System.Drawing.Point(7, 67);
            this.chkEideticMemory.Name = "chkEideticMemory";
            this.chkEideticMemory.Size = new System.Drawing.Size(123, 16);
            this.chkEideticMemory.TabIndex = 20;
            this.chkEideticMemory.Text = "記憶力ボーナス有効";
            this.chkEideticMemory.UseVisualStyleBackColor = true;
            // 
            // nudBaseStatusPlus
            // 
            this.nudBaseStatusPlus.Location = new System.Drawing.Point(129, 42);
            this.nudBaseStatusPlus.Maximum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.nudBaseStatusPlus.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            -2147483648});
            this.nudBaseStatusPlus.Name = "nudBaseStatusPlus";
            this.nudBaseStatusPlus.Size = new System.Drawing.Size(43, 19);
            this.nudBaseStatusPlus.TabIndex = 19;
            this.nudBaseStatusPlus.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudBaseStatusPlus.ValueChanged += new System.EventHandler(this.nudBaseStatusPlus_ValueChanged);
            // 
            // txtSpecialty2
            // 
            this.txtSpecialty2.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtSpecialty2.Location = new System.Drawing.Point(222, 41);
            this.txtSpecialty2.Name = "txtSpecialty2";
            this.txtSpecialty2.Size = new System.Drawing.Size(131, 19);
            this.txtSpecialty2.TabIndex = 6;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 69);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(29, 12);
            this.label6.TabIndex = 7;
            this.label6.Text = "補足";
            // 
            // txtExtra
            // 
            this.txtExtra.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtExtra.Location = new System.Drawing.Point(42, 66);
            this.txtExtra.Name = "txtExtra";
            this.txtExtra.Size = new System.Drawing.Size(127, 19);
            this.txtExtra.TabIndex = 8;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 183);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 12);
            this.label4.TabIndex = 21;
            this.label4.Text = "技能なし基準";
            // 
            // lstNonLearnSkillBase
            // 
            this.lstNonLearnSkillBase.DisplayMember = "text";
            this.lstNonLearnSkillBase.FormattingEnabled = true;
            this.lstNonLearnSkillBase.HorizontalScrollbar = true;
            this.lstNonLearnSkillBase.ItemHeight = 12;
            this.lstNonLearnSkillBase.Location = new System.Drawing.Point(9, 201);
            this.lstNonLearnSkillBase.Name = "lstNonLearnSkillBase";
            this.lstNonLearnSkillBase.Size = new System.Drawing.Size(149, 88);
            this.lstNonLearnSkillBase.TabIndex = 22;
            this.lstNonLearnSkillBase.SelectedIndexChanged += new System.EventHandler(this.lstNonLearnSkillBase_SelectedIndexChanged);
            // 
            // lstSkillLevel
            // 
            this.lstSkillLevel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstSkillLevel.FullRowSelect = true;
            this.lstSkillLevel.GridLines = true;
            this.lstSkillLevel.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstSkillLevel.Location = new System.Drawing.Point(170, 183);
            this.lstSkillLevel.Name = "lstSkillLevel";
            this.lstSkillLevel.Size = new System.Drawing.Size(184, 51);
            this.lstSkillLevel.TabIndex = 23;
            this.lstSkillLevel.UseCompatibleStateImageBehavior = false;
            this.lstSkillLevel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemove.Location = new System.Drawing.Point(280, 266);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(73, 23);
            this.btnRemove.TabIndex = 29;
            this.btnRemove.Text = "削除";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // nudTechnologyLevel
            // 
            this.nudTechnologyLevel.Enabled = false;
            this.nudTechnologyLevel.Location = new System.Drawing.Point(284, 16);
            this.nudTechnologyLevel.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.nudTechnologyLevel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTechnologyLevel.Name = "nudTechnologyLevel";
            this.nudTechnologyLevel.Size = new System.Drawing.Size(43, 19);
            this.nudTechnologyLevel.TabIndex = 3;
            this.nudTechnologyLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudTechnologyLevel.Value = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.nudTechnologyLevel.Visible = false;
            // 
            // lblSpecialty
            // 
            this.lblSpecialty.AutoSize = true;
            this.lblSpecialty.Location = new System.Drawing.Point(7, 44);
            this.lblSpecialty.Name = "lblSpecialty";
            this.lblSpecialty.Size = new System.Drawing.Size(73, 12);
            this.lblSpecialty.TabIndex = 4;
            this.lblSpecialty.Text = "専門化(種別)";
            // 
            // txtSpecialty1
            // 
            this.txtSpecialty1.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtSpecialty1.Location = new System.Drawing.Point(82, 41);
            this.txtSpecialty1.Name = "txtSpecialty1";
            this.txtSpecialty1.Size = new System.Drawing.Size(131, 19);
            this.txtSpecialty1.TabIndex = 5;
            this.txtSpecialty1.TextChanged += new System.EventHandler(this.txtSpecialty_TextChanged);
            // 
            // cmbUsedCP
            // 
            this.cmbUsedCP.DisplayMember = "cp";
            this.cmbUsedCP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUsedCP.FormattingEnabled = true;
            this.cmbUsedCP.Location = new System.Drawing.Point(268, 240);
            this.cmbUsedCP.Name = "cmbUsedCP";
            this.cmbUsedCP.Size = new System.Drawing.Size(60, 20);
            this.cmbUsedCP.TabIndex = 25;
            this.cmbUsedCP.SelectedIndexChanged += new System.EventHandler(this.cmbUsedCP_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(218, 243);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 12);
            this.label3.TabIndex = 24;
            this.label3.Text = "使用CP";
            // 
            // txtSkillName
            // 
            this.txtSkillName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtSkillName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtSkillName.Location = new System.Drawing.Point(44, 16);
            this.txtSkillName.Name = "txtSkillName";
            this.txtSkillName.Size = new System.Drawing.Size(169, 19);
            this.txtSkillName.TabIndex = 1;
            this.txtSkillName.TextChanged += new System.EventHandler(this.txtSpecialty_TextChanged);
            // 
            // lblUserDefineCP
            // 
            this.lblUserDefineCP.AutoSize = true;
            this.lblUserDefineCP.Location = new System.Drawing.Point(334, 243);
            this.lblUserDefineCP.Name = "lblUserDefineCP";
            this.lblUserDefineCP.Size = new System.Drawing.Size(20, 12);
            this.lblUserDefineCP.TabIndex = 26;
            this.lblUserDefineCP.Text = "CP";
            // 
            // txtSkillDetail
            // 
            this.txtSkillDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSkillDetail.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtSkillDetail.Location = new System.Drawing.Point(359, 18);
            this.txtSkillDetail.Multiline = true;
            this.txtSkillDetail.Name = "txtSkillDetail";
            this.txtSkillDetail.ReadOnly = true;
            this.txtSkillDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSkillDetail.Size = new System.Drawing.Size(323, 271);
            this.txtSkillDetail.TabIndex = 27;
            // 
            // lblTechnologyLevel
            // 
            this.lblTechnologyLevel.AutoSize = true;
            this.lblTechnologyLevel.Location = new System.Drawing.Point(220, 19);
            this.lblTechnologyLevel.Name = "lblTechnologyLevel";
            this.lblTechnologyLevel.Size = new System.Drawing.Size(58, 12);
            this.lblTechnologyLevel.TabIndex = 2;
            this.lblTechnologyLevel.Text = "文明レベル";
            this.lblTechnologyLevel.Visible = false;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label13.Location = new System.Drawing.Point(7, 19);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(31, 12);
            this.label13.TabIndex = 0;
            this.label13.Text = "名前";
            // 
            // btnEntrySkill
            // 
            this.btnEntrySkill.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEntrySkill.Location = new System.Drawing.Point(201, 266);
            this.btnEntrySkill.Name = "btnEntrySkill";
            this.btnEntrySkill.Size = new System.Drawing.Size(73, 23);
            this.btnEntrySkill.TabIndex = 28;
            this.btnEntrySkill.Text = "取得";
            this.btnEntrySkill.UseVisualStyleBackColor = true;
            this.btnEntrySkill.Click += new System.EventHandler(this.btnEntry_Click);
            // 
            // lblCaution
            // 
            this.lblCaution.AutoSize = true;
            this.lblCaution.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaution.ForeColor = System.Drawing.Color.Red;
            this.lblCaution.Location = new System.Drawing.Point(125, 4);
            this.lblCaution.Name = "lblCaution";
            this.lblCaution.Size = new System.Drawing.Size(54, 12);
            this.lblCaution.TabIndex = 0;
            this.lblCaution.Text = "注意書き";
            // 
            // lstSkillGenre
            // 
            this.lstSkillGenre.FormattingEnabled = true;
            this.lstSkillGenre.ItemHeight = 12;
            this.lstSkillGenre.Items.AddRange(new object[] {
            "≪取得済み技能≫",
            "取得済み技能",
            "",
            "≪技能一覧≫",
            "医学系",
            "運動系",
            "学術系",
            "技術系",
            "芸術系",
            "言語系",
            "社会系",
            "車輌系",
            "戦闘系",
            "専門",
            "盗賊系",
            "動物系",
            "野外系",
            "格闘系",
            "",
            "≪ユーザー定義≫",
            "ユーザー定義"});
            this.lstSkillGenre.Location = new System.Drawing.Point(1, 308);
            this.lstSkillGenre.Name = "lstSkillGenre";
            this.lstSkillGenre.Size = new System.Drawing.Size(178, 256);
            this.lstSkillGenre.TabIndex = 2;
            this.lstSkillGenre.SelectedIndexChanged += new System.EventHandler(this.lstSkillGenre_SelectedIndexChanged);
            // 
            // dgSkillList
            // 
            this.dgSkillList.AllowUserToAddRows = false;
            this.dgSkillList.AllowUserToDeleteRows = false;
            this.dgSkillList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgSkillList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgSkillList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            this.dgSkillList.Location = new System.Drawing.Point(185, 308);
            this.dgSkillList.MultiSelect = false;
            this.dgSkillList.Name = "dgSkillList";
            this.dgSkillList.ReadOnly = true;
            this.dgSkillList.RowHeadersWidth = 20;
            this.dgSkillList.RowTemplate.Height = 21;
            this.dgSkillList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgSkillList.Size = new System.Drawing.Size(504, 225);
            this.dgSkillList.TabIndex = 3;
            this.dgSkillList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgSkillList_ColumnHeaderMouseClick);
            this.dgSkillList.SelectionChanged += new System.EventHandler(this.dgSkillList_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "技能表示";
            this.dataGridViewTextBoxColumn4.HeaderText = "技能名";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.dataGridViewTextBoxColumn4.Width = 150;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "種別リスト";
            this.dataGridViewTextBoxColumn5.HeaderText = "種別";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "説明";
            this.dataGridViewTextBoxColumn6.HeaderText = "説明";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(614, 539);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 24);
            this.btnClose.TabIndex = 5;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(183, 539);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(290, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "セルを選択して上部のフォームで使用ＣＰを設定してください。";
            // 
            // SkillForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(691, 567);
            this.Controls.Add(this.lblCaution);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.dgSkillList);
            this.Controls.Add(this.lstSkillGenre);
            this.Controls.Add(this.grpSkillInput);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SkillForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "技能選択";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SkillForm_FormClosing);
            this.grpSkillInput.ResumeLayout(false);
            this.grpSkillInput.PerformLayout();
            this.grpUserDefine.ResumeLayout(false);
            this.grpUserDefine.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBaseStatusPlus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTechnologyLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgSkillList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox grpSkillInput;
        private System.Windows.Forms.ComboBox cmbBaseStatus;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbSkillDifficulty;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cmbSkillType;
        private System.Windows.Forms.TextBox txtSkillName;
        private System.Windows.Forms.Label lblCaution;
        private System.Windows.Forms.Label lblUserDefineCP;
        private System.Windows.Forms.TextBox txtSkillDetail;
        private System.Windows.Forms.Label lblTechnologyLevel;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnEntrySkill;
        private System.Windows.Forms.Label lblSpecialty;
        private System.Windows.Forms.TextBox txtSpecialty1;
        private System.Windows.Forms.CheckBox chkEideticMemory;
        private System.Windows.Forms.ComboBox cmbUsedCP;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.NumericUpDown nudTechnologyLevel;
        private System.Windows.Forms.ListBox lstSkillGenre;
        private System.Windows.Forms.DataGridView dgSkillList;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudBaseStatusPlus;
        private System.Windows.Forms.Label lblBaseStatusPlusTitle;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.ListView lstSkillLevel;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ListBox lstNonLearnSkillBase;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txtExtra;
        private System.Windows.Forms.TextBox txtSpecialty2;
        private System.Windows.Forms.GroupBox grpUserDefine;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cmbSkillDifficultyDetail;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cmbBaseSkill;
        private System.Windows.Forms.RadioButton rdoUserDefine2;
        private System.Windows.Forms.RadioButton rdoUserDefine1;
        private System.Windows.Forms.Label lblCpStep;
    }
}
