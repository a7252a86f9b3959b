/*
 * Lets the user attach up to three attack patterns, each a damage base, a damage type and a bonus,
 * to a 妖力 feature used with a chosen skill, stored as rows of the "ダメージ" tab database. The
 * constructor builds two list sources: the character's skills, each flagged as a battle skill or
 * not, and the 妖力 features that qualify. Changing either list first writes the patterns on screen
 * back to the table through SaveChangeStatus, then shows the rows for the new pair through
 * ReloadData. The is_start flag blocks both saving and reloading until the constructor ends, and
 * the 完了 button saves once more before closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace GurpsCharacterGenerator {

	/// <summary>
	/// 攻撃手段の設定
	/// </summary>
	public class EntryAtackWeponForm : Form {
		private Form1 parent_form;
		/// <summary>
		/// Rows keyed by 名前, NUMBER and 技能; each row is one attack pattern for that feature and
		/// skill.
		/// </summary>
		private TabDatabase tdDamageMaster;
		/// <summary>
		/// View bound to lstUseSkill; its RowFilter switches between battle skills only and every
		/// skill.
		/// </summary>
		private DataView dvSkillList;

		/// <summary>
		/// feature_name, feature_number and skill_name name the pair whose rows are on screen;
		/// SaveChangeStatus writes to them, so the handlers save before they overwrite these
		/// fields.
		/// </summary>
		private string feature_name;
		private int feature_number;
		private string skill_name;
		#region デザイナによる生成項目
		private IContainer components;
		private NumericUpDown nudDamageBonus1;
		private ListBox lstAtackBase1;
		private ListBox lstAtackType1;
		private ListBox lstUseSkill;
		private Label label1;
		private Label label2;
		private Label label3;
		private Label label4;
		private Panel pnlWepon1;
		private CheckBox chkAtackWepon2;
		private Panel pnlWepon2;
		private Label label5;
		private ListBox lstAtackBase2;
		private Label label6;
		private NumericUpDown nudDamageBonus2;
		private ListBox lstAtackType2;
		private Label label7;
		private Panel pnlWepon3;
		private Label label8;
		private ListBox lstAtackBase3;
		private Label label9;
		private NumericUpDown nudDamageBonus3;
		private ListBox lstAtackType3;
		private Label label10;
		private CheckBox chkAtackWepon3;
		private Label label11;
		private Label label12;
		private Button btnEntry;
		private Label label13;
		private CheckBox chkAtackWepon1;
		private Label label14;
		private ListBox lstBaseYouryoku;
		private Label label15;
		/// <summary>
		/// While true, selection events raised during data binding neither write to nor read from
		/// the damage table.
		/// </summary>
		private bool is_start = true;
		private CheckBox chkViewNonBattleSkill;
		private Panel pnlMain;
		#endregion

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent_form">親フォーム画面オブジェクト</param>
		public EntryAtackWeponForm (Form1 parent_form) : base () {
			InitializeComponent();
			if (Form1.USE_BUTTON_COLOR) {
				this.btnEntry.BackColor = Form1.BUTTON_COLOR_ENTRY;
			}

			this.parent_form = parent_form;
			this.tdDamageMaster = this.parent_form.character.GetTabDatabase("ダメージ");

			DataTable skill_data_table = new DataTable();
			skill_data_table.Columns.Add("text", typeof(string));
			// Every skill counts as a battle skill unless the switch below sets 0.
			skill_data_table.Columns.Add("戦闘系", typeof(int)).DefaultValue = 1;
			skill_data_table.Columns.Add("SKILL_NUMBER", typeof(int));
			DataRow new_row;
			string skill_group;

			foreach (DataRow row in this.parent_form.character.GetSkillTable().Rows) {
				new_row = skill_data_table.NewRow();
				new_row["text"] = row["技能名"] + "";
				new_row["SKILL_NUMBER"] = (int)row["SKILL_NUMBER"];
				// The text from the first "／" to the end is cut off before the master lookup, so a
				// skill "A／B" is looked up as "A".
				skill_group = this.parent_form.character.GetMasterData("技能"
					, commonRegex.regex.replace(row["技能名"] + "", "／.+", "")
					, "技能系統") + "";
				switch(skill_group) {
					case "戦闘系":
					case "格闘系":
					break;
					default:
					new_row["戦闘系"] = 0;
					break;
				}

				skill_data_table.Rows.Add(new_row);
			}

			this.lstUseSkill.DisplayMember = "text";
			this.dvSkillList = skill_data_table.DefaultView;
			// Only battle skills are listed at first; chkViewNonBattleSkill clears this filter.
			this.dvSkillList.RowFilter = "戦闘系=1";
			this.lstUseSkill.DataSource = this.dvSkillList;

			//基準とダメージ型のデフォルト設定
			for (int i = 1; i <= 3; i++) {
				((ListBox)Form1.FindControl(this, "lstAtackBase" + i)).SelectedIndex = 1;
				((ListBox)Form1.FindControl(this, "lstAtackType" + i)).SelectedIndex = 0;
			}

			//妖力一覧の表示
			DataTable yoryoku_list_table = new DataTable();
			yoryoku_list_table.Columns.Add("text", typeof(string));
			yoryoku_list_table.Columns.Add("特徴名", typeof(string));
			yoryoku_list_table.Columns.Add("FEATURE_NUMBER", typeof(int));
			var ft = this.parent_form.character.GetFeatureTable();
			DataRow master_row;
			foreach (DataRow row in ft.Select("特徴ジャンル='妖力'")) {
				// Features named 衣装 are always listed; any other 妖力 is listed only when its master
				// row, found after stripping a leading full-width space, has 特徴種別 ユーザー定義.
				if ((row["特徴名"] + "") != "衣装") {
					master_row = this.parent_form.character.GetMasterRow1("特徴"
						, commonRegex.regex.replace(row["特徴名"] + "", "^　", ""));
					if ((master_row["特徴種別"] + "") != "ユーザー定義") {
							continue;
					}
				}

				new_row = yoryoku_list_table.NewRow();
				if ((row["補足"] + "") != "") {
					new_row["text"] = row["個別名"] + "　／　" + row["補足"];
				} else {
					new_row["text"] = row["個別名"] + "";
				}
				new_row["特徴名"] = row["特徴名"] + "";
				new_row["FEATURE_NUMBER"] = (int)row["FEATURE_NUMBER"];
				yoryoku_list_table.Rows.Add(new_row);
			}
			this.lstBaseYouryoku.DisplayMember = "text";
			this.lstBaseYouryoku.DataSource = yoryoku_list_table;

			// Forced because is_start is still true; this sets pnlMain's enabled state from
			// whatever selection the binding left.
			ReloadData(force: true);
			is_start = false;
		}

		/// <summary>
		/// 値変更時処理 - 武器選択のon/offに伴うパネル制御変更
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		void chkAtackWepon1_CheckedChanged(object sender, EventArgs e) {
			// Shared by all three checkboxes, so every panel is re-synced to its own checkbox on
			// any change.
			this.pnlWepon1.Enabled = this.chkAtackWepon1.Checked;
			this.pnlWepon2.Enabled = this.chkAtackWepon2.Checked;
			this.pnlWepon3.Enabled = this.chkAtackWepon3.Checked;
		}

		#region イベント処理
		/// <summary>
		/// 値変更時処理
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		private void lstBaseYouryoku_SelectedIndexChanged(object sender, EventArgs e) {
			// Runs before the fields change, so the edits are stored under the previous feature
			// and skill.
			SaveChangeStatus();
			var row = (DataRowView)this.lstBaseYouryoku.SelectedItem;
			this.feature_name = row["特徴名"] + "";
			this.feature_number = (int)row["FEATURE_NUMBER"];

			// Finds the first stored row of this feature whose skill is in the current filtered
			// view and stops the scan there; rows checked before it whose skill exists but is
			// filtered out are kept, and rows whose skill is absent from the skill table are
			// queued for deletion.
			int new_skill_index = -1;
			var remove_target = new Queue<DataRow>();
			foreach(DataRow data_row 
				in this.tdDamageMaster.Table.Select("名前='" + (this.feature_name + "").Replace("'", "''")
					+ "' AND NUMBER=" + this.feature_number)) {
				var skill_name = data_row["技能"] + ""; 
				var skill_list = (DataView)this.lstUseSkill.DataSource;
				var found = false;
				for (var i = 0; i < skill_list.Count; i++) {
					if ((skill_list[i]["text"] + "") == skill_name) {
						new_skill_index = i;
						found = true;
						break;
					}
				}
				if (found) {
					break;
				}
				if (skill_list.Table.Select("text='" + skill_name.Replace("'", "''") + "'").Length > 0) {
					continue;
				}
				remove_target.Enqueue(data_row);
			}

			// Deletion waits until the Select loop has finished, so the loop never sees a removed
			// row.
			while (remove_target.Count > 0) {
				this.tdDamageMaster.RemoveRow(remove_target.Dequeue());
			}

			// Loads the new feature with the old skill; setting SelectedIndex afterwards, when it
			// changes the index, runs lstUseSkill_SelectedIndexChanged to load the found skill.
			ReloadData();
			if (new_skill_index >= 0) {
				this.lstUseSkill.SelectedIndex = new_skill_index;
			}
		}
		
		/// <summary>
		/// 値変更時処理
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		private void lstUseSkill_SelectedIndexChanged(object sender, EventArgs e) {
			SaveChangeStatus();
			// The display text is the "text" column, the same value stored in 技能.
			this.skill_name = this.lstUseSkill.Text;
			ReloadData();
		}

		/// <summary>
		/// 再読み込み
		/// </summary>
		///<param name="force">開始時</param>
		private void ReloadData(bool force = false) {
			if (is_start && !force) {
				return;
			}
			// With no feature or no skill selected, the whole pattern area is disabled and nothing
			// is loaded.
			if (lstBaseYouryoku.SelectedIndex < 0) {
				this.pnlMain.Enabled = false;
				return;
			}
			if (lstUseSkill.SelectedIndex < 0) {
				this.pnlMain.Enabled = false;
				return;
			}
			this.pnlMain.Enabled = true;
			
			// found_no is 1-based so row n fills slot n; index 0 of chk_checked is unused. A
			// fourth matching row raises found_no to 4 and ends the loop, so only three rows are
			// shown.
			var found_no = 0;
			var chk_checked = new bool[] {false, false, false, false};
			foreach(DataRow data_row 
				in this.tdDamageMaster.Table.Select("名前='" + (this.feature_name + "").Replace("'", "''")
					+ "' AND NUMBER=" + this.feature_number + " AND 技能='"
					+ (this.skill_name + "").Replace("'", "''") + "'")) {
				if (++found_no >= chk_checked.Length) {
					break;
				}
				chk_checked[found_no] = true;
				var lstBase = (ListBox)Form1.FindControl(this, "lstAtackBase" + found_no);
				var lstType = (ListBox)Form1.FindControl(this, "lstAtackType" + found_no);
				// Matches the stored text against the three fixed items; when nothing matches, the
				// list keeps its earlier selection.
				for (var j = 0; j < 3; j++) {
					if (lstBase.Items[j].ToString() == data_row["基準"] + "") {
						lstBase.SelectedIndex = j;
					}
					if (lstType.Items[j].ToString() == data_row["攻撃型"] + "") {
						lstType.SelectedIndex = j;
					}
				}
				var nudDmgBonus = (NumericUpDown)Form1.FindControl(this, "nudDamageBonus" + found_no);
				// NumericUpDown throws when the value lies outside its range, here -100 (designer
				// Minimum) to 100 (default Maximum).
				nudDmgBonus.Value = (int)data_row["追加ダメージ"];
			}

			// Slots with no row are unchecked, which disables their panels; their controls keep
			// the values shown before.
			for (var i = 1; i <= 3; i++) {
				((CheckBox)Form1.FindControl(this, "chkAtackWepon" + i)).Checked = chk_checked[i];
			}

		}
		
		/// <summary>
		/// 値変更時処理
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		private void ItemChanged(object sender, EventArgs e) {
		}
		#endregion

		/// <summary>
		/// 変更状態を保存
		/// </summary>
		private void SaveChangeStatus() {
			if (is_start) {
				return;
			}

			// Every stored row of the current triple is deleted and one row is added per checked
			// slot, so unchecking a slot drops that pattern.
			foreach(DataRow data_row 
				in this.tdDamageMaster.Table.Select("名前='" + (this.feature_name + "").Replace("'", "''")
					+ "' AND NUMBER=" + this.feature_number + " AND 技能='"
					+ (this.skill_name + "").Replace("'", "''") + "'")) {
				this.tdDamageMaster.RemoveRow(data_row);
			}

			for (var i = 1; i <= 3; i++) {
				if (((CheckBox)Form1.FindControl(this, "chkAtackWepon" + i)).Checked) {
					var lstBase = (ListBox)Form1.FindControl(this, "lstAtackBase" + i);
					var lstType = (ListBox)Form1.FindControl(this, "lstAtackType" + i);
					var nudDmgBonus = (NumericUpDown)Form1.FindControl(this, "nudDamageBonus" + i);

					var new_row = this.tdDamageMaster.Table.NewRow();
					new_row["名前"] = this.feature_name;
					new_row["NUMBER"] = this.feature_number;
					new_row["攻撃型"] = lstType.Text;
					new_row["基準"] = lstBase.Text;
					new_row["技能"] = this.skill_name;
					new_row["追加ダメージ"] = (int)nudDmgBonus.Value;

					this.tdDamageMaster.EntryOtherTableRow(new_row, true);
				}
			}

			// Commits all pending row changes in the damage table.
			this.tdDamageMaster.Table.AcceptChanges();
		}
		
		/// <summary>
		/// クリック時処理
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		private void btnEntry_Click(object sender, EventArgs e) {
			// Saves the pair on screen, since only selection changes save otherwise.
			SaveChangeStatus();
			this.Close();
		}
		
		/// <summary>
		/// 値変更時処理
		/// </summary>
		/// <param name="sender">イベントオブジェクト</param>
		/// <param name="e">イベント引数オブジェクト</param>
		private void chkViewNonBattleSkill_CheckedChanged(object sender, EventArgs e) {
			// The empty filter shows every skill, and the bound list refreshes from the same view.
			if (this.chkViewNonBattleSkill.Checked) {
				this.dvSkillList.RowFilter = "";
			} else {
				this.dvSkillList.RowFilter = "戦闘系=1";
			}
		}
		

		/// <summary>
		/// オブジェクトを破棄
		/// </summary>
		/// <param name="disposing">マネージリソースを破棄する場合はtrue</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region デザイナコード
		/// <summary>
		/// The numbered controls are found by name string through Form1.FindControl, so their names
		/// must keep the 1 to 3 suffixes.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EntryAtackWeponForm));
			this.nudDamageBonus1 = new System.Windows.Forms.NumericUpDown();
			this.lstAtackBase1 = new System.Windows.Forms.ListBox();
			this.lstAtackType1 = new System.Windows.Forms.ListBox();
			this.lstUseSkill = new System.Windows.Forms.ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.pnlWepon1 = new System.Windows.Forms.Panel();
			this.chkAtackWepon2 = new System.Windows.Forms.CheckBox();
			this.pnlWepon2 = new System.Windows.Forms.Panel();
			this.label5 = new System.Windows.Forms.Label();
			this.lstAtackBase2 = new System.Windows.Forms.ListBox();
			this.label6 = new System.Windows.Forms.Label();
			this.nudDamageBonus2 = new System.Windows.Forms.NumericUpDown();
			this.lstAtackType2 = new System.Windows.Forms.ListBox();
			this.label7 = new System.Windows.Forms.Label();
			this.pnlWepon3 = new System.Windows.Forms.Panel();
			this.label8 = new System.Windows.Forms.Label();
			this.lstAtackBase3 = new System.Windows.Forms.ListBox();
			this.label9 = new System.Windows.Forms.Label();
			this.nudDamageBonus3 = new System.Windows.Forms.NumericUpDown();
			this.lstAtackType3 = new System.Windows.Forms.ListBox();
			this.label10 = new System.Windows.Forms.Label();
			this.chkAtackWepon3 = new System.Windows.Forms.CheckBox();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.btnEntry = new System.Windows.Forms.Button();
			this.label13 = new System.Windows.Forms.Label();
			this.chkAtackWepon1 = new System.Windows.Forms.CheckBox();
			this.label14 = new System.Windows.Forms.Label();
			this.lstBaseYouryoku = new System.Windows.Forms.ListBox();
			this.label15 = new System.Windows.Forms.Label();
			this.chkViewNonBattleSkill = new System.Windows.Forms.CheckBox();
			this.pnlMain = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.nudDamageBonus1)).BeginInit();
			this.pnlWepon1.SuspendLayout();
			this.pnlWepon2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDamageBonus2)).BeginInit();
			this.pnlWepon3.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDamageBonus3)).BeginInit();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// nudDamageBonus1
			// 
			this.nudDamageBonus1.Location = new System.Drawing.Point(66, 26);
			this.nudDamageBonus1.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudDamageBonus1.Name = "nudDamageBonus1";
			this.nudDamageBonus1.Size = new System.Drawing.Size(50, 19);
			this.nudDamageBonus1.TabIndex = 12;
			this.nudDamageBonus1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudDamageBonus1.ValueChanged += new System.EventHandler(this.ItemChanged);
			// 
			// lstAtackBase1
			// 
			this.lstAtackBase1.DisplayMember = "text";
			this.lstAtackBase1.FormattingEnabled = true;
			this.lstAtackBase1.ItemHeight = 12;
			this.lstAtackBase1.Items.AddRange(new object[] {
            "素手",
            "突き",
            "振り"});
			this.lstAtackBase1.Location = new System.Drawing.Point(3, 15);
			this.lstAtackBase1.Name = "lstAtackBase1";
			this.lstAtackBase1.Size = new System.Drawing.Size(35, 40);
			this.lstAtackBase1.TabIndex = 13;
			this.lstAtackBase1.SelectedIndexChanged += new System.EventHandler(this.ItemChanged);
			// 
			// lstAtackType1
			// 
			this.lstAtackType1.DisplayMember = "text";
			this.lstAtackType1.FormattingEnabled = true;
			this.lstAtackType1.ItemHeight = 12;
			this.lstAtackType1.Items.AddRange(new object[] {
            "叩き",
            "切り",
            "刺し"});
			this.lstAtackType1.Location = new System.Drawing.Point(133, 15);
			this.lstAtackType1.Name = "lstAtackType1";
			this.lstAtackType1.Size = new System.Drawing.Size(33, 40);
			this.lstAtackType1.TabIndex = 14;
			this.lstAtackType1.SelectedIndexChanged += new System.EventHandler(this.ItemChanged);
			// 
			// lstUseSkill
			// 
			this.lstUseSkill.DisplayMember = "text";
			this.lstUseSkill.FormattingEnabled = true;
			this.lstUseSkill.ItemHeight = 12;
			this.lstUseSkill.Location = new System.Drawing.Point(12, 107);
			this.lstUseSkill.Name = "lstUseSkill";
			this.lstUseSkill.Size = new System.Drawing.Size(203, 124);
			this.lstUseSkill.TabIndex = 15;
			this.lstUseSkill.SelectedIndexChanged += new System.EventHandler(this.lstUseSkill_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(43, 28);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(17, 12);
			this.label1.TabIndex = 16;
			this.label1.Text = "＋";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(42, 12);
			this.label2.TabIndex = 17;
			this.label2.Text = "ダメージ";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(121, 0);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(54, 12);
			this.label3.TabIndex = 18;
			this.label3.Text = "ダメージ型";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 91);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(53, 12);
			this.label4.TabIndex = 19;
			this.label4.Text = "使用技能";
			// 
			// pnlWepon1
			// 
			this.pnlWepon1.Controls.Add(this.label2);
			this.pnlWepon1.Controls.Add(this.lstAtackBase1);
			this.pnlWepon1.Controls.Add(this.label3);
			this.pnlWepon1.Controls.Add(this.nudDamageBonus1);
			this.pnlWepon1.Controls.Add(this.lstAtackType1);
			this.pnlWepon1.Controls.Add(this.label1);
			this.pnlWepon1.Enabled = false;
			this.pnlWepon1.Location = new System.Drawing.Point(47, 3);
			this.pnlWepon1.Name = "pnlWepon1";
			this.pnlWepon1.Size = new System.Drawing.Size(181, 60);
			this.pnlWepon1.TabIndex = 20;
			// 
			// chkAtackWepon2
			// 
			this.chkAtackWepon2.AutoSize = true;
			this.chkAtackWepon2.Location = new System.Drawing.Point(25, 97);
			this.chkAtackWepon2.Name = "chkAtackWepon2";
			this.chkAtackWepon2.Size = new System.Drawing.Size(15, 14);
			this.chkAtackWepon2.TabIndex = 21;
			this.chkAtackWepon2.UseVisualStyleBackColor = true;
			this.chkAtackWepon2.CheckedChanged += new System.EventHandler(this.chkAtackWepon1_CheckedChanged);
			// 
			// pnlWepon2
			// 
			this.pnlWepon2.Controls.Add(this.label5);
			this.pnlWepon2.Controls.Add(this.lstAtackBase2);
			this.pnlWepon2.Controls.Add(this.label6);
			this.pnlWepon2.Controls.Add(this.nudDamageBonus2);
			this.pnlWepon2.Controls.Add(this.lstAtackType2);
			this.pnlWepon2.Controls.Add(this.label7);
			this.pnlWepon2.Enabled = false;
			this.pnlWepon2.Location = new System.Drawing.Point(46, 69);
			this.pnlWepon2.Name = "pnlWepon2";
			this.pnlWepon2.Size = new System.Drawing.Size(181, 60);
			this.pnlWepon2.TabIndex = 21;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(3, 0);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(42, 12);
			this.label5.TabIndex = 17;
			this.label5.Text = "ダメージ";
			// 
			// lstAtackBase2
			// 
			this.lstAtackBase2.DisplayMember = "text";
			this.lstAtackBase2.FormattingEnabled = true;
			this.lstAtackBase2.ItemHeight = 12;
			this.lstAtackBase2.Items.AddRange(new object[] {
            "素手",
            "突き",
            "振り"});
			this.lstAtackBase2.Location = new System.Drawing.Point(3, 15);
			this.lstAtackBase2.Name = "lstAtackBase2";
			this.lstAtackBase2.Size = new System.Drawing.Size(35, 40);
			this.lstAtackBase2.TabIndex = 13;
			this.lstAtackBase2.SelectedIndexChanged += new System.EventHandler(this.ItemChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(121, 0);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(54, 12);
			this.label6.TabIndex = 18;
			this.label6.Text = "ダメージ型";
			// 
			// nudDamageBonus2
			// 
			this.nudDamageBonus2.Location = new System.Drawing.Point(66, 26);
			this.nudDamageBonus2.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudDamageBonus2.Name = "nudDamageBonus2";
			this.nudDamageBonus2.Size = new System.Drawing.Size(50, 19);
			this.nudDamageBonus2.TabIndex = 12;
			this.nudDamageBonus2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudDamageBonus2.ValueChanged += new System.EventHandler(this.ItemChanged);
			// 
			// lstAtackType2
			// 
			this.lstAtackType2.DisplayMember = "text";
			this.lstAtackType2.FormattingEnabled = true;
			this.lstAtackType2.ItemHeight = 12;
			this.lstAtackType2.Items.AddRange(new object[] {
            "叩き",
            "切り",
            "刺し"});
			this.lstAtackType2.Location = new System.Drawing.Point(133, 15);
			this.lstAtackType2.Name = "lstAtackType2";
			this.lstAtackType2.Size = new System.Drawing.Size(33, 40);
			this.lstAtackType2.TabIndex = 14;
			this.lstAtackType2.SelectedIndexChanged += new System.EventHandler(this.ItemChanged);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(43, 28);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(17, 12);
			this.label7.TabIndex = 16;
			this.label7.Text = "＋";
			// 
			// pnlWepon3
			// 
			this.pnlWepon3.Controls.Add(this.label8);
			this.pnlWepon3.Controls.Add(this.lstAtackBase3);
			this.pnlWepon3.Controls.Add(this.label9);
			this.pnlWepon3.Controls.Add(this.nudDamageBonus3);
			this.pnlWepon3.Controls.Add(this.lstAtackType3);
			this.pnlWepon3.Controls.Add(this.label10);
			this.pnlWepon3.Enabled = false;
			this.pnlWepon3.Location = new System.Drawing.Point(46, 135);
			this.pnlWepon3.Name = "pnlWepon3";
			this.pnlWepon3.Size = new System.Drawing.Size(181, 60);
			this.pnlWepon3.TabIndex = 23;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(3, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(42, 12);
			this.label8.TabIndex = 17;
			this.label8.Text = "ダメージ";
			// 
			// lstAtackBase3
			// 
			this.lstAtackBase3.DisplayMember = "text";
			this.lstAtackBase3.FormattingEnabled = true;
			this.lstAtackBase3.ItemHeight = 12;
			this.lstAtackBase3.Items.AddRange(new object[] {
            "素手",
            "突き",
            "振り"});
			this.lstAtackBase3.Location = new System.Drawing.Point(3, 15);
			this.lstAtackBase3.Name = "lstAtackBase3";
			this.lstAtackBase3.Size = new System.Drawing.Size(35, 40);
			this.lstAtackBase3.TabIndex = 13;
			this.lstAtackBase3.SelectedIndexChanged += new System.EventHandler(this.ItemChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(121, 0);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(54, 12);
			this.label9.TabIndex = 18;
			this.label9.Text = "ダメージ型";
			// 
			// nudDamageBonus3
			// 
			this.nudDamageBonus3.Location = new System.Drawing.Point(66, 26);
			this.nudDamageBonus3.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
			this.nudDamageBonus3.Name = "nudDamageBonus3";
			this.nudDamageBonus3.Size = new System.Drawing.Size(50, 19);
			this.nudDamageBonus3.TabIndex = 12;
			this.nudDamageBonus3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.nudDamageBonus3.ValueChanged += new System.EventHandler(this.ItemChanged);
			// 
			// lstAtackType3
			// 
			this.lstAtackType3.DisplayMember = "text";
			this.lstAtackType3.FormattingEnabled = true;
			this.lstAtackType3.ItemHeight = 12;
			this.lstAtackType3.Items.AddRange(new object[] {
            "叩き",
            "切り",
            "刺し"});
			this.lstAtackType3.Location = new System.Drawing.Point(133, 15);
			this.lstAtackType3.Name = "lstAtackType3";
			this.lstAtackType3.Size = new System.Drawing.Size(33, 40);
			this.lstAtackType3.TabIndex = 14;
			this.lstAtackType3.SelectedIndexChanged += new System.EventHandler(this.ItemChanged);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(43, 28);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(17, 12);
			this.label10.TabIndex = 16;
			this.label10.Text = "＋";
			// 
			// chkAtackWepon3
			// 
			this.chkAtackWepon3.AutoSize = true;
			this.chkAtackWepon3.Location = new System.Drawing.Point(25, 163);
			this.chkAtackWepon3.Name = "chkAtackWepon3";
			this.chkAtackWepon3.Size = new System.Drawing.Size(15, 14);
			this.chkAtackWepon3.TabIndex = 22;
			this.chkAtackWepon3.UseVisualStyleBackColor = true;
			this.chkAtackWepon3.CheckedChanged += new System.EventHandler(this.chkAtackWepon1_CheckedChanged);
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(14, 82);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(29, 12);
			this.label11.TabIndex = 19;
			this.label11.Text = "有効";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(14, 148);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(29, 12);
			this.label12.TabIndex = 24;
			this.label12.Text = "有効";
			// 
			// btnEntry
			// 
			this.btnEntry.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
			this.btnEntry.Location = new System.Drawing.Point(386, 233);
			this.btnEntry.Name = "btnEntry";
			this.btnEntry.Size = new System.Drawing.Size(75, 23);
			this.btnEntry.TabIndex = 25;
			this.btnEntry.Text = "完了";
			this.btnEntry.UseVisualStyleBackColor = true;
			this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(14, 16);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(29, 12);
			this.label13.TabIndex = 26;
			this.label13.Text = "有効";
			// 
			// chkAtackWepon1
			// 
			this.chkAtackWepon1.AutoSize = true;
			this.chkAtackWepon1.Location = new System.Drawing.Point(25, 31);
			this.chkAtackWepon1.Name = "chkAtackWepon1";
			this.chkAtackWepon1.Size = new System.Drawing.Size(15, 14);
			this.chkAtackWepon1.TabIndex = 27;
			this.chkAtackWepon1.UseVisualStyleBackColor = true;
			this.chkAtackWepon1.CheckedChanged += new System.EventHandler(this.chkAtackWepon1_CheckedChanged);
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(12, 9);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(98, 12);
			this.label14.TabIndex = 29;
			this.label14.Text = "武器として扱う妖力";
			// 
			// lstBaseYouryoku
			// 
			this.lstBaseYouryoku.DisplayMember = "text";
			this.lstBaseYouryoku.FormattingEnabled = true;
			this.lstBaseYouryoku.ItemHeight = 12;
			this.lstBaseYouryoku.Location = new System.Drawing.Point(12, 24);
			this.lstBaseYouryoku.Name = "lstBaseYouryoku";
			this.lstBaseYouryoku.Size = new System.Drawing.Size(203, 64);
			this.lstBaseYouryoku.TabIndex = 28;
			this.lstBaseYouryoku.SelectedIndexChanged += new System.EventHandler(this.lstBaseYouryoku_SelectedIndexChanged);
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(4, 198);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(240, 12);
			this.label15.TabIndex = 30;
			this.label15.Text = "『有効』を外すと、その攻撃パターンが削除されます";
			// 
			// chkViewNonBattleSkill
			// 
			this.chkViewNonBattleSkill.AutoSize = true;
			this.chkViewNonBattleSkill.Location = new System.Drawing.Point(12, 237);
			this.chkViewNonBattleSkill.Name = "chkViewNonBattleSkill";
			this.chkViewNonBattleSkill.Size = new System.Drawing.Size(117, 16);
			this.chkViewNonBattleSkill.TabIndex = 31;
			this.chkViewNonBattleSkill.Text = "戦闘系以外も表示";
			this.chkViewNonBattleSkill.UseVisualStyleBackColor = true;
			this.chkViewNonBattleSkill.CheckedChanged += new System.EventHandler(this.chkViewNonBattleSkill_CheckedChanged);
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.pnlWepon1);
			this.pnlMain.Controls.Add(this.chkAtackWepon2);
			this.pnlMain.Controls.Add(this.label15);
			this.pnlMain.Controls.Add(this.pnlWepon2);
			this.pnlMain.Controls.Add(this.chkAtackWepon3);
			this.pnlMain.Controls.Add(this.pnlWepon3);
			this.pnlMain.Controls.Add(this.label13);
			this.pnlMain.Controls.Add(this.label11);
			this.pnlMain.Controls.Add(this.chkAtackWepon1);
			this.pnlMain.Controls.Add(this.label12);
			this.pnlMain.Location = new System.Drawing.Point(221, 8);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(246, 219);
			this.pnlMain.TabIndex = 32;
			// 
			// EntryAtackWeponForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(468, 259);
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.chkViewNonBattleSkill);
			this.Controls.Add(this.label14);
			this.Controls.Add(this.lstBaseYouryoku);
			this.Controls.Add(this.btnEntry);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lstUseSkill);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.Name = "EntryAtackWeponForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "攻撃手段登録";
			((System.ComponentModel.ISupportInitialize)(this.nudDamageBonus1)).EndInit();
			this.pnlWepon1.ResumeLayout(false);
			this.pnlWepon1.PerformLayout();
			this.pnlWepon2.ResumeLayout(false);
			this.pnlWepon2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDamageBonus2)).EndInit();
			this.pnlWepon3.ResumeLayout(false);
			this.pnlWepon3.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDamageBonus3)).EndInit();
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
