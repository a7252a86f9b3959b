/*
 * Shows a dialog for adding or editing one of a character's 妖術 entries, either from a master row
 * or as a user-defined spell. It stores the picked cost option, power level and accuracy CP back
 * into the character's rows. Setup(string) starts a new spell and Setup(int) loads an already
 * learned one; both fill row_master, row_now and user_define_level, then call Initialize.
 * Initialize fills the controls and then clears is_start, so the CP, level and button logic run
 * only once the controls hold data. Any 増強/限定 edits made before the first save are kept in
 * temporary customize rows under number -1. Saving re-tags those rows with the new SKILL_NUMBER.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace GurpsCharacterGenerator {
	/// <summary>
	/// 妖術編集フォームのクラス
	/// </summary>
	public class EditYoujutsuForm : Form {
		/// <summary>
		/// Owning form; its character object supplies every lookup and save used by this dialog.
		/// </summary>
		private Form1 parent_form;

		private DataRow row_now;			// 現在の修得中の妖術データ
		private DataRow row_master;		// 該当するスキルのデータベース
		private int skill_number = -1;		// スキル番号（修得数）マスターから妖術を作るときは-1になってる
		private bool is_start = true;		// 起動処理中はtrue

		/// <summary>
		/// The spell table from the character's tab databases, set in the constructor; SearchKey1
		/// looks up spells in it by name.
		/// </summary>
		private TabDatabase tdYoujutsuMaster;

		private int customize_percent = 0;	// 合計した“増強/限定”効果
		private int atack_cp = 0;			// 威力ＣＰ
		private double skill_cp = 0;		// 精度ＣＰ
		private double total_cp = 0;		// 合計ＣＰ
		private int user_define_level = 0;		// 0:追加するもの 1:編集するもの 2:オールマイティを作るもの

		private IContainer components;
		private GroupBox grpCustomize;
		private DataGridView dgCustomizeNow;
		private Label lblSumPercent;
		private Button btnCustomize;
		private GroupBox grpYoujutsuInput;
		private ComboBox cmbSkillLevelCp;
		private Label label3;
		private ComboBox cmbYoujutsuStatusType;
		private Label label1;
		private ComboBox cmbYoujutsuType;
		private Label lblCaution;
		private Label lblUserDefineCP;
		private TextBox txtYoujutsuDetail;
		private DataGridViewTextBoxColumn Column1;
		private DataGridViewTextBoxColumn Column2;
		private DataGridViewTextBoxColumn Column3;
		private Label lblOriginalName;
		private TextBox txtYoujutsuNameMine;
		private Label label13;
		private Label lblFeatureImage;
		private TextBox txtYoujutsuImage;
		private Label lblTotalCP;
		private Button btnCancel;
		private Button btnEntry;
		private Label label2;
		private NumericUpDown nudAtackLevel;
		private Label lblAtackCp;
		private Label lblFeatureLevel;
		private ListBox lstAtackCost;
		private Label label4;
		private TextBox txtYoujutsuEx;
		private ListView lstSkillLevel;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;

		public EditYoujutsuForm(Form1 form) {
			InitializeComponent();
			if (Form1.USE_BUTTON_COLOR) {
				this.btnCancel.BackColor = Form1.BUTTON_COLOR_CLOSE;
				this.btnCustomize.BackColor = Form1.BUTTON_COLOR_CHANGE;
				this.btnEntry.BackColor = Form1.BUTTON_COLOR_ENTRY;
			}

			parent_form = form;

			// Without this the grid would add a column for every field of the bound table; only
			// the three designer columns, bound by DataPropertyName, should show.
			this.dgCustomizeNow.AutoGenerateColumns = false;
			Form1.setDoubleBuffer(this);
			Form1.setDoubleBuffer(this.dgCustomizeNow);
			// コンボボックスの中身を作る
			DataTable tbl = new DataTable();
			tbl.Columns.Add("text", typeof(string));
			// The value column holds the enum itself, and CalcLevel casts it back to read the
			// matching status from each status pattern.
			tbl.Columns.Add("value", typeof(GurpsStatus.STATUS_TYPE));
			tbl.Rows.Add("肉体", GurpsStatus.STATUS_TYPE.DX);
			tbl.Rows.Add("精神", GurpsStatus.STATUS_TYPE.IQ);
			this.cmbYoujutsuStatusType.DataSource = tbl;
			this.cmbYoujutsuStatusType.DisplayMember = "text";

			tdYoujutsuMaster = parent_form.character.GetTabDatabase("妖術");

			CreateCpList(4);
		}

		/// <summary>
		/// Builds the accuracy CP choices: values double from 0.5 while below step, then go up in
		/// multiples of step for 20 rows, and lv counts rows from 1. With step 4 that gives 0.5/1,
		/// 1/2, 2/3, then 4/4, 8/5 … 80/23, so 23 rows.
		/// </summary>
		private DataTable CreateCpList(int step) {
			DataTable table = new DataTable();
			table.Columns.Add("cp", typeof(double));
			table.Columns.Add("lv", typeof(int));

			double half = 0.5;
			int lv = 0;
			while (half < step) {
				table.Rows.Add(half, ++lv);
				half *= 2;
			}

			for (int i = 1; i <= 20; i++) {
				table.Rows.Add(step * i, ++lv);
			}
			this.cmbSkillLevelCp.DataSource = table;
			return table;
		}
		#region セットアップ（番号指定／名前指定）

		/// <summary>
		/// 修得中妖術の登録番号と基本の妖術名からフォーム初期化
		/// </summary>
		/// <param name="youjutsu_name"></param>
		internal void Setup(string youjutsu_name) {
			// マスターデータに無かったらオールマイティ
			user_define_level = 0;
			// A missing name or a row of the ユーザー定義 system both lead to a blank, unattached master
			// row with defaults (1cp per level, 射撃, 精神), and user_define_level is set to 2.
			row_master = tdYoujutsuMaster.SearchKey1(youjutsu_name);
			row_now = null;
			if (row_master == null || "" + row_master["妖術系統"] == "ユーザー定義") {
				user_define_level = 2;
				row_master = tdYoujutsuMaster.Table.NewRow();
				row_master["妖術名"] = "ユーザー定義";
				row_master["妖術系統"] = "ユーザー定義";
				row_master["ルールブック"] = "ユーザー定義";
				row_master["威力コストＬｖ０"] = 0;
				row_master["威力コスト"] = 1;
				row_master["妖術種別"] = "射撃";
				row_master["精度基準"] = "精神";
				row_master["ＧＭ確認レベル"] = -50;
			}
			Initialize();
		}
		/// <summary>
		/// 修得リスト番号からフォーム初期化
		/// </summary>
		/// <param name="youjutsu_number"></param>
		internal void Setup(int youjutsu_number) {
			skill_number = youjutsu_number;
			// For a learned spell, its master row decides the mode: 1 lets the user-defined master
			// be edited, 0 keeps the master read-only.
			row_now = parent_form.character.GetYoujutsu("", skill_number);

			row_master = tdYoujutsuMaster.SearchKey1("" + row_now["妖術名"]);

			if ("" + row_master["妖術系統"] == "ユーザー定義") {
				user_define_level = 1;
			} else {
				user_define_level = 0;
			}

			Initialize();
		}
		#endregion
		/// <summary>
		/// フォームの初期化
		/// </summary>
		private void Initialize() {
			// Detail text, spell type and accuracy base can only be changed in user-defined modes;
			// master spells show them locked.
			bool is_user_define = user_define_level > 0;
			this.txtYoujutsuDetail.ReadOnly = !is_user_define;
			this.cmbYoujutsuStatusType.Enabled = is_user_define;
			this.cmbYoujutsuType.Enabled = is_user_define;

			grpYoujutsuInput.Enabled = (row_master != null);
			if (row_master == null) {
				return;
			}

			// 威力のコストリストを作り直す（ドロップ／破術／マスターから）
			CreateAtackCostList();

			// 参照している妖術で表示を切り替える
			if (row_now != null) {
				// 修得済の妖術
				txtYoujutsuNameMine.Text = TabDatabase.ReplaceHtml2Text("" + row_now["個別名"], false);
				txtYoujutsuImage.Text = TabDatabase.ReplaceHtml2Text("" + row_now["イメージ"], false);
				this.nudAtackLevel.Value = (int)row_now["威力レベル"];
				for (int i = 0; i < cmbSkillLevelCp.Items.Count; i++) {
					// The saved accuracy CP is matched by exact value against the list; if none
					// match, the selection is left as it is.
					if ((double)((DataRowView)cmbSkillLevelCp.Items[i])["cp"] == (double)row_now["精度ＣＰ"]) {
						this.cmbSkillLevelCp.SelectedIndex = i;
						break;
					}
				}
				txtYoujutsuEx.Text = "" + row_now["補足"];
			} else {
				// 未修得の妖術
				if (user_define_level != 2) {
					txtYoujutsuNameMine.Text = TabDatabase.ReplaceHtml2Text("" + row_master["妖術名"], false);
				}
			}
			lblOriginalName.Text = "（" + TabDatabase.ReplaceHtml2Text(row_master["妖術名"], false) + "）";
			// マスターとかの表示
			if (user_define_level == 2) {
				// 無から作る
				txtYoujutsuDetail.Text = "";
			} else if (user_define_level == 1) {
				this.txtYoujutsuDetail.Text = TabDatabase.ReplaceHtml2Text("" + row_master["説明文"], false);
			} else {
				// マスターから読めれば、データは読み込んでいる
				if ("" + row_master["用途"] != "") {
					// The master text is built as [rulebook] line, duration, the use line when
					// present, a blank line, then the description.
					this.txtYoujutsuDetail.Text = "【" + row_master["ルールブック"] + "】\r\n" + TabDatabase.ReplaceHtml2Text(row_master["持続時間"], false) +
						"\r\n" + TabDatabase.ReplaceHtml2Text(row_master["用途"], false) +
						"\r\n\r\n" + TabDatabase.ReplaceHtml2Text(row_master["説明文"], false);
				} else {
					this.txtYoujutsuDetail.Text = "【" + row_master["ルールブック"] + "】\r\n" + TabDatabase.ReplaceHtml2Text(row_master["持続時間"], false) +
						"\r\n\r\n" + TabDatabase.ReplaceHtml2Text(row_master["説明文"], false);
				}
			}
			for (int i = 0; i < cmbYoujutsuType.Items.Count; i++) {
				if (cmbYoujutsuType.Items[i].ToString() == "" + row_master["妖術種別"]) {
					this.cmbYoujutsuType.SelectedIndex = i;
					break;
				}
			}
			for (int i = 0; i < this.cmbYoujutsuStatusType.Items.Count; i++) {
				DataRowView dr = ((DataRowView)cmbYoujutsuStatusType.Items[i]);
				if ("" + dr["text"] == "" + row_master["精度基準"]) {
					this.cmbYoujutsuStatusType.SelectedIndex = i;
					break;
				}
			}

			// The button reads 登録 for a new spell and 反映 for an update.
			btnEntry.Text = (row_now == null) ? "登録" : "反映";

			// Drops any temporary customize rows left under number -1 from an earlier dialog, so a
			// fresh grid and percent are shown.
			parent_form.character.RemoveCustomize("妖術", -1);		// 編集途中のやつは消す
			UpdateCustomizeGrid();

			// 度合いラベル表示
			is_start = false;
			// is_start must be false before these calls, because each of them returns at once
			// while it is true.
			CalcLevel();

			// 合計と、ボタンの表示・非表示を行う
			CalcTotalCP();

			UpdateButton();
		}

		#region 威力コストリストの作成

		/// <summary>
		/// 威力コストコンボボックスを作る
		/// </summary>
		private void CreateAtackCostList() {
			// Each row is one power cost option; 威力コストＬｖ１ holds the level-1 cost, which is used
			// when 威力コストＬｖ０ is not zero.
			DataTable table = new DataTable();
			table.Columns.Add("コスト種別", typeof(int)).DefaultValue = 0;
			table.Columns.Add("text", typeof(string));
			table.Columns.Add("威力コストＬｖ０", typeof(double)).DefaultValue = 0;
			table.Columns.Add("威力コスト", typeof(double)).DefaultValue = 0;
			table.Columns.Add("分類名", typeof(string));
			table.Columns.Add("威力コストＬｖ１", typeof(double)).DefaultValue = 0;
			table.Columns.Add("ＧＭ確認レベル", typeof(int)).DefaultValue = 0;
			int idx = -1;
			// For 破術 the options are every other spell, at half cost, and 分類名 records the spell
			// chosen.
			if ("" + row_master["妖術名"] == "破術") {
				// 破術の時は、違うデータ（入力中以外の妖術リストを作成）
				DataView view = new DataView(tdYoujutsuMaster.Table);
				view.Sort = "よみがな";
				foreach (DataRowView row in view) {
					if ("" + row["妖術名"] == "破術") {
						continue;
					}
					DataRow r = table.Rows.Add(0, "",
						(int)row["威力コストＬｖ０"] / 2,
						Math.Max((int)row["威力コスト"] / 2, 1),
						"" + row["妖術名"]);
					// Halving uses integer division. Lv0 5 and cost 3 give Lv0 2, cost 1 (floored
					// at 1) and Lv1 (5+3)/2 = 4.
					r["威力コストＬｖ１"] = ((int)row["威力コストＬｖ０"] + (int)row["威力コスト"]) / 2;
					r["text"] = row["妖術名"] + " " + CostText(r);

					// Notes the row of the spell that the saved 破術 entry targeted, so it can be
					// selected again below.
					if (row_now != null && "" + row["妖術名"] == "" + row_now["分類名"]) {
						idx = table.Rows.Count - 1;
					}
					r["ＧＭ確認レベル"] = 0;
				}
			} else if (user_define_level > 0) {
				// ユーザー定義の時は、cpを選んで作る
				for (int i = 1; i <= 100; i++) {
					// User-defined spells offer costs of 1 to 100cp per level with no base cost;
					// the index plus one is the cost, which btnEntry_Click relies on.
					DataRow r = table.Rows.Add(i, "コスト " + i + "cp/Lv", 0, i, "コスト " + i + "cp/Lv");
					r["威力コストＬｖ１"] = (double)r["威力コストＬｖ０"] + (double)r["威力コスト"];
				}
			} else {
				// 通常妖術の場合はこう
				DataRow r = table.Rows.Add(0, "基本 " + CostText(row_master),
					(int)row_master["威力コストＬｖ０"],
					(int)row_master["威力コスト"],
					"");
				r["威力コストＬｖ１"] = (double)r["威力コストＬｖ０"] + (double)r["威力コスト"];
				// The extra cost variants for this spell come from the 妖術コスト master; each one
				// keeps its 分類番号 as its cost type and its own GM check level.
				foreach (DataRow row in parent_form.character.GetMasterRowAll("妖術コスト", "" + row_master["妖術名"])) {
					string txt = row["分類名"] + " " + CostText(row);
					DataRow r2 = table.Rows.Add((int)row["分類番号"],
						txt,
						(int)row["威力コストＬｖ０"],
						(int)row["威力コスト"],
						"" + row["分類名"]);
					r2["威力コストＬｖ１"] = (double)r2["威力コストＬｖ０"] + (double)r2["威力コスト"];
					r2["ＧＭ確認レベル"] = row["ＧＭ確認レベル"];
				}

			}
			this.lstAtackCost.DataSource = table;
			if (idx >= 0) {
				this.lstAtackCost.SelectedIndex = idx;
			} else if (row_now != null) {
				// For any spell but 破術, the saved option is found again by its コスト種別 number.
				int n = (int)row_now["コスト種別"];
				for (int i = 0; i < table.Rows.Count; i++) {
					if ((int)table.Rows[i]["コスト種別"] == n) {
						this.lstAtackCost.SelectedIndex = i;
						break;
					}
				}
			}
		}
		/// <summary>
		/// コストを自動で作る
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		private string CostText(DataRow row) {
			// Formats cost text. Lv0 5, cost 3 and Lv1 8 give "8+3cp/Lv"; with no Lv1 column, 5+3
			// is summed to the same text; Lv0 0 and cost 3 give "3cp/Lv"; both 0 give an empty
			// string.
			string cost_info = "";
			double atack_cost = commonRegex.regex.ToDouble("" + row["威力コスト"], 0);
			double start_cost_lv0 = commonRegex.regex.ToDouble("" + row["威力コストＬｖ０"], 0);
			if (start_cost_lv0 != 0) {
				// 初期コストがあれば、Lv1の情報も持っている
				if (row.Table.Columns.Contains("威力コストＬｖ１")) {
					double start_cost_lv1 = commonRegex.regex.ToDouble("" + row["威力コストＬｖ１"], 0);
					cost_info = start_cost_lv1 + "+" + atack_cost + "cp/Lv";
				} else {
					cost_info = (start_cost_lv0 + atack_cost) + "+" + atack_cost + "cp/Lv";
				}
			} else if (atack_cost != 0) {
				cost_info = atack_cost + "cp/Lv";
			} else {
				// 固定ならなし
			}
			return cost_info;
		}
		#endregion

		#region コスト計算

		/// <summary>
		/// 現在のＣＰを計算する
		/// </summary>
		private void CalcTotalCP() {
			// Also called from SelectedIndexChanged handlers that fire while the lists are being
			// bound during startup.
			if (is_start) {
				return;
			}
			DataRowView row = (DataRowView)lstAtackCost.SelectedItem;
			double cost;
			// With a base cost, level 1 costs Lv1 and each further level adds the per-level cost.
			// Lv1 8, cost 3 and level 3 give (3-1)*3+8 = 14; with no base cost, level 3 at 3cp
			// gives 9.
			if ((double)row["威力コストＬｖ０"] != 0) {
				cost = (double)row["威力コストＬｖ１"];
				atack_cp = (int)(((int)nudAtackLevel.Value - 1) * (double)row["威力コスト"] + cost);
			} else {
				atack_cp = (int)((int)nudAtackLevel.Value * (double)row["威力コスト"]);
			}
			string total = atack_cp.ToString();
			lblAtackCp.Text = "(" + atack_cp + "cp)";
			int percent = customize_percent + 100;
			if (percent != 100) {
				total = total + " x " + percent + "%";
			}
			skill_cp = (double)((DataRowView)this.cmbSkillLevelCp.SelectedItem)["cp"];
			total = total + " + " + skill_cp;
			// The percent is applied in integer math and truncates. 14cp at +20% is 14*120/100 =
			// 16, and with 2cp accuracy the label shows "14 x 120% + 2 = 18cp".
			total_cp = (atack_cp * percent / 100) + skill_cp;
			total = total + " = " + total_cp + "cp";
			lblTotalCP.Text = total;
		}
		#endregion

		#region 増強／限定編集
		/// <summary>
		/// ボタンの表示・非表示をする
		/// </summary>
		private void UpdateButton() {
			if (is_start) {
				return;
			}
			// Checks run in order and the first failure sets the warning and disables saving:
			// name, then description, then 補足 when the master or the chosen cost option has GM
			// check level 1 or 2.
			if (txtYoujutsuNameMine.Text == "") {
				lblCaution.Text = "名前を入力してください。";
				btnEntry.Enabled = false;
				return;
			}
			if (txtYoujutsuDetail.Text == "") {
				lblCaution.Text = "説明文を入力してください。";
				btnEntry.Enabled = false;
				return;
			}
			if (txtYoujutsuEx.Text == "") {
				int lv = (int)row_master["ＧＭ確認レベル"];
				if (lv == 1 || lv == 2) {
					lblCaution.Text = "補足を入力してください。";
					btnEntry.Enabled = false;
					return;
				}
				if (lstAtackCost.SelectedItems.Count > 0) {
					DataRowView dr = (DataRowView)lstAtackCost.SelectedItem;
					lv = (int)dr["ＧＭ確認レベル"];
					if (lv == 1 || lv == 2) {
						lblCaution.Text = "補足を入力してください。";
						btnEntry.Enabled = false;
						return;
					}
				}
			}
			btnEntry.Enabled = true;
			lblCaution.Text = "";
		}

		/// <summary>
		/// Bound to the name, detail and 補足 text boxes, so every edit re-checks the save button.
		/// </summary>
		private void txtYoujutsuNameMine_TextChanged(object sender, EventArgs e) {
			UpdateButton();
		}

		// 増強限定ボタンを押したときの処理
		private void btnCustomize_Click(object sender, EventArgs e) {
			// 編集中は、編集フォームを開く
			CustomizeForm form = new CustomizeForm(parent_form, "妖術", skill_number, new string[] { "" + row_master["妖術名"], "" + row_master["妖術系統"] });
			form.StartPosition = FormStartPosition.CenterParent;
			if (form.ShowDialog() == DialogResult.OK) {
				UpdateCustomizeGrid();
				CalcTotalCP();
			}
			form.Dispose();

		}
		/// <summary>　
		/// 増強／限定の一時情報から、修得情報のDataviewを作る
		/// </summary>
		private void UpdateCustomizeGrid() {
			string table_name = "妖術";
			int number = skill_number;

			// The grid gets a copy of the customize rows plus a ％表示 column. 20 at rate 1 shows
			// "+20%", -10 shows "-10%", and 20 at rate 2 shows "+20% x2".
			DataView view = parent_form.character.GetCustomize(table_name, number);

			// 空っぽ情報を作る
			DataTable tbl = view.Table.Clone();

			// ％表示列を追加
			tbl.Columns.Add("％表示", typeof(string)).Expression = "IIF(％倍率 = 1 , IIF(％>=0 ,'+'+％+'%',％+'%'), '+'+％+'% x'+％倍率)";

			// 同一レベル能力値修得のために、上の一つを参照する
			if (view.Count == 0 && table_name == "能力値" && number > 1) {
				view = parent_form.character.GetCustomize(table_name, number - 1);
			}

			// 空な情報に現在の情報を書く
			foreach (DataRowView row in view) {
				DataRow r = tbl.NewRow();
				foreach (DataColumn c in view.Table.Columns) {
					r[c.ColumnName] = row[c.ColumnName];
				}
				r["number"] = number;
				tbl.Rows.Add(r);
			}
			// The stored total is a multiplier in percent, so a total of 120 is kept as +20 and
			// shown as "合計  20％".
			customize_percent = parent_form.character.GetTotalCustomizePercent(table_name, number) - 100;
			this.dgCustomizeNow.DataSource = tbl;
			this.lblSumPercent.Text = "合計  " + customize_percent + "％";
		}
		#endregion

		private void lstAtackCost_SelectedIndexChanged(object sender, EventArgs e) {
			CalcTotalCP();
			if ("" + row_master["妖術名"] == "破術") {
				// 破術の時は、まわりの情報を変える
				// 威力コストの列は、分類名に変えておいたので、マスターの情報を探す
				DataRowView sel_dr = (DataRowView)lstAtackCost.SelectedItem;
				// The option's 分類名 holds the target spell's name, so its master row supplies the
				// type and accuracy base shown for 破術.
				DataRow dr = tdYoujutsuMaster.SearchKey1("" + sel_dr["分類名"]);
				// 以下、分類に従って切り替え
				for (int i = 0; i < cmbYoujutsuType.Items.Count; i++) {
					if (cmbYoujutsuType.Items[i].ToString() == "" + dr["妖術種別"]) {
						this.cmbYoujutsuType.SelectedIndex = i;
						break;
					}
				}
				for (int i = 0; i < this.cmbYoujutsuStatusType.Items.Count; i++) {
					DataRowView row = ((DataRowView)cmbYoujutsuStatusType.Items[i]);
					if ("" + row["text"] == "" + dr["精度基準"]) {
						this.cmbYoujutsuStatusType.SelectedIndex = i;
						break;
					}
				}
			}
		}

		private void nudAtackLevel_ValueChanged(object sender, EventArgs e) {
			CalcTotalCP();
		}

		private void cmbSkillLevelCp_SelectedIndexChanged(object sender, EventArgs e) {
			CalcTotalCP();
			// The level list depends on the accuracy CP row, so it is rebuilt too.
			CalcLevel();
		}
		/// <summary>
		/// 度合いラベル計算
		/// </summary>
		private void CalcLevel() {
			if (row_master == null || is_start) {
				return;
			}
			this.lstSkillLevel.Items.Clear();

			// 能力値の種類を決める
			GurpsStatus.STATUS_TYPE status_type = (GurpsStatus.STATUS_TYPE)((DataRowView)cmbYoujutsuStatusType.SelectedItem)["value"];

			int lv = 0;
			int last_status_value = 0;
			int base_lv = GetNowLevel4BaseStatus();
			for (int i = 0; i < parent_form.character.GetStatusPatternCount(); i++) {
				GurpsStatus_Youma stt_pattern = parent_form.character.GetStatusPattern(i);
				int status_value = stt_pattern.GetStatus(status_type);
				if (last_status_value != status_value) {
					last_status_value = status_value;
					int uselv = status_value + base_lv;
					if (lv != uselv) {
						string[] label = new string[] { stt_pattern.status_title, "Lv" + uselv };
						this.lstSkillLevel.Items.Add(new ListViewItem(label));
					}
				}

			}

		}
		/// <summary>
		/// コンボボックスから、必須レベルを算出
		/// </summary>
		/// <returns></returns>
		protected int GetNowLevel4BaseStatus() {
			// Row lv minus 5: 0.5cp gives -4, 4cp gives -1 and 80cp gives 18.
			int lv = (int)((DataRowView)this.cmbSkillLevelCp.SelectedItem)["lv"];
			return lv - 5;
		}
		#region 登録処理

		private void btnEntry_Click(object sender, EventArgs e) {
			if (user_define_level > 0) {
				// マスターの内容変更／ユーザー定義の内容変更
				row_master["威力コスト"] = this.lstAtackCost.SelectedIndex + 1;
				row_master["説明文"] = TabDatabase.ReplaceText2Html(txtYoujutsuDetail.Text, false);
				row_master["妖術種別"] = this.cmbYoujutsuType.Text;
				row_master["精度基準"] = this.cmbYoujutsuStatusType.Text;

				if (user_define_level == 2) {
					// 自分で作る場合
					row_master["妖術名"] = txtYoujutsuNameMine.Text;
					tdYoujutsuMaster.EntryOtherTableRow(row_master, true);
				}
				parent_form.select_youjutsu_form.UpdateYoujutsuList(null);
			}
			// 方針を決める
			int old_number = skill_number;
			if (row_now == null) {
				// A new spell gets its character row here; SKILL_NUMBER is read from that row
				// further on.
				row_now = parent_form.character.CreateYoujutsu("" + row_master["妖術名"]);
				row_now["妖術名"] = row_master["妖術名"];
			}
			// 修得済の妖術のアップデート
			row_now["威力レベル"] = (int)nudAtackLevel.Value;
			row_now["威力基本ＣＰ"] = atack_cp;
			// The stored power CP includes customization, the same as the total. 14cp at +20 gives
			// 16.
			row_now["威力ＣＰ"] = atack_cp * (customize_percent + 100) / 100;
			row_now["精度ＣＰ"] = skill_cp;
			row_now["合計ＣＰ"] = total_cp;
			row_now["個別名"] = TabDatabase.ReplaceText2Html(txtYoujutsuNameMine.Text, false);
			row_now["補足"] = TabDatabase.ReplaceText2Html(txtYoujutsuEx.Text, false);
			row_now["イメージ"] = TabDatabase.ReplaceText2Html(txtYoujutsuImage.Text, false);
			row_now["lv4BaseStatus"] = GetNowLevel4BaseStatus();
			// Maps the accuracy base to a status name: 肉体 gives 敏捷力, any other text gives 知力.
			row_now["基準能力値"] = this.cmbYoujutsuStatusType.Text == "肉体" ? "敏捷力" : "知力";
			skill_number = (int)row_now["SKILL_NUMBER"];
			// 威力コスト種別テキストの取得
			DataRowView kind = (DataRowView)lstAtackCost.SelectedItem;
			row_now["コスト種別"] = (int)kind["コスト種別"];
			row_now["分類名"] = "" + kind["分類名"];

			DataView view = null;
			// Temporary customize rows made under -1 are moved to the new skill number so they
			// stay with the saved spell.
			if (old_number < 0) {
				// 一時テーブルの書き換え
				view = parent_form.character.GetCustomize("妖術", old_number);
				foreach (DataRowView row in view) {
					row.Row["number"] = skill_number;
				}
			}

			parent_form.character.InitializeCustomize();
			parent_form.character.CreateYoujutsuViewExtraText(row_now, row_master);
			this.DialogResult = DialogResult.OK;

			parent_form.InitializeYoujutsuGrid();
		}
		#endregion
		#region コンポーネント デザイナーで生成されたコード
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">if true, dispose managed resources; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			// components is only set when the designer adds non-control components; the controls
			// are disposed through base.Dispose.
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditYoujutsuForm));
            this.grpCustomize = new System.Windows.Forms.GroupBox();
            this.dgCustomizeNow = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblSumPercent = new System.Windows.Forms.Label();
            this.btnCustomize = new System.Windows.Forms.Button();
            this.grpYoujutsuInput = new System.Windows.Forms.GroupBox();
            this.lstSkillLevel = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.label4 = new System.Windows.Forms.Label();
            this.txtYoujutsuEx = new System.Windows.Forms.TextBox();
            this.lblAtackCp = new System.Windows.Forms.Label();
            this.lblFeatureLevel = new System.Windows.Forms.Label();
            this.lstAtackCost = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.nudAtackLevel = new System.Windows.Forms.NumericUpDown();
            this.lblTotalCP = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnEntry = new System.Windows.Forms.Button();
            this.lblFeatureImage = new System.Windows.Forms.Label();
            this.txtYoujutsuImage = new System.Windows.Forms.TextBox();
            this.lblOriginalName = new System.Windows.Forms.Label();
            this.txtYoujutsuNameMine = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.cmbSkillLevelCp = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbYoujutsuStatusType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cmbYoujutsuType = new System.Windows.Forms.ComboBox();
            this.lblCaution = new System.Windows.Forms.Label();
            this.lblUserDefineCP = new System.Windows.Forms.Label();
            this.txtYoujutsuDetail = new System.Windows.Forms.TextBox();
            this.grpCustomize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeNow)).BeginInit();
            this.grpYoujutsuInput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAtackLevel)).BeginInit();
            this.SuspendLayout();
            // 
            // grpCustomize
            // 
            this.grpCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCustomize.Controls.Add(this.dgCustomizeNow);
            this.grpCustomize.Controls.Add(this.lblSumPercent);
            this.grpCustomize.Controls.Add(this.btnCustomize);
            this.grpCustomize.Location = new System.Drawing.Point(1, 264);
            this.grpCustomize.Name = "grpCustomize";
            this.grpCustomize.Size = new System.Drawing.Size(702, 169);
            this.grpCustomize.TabIndex = 2;
            this.grpCustomize.TabStop = false;
            this.grpCustomize.Text = "増強/限定";
            // 
            // dgCustomizeNow
            // 
            this.dgCustomizeNow.AllowUserToAddRows = false;
            this.dgCustomizeNow.AllowUserToDeleteRows = false;
            this.dgCustomizeNow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgCustomizeNow.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgCustomizeNow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgCustomizeNow.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dgCustomizeNow.Location = new System.Drawing.Point(4, 18);
            this.dgCustomizeNow.MultiSelect = false;
            this.dgCustomizeNow.Name = "dgCustomizeNow";
            this.dgCustomizeNow.ReadOnly = true;
            this.dgCustomizeNow.RowHeadersWidth = 20;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCustomizeNow.RowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgCustomizeNow.RowTemplate.Height = 21;
            this.dgCustomizeNow.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgCustomizeNow.Size = new System.Drawing.Size(692, 119);
            this.dgCustomizeNow.TabIndex = 0;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "増強名";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column1.HeaderText = "増強/限定";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 200;
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.DataPropertyName = "補足表示";
            this.Column2.HeaderText = "レベル/補足";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            // 
            // Column3
            // 
            this.Column3.DataPropertyName = "％表示";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
            this.Column3.HeaderText = "％";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 50;
            // 
            // lblSumPercent
            // 
            this.lblSumPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSumPercent.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSumPercent.Location = new System.Drawing.Point(599, 145);
            this.lblSumPercent.Name = "lblSumPercent";
            this.lblSumPercent.Size = new System.Drawing.Size(97, 17);
            this.lblSumPercent.TabIndex = 2;
            this.lblSumPercent.Text = "合計　   0％";
            this.lblSumPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCustomize
            // 
            this.btnCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCustomize.Location = new System.Drawing.Point(6, 143);
            this.btnCustomize.Name = "btnCustomize";
            this.btnCustomize.Size = new System.Drawing.Size(95, 23);
            this.btnCustomize.TabIndex = 1;
            this.btnCustomize.Text = "増強限定編集";
            this.btnCustomize.UseVisualStyleBackColor = true;
            this.btnCustomize.Click += new System.EventHandler(this.btnCustomize_Click);
            // 
            // grpYoujutsuInput
            // 
            this.grpYoujutsuInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpYoujutsuInput.Controls.Add(this.lstSkillLevel);
            this.grpYoujutsuInput.Controls.Add(this.label4);
            this.grpYoujutsuInput.Controls.Add(this.txtYoujutsuEx);
            this.grpYoujutsuInput.Controls.Add(this.lblAtackCp);
            this.grpYoujutsuInput.Controls.Add(this.lblFeatureLevel);
            this.grpYoujutsuInput.Controls.Add(this.lstAtackCost);
            this.grpYoujutsuInput.Controls.Add(this.label2);
            this.grpYoujutsuInput.Controls.Add(this.nudAtackLevel);
            this.grpYoujutsuInput.Controls.Add(this.lblTotalCP);
            this.grpYoujutsuInput.Controls.Add(this.btnCancel);
            this.grpYoujutsuInput.Controls.Add(this.btnEntry);
            this.grpYoujutsuInput.Controls.Add(this.lblFeatureImage);
            this.grpYoujutsuInput.Controls.Add(this.txtYoujutsuImage);
            this.grpYoujutsuInput.Controls.Add(this.lblOriginalName);
            this.grpYoujutsuInput.Controls.Add(this.txtYoujutsuNameMine);
            this.grpYoujutsuInput.Controls.Add(this.label13);
            this.grpYoujutsuInput.Controls.Add(this.cmbSkillLevelCp);
            this.grpYoujutsuInput.Controls.Add(this.label3);
            this.grpYoujutsuInput.Controls.Add(this.cmbYoujutsuStatusType);
            this.grpYoujutsuInput.Controls.Add(this.label1);
            this.grpYoujutsuInput.Controls.Add(this.cmbYoujutsuType);
            this.grpYoujutsuInput.Controls.Add(this.lblCaution);
            this.grpYoujutsuInput.Controls.Add(this.lblUserDefineCP);
            this.grpYoujutsuInput.Controls.Add(this.txtYoujutsuDetail);
            this.grpYoujutsuInput.Enabled = false;
            this.grpYoujutsuInput.Location = new System.Drawing.Point(1, 3);
            this.grpYoujutsuInput.Name = "grpYoujutsuInput";
            this.grpYoujutsuInput.Size = new System.Drawing.Size(702, 255);
            this.grpYoujutsuInput.TabIndex = 3;
            this.grpYoujutsuInput.TabStop = false;
            this.grpYoujutsuInput.Text = "妖術詳細データ";
            // 
            // lstSkillLevel
            // 
            this.lstSkillLevel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lstSkillLevel.FullRowSelect = true;
            this.lstSkillLevel.GridLines = true;
            this.lstSkillLevel.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.lstSkillLevel.Location = new System.Drawing.Point(199, 164);
            this.lstSkillLevel.Name = "lstSkillLevel";
            this.lstSkillLevel.Size = new System.Drawing.Size(154, 85);
            this.lstSkillLevel.TabIndex = 40;
            this.lstSkillLevel.UseCompatibleStateImageBehavior = false;
            this.lstSkillLevel.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.columnHeader2.Width = 48;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 66);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(29, 12);
            this.label4.TabIndex = 38;
            this.label4.Text = "補足";
            // 
            // txtYoujutsuEx
            // 
            this.txtYoujutsuEx.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtYoujutsuEx.Location = new System.Drawing.Point(41, 63);
            this.txtYoujutsuEx.Name = "txtYoujutsuEx";
            this.txtYoujutsuEx.Size = new System.Drawing.Size(312, 19);
            this.txtYoujutsuEx.TabIndex = 39;
            this.txtYoujutsuEx.TextChanged += new System.EventHandler(this.txtYoujutsuNameMine_TextChanged);
            // 
            // lblAtackCp
            // 
            this.lblAtackCp.AutoSize = true;
            this.lblAtackCp.Location = new System.Drawing.Point(315, 115);
            this.lblAtackCp.Name = "lblAtackCp";
            this.lblAtackCp.Size = new System.Drawing.Size(43, 12);
            this.lblAtackCp.TabIndex = 37;
            this.lblAtackCp.Text = "(***cp)";
            // 
            // lblFeatureLevel
            // 
            this.lblFeatureLevel.AutoSize = true;
            this.lblFeatureLevel.Location = new System.Drawing.Point(6, 115);
            this.lblFeatureLevel.Name = "lblFeatureLevel";
            this.lblFeatureLevel.Size = new System.Drawing.Size(54, 12);
            this.lblFeatureLevel.TabIndex = 35;
            this.lblFeatureLevel.Text = "威力コスト";
            // 
            // lstAtackCost
            // 
            this.lstAtackCost.DisplayMember = "text";
            this.lstAtackCost.FormattingEnabled = true;
            this.lstAtackCost.ItemHeight = 12;
            this.lstAtackCost.Location = new System.Drawing.Point(6, 130);
            this.lstAtackCost.Name = "lstAtackCost";
            this.lstAtackCost.Size = new System.Drawing.Size(187, 112);
            this.lstAtackCost.TabIndex = 36;
            this.lstAtackCost.SelectedIndexChanged += new System.EventHandler(this.lstAtackCost_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(199, 115);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 12);
            this.label2.TabIndex = 34;
            this.label2.Text = "威力レベル";
            // 
            // nudAtackLevel
            // 
            this.nudAtackLevel.Location = new System.Drawing.Point(259, 113);
            this.nudAtackLevel.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.nudAtackLevel.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAtackLevel.Name = "nudAtackLevel";
            this.nudAtackLevel.Size = new System.Drawing.Size(50, 19);
            this.nudAtackLevel.TabIndex = 33;
            this.nudAtackLevel.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudAtackLevel.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudAtackLevel.ValueChanged += new System.EventHandler(this.nudAtackLevel_ValueChanged);
            // 
            // lblTotalCP
            // 
            this.lblTotalCP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotalCP.Location = new System.Drawing.Point(359, 225);
            this.lblTotalCP.Name = "lblTotalCP";
            this.lblTotalCP.Size = new System.Drawing.Size(179, 21);
            this.lblTotalCP.TabIndex = 30;
            this.lblTotalCP.Text = "X x nnn% + Y = SUM cp";
            this.lblTotalCP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(623, 224);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 23);
            this.btnCancel.TabIndex = 32;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnEntry
            // 
            this.btnEntry.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEntry.Location = new System.Drawing.Point(544, 224);
            this.btnEntry.Name = "btnEntry";
            this.btnEntry.Size = new System.Drawing.Size(73, 23);
            this.btnEntry.TabIndex = 31;
            this.btnEntry.Text = "登録";
            this.btnEntry.UseVisualStyleBackColor = true;
            this.btnEntry.Click += new System.EventHandler(this.btnEntry_Click);
            // 
            // lblFeatureImage
            // 
            this.lblFeatureImage.AutoSize = true;
            this.lblFeatureImage.Location = new System.Drawing.Point(6, 91);
            this.lblFeatureImage.Name = "lblFeatureImage";
            this.lblFeatureImage.Size = new System.Drawing.Size(42, 12);
            this.lblFeatureImage.TabIndex = 28;
            this.lblFeatureImage.Text = "イメージ";
            // 
            // txtYoujutsuImage
            // 
            this.txtYoujutsuImage.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtYoujutsuImage.Location = new System.Drawing.Point(55, 88);
            this.txtYoujutsuImage.Name = "txtYoujutsuImage";
            this.txtYoujutsuImage.Size = new System.Drawing.Size(298, 19);
            this.txtYoujutsuImage.TabIndex = 29;
            // 
            // lblOriginalName
            // 
            this.lblOriginalName.AutoSize = true;
            this.lblOriginalName.Location = new System.Drawing.Point(50, 37);
            this.lblOriginalName.Name = "lblOriginalName";
            this.lblOriginalName.Size = new System.Drawing.Size(63, 12);
            this.lblOriginalName.TabIndex = 27;
            this.lblOriginalName.Text = "（元の名前）";
            // 
            // txtYoujutsuNameMine
            // 
            this.txtYoujutsuNameMine.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtYoujutsuNameMine.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtYoujutsuNameMine.Location = new System.Drawing.Point(43, 15);
            this.txtYoujutsuNameMine.Name = "txtYoujutsuNameMine";
            this.txtYoujutsuNameMine.Size = new System.Drawing.Size(307, 19);
            this.txtYoujutsuNameMine.TabIndex = 26;
            this.txtYoujutsuNameMine.TextChanged += new System.EventHandler(this.txtYoujutsuNameMine_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label13.Location = new System.Drawing.Point(6, 18);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(31, 12);
            this.label13.TabIndex = 25;
            this.label13.Text = "名前";
            // 
            // cmbSkillLevelCp
            // 
            this.cmbSkillLevelCp.DisplayMember = "cp";
            this.cmbSkillLevelCp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSkillLevelCp.FormattingEnabled = true;
            this.cmbSkillLevelCp.Items.AddRange(new object[] {
            "肉体",
            "精神"});
            this.cmbSkillLevelCp.Location = new System.Drawing.Point(263, 138);
            this.cmbSkillLevelCp.Name = "cmbSkillLevelCp";
            this.cmbSkillLevelCp.Size = new System.Drawing.Size(50, 20);
            this.cmbSkillLevelCp.TabIndex = 2;
            this.cmbSkillLevelCp.SelectedIndexChanged += new System.EventHandler(this.cmbSkillLevelCp_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(199, 142);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(58, 12);
            this.label3.TabIndex = 1;
            this.label3.Text = "精度レベル";
            // 
            // cmbYoujutsuStatusType
            // 
            this.cmbYoujutsuStatusType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYoujutsuStatusType.Enabled = false;
            this.cmbYoujutsuStatusType.FormattingEnabled = true;
            this.cmbYoujutsuStatusType.Items.AddRange(new object[] {
            "肉体",
            "精神"});
            this.cmbYoujutsuStatusType.Location = new System.Drawing.Point(290, 37);
            this.cmbYoujutsuStatusType.Name = "cmbYoujutsuStatusType";
            this.cmbYoujutsuStatusType.Size = new System.Drawing.Size(60, 20);
            this.cmbYoujutsuStatusType.TabIndex = 18;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(267, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 12);
            this.label1.TabIndex = 17;
            this.label1.Text = "／";
            // 
            // cmbYoujutsuType
            // 
            this.cmbYoujutsuType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbYoujutsuType.Enabled = false;
            this.cmbYoujutsuType.FormattingEnabled = true;
            this.cmbYoujutsuType.Items.AddRange(new object[] {
            "射撃",
            "範囲",
            "広範囲",
            "特殊"});
            this.cmbYoujutsuType.Location = new System.Drawing.Point(201, 37);
            this.cmbYoujutsuType.Name = "cmbYoujutsuType";
            this.cmbYoujutsuType.Size = new System.Drawing.Size(60, 20);
            this.cmbYoujutsuType.TabIndex = 8;
            // 
            // lblCaution
            // 
            this.lblCaution.AutoSize = true;
            this.lblCaution.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaution.ForeColor = System.Drawing.Color.Red;
            this.lblCaution.Location = new System.Drawing.Point(131, 0);
            this.lblCaution.Name = "lblCaution";
            this.lblCaution.Size = new System.Drawing.Size(54, 12);
            this.lblCaution.TabIndex = 0;
            this.lblCaution.Text = "注意書き";
            // 
            // lblUserDefineCP
            // 
            this.lblUserDefineCP.AutoSize = true;
            this.lblUserDefineCP.Location = new System.Drawing.Point(319, 142);
            this.lblUserDefineCP.Name = "lblUserDefineCP";
            this.lblUserDefineCP.Size = new System.Drawing.Size(20, 12);
            this.lblUserDefineCP.TabIndex = 3;
            this.lblUserDefineCP.Text = "CP";
            // 
            // txtYoujutsuDetail
            // 
            this.txtYoujutsuDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtYoujutsuDetail.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtYoujutsuDetail.Location = new System.Drawing.Point(359, 15);
            this.txtYoujutsuDetail.Multiline = true;
            this.txtYoujutsuDetail.Name = "txtYoujutsuDetail";
            this.txtYoujutsuDetail.ReadOnly = true;
            this.txtYoujutsuDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtYoujutsuDetail.Size = new System.Drawing.Size(337, 206);
            this.txtYoujutsuDetail.TabIndex = 6;
            this.txtYoujutsuDetail.TextChanged += new System.EventHandler(this.txtYoujutsuNameMine_TextChanged);
            // 
            // EditYoujutsuForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(701, 436);
            this.Controls.Add(this.grpYoujutsuInput);
            this.Controls.Add(this.grpCustomize);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditYoujutsuForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "妖術編集";
            this.grpCustomize.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeNow)).EndInit();
            this.grpYoujutsuInput.ResumeLayout(false);
            this.grpYoujutsuInput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAtackLevel)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
