/*
 * Lets the user browse the skill catalog, pick a skill, choose how many character points to spend,
 * see the resulting level for each status pattern, and then add, update or remove that skill on
 * the character. The constructor copies the 技能 table into dtSkillView, adds display columns to it
 * and marks the rows the character already owns. lstSkillGenre sets the DataView filter, and a
 * grid selection feeds SetupInputBox, which fills the input controls from row_master. The
 * difficulty combos pick a ClassDifficulty from hshDifficulty; its CP table drives cmbUsedCP, and
 * CalcLevel and UpdateButton react to each change. EntrySkill writes the result back through
 * parent_form.character and refreshes the view, while is_start is raised whenever code changes
 * controls so that the change handlers return at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Data;

namespace GurpsCharacterGenerator
{
    public partial class SkillForm : Form
    {
        /// <summary>
        /// Owner form. Its character object supplies the skill table, the owned skills and the
        /// status patterns, and it receives every change made here.
        /// </summary>
        private Form1 parent_form;
        /// <summary>
        /// Default view of dtSkillView bound to the grid. Its RowFilter follows the genre list and
        /// its Sort follows the name column header.
        /// </summary>
        private DataView dvSkill;
        private TabDatabase tdSkill;
        /// <summary>
        /// 0 for a catalog skill, 1 for a saved user-defined skill (技能系統 is ユーザー定義), and 2 for the
        /// ユーザー定義 template row used to create a new one. SetupInputBox sets it and EntrySkill
        /// lowers it to 1 after saving.
        /// </summary>
        private int user_define;
        /// <summary>
        /// Snapshot of the catalog rows taken before owned specialised copies are appended.
        /// CheckSkillBefore only recomputes NG for these rows.
        /// </summary>
        private DataRow[] aryRowSkillBefore;
        /// <summary>
        /// Rows behind lstNonLearnSkillBase. The text column is shown, and 技能なし値 is the default
        /// base that gets written into the skill.
        /// </summary>
        private DataTable dtNonLearningSkillBase;

        /// <summary>
        /// Row being edited. For the template it is a detached copy. SetupInputBox compares it by
        /// reference so it can skip reloading the same row.
        /// </summary>
        private DataRow row_master;
        /// <summary>
        /// Starts true so that handlers raised during construction and binding do nothing. Code
        /// sets it again whenever it changes controls, which keeps those changes from cascading
        /// into ChangeDifficulty, CalcLevel and UpdateButton.
        /// </summary>
        bool is_start = true;
        DataTable dtSkillView = new DataTable();
        /// <summary>
        /// Position in the three-step sort cycle of the name column.
        /// </summary>
        SortOrder last_sort = SortOrder.None;
        /// <summary>
        /// SKILL_NUMBER of the owned skill being edited, or -1 when it is not owned.
        /// ChangeDifficulty uses it to choose the default CP step.
        /// </summary>
        int skill_number = -1;
        /// <summary>
        /// Maps difficulty strings such as 精神/並 or 2cp基準 to their ClassDifficulty.
        /// SetupDifficultyClass fills it.
        /// </summary>
        Hashtable hshDifficulty = new Hashtable();
        /// <summary>
        /// Reentrancy guard for ChangeDifficulty, because setting combo indexes inside it can raise
        /// handlers that call it again.
        /// </summary>
        bool changing_difficulty = false;
        /// <summary>
        /// Lets cmbBaseStatus and cmbBaseSkill mirror each other's index without the two handlers
        /// calling each other endlessly.
        /// </summary>
        bool is_changing_base = false;
        /// <summary>
        /// While true, closing the window only hides it. exit clears it so that a real close goes
        /// through.
        /// </summary>
        bool is_close_cancel = true;
        /// <summary>
        /// Steps run in this order: copy the catalog and add display columns, fill each row's
        /// display text and link description, overlay the owned skills, compute NG flags, add the
        /// template row, build the difficulty table, then bind the view. is_start stays true until
        /// the last line.
        /// </summary>
        public SkillForm(Form1 main_form)
        {
            InitializeComponent();

            #region ボタンの色
            if (Form1.USE_BUTTON_COLOR)
            {
                btnClose.BackColor = Form1.BUTTON_COLOR_CLOSE;
                btnEntrySkill.BackColor = Form1.BUTTON_COLOR_ENTRY;
            }
            #endregion

            parent_form = main_form;

            // 自動列作成はOFFにしておく
            dgSkillList.AutoGenerateColumns = false;

            // ちらつき防止
            Form1.setDoubleBuffer(this);
            Form1.setDoubleBuffer(dgSkillList);
            Form1.setDoubleBuffer(lstSkillGenre);
            Form1.setDoubleBuffer(grpSkillInput);

            // 技能テーブルを得る
            tdSkill = parent_form.character.GetTabDatabase("技能");

            // 使用できる技能リスト用データテーブル
            dtSkillView = tdSkill.Table.Copy();
            // The grid is bound to this default view, so changing its Sort and RowFilter reshapes
            // the list without touching the rows.
            dvSkill = dtSkillView.DefaultView;

            // Extra columns hold the display name, difficulty label, plain description, spent CP,
            // link flag, owning SKILL_NUMBER, NG prerequisite flag and note. The defaults give
            // unowned rows 0 CP and number -1.
            dtSkillView.Columns.Add("技能表示", typeof(string));
            dtSkillView.Columns.Add("種別リスト", typeof(string));
            dtSkillView.Columns.Add("説明", typeof(string));
            dtSkillView.Columns.Add("使用ＣＰ", typeof(double)).DefaultValue = 0;
            dtSkillView.Columns.Add("リンクフラグ", typeof(int)).DefaultValue = 0;
            dtSkillView.Columns.Add("SKILL_NUMBER", typeof(int)).DefaultValue = -1;
            dtSkillView.Columns.Add("NG", typeof(int)).DefaultValue = 0;
            dtSkillView.Columns.Add("補足", typeof(string));


            // 技能なし値用データテーブル
            dtNonLearningSkillBase = new DataTable();
            dtNonLearningSkillBase.Columns.Add("text", typeof(string));
            dtNonLearningSkillBase.Columns.Add("技能なし値", typeof(string));
            lstNonLearnSkillBase.DataSource = dtNonLearningSkillBase;

            // 技能名を探すためにまとめておく
            Hashtable hshSkill = new Hashtable();

            // 前提条件チェック対象の一覧
            Queue<DataRow> aryRowSkill = new Queue<DataRow>();

            // リストを作る
            foreach (DataRow row_view in dtSkillView.Rows)
            {
                // 表示用
                string skill_name = TabDatabase.ReplaceHtml2Text(row_view["技能名"] + "", false);
                // The specialisation is shown after ／ with the 自発的専門化 marker, and any ・ before it,
                // removed. A specialisation that is only the marker therefore adds nothing to the
                // shown name.
                string specialty = commonRegex.regex.replace(row_view["専門化"] + "", @"・?自発的専門化", "");
                if (specialty != "")
                {
                    skill_name += "／" + specialty;
                }

                row_view["技能表示"] = skill_name;

                // 説明
                row_view["説明"] = TabDatabase.ReplaceHtml2Text(row_view["説明文"] + "", false);
                row_view["種別リスト"] = GurpsCharacter.CreateSkillDifficultyViewString(row_view, null);

                // 使用ＣＰ
                row_view["使用ＣＰ"] = 0;
                row_view["NG"] = 0;
                row_view["SKILL_NUMBER"] = -1;

                // 説明文が→なら
                if (((row_view["説明文"] + " ").Substring(0, 1) == "→"))
                {
                    // リンクフラグをたてて
                    row_view["リンクフラグ"] = 1;

                    // リンク先から説明をコピー
                    foreach (DataRow row_link in tdSkill.SearchKey1Array(row_view["技能名"] + ""))
                    {
                        if ((row_link["説明文"] + " ").Substring(0, 1) != "→")
                        {
                            row_view["説明"] = TabDatabase.ReplaceHtml2Text(row_link["説明文"] + "", false);
                            break;
                        }
                    }
                }
                else
                {
                    row_view["リンクフラグ"] = 0;
                }

                // 技能名リストの登録
                hshSkill[row_view["技能名"] + ""] = row_view;
                aryRowSkill.Enqueue(row_view);
            }
            {
                // キャラクターの現在の技能リストを取得（一般のもの）
                DataTable dtCharacterSkill = parent_form.character.GetSkillTable();

                // Taken before the owned-skill loop, so the clones appended below are left out of
                // later NG checks.
                aryRowSkillBefore = aryRowSkill.ToArray();

                // キャラクターの技能リストをもとに
                foreach (DataRow row_character_skill in dtCharacterSkill.Rows)
                {
                    // もし、参照テーブル内にあれば、
                    if (hshSkill.ContainsKey(row_character_skill["技能名"] + ""))
                    {
                        // An exact name match marks the catalog row itself as owned by copying the
                        // character's CP, number and note into it.
                        DataRow row = (DataRow)hshSkill[row_character_skill["技能名"] + ""];
                        // 使用ＣＰを取得する
                        row["使用ＣＰ"] = row_character_skill["cp"];
                        row["SKILL_NUMBER"] = row_character_skill["SKILL_NUMBER"];
                        row["補足"] = row_character_skill["補足"];
                    }
                    else
                    {
                        // 専門化付になっているか
                        string base_skill_name = commonRegex.regex.matchOnce(row_character_skill["技能名"] + "", @"^(.+?)／");
                        if (hshSkill.ContainsKey(base_skill_name))
                        {
                            // なっていればその項目をコピー
                            DataRow row_view = dtSkillView.NewRow();
                            DataRow row = (DataRow)hshSkill[base_skill_name];
                            foreach (DataColumn col in dtSkillView.Columns)
                            {
                                row_view[col.ColumnName] = row[col.ColumnName];
                            }
                            row_view["技能名"] = row_character_skill["技能名"];
                            row_view["技能表示"] = row_character_skill["技能名"];
                            row_view["使用ＣＰ"] = row_character_skill["cp"];
                            row_view["SKILL_NUMBER"] = row_character_skill["SKILL_NUMBER"];
                            row_view["補足"] = row_character_skill["補足"];
                            dtSkillView.Rows.Add(row_view);
                        }
                    }
                }
                // NG flags are computed after the owned CP values are in place, against status
                // pattern -1.
                CheckSkillBefore();
            }
            // The template row is added only when the world setting ユーザー定義不可 is 0. Its 技能系統 of
            // ユーザー定義 lets the genre filter find it.
            if (parent_form.character.GetWorldSettingData("ユーザー定義不可") == 0)
            {
                // ユーザー定義用項目追加
                DataRow row_user_define = dtSkillView.NewRow();
                row_user_define["技能名"] = "ユーザー定義";
                row_user_define["技能系統"] = "ユーザー定義";
                row_user_define["技能表示"] = "ユーザー定義";
                row_user_define["ルールブック"] = "ユーザー定義";
                row_user_define["説明"] = "　独自作成技能です。";
                row_user_define["説明文"] = "　独自作成技能です。";
                row_user_define["種別リスト"] = "？？/？？";
                row_user_define["使用ＣＰ"] = -1;
                row_user_define["SKILL_NUMBER"] = -1;
                row_user_define["技能なし値"] = "なし";
                dtSkillView.Rows.Add(row_user_define);
            }

            // 習得難易度設定
            SetupDifficultyClass();

            // AdapterのViewを作る
            dvSkill.Sort = "SKILL_NUMBER,よみがな";
            // The starting filter shows only rows whose 使用ＣＰ is 999. Setup or a genre choice
            // replaces it.
            dvSkill.RowFilter = "使用ＣＰ=999";

            // 判定オブジェクト表示
            dgSkillList.DataSource = dvSkill;

            is_start = false;

        }
        /// <summary>
        /// 習得難易度設定
        /// </summary>
        private void SetupDifficultyClass()
        {
            // Each entry gives the base status, the CP table, the index in cmbSkillDifficulty, the
            // index in cmbSkillDifficultyDetail, and the default offset from the base. Mental
            // entries use the 2-point table except 精神/至難, which uses the 4-point one, and physical
            // entries use the 8-point one.
            hshDifficulty["精神/易"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.IQ, CreateCpList(2), 0, 0, -2);
            hshDifficulty["精神/並"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.IQ, CreateCpList(2), 1, 0, -3);
            hshDifficulty["精神/難"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.IQ, CreateCpList(2), 2, 0, -4);
            hshDifficulty["精神/至難"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.IQ, CreateCpList(4), 3, 1, -5);
            hshDifficulty["肉体/易"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.DX, CreateCpList(8), 0, 2, -2);
            hshDifficulty["肉体/並"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.DX, CreateCpList(8), 1, 2, -3);
            hshDifficulty["肉体/難"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.DX, CreateCpList(8), 2, 2, -4);
            // 特殊1 and 特殊2 use flat tables of 1 or 2 points per level with no offset. Their detail
            // indexes 3 and 4 point at 1cp毎 and 2cp毎.
            hshDifficulty["精神/特殊1"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.IQ, CreateCpListSimple(1), 4, 3, 0);
            hshDifficulty["精神/特殊2"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.IQ, CreateCpListSimple(2), 5, 4, 0);

            // 格闘動作 entries have no base status. Their difficulty indexes 0 and 1 match the 並/難
            // list that UpdateSkillDifficulty builds for that type.
            hshDifficulty["格闘動作/並"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpList(2), 0, 0, 0);
            hshDifficulty["格闘動作/難"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpList(2), 1, 0, -1);

            // These keys equal the items of cmbSkillDifficultyDetail, so ChangeDifficulty can look
            // up that combo's text directly. 固定 gets a one-row table, so 0 CP is its only choice.
            hshDifficulty["2cp基準"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpList(2), 0, 0, 0);
            hshDifficulty["4cp基準"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpList(4), 3, 1, 0);
            hshDifficulty["8cp基準"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpList(8), 0, 2, 0);
            hshDifficulty["1cp毎"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpListSimple(1), 4, 3, 0);
            hshDifficulty["2cp毎"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpListSimple(2), 5, 4, 0);
            hshDifficulty["固定"] = CreateDifficultyClass(GurpsStatus.STATUS_TYPE.UNKNOWN, CreateCpListSimple(0), 0, 5, 0);

        }
        private ClassDifficulty CreateDifficultyClass(GurpsStatus.STATUS_TYPE status, DataTable dtCpList, int difficulty_index, int difficulty_detail_index, int minus_status)
        {
            ClassDifficulty ret = new ClassDifficulty();
            ret.status_type = status;
            ret.dtCpList = dtCpList;
            ret.difficulty_index = difficulty_index;
            ret.difficulty_detail_index = difficulty_detail_index;
            ret.minus_status = minus_status;
            return ret;
        }
        class ClassDifficulty
        {
            internal GurpsStatus.STATUS_TYPE status_type = GurpsStatus.STATUS_TYPE.UNKNOWN;
            internal DataTable dtCpList;
            internal int difficulty_index;
            internal int difficulty_detail_index;
            /// <summary>
            /// Default value for nudBaseStatusPlus, the level offset applied at each CP step. For
            /// example, -3 for 精神/並.
            /// </summary>
            internal int minus_status;
        }
        /// <summary>
        /// 前提条件を満たしているかどうか、技能リスト全てチェック
        /// </summary>
        private void CheckSkillBefore()
        {
            // Every catalog row is checked against the character's status pattern -1. NG becomes 1
            // when CheckSkillChain rejects the row's 前提技能.
            GurpsStatus status = parent_form.character.GetStatusPattern(-1);
            foreach (DataRow row_view in aryRowSkillBefore)
            {
                // 問題外のデータは処理しない
                switch (row_view.RowState)
                {
                    // Rows taken out of dtSkillView by Rows.Remove become Detached; those and
                    // Deleted rows are skipped.
                    case DataRowState.Detached: continue;
                    case DataRowState.Deleted: continue;
                }
                row_view["NG"] = parent_form.character.CheckSkillChain(row_view["前提技能"] + "", status) ? 0 : 1;
            }
        }
        /// <summary>
        /// CP段階テーブルを作る
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        private DataTable CreateCpList(int step)
        {
            // Builds a table with cp for the points and lv1 for the level index, which always
            // equals the row index. lv2 and lv4 give the index reached when the same points count
            // double or quadruple; GetNowLevel4BaseStatus reads these for eidetic memory.
            DataTable dt = new DataTable();
            dt.Columns.Add("cp", typeof(double));
            dt.Columns.Add("lv1", typeof(int));
            dt.Columns.Add("lv2", typeof(int));
            dt.Columns.Add("lv4", typeof(int));

            DataRow row = dt.NewRow();
            int level = dt.Rows.Count ;
            row["cp"] = 0;
            row["lv1"] = 0;
            row["lv2"] = 0;
            row["lv4"] = 0;

            dt.Rows.Add(row);

            // The doubling section runs 0.5, 1, 2 and so on while below step, each row one level
            // higher. Step 2 gives 0.5 and 1; step 8 gives 0.5, 1, 2 and 4.
            double count = 0.5;
            while (count < step)
            {
                row = dt.NewRow();
                level = dt.Rows.Count;
                row["cp"] = count;
                row["lv1"] = level;
                row["lv2"] = level + 1;
                row["lv4"] = level + 2;
                count *= 2;
                dt.Rows.Add(row);
            }

            // Index of the last doubling row: 1 for step 2, 2 for step 4, and 3 for step 8. It is
            // passed with the doubled and quadrupled points to GetSkillLevel4BaseStatusFromCP.
            int cp_step_level = dt.Rows.Count - 2;

            // Twenty linear rows follow at step, 2×step and so on up to 20×step. For step 2 these
            // are cp 2 to 40 at indexes 3 to 22, so the table has 23 rows.
            for (int i = 1; i <= 20; i++)
            {
                row = dt.NewRow();
                level = dt.Rows.Count;
                count = step * i;
                row["cp"] = count;
                row["lv1"] = level;
                row["lv2"] = GurpsCharacter.GetSkillLevel4BaseStatusFromCP(count * 2, step, cp_step_level);
                row["lv4"] = GurpsCharacter.GetSkillLevel4BaseStatusFromCP(count * 4, step, cp_step_level);
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// Flat table where each level costs cp4lv points, with lv2 and lv4 simply double and
        /// quadruple the level.
        /// </summary>
        private DataTable CreateCpListSimple(int cp4lv)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("cp", typeof(double));
            dt.Columns.Add("lv1", typeof(int));
            dt.Columns.Add("lv2", typeof(int));
            dt.Columns.Add("lv4", typeof(int));

            DataRow row = dt.NewRow();
            int level = dt.Rows.Count ;
            row["cp"] = 0;
            row["lv1"] = 0;
            row["lv2"] = 0;
            row["lv4"] = 0;

            dt.Rows.Add(row);

            // A cp4lv of 0 returns only the zero row, which is the one-row table used for 固定.
            if (cp4lv == 0) return dt;

            for (int i = 1; i <= 20; i++)
            {
                row = dt.NewRow();
                level = dt.Rows.Count;
                // level is the row count before the add, so the first new row is level 1. With
                // cp4lv 2 the rows are cp 2, 4, … 40 at lv1 1 to 20.
                double count = cp4lv * level;
                row["cp"] = count;
                row["lv1"] = level;
                row["lv2"] = level * 2;
                row["lv4"] = level * 4;
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// With a name, switches to the owned list (index 0) and selects the first grid row whose
        /// 技能表示 equals the name, leaving no selection when none matches. With null, shows the
        /// catalog (index 3) and clears the inputs.
        /// </summary>
        internal void Setup(string skill_name)
        {
            if (skill_name != null)
            {
                lstSkillGenre.SelectedIndex = 0;

                dgSkillList.CurrentCell = null;
                foreach (DataGridViewRow dr in dgSkillList.Rows)
                {
                    DataRowView row_view = (DataRowView)dr.DataBoundItem;
                    if ((row_view["技能表示"] + "") == skill_name)
                    {
                        Application.DoEvents();
                        dgSkillList.CurrentCell = dr.Cells[0];
                        break;
                    }
                }
            }
            else
            {
                lstSkillGenre.SelectedIndex = 3; // 技能一覧

                dgSkillList.CurrentCell = null;
                SetupInputBox(null);

            }
        }

        private void lstSkillGenre_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_start) return;
            if (lstSkillGenre.SelectedItems.Count <= 0) return;
            string filter = "";
            switch (lstSkillGenre.SelectedItem.ToString())
            {
                // Blank separator items leave the filter unchanged.
                case "":
                    return;

                case "≪取得済み技能≫":
                case "取得済み技能":
                    // Owned skills are recognised by a SKILL_NUMBER of 0 or more. The heading
                    // behaves the same as its item.
                    filter = "SKILL_NUMBER>=0";
                    break;

                case "≪ユーザー定義≫":
                case "ユーザー定義":
                    filter = "技能系統='ユーザー定義' AND SKILL_NUMBER<0";
                    break;

                case "≪技能一覧≫":
                    // The catalog heading shows every unowned, non-link, non-user-defined row. Any
                    // other genre item filters on 技能系統 equal to the item text.
                    filter = "SKILL_NUMBER<0 AND リンクフラグ=0 AND not 技能系統='ユーザー定義'";
                    break;
                default:
                    filter = "技能系統='" + lstSkillGenre.SelectedItem.ToString() + "' AND SKILL_NUMBER<0";
                    break;
            }

            // フィルタリングの変更
            if (dvSkill.RowFilter != filter)
            {
                // The filter is changed with is_start raised, so grid SelectionChanged events
                // during rebinding are ignored. The selection is then applied once by the direct
                // call.
                is_start = true;
                dvSkill.RowFilter = filter;
                is_start = false;
                dgSkillList_SelectionChanged(null, null);
            }


        }
        private void dgSkillList_SelectionChanged(object sender, EventArgs e)
        {
            if (is_start) return;

            // The row of the first selected cell is used first, then the first selected row. With
            // nothing selected the inputs are cleared.
            if (dgSkillList.SelectedCells.Count > 0)
            {
                DataRowView row_view = (DataRowView)dgSkillList.SelectedCells[0].OwningRow.DataBoundItem;
                SetupInputBox(row_view.Row);
            }
            else if (dgSkillList.SelectedRows.Count > 0)
            {
                DataRowView row_view = (DataRowView)dgSkillList.SelectedRows[0].DataBoundItem;
                SetupInputBox(row_view.Row);
            }
            else
            {
                SetupInputBox(null);
            }
        }
        /// <summary>
        /// 入力ボックスの設定
        /// </summary>
        /// <param name="row_view"></param>
        private void SetupInputBox(DataRow row_view)
        {
            // is_start is raised for the whole method. finally lowers it on every return path,
            // including the early ones.
            is_start = true;
            try
            {

                // Loading the same row again, or null when nothing is loaded, returns without
                // touching the controls, so edits survive a repeated selection event.
                if (object.ReferenceEquals(row_master, row_view)) return;

                if (row_view == null)
                {
                    grpSkillInput.Enabled = false;
                    txtSkillName.Text = "";
                    txtSpecialty1.Text = "";
                    txtSkillDetail.Text = "";
                    cmbUsedCP.DataSource = null;
                    cmbBaseStatus.SelectedIndex = 0;
                    cmbSkillDifficulty.SelectedIndex = 0;
                    cmbSkillType.SelectedIndex = 0;
                    chkEideticMemory.Checked = false;
                    lstSkillLevel.Items.Clear();

                    lblTechnologyLevel.Visible = false;
                    nudTechnologyLevel.Visible = false;
                    row_master = null;
                    return;
                }

                // The world setting's technology level is the default. It is overridden below for
                // technology skills whose name carries a level.
                nudTechnologyLevel.Value = parent_form.character.GetWorldSettingData("文明レベル");

                row_master = row_view;

                grpSkillInput.Enabled = true;

                // パターンをユーザー定義にしておく
                user_define = row_master["技能系統"] + "" == "ユーザー定義" ? 1 : 0;
                // The template row's name is checked second so it wins over its 技能系統, giving 2
                // rather than 1.
                user_define = row_master["技能名"] + "" == "ユーザー定義" ? 2 : user_define;
                skill_number = (int)row_master["SKILL_NUMBER"];
                lblTechnologyLevel.Visible = false;
                nudTechnologyLevel.Visible = false;
                nudTechnologyLevel.Enabled = false;



                // 技能名から専門化部分を除く
                string skill_name = commonRegex.regex.replace(row_master["技能名"] + "", @"／.+", "").TrimEnd(" ".ToCharArray());

                if (user_define >= 1)
                {
                    // The first four items are the fixed attributes. Extras left from an earlier
                    // row are dropped before the character's skills are added.
                    while (cmbBaseSkill.Items.Count > 4)
                    {
                        cmbBaseSkill.Items.RemoveAt(4);
                    }
                    DataView dv = new DataView(parent_form.character.GetSkillTable());
                    Hashtable hshSkillName = new Hashtable();
                    foreach (DataRowView row in dv)
                    {
                        string name_not_senmonka = commonRegex.regex.replace(row["技能名"] + "", @"／.+", "");
                        if (!hshSkillName.ContainsKey(name_not_senmonka))
                        {
                            bool add_list = true;
                            // A skill is left out when its parent list from SearchParentSkillList
                            // contains the skill being edited. hshSkillName keeps specialised
                            // variants from adding the same base name twice.
                            string[] skill_list = parent_form.character.SearchParentSkillList(name_not_senmonka);
                            foreach (string skill in skill_list)
                            {
                                if (skill == skill_name)
                                {
                                    add_list = false;
                                    break;
                                }
                            }
                            hshSkillName[name_not_senmonka] = name_not_senmonka;
                            if (add_list)
                            {
                                cmbBaseSkill.Items.Add(name_not_senmonka);
                            }
                        }
                    }
                }
                // 新規技能入力の場合
                if (user_define == 2)
                {
                    // The template is copied to a detached row with a blank name and defaults of
                    // 精神/並 on 知力, so saving creates a new skill instead of altering the template.
                    row_master = row_view.Table.NewRow();
                    foreach (DataColumn dc in row_view.Table.Columns)
                    {
                        row_master[dc.ColumnName] = row_view[dc.ColumnName];
                    }
                    row_master["技能名"] = "";
                    row_master["説明文"] = "";
                    row_master["難易度"] = "精神/並";
                    row_master["基準能力値"] = "知力";
                    row_master["記憶力"] = 0;
                    skill_name = "";
                }
                else if (user_define == 0 && (row_master["専門化"] + "").IndexOf("文明") >= 0)
                {
                    // 文明レベル技能だった場合
                    lblTechnologyLevel.Visible = true;
                    nudTechnologyLevel.Enabled = true;
                    nudTechnologyLevel.Visible = true;
                    // Technology skills are recognised by 文明 in 専門化. A name ending in ／文明レベル8 sets
                    // 8; without that suffix the world setting stays.
                    int level = commonRegex.regex.matchOnce2int(row_master["技能名"] + "", @"／文明レベル(\d+)", 0);
                    if (level > 0)
                    {
                        nudTechnologyLevel.Value = level;
                    }
                }

                #region 各入力項目の設定

                // 種別を分割
                if ((row_master["専門化"] + "").IndexOf("種別") >= 0
                    || (row_master["専門化"] + "").IndexOf("自発的専門化") >= 0
                    || (row_master["基準能力値"] + "") == "")
                {
                    // Takes the text after the first ／ and removes a 文明レベルN prefix with its ・. For
                    // example, X／文明レベル7・Y gives Y.
                    string specialty_text = commonRegex.regex.matchOnce(row_master["技能名"] + "", @"／(.+)") ?? "";
                    specialty_text = specialty_text.Trim(" ".ToCharArray());
                    if (specialty_text != "")
                    {
                        specialty_text = commonRegex.regex.replace(specialty_text, @"文明レベル\d+・?", "");
                    }

                    txtSpecialty1.Enabled = true;
                    // Without a base status, the specialisation holds the base skill chosen in
                    // lstNonLearnSkillBase, so both boxes are locked.
                    if ((row_master["基準能力値"] + "") == "")
                    {
                        txtSpecialty1.Text = specialty_text;
                        txtSpecialty2.Text = "";
                        lblSpecialty.Text = "基準技能";
                        txtSpecialty1.Enabled = false;
                        txtSpecialty2.Enabled = false;
                    }
                    else if ((row_master["専門化"] + "").IndexOf("種別") >= 0)
                    {
                        txtSpecialty1.Text = specialty_text;
                        txtSpecialty2.Text = "";
                        lblSpecialty.Text = "専門化(種別)";
                        txtSpecialty2.Enabled = false;
                    }
                    else
                    {
                        // Appending two 、 guarantees at least three parts. A alone gives A and an
                        // empty second box, while A、B fills both boxes.
                        string[] specialty = (specialty_text + "、、").Split('、');
                        txtSpecialty1.Text = specialty[0];
                        txtSpecialty2.Text = specialty[1];
                        lblSpecialty.Text = "自発的専門化";
                        txtSpecialty2.Enabled = true;
                    }
                }
                else
                {
                    txtSpecialty1.Enabled = false;
                    txtSpecialty2.Enabled = false;
                    txtSpecialty1.Text = "";
                    txtSpecialty2.Text = "";
                }

                txtExtra.Text = row_master["補足"] + "";

                txtSkillName.Text = skill_name;
                txtSkillName.Enabled = user_define > 0;

                // 難易度表示
                string skill_difficulty = row_master["難易度"] + "";
                // 難易度 is normally type/difficulty. Anything other than 肉体 or 精神 as the first part,
                // including detail strings such as 2cp基準, selects 格闘動作.
                string[] KindTxt = skill_difficulty.Split('/');

                // 違うときは選びなおし
                if (KindTxt[0] == "肉体")
                {
                    cmbSkillType.SelectedIndex = 0;
                }
                else if (KindTxt[0] == "精神")
                {
                    cmbSkillType.SelectedIndex = 1;
                }
                else
                {
                    cmbSkillType.SelectedIndex = 2;
                }

                // 種別に従って、難易度を再選択
                UpdateSkillDifficulty();

                // 記憶力ボーナス
                chkEideticMemory.Checked = (int)row_master["記憶力"] > 0;

                // 基準能力値
                string base_skill = (row_master["基準能力値"] + "");
                string ref_skill = base_skill;
                if (ref_skill == "") ref_skill = txtSpecialty1.Text;
                // 基準能力値リストを更新
                // リストの最初4つは固定、5つ目があったらなくしておく
                while (cmbBaseStatus.Items.Count > 4)
                {
                    cmbBaseStatus.Items.RemoveAt(4);
                }
                // For user-defined rows the extra items were rebuilt above, so only catalog rows
                // trim cmbBaseSkill here.
                while (user_define == 0 && cmbBaseSkill.Items.Count > 4)
                {
                    cmbBaseSkill.Items.RemoveAt(4);
                }
                // データに基準技能が入っていたら、リストに挿入して選択状態を更新
                if (GurpsStatus.StatusString2StatusType(base_skill) == GurpsStatus.STATUS_TYPE.UNKNOWN)
                {
                    cmbBaseStatus.Items.Add(base_skill);
                    cmbBaseSkill.Items.Insert(4, base_skill);
                }
                // 選択する
                for (int i = 0; i < cmbBaseStatus.Items.Count; i++)
                {
                    if (cmbBaseStatus.Items[i].ToString() == base_skill)
                    {
                        cmbBaseStatus.SelectedIndex = i;
                        break;
                    }
                }
                for (int i = 0; i < cmbBaseSkill.Items.Count; i++)
                {
                    if (cmbBaseSkill.Items[i].ToString() == ref_skill)
                    {
                        cmbBaseSkill.SelectedIndex = i;
                        break;
                    }
                }

                // The combo indexes come from the raw 難易度 string. The guard skips the difficulty
                // index when the rebuilt list is too short for it, for example index 3 of 至難
                // against a three-item physical list.
                ClassDifficulty cd = (ClassDifficulty)hshDifficulty[skill_difficulty];
                if (cd.difficulty_index < cmbSkillDifficulty.Items.Count)
                    cmbSkillDifficulty.SelectedIndex = cd.difficulty_index;
                cmbSkillDifficultyDetail.SelectedIndex = cd.difficulty_detail_index;
                if (user_define == 0)
                {
                    // Catalog skills show their rulebook, default, prerequisite and description.
                    // User-defined ones show their stored description, and the template shows
                    // nothing.
                    string info = "";
                    info += "【" + row_master["ルールブック"] + "】\r\n";
                    info += "　　技能なし値　：　" + row_master["技能なし値"] + "\r\n";
                    if (row_master["前提技能"] + "" != "")
                    {
                        info += "　　前提技能　：　" + row_master["前提技能"] + "\r\n";
                    }
                    info += "\r\n" + TabDatabase.ReplaceHtml2Text(row_master["説明"] + "", false);

                    txtSkillDetail.Text = info;
                }
                else if (user_define == 2)
                {
                    txtSkillDetail.Text = "";
                }
                else
                {
                    txtSkillDetail.Text = TabDatabase.ReplaceHtml2Text(row_master["説明文"], false);
                }

                // 技能なしリスト
                string[] ary_skill_base = (row_master["技能なし値"] + "").Split("、".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                dtNonLearningSkillBase.Rows.Clear();
                int index = -1;
                string ref_text = row_master["基準能力値"] + "";
                {
                    // ref_text marks the default to preselect. For a base-less skill it is the
                    // specialisation; otherwise it is the owned skill's 難易度表示, when the character
                    // has one.
                    if (ref_text == "") ref_text = txtSpecialty1.Text;
                    else
                    {
                        DataRow row_skill = parent_form.character.GetSkill(row_master["技能名"] + "", (int)row_master["SKILL_NUMBER"]);
                        if (row_skill != null)
                        {
                            ref_text = row_skill["難易度表示"] + "";
                        }
                    }
                    foreach (string skill in ary_skill_base)
                    {
                        NonLearnSkillData nonLearn = new NonLearnSkillData(skill);
                        // An entry whose base matches (.+系)技能 names a skill group. It expands into
                        // one row per catalog skill of that group that the character has, each
                        // with the entry's after_skill appended.
                        string skill_genre = commonRegex.regex.matchOnce(nonLearn.base_name, @"(.+系)技能");
                        if (skill_genre != "")
                        {
                            string where_text = "技能系統='" + skill_genre + "'";
                            if (skill_genre == "戦闘系")
                            {
                                // 戦闘系 also takes 格闘系 skills, restricted to physical difficulties.
                                where_text = "難易度 LIKE '肉体/%' AND(技能系統='戦闘系' or 技能系統='格闘系')";
                            }
                            DataRow[] rows_temp = parent_form.character.GetTabDatabase("技能").Table.Select(where_text);
                            foreach (DataRow row_temp in rows_temp)
                            {
                                string name_temp = row_temp["技能名"] + "";
                                if (parent_form.character.SearchSkillAllSpecialicyTop(name_temp, false) != null)
                                {
                                    string name_after = name_temp + nonLearn.after_skill;
                                    DataRow row_new = dtNonLearningSkillBase.NewRow();
                                    row_new["text"] = name_after + " (" + nonLearn.base_original_name + ")";
                                    row_new["技能なし値"] = name_after;
                                    dtNonLearningSkillBase.Rows.Add(row_new);
                                    if (name_after == ref_text)
                                    {
                                        index = dtNonLearningSkillBase.Rows.Count - 1;
                                    }
                                }
                            }
                        }
                        else
                        {
                            DataRow row_new = dtNonLearningSkillBase.NewRow();
                            row_new["text"] = skill;
                            row_new["技能なし値"] = skill;
                            // A plain entry is listed only when its base is an attribute or a
                            // skill the character has.
                            if (GurpsStatus.StatusString2StatusType(nonLearn.base_name) != GurpsStatus.STATUS_TYPE.UNKNOWN
                                    || parent_form.character.SearchSkillAllSpecialicyTop(nonLearn.base_name, false) != null)
                                dtNonLearningSkillBase.Rows.Add(row_new);
                            if (nonLearn.base_name == ref_text)
                            {
                                index = dtNonLearningSkillBase.Rows.Count - 1;
                            }
                        }
                    }
                }
                if (lstNonLearnSkillBase.Items.Count > 0)
                {
                    // Math.Max selects the first row when nothing matched ref_text.
                    lstNonLearnSkillBase.SelectedIndex = Math.Max(0, index);
                    // When no reference exists, the specialisation box is filled from the selected
                    // default.
                    if (ref_text == "")
                    {
                        DataRowView row_view2 = (DataRowView)lstNonLearnSkillBase.SelectedItem;
                        txtSpecialty1.Text = row_view2["技能なし値"] + "";
                    }
                }


                // ユーザー定義なら、特有の処理
                if (user_define == 1)
                {
                    // A saved user skill uses its stored correction. Every other row uses the
                    // difficulty's default offset.
                    nudBaseStatusPlus.Value = (int)row_master["基準能力値補正"];
                }
                else
                {
                    nudBaseStatusPlus.Value = cd.minus_status;
                }
                if (user_define == 1)
                {
                    // A saved user skill whose 難易度 contains / was set by type and difficulty, so
                    // it selects the first radio. A detail string such as 4cp基準 selects the
                    // second.
                    if ((row_master["難易度"] + "").IndexOf("/") > 0)
                    {
                        rdoUserDefine1.Checked = true;
                        rdoUserDefine2.Checked = false;
                    }
                    else
                    {
                        rdoUserDefine1.Checked = false;
                        rdoUserDefine2.Checked = true;
                    }
                }
                else
                {
                    rdoUserDefine1.Checked = true;
                    rdoUserDefine2.Checked = false;

                }


                // is_start is lowered before CalcLevel, because CalcLevel returns while it is
                // raised.
                Application.DoEvents();
                is_start = false;

                CalcLevel();

                #region 前提条件を満たしているかどうか

                // When the prerequisite chain fails, the input group is disabled and the reason
                // shown. The return skips ChangeDifficulty and UpdateButton for this row.
                if ((row_master["前提技能"] + "") != "")
                {
                    GurpsStatus status = parent_form.character.GetStatusPattern(-1);
                    string need_skill = row_master["前提技能"] + "";
                    if (!parent_form.character.CheckSkillChain(need_skill, status))
                    {
                        grpSkillInput.Enabled = false;
                        lblCaution.Text = "この技能を取得するには、まず[ " + need_skill + " ]が必要です";
                        return;
                    }
                }
                #endregion

                #endregion

                // Binds the CP table for the row's difficulty and preselects its saved CP, now
                // that is_start is false.
                ChangeDifficulty(row_master["難易度"] + "", row_master["使用ＣＰ"] + "");

                // 前提条件を満たしているならボタン制限
                UpdateButton();


            }
            finally
            {
                is_start = false;
            }

        }
        /// <summary>
        /// 列ヘッダがクリックされた場合のイベント メソッド
        /// </summary>
        /// <param name="sender">イベントを発生させたオブジェクト</param>
        /// <param name="e">発生したイベント</param>
        private void dgSkillList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                case 0:
                    // クリックされたセルのデータ グリッドビュー列を取得
                    DataGridViewColumn newColumn = dgSkillList.Columns[e.ColumnIndex];

                    if (newColumn.SortMode == DataGridViewColumnSortMode.Programmatic)
                    {
                        if (dgSkillList.SortedColumn != null && !dgSkillList.SortedColumn.Equals(newColumn))
                        {
                            dgSkillList.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                        }
                    }

                    // 昇順→降順→解除の切り替え
                    switch (last_sort)
                    {
                        case SortOrder.Ascending:
                            last_sort = SortOrder.Descending;
                            // Sorts by reading, not display text. The third click restores the
                            // default SKILL_NUMBER order.
                            dvSkill.Sort = "よみがな DESC";
                            break;
                        case SortOrder.Descending:
                            last_sort = SortOrder.None;
                            dvSkill.Sort = "SKILL_NUMBER,よみがな";
                            break;
                        default:
                            last_sort = SortOrder.Ascending;
                            dvSkill.Sort = "よみがな";
                            break;
                    }
                    // ソートの方向を設定
                    newColumn.HeaderCell.SortGlyphDirection = last_sort;

                    break;

                case 1:
                    // A click on the second column only resets the cycle, so the next click on the
                    // name column starts at ascending.
                    last_sort = SortOrder.None;
                    break;

            }
        }

        internal void exit()
        {
            // Clearing the flag lets FormClosing allow the close instead of cancelling it.
            is_close_cancel = false;
            this.Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        private void SkillForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // Any close other than through exit hides the window and is cancelled, so the same
            // instance can be shown again.
            e.Cancel = is_close_cancel;
        }

        private void cmbSkillType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_start) return;

            UpdateSkillDifficulty();

            // After the difficulty list is rebuilt, the CP table for the new type/difficulty key
            // is bound, keeping the current CP when the new table has it.
            ChangeDifficulty(cmbSkillType.Text + "/" + cmbSkillDifficulty.Text, cmbUsedCP.Text);
        }

        /// <summary>
        /// Rebuilds the difficulty items for the selected type and keeps the previous difficulty
        /// when present, otherwise selects the first. Physical moves an IQ base to DX, mental
        /// forces IQ, and 格闘動作 picks the fifth base item if one exists, otherwise DX.
        /// </summary>
        private void UpdateSkillDifficulty()
        {
            // Read before Items.Clear, which drops the selection.
            string difficulty = cmbSkillDifficulty.Text;
            cmbSkillDifficulty.BeginUpdate();
            try
            {
                if (cmbSkillType.SelectedIndex == 0)
                {
                    cmbSkillDifficulty.Items.Clear();
                    cmbSkillDifficulty.Items.Add("易");
                    cmbSkillDifficulty.Items.Add("並");
                    cmbSkillDifficulty.Items.Add("難");
                    if (cmbBaseStatus.SelectedIndex == 2)
                    {
                        cmbBaseStatus.SelectedIndex = 1;
                    }
                }
                else if (cmbSkillType.SelectedIndex == 1)
                {
                    cmbBaseStatus.SelectedIndex = 2;
                    cmbSkillDifficulty.Items.Clear();
                    cmbSkillDifficulty.Items.Add("易");
                    cmbSkillDifficulty.Items.Add("並");
                    cmbSkillDifficulty.Items.Add("難");
                    cmbSkillDifficulty.Items.Add("至難");
                    cmbSkillDifficulty.Items.Add("特殊1");
                    cmbSkillDifficulty.Items.Add("特殊2");
                }
                else
                {
                    if (cmbBaseStatus.Items.Count > 4)
                        cmbBaseStatus.SelectedIndex = 4;
                    else
                        cmbBaseStatus.SelectedIndex = 1;
                    cmbSkillDifficulty.Items.Clear();
                    cmbSkillDifficulty.Items.Add("並");
                    cmbSkillDifficulty.Items.Add("難");
                }
                for (int i = 0; i < cmbSkillDifficulty.Items.Count; i++)
                {
                    if (cmbSkillDifficulty.Items[i].ToString() == difficulty)
                    {
                        cmbSkillDifficulty.SelectedIndex = i;
                        break;
                    }
                }
                if (cmbSkillDifficulty.SelectedIndex < 0)
                {
                    cmbSkillDifficulty.SelectedIndex = 0;
                }
            }
            finally
            {
                cmbSkillDifficulty.EndUpdate();
            }
        }

        private void ChangeDifficulty(string difficulty, string cp)
        {
            if (is_start) return;
            if (changing_difficulty) return;
            changing_difficulty = true;
            try
            {
                ClassDifficulty cd = (ClassDifficulty)hshDifficulty[difficulty];
                if (cd == null)
                {
                    // An unknown key falls back to 肉体/易 and its 8-point table.
                    cd = (ClassDifficulty)hshDifficulty["肉体/易"];
                }
                cmbSkillDifficultyDetail.SelectedIndex = cd.difficulty_detail_index;

                // The combo's items become DataRowViews of the table, and index 0 is always the 0
                // CP row.
                cmbUsedCP.DataSource = cd.dtCpList;
                cmbUsedCP.DisplayMember = "cp";

                bool is_found = false;
                for (int i = 0; i < cmbUsedCP.Items.Count; i++)
                {
                    DataRowView row_view = (DataRowView)cmbUsedCP.Items[i];
                    // CP is matched as text, so 0.5 matches only the row whose cp prints as 0.5.
                    if ((row_view["cp"] + "") == cp)
                    {
                        cmbUsedCP.SelectedIndex = i;
                        is_found = true;
                        break;
                    }
                }
                if (is_found == false)
                {
                    // With no match, an unowned skill defaults to index 1, the smallest nonzero
                    // CP, or to 0 when the table has only the 固定 row. An owned skill defaults to
                    // 0, the default-value choice.
                    if (skill_number<0) 
                    {
                        cmbUsedCP.SelectedIndex = Math.Min(1, cmbUsedCP.Items.Count - 1);
                    }
                    else{
                        cmbUsedCP.SelectedIndex = 0;
                    }
                }

                // Resets the offset to the difficulty default, except for a loaded user skill in
                // CP-pattern mode, which keeps its own correction.
                if (user_define != 1 || row_master == null || rdoUserDefine2.Checked == false)
                {
                    nudBaseStatusPlus.Value = cd.minus_status;
                }

                Queue<string> que = new Queue<string>();
                // Rows 1 to 8 are listed. For the 2-point table the label reads 0.5 1 2 4 6 8 10
                // 12.
                for (int i = 1; i < Math.Min(9, cmbUsedCP.Items.Count); i++)
                {
                    que.Enqueue((((DataRowView)cmbUsedCP.Items[i])["cp"] + ""));
                }
                lblCpStep.Text = string.Join(" ", que.ToArray());

            }
            finally
            {
                // Pending events run while changing_difficulty is still true, so any
                // ChangeDifficulty call they cause is ignored.
                Application.DoEvents();
                changing_difficulty = false;
            }

        }

        private void cmbSkillDifficulty_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_start) return;

            ChangeDifficulty(cmbSkillType.Text + "/" + cmbSkillDifficulty.Text, cmbUsedCP.Text);
        }

        private void cmbBaseStatus_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_changing_base) return;
            is_changing_base = true;
            // Both lists share their first four attributes and any fifth base item, so the same
            // index means the same base.
            if (cmbBaseStatus.SelectedIndex < cmbBaseSkill.Items.Count)
                cmbBaseSkill.SelectedIndex = cmbBaseStatus.SelectedIndex;
            CalcLevel();
            is_changing_base = false;

        }
        private void cmbBaseSkill_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_changing_base) return;
            is_changing_base = true;
            if (cmbBaseSkill.SelectedIndex < cmbBaseStatus.Items.Count)
                cmbBaseStatus.SelectedIndex = cmbBaseSkill.SelectedIndex;
            CalcLevel();
            is_changing_base = false;
        }

        private void lstNonLearnSkillBase_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For a base-less skill, picking a default copies it into the specialisation box. Its
            // TextChanged handler then updates the buttons.
            if ((row_master["基準能力値"] + "") == "" && lstNonLearnSkillBase.SelectedIndex >= 0)
            {
                DataRowView row_view = (DataRowView)lstNonLearnSkillBase.SelectedItem;
                txtSpecialty1.Text = row_view["技能なし値"] + "";
            }
            CalcLevel();
        }

        private void nudBaseStatusPlus_ValueChanged(object sender, EventArgs e)
        {
            CalcLevel();
        }

        private void cmbUsedCP_SelectedIndexChanged(object sender, EventArgs e)
        {
            CalcLevel();
            UpdateButton();
        }

        private void rdoUserDefine1_CheckedChanged(object sender, EventArgs e)
        {
            UpdateButton();
        }

        private void cmbSkillDifficultyDetail_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_start) return;

            ChangeDifficulty(cmbSkillDifficultyDetail.Text, cmbUsedCP.Text);
        }

        private void CalcLevel()
        {
            // Lists one line per status pattern, and only when the level differs from the last
            // listed one, starting from 0. Patterns giving 10, 10 and 12 list Lv10 and Lv12.
            if (row_master == null || is_start) return;
            lstSkillLevel.Items.Clear();

            // CP index 0 means the skill is taken at its default, so levels come from
            // CalcNotLearnSkillLevel for the selected default.
            if (cmbUsedCP.SelectedIndex <= 0)
            {
                if (lstNonLearnSkillBase.SelectedIndex < 0) return;
                DataRowView row_view = (DataRowView)lstNonLearnSkillBase.SelectedItem;

                string[] ary1 = new string[2];
                ary1[0] = "技能なし値";
                ary1[1] = row_view["技能なし値"] + "";
                lstSkillLevel.Items.Add(new ListViewItem(ary1));

                int temp_level = 0;
                for (int i = 0; i < parent_form.character.GetStatusPatternCount(); i++)
                {
                    GurpsStatus_Youma status = parent_form.character.GetStatusPattern(i);
                    int level = parent_form.character.CalcNotLearnSkillLevel(status, skill_number, row_view["技能なし値"] + "");
                    if (temp_level != level)
                    {
                        string[] ary = new string[2];
                        ary[0] = status.status_title;
                        ary[1] = "Lv" + level;

                        lstSkillLevel.Items.Add(new ListViewItem(ary));
                        temp_level = level;
                    }
                }
            }
            else
            {
                // 基準能力値（または基準技能）からレベルを計算
                int temp_level = 0;
                // CP-pattern mode reads the base from cmbBaseSkill; otherwise cmbBaseStatus is
                // used. A base-less skill falls back to its specialisation text.
                string temp_status = rdoUserDefine2.Checked ? cmbBaseSkill.Text : cmbBaseStatus.Text;
                if (temp_status == "") temp_status = txtSpecialty1.Text;
                NonLearnSkillData nonLearn = new NonLearnSkillData(temp_status);

                for (int i = 0; i < parent_form.character.GetStatusPatternCount(); i++)
                {
                    GurpsStatus_Youma status = parent_form.character.GetStatusPattern(i);
                    // The base level is scaled by base_status_x / base_status_per in integer
                    // division, then the CP offset and the entry's plus are added. For a base of
                    // 12 with both factors 1, plus 0, 精神/並 at 4 CP gives 12 + (4 − 3) = 13.
                    int level = parent_form.character.GetSkillLevel(nonLearn.base_name, status, short.MaxValue)
                        * nonLearn.base_status_x / nonLearn.base_status_per
                        + GetNowLevel4BaseStatus()
                        + nonLearn.plus;
                    if (temp_level != level)
                    {
                        string[] ary = new string[2];
                        ary[0] = status.status_title;
                        ary[1] = "Lv" + level;
                        lstSkillLevel.Items.Add(new ListViewItem(ary));
                        temp_level = level;
                    }
                }
            }

        }
        /// <summary>
        /// Returns the selected CP row's index, which equals its lv1, plus the offset. For 精神/並 at
        /// 4 CP, index 4 plus -3 gives 1; at 1 CP, index 2 plus -3 gives -1.
        /// </summary>
        protected int GetNowLevel4BaseStatus()
        {
            int index = cmbUsedCP.SelectedIndex;
            // With eidetic memory, the index becomes the row's lv2 or lv4 column. A bonus of 1
            // reads lv1, which equals the index.
            if (chkEideticMemory.Checked)
            {
                int level_up = GetMemoryLevelBonus();
                DataRowView row_view = (DataRowView)cmbUsedCP.SelectedItem;
                index = (int)row_view["lv" + level_up + ""];
            }
            return index + (int)nudBaseStatusPlus.Value;

        }
        /// <summary>
        /// 記憶力のレベル上昇可能数を取得する
        /// </summary>
        /// <returns></returns>
        private int GetMemoryLevelBonus()
        {
            // EideticMemoryLevel 1 gives 2 and 2 gives 4. Any other value, or an unchecked box,
            // gives 1.
            if (chkEideticMemory.Checked)
            {
                switch (parent_form.character.EideticMemoryLevel)
                {
                    case 1:
                        return 2;
                    case 2:
                        return 4;
                }
            }
            return 1;
        }

        private void UpdateButton()
        {
            if (is_start) return;

            if (row_master != null)
            {
                // A skill whose 専門化 contains 種別 needs a specialisation before it can be saved.
                if (commonRegex.regex.match(row_master["専門化"] + "", @"種別").Success)
                {
                    if ((txtSpecialty1.Text + "") == "")
                    {
                        btnEntrySkill.Enabled = false;
                        lblCaution.Text = "専門化必須技能です。専門化種別を入力してください。";
                        return;
                    }
                }
            }

            if ((txtSkillName.Text + "") == "")
            {
                btnEntrySkill.Enabled = false;
            }
            else
            {
                btnEntrySkill.Enabled = true;
            }

            // Owned skills with CP show 反映 (apply); others show 取得 (acquire).
            if ((double)row_master["使用ＣＰ"] > 0)
                btnEntrySkill.Text = "反映";
            else
                btnEntrySkill.Text = "取得";

            // Saving needs a name and either a nonzero CP or a selected default. This line
            // overrides the enabled state set just above.
            btnEntrySkill.Enabled = (txtSkillName.Text + "") != "" && (cmbUsedCP.SelectedIndex > 0 || lstNonLearnSkillBase.SelectedIndex >= 0);

            lblCaution.Text = "";

            // The default list can be used when CP is 0 or when the skill has no base status.
            if (cmbUsedCP.SelectedIndex <= 0 || (row_master != null && (row_master["基準能力値"] + "") == ""))
            {
                lstNonLearnSkillBase.Enabled = true;
            }
            else
            {
                lstNonLearnSkillBase.Enabled = false;
            }


            grpUserDefine.Enabled = user_define > 0;

            if (user_define > 0)
            {
                // The second radio enables the CP-pattern controls and disables the type,
                // difficulty and attribute combos. The first does the reverse.
                bool flag = rdoUserDefine2.Checked;
                cmbSkillType.Enabled = !flag;
                cmbSkillDifficulty.Enabled = !flag;
                cmbBaseStatus.Enabled = !flag;
                cmbBaseSkill.Enabled = flag;
                nudBaseStatusPlus.Enabled = flag;
                cmbSkillDifficultyDetail.Enabled = flag;
                if (!flag)
                {

                    // In type/difficulty mode, the type and base handlers are re-run so the CP
                    // table and level follow the enabled combos.
                    cmbSkillType_SelectedIndexChanged(null, null);
                    cmbBaseStatus_SelectedIndexChanged(null, null);
                }
            }

        }

        private void txtSpecialty_TextChanged(object sender, EventArgs e)
        {
            UpdateButton();
        }

        private void btnEntry_Click(object sender, EventArgs e)
        {
            // EntrySkill(true) adds or updates; btnRemove passes false to remove.
            EntrySkill(true);
        }
        private void EntrySkill(bool is_add)
        {
            // is_start stays raised until the view is refreshed at the end, except on the early
            // return for a missing default.
            is_start = true;
            Queue<string> que_specialty = new Queue<string>();

            // 特化リスト取得：２つ
            foreach (TextBox txt in new TextBox[] { txtSpecialty1, txtSpecialty2 })
            {
                // Up to two specialisations are trimmed, ／ is replaced by /, and the results are
                // joined by 、. Typing A and B gives A、B after ReplaceText2Html.
                string specialty_text = txt.Text.Trim(" ".ToCharArray());
                if (specialty_text == "") continue;
                specialty_text = TabDatabase.ReplaceText2Html(specialty_text.Replace("／", "/"), true) ?? "";
                que_specialty.Enqueue(specialty_text);
            }
            string specialty = string.Join("、", que_specialty.ToArray());
            // A separate view row is needed when the catalog row has a 専門化 or a specialisation was
            // typed.
            bool is_add_row_view = (row_master["専門化"] + "" != "" || specialty != "");


            DataRowView row_cp_level = (DataRowView)cmbUsedCP.SelectedItem;
            double cp = (double)row_cp_level["cp"];

            string skill_name = txtSkillName.Text ?? "";
            if (user_define >= 1)
            {
                // User-defined names get a trailing space. SetupInputBox trims it again when the
                // row is reloaded.
                skill_name = TabDatabase.ReplaceText2Html(skill_name.Replace("／", "/"), true);
                skill_name += " ";
            }

            string make_name = skill_name;
            // 文明レベルがあるかどうか       
            if ((row_master["専門化"] + "").IndexOf("文明") >= 0)
            {
                make_name += "／文明レベル" + nudTechnologyLevel.Value;
                if (specialty != "")
                {
                    make_name += "・" + specialty;
                }

            }
            else if ((row_master["基準能力値"] + "") == "")
            {
                // A base-less skill needs a chosen default. Without one, a message is shown and
                // nothing changes.
                if (lstNonLearnSkillBase.SelectedIndex < 0)
                {
                    lstNonLearnSkillBase.Select();
                    MessageBox.Show("基準となる技能が選ばれていません");
                    is_start = false;
                    return;
                }
                specialty = ((DataRowView)lstNonLearnSkillBase.SelectedItem)["技能なし値"] + "";
                make_name += "／" + specialty;
            }
            else if (specialty != "")
            {
                make_name += "／" + specialty;
            }

            // Gets the character's row for this name and current number. Its SKILL_NUMBER is
            // copied into the view rows below.
            DataRow row_skill = parent_form.character.CreateSkillRow(make_name, skill_number);

            #region ユーザー定義処理
            if (user_define >= 1)
            {
                // 編集するDataRow
                // NULL:デフォルトの内容で作る
                // 元あるRow:元の内容で作る
                DataRow row_edit = null;
                // For the template, row_master is the detached copy made in SetupInputBox, which
                // is added to the table below once saved.
                if (row_master != null)
                {
                    row_edit = row_master;
                }
                else
                {
                    foreach (DataRow row_find in dtSkillView.Select("技能名='" + make_name.Replace("'", "''") + "'"))
                    {
                        row_edit = row_find;
                        break;
                    }
                }
                if (row_edit == null)
                {
                    row_edit = dtSkillView.NewRow();

                    // 技能情報ユーザーデータ参照図からデフォルト値をロード
                    foreach (DataColumn col in dtSkillView.Columns)
                    {
                        row_edit[col.ColumnName] = row_master[col.ColumnName];
                    }
                    dtSkillView.Rows.Add(row_edit);
                }

                // The stored 難易度 is either type/difficulty or a detail pattern, depending on the
                // radio. SetupInputBox uses the / to restore the radio.
                if (rdoUserDefine1.Checked)
                {
                    row_edit["難易度"] = cmbSkillType.Text + "/" + cmbSkillDifficulty.Text;
                }
                else
                {
                    row_edit["難易度"] = cmbSkillDifficultyDetail.Text;
                }
                row_edit["基準能力値"] = cmbBaseSkill.Text;
                // A base that is not an attribute also becomes the prerequisite, written as that
                // name followed by 1.
                if (GurpsStatus.StatusString2StatusType(cmbBaseSkill.Text) == GurpsStatus.STATUS_TYPE.UNKNOWN)
                {
                    row_edit["前提技能"] = cmbBaseSkill.Text + "1";
                }
                else
                {
                    row_edit["前提技能"] = "";
                }
                row_edit["基準能力値補正"] = (int)nudBaseStatusPlus.Value;

                row_edit["説明"] = TabDatabase.ReplaceText2Html(txtSkillDetail.Text, false);
                row_edit["説明文"] = row_edit["説明"];
                row_edit["技能表示"] = make_name;
                row_edit["技能名"] = skill_name;
                row_edit["使用ＣＰ"] = cp;
                row_edit["記憶力"] = chkEideticMemory.Checked ? 1 : 0;
                row_edit["SKILL_NUMBER"] = (int)row_skill["SKILL_NUMBER"];
                row_edit["種別リスト"] = GurpsCharacter.CreateSkillDifficultyViewString(row_edit,null);

                // Registers the edited row in the skill database, and it becomes row_master for
                // the steps below.
                tdSkill.EntryOtherTableRow(row_edit, true);
                row_master = row_edit;
                // Only a skill made from the template and not yet owned is added to dtSkillView
                // here.
                if (skill_number < 0 && user_define >= 2)
                {
                    dtSkillView.Rows.Add(row_edit);
                }

                // From now on the row counts as a saved user skill.
                user_define = 1;
            }
            #endregion

            if (is_add_row_view)
            {
                // The new view row is cloned from row_master and given the full name, CP, number
                // and note.
                DataRow row = dtSkillView.NewRow();

                // 技能情報ユーザーデータ参照図からデフォルト値をロード
                foreach (DataColumn col in dtSkillView.Columns)
                {
                    row[col.ColumnName] = row_master[col.ColumnName];
                }
                row["技能表示"] = make_name;
                row["技能名"] = make_name;
                row["使用ＣＰ"] = cp;
                row["SKILL_NUMBER"] = (int)row_skill["SKILL_NUMBER"];
                row["補足"] = TabDatabase.ReplaceHtml2Text(txtExtra.Text, false);

                Queue<DataRow> remove_list = new Queue<DataRow>();
                // Rows already holding this SKILL_NUMBER are removed first, so saving with a new
                // specialisation replaces the old entry instead of adding a second one.
                if (skill_number >= 0)
                {
                    foreach (DataRow row_delete in dtSkillView.Select("SKILL_NUMBER=" + skill_number))
                    {
                        remove_list.Enqueue(row_delete);
                    }
                    while (remove_list.Count > 0)
                    {
                        dtSkillView.Rows.Remove(remove_list.Dequeue());
                    }
                }
                dtSkillView.Rows.Add(row);

                row_master = row;
            }
            else
            {
                // 既存の行の使用ＣＰを更新
                foreach (DataRow row in dtSkillView.Select("技能名='" + make_name.Replace("'", "''") + "'"))
                {
                    row["使用ＣＰ"] = cp;
                    row["SKILL_NUMBER"] = (int)row_skill["SKILL_NUMBER"];
                    row["補足"] = TabDatabase.ReplaceHtml2Text(txtExtra.Text, false);
                }
            }

            // 0 CP with no default selected turns an add into a removal.
            if (cp <= 0)
            {
                if (is_add)
                {
                    if (lstNonLearnSkillBase.SelectedIndex < 0)
                    {
                        is_add = false;
                    }
                }
            }


            string technology_level = null;
            if (is_add)
            {
                // The name passed to UpdateSkillGrid is make_name on add and null on removal.
                technology_level = make_name;

                // 文明レベルがあるかどうか
                if ((row_master["専門化"] + "").IndexOf("文明") >= 0)
                {
                    row_skill["文明レベル"] = (int)nudTechnologyLevel.Value;
                }
                row_skill["専門化"] = specialty;
                row_skill["技能名"] = make_name;
                row_skill["補足"] = TabDatabase.ReplaceHtml2Text(txtExtra.Text, false);
                row_skill["cp"] = cp;

                // 技能なし値で取得する場合
                if (cp == 0)
                {
                    DataRowView row_non_level = (DataRowView)lstNonLearnSkillBase.SelectedItem;
                    // At 0 CP the display is the chosen default, marked (固定) when the CP table has
                    // only its zero row, as the 固定 pattern does.
                    if (cmbUsedCP.Items.Count == 1)
                    {
                        row_skill["難易度表示"] = row_non_level["技能なし値"] + "(固定)";
                    }
                    else
                    {
                        row_skill["難易度表示"] = row_non_level["技能なし値"] + "";
                    }
                }
                else
                {
                    // Otherwise, the current CP offset is stored and the display string is built
                    // from row_master and the character row.
                    row_skill["lv4BaseStatus"] = GetNowLevel4BaseStatus();
                    row_skill["難易度表示"] = GurpsCharacter.CreateSkillDifficultyViewString(row_master, row_skill);
                }

                skill_number = (int)row_skill["SKILL_NUMBER"];

            }
            else
            {
                // Removes the skill, and any skills whose prerequisites then fail, from both the
                // character and the view.
                RemoveSkill(make_name);

                // The character row is deleted only while still attached; removal may already have
                // deleted or detached it.
                if (row_skill.RowState != DataRowState.Detached && row_skill.RowState != DataRowState.Deleted)
                    row_skill.Delete();

                skill_number = -1;
            }

            // Prerequisites may have changed, so NG is recomputed for every catalog row.
            CheckSkillBefore();

            parent_form.UpdateSkillGrid(technology_level);
            // Reset so the next load reads the number from its own row.
            skill_number = -1;

            is_start = false;

            // In the owned list, the saved skill is reselected by name. In any other genre, the
            // current selection is reloaded.
            if (Regex.Match(lstSkillGenre.Text, @"取得済み").Success)
            {
                Setup(make_name);
            }
            else
            {

                dgSkillList_SelectionChanged(null, null);
            }

        }

        /// <summary>
        /// 技能を削除するときの処理
        /// </summary>
        /// <param name="skill_name"></param>
        internal void RemoveSkill(string skill_name)
        {
            // Removes the named view rows, then lets the character remove the skill. The returned
            // names, which can include skills whose prerequisites no longer hold, are removed too,
            // and any besides the named skill are listed in a message.
            GurpsStatus status = parent_form.character.GetStatusPattern(-1);

            // 技能を削除する
            DeleteSkillViewRow(skill_name);

            // 前提条件を満たさなくなった技能を削除する
            Queue<string> del_list = new Queue<string>();
            foreach (string skill_name_child in parent_form.character.RemoveSkill(skill_name, status))
            {
                DeleteSkillViewRow(skill_name_child);
                if (skill_name != skill_name_child)
                {
                    del_list.Enqueue(skill_name_child);
                }
            }
            if (del_list.Count > 0)
            {
                MessageBox.Show("前提条件を満たさなくなった以下の技能も削除されました。\r\n\r\n" + string.Join("\r\n", del_list.ToArray()), "技能削除");
            }
        }

        /// <summary>
        /// DataViewの指定技能名を削除する
        /// </summary>
        /// <param name="skill_name"></param>
        private void DeleteSkillViewRow(string skill_name)
        {
            // Among rows with exactly this name, those containing ／ and any after the first are
            // removed. The first plain row is reset to 0 CP and number -1, so the catalog entry
            // stays in its genre.
            int count = 0;
            foreach (DataRow row_delete in dtSkillView.Select("技能名='" + (skill_name + "").Replace("'", "''") + "'"))
            {
                if (commonRegex.regex.match(row_delete["技能名"]+"", @"／").Success || count > 0)
                {
                    dtSkillView.Rows.Remove(row_delete);
                }
                else
                {
                    count++;
                    row_delete["使用ＣＰ"] = 0;
                    row_delete["SKILL_NUMBER"] = -1;
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            EntrySkill(false);
        }
    }
}
