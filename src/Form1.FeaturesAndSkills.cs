/*
 * Form1 handlers for the 特徴, 妖力 and 弱点 grids, the quirk boxes and the skill grid, plus shared
 * helpers for control lookup, dialog placement, error logging and redraw. UpdateFeatureGrid
 * rebuilds three DataTables from the character's feature table, routes each row by its 特徴ジャンル and
 * sums the cp fields that CalcTotalCp reads afterwards. The double-click and remove handlers read
 * the bound row's 特徴ジャンル and FEATURE_NUMBER, check bits of 変更削除不可, call into character, and then
 * rebuild the grid. InitializeSkillGrid builds one level column per distinct status pattern and
 * stores those patterns in ary_skill_status_pattern, which UpdateSkillGrid uses to fill each row's
 * levels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace GurpsCharacterGenerator {
    public partial class Form1 : Form {
        //特有
            //名前入力欄の検索
            //ない場合はnull
        public static Control FindControl(Control hParent,string stName) {
            Control ctrl;

            // Search is depth-first. A child's subtree is searched before the child's own name is
            // compared, and earlier children are searched before later siblings, so the first
            // match in that order is returned.
            foreach (Control cnt in hParent.Controls) {
                if(cnt.HasChildren) {
                    ctrl = FindControl(cnt,stName);
                    if(ctrl != null) {
                        return ctrl;
                    }
                }
                if (cnt.Name == stName) {
                    return cnt;
                }
            }
            // Null is returned only after the whole subtree has been searched without a match.
            return null;
        }

            //子フォームの表示位置指定
        internal void ShowForm2CenterParent(Form dlg,int left_percent = 0,int top_percent = 0) {
            // Only a dialog still set to CenterParent is moved. It is then switched to Manual, so
            // later calls on the same dialog keep wherever it currently is and just show it.
            if(dlg.StartPosition == FormStartPosition.CenterParent) {
                dlg.StartPosition = FormStartPosition.Manual;
                // The dialog is centred on this form and then shifted by a percentage of this
                // form's size, using integer math. For example, with Width 1000, dialog width 400
                // and left_percent 30, Left becomes this.Left + 300 + 300.
                dlg.Left = this.Left + (this.Width - dlg.Width) / 2 + this.Width * left_percent / 100;
                dlg.Top = this.Top + (this.Height - dlg.Height) / 2 + this.Height * top_percent / 100;
                dlg.Owner = this;
            }
            dlg.Show();
        }

        //エラーメッセージを表示する
        internal static void ShowErrorMessage(string title,string text,Exception ex) {
            // Both branches show a box on the default desktop and append a record (current time,
            // ProductVersion, [title] text, separator) to error.log. With an exception, the box
            // adds ex.Message and the log adds ex.ToString().
            if(ex == null) {
                MessageBox.Show(text,title,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,MessageBoxOptions.DefaultDesktopOnly);
                string log_file_path = GetLogFilePath();
                File.AppendAllText(log_file_path,DateTime.Now + "\r\nVer." + Application.ProductVersion + "\r\n[" + title + "] " + text + "\r\n===========\r\n\r\n");
            } else {
                MessageBox.Show(text + "\r\n\r\n" + ex.Message,title,MessageBoxButtons.OK,MessageBoxIcon.Error,MessageBoxDefaultButton.Button1,MessageBoxOptions.DefaultDesktopOnly);
                string log_file_path = GetLogFilePath();
                File.AppendAllText(log_file_path,DateTime.Now + "\r\nVer." + Application.ProductVersion + "\r\n[" + title + "] " + text + "\r\n" + ex.ToString() + "\r\n===========\r\n\r\n");
            }
        }

        //エラーログの場所を取得する
        internal static string GetLogFilePath() {
            return Path.Combine(Path.GetDirectoryName(Application.ExecutablePath),"error.log");
        }

        //ちらつき防止
        internal static void setDoubleBuffer(object obj) {
            Control ctrl = (Control)obj;
            Type type = obj.GetType();
            // DoubleBuffered is a protected Control property, so it is reached through reflection
            // with NonPublic | Instance and set to true.
            PropertyInfo info = type.GetProperty("DoubleBuffered",BindingFlags.NonPublic | BindingFlags.Instance);
            info.SetValue(obj,true,null);
        }
        private void BeginUpdate(Control obj) {
            // Each call must be paired with EndUpdate on the same control, which resumes layout
            // and forces a repaint.
            obj.SuspendLayout();
        }
        private void EndUpdate(Control obj) {
            obj.ResumeLayout();
            obj.Invalidate();
        }

        //最上段
        internal void ToTopMost() {
            // Turning TopMost on, letting DoEvents process the resulting messages, and turning it
            // off again raises the window to the front without leaving it always on top.
            Activate();
            this.TopMost = true;
            Application.DoEvents();
            this.TopMost = false;
        }

        //以下、特徴追加処理
            //特徴画面を開く
        internal void UpdateFeature(string feature_genre) {
            // An unknown genre only skips the tab selection. The grid rebuild, the face update and
            // the save still run.
            switch(feature_genre) {
                case "特徴":tpFeature.Select();break;
                case "妖力":tpYouryoku.Select();break;
                case "弱点":tpWeakPoint.Select();break;
                default:break;
            }
            UpdateFeatureGrid();
            UpdateHumanFace();
            SaveAllData();
        }
            //特徴リスト更新
        private void UpdateFeatureGrid() {
            // The tables are built once. The 妖力 and 弱点 tables are Clones, so all three share the
            // same columns and defaults.
            if(dtGridFeature == null) {
                dtGridFeature = new DataTable();
                dtGridFeature.Columns.Add("特徴名",typeof(string));
                dtGridFeature.Columns.Add("表示文",typeof(string));
                dtGridFeature.Columns.Add("ＣＰ",typeof(int)).DefaultValue = 0;
                dtGridFeature.Columns.Add("特徴ジャンル",typeof(string));
                dtGridFeature.Columns.Add("FEATURE_NUMBER",typeof(int)).DefaultValue = 0;
                dtGridFeature.Columns.Add("変更削除不可",typeof(int)).DefaultValue = 0;
                dtGridFeature.Columns.Add("基本セット内妖力",typeof(int)).DefaultValue = 0;

                dtGridYouryoku = dtGridFeature.Clone();
                dtGridWeakPoint = dtGridFeature.Clone();
            }
            // The grids are unbound before their rows are cleared. The four cp totals are reset
            // here and recomputed from scratch in the loop below.
            dgFeature.DataSource = null;
            dgYouryoku.DataSource = null;
            dgWeakPoint.DataSource = null;
            dtGridFeature.Rows.Clear();
            dtGridYouryoku.Rows.Clear();
            dtGridWeakPoint.Rows.Clear();
            feature_cp_plus = 0;
            feature_cp_minus = 0;
            youryoku_cp = 0;
            weakpoint_cp = 0;
            DataTable target = null;

            DataView dv = new DataView(character.GetFeatureTable());
            // Sorting by genre and then FEATURE_NUMBER fixes the row order inside each grid.
            dv.Sort = "特徴ジャンル,FEATURE_NUMBER";

            string feature_genre;
            int cp;
            DataRow new_row;
            string hyouji;
            string customize;
            foreach (DataRowView drv in dv) {
                feature_genre = "" + drv["特徴ジャンル"];
                cp = (int)drv["cp"];
                // Positive 特徴 cp goes to feature_cp_plus and negative cp to feature_cp_minus. 弱点
                // sums into weakpoint_cp, while 妖力 and 基本セット share the 妖力 grid and youryoku_cp.
                // Any other genre is skipped and appears nowhere.
                switch (feature_genre) { 
                    case "特徴":
                        target = dtGridFeature;
                        if (cp >= 0) {
                            feature_cp_plus += cp;
                        } else {
                            feature_cp_minus += cp;
                        }
                        break;
                    case "弱点":
                        target = dtGridWeakPoint;
                        weakpoint_cp += cp;
                        break;
                    case "妖力":
                    case "基本セット":
                        target = dtGridYouryoku;
                        youryoku_cp += cp;
                        break;
                    default:
                        continue;
                }
                new_row = target.NewRow();
                // When 個別名 differs from 特徴名, both are shown on two lines with 特徴名 in full-width
                // parentheses; otherwise only 個別名 is shown.
                if ("" + drv["個別名"] != "" + drv["特徴名"]) {
                    new_row["特徴名"] = TabDatabase.ReplaceHtml2Text(drv["個別名"] + "\r\n（" + drv["特徴名"] + "）",false);
                } else {
                    new_row["特徴名"] = TabDatabase.ReplaceHtml2Text(drv["個別名"],false);
                }
                hyouji = "" + drv["表示補足文"];
                // Customization text is appended under 表示補足文, with a line break inserted only when
                // both are non-empty.
                customize = character.GetCustomizeString("" + drv["特徴ジャンル"],(int)drv["FEATURE_NUMBER"]);
                if (customize != "") {
                    if(hyouji != "") {
                        hyouji += "\r\n";
                    }
                    hyouji += customize;
                }
                new_row["表示文"] = TabDatabase.ReplaceHtml2Text(hyouji,false);
                new_row["ＣＰ"] = drv["cp"];
                new_row["特徴ジャンル"] = drv["特徴ジャンル"];
                new_row["FEATURE_NUMBER"] = drv["FEATURE_NUMBER"];
                new_row["変更削除不可"] = drv["変更削除不可"];
                if(feature_genre == "基本セット") {
                    // A zero-cp 基本セット row whose 表示補足文 matches this pattern is flagged with
                    // 基本セット内妖力 = 1. The unchecked filter 基本セット内妖力=0 then hides it.
                    if((int)drv["cp"]==0 && commonRegex.regex.match("" + drv["表示補足文"] ,@"\[妖怪基本セット\]に含まれる\([\-\d]+cp分割引\)").Success){
                        new_row["基本セット内妖力"] = 1;
                    }
                }
                target.Rows.Add(new_row);
            }
            //基本セット一覧の表示
            chkViewYoukaiBaseSet_CheckedChanged(null,null);

            //一覧に反映
            dgFeature.DataSource = dtGridFeature;
            // The 妖力 grid is bound to DefaultView rather than the table, so the RowFilter applied
            // by the chkViewYoukaiBaseSet_CheckedChanged call above takes effect. The other two
            // grids bind to their tables directly.
            dgYouryoku.DataSource = dtGridYouryoku.DefaultView;
            dgWeakPoint.DataSource = dtGridWeakPoint;
            dgFeature.AutoResizeRows();
            dgYouryoku.AutoResizeRows();
            dgWeakPoint.AutoResizeRows();

            // CalcTotalCp reads the four cp fields filled in by the loop, so it has to run after
            // it.
            CalcTotalCp();

            dgFeature.CurrentCell = null;
            dgYouryoku.CurrentCell = null;
            dgWeakPoint.CurrentCell = null;
            // The 特徴 hint text is only set when the world setting 特徴の限定 is 0; otherwise the label
            // keeps its current text.
            if(character.GetWorldSettingData("特徴の限定") == 0) {
                lblFeatureGridEx.Text = "特徴名をダブルクリックすると特徴編集画面が開きます\r\n特徴行を選択して『外す』ボタンを押すと、その特徴が外れます";
            }
            lblWeakPointGridEx.Text = "弱点名をダブルクリックすると弱点編集画面が開きます\r\n弱点行を選択して『外す』ボタンを押すと、その弱点が外れます";
            // This marks the battle data for rebuilding, since feature changes can affect it.
            rebuild_battle_data = true;
        }
            //特徴追加ボタン押下時の処理
        private void btnAddFeature_Click(object sender,EventArgs e) {
            // Clicks are ignored while the selection form is already visible. The button's Tag is
            // passed as the genre, and the form is shown modeless.
            if(select_feature_form.Visible == true) return;

            select_feature_form.Initialize(((Control)sender).Tag + "");
            ShowForm2CenterParent(select_feature_form,30);
        }
            //特徴詳細画面を開く
            //もしくは増強限定を行う
        private void dgFeature_CellContentDoubleClick(object sender,DataGridViewCellEventArgs e) {
            // Header clicks arrive with RowIndex -1 and are ignored.
            if(e.RowIndex < 0) return;

            DialogResult result = DialogResult.None;
            try {
                DataGridView dg = (DataGridView)sender;
                DataGridViewRow row = dg.Rows[e.RowIndex];
                DataRowView drv = (DataRowView)row.DataBoundItem;
                // A click in column index 1 requests 増強限定. For 特徴 rows it is allowed only when
                // 特徴の限定 is above 0 and the master 特徴種別 is not 社会系, 人間としての顔 or 仲間/敵. Genres with no
                // case, such as 妖力, keep flag true.
                if (e.ColumnIndex == 1) {
                    //増強限定
                    bool flag = true;
                    switch("" + drv["特徴ジャンル"]) {
                        case "特徴":
                            if(character.GetWorldSettingData("特徴の限定") <= 0) {
                                flag = false;
                            }else { 
                                string feature_type = "" + character.GetMasterData("特徴","" + drv["特徴名"],"特徴種別");
                                switch(feature_type){ 
                                    case "社会系":
                                    case "人間としての顔":
                                    case "仲間/敵"://独自追加
                                        flag = false;break;
                                }
                            }
                            break;
                        case "弱点":
                            flag = true;
                            break;
                    }
                    if(flag == true) {
                        // Bit 4 of 変更削除不可 blocks 増強限定, bit 2 blocks editing and bit 1 blocks
                        // removal. Full-width spaces are removed from the name in the messages.
                        if (((int)drv["変更削除不可"] & 4) > 0) {
                            MessageBox.Show("[" + (drv["特徴名"] + "").Replace("　","") + "]は増強限定を行えません");
                        } else {
                            // The main form hides while CustomizeForm runs modally at the same
                            // bounds, then takes back the dialog's location and size, so the two
                            // act as one window. A leading full-width space is stripped from the
                            // name passed in.
                            CustomizeForm f = new CustomizeForm(this,"" + drv["特徴ジャンル"],(int)drv["FEATURE_NUMBER"],new string[] { commonRegex.regex.replace("" + character.GetFeature("" + drv["特徴ジャンル"],(int)drv["FEATURE_NUMBER"])["特徴名"],"^　","") });
                            this.Visible = false;
                            f.Location = this.Location;
                            f.Size = this.Size;
                            f.StartPosition = FormStartPosition.Manual;
                            result = f.ShowDialog();
                            this.Location = f.Location;
                            this.Size = f.Size;
                            this.Visible = true;
                            f.Dispose();
                        }
                        // This return stops an allowed column-1 click from also opening
                        // EditFeatureForm. When flag is false, execution falls through to the edit
                        // path instead.
                        return;
                    }
                }
                if (((int)drv["変更削除不可"] & 2) > 0) {
                    MessageBox.Show("[" + (drv["特徴名"] + "").Replace("　","") + "]は変更を行えません");
                } else {
                    EditFeatureForm f = new EditFeatureForm(this);
                    // The dialog is shown only when Setup succeeds; otherwise result stays None.
                    if(f.Setup("" + drv["特徴ジャンル"], (int)drv["FEATURE_NUMBER"])) {
                        result = f.ShowDialog();
                    }
                    f.Dispose();
                }
            }finally {
                // The grid is rebuilt only after an OK result. The finally also covers the early
                // return from the customize path.
                if (result == DialogResult.OK) {
                    //特徴欄を更新
                    UpdateFeatureGrid();
                }
            }
        }
            //特徴外すボタンの有効化
        private void dgFeature_SelectionChanged(object sender,EventArgs e) {
            DataGridView dg = (DataGridView)sender;
            // One handler serves all three grids. The grid's Tag decides which remove button is
            // enabled.
            bool flag = (dg.SelectedCells.Count > 0 || dg.SelectedRows.Count > 0);
            switch("" + dg.Tag) {
                case "特徴": btnRemoveFeature.Enabled = flag;break;
                case "妖力": btnRemoveYouryoku.Enabled = flag;break;
                case "弱点": btnRemoveWeakPoint.Enabled = flag;break;
            }
        }
            //特徴外すボタン押下
        private void btnRemoveFeature_Click(object sender,EventArgs e) {
            // The button's Tag picks the grid, and an unknown Tag does nothing.
            string tags = "" + ((Control)sender).Tag;
            DataGridView dg;
            switch(tags) {
                case "特徴":dg = dgFeature;break;
                case "妖力":dg = dgYouryoku;break;
                case "弱点":dg = dgWeakPoint;break;
                default:return;
            }
            DataRowView target = null;
            // The first selected cell's row is preferred, and the first selected row is used
            // otherwise. With no selection, nothing is removed.
            if(dg.SelectedCells.Count > 0) {
                target = (DataRowView)dg.Rows[dg.SelectedCells[0].RowIndex].DataBoundItem;
            } else if(dg.SelectedRows.Count > 0) {
                target = (DataRowView)dg.SelectedRows[0].DataBoundItem;
            }
            if(target != null) {
                if (((int)target["変更削除不可"] & 1) > 0) {
                    MessageBox.Show("[" + (target["特徴名"] + "").Replace("　","") + "]は外す事ができません");
                } else {
                    // After removal the whole grid is rebuilt, which also refreshes the cp totals.
                    character.RemoveFeature("" + target["特徴ジャンル"],(int)target["FEATURE_NUMBER"]);
                    UpdateFeatureGrid();
                }
            }
        }
            //妖怪基本セットを有効化するかしないかのチェック
        private void chkViewYoukaiBaseSet_CheckedChanged(object sender,EventArgs e) {
            // This is also called from UpdateFeatureGrid with null arguments. It returns before
            // the first rebuild because the table does not exist yet. The choice is saved in
            // tdSettings as 基本セット詳細表示 = 1 or 0.
            if(dtGridYouryoku == null) return;
            if(chkViewYoukaiBaseSet.Checked == true) {
                dtGridYouryoku.DefaultView.RowFilter = "";
                tdSettings.SetKeyValue("基本セット詳細表示","int",1);
            } else {
                dtGridYouryoku.DefaultView.RowFilter = "基本セット内妖力=0";
                tdSettings.SetKeyValue("基本セット詳細表示","int",0);
            }
        }

        //Quirks追加処理
        private void txtQuirks_TextChanged(object sender,EventArgs e) {
            TextBox txt = (TextBox)sender;
            // The label is found by the name lblQuirks plus the box's Tag. Any non-empty text
            // shows -1cp and empty text shows  0cp.
            Label lbl = (Label)FindControl(grpQuirks,"lblQuirks" + txt.Tag);
            lbl.Text = (txt.Text != "" ? "-1" : " 0") + "cp";
            // While is_starting is set only the label changes. Afterwards, the text is converted
            // and stored at index Tag (0 if the Tag is not a number) and the totals are
            // recomputed.
            if(is_starting == true) return;
            character.SetQuirks(commonRegex.regex.ToInt("" + txt.Tag,0),TabDatabase.ReplaceText2Html(txt.Text,false));
            CalcTotalCp();
        }

        //技能グリッドを更新
        private void InitializeSkillGrid() {
            Queue<GurpsStatus_Youma> youma_queue = new Queue<GurpsStatus_Youma>();
            dtGridSkill = new DataTable();

            dtGridSkill.Columns.Add("技能名",typeof(string));
            dtGridSkill.Columns.Add("難易度表示",typeof(string));
            dtGridSkill.Columns.Add("ＣＰ",typeof(string));
            // The first three grid columns are kept, and every level column from a previous build
            // is removed.
            while(dgSkill.Columns.Count > 3) { 
                dgSkill.Columns.RemoveAt(3);
            } 
            DataGridViewTextBoxColumn col;
            GurpsStatus_Youma youma;
            string status_title;
            for (int n = 0; n < character.GetStatusPatternCount();n++) {
                GurpsStatus_Youma current = character.GetStatusPattern(n);
                // A later pattern gets a column only if ST, DX, IQ or HT differs from the
                // immediately previous pattern. For example, with patterns 0, 1 and 2, where 1
                // equals 0 and 2 differs from 1, the columns are レベル0 and レベル2.
                if (n > 0) {
                    GurpsStatus.STATUS_TYPE[] type_list = new[] { GurpsStatus.STATUS_TYPE.ST,GurpsStatus.STATUS_TYPE.DX,GurpsStatus.STATUS_TYPE.IQ,GurpsStatus.STATUS_TYPE.HT };
                    bool is_different = false;
                    foreach (GurpsStatus.STATUS_TYPE type in type_list) {
                        if(character.GetStatusPattern(n-1).GetStatus(type) != current.GetStatus(type)) {
                            is_different = true;
                            break;
                        }
                    }
                    if(is_different == false) continue;
                }
                col = new DataGridViewTextBoxColumn();
                col.Name = "レベル" + n;
                col.DataPropertyName = "レベル" + n;
                col.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                col.Width = 60;
                col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                dgSkill.Columns.Add(col);
                // The table column name matches the grid column's DataPropertyName, so binding
                // lines the two up.
                dtGridSkill.Columns.Add("レベル" + n,typeof(string));
                youma_queue.Enqueue(current);
            }
            // The array is in column order: element n belongs to grid column n+3 and table column
            // n+3. UpdateSkillGrid relies on this.
            ary_skill_status_pattern = youma_queue.ToArray();
            //各レベル欄の更新
            for(int n = 0; n < ary_skill_status_pattern.Length; n++) {
                youma = ary_skill_status_pattern[n];
                status_title = youma.status_title;
                dgSkill.Columns[n + 3].HeaderText = status_title;
            }
            UpdateSkillGrid(null);
        }
        /// <summary>
        /// skill_name picks the row to select and scroll to after the rebuild, and null selects
        /// none. This requires InitializeSkillGrid to have run first.
        /// </summary>
        internal void UpdateSkillGrid(string skill_name) {
            dgSkill.DataSource = null;
            dtGridSkill.Rows.Clear();
            total_skill_cp = 0;
            int row_index = -1;
            //リスト更新
            foreach (DataRow skill_row in character.GetSkillTable().Rows) {
                // If several rows match, the last one is selected.
                if(skill_name == "" + skill_row["技能名"]) {
                    row_index = dtGridSkill.Rows.Count;
                }
                DataRow new_row = dtGridSkill.NewRow();
                if("" + skill_row["補足"] != "") {
                    new_row["技能名"] = TabDatabase.ReplaceHtml2Text(skill_row["技能名"],false) + "\r\n(" + TabDatabase.ReplaceHtml2Text(skill_row["補足"],false) + ")";
                }else {
                    new_row["技能名"] = TabDatabase.ReplaceHtml2Text(skill_row["技能名"],false);
                }
                // The ＣＰ cell stays empty when cp is zero or negative, but every row's cp is still
                // added to total_skill_cp.
                if((double)skill_row["cp"] > 0) {
                    new_row["ＣＰ"] = skill_row["cp"];
                }
                new_row["難易度表示"] = skill_row["難易度表示"];
                for (int n = 0; n < ary_skill_status_pattern.Length; n++) {
                    GurpsStatus_Youma youma = ary_skill_status_pattern[n];
                    new_row[n + 3] = character.GetSkillLevel(skill_row,youma);
                }
                dtGridSkill.Rows.Add(new_row);
                total_skill_cp += (double)skill_row["cp"];
            }
            dgSkill.DataSource = dtGridSkill;
            // CurrentCell is cleared first so the selected row is the only highlight.
            if(row_index >= 0) {
                dgSkill.CurrentCell = null;
                dgSkill.Rows[row_index].Selected = true;
                dgSkill.FirstDisplayedScrollingRowIndex = row_index;
            }
            CalcTotalCp();
            rebuild_battle_data = true;
        }
        //技能追加ボタン処理
        private void btnAddSkill_Click(object sender,EventArgs e) {
            skill_form.Setup(null);
            ShowForm2CenterParent(skill_form,30);
        }
        //技能リスト-ダブルクリック
        private void dgSkill_CellDoubleClick(object sender,DataGridViewCellEventArgs e) {
            if(e.RowIndex >= 0) {
                DataGridViewRow row = dgSkill.Rows[e.RowIndex];
                // The grid shows 補足 on a second line, so everything from the first line break
                // onward is removed to get back the skill name.
                skill_form.Setup(commonRegex.regex.replace(((DataRowView)row.DataBoundItem)["技能名"] + "","\r\n.+",""));
                ShowForm2CenterParent(skill_form,30);
            }
        }

        //技能外す
        private void dgSkill_SelectionChanged(object sender,EventArgs e) {
            // The remove button is enabled when any cell or row is selected.
            btnRemoveSkill.Enabled = (dgSkill.SelectedCells.Count > 0 || dgSkill.SelectedRows.Count > 0);
        }
    }
}
