/*
 * Runs a modal dialog that edits the list of 増強/限定 entries attached to one character item, picked
 * by a category key and a data number. The constructor copies the item's current entries into the
 * working table dtCustomize and a copy of the master table into dtCustomizeMaster, then adds
 * derived columns and works out the rule context. Picking a row in either grid sends it through
 * SetupInputBox, which fills the input box. The entry button writes dtCustomize, and
 * SetCustomizeListFilter re-grades every master row against what is now taken. Only btnOK_Click
 * writes the working table back to the character and recomputes its CP, so Cancel discards all
 * edits except new master and level rows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace GurpsCharacterGenerator {
    class CustomizeForm : Form {
        GurpsCharacter_Youma character;
        string key;
        int data_no;
        DataTable dtCustomize;
        DataTable dtCustomizeMaster;
        /// <summary>
        /// Context terms that rule checks are matched against: the key, then the constructor's
        /// extra keys, then terms for the category added in the constructor. Index 1 is the first
        /// extra key, which btnOK_Click uses for the 妖術 lookup.
        /// </summary>
        string[] key_group;
        /// <summary>
        /// The master row and the taken row that the input box currently shows. A null
        /// rowInputGroupNow means the entry button adds a new row instead of editing one.
        /// </summary>
        DataRow rowInputGroupMaster = null;
        DataRow rowInputGroupNow = null;
        /// <summary>
        /// Set only by CreateLevelList, so lstCustomizeLevel_KeyUp depends on a level list having
        /// been built first. The constructor uses its own local variable of the same name.
        /// </summary>
        TabDatabase tdCustomizeLevel;
        Form1 main_form;
        /// <summary>
        /// True when a 弱点 is edited and the world setting "弱点の限定" is not positive; every master row
        /// except "伝染" is then graded 99.
        /// </summary>
        bool only_densen = false;
        /// <summary>
        /// Names read from the 妖術 master's 初期増強 column, split on "、". SetCustomizeListFilter counts
        /// them as if already taken.
        /// </summary>
        string[] init_customize = new string[] { }; //初期どう猛化とか
        /// <summary>
        /// Blocks the selection and text handlers until the form is shown and while SetupInputBox
        /// fills controls, so filling the box does not feed back into itself.
        /// </summary>
        bool is_starting = true;
        /// <summary>
        /// Supplement text that the code itself last put in txtCustomizeEx. The handlers compare it
        /// with the box to tell code-set text from typed text.
        /// </summary>
        string last_customize_ex = "";
        /// <summary>
        /// When non-empty, UpdateButton shows this text as the caution and keeps the entry button
        /// disabled.
        /// </summary>
        string ng_text = "";

        /// <summary>
        /// key_group holds optional extra keys. For most keys its first element names the item, for
        /// example the feature name.
        /// </summary>
        internal CustomizeForm(Form1 main_form, string key, int data_no, params string[] key_group) {
            InitializeComponent();
            if (Form1.USE_BUTTON_COLOR) {
                btnCancel.BackColor = Form1.BUTTON_COLOR_CLOSE;
                btnEntryCustomize.BackColor = Form1.BUTTON_COLOR_CHANGE;
                btnOK.BackColor = Form1.BUTTON_COLOR_ENTRY;
                btnRemoveCustomize.BackColor = Form1.BUTTON_COLOR_DELETE;
            }
            this.main_form = main_form;
            character = main_form.character;
            this.key = key;
            this.data_no = data_no;
            // This array is replaced at the end of the constructor by the one built in
            // key_group_list.
            this.key_group = new string[key_group.Length + 1];
            this.key_group[0] = this.key;
            dgCustomizeList.AutoGenerateColumns = false;
            dgCustomizeNow.AutoGenerateColumns = false;
            Form1.setDoubleBuffer(this);
            Form1.setDoubleBuffer(dgCustomizeList);
            Form1.setDoubleBuffer(dgCustomizeNow);
            Form1.setDoubleBuffer(lstCustomizeLevel);
            // The title shows the first extra key when one exists, except for "能力値", which shows
            // the key itself.
            if (key != "能力値" && 0 < key_group.Length) {
                Text += " [" + key_group[0] + "]";
            } else {
                Text += " [" + key + "]";
            }
            Queue<string> key_group_list = new Queue<string>();
            key_group_list.Enqueue(this.key);
            foreach (string item in key_group) {
                key_group_list.Enqueue(item);
            }


            // Collects a reason that blocks adding entries. A later match overwrites an earlier
            // one, and the human check below wins over all of them.
            string NG = "";
            only_densen = false;

            //重要な種別をKEYGROUPに追加
            switch (key) {
                case "能力値":
                    break;
                // For features the item is looked up in the "特徴" table by name. Its 特徴種別 decides
                // whether entries are allowed at all. It is also added to the key group even when
                // NG is set, so group rules can match on it.
                case "特徴":
                case "妖力":
                case "弱点":
                    if (key_group.Length > 0) {
                        DataRow rowOriginal = character.GetTabDatabase("特徴").SearchKey1(key_group[0]);
                        if (rowOriginal != null) {
                            if ("社会系".Equals(rowOriginal["特徴種別"])) {
                                NG = "社会系特徴には増強限定は行えません";
                            } else if ("仲間/敵".Equals(rowOriginal["特徴種別"])) {
                                NG = "仲間/敵には増強限定は行えません";
                            } else if ("人間としての顔".Equals(rowOriginal["特徴種別"])) {
                                NG = "人間としての顔には増強限定は行えません";
                            } else {
                                switch (key) {
                                    case "特徴":
                                        // Only "特徴" and "弱点" consult a world setting. "妖力" passes
                                        // when its type is not one of the three blocked types.
                                        if (character.GetWorldSettingData("特徴の限定") <= 0) {
                                            NG = "特徴には増強限定は行えません";
                                        }
                                        break;
                                    case "弱点":
                                        if (character.GetWorldSettingData("弱点の限定") <= 0) {
                                            only_densen = true;
                                        }
                                        break;
                                }
                            }
                            key_group_list.Enqueue(rowOriginal["特徴種別"] + "");
                        }
                    }
                    break;
                // For 妖術, a missing master row or a user-defined row adds only "ユーザー定義" to the key
                // group. Otherwise the row's initial entries, 系統, 種別 and 持続時間 are added, plus
                // "ダメージ妖術" when the 用途 text matches.
                case "妖術":
                    //キーグループは[妖術]。
                    if (0 < key_group.Length) {
                        DataRow rowMaster = character.GetMasterRow1("妖術", key_group[0]);
                        if (rowMaster == null || "ユーザー定義".Equals(rowMaster["妖術系統"] + "")) {
                            key_group_list.Enqueue("ユーザー定義");
                        } else {
                            Queue<string> init_customize_list = new Queue<string>();
                            string[] split = (rowMaster["初期増強"] + "").Split(new string[] { "、" }, System.StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < split.Length; i++) {
                                init_customize_list.Enqueue(split[i]);
                            }
                            init_customize = init_customize_list.ToArray();
                            if (rowMaster != null) {
                                key_group_list.Enqueue(rowMaster["妖術系統"] + "");
                                key_group_list.Enqueue(rowMaster["妖術種別"] + "");
                                key_group_list.Enqueue(rowMaster["持続時間"] + "");
                                if (commonRegex.regex.match(rowMaster["用途"] + "", "Ｄダメージ").Success) {
                                    key_group_list.Enqueue("ダメージ妖術");
                                }
                            }
                        }
                    }
                    break;
            }
            this.key_group = key_group_list.ToArray();
            // The human check comes after the switch, so its message replaces any other NG reason.
            if (main_form.IS_HUMAN_CHARACTER) {
                NG = "人間は増強限定を行えません";
            }



            // The clone keeps the character table's schema, which btnOK_Click later copies column
            // by column. The extra ％表示 column is computed by the DataTable expression from ％ and
            // ％倍率. For example, 20 with multiplier 1 shows "+20%", -30 shows "-30%", and 20 with
            // multiplier 3 shows "+20% x3".
            DataView viewCustomize = character.GetCustomize(key, data_no);
            dtCustomize = viewCustomize.Table.Clone();
            dtCustomize.Columns.Add("％表示", typeof(string)).Expression = "IIF(％倍率 = 1 , IIF(％>=0 ,'+'+％+'%',％+'%'), '+'+％+'% x'+％倍率)";
            if (viewCustomize.Count == 0 && key == "能力値" && 1 < data_no) {
                viewCustomize = character.GetCustomize(key, data_no - 1);
            }
            foreach (DataRowView item in viewCustomize) {
                DataRow row = dtCustomize.NewRow();
                foreach (DataColumn column in viewCustomize.Table.Columns) {
                    row[column.ColumnName] = item[column.ColumnName];
                }
                row["number"] = data_no;
                dtCustomize.Rows.Add(row);
            }
            dgCustomizeNow.DataSource = dtCustomize;
            // Works on a copy, so the added helper columns and grades never touch the character's
            // master table.
            DataTable dtAllCustomize = character.GetTabDatabase("増強").Table;
            dtCustomizeMaster = dtAllCustomize.Copy();
            dtCustomizeMaster.Columns.Add("％リスト", typeof(string));
            dtCustomizeMaster.Columns.Add("OK", typeof(int));
            dtCustomizeMaster.Columns.Add("妖術種別正規表現", typeof(string));
            dtCustomizeMaster.Columns.Add("説明", typeof(string));
            TabDatabase tdCustomizeLevel = character.GetTabDatabase("増強レベル");

            // When NG is set, the percent text and the user-definition row are skipped.
            // SetCustomizeListFilter still grades every master row, so the list fills anyway while
            // the entry button stays hidden.
            if (NG == "") {
                for (int r = dtCustomizeMaster.Rows.Count - 1; 0 <= r; r--) {
                    DataRow rowMaster = dtCustomizeMaster.Rows[r];
                    if (key == "妖術") {
                        Queue<string> items = new Queue<string>();
                        // 妖術種別 is a bit set. Bits 1, 2, 4 and 8 each add one type name, and the
                        // names are joined with "|"; for example 5 gives "射撃|広範囲". The joined text
                        // is passed to CheckPremise against the key group.
                        int num = (int)rowMaster["妖術種別"];
                        if ((num & 1) > 0) {
                            items.Enqueue("射撃");
                        }
                        if ((num & 2) > 0) {
                            items.Enqueue("範囲");
                        }
                        if ((num & 4) > 0) {
                            items.Enqueue("広範囲");
                        }
                        if ((num & 8) > 0) {
                            items.Enqueue("特殊");
                        }
                        rowMaster["妖術種別正規表現"] = string.Join("|", items.ToArray());
                    }
                    // Builds the list's percent text in one of three forms. With a level unit it
                    // is the per-unit value, such as "+5％／" plus the unit. With a maximum level it
                    // is a range; 10 and a maximum of 3 give "+10％～+30％". Otherwise it joins the
                    // base value and each level row numbered below 1000, skipping zero values.
                    if ((rowMaster["レベル単位"] + "") != "") {
                        rowMaster["％リスト"] = CreatePercentString(rowMaster["増強％"]) + "／" + rowMaster["レベル単位"];
                    } else if (0 < (int)rowMaster["最高レベル"]) {
                        rowMaster["％リスト"] = CreatePercentString(rowMaster["増強％"]) + "～" + CreatePercentString((int)rowMaster["増強％"] * (int)rowMaster["最高レベル"]);
                    } else {
                        Queue<string> items = new Queue<string>();
                        if ((int)rowMaster["増強％"] != 0) {
                            items.Enqueue(CreatePercentString(rowMaster["増強％"]));
                        }
                        foreach (DataRow rowLvMaster in tdCustomizeLevel.SearchKey1Array(rowMaster["増強名"] + "")) {
                            if ((int)rowLvMaster["増強レベル％"] != 0 && (int)rowLvMaster["分類番号"] < 1000) {
                                items.Enqueue(CreatePercentString(rowLvMaster["増強レベル％"]));
                            }
                        }
                        rowMaster["％リスト"] = string.Join("／", items.ToArray());
                    }
                }

                // Adds a template row for free entry unless the world setting forbids it. Its OK
                // of -51 passes both list filters, and SetupInputBox blanks the name for it. Its
                // GM level of -51 is below -10, so the input box opens in free-entry mode.
                if (character.GetWorldSettingData("ユーザー定義不可") == 0) {
                    DataRow row = dtCustomizeMaster.NewRow();
                    row["増強名"] = "ユーザー定義";
                    row["よみがな"] = "ユーザー定義";
                    row["ＧＭ許可"] = "必ずＧＭに確認を取ってください";
                    row["ＧＭ確認レベル"] = -51;
                    row["OK"] = -51;
                    dtCustomizeMaster.Rows.Add(row);
                }
            } else {
                ng_text = NG;
                lblCaution.Text = NG;
                btnEntryCustomize.Visible = false;
            }
            SetCustomizeListFilter();
            UpdateTotalPercent();
            UpdateButton();
        }


        /// <summary>
        /// Formats an integer percent with a sign only for positives: 15 gives "+15％", 0 gives "0％"
        /// and -10 gives "-10％". The value must be a boxed int, because the cast does not convert.
        /// </summary>
        private string CreatePercentString(object value) {
            int percent = (int)value;

            if (0 < percent) {
                return "+" + percent + "％";
            } else {
                return percent + "％";
            }
        }



        /// <summary>
        /// Handlers stay blocked until the form is shown. The first taken row is then loaded into
        /// the input box, and the list's current cell is cleared so nothing there looks picked.
        /// </summary>
        private void CustomizeForm_Shown(object sender, System.EventArgs e) {
            is_starting = false;
            if (0 < dtCustomize.Rows.Count) {
                dgCustomizeNow_SelectionChanged(null, null);
            }
            dgCustomizeList.CurrentCell = null;
        }


        /// <summary>
        /// Grades each master row in its OK column, and the grade drives both visibility and the GM
        /// note. 999 marks rows already taken or initial, and neither filter ever shows them. 99
        /// marks a failed rule, shown only with "view all". Otherwise the grade is the row's GM
        /// level, and rows of 4 or less show by default. Failing checks run in order, so the last
        /// failing check's message is the one kept.
        /// </summary>
        private void SetCustomizeListFilter() {
            Queue<string> key_group = new Queue<string>(init_customize);
            foreach (DataRow item in dtCustomize.Rows) {
                key_group.Enqueue(item["増強名"] + "");
            }
            string[] key_group_array = key_group.ToArray();

            // The prerequisite check also counts the character's feature names, so a prerequisite
            // can be met by a feature as well as by an entry.
            Queue<string> key_group2 = new Queue<string>(key_group.ToArray());
            foreach (DataRow item in character.GetFeatureTable().Rows) {
                key_group2.Enqueue(item["特徴名"] + "");
            }
            string[] key_group_array2 = key_group2.ToArray();

            foreach (DataRow rowMaster in dtCustomizeMaster.Rows) {
                if (only_densen && !"伝染".Equals(rowMaster["増強名"] + "")) {
                    rowMaster["OK"] = 99;
                    rowMaster["説明"] = "★弱点には[伝染]以外の増強限定は行えません★";
                } else if (character.CheckPremise(rowMaster["増強名"] + "", key_group_array) && (int)rowMaster["ＧＭ確認レベル"] != 1 && (int)rowMaster["ＧＭ確認レベル"] != 2) {
                    rowMaster["OK"] = 999;
                } else {
                    rowMaster["OK"] = rowMaster["ＧＭ確認レベル"];
                    rowMaster["説明"] = TabDatabase.ReplaceHtml2Text(rowMaster["説明文"], false);
                    if (rowMaster["増強可グループ"] + "" != "") {
                        // This uses the key-group field, not the local queue of taken names that
                        // shadows its name.
                        if (!character.CheckPremise(rowMaster["増強可グループ"] + "", this.key_group)) {
                            rowMaster["OK"] = 99;
                            rowMaster["説明"] = "★" + key + "には[" + rowMaster["増強名"] + "]を適用できません★";
                        }
                    }
                    if (key == "妖術" && (rowMaster["妖術種別正規表現"] + "") != "") {
                        if (!character.CheckPremise(rowMaster["妖術種別正規表現"] + "", this.key_group)) {
                            rowMaster["OK"] = 99;
                            Queue<string> items = new Queue<string>();
                            int num = (int)rowMaster["妖術種別"];
                            if ((num & 1) > 0) {
                                items.Enqueue("射撃");
                            }
                            if ((num & 2) > 0) {
                                items.Enqueue("範囲");
                            }
                            if ((num & 4) > 0) {
                                items.Enqueue("広範囲");
                            }
                            if ((num & 8) > 0) {
                                items.Enqueue("特殊");
                            }
                            string name = string.Join("型、", items.ToArray());
                            rowMaster["説明"] = "★" + name + "型妖術にしか[" + rowMaster["増強名"] + "]を適用できません★";
                        }
                    }
                    if (rowMaster["増強不可グループ"] + "" != "") {
                        if (character.CheckPremise(rowMaster["増強不可グループ"] + "", this.key_group)) {
                            rowMaster["OK"] = 99;
                            rowMaster["説明"] = "★" + key + "には[" + rowMaster["増強名"] + "]を適用できません★";
                        }
                    }
                    if (rowMaster["前提増強"] + "" != "") {
                        if (!character.CheckPremise(rowMaster["前提増強"] + "", key_group_array2)) {
                            rowMaster["OK"] = 99;
                            // A prerequisite list such as "A|B" is shown as "[A]か[B]" by replacing
                            // each "|".
                            rowMaster["説明"] = "★[" + rowMaster["増強名"] + "]をつけるには、まず[" + commonRegex.regex.replace(rowMaster["前提増強"] + "", "\\|", "]か[") + "]が必要です★";
                        }
                    }
                }
            }
            // DefaultView is shared, so re-running this method replaces the sort and filter in
            // place instead of adding another view.
            DataView viewMaster = dtCustomizeMaster.DefaultView;
            viewMaster.Sort = "よみがな";
            if (chkViewAll.Checked) {
                viewMaster.RowFilter = "OK<" + 100;
            } else {
                viewMaster.RowFilter = "OK<=" + 4;
            }
            dgCustomizeList.DataSource = viewMaster;
        }
        private void chkViewAll_CheckedChanged(object sender, System.EventArgs e) {
            SetCustomizeListFilter();
        }


        /// <summary>
        /// Resolves the taken row from the first selected cell, falling back to a selected row. A
        /// grid row without a bound item gives null. With nothing selected it also disables the
        /// remove button.
        /// </summary>
        private DataRow GetNowCustomize() {
            if (0 < dgCustomizeNow.SelectedCells.Count) {
                DataGridViewRow row = dgCustomizeNow.Rows[dgCustomizeNow.SelectedCells[0].RowIndex];
                DataRowView rowView = (DataRowView)row.DataBoundItem;
                if (rowView == null) { return null; }
                return rowView.Row;
            } else if (0 < dgCustomizeNow.SelectedRows.Count) {
                DataGridViewRow row = dgCustomizeNow.SelectedRows[0];
                return ((DataRowView)row.DataBoundItem).Row;
            } else {
                btnRemoveCustomize.Enabled = false;
            }
            return null;
        }


        private void dgCustomizeNow_SelectionChanged(object sender, System.EventArgs e) {
            if (is_starting) {
                return;
            }

            DataRow rowNow = GetNowCustomize();
            if (rowNow == null) { return; }

            //マスタの中で増強名が完全一致の奴をMASTER側としてセットする
            DataView viewMaster = new DataView(dtCustomizeMaster);
            // The name is matched exactly in a row filter, with single quotes doubled so names
            // that contain a quote don't break the filter expression.
            viewMaster.RowFilter = "増強名='" + (rowNow["増強名"] + "").Replace("'", "''") + "'";
            if (0 < viewMaster.Count) {
                SetupInputBox(viewMaster[0].Row, rowNow);
            } else {
                // Falls back to the character's master lookup. If neither source knows the name,
                // the taken row is removed through the remove button.
                DataRow rowMaster = character.GetMasterRow1("増強", rowNow["増強名"] + "");
                if (rowMaster != null) {
                    SetupInputBox(rowMaster, rowNow);
                } else {
                    btnRemoveCustomize.PerformClick();
                }
            }
            UpdateButton();
            // Clears the other grid so that only one grid appears to drive the input box.
            dgCustomizeList.CurrentCell = null;
        }


        private void dgCustomizeList_SelectionChanged(object sender, System.EventArgs e) {
            if (is_starting) {
                return;
            }
            DataGridViewRow row = null;
            if (0 < dgCustomizeList.SelectedCells.Count) {
                row = dgCustomizeList.Rows[dgCustomizeList.SelectedCells[0].RowIndex];
                DataRowView rowView = (DataRowView)row.DataBoundItem;
                if (rowView == null) { return; }
                // A row picked from the list is always a new entry, so rowNow is null and the
                // entry button adds instead of editing.
                SetupInputBox(rowView.Row, null);
                UpdateButton();
                dgCustomizeNow.CurrentCell = null;
            } else if (0 < dgCustomizeList.SelectedRows.Count) {
                row = dgCustomizeList.SelectedRows[0];
                DataRowView rowView = (DataRowView)row.DataBoundItem;
                SetupInputBox(rowView.Row, null);
                UpdateButton();
                dgCustomizeNow.CurrentCell = null;
            }
        }


        /// <summary>
        /// Returns early when the same pair is already loaded, so reselecting a row keeps any text
        /// typed so far. is_starting stays true while controls are filled, then the level handler
        /// runs once at the end to set the percent and the supplement for the current level.
        /// </summary>
        private void SetupInputBox(DataRow rowMaster, DataRow rowNow) {
            if (rowInputGroupMaster == rowMaster && rowInputGroupNow == rowNow) {
                return;
            }
            is_starting = true;
            rowInputGroupMaster = rowMaster;
            rowInputGroupNow = rowNow;
            nudCustomizePercent.Value = 0;
            if (rowNow != null) {
                btnEntryCustomize.Text = "反映";
            } else {
                btnEntryCustomize.Text = "登録";
            }

            bool must_input = false;
            last_customize_ex = "";
            // Trailing half-width spaces are removed because user-defined master names are stored
            // with one appended in btnEntryCustomize_Click.
            string customize_name = (rowMaster["増強名"] + "").TrimEnd(" ".ToCharArray());
            if (rowNow != null) {
                txtCustomizeName.Text = customize_name;
                txtCustomizeEx.Text = rowNow["補足"] + "";
                last_customize_ex = rowNow["補足"] + "";
            } else {
                if ((int)rowMaster["OK"] == -51) {
                    txtCustomizeName.Text = "";
                    last_customize_ex = "";
                    txtCustomizeEx.Text = "";
                } else {
                    txtCustomizeName.Text = customize_name;
                    last_customize_ex = "";
                    txtCustomizeEx.Text = "";
                }
            }
            // A GM level below -10 means free entry. The level list is hidden, and the name,
            // detail and percent become editable, starting from the master's base percent.
            if ((int)rowMaster["ＧＭ確認レベル"] < -10) {
                must_input = true;
            }
            lstCustomizeLevel.Visible = !must_input;
            nudCustomizePercent.Enabled = must_input;
            txtCustomizeName.ReadOnly = !must_input;
            txtCustomizeDetail.ReadOnly = !must_input;

            if (must_input) {
                if ((rowMaster["説明文"] + "") == "") {
                    txtCustomizeDetail.Text = "";
                } else {
                    txtCustomizeDetail.Text = TabDatabase.ReplaceHtml2Text(rowMaster["説明文"], false);
                }
            } else {
                txtCustomizeDetail.Text = "【" + rowMaster["ルールブック"] + "】\r\n" + TabDatabase.ReplaceHtml2Text(rowMaster["説明文"], false);
            }

            if (!must_input) {
                CreateLevelList(rowMaster, rowNow);
            } else {
                lstCustomizeLevel.DataSource = null;
                nudCustomizePercent.Value = (int)rowMaster["増強％"];
            }
            grpCustomize.Enabled = true;

            is_starting = false;
            UpdateButton();
            lstCustomizeLevel_SelectedIndexChanged(null, null);
        }


        /// <summary>
        /// Builds the level choices as rows of text, percent, no, 分類名 and ユーザー定義. For a row with a
        /// maximum level of 3 and 10 percent, the rows are +10, +20 and +30 with no 1 to 3. A level
        /// unit instead gives 50 scaled rows. A nonzero base alone gives one "基本" row with no 0.
        /// </summary>
        private void CreateLevelList(DataRow rowMaster, DataRow rowNow) {
            DataTable dtLevel = new DataTable();
            dtLevel.Columns.Add("text", typeof(string));
            dtLevel.Columns.Add("percent", typeof(int)).DefaultValue = 0;
            dtLevel.Columns.Add("no", typeof(int)).DefaultValue = 0;
            dtLevel.Columns.Add("分類名", typeof(string));
            dtLevel.Columns.Add("ユーザー定義", typeof(string));
            lstCustomizeLevel.DataSource = null;

            if (rowMaster["レベル単位"] + "" != "") {
                for (int i = 1; i <= 50; i++) {
                    DataRow row = dtLevel.NewRow();
                    row["percent"] = (int)rowMaster["増強％"] * i;
                    row["text"] = "(" + CreatePercentString((int)row["percent"]) + ") " + i + rowMaster["レベル単位"];
                    row["no"] = i;
                    row["分類名"] = i + "" + rowMaster["レベル単位"];
                    dtLevel.Rows.Add(row);
                }
            } else if (0 < (int)rowMaster["最高レベル"]) {
                for (int i = 1; i <= (int)rowMaster["最高レベル"]; i++) {
                    DataRow row = dtLevel.NewRow();
                    row["percent"] = (int)rowMaster["増強％"] * i;
                    row["text"] = CreatePercentString(row["percent"]);
                    row["no"] = i;
                    dtLevel.Rows.Add(row);
                }
            } else if ((int)rowMaster["増強％"] != 0) {
                DataRow row = dtLevel.NewRow();
                row["percent"] = (int)rowMaster["増強％"];
                row["text"] = "(" + CreatePercentString(row["percent"]) + ") 基本";
                dtLevel.Rows.Add(row);
            }
            // Extra level rows come from the "増強レベル" table, and rows with 0 percent are skipped.
            // Numbers below 1000 are appended under their 分類名. Numbers of 1000 and up are
            // user-defined, are put at the top and carry their ユーザー定義 text. The text and no set
            // after adding still show, because the row is already in the table.
            tdCustomizeLevel = character.GetTabDatabase("増強レベル");
            DataRow[] rowLvMasters = tdCustomizeLevel.SearchKey1Array(rowMaster["増強名"] + "");
            if (0 < rowLvMasters.Length) {
                foreach (DataRow rowLvMaster in rowLvMasters) {
                    DataRow row = dtLevel.NewRow();
                    if ((int)rowLvMaster["増強レベル％"] != 0) {
                        row["percent"] = (int)rowLvMaster["増強レベル％"];
                        if ((int)rowLvMaster["分類番号"] < 1000) {
                            row["分類名"] = rowLvMaster["分類名"];
                            dtLevel.Rows.Add(row);
                        } else {
                            row["分類名"] = rowLvMaster["ユーザー定義"];
                            row["ユーザー定義"] = rowLvMaster["ユーザー定義"];
                            dtLevel.Rows.InsertAt(row, 0);
                        }
                        row["text"] = "(" + CreatePercentString(row["percent"]) + ") " + row["分類名"];
                        row["no"] = rowLvMaster["分類番号"];
                    }
                }
            }
            lstCustomizeLevel.DisplayMember = "text";
            lstCustomizeLevel.DataSource = dtLevel;
            // Reselects the level whose no equals the taken row's レベル. When none matches, the
            // selection is left as the list set it.
            if (rowNow != null) {
                int i = 0;
                foreach (DataRow row in dtLevel.Rows) {
                    if ((int)row["no"] == (int)rowNow["レベル"]) {
                        lstCustomizeLevel.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
            }
        }


        /// <summary>
        /// Adds a new row or updates the selected one from the input box. Half-width spaces in the
        /// name become ideographic spaces before HTML conversion. The level is the selected list
        /// row's no, or 0 with none selected. The percent comes from the numeric box, which the
        /// level handler keeps in step with the list.
        /// </summary>
        private void btnEntryCustomize_Click(object sender, System.EventArgs e) {
            DataRow rowToEdit;
            bool new_record = (rowInputGroupNow == null);
            if (new_record) {
                rowToEdit = dtCustomize.NewRow();
            } else {
                rowToEdit = rowInputGroupNow;
            }
            rowToEdit["base"] = key;
            rowToEdit["number"] = data_no;
            rowToEdit["増強名"] = TabDatabase.ReplaceText2Html(txtCustomizeName.Text.Replace(" ", "\u3000"), false);
            DataRowView row = null;
            if (0 < lstCustomizeLevel.SelectedItems.Count) {
                row = (DataRowView)lstCustomizeLevel.SelectedItem;
                rowToEdit["レベル"] = (int)row["no"];
            } else {
                rowToEdit["レベル"] = 0;
            }
            rowToEdit["％"] = (int)nudCustomizePercent.Value;
            rowToEdit["補足"] = TabDatabase.ReplaceText2Html(txtCustomizeEx.Text, false);

            // Grade 99 stores the rule message as the GM note. A grade between 1 and 98 stores the
            // master's permission text in stars. Grades of 0 or less, and 999, leave the note
            // empty.
            if (rowInputGroupMaster != null) {
                int ok = (int)rowInputGroupMaster["OK"];
                rowToEdit["ＧＭ確認"] = "";
                //OKが99以上はダメでーす。
                if (ok == 99) {
                    rowToEdit["ＧＭ確認"] = rowInputGroupMaster["説明"];
                } else if (0 < ok && ok < 99 && rowInputGroupMaster["ＧＭ許可"] + "" != "") {
                    rowToEdit["ＧＭ確認"] = "★" + rowInputGroupMaster["ＧＭ許可"] + "★";
                }
                int caution_level = (int)rowInputGroupMaster["ＧＭ確認レベル"];
                // A free entry is also saved as a master row with a trailing space in its name and
                // GM level -50. If the database reports it was not newly added, the row of the
                // same name already in dtCustomizeMaster is refreshed instead of appended.
                if (caution_level < -10) {
                    TabDatabase tb = character.GetTabDatabase("増強");
                    DataRow rowMaster = tb.Table.NewRow();
                    rowMaster["増強名"] = TabDatabase.ReplaceText2Html(txtCustomizeName.Text + " ", false);
                    rowMaster["ルールブック"] = "ユーザー定義";
                    rowMaster["ＧＭ許可"] = "必ずＧＭに確認を取ってください";
                    rowMaster["ＧＭ確認レベル"] = -50;
                    rowMaster["増強％"] = (int)nudCustomizePercent.Value;
                    rowMaster["説明文"] = TabDatabase.ReplaceText2Html(txtCustomizeDetail.Text, false);
                    rowMaster["主キー"] = rowMaster["増強名"];
                    bool added = tb.EntryOtherTableRow(rowMaster, true);
                    DataRow newMasterRow;
                    if (added) {
                        newMasterRow = dtCustomizeMaster.NewRow();
                        dtCustomizeMaster.Rows.Add(newMasterRow);
                    } else {
                        DataView view = new DataView(dtCustomizeMaster);
                        view.RowFilter = "増強名='" + (rowMaster["増強名"] + "").Replace("'", "''") + "'";
                        newMasterRow = view[0].Row;
                    }
                    foreach (DataColumn column in tb.Table.Columns) {
                        newMasterRow[column.ColumnName] = rowMaster[column.ColumnName];
                    }
                    newMasterRow["％リスト"] = CreatePercentString(rowMaster["増強％"]);
                    newMasterRow["ＧＭ許可"] = "★" + rowMaster["ＧＭ許可"] + "★";
                    newMasterRow["OK"] = -50;
                } else if (caution_level == 1 || caution_level == 2) {
                    TabDatabase tb = character.GetTabDatabase("増強レベル");
                    DataRow[] rows = tb.SearchKey1Array(rowToEdit["増強名"] + "");
                    DataRow rowMLv = tb.SearchPrimaryKey(rowToEdit["増強名"] + "\t" + rowToEdit["レベル"] + "\t");
                    DataRow rowNewLv = tb.Table.NewRow();
                    if ((int)rowToEdit["レベル"] < 1000) {
                        rowToEdit["レベル"] = 1001;
                        foreach (DataRow item in rows) {
                            rowToEdit["レベル"] = Math.Max((int)rowToEdit["レベル"], (int)item["分類番号"] + 1);
                        }
                    }
                    rowNewLv["増強名"] = rowToEdit["増強名"];
                    rowNewLv["分類番号"] = rowToEdit["レベル"];
                    rowNewLv["増強レベル％"] = rowToEdit["％"];
                    string user_defined = "";
                    if (rowMLv != null) {
                        rowNewLv["分類名"] = rowMLv["分類名"];
                        rowNewLv["補足説明文"] = rowMLv["補足説明文"];
                        user_defined = rowMLv["分類名"] + "";
                    } else {
                        rowNewLv["補足説明文"] = "";
                    }
                    if (user_defined != "") {
                        user_defined += "\u3000／\u3000";
                    }
                    user_defined += TabDatabase.ReplaceText2Html(txtCustomizeEx.Text, false);

                    rowNewLv["ユーザー定義"] = user_defined;
                    tb.EntryOtherTableRow(rowNewLv, true);
                    CreateLevelList(rowInputGroupMaster, rowToEdit);
                }
            }
            // Builds the display text. The level's user-defined text wins over its 分類名. The row's
            // own supplement is added only when the level had no user-defined text, since that
            // text already contains it. The GM note comes last.
            Queue<string> supplement = new Queue<string>();
            if (row != null) {
                if ((row["分類名"] + "") != "") {
                    if ((row["ユーザー定義"] + "") != "") {
                        supplement.Enqueue(row["ユーザー定義"] + "");
                    } else {
                        supplement.Enqueue(row["分類名"] + "");
                    }
                }
            }
            if ((rowToEdit["補足"] + "") != "") {
                if (row == null || (row["ユーザー定義"] + "") == "") {
                    supplement.Enqueue(rowToEdit["補足"] + "");
                }
            }
            if ((rowToEdit["ＧＭ確認"] + "") != "") {
                supplement.Enqueue(rowToEdit["ＧＭ確認"] + "");
            }
            rowToEdit["補足表示"] = string.Join("\u3000／\u3000", supplement.ToArray());

            // After adding, the new row becomes the edited row, so a second click updates it
            // instead of adding a duplicate.
            if (new_record) {
                dtCustomize.Rows.Add(rowToEdit);
                rowInputGroupNow = rowToEdit;
            }

            UpdateTotalPercent();
            dgCustomizeList.CurrentCell = null;
            // Regrades the list, so a newly taken name moves to 999 and drops out of view. The
            // last taken row is then selected.
            SetCustomizeListFilter();
            dgCustomizeNow.CurrentCell = dgCustomizeNow.Rows[dgCustomizeNow.Rows.Count - 1].Cells[0];
        }


        private void btnRemoveCustomize_Click(object sender, System.EventArgs e) {
            DataRow rowNow = GetNowCustomize();
            dtCustomize.Rows.Remove(rowNow);
            // Clears the edit target so the next entry click adds a row instead of writing to the
            // removed one.
            if (rowNow == rowInputGroupNow) {
                rowInputGroupNow = null;
            }
            UpdateTotalPercent();
            SetCustomizeListFilter();
        }


        private void dgCustomizeNow_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            if (0 <= e.RowIndex) {
                btnRemoveCustomize.PerformClick();
            }
        }



        private int UpdateTotalPercent() {
            int percent = SumTotalPercent();
            lblSumPercent.Text = "合計\u3000" + CreatePercentString(percent);
            return percent;
        }

        /// <summary>
        /// Multiplies every positive entry except "連射" by 1 plus the total of the "連射" levels, and
        /// adds the rest unchanged. The floor is -50, or -80 when "伝染" is present. For example, 連射
        /// at level 2 with 10, a +20 and a -30 give x = 3 and 10 + 60 - 30 = 40. A raw -70 becomes
        /// -50 without 伝染 and stays -70 with it.
        /// </summary>
        private int SumTotalPercent() {
            int percent = 0;
            int x = 1;
            int n = -50;
            foreach (DataRow item in dtCustomize.Rows) {
                if ("連射".Equals(item["増強名"] + "")) {
                    x += (int)item["レベル"];
                } else if ("伝染".Equals(item["増強名"] + "")) {
                    n = -80;
                }
                // Every multiplier is reset first, so rows removed from the 連射 calculation don't
                // keep a stale multiplier in the ％表示 column.
                item["％倍率"] = 1;
            }
            foreach (DataRow item in dtCustomize.Rows) {
                if ("連射".Equals(item["増強名"] + "")) {
                    percent += (int)item["％"];
                } else if (0 < (int)item["％"]) {
                    item["％倍率"] = x;
                    percent += (int)item["％"] * x;
                } else {
                    percent += (int)item["％"];
                }
            }
            return Math.Max(percent, n);
        }


        private void dgCustomizeList_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            DataRowView rowView = null;
            if (e.RowIndex >= 0) {
                DataGridViewRow row = dgCustomizeList.Rows[e.RowIndex];
                rowView = (DataRowView)row.DataBoundItem;
            }
            if (rowView == null) { return; }
            SetupInputBox(rowView.Row, null);
            UpdateButton();
            // When there is at most one level to choose from, a double-click registers the entry
            // right away. Otherwise focus moves to the level list so a level can be picked.
            if (lstCustomizeLevel.Items.Count <= 1) {
                btnEntryCustomize.PerformClick();
            } else {
                lstCustomizeLevel.Select();
            }
        }

        private void txtCustomizeEx_TextChanged(object sender, System.EventArgs e) {
            if (is_starting) { return; }
            // Once the text no longer equals the code-set value, last_customize_ex is emptied and
            // the box counts as typed text.
            if (last_customize_ex != txtCustomizeEx.Text) {
                last_customize_ex = "";
            }
            UpdateButton();
        }

        /// <summary>
        /// The percent is synced before the is_starting check, so it also follows the list while
        /// SetupInputBox runs. A user-defined level fills the supplement box with its text. Any
        /// other level empties the box only when its text differs from last_customize_ex.
        /// </summary>
        private void lstCustomizeLevel_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (lstCustomizeLevel.SelectedIndex < 0) {
                UpdateButton();
                return;
            }
            DataRowView rowView = (DataRowView)lstCustomizeLevel.SelectedItem;
            nudCustomizePercent.Value = (int)rowView["percent"];

            if (is_starting) {
                return;
            }

            if ((rowView["ユーザー定義"] + "") != "") {
                txtCustomizeEx.Text = rowView["ユーザー定義"] + "";
            } else {
                if (last_customize_ex != txtCustomizeEx.Text) {
                    txtCustomizeEx.Text = "";
                    last_customize_ex = "";
                }
            }
            last_customize_ex = txtCustomizeEx.Text;
            UpdateButton();
        }


        private void lstCustomizeLevel_DoubleClick(object sender, System.EventArgs e) {
            if (0 < lstCustomizeLevel.SelectedItems.Count) {
                btnEntryCustomize.PerformClick();
            }
        }

        private void txtCustomizeName_TextChanged(object sender, System.EventArgs e) {
            if (!txtCustomizeName.ReadOnly) {
                UpdateButton();
            }
        }

        private void nudCustomizePercent_ValueChanged(object sender, System.EventArgs e) {
            if (nudCustomizePercent.Enabled) {
                UpdateButton();
            }
        }

        /// <summary>
        /// Delete removes only user-defined levels, both from the level database and from the shown
        /// list. The database row is found by the key of name, no and text joined with tabs.
        /// </summary>
        private void lstCustomizeLevel_KeyUp(object sender, KeyEventArgs e) {
            if (0 < lstCustomizeLevel.SelectedItems.Count) {
                if (e.KeyCode == Keys.Delete) {
                    DataRowView row = (DataRowView)lstCustomizeLevel.SelectedItem;
                    if ((row["ユーザー定義"] + "") != "") {
                        DataRow rowChild = tdCustomizeLevel.SearchPrimaryKey(rowInputGroupMaster["増強名"] + "\t" + row["no"] + "\t" + row["ユーザー定義"]);
                        tdCustomizeLevel.RemoveRow(rowChild);
                        row.Row.Table.Rows.Remove(row.Row);
                    }
                    UpdateButton();
                }
            }
        }





        /// <summary>
        /// Sets the caution in priority order: the NG reason, then an empty name, then a missing
        /// supplement for GM level 1 with a nonzero percent, which also moves focus to the
        /// supplement box. The entry button is enabled only when no caution remains.
        /// </summary>
        private void UpdateButton() {
            //削除ボタンの表示チェック 
            btnRemoveCustomize.Enabled = (0 < dgCustomizeNow.SelectedCells.Count) || (0 < dgCustomizeNow.SelectedRows.Count);
            string caution = "";
            lblCaution.Text = "";
            if (ng_text != "") {
                caution = ng_text;
            } else if (txtCustomizeName.Text == "") {
                caution = "増強/限定名を入力してください。";
            } else {
                if (nudCustomizePercent.Value != 0 && rowInputGroupMaster != null) {
                    int caution_level = (int)rowInputGroupMaster["ＧＭ確認レベル"];
                    if (caution_level == 1 && txtCustomizeEx.Text == "") {
                        txtCustomizeEx.Select();
                        caution = "補足を入力してください。";
                    }
                }
            }
            if (caution != lblCaution.Text) {
                lblCaution.Text = caution;
            }
            btnEntryCustomize.Enabled = caution == "";
            if (key == "能力値") {
                btnOK.Enabled = true;
            } else {
                btnOK.Enabled = true;
            }
        }


        /// <summary>
        /// Replaces the character's entries for this key and number with copies of the working
        /// rows. The copy goes by the character table's columns, so ％表示 is dropped. After
        /// InitializeCustomize, the total is read back from the character and used to rescale CP.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e) {
            DataTable dtCusAll = character.GetCustomizeTable();
            character.RemoveCustomize(key, data_no);
            foreach (DataRow row in dtCustomize.Rows) {
                DataRow rowNew = dtCusAll.NewRow();
                foreach (DataColumn column in dtCusAll.Columns) {
                    rowNew[column.ColumnName] = row[column.ColumnName];
                }
                dtCusAll.Rows.Add(rowNew);
            }
            character.InitializeCustomize();

            int percent = character.GetTotalCustomizePercent(key, data_no);
            switch (key) {
                case "特徴":
                case "妖力":
                case "弱点":
                    if (0 <= data_no) {
                        DataRow rowFe = character.GetFeature(key, data_no);
                        if (rowFe != null) {
                            // The feature's CP is its base scaled by the returned percent and
                            // truncated toward zero; a base of 15.0 with 150 gives 22.
                            rowFe["cp"] = (int)((double)rowFe["基本ＣＰ"] * percent / 100.0);
                            character.CreateFeatureViewExtraText(rowFe, null);
                        }
                    }
                    break;
                case "妖術":
                    if (0 <= data_no) {
                        DataRow rowMa = character.GetYoujutsu(key_group[1], data_no);
                        if (rowMa != null) {
                            // Integer division truncates; a base of 7 with 150 gives 1050 / 100 =
                            // 10. The total adds the precision CP, which is read as a double.
                            rowMa["威力ＣＰ"] = ((int)rowMa["威力基本ＣＰ"] * percent / 100);
                            rowMa["合計ＣＰ"] = (int)rowMa["威力ＣＰ"] + (double)rowMa["精度ＣＰ"];
                            character.CreateYoujutsuViewExtraText(rowMa, null);
                        }
                    }
                    break;
            }
            //登録したよ。
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        private void btnCancel_Click(object sender, System.EventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }



        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false です。</param>
        protected override void Dispose(bool disposing) {
            // Frees the designer-created components only on an explicit dispose, then lets the
            // base Form release the rest.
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomizeForm));
            this.dgCustomizeNow = new System.Windows.Forms.DataGridView();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgCustomizeList = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpCustomize = new System.Windows.Forms.GroupBox();
            this.lblCaution = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.nudCustomizePercent = new System.Windows.Forms.NumericUpDown();
            this.txtCustomizeName = new System.Windows.Forms.TextBox();
            this.txtCustomizeDetail = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lstCustomizeLevel = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtCustomizeEx = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnEntryCustomize = new System.Windows.Forms.Button();
            this.btnRemoveCustomize = new System.Windows.Forms.Button();
            this.chkViewAll = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.label5 = new System.Windows.Forms.Label();
            this.lblSumPercent = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeNow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeList)).BeginInit();
            this.grpCustomize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomizePercent)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgCustomizeNow
            // 
            this.dgCustomizeNow.AllowUserToAddRows = false;
            this.dgCustomizeNow.AllowUserToDeleteRows = false;
            this.dgCustomizeNow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgCustomizeNow.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCustomizeNow.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgCustomizeNow.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgCustomizeNow.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgCustomizeNow.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgCustomizeNow.Location = new System.Drawing.Point(3, 3);
            this.dgCustomizeNow.MultiSelect = false;
            this.dgCustomizeNow.Name = "dgCustomizeNow";
            this.dgCustomizeNow.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCustomizeNow.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgCustomizeNow.RowHeadersWidth = 20;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCustomizeNow.RowsDefaultCellStyle = dataGridViewCellStyle4;
            this.dgCustomizeNow.RowTemplate.Height = 21;
            this.dgCustomizeNow.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgCustomizeNow.Size = new System.Drawing.Size(752, 108);
            this.dgCustomizeNow.TabIndex = 0;
            this.dgCustomizeNow.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgCustomizeNow_CellDoubleClick);
            this.dgCustomizeNow.SelectionChanged += new System.EventHandler(this.dgCustomizeNow_SelectionChanged);
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "増強名";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle5;
            this.Column1.HeaderText = "取得した増強/限定";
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
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle6;
            this.Column3.HeaderText = "％";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 50;
            // 
            // dgCustomizeList
            // 
            this.dgCustomizeList.AllowUserToAddRows = false;
            this.dgCustomizeList.AllowUserToDeleteRows = false;
            this.dgCustomizeList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCustomizeList.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle7;
            this.dgCustomizeList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgCustomizeList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn2});
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgCustomizeList.DefaultCellStyle = dataGridViewCellStyle8;
            this.dgCustomizeList.Location = new System.Drawing.Point(3, 170);
            this.dgCustomizeList.MultiSelect = false;
            this.dgCustomizeList.Name = "dgCustomizeList";
            this.dgCustomizeList.ReadOnly = true;
            this.dgCustomizeList.RowHeadersWidth = 20;
            this.dgCustomizeList.RowTemplate.Height = 21;
            this.dgCustomizeList.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgCustomizeList.Size = new System.Drawing.Size(752, 197);
            this.dgCustomizeList.TabIndex = 1;
            this.dgCustomizeList.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgCustomizeList_CellDoubleClick);
            this.dgCustomizeList.SelectionChanged += new System.EventHandler(this.dgCustomizeList_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "増強名";
            this.dataGridViewTextBoxColumn1.HeaderText = "取得できる増強/限定";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 200;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "％リスト";
            this.dataGridViewTextBoxColumn3.HeaderText = "％";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.Width = 200;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn2.DataPropertyName = "説明";
            this.dataGridViewTextBoxColumn2.HeaderText = "説明";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // grpCustomize
            // 
            this.grpCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpCustomize.Controls.Add(this.lblCaution);
            this.grpCustomize.Controls.Add(this.label4);
            this.grpCustomize.Controls.Add(this.nudCustomizePercent);
            this.grpCustomize.Controls.Add(this.txtCustomizeName);
            this.grpCustomize.Controls.Add(this.txtCustomizeDetail);
            this.grpCustomize.Controls.Add(this.label3);
            this.grpCustomize.Controls.Add(this.lstCustomizeLevel);
            this.grpCustomize.Controls.Add(this.label2);
            this.grpCustomize.Controls.Add(this.txtCustomizeEx);
            this.grpCustomize.Controls.Add(this.label1);
            this.grpCustomize.Controls.Add(this.btnEntryCustomize);
            this.grpCustomize.Enabled = false;
            this.grpCustomize.Location = new System.Drawing.Point(3, 5);
            this.grpCustomize.Name = "grpCustomize";
            this.grpCustomize.Size = new System.Drawing.Size(752, 159);
            this.grpCustomize.TabIndex = 0;
            this.grpCustomize.TabStop = false;
            this.grpCustomize.Text = "増強/限定詳細データ";
            // 
            // lblCaution
            // 
            this.lblCaution.AutoSize = true;
            this.lblCaution.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaution.ForeColor = System.Drawing.Color.Red;
            this.lblCaution.Location = new System.Drawing.Point(138, 1);
            this.lblCaution.Name = "lblCaution";
            this.lblCaution.Size = new System.Drawing.Size(54, 12);
            this.lblCaution.TabIndex = 10;
            this.lblCaution.Text = "注意書き";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(307, 65);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "％";
            // 
            // nudCustomizePercent
            // 
            this.nudCustomizePercent.Enabled = false;
            this.nudCustomizePercent.Increment = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudCustomizePercent.Location = new System.Drawing.Point(251, 63);
            this.nudCustomizePercent.Maximum = new decimal(new int[] {
            990,
            0,
            0,
            0});
            this.nudCustomizePercent.Minimum = new decimal(new int[] {
            990,
            0,
            0,
            -2147483648});
            this.nudCustomizePercent.Name = "nudCustomizePercent";
            this.nudCustomizePercent.Size = new System.Drawing.Size(50, 19);
            this.nudCustomizePercent.TabIndex = 6;
            this.nudCustomizePercent.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudCustomizePercent.ValueChanged += new System.EventHandler(this.nudCustomizePercent_ValueChanged);
            // 
            // txtCustomizeName
            // 
            this.txtCustomizeName.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtCustomizeName.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtCustomizeName.Location = new System.Drawing.Point(83, 16);
            this.txtCustomizeName.Name = "txtCustomizeName";
            this.txtCustomizeName.ReadOnly = true;
            this.txtCustomizeName.Size = new System.Drawing.Size(241, 19);
            this.txtCustomizeName.TabIndex = 1;
            this.txtCustomizeName.TextChanged += new System.EventHandler(this.txtCustomizeName_TextChanged);
            // 
            // txtCustomizeDetail
            // 
            this.txtCustomizeDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCustomizeDetail.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtCustomizeDetail.Location = new System.Drawing.Point(330, 18);
            this.txtCustomizeDetail.Multiline = true;
            this.txtCustomizeDetail.Name = "txtCustomizeDetail";
            this.txtCustomizeDetail.ReadOnly = true;
            this.txtCustomizeDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtCustomizeDetail.Size = new System.Drawing.Size(416, 135);
            this.txtCustomizeDetail.TabIndex = 8;
            this.txtCustomizeDetail.TextChanged += new System.EventHandler(this.txtCustomizeName_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 65);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "レベル";
            // 
            // lstCustomizeLevel
            // 
            this.lstCustomizeLevel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lstCustomizeLevel.DisplayMember = "text";
            this.lstCustomizeLevel.FormattingEnabled = true;
            this.lstCustomizeLevel.ItemHeight = 12;
            this.lstCustomizeLevel.Location = new System.Drawing.Point(47, 65);
            this.lstCustomizeLevel.Name = "lstCustomizeLevel";
            this.lstCustomizeLevel.Size = new System.Drawing.Size(198, 88);
            this.lstCustomizeLevel.TabIndex = 5;
            this.lstCustomizeLevel.SelectedIndexChanged += new System.EventHandler(this.lstCustomizeLevel_SelectedIndexChanged);
            this.lstCustomizeLevel.DoubleClick += new System.EventHandler(this.lstCustomizeLevel_DoubleClick);
            this.lstCustomizeLevel.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lstCustomizeLevel_KeyUp);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 42);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "補足";
            // 
            // txtCustomizeEx
            // 
            this.txtCustomizeEx.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtCustomizeEx.Location = new System.Drawing.Point(47, 39);
            this.txtCustomizeEx.Name = "txtCustomizeEx";
            this.txtCustomizeEx.Size = new System.Drawing.Size(277, 19);
            this.txtCustomizeEx.TabIndex = 3;
            this.txtCustomizeEx.TextChanged += new System.EventHandler(this.txtCustomizeEx_TextChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.Location = new System.Drawing.Point(7, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(70, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "増強限定名";
            // 
            // btnEntryCustomize
            // 
            this.btnEntryCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnEntryCustomize.Location = new System.Drawing.Point(251, 130);
            this.btnEntryCustomize.Name = "btnEntryCustomize";
            this.btnEntryCustomize.Size = new System.Drawing.Size(73, 23);
            this.btnEntryCustomize.TabIndex = 9;
            this.btnEntryCustomize.Text = "↑登録↑";
            this.btnEntryCustomize.UseVisualStyleBackColor = true;
            this.btnEntryCustomize.Click += new System.EventHandler(this.btnEntryCustomize_Click);
            // 
            // btnRemoveCustomize
            // 
            this.btnRemoveCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnRemoveCustomize.Enabled = false;
            this.btnRemoveCustomize.Location = new System.Drawing.Point(553, 112);
            this.btnRemoveCustomize.Name = "btnRemoveCustomize";
            this.btnRemoveCustomize.Size = new System.Drawing.Size(75, 23);
            this.btnRemoveCustomize.TabIndex = 1;
            this.btnRemoveCustomize.Text = "外す";
            this.btnRemoveCustomize.UseVisualStyleBackColor = true;
            this.btnRemoveCustomize.Click += new System.EventHandler(this.btnRemoveCustomize_Click);
            // 
            // chkViewAll
            // 
            this.chkViewAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.chkViewAll.AutoSize = true;
            this.chkViewAll.Location = new System.Drawing.Point(18, 534);
            this.chkViewAll.Name = "chkViewAll";
            this.chkViewAll.Size = new System.Drawing.Size(192, 16);
            this.chkViewAll.TabIndex = 0;
            this.chkViewAll.Text = "本来取得できないものもすべて表示";
            this.chkViewAll.UseVisualStyleBackColor = true;
            this.chkViewAll.CheckedChanged += new System.EventHandler(this.chkViewAll_CheckedChanged);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(616, 534);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "完了";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(697, 534);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Location = new System.Drawing.Point(12, 12);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.label5);
            this.splitContainer1.Panel1.Controls.Add(this.lblSumPercent);
            this.splitContainer1.Panel1.Controls.Add(this.dgCustomizeNow);
            this.splitContainer1.Panel1.Controls.Add(this.btnRemoveCustomize);
            this.splitContainer1.Panel1MinSize = 100;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.dgCustomizeList);
            this.splitContainer1.Panel2.Controls.Add(this.grpCustomize);
            this.splitContainer1.Panel2MinSize = 150;
            this.splitContainer1.Size = new System.Drawing.Size(760, 516);
            this.splitContainer1.SplitterDistance = 140;
            this.splitContainer1.TabIndex = 7;
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(470, 12);
            this.label5.TabIndex = 3;
            this.label5.Text = "セルを選択すると↓の入力ボックスに反映されます。　セルをダブルクリックか『外す』ボタンで外れます。";
            // 
            // lblSumPercent
            // 
            this.lblSumPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSumPercent.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSumPercent.Location = new System.Drawing.Point(658, 114);
            this.lblSumPercent.Name = "lblSumPercent";
            this.lblSumPercent.Size = new System.Drawing.Size(97, 17);
            this.lblSumPercent.TabIndex = 2;
            this.lblSumPercent.Text = "合計　   0％";
            this.lblSumPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // CustomizeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkViewAll);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CustomizeForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "増強限定";
            this.Shown += new System.EventHandler(this.CustomizeForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeNow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeList)).EndInit();
            this.grpCustomize.ResumeLayout(false);
            this.grpCustomize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCustomizePercent)).EndInit();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// dgCustomizeNow is bound to dtCustomize and shows the name, 補足表示 and ％表示. dgCustomizeList
        /// is bound to dtCustomizeMaster's default view and shows the name, ％リスト and 説明.
        /// </summary>
        private DataGridView dgCustomizeNow;
        private DataGridView dgCustomizeList;
        private GroupBox grpCustomize;
        private TextBox txtCustomizeDetail;
        private Label label3;
        private Label label2;
        private TextBox txtCustomizeEx;
        private Label label1;
        private Button btnEntryCustomize;
        private Button btnRemoveCustomize;
        private CheckBox chkViewAll;
        private TextBox txtCustomizeName;
        private Button btnOK;
        private Button btnCancel;
        private Label label4;
        private NumericUpDown nudCustomizePercent;
        private SplitContainer splitContainer1;
        private ListBox lstCustomizeLevel;
        private Label lblSumPercent;
        private Label lblCaution;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Label label5;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn Column2;
        private DataGridViewTextBoxColumn Column3;
    }
}
