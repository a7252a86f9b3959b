/*
 * Lists characters parsed from the given text and hands the chosen id, rule and total cp back to
 * the caller. Id 0 marks a new-character row, and id -1 marks a restore row built from saved
 * settings. When the restore row is added, the constructor presets DialogResult to OK, so the
 * caller can skip showing the dialog. If the dialog does appear, the Shown handler clears that
 * preset.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GurpsCharacterGenerator
{
	public class SelectCharacterForm : Form
	{
		private int character_id;
		private int total_cp;
		private string local_rule;
		private DataTable dt;
		private TabDatabase tdSettings;

		private IContainer components = null;
		private Button btnEnter;
		private Label label1;
		private DataGridView dgCharacter;
		private Button btnCancel;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column3;
		private DataGridViewTextBoxColumn Column4;

		public SelectCharacterForm(TabDatabase tdSettings, string chara_list)
		{
			InitializeComponent();
			dgCharacter.AutoGenerateColumns = false;
			if (Form1.USE_BUTTON_COLOR)
			{
				btnEnter.BackColor = Form1.BUTTON_COLOR_ENTRY;
			}

			this.tdSettings = tdSettings;
			// Both columns are declared int, so the later (int) casts on id and total cp succeed.
			TabDatabase tdCList = new TabDatabase("キャラリスト", 2);
			tdCList.SetupIntKeys("キャラＩＤ", "総ＣＰ");
			dt = tdCList.LoadFileFromText(chara_list);

			// Restoring needs the saved data file next to the executable, plus a nonempty rule and
			// a positive total cp in the settings.
			if (File.Exists(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"data/character.xml")))
			{
				local_rule = tdSettings.SearchKey1Value("ルール", "string") + "";
				total_cp = tdSettings.SearchKey1ValueInt("総ＣＰ", "int", 0);
				if (local_rule != "" && total_cp > 0)
				{
					DataRow dr = dt.NewRow();
					dr["キャラＩＤ"] = -1;
					character_id = -1;
					dr["キャラ名"] = "≪直前の作業キャラ≫";
					dt.Rows.InsertAt(dr, 0);
					DialogResult = DialogResult.OK;
				}
			}

			dgCharacter.DataSource = dt;
			// Display text is rewritten in the bound table itself. Id 0 rows get a fixed name, and
			// a 公開 value of "1" or "0" becomes a mark or a blank.
			foreach (DataGridViewRow dgvr in dgCharacter.Rows)
			{
				DataRowView drv = (DataRowView)dgvr.DataBoundItem;
				if ((int)drv["キャラＩＤ"] == 0)
				{
					drv.Row["キャラ名"] = "≪新規作成≫";
				}
				switch (drv["公開"] + "")
				{
					case "1":
						drv.Row["公開"] = "○";
						break;
					case "0":
						drv.Row["公開"] = "";
						break;
				}
			}
		}

		private void SelectCharacterForm_Shown(object sender, EventArgs e) {
			// 起動時に保存したデータからロードしたい場合は、OKが押されている。その、OKを解除する
			DialogResult = DialogResult.None;
		}

		private void dgCharacter_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			// Only the name column is colored: blue for id 0 and red for the restore row.
			if (e.ColumnIndex == 0)
			{
				DataGridViewRow dgvr = dgCharacter.Rows[e.RowIndex];
				DataRowView drv = (DataRowView)dgvr.DataBoundItem;
				if ((int)drv["キャラＩＤ"] == 0)
				{
					dgvr.Cells[0].Style.ForeColor = Color.Blue;
				}
				else if ((int)drv["キャラＩＤ"] == -1)
				{
					dgvr.Cells[0].Style.ForeColor = Color.Red;
				}
			}
		}

		public int GetCharacterId()
		{
			return character_id;
		}

		public string GetLocalRule()
		{
			return local_rule;
		}

		public int GetTotalCp()
		{
			return total_cp;
		}

		private void dgCharacter_SelectionChanged(object sender, EventArgs e)
		{
			btnEnter.Enabled = dgCharacter.SelectedRows.Count > 0;
		}

		/// <summary>
		/// Copies the selected row's values into the fields that the getters return. If no row is
		/// selected, the values set by the constructor stay.
		/// </summary>
		private void btnEnter_Click(object sender, EventArgs e) {
			if (dgCharacter.SelectedRows.Count == 0) {
				return;
			}
			DataRowView drv = (DataRowView)dgCharacter.SelectedRows[0].DataBoundItem;
			character_id = (int)drv["キャラＩＤ"];
			local_rule = drv["ルール"] + "";
			total_cp = (int)drv["総ＣＰ"];
			DialogResult = DialogResult.OK;
			this.Close();
		}

		private void dgCharacter_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
			if (dgCharacter.SelectedRows.Count > 0) {
				btnEnter.PerformClick();
			}
		}

		private void btnCancel_Click(object sender, EventArgs e) {
			DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Columns bind by DataPropertyName, and the constructor turns AutoGenerateColumns off, so
		/// only these four columns show. btnEnter starts disabled until a row is selected.
		/// </summary>
		private void InitializeComponent()
		{
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(SelectCharacterForm));
			this.btnEnter = new Button();
			this.label1 = new Label();
			this.dgCharacter = new DataGridView();
			this.btnCancel = new Button();
			this.Column1 = new DataGridViewTextBoxColumn();
			this.Column2 = new DataGridViewTextBoxColumn();
			this.Column3 = new DataGridViewTextBoxColumn();
			this.Column4 = new DataGridViewTextBoxColumn();
			((ISupportInitialize)(this.dgCharacter)).BeginInit();
			this.SuspendLayout();
			// 
			// btnEnter
			// 
			this.btnEnter.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnEnter.Enabled = false;
			this.btnEnter.Location = new Point(247, 197);
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.Size = new Size(75, 23);
			this.btnEnter.TabIndex = 10;
			this.btnEnter.Text = "決定";
			this.btnEnter.UseVisualStyleBackColor = true;
			this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
			// 
			// label1
			// 
			this.label1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.label1.AutoSize = true;
			this.label1.Location = new Point(12, 182);
			this.label1.Name = "label1";
			this.label1.Size = new Size(262, 12);
			this.label1.TabIndex = 11;
			this.label1.Text = "作業中以外のキャラを選ぶと、作業中データは消えます";
			// 
			// dgCharacter
			// 
			this.dgCharacter.AllowUserToAddRows = false;
			this.dgCharacter.AllowUserToDeleteRows = false;
			this.dgCharacter.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.dgCharacter.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
			this.dgCharacter.BackgroundColor = SystemColors.Window;
			this.dgCharacter.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgCharacter.Columns.AddRange(new DataGridViewColumn[] {
				this.Column1,
				this.Column2,
				this.Column3,
				this.Column4});
			this.dgCharacter.Location = new Point(4, 4);
			this.dgCharacter.Name = "dgCharacter";
			this.dgCharacter.ReadOnly = true;
			this.dgCharacter.RowHeadersVisible = false;
			this.dgCharacter.RowTemplate.Height = 21;
			this.dgCharacter.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgCharacter.Size = new Size(399, 175);
			this.dgCharacter.TabIndex = 12;
			this.dgCharacter.CellDoubleClick += new DataGridViewCellEventHandler(this.dgCharacter_CellDoubleClick);
			this.dgCharacter.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dgCharacter_CellFormatting);
			this.dgCharacter.SelectionChanged += new EventHandler(this.dgCharacter_SelectionChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(328, 197);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = 13;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			// 
			// Column1
			// 
			this.Column1.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.Column1.DataPropertyName = "キャラ名";
			this.Column1.HeaderText = "名前";
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			// 
			// Column2
			// 
			this.Column2.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			this.Column2.DataPropertyName = "ネットワーク名";
			this.Column2.HeaderText = "ﾈｯﾄﾜｰｸ";
			this.Column2.Name = "Column2";
			this.Column2.ReadOnly = true;
			// 
			// Column3
			// 
			this.Column3.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.Column3.DataPropertyName = "総ＣＰ";
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.Column3.DefaultCellStyle = dataGridViewCellStyle1;
			this.Column3.HeaderText = "cp";
			this.Column3.Name = "Column3";
			this.Column3.ReadOnly = true;
			this.Column3.Width = 45;
			// 
			// Column4
			// 
			this.Column4.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
			this.Column4.DataPropertyName = "公開";
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleCenter;
			this.Column4.DefaultCellStyle = dataGridViewCellStyle2;
			this.Column4.HeaderText = "公開";
			this.Column4.Name = "Column4";
			this.Column4.ReadOnly = true;
			this.Column4.Width = 60;
			// 
			// SelectCharacterForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(411, 223);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.dgCharacter);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.btnEnter);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SelectCharacterForm";
			this.ShowIcon = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "作成キャラクター選択";
			this.TopMost = true;
			this.Shown += new EventHandler(this.SelectCharacterForm_Shown);
			((ISupportInitialize)(this.dgCharacter)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
