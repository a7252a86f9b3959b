namespace GurpsCharacterGenerator
{
	partial class SelectFeatureForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFeatureForm));
			this.dgFeatureList = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnEnter = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.lstFeatureGenre = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.dgFeatureList)).BeginInit();
			this.SuspendLayout();
			// 
			// dgFeatureList
			// 
			this.dgFeatureList.AllowUserToAddRows = false;
			this.dgFeatureList.AllowUserToDeleteRows = false;
			this.dgFeatureList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dgFeatureList.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			this.dgFeatureList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.dataGridViewTextBoxColumn4,
			this.dataGridViewTextBoxColumn5,
			this.dataGridViewTextBoxColumn6});
			this.dgFeatureList.Location = new System.Drawing.Point(197, 12);
			this.dgFeatureList.MultiSelect = false;
			this.dgFeatureList.Name = "dgFeatureList";
			this.dgFeatureList.ReadOnly = true;
			this.dgFeatureList.RowHeadersWidth = 20;
			this.dgFeatureList.RowTemplate.Height = 21;
			this.dgFeatureList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgFeatureList.Size = new System.Drawing.Size(415, 399);
			this.dgFeatureList.TabIndex = 2;
			this.dgFeatureList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgFeatureList_CellDoubleClick);
			this.dgFeatureList.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgFeatureList_CellFormatting);
			this.dgFeatureList.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgFeatureList_ColumnHeaderMouseClick);
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.DataPropertyName = "特徴名";
			this.dataGridViewTextBoxColumn4.HeaderText = "特徴/妖力/弱点名";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
			this.dataGridViewTextBoxColumn4.Width = 150;
			// 
			// dataGridViewTextBoxColumn5
			// 
			this.dataGridViewTextBoxColumn5.DataPropertyName = "ＣＰリスト";
			this.dataGridViewTextBoxColumn5.HeaderText = "CP";
			this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
			this.dataGridViewTextBoxColumn5.ReadOnly = true;
			this.dataGridViewTextBoxColumn5.Width = 120;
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
			this.btnClose.Location = new System.Drawing.Point(537, 417);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 24);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "閉じる";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnEnter
			// 
			this.btnEnter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEnter.Location = new System.Drawing.Point(456, 417);
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.Size = new System.Drawing.Size(75, 24);
			this.btnEnter.TabIndex = 5;
			this.btnEnter.Text = "詳細";
			this.btnEnter.UseVisualStyleBackColor = true;
			this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(124, 417);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(326, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "セルを選択して『詳細』ボタンを押すか、セルをダブルクリックしてください";
			// 
			// lstFeatureGenre
			// 
			this.lstFeatureGenre.FormattingEnabled = true;
			this.lstFeatureGenre.ItemHeight = 12;
			this.lstFeatureGenre.Items.AddRange(new object[] {
			"≪取得済み≫",
			"取得済み特徴",
			"取得済み妖力",
			"取得済み弱点",
			"",
			"≪特徴≫",
			"社会系",
			"肉体系",
			"精神系",
			"仲間/敵",
			"格闘動作",
			"",
			"≪妖力≫",
			"1.まず第1印象は？",
			"2.どのくらい強い",
			"3.身長と体重はどれくらい？",
			"4.全体的にどうなってますか？",
			"5.何があっても、これなら平気？",
			"6.あなたの目はいくつ？",
			"7.耳や鼻は敏感ですか？",
			"8.食べるだけが、口の役目じゃない",
			"9.どうやって敵を殴りますか？",
			"10.走るか、飛ぶか、それとも泳ぐか？",
			"11.その他にも、いろいろあるね",
			"",
			"≪弱点≫",
			"弱点",
			"",
			"≪ユーザー定義≫",
			"ユーザー定義"});
			this.lstFeatureGenre.Location = new System.Drawing.Point(13, 13);
			this.lstFeatureGenre.Name = "lstFeatureGenre";
			this.lstFeatureGenre.Size = new System.Drawing.Size(178, 364);
			this.lstFeatureGenre.TabIndex = 7;
			this.lstFeatureGenre.SelectedIndexChanged += new System.EventHandler(this.lstFeatureGenre_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(13, 380);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(178, 37);
			this.label2.TabIndex = 8;
			this.label2.Text = "上記ジャンルにかかわりなく、CPがマイナスの妖力は弱点扱いにしています。";
			// 
			// SelectFeatureForm
			// 
			this.AcceptButton = this.btnEnter;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(624, 449);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lstFeatureGenre);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnEnter);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.dgFeatureList);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(600, 480);
			this.Name = "SelectFeatureForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "特徴/妖力/弱点 選択";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SelectFeatureForm_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this.dgFeatureList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		private System.Windows.Forms.DataGridView dgFeatureList;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnEnter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox lstFeatureGenre;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
		private System.Windows.Forms.Label label2;
	}
}
