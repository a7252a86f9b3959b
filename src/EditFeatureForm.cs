/*
 * Dialog for adding or editing one feature on the character held by the parent Form1. A caller
 * first runs one of the two Setup overloads: by master name for a new entry, or by genre and
 * FEATURE_NUMBER for an existing one. Setup resolves the master row, may refuse user-defined
 * entries, then calls Initialize. Initialize builds up to four list boxes from level and frequency
 * rows, each paired with a StructFrenquency slot, then recomputes the description, CP total and
 * entry button. btnEntryFeature_Click writes name, CP, level, frequency and customize data back to
 * the character and closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;

namespace GurpsCharacterGenerator
{
    public class EditFeatureForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Maps a frequency group name ("頻度グループ名") to the character's saved frequency row. It is
        /// filled only when editing (row_now set), and CreateLevelList reads it to reselect the
        /// stored choice in each list.
        /// </summary>
        private Hashtable hshFrequency = new Hashtable();

        /// <summary>
        /// -1 for a new entry. The edit Setup sets it, and btnEntryFeature_Click replaces it with
        /// the saved row's FEATURE_NUMBER. CustomizeForm and GetCustomize use it as the customize
        /// key.
        /// </summary>
        private int feature_number = -1;

        /// <summary>
        /// Stays true until Initialize has built and bound the lists. UpdateFeatureDetailText,
        /// CalcTotalCP and UpdateButton return at once while it is true, so the
        /// SelectedIndexChanged events raised during binding do no work on half-filled state.
        /// </summary>
        private bool is_start = true;

        /// <summary>
        /// Slot 0 is the level or base-CP list, and slots 1 to 3 are frequency lists. Each slot's
        /// ListBox Tag points back to the same object, so the shared selection handler can find its
        /// slot.
        /// </summary>
        private StructFrenquency[] objFrenquency = new StructFrenquency[] { new StructFrenquency(), new StructFrenquency(), new StructFrenquency(), new StructFrenquency() };

        private Form1 parent_form;

        /// <summary>
        /// The character's feature row being edited. It is null for a new entry until
        /// btnEntryFeature_Click creates it.
        /// </summary>
        private DataRow row_now;
        /// <summary>
        /// Master-table row describing the feature. For a brand-new user-defined feature it is a
        /// detached NewRow until entry inserts it and fetches it again.
        /// </summary>
        private DataRow row_master;

        private TabDatabase tdFeatureLv;
        private TabDatabase tdFeatureFrenquency;

        /// <summary>
        /// Schema template that each slot clones. "no" is the number saved back as level or 頻度ナンバー.
        /// "頻度*" and "頻度/" are a multiplier's numerator and denominator and default to 1, so rows
        /// that only add cp leave the product unchanged. "事後加算" marks cp added after
        /// multiplication.
        /// </summary>
        private DataTable dtListBase;

        /// <summary>
        /// Level rows for the master feature. When the level type uses units, the index selected in
        /// slot 1 picks the row passed to UpdateCustomLevelList.
        /// </summary>
        private DataRow[] rowsLevel;

        /// <summary>
        /// Taken from row_now when editing, otherwise from the master. It may be rewritten at
        /// entry, for example to 弱点 when base_cp is negative.
        /// </summary>
        private string feature_genre;

        /// <summary>
        /// Sum of the "％" column over the customize rows, floored at -50 by UpdateCustomizeGrid.
        /// CalcTotalCP adds 100 to it to get the percentage applied.
        /// </summary>
        private int customize_percent;

        private TabDatabase tdFeatureMaster;

        /// <summary>
        /// Cost before the customize percentage and before the 包括ＣＰ deduction. It is a double, so
        /// fractional per-level costs survive until truncation.
        /// </summary>
        private double base_cp;

        /// <summary>
        /// Truncated integer result that entry writes into the row's cp column.
        /// </summary>
        private int total_cp;

        /// <summary>
        /// 0 means a rulebook master row. 1 means an existing master whose ルールブック is "ユーザー定義", so
        /// its CP and description are editable. 2 means a new user-defined feature with an unsaved
        /// master row.
        /// </summary>
        private int user_define_level;

        #region Form 設計ツールで生成されたコード

        /// <summary>
        /// Caches three TabDatabase lookups from the parent's character, builds the list template
        /// and pairs each label with its list. Setup must still be called before the form is shown.
        /// </summary>
        public EditFeatureForm(Form1 form)
            : base()
        {
            InitializeComponent();

            if (Form1.USE_BUTTON_COLOR)
            {
                this.btnCancel.BackColor = Form1.BUTTON_COLOR_CLOSE;
                this.btnCustomize.BackColor = Form1.BUTTON_COLOR_CHANGE;
                this.btnEntryFeature.BackColor = Form1.BUTTON_COLOR_ENTRY;
            }

            this.parent_form = form;
            this.tdFeatureMaster = parent_form.character.GetTabDatabase("特徴");
            this.tdFeatureLv = parent_form.character.GetTabDatabase("特徴レベル");
            this.tdFeatureFrenquency = parent_form.character.GetTabDatabase("特徴頻度");

            this.dtListBase = new DataTable();
            dtListBase.Columns.Add("text", typeof(string));
            dtListBase.Columns.Add("cp", typeof(double)).DefaultValue = 0;
            dtListBase.Columns.Add("no", typeof(int)).DefaultValue = 0;
            dtListBase.Columns.Add("分類名", typeof(string));
            dtListBase.Columns.Add("頻度*", typeof(int)).DefaultValue = 1;
            dtListBase.Columns.Add("頻度/", typeof(int)).DefaultValue = 1;
            dtListBase.Columns.Add("事後加算", typeof(int)).DefaultValue = 0;
            dtListBase.Columns.Add("ＧＭ確認レベル", typeof(int)).DefaultValue = 0;
            dtListBase.Columns.Add("説明", typeof(string));

            // 頻度情報を格納する初期化
            this.objFrenquency[0].lblFreq = this.lblFeatureLevel;
            this.objFrenquency[0].lstFreq = this.lstFeatureLevel;
            this.objFrenquency[1].lblFreq = this.lblFrequency1;
            this.objFrenquency[1].lstFreq = this.lstFrequency1;
            this.objFrenquency[2].lblFreq = this.lblFrequency2;
            this.objFrenquency[2].lstFreq = this.lstFrequency2;
            this.objFrenquency[3].lblFreq = this.lblFrequency3;
            this.objFrenquency[3].lstFreq = this.lstFrequency3;
            // Each slot gets its own clone, so the lists never share rows. chain_to -1 means no
            // other list depends on this one.
            for (int i = 0; i <= 3; i++)
            {
                this.objFrenquency[i].dtList = dtListBase.Clone();
                this.objFrenquency[i].title = null;
                this.objFrenquency[i].chain_to = -1;
                this.objFrenquency[i].lstFreq.Tag = this.objFrenquency[i];    // Tag プロパティに 頻度情報 構造体 を記録しておく
                this.objFrenquency[i].now_level = 0;
            }
            // Only slot 0 starts with a title. CreateLevelList shows just the slots that end up
            // titled and hides the rest.
            this.objFrenquency[0].title = "基本ＣＰ";

            // Keeps the grid to the three designer columns bound by DataPropertyName instead of
            // one column per customize field.
            dgCustomizeNow.AutoGenerateColumns = false;

            Form1.setDoubleBuffer(this);
            Form1.setDoubleBuffer(dgCustomizeNow);
            Form1.setDoubleBuffer(lstFeatureLevel);
            Form1.setDoubleBuffer(lstFrequency1);
            Form1.setDoubleBuffer(lstFrequency2);
            Form1.setDoubleBuffer(lstFrequency3);
        }

        #endregion
        /// <summary>
        /// Entry point for adding a feature by master name. Returns false after a message when the
        /// world setting "ユーザー定義不可" is positive and the feature is user-defined; the caller should
        /// then not show the form.
        /// </summary>
        internal bool Setup(string feature_name)
        {
            this.user_define_level = 0;

            // A name missing from the master table produces a new detached user-defined row (level
            // 2). Its genre is 特徴 only for the name "ユーザー定義特徴" and 妖力 for any other unknown name.
            // A found row whose ルールブック is "ユーザー定義" becomes level 1.
            this.row_master = tdFeatureMaster.SearchPrimaryKey(feature_name);
            this.row_now = null;

            if (this.row_master == null)
            {
                // 新規 ユーザー定義 
                this.user_define_level = 2;
                this.row_master = tdFeatureMaster.Table.NewRow();
                this.row_master["特徴名"] = "ユーザー定義";
                this.row_master["特徴種別"] = "ユーザー定義";
                if (feature_name == "ユーザー定義特徴")
                {
                    this.row_master["特徴ジャンル"] = "特徴";
                }
                else
                {
                    this.row_master["特徴ジャンル"] = "妖力";
                }
                this.row_master["ルールブック"] = "ユーザー定義";
                this.row_master["ＧＭ確認レベル"] = -50;
            }
            else if (this.row_master["ルールブック"] + "" == "ユーザー定義")
            {
                // 新規 ユーザー定義 コピー
                this.user_define_level = 1;
            }

            // The check runs after user_define_level is settled and before Initialize, so a
            // refused form has built none of its lists.
            if (parent_form.character.GetWorldSettingData("ユーザー定義不可") > 0 && this.user_define_level > 0)
            {
                // ユーザー定義使用不可のワールドの場合
                MessageBox.Show("ユーザー定義の作成が認められていません。");
                return false;
            }

            this.Initialize();

            return true;
        }

        /// <summary>
        /// Entry point for editing the character's feature numbered feature_number. The genre used
        /// later is read from the row itself by Initialize. Returns false when the row is gone or
        /// when a user-defined feature is forbidden in the world.
        /// </summary>
        internal bool Setup(string feature_genre, int feature_number)
        {
            this.user_define_level = 0;
            this.feature_number = feature_number;

            DataRow[] rows = parent_form.character.GetFeatureTable().Select("FEATURE_NUMBER=" + feature_number);
            if (rows.Length == 0)
            {
                // 一覧が古く、すでに外された特徴
                return false;
            }
            this.row_now = rows[0];
            // Strips any run of leading U+3000 ideographic spaces from the stored name before the
            // master lookup, so a name saved with that indent still finds its master row.
            this.row_master = tdFeatureMaster.SearchPrimaryKey(commonRegex.regex.replace(this.row_now["特徴名"] + "", @"^\u3000+",""));
            if (row_master["ルールブック"] + "" == "ユーザー定義")
            {
                // 編集対象が ユーザー定義 の場合
                this.user_define_level = 1;
            }
            // The entry button's caption switches to the edit wording. The same click handler then
            // updates row_now instead of creating a row.
            this.btnEntryFeature.Text = "編集完了";

            if (parent_form.character.GetWorldSettingData("ユーザー定義不可") > 0 && this.user_define_level > 0)
            {
                // ユーザー定義使用不可のワールドの場合
                MessageBox.Show("ユーザー定義の作成が認められていません。");
                return false;
            }

            this.Initialize();

            return true;
        }

        /// <summary>
        /// Sets control states by mode, picks the genre, loads saved text and frequency rows, and
        /// builds the lists. It then clears is_start and runs the detail, CP and button updates in
        /// that order. The row's lock bits are applied last.
        /// </summary>
        private void Initialize()
        {
            // User-defined mode hides all four lists and shows the CP box instead. It also makes
            // the description box editable, because that text becomes the master's 説明文.
            bool is_user_define = this.user_define_level > 0;
            // ユーザー定義に関するコントロールの初期化
            this.nudFeatureCp.Visible = is_user_define;
            this.nudFeatureCp.Enabled = is_user_define;
            this.lblUserDefineCP.Visible = is_user_define;

            // ユーザー定義ではリスト表示はしない
            this.lstFeatureLevel.Visible = !is_user_define;
            this.lstFrequency1.Visible = !is_user_define;
            this.lstFrequency2.Visible = !is_user_define;
            this.lstFrequency3.Visible = !is_user_define;
            this.lblFeatureLevel.Visible = !is_user_define;
            this.lblFrequency1.Visible = !is_user_define;
            this.lblFrequency2.Visible = !is_user_define;
            this.lblFrequency3.Visible = !is_user_define;
            this.txtFeatureDetail.ReadOnly = !is_user_define;

            this.feature_genre = (this.row_now != null ? this.row_now["特徴ジャンル"] : this.row_master["特徴ジャンル"]) + "";
            // For genre 特徴, the types 社会系, 人間としての顔 and 仲間/敵 get no customizing. Other 特徴 types get
            // it only when the world setting "特徴の限定" is positive, and every other genre gets it.
            // The lock bits further down can still disable it.
            switch (this.feature_genre)
            {
                case "特徴":
                    switch (this.row_master["特徴種別"] + "")
                    {
                        case "社会系":
                        case "人間としての顔":
                        case "仲間/敵":
                            this.grpCustomize.Enabled = false;
                            break;

                        default:
                            this.grpCustomize.Enabled = (parent_form.character.GetWorldSettingData("特徴の限定") > 0);
                            break;
                    }
                    break;

                default:
                    this.grpCustomize.Enabled = true;
                    break;
            }

            // ルールブッククラスから レベル情報を取り出し
            TabDatabase td;
            td = parent_form.character.GetTabDatabase("特徴レベル");
            // Loaded in every mode, but read only by CreateLevelList and by the chained branch of
            // the selection handler.
            rowsLevel = td.SearchKey1Array(this.row_master["特徴名"] + "");

            // ルールブッククラスの頻度情報を取り出し
            DataRow[] rowsFrenquency;

            // 共通初期化処理
            if (this.row_now != null)
            {
                // 編集
                this.txtFeatureNameMine.Text = TabDatabase.ReplaceHtml2Text(this.row_now["個別名"] + "",false);
                this.txtFeatureEx.Text = TabDatabase.ReplaceHtml2Text(this.row_now["補足"] + "",false);
                this.txtFeatureImage.Text = TabDatabase.ReplaceHtml2Text(this.row_now["イメージ"] + "",false);
                // 取得済みのオプションか
                if ((double)row_now["包括ＣＰ"] != 0)
                {
                    // The same nonzero 包括ＣＰ is subtracted from the total in CalcTotalCP.
                    this.txtFeatureNameMine.Enabled = false;
                    this.txtFeatureEx.Enabled = false;
                    this.txtFeatureImage.Enabled = false;
                }
                
                // Keys the saved frequency rows by group name, so CreateLevelList can reselect
                // each group's stored 頻度ナンバー.
                rowsFrenquency = parent_form.character.GetFeatureFrequencyAll(this.feature_genre, (int)row_now["FEATURE_NUMBER"]);
                foreach (DataRow dr in rowsFrenquency)
                {
                    this.hshFrequency[dr["頻度グループ名"] + ""] = dr;
                }
            }
            else if (this.user_define_level != 2)
            {
                // 新規
                this.txtFeatureNameMine.Text = TabDatabase.ReplaceHtml2Text(this.row_master["特徴名"] + "",false);
            }
            
            // A new rulebook feature starts with the master name in the name box. While the name
            // stays equal to the master name, UpdateButton applies its GM-check rule requiring 補足.
            if (this.feature_genre == "人間としての顔")
            {
                // 人間族特徴
                this.txtFeatureNameMine.ReadOnly = true;
                this.lblOriginalName.Text = "（" + this.row_master["特徴種別"] + "）";
                this.txtFeatureEx.ReadOnly = true;
                this.txtFeatureImage.Visible = false;
                this.lblFeatureImage.Visible = false;
            }
            else if (this.feature_genre == "特徴")
            {
                // 一般の特徴
                this.txtFeatureNameMine.ReadOnly = (this.user_define_level == 0);
                // In the 特徴 genre the name is editable only for user-defined features. The label
                // shows the feature type in full-width parentheses.
                this.lblOriginalName.Text = "（" + this.row_master["特徴種別"] + "）";
                this.txtFeatureImage.Visible = false;
                this.lblFeatureImage.Visible = false;
            }
            else
            {
                if (this.row_master["特徴名"] + "" != this.row_master["特徴種別"] + "")
                {
                    this.lblOriginalName.Text = "（" + TabDatabase.ReplaceHtml2Text(this.row_master["特徴名"],false) + "　／　" + this.row_master["特徴種別"] + "）";
                }
                else
                {
                    this.lblOriginalName.Text = "（" + TabDatabase.ReplaceHtml2Text(this.row_master["特徴名"],false) + "）";
                }

            }

            // A new user-defined feature starts with an empty description, which UpdateButton
            // rejects until text is typed. An existing user-defined one loads its description and
            // per-level CP. Only rulebook features get lists.
            if (this.user_define_level == 2)
            {
                // ユーザー定義 新規
                this.txtFeatureDetail.Text = "";
            }
            else if (this.user_define_level == 1)
            {
                // ユーザー定義 編集
                this.txtFeatureDetail.Text = TabDatabase.ReplaceHtml2Text(this.row_master["説明文"] + "",false);
                // The column is unboxed as double before the decimal conversion. The value must
                // lie within the designer range of -990 to 990, or NumericUpDown.Value throws
                // ArgumentOutOfRangeException.
                this.nudFeatureCp.Value = (decimal)(double)this.row_master["ＣＰ／レベル"];
            }
            else
            {
                // 一般の特徴/弱点 編集
                this.CreateLevelList();
            }

            // Number -1 is the value feature_number holds for a new entry. FormClosing makes the
            // same call. The grid is filled right after this from the current genre and number.
            parent_form.character.RemoveCustomize(feature_genre, -1);
            this.UpdateCustomizeGrid();

            // Must come after the lists are built and before the three updates, which otherwise
            // return early. The updates run in this order so UpdateButton sees the final
            // description text.
            this.is_start = false;

            this.UpdateFeatureDetailText();

            this.CalcTotalCP();

            this.UpdateButton();

            if (this.row_now != null)
            {
                // Applied after everything else, so these locks override the enable states chosen
                // above. The two bits are tested independently, so a value with both bits set does
                // both.
                if (((int)this.row_now["変更削除不可"] & 0x4) > 0)
                {
                    // 限定、増強の追加/編集不可
                    this.grpCustomize.Enabled = false;
                }

                if (((int)this.row_now["変更削除不可"] & 0x2) > 0)
                {
                    // 特徴登録不可
                    this.lstFeatureLevel.Enabled = false;
                    this.lstFrequency1.Enabled = false;
                    this.lstFrequency2.Enabled = false;
                    this.lstFrequency3.Enabled = false;
                    this.txtFeatureNameMine.ReadOnly = true;
                }
            }
        }

        /// <summary>
        /// UpdateFeatureDetailText : 特徴説明編集欄 の内容を更新する
        /// </summary>
        private void UpdateFeatureDetailText()
        {
            // Also triggers UpdateButton through the description box's TextChanged, because the
            // designer wires that event to the same handler as the name box.
            if (this.is_start)
            {
                return;
            }

            // User-defined features keep whatever description the user typed.
            if(user_define_level > 0)
            {
                return;
            }

            string result;
            // Built as the rulebook name in 【】 on its own line, then the master description. Each
            // selected item with a non-empty 説明 is added after a horizontal rule headed by its
            // 分類名, in slot order 0 to 3.
            result = "【" + row_master["ルールブック"] + "】\r\n" + TabDatabase.ReplaceHtml2Text(this.row_master["説明文"],false);
            for (int i = 0; i <= 3; i++)
            {
                DataRowView selected = objFrenquency[i].SelectedItem;
                if (selected != null && selected["説明"] + "" != "")
                {
                    result += TabDatabase.ReplaceHtml2Text("<hr>＜＜ " + selected["分類名"] + " ＞＞<br>" + selected["説明"],false);
                }
            }
            this.txtFeatureDetail.Text = result;
        }
        /// <summary>
        /// CreateLevelList : レベル一覧 を作成する
        /// </summary>
        private void CreateLevelList()
        {
            // Unbinds slot 0 first, because the binding loop below only binds lists whose
            // DataSource is null. In level type 0 the list is bound directly here, so the loop
            // neither rebinds nor preselects it.
            lstFeatureLevel.DataSource = null;

            // Saved level for slot 0. It is 0 for a new entry, which selects a row numbered 0 if
            // the list has one.
            int now_level = 0;
            // Maps each frequency group name to the slot (1 to 3) that shows it.
            Hashtable hshPickLevel = new Hashtable();
            if (this.row_now != null)
            {
                now_level = (int)this.row_now["レベル"];
            }

            // Level type 0 gives one fixed row, 1 a numeric range taken from the master row, and 2
            // rows taken from the level table. Any other value leaves slot 0 empty.
            int level_type = (int)this.row_master["レベル種別"];
            switch (level_type)
            {
                case 0:
                    // 固定のレベル （弊社ルール[好奇心]等）
                    DataTable dt = this.objFrenquency[0].dtList;

                    DataRow row;
                    row = dt.NewRow();
                    // A master cost of 5.0 is shown as "5cp" with no 0; the single row carries no
                    // 説明, so the detail text adds nothing for it.
                    row["cp"] = (double)this.row_master["ＣＰ／レベル"];
                    row["text"] = row["cp"] + "cp";
                    row["no"] = 0;
                    dt.Rows.Add(row);
                    lstFeatureLevel.DataSource = dt;
                    break;

                case 1:
                    // 固定以外で レベルが無い
                    this.objFrenquency[0].title = "レベル";
                    // Renames slot 0 and fills it with one row per level in the master's 最低レベル to
                    // 最高レベル range.
                    this.UpdateCustomLevelList(0, this.row_master, now_level);
                    break;

                case 2:
                    // 固定以外で レベルは一つのグループに含まれている
                    if (this.rowsLevel.Length > 0)
                    {
                        // レベル一覧の取り出し
                        if (rowsLevel[0]["レベル単位"] + "" != "")
                        {
                            // レベル単位に倍率[L] が含まれるのでユーザー任意 か否かを 判定する
                            int result = 0;
                            // With a unit, slot 0 shows the numeric range of one level row, while
                            // slot 1 ("種別") lists the level rows themselves at cp 0. chain_to 0
                            // makes a new selection in slot 1 rebuild slot 0 from the matching
                            // row. The selection handler does not check is_start on that path, so
                            // this also happens during binding below.
                            if (this.hshFrequency.ContainsKey("種別"))
                            {
                                DataRow dr = (DataRow)this.hshFrequency["種別"];
                                result = (int)dr["頻度ナンバー"];
                            }
                            this.UpdateCustomLevelList(0, this.rowsLevel[0], result);
                            // 以下は 頻度倍率 [L] 等 のデータが含まれていない場合のルール。 ＧＭ判断として指示される
                            this.objFrenquency[1].title = "種別";
                            hshPickLevel["種別"] = 1;
                            this.lblFeatureLevel.Text = "レベル";
                            DataTable dtList = this.objFrenquency[1].dtList;
                            foreach (DataRow row_lv in this.rowsLevel)
                            {
                                // レベル用リストの作成
                                row = dtList.NewRow();
                                row["cp"] = 0;
                                row["分類名"] = row_lv["特徴レベル名"];
                                row["text"] = row_lv["特徴レベル名"] + " (" + GurpsCharacter.FeatureLevelSimple2Text(row_lv) + ") ";
                                row["no"] = row_lv["特徴レベル"];
                                row["ＧＭ確認レベル"] = row_lv["ＧＭ確認レベル"];
                                row["説明"] = row_lv["特徴レベル説明文"];
                                dtList.Rows.Add(row);
                            }
                            // Links slot 1 to slot 0, so selection changes in slot 1 rebuild slot
                            // 0's range.
                            this.objFrenquency[1].chain_to = 0;
                        }
                        else
                        {
                            // Without a unit, slot 0 lists each level row directly at its own
                            // ＣＰ／レベル, labelled as cost then name.
                            DataTable dtList = this.objFrenquency[0].dtList;
                            foreach (DataRow row_lv in this.rowsLevel)
                            {
                                // レベル用リストの作成
                                row = dtList.NewRow();
                                row["cp"] = (double)row_lv["ＣＰ／レベル"];
                                row["分類名"] = row_lv["特徴レベル名"];
                                row["text"] = "(" + row_lv["ＣＰ／レベル"] + "cp) " + row_lv["特徴レベル名"];
                                row["no"] = row_lv["特徴レベル"];
                                row["ＧＭ確認レベル"] = row_lv["ＧＭ確認レベル"];
                                row["説明"] = row_lv["特徴レベル説明文"];
                                dtList.Rows.Add(row);
                            }
                        }
                    }
                    break;
            }

            // 共通処理
            foreach (DataRow row_f in tdFeatureFrenquency.SearchKey1Array(row_master["特徴名"] + ""))
            {
                // Rows of a group not yet seen claim the first untitled slot among 1 to 3. Later
                // rows of the same group join that slot.
                string lv = row_f["頻度グループ名"] + "";
                if (!hshPickLevel.ContainsKey(lv))
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        if (this.objFrenquency[i].title == null)
                        {
                            this.objFrenquency[i].title = lv;
                            hshPickLevel[lv] = i;
                            break;
                        }
                    }
                }

                // The slot index assigned to this group on its first row.
                int k = (int)hshPickLevel[lv];

                DataTable dtList = this.objFrenquency[k].dtList;
                DataRow row = dtList.NewRow();
                // "頻度加算率" is stored as the row's cp even when a multiplier is present. CalcTotalCP
                // checks cp first.
                int cp = (int)row_f["頻度加算率"];
                string item = row_f["頻度倍率"] + "";
                string item_text = "";
                // Parses "頻度倍率" into the row's multiplier. For "3/2" the patterns capture 2 as
                // divisor and 3 as multiplier, labelled "(x3/2)". For "-2" only the multiplier is
                // set, labelled "(x-2)".
                if (item != "")
                {
                    int slash;
                    slash = commonRegex.regex.matchOnce2int(item, @"/(\d+)", 0);
                    if (slash > 0)
                    {
                        row["頻度/"] = slash;
                        row["頻度*"] = commonRegex.regex.matchOnce2int(item, @"([\-\d]+)/", 1);
                        item_text += "(x" + row["頻度*"] + "/" + row["頻度/"] + ")";
                    }
                    else
                    {
                        row["頻度*"] = commonRegex.regex.matchOnce2int(item, @"([\-\d]+)", 1);
                        item_text += "(x" + row["頻度*"] + ")";
                    }
                }
                else
                {
                    // With no multiplier the label shows the signed additive cost: 5 becomes
                    // "(+5cp)" and -10 becomes "(-10cp)".
                    item_text += "(" + (cp >= 0 ? ("+" + cp) : ("" + cp)) + "cp)";
                }
                item_text += " " + row_f["頻度名"];
                row["text"] = item_text;
                row["cp"] = cp;
                row["分類名"] = row_f["頻度名"];
                row["no"] = row_f["頻度ナンバー"];
                row["事後加算"] = row_f["事後加算"];
                dtList.Rows.Add(row);
            }

            // 必要な情報を lstFrequency? に設定するとともに 必要がないものは非表示にする
            for (int i = 0; i <= 3; i++)
            {
                // A titled slot gets its label, a view sorted by "no" and its saved selection.
                // Slot 0 uses now_level; other slots use hshFrequency by title and fall back to
                // number 0. Untitled slots are hidden.
                if (this.objFrenquency[i].title != null)
                {
                    this.objFrenquency[i].lblFreq.Text = this.objFrenquency[i].title;
                    this.objFrenquency[i].lstFreq.DisplayMember = "text";
                    if (this.objFrenquency[i].lstFreq.DataSource == null)
                    {
                        ListBox lst = this.objFrenquency[i].lstFreq;
                        lst.BeginUpdate();
                        this.objFrenquency[i].dtList.DefaultView.Sort = "no";
                        lst.DataSource = this.objFrenquency[i].dtList.DefaultView;
                        lst.EndUpdate();

                        // 現在の値を代入する
                        int lv = 0;
                        // Slot 0's saved level comes from row_now, while the other slots look up
                        // their saved group row by title.
                        if(i == 0)
                        {
                            lv = now_level;
                        }
                        else if (this.row_now != null && this.hshFrequency.ContainsKey(this.objFrenquency[i].title))
                        {
                            lv = (int)((DataRow)this.hshFrequency[this.objFrenquency[i].title])["頻度ナンバー"];
                        }
                        // If no row has the requested number, the selection is left as binding set
                        // it.
                        this.SelectListLevel(this.objFrenquency[i].lstFreq, lv);
                    }
                    this.objFrenquency[i].lblFreq.Visible = true;
                    this.objFrenquency[i].lstFreq.Visible = true;
                }
                else
                {
                    this.objFrenquency[i].lblFreq.Visible = false;
                    this.objFrenquency[i].lstFreq.Visible = false;
                }
            }

            // Lets a list grow over an empty neighbour. With the level list at (11,118) and
            // lstFrequency1 at (191,118) empty, the level list's width becomes 162 + 180 = 342,
            // reaching the neighbour's right edge.
            this.OverrideListbox(lstFeatureLevel, lstFrequency2);
            this.OverrideListbox(lstFrequency1, lstFrequency3);
            this.OverrideListbox(lstFeatureLevel,lstFrequency1);

            // Is_start is still true when this runs from Initialize, so this call only acts once
            // is_start has been cleared.
            this.UpdateButton();
        }

        /// <summary>
        /// UpdateCustomLevelList : カスタムレベル一覧 を更新する
        /// </summary>
        private void UpdateCustomLevelList(int list_no, DataRow row, int now_level)
        {
            // 基本cp連動
            DataTable dt = this.objFrenquency[list_no].dtList;

            // Rebuilds slot list_no with one row per level from min to max, each costing 基準ＣＰ +
            // ＣＰ／レベル × level. With base 10, 5 per level and levels 1 to 3, the rows cost 15, 20
            // and 25. Clearing the table also empties a list already bound to it.
            dt.Rows.Clear();

            ListBox lst = this.objFrenquency[list_no].lstFreq;
            lst.BeginUpdate();
            // The row's 最低レベル and 最高レベル set the range, which the switch below can narrow.
            int min = (int)row["最低レベル"];
            int max = (int)row["最高レベル"];

            DataRow row_l;
            switch(row["特徴名"] + "")
            {
                case "巨大化":
                case "巨大":
                    // 巨大化/巨大 は 巨大化Ｐ を計算に含める
                    GurpsStatus_Youma status = parent_form.character.GetStatusPattern(0);
                    // For 巨大化 and 巨大, min restarts at 0. The first level whose BigsizeMinST
                    // exceeds the ST of pattern -1 sets max to the level before it and ends the
                    // scan. Each level whose BigsizeMaxST is below the ST of pattern 0 raises min
                    // past it.
                    GurpsStatus_Youma mstatus = parent_form.character.GetStatusPattern(-1);
                    int basest = status.ST;
                    int mst = mstatus.ST;
                    min = 0;
                    // For example, if BigsizeMinST first exceeds that ST at level 4, max becomes
                    // 3. If BigsizeMaxST is below the other ST at levels 0 and 1, min becomes 2.
                    for(int i = 0; i <= max; ++i)
                    {
                        if (GurpsStatus_Youma.BigsizeMinST(i) > mst)
                        {
                            max = i - 1;
                            break;
                        }
                        else if(GurpsStatus_Youma.BigsizeMaxST(i) < basest)
                        {
                            min = i + 1;
                        }
                    }
                    break;

                default:
                    // 能力値増減を勘案する
                    max = this.parent_form.character.GetMaxYouryokuLevel4Status(row["特徴名"] + "", -1, max);
                    // Other features keep their minimum, and the character's
                    // GetMaxYouryokuLevel4Status may lower the maximum.
                    break;
            }

            string format = "";
            // Uses one decimal place when the per-level cost has a fraction. With base 10 and 2.5
            // per level, level 1 prints "12.5" and level 2 prints "15.0". Whole-number costs print
            // without decimals.
            if ((double)row["ＣＰ／レベル"] != (int)(double)row["ＣＰ／レベル"])
            {
                format = "0.0";
            }
            // An empty list results when min exceeds max.
            for (int i = min; i <= max; i++)
            {
                row_l = dt.NewRow();
                // 基準ＣＰ is unboxed as int and ＣＰ／レベル as double, so the columns must hold those
                // types.
                double cp = (int)row["基準ＣＰ"] + (double)row["ＣＰ／レベル"] * i;
                row_l["cp"] = cp;
                // With a unit, the label reads like "(15cp) 3" followed by the unit, and 分類名 is
                // the level and unit. Without a unit, only "15cp" is shown and 分類名 stays empty.
                if (row["レベル単位"] + "" != "")
                {
                    row_l["text"] = "(" +  cp.ToString(format) + "cp) " + i + row["レベル単位"];
                    row_l["分類名"] = i + "" + row["レベル単位"];
                }
                else
                {
                    row_l["text"] = row_l["cp"] + "cp";
                }
                // This number is what entry saves as the level or frequency number.
                row_l["no"] = i;
                dt.Rows.Add(row_l);
            }

            lst.EndUpdate();

        }
        /// <summary>
        /// Scans the bound DataRowView items in display order and selects the first whose "no"
        /// equals now_level. With no match it leaves the selection unchanged.
        /// </summary>
        private void SelectListLevel(ListBox list, int now_level)
        {
            int n = 0;
            foreach (DataRowView row_n in list.Items)
            {
                if ((int)row_n["no"] == now_level)
                {
                    list.SelectedIndex = n;
                    break;
                }
                n += 1;
            }
        }
        /// <summary>
        /// Grows lst1 to end at lst2's right and bottom edges when lst2 has no items. Width and
        /// height are both recomputed on every call, so a later call can reset an earlier one's
        /// growth.
        /// </summary>
        private void OverrideListbox(ListBox lst1, ListBox lst2)
        {
            if (lst2.Items.Count == 0)
            {
                lst1.Width = lst2.Width + (lst2.Location.X - lst1.Location.X);
                lst1.Height = lst2.Height + (lst2.Location.Y - lst1.Location.Y);
            }
        }

        /// <summary>
        /// Shared by all four lists through the designer. A chained slot first rebuilds its target
        /// list from the level row at its own selected index. It then restores the target's
        /// previous index, clamped to the new count: old index 5 with 3 new rows becomes 2. Detail
        /// text, CP and button state are refreshed afterwards.
        /// </summary>
        private void lstFeatureLevel_SelectedIndexChanged(System.Object sender, System.EventArgs e)
        {
            StructFrenquency now_freq = (StructFrenquency)((ListBox)sender).Tag;
            if(now_freq.chain_to >= 0)
            {
                int org_index = this.objFrenquency[now_freq.chain_to].lstFreq.SelectedIndex;
                this.UpdateCustomLevelList(now_freq.chain_to, this.rowsLevel[now_freq.lstFreq.SelectedIndex], -1);
                this.objFrenquency[now_freq.chain_to].lstFreq.SelectedIndex = Math.Min(org_index, this.objFrenquency[now_freq.chain_to].lstFreq.Items.Count - 1);
            }
            this.UpdateFeatureDetailText();
            this.CalcTotalCP();
            this.UpdateButton();
        }

        /// <summary>
        /// In user-defined mode the typed CP drives the total. In other modes CalcTotalCP writes
        /// this box itself, and this guard keeps that write from re-entering CalcTotalCP.
        /// </summary>
        private void nudFeatureCp_ValueChanged(object sender, System.EventArgs e)
        {
            if (this.user_define_level > 0)
            {
                this.CalcTotalCP();
            }
        }

        /// <summary>
        /// CalcTotalCP : 特徴合計cpを再計算する
        /// </summary>
        private void CalcTotalCP()
        {
            // Base cost is (sum of additive cp) × (product of 頻度*) ÷ (product of 頻度/) + post-add
            // cp. It is then scaled by 100 + customize_percent, truncated, and reduced by 包括ＣＰ.
            // For 10cp with x3/2 and -20%: 10 × 3 / 2 = 15, then (int)(15 × 80 / 100) = 12, shown
            // as "10 x 3/2 x 80% = 12cp".
            if(this.is_start)
            {
                return;
            }
            // Additive terms are collected here and joined with " + ". With 10cp and +5cp under
            // x2, the label becomes "(10 + 5) x 2 = 30cp".
            Queue<string> q_text = new Queue<string>();
            string org_formula = "";
            string after_formula = "";
            if (user_define_level > 0)
            {
                // ユーザー定義
                base_cp = (int)this.nudFeatureCp.Value;
                q_text.Enqueue(""+ base_cp);
            }
            else
            {
                // 一般の特徴
                double o_sum = 0;
                double m_sum = 1;
                double s_sum = 1;
                double a_sum = 0;
                // Sets the order in which terms appear in the label. The sums and products do not
                // depend on it.
                int[] freq_loop = new int[] { 0, 2, 1, 3};
                foreach (int i in freq_loop)
                {
                    ListBox lst = objFrenquency[i].lstFreq;
                    if (lst.SelectedItems.Count > 0)
                    {
                        DataRowView row_f = (DataRowView)lst.SelectedItem;
                        // cp のとき
                        double val = (double)row_f["cp"];
                        int mul_1 = (int)row_f["頻度*"];
                        int mul_2 = (int)row_f["頻度/"];
                        // Multipliers are folded in for every selected row. Rows without one keep
                        // the default 1/1 and change nothing.
                        if (val != 0)
                        {
                            // Post-add cost is added after the multiplication and shown at the end
                            // of the label.
                            if ((int)row_f["事後加算"] > 0)
                            {
                                // 事後加算
                                a_sum += val;
                                after_formula += " + " + val;
                            }
                            else
                            {
                                o_sum += val;
                                q_text.Enqueue(""+ val);
                           }
                        }
                        else if (mul_2 != 1)
                        {
                            org_formula += " x " + mul_1 + "/" + mul_2;
                        }
                        else
                        {
                            // In slots 1 to 3 a zero-cost 1/1 row is still written as " x 1". In
                            // slot 0 a 0cp row whose label contains "cp)" is listed as an additive
                            // "0" term.
                            if (mul_1 != 1 || i != 0)
                            {
                                org_formula += " x " + mul_1;
                            }
                            else if (i == 0 && commonRegex.regex.match(row_f["text"] + "", @"cp\)").Success)
                            {
                                q_text.Enqueue("" + val);
                            }
                        }
                        m_sum *= mul_1;
                        s_sum *= mul_2;
                    }
                }
                // A product of zero divisors is impossible here, since 頻度/ is only set from a
                // positive match or the default 1.
                base_cp = o_sum * m_sum / s_sum + a_sum;
            }
            // Truncates toward zero, so 13.6 becomes 13 and -13.6 becomes -13.
            total_cp = (int)base_cp;

            // No customize rows give 0 + 100 = 100, which adds no percentage term to the label.
            int cust_percent = this.customize_percent + 100;
            if (cust_percent != 100)
            {
                org_formula += " x " + cust_percent + "%";
                total_cp = (int)(base_cp * cust_percent / 100);
            }
            // Parentheses appear only when there are several additive terms and a multiplier or
            // percentage follows. The " = total" suffix appears only when the label holds an
            // operation.
            bool is_multi = q_text.Count > 1;
            string text = string.Join(" + ", q_text.ToArray());
            if (org_formula != "")
            {
                if (is_multi)
                {
                    text = "(" + text + ")" + org_formula;
                }
                else
                {
                    text += org_formula;
                }
                is_multi = true;
            }
            if (row_now != null)
            {
                // Subtracted after the percentage is applied, so customizing never scales this
                // deduction.
                if ((double)row_now["包括ＣＰ"] != 0)
                {
                    total_cp = (int)(total_cp - (double)row_now["包括ＣＰ"]);
                    text += " - " + (double)row_now["包括ＣＰ"];
                }
            }
            if (after_formula != "")
            {
                text += after_formula;
                is_multi = true;
            }
            if (is_multi)
            {
                text += " = " + total_cp;
            }
            text += "cp";
            // Outside user-defined mode the box mirrors the computed total. Assigning it raises
            // ValueChanged, which nudFeatureCp_ValueChanged ignores in this mode.
            if (user_define_level == 0)
            {
                // ユーザー定義以外では数値は強制設定してしまう
                this.nudFeatureCp.Value = total_cp;
            }
            this.lblTotalCP.Text = text;

        }

        /// <summary>
        /// Checks rules in a fixed order, and the first failure writes the caution text and
        /// disables entry. First, only while the name equals the master name, GM-check level 1 or 2
        /// on the master or the selected slot-0 row requires 補足. Then the name must be non-empty,
        /// then the description.
        /// </summary>
        private void UpdateButton()
        {
            if(this.is_start)
            {
                return;
            }

            // Renaming the feature away from its master name lifts the 補足 requirement.
            if (this.txtFeatureNameMine.Text == this.row_master["特徴名"] + "")
            {
                // 特徴名が元の名前と同じ場合
                int caution_level = (int)this.row_master["ＧＭ確認レベル"];
                if(caution_level == 1 || caution_level == 2)
                {
                    if(this.txtFeatureEx.Text == "")
                    {
                        this.lblCaution.Text = "補足を入力してください。";
                        this.btnEntryFeature.Enabled = false;
                        return;
                    }
                }
                if (this.lstFeatureLevel.SelectedItems.Count > 0)
                {
                    DataRowView selected = (DataRowView)this.lstFeatureLevel.SelectedItem;
                    caution_level = (int)selected["ＧＭ確認レベル"];
                    if (caution_level == 1 || caution_level == 2)
                    {
                        if (this.txtFeatureEx.Text == "")
                        {
                            this.lblCaution.Text = "補足を入力してください。";
                            this.btnEntryFeature.Enabled = false;
                            return;
                        }
                    }
                }
            }
            if (this.txtFeatureNameMine.Text == "")
            {
                this.lblCaution.Text = "名前を入力してください。";
                this.btnEntryFeature.Enabled = false;
                return;
            }
            if (this.txtFeatureDetail.Text == "")
            {
                this.lblCaution.Text = "説明文を入力してください。";
                this.btnEntryFeature.Enabled = false;
                return;
            }
            btnEntryFeature.Enabled = true;
            this.lblCaution.Text = "";
        }

        /// <summary>
        /// Also wired to the 補足 and description boxes, so typing in any of the three re-runs
        /// validation.
        /// </summary>
        private void txtFeatureNameMine_TextChanged(System.Object sender, System.EventArgs e)
        {
            this.UpdateButton();
        }

        /// <summary>
        /// Runs on every close, including after a successful entry and on cancel.
        /// </summary>
        private void EditFeatureForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            this.parent_form.character.RemoveCustomize(this.feature_genre, -1);
        }

        /// <summary>
        /// Genre "ユーザー定義" is passed on as 妖力, matching the mapping used at entry. The dialog gets
        /// the current number, name and type. Only an OK result refreshes the grid and total. The
        /// modal form is disposed here, since closing a dialog shown with ShowDialog does not
        /// dispose it.
        /// </summary>
        private void btnCustomize_Click(System.Object sender, System.EventArgs e)
        {
            string fg = (this.feature_genre == "ユーザー定義" ? "妖力" : this.feature_genre);
            CustomizeForm frm;
            frm = new CustomizeForm(this.parent_form, fg, this.feature_number, new string[] { this.row_master["特徴名"] + "", this.row_master["特徴種別"] + "" });
            frm.StartPosition = FormStartPosition.CenterParent;
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // cp再計算処理
                this.UpdateCustomizeGrid();
                this.CalcTotalCP();
            }
            frm.Dispose();
        }

        /// <summary>
        /// Copies the customize rows for the current genre and number into a detached table for
        /// display and sums their "％". The copies are shown and summed, while the character's own
        /// rows are left as they are.
        /// </summary>
        private void UpdateCustomizeGrid()
        {
            string fg = this.feature_genre;
            int n = this.feature_number;
            DataView dv = parent_form.character.GetCustomize(fg, n);

            DataTable tbl = dv.Table.Clone();
            // When ％倍率 is 1 the display shows a signed percent, so 10 shows as "+10%" and -15 as
            // "-15%". Otherwise the multiplier is appended, so 10 with ％倍率 2 shows as "+10% x2".
            tbl.Columns.Add("％表示", typeof(string)).Expression = "IIF(％倍率 = 1 , IIF(％>=0 ,'+'+％+'%',％+'%'), '+'+％+'% x'+％倍率)";
            // For an ability-score entry numbered above 1 that has no rows, the rows of number n-1
            // are shown instead.
            if (dv.Count == 0 && fg == "能力値" && n > 1)
            {
                // 能力値増強で、数値が入ってないー＞存在する能力値限定/増強にする
                dv = parent_form.character.GetCustomize(fg, n-1);
            }
            // 一時編集用 に既存データを格納する
            this.customize_percent = 0;
            foreach (DataRowView row in dv)
            {
                DataRow newrow;
                newrow = tbl.NewRow();
                foreach (DataColumn col in dv.Table.Columns)
                {
                    newrow[col.ColumnName] = row[col.ColumnName];
                }
                // The copies carry this form's number regardless of the number they were found
                // under.
                newrow["number"] = n;      // 一時番号を入力しなおす
                this.customize_percent += (int)row["％"];
                tbl.Rows.Add(newrow);
            }
            // Floors the total at -50, so -30 and -40 sum to -70 and become -50. CalcTotalCP
            // therefore scales by at least 50%.
            this.customize_percent = Math.Max(this.customize_percent, -50);
            this.dgCustomizeNow.DataSource = tbl;

            this.lblSumPercent.Text = "合計  " + this.customize_percent + "％";
        }

        /// <summary>
        /// Order matters here. First a user-defined master is updated or inserted, then the final
        /// genre is chosen and row_now is created or updated. After that come level, frequency rows
        /// and extra text, then temporary customize rows move to the final key. Finally the parent
        /// refreshes.
        /// </summary>
        private void btnEntryFeature_Click(object sender, System.EventArgs e)
        {
            string result_name;
            if (this.user_define_level > 0)
            {
                // The typed CP becomes both this entry's base cost and the master's per-level
                // cost.
                this.base_cp = (int)this.nudFeatureCp.Value;
                this.row_master["ＣＰ／レベル"] = base_cp;
                this.row_master["説明文"] = TabDatabase.ReplaceText2Html(this.txtFeatureDetail.Text,false);
                if (this.user_define_level == 2)
                {
                    // 新規
                    result_name = this.txtFeatureNameMine.Text;
                    // Acts as a single check: a taken name leaves the form open with a caution and
                    // focus on the name box.
                    while (this.tdFeatureMaster.SearchKey1(result_name) != null)
                    {
                        this.lblCaution.Text = "[" + result_name + "]という特徴はすでに存在しています。別の名前にしてください。";
                        this.txtFeatureNameMine.Select();
                        return;
                    }
                    row_master["特徴名"] = result_name;
                    this.tdFeatureMaster.EntryOtherTableRow(this.row_master, true);
                    // Fetches again so row_master refers to the row now held in the table instead
                    // of the detached one.
                    this.row_master = this.tdFeatureMaster.SearchKey1(result_name);

                }
            }
            // Captured before the genre and number change, so the temporary customize rows can
            // still be found under their old key, such as -1 for a new entry.
            int result_cp = this.total_cp;
            int result_number = this.feature_number;
            string result_genre = (this.feature_genre == "ユーザー定義" ? "妖力" : this.feature_genre);
            // Human characters always get 特徴.
            if (parent_form.IS_HUMAN_CHARACTER)
            {
                // 人間族は常に特徴
                this.feature_genre = "特徴";
            }
            else
            {
                // 変更後のジャンルを取得
                if (base_cp < 0 && (this.feature_genre == "妖力" || this.feature_genre == "ユーザー定義"))
                {
                    // For other characters the choice is driven by base_cp, not total_cp. A -10
                    // user-defined or 妖力 feature becomes 弱点. A remaining ユーザー定義 genre becomes 妖力.
                    this.feature_genre = "弱点";
                }
                else if (this.feature_genre == "ユーザー定義")
                {
                    this.feature_genre = "妖力";
                }
            }
            // A user-defined master's genre is updated to match the feature's final genre.
            if (user_define_level > 0)
            {
                this.row_master["特徴ジャンル"] = this.feature_genre;
            }
            
            // 一時登録用に既存データを格納する
            if (this.row_now == null)
            {
                // 新規登録
                this.row_now = parent_form.character.CreateNewFeatureRow(this.row_master["特徴名"] + "", 0);
                // A new entry gets its row here. From then on feature_number is that row's
                // FEATURE_NUMBER.
                this.row_now["特徴名"] = this.row_master["特徴名"];
            }
            this.row_now["特徴ジャンル"] = this.feature_genre;
            this.row_now["cp"] = result_cp;
            this.row_now["補足"] = TabDatabase.ReplaceText2Html(this.txtFeatureEx.Text,false);
            this.row_now["基本ＣＰ"] = this.base_cp;
            this.row_now["個別名"] = TabDatabase.ReplaceText2Html(this.txtFeatureNameMine.Text,false);
            this.row_now["イメージ"] = TabDatabase.ReplaceText2Html(this.txtFeatureImage.Text,false);
            this.feature_number = (int)this.row_now["FEATURE_NUMBER"];
            // Stays 0 when slot 0 has no selection, as in user-defined mode where the lists are
            // hidden.
            int lv = 0;
            if (this.objFrenquency[0].lstFreq.SelectedItems.Count > 0)
            {
                ListBox lst = this.objFrenquency[0].lstFreq;
                DataRowView row = (DataRowView)lst.SelectedItem;
                lv = (int)row["no"];
            }

            this.parent_form.character.ChangeFeatureLevel(this.row_now, lv);

            // 頻度情報の書き換え
            this.parent_form.character.RemoveFeatureFrequencyAll(this.feature_genre, this.feature_number);
            // Every saved frequency row for this feature is removed first. One row is then created
            // per slot 1 to 3 with a selection, named by the slot title. A group with nothing
            // selected is not saved.
            for (int i = 1; i <= 3; i++)
            {
                ListBox lst = this.objFrenquency[i].lstFreq;
                if (lst.SelectedItems.Count > 0)
                {
                    DataRowView selected = (DataRowView)lst.SelectedItem;
                    DataRow row = this.parent_form.character.CreateFeatureFrequency(this.feature_genre, this.feature_number, this.objFrenquency[i].title);
                    row["特徴ジャンル"] = this.feature_genre;
                    row["頻度ナンバー"] = (int)selected["no"];
                    row["頻度名"] = selected["分類名"] + "";
                }
            }
            // Runs after the level and frequency rows are rewritten.
            this.parent_form.character.CreateFeatureViewExtraText(this.row_now, null);

            // 一時編集データを更新する
            DataView dv = null;
            // Rows move only for a new entry or a genre change. Otherwise they are already filed
            // under the final genre and number.
            if (result_number < 0 || result_genre != this.feature_genre)
            {
                dv = parent_form.character.GetCustomize(result_genre, result_number);
                foreach (DataRowView row in dv)
                {
                    row.Row["base"] = this.feature_genre;
                    row.Row["number"] = this.feature_number;      // 登録番号を入力する
                }
            }
            parent_form.character.InitializeCustomize();
            
            // 変化に応じて 暗記、通暁を-1 にして計算時に強制取得する
            parent_form.character.EideticMemoryLevel = -1;

            // Only user-defined entries changed a master row that needs refreshing.
            if (this.user_define_level > 0)
            {
                // userrules 更新
                parent_form.select_feature_form.UpdateFeatureMasterAll(null);
            }

            // The modal dialog closes after this handler returns, so UpdateFeature below still
            // runs first.
            this.DialogResult = DialogResult.OK;
            parent_form.UpdateFeature(this.feature_genre);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpFeature;
        private System.Windows.Forms.Label lblOriginalName;
        private System.Windows.Forms.TextBox txtFeatureNameMine;
        private System.Windows.Forms.Label lblFeatureImage;
        private System.Windows.Forms.TextBox txtFeatureImage;
        private System.Windows.Forms.Label lblCaution;
        private System.Windows.Forms.Label lblUserDefineCP;
        private System.Windows.Forms.NumericUpDown nudFeatureCp;
        private System.Windows.Forms.TextBox txtFeatureDetail;
        private System.Windows.Forms.Label lblFeatureLevel;
        private System.Windows.Forms.ListBox lstFeatureLevel;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox txtFeatureEx;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnEntryFeature;
        private System.Windows.Forms.Label lblSumPercent;
        private System.Windows.Forms.DataGridView dgCustomizeNow;
        private System.Windows.Forms.Button btnCustomize;
        private System.Windows.Forms.GroupBox grpCustomize;
        private System.Windows.Forms.Label lblFrequency3;
        private System.Windows.Forms.ListBox lstFrequency3;
        private System.Windows.Forms.Label lblFrequency2;
        private System.Windows.Forms.ListBox lstFrequency2;
        private System.Windows.Forms.Label lblFrequency1;
        private System.Windows.Forms.ListBox lstFrequency1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label lblTotalCP;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;

        /// <summary>
        /// Designer layout. All four lists share lstFeatureLevel_SelectedIndexChanged. The name, 補足
        /// and description boxes share one TextChanged handler. btnCancel is the CancelButton with
        /// DialogResult.Cancel. nudFeatureCp spans -990 to 990, since the Minimum's sign bit is
        /// set.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditFeatureForm));
            this.grpFeature = new System.Windows.Forms.GroupBox();
            this.lblTotalCP = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.lblFrequency3 = new System.Windows.Forms.Label();
            this.lstFrequency3 = new System.Windows.Forms.ListBox();
            this.lblFrequency2 = new System.Windows.Forms.Label();
            this.lstFrequency2 = new System.Windows.Forms.ListBox();
            this.lblFrequency1 = new System.Windows.Forms.Label();
            this.lstFrequency1 = new System.Windows.Forms.ListBox();
            this.lblOriginalName = new System.Windows.Forms.Label();
            this.txtFeatureNameMine = new System.Windows.Forms.TextBox();
            this.lblFeatureImage = new System.Windows.Forms.Label();
            this.txtFeatureImage = new System.Windows.Forms.TextBox();
            this.lblCaution = new System.Windows.Forms.Label();
            this.lblUserDefineCP = new System.Windows.Forms.Label();
            this.nudFeatureCp = new System.Windows.Forms.NumericUpDown();
            this.txtFeatureDetail = new System.Windows.Forms.TextBox();
            this.lblFeatureLevel = new System.Windows.Forms.Label();
            this.lstFeatureLevel = new System.Windows.Forms.ListBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtFeatureEx = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.btnEntryFeature = new System.Windows.Forms.Button();
            this.lblSumPercent = new System.Windows.Forms.Label();
            this.dgCustomizeNow = new System.Windows.Forms.DataGridView();
            this.btnCustomize = new System.Windows.Forms.Button();
            this.grpCustomize = new System.Windows.Forms.GroupBox();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpFeature.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeatureCp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeNow)).BeginInit();
            this.grpCustomize.SuspendLayout();
            this.SuspendLayout();

            this.grpFeature.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grpFeature.Controls.Add(this.lblTotalCP);
            this.grpFeature.Controls.Add(this.btnCancel);
            this.grpFeature.Controls.Add(this.lblFrequency3);
            this.grpFeature.Controls.Add(this.lstFrequency3);
            this.grpFeature.Controls.Add(this.lblFrequency2);
            this.grpFeature.Controls.Add(this.lstFrequency2);
            this.grpFeature.Controls.Add(this.lblFrequency1);
            this.grpFeature.Controls.Add(this.lstFrequency1);
            this.grpFeature.Controls.Add(this.lblOriginalName);
            this.grpFeature.Controls.Add(this.txtFeatureNameMine);
            this.grpFeature.Controls.Add(this.lblFeatureImage);
            this.grpFeature.Controls.Add(this.txtFeatureImage);
            this.grpFeature.Controls.Add(this.lblCaution);
            this.grpFeature.Controls.Add(this.lblUserDefineCP);
            this.grpFeature.Controls.Add(this.nudFeatureCp);
            this.grpFeature.Controls.Add(this.txtFeatureDetail);
            this.grpFeature.Controls.Add(this.lblFeatureLevel);
            this.grpFeature.Controls.Add(this.lstFeatureLevel);
            this.grpFeature.Controls.Add(this.label12);
            this.grpFeature.Controls.Add(this.txtFeatureEx);
            this.grpFeature.Controls.Add(this.label13);
            this.grpFeature.Controls.Add(this.btnEntryFeature);
            this.grpFeature.Location = new System.Drawing.Point(1, 3);
            this.grpFeature.Name = "grpFeature";
            this.grpFeature.Size = new System.Drawing.Size(704, 325);
            this.grpFeature.TabIndex = 0;
            this.grpFeature.TabStop = false;
            this.grpFeature.Text = "特徴詳細データ";

            this.lblTotalCP.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTotalCP.Location = new System.Drawing.Point(360, 298);
            this.lblTotalCP.Name = "lblTotalCP";
            this.lblTotalCP.Size = new System.Drawing.Size(176, 21);
            this.lblTotalCP.TabIndex = 19;
            this.lblTotalCP.Text = "(X + Y) x Z = SUM cp";
            this.lblTotalCP.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(621, 297);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(73, 23);
            this.btnCancel.TabIndex = 21;
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.UseVisualStyleBackColor = true;

            this.lblFrequency3.AutoSize = true;
            this.lblFrequency3.Location = new System.Drawing.Point(191, 216);
            this.lblFrequency3.Name = "lblFrequency3";
            this.lblFrequency3.Size = new System.Drawing.Size(29, 12);
            this.lblFrequency3.TabIndex = 16;
            this.lblFrequency3.Text = "頻度";

            this.lstFrequency3.DisplayMember = "text";
            this.lstFrequency3.FormattingEnabled = true;
            this.lstFrequency3.ItemHeight = 12;
            this.lstFrequency3.Location = new System.Drawing.Point(191, 231);
            this.lstFrequency3.Name = "lstFrequency3";
            this.lstFrequency3.Size = new System.Drawing.Size(162, 88);
            this.lstFrequency3.TabIndex = 17;
            this.lstFrequency3.SelectedIndexChanged += new System.EventHandler(this.lstFeatureLevel_SelectedIndexChanged);

            this.lblFrequency2.AutoSize = true;
            this.lblFrequency2.Location = new System.Drawing.Point(11, 216);
            this.lblFrequency2.Name = "lblFrequency2";
            this.lblFrequency2.Size = new System.Drawing.Size(29, 12);
            this.lblFrequency2.TabIndex = 14;
            this.lblFrequency2.Text = "頻度";

            this.lstFrequency2.DisplayMember = "text";
            this.lstFrequency2.FormattingEnabled = true;
            this.lstFrequency2.ItemHeight = 12;
            this.lstFrequency2.Location = new System.Drawing.Point(11, 231);
            this.lstFrequency2.Name = "lstFrequency2";
            this.lstFrequency2.Size = new System.Drawing.Size(162, 88);
            this.lstFrequency2.TabIndex = 15;
            this.lstFrequency2.SelectedIndexChanged += new System.EventHandler(this.lstFeatureLevel_SelectedIndexChanged);

            this.lblFrequency1.AutoSize = true;
            this.lblFrequency1.Location = new System.Drawing.Point(191, 103);
            this.lblFrequency1.Name = "lblFrequency1";
            this.lblFrequency1.Size = new System.Drawing.Size(29, 12);
            this.lblFrequency1.TabIndex = 12;
            this.lblFrequency1.Text = "頻度";

            this.lstFrequency1.DisplayMember = "text";
            this.lstFrequency1.FormattingEnabled = true;
            this.lstFrequency1.ItemHeight = 12;
            this.lstFrequency1.Location = new System.Drawing.Point(191, 118);
            this.lstFrequency1.Name = "lstFrequency1";
            this.lstFrequency1.Size = new System.Drawing.Size(162, 88);
            this.lstFrequency1.TabIndex = 13;
            this.lstFrequency1.SelectedIndexChanged += new System.EventHandler(this.lstFeatureLevel_SelectedIndexChanged);

            this.lblOriginalName.AutoSize = true;
            this.lblOriginalName.Location = new System.Drawing.Point(53, 38);
            this.lblOriginalName.Name = "lblOriginalName";
            this.lblOriginalName.Size = new System.Drawing.Size(151, 12);
            this.lblOriginalName.TabIndex = 3;
            this.lblOriginalName.Text = "（元の名前　／　○○系特徴）";

            this.txtFeatureNameMine.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.txtFeatureNameMine.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtFeatureNameMine.Location = new System.Drawing.Point(44, 16);
            this.txtFeatureNameMine.Name = "txtFeatureNameMine";
            this.txtFeatureNameMine.Size = new System.Drawing.Size(309, 19);
            this.txtFeatureNameMine.TabIndex = 2;
            this.txtFeatureNameMine.TextChanged += new System.EventHandler(this.txtFeatureNameMine_TextChanged);

            this.lblFeatureImage.AutoSize = true;
            this.lblFeatureImage.Location = new System.Drawing.Point(7, 81);
            this.lblFeatureImage.Name = "lblFeatureImage";
            this.lblFeatureImage.Size = new System.Drawing.Size(42, 12);
            this.lblFeatureImage.TabIndex = 6;
            this.lblFeatureImage.Text = "イメージ";

            this.txtFeatureImage.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtFeatureImage.Location = new System.Drawing.Point(55, 78);
            this.txtFeatureImage.Name = "txtFeatureImage";
            this.txtFeatureImage.Size = new System.Drawing.Size(298, 19);
            this.txtFeatureImage.TabIndex = 7;

            this.lblCaution.AutoSize = true;
            this.lblCaution.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblCaution.ForeColor = System.Drawing.Color.Red;
            this.lblCaution.Location = new System.Drawing.Point(138, 1);
            this.lblCaution.Name = "lblCaution";
            this.lblCaution.Size = new System.Drawing.Size(54, 12);
            this.lblCaution.TabIndex = 0;
            this.lblCaution.Text = "注意書き";

            this.lblUserDefineCP.AutoSize = true;
            this.lblUserDefineCP.Location = new System.Drawing.Point(335, 103);
            this.lblUserDefineCP.Name = "lblUserDefineCP";
            this.lblUserDefineCP.Size = new System.Drawing.Size(20, 12);
            this.lblUserDefineCP.TabIndex = 9;
            this.lblUserDefineCP.Text = "CP";
            this.lblUserDefineCP.Visible = false;

            this.nudFeatureCp.Enabled = false;
            this.nudFeatureCp.Location = new System.Drawing.Point(279, 101);
            this.nudFeatureCp.Maximum = new decimal(new int[] {
            990,
            0,
            0,
            0});
            this.nudFeatureCp.Minimum = new decimal(new int[] {
            990,
            0,
            0,
            -2147483648});
            this.nudFeatureCp.Name = "nudFeatureCp";
            this.nudFeatureCp.Size = new System.Drawing.Size(50, 19);
            this.nudFeatureCp.TabIndex = 8;
            this.nudFeatureCp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFeatureCp.Visible = false;
            this.nudFeatureCp.ValueChanged += new System.EventHandler(this.nudFeatureCp_ValueChanged);

            this.txtFeatureDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFeatureDetail.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtFeatureDetail.Location = new System.Drawing.Point(359, 18);
            this.txtFeatureDetail.Multiline = true;
            this.txtFeatureDetail.Name = "txtFeatureDetail";
            this.txtFeatureDetail.ReadOnly = true;
            this.txtFeatureDetail.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtFeatureDetail.Size = new System.Drawing.Size(339, 277);
            this.txtFeatureDetail.TabIndex = 18;
            this.txtFeatureDetail.TextChanged += new System.EventHandler(this.txtFeatureNameMine_TextChanged);

            this.lblFeatureLevel.AutoSize = true;
            this.lblFeatureLevel.Location = new System.Drawing.Point(11, 103);
            this.lblFeatureLevel.Name = "lblFeatureLevel";
            this.lblFeatureLevel.Size = new System.Drawing.Size(47, 12);
            this.lblFeatureLevel.TabIndex = 10;
            this.lblFeatureLevel.Text = "基本ＣＰ";

            this.lstFeatureLevel.DisplayMember = "text";
            this.lstFeatureLevel.FormattingEnabled = true;
            this.lstFeatureLevel.ItemHeight = 12;
            this.lstFeatureLevel.Location = new System.Drawing.Point(11, 118);
            this.lstFeatureLevel.Name = "lstFeatureLevel";
            this.lstFeatureLevel.Size = new System.Drawing.Size(162, 88);
            this.lstFeatureLevel.TabIndex = 11;
            this.lstFeatureLevel.SelectedIndexChanged += new System.EventHandler(this.lstFeatureLevel_SelectedIndexChanged);

            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(7, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(29, 12);
            this.label12.TabIndex = 4;
            this.label12.Text = "補足";

            this.txtFeatureEx.ImeMode = System.Windows.Forms.ImeMode.On;
            this.txtFeatureEx.Location = new System.Drawing.Point(47, 53);
            this.txtFeatureEx.Name = "txtFeatureEx";
            this.txtFeatureEx.Size = new System.Drawing.Size(306, 19);
            this.txtFeatureEx.TabIndex = 5;
            this.txtFeatureEx.TextChanged += new System.EventHandler(this.txtFeatureNameMine_TextChanged);

            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label13.Location = new System.Drawing.Point(7, 19);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(31, 12);
            this.label13.TabIndex = 1;
            this.label13.Text = "名前";

            this.btnEntryFeature.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEntryFeature.Location = new System.Drawing.Point(542, 296);
            this.btnEntryFeature.Name = "btnEntryFeature";
            this.btnEntryFeature.Size = new System.Drawing.Size(73, 23);
            this.btnEntryFeature.TabIndex = 20;
            this.btnEntryFeature.Text = "登録";
            this.btnEntryFeature.UseVisualStyleBackColor = true;
            this.btnEntryFeature.Click += new System.EventHandler(this.btnEntryFeature_Click);

            this.lblSumPercent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSumPercent.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblSumPercent.Location = new System.Drawing.Point(599, 161);
            this.lblSumPercent.Name = "lblSumPercent";
            this.lblSumPercent.Size = new System.Drawing.Size(97, 17);
            this.lblSumPercent.TabIndex = 2;
            this.lblSumPercent.Text = "合計　   0％";
            this.lblSumPercent.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.dgCustomizeNow.AllowUserToAddRows = false;
            this.dgCustomizeNow.AllowUserToDeleteRows = false;
            this.dgCustomizeNow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCustomizeNow.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgCustomizeNow.RowTemplate.Height = 21;
            this.dgCustomizeNow.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgCustomizeNow.Size = new System.Drawing.Size(692, 135);
            this.dgCustomizeNow.TabIndex = 0;

            this.btnCustomize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCustomize.Location = new System.Drawing.Point(6, 159);
            this.btnCustomize.Name = "btnCustomize";
            this.btnCustomize.Size = new System.Drawing.Size(95, 23);
            this.btnCustomize.TabIndex = 1;
            this.btnCustomize.Text = "増強限定編集";
            this.btnCustomize.UseVisualStyleBackColor = true;
            this.btnCustomize.Click += new System.EventHandler(this.btnCustomize_Click);

            this.grpCustomize.Controls.Add(this.dgCustomizeNow);
            this.grpCustomize.Controls.Add(this.lblSumPercent);
            this.grpCustomize.Controls.Add(this.btnCustomize);
            this.grpCustomize.Location = new System.Drawing.Point(3, 334);
            this.grpCustomize.Name = "grpCustomize";
            this.grpCustomize.Size = new System.Drawing.Size(702, 185);
            this.grpCustomize.TabIndex = 1;
            this.grpCustomize.TabStop = false;
            this.grpCustomize.Text = "増強/限定";

            this.Column1.DataPropertyName = "増強名";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column1.HeaderText = "増強/限定";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 200;

            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column2.DataPropertyName = "補足表示";
            this.Column2.HeaderText = "レベル/補足";
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;

            this.Column3.DataPropertyName = "％表示";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column3.HeaderText = "％";
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.Width = 50;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(707, 531);
            this.Controls.Add(this.grpCustomize);
            this.Controls.Add(this.grpFeature);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditFeatureForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "特徴作成";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditFeatureForm_FormClosing);
            this.grpFeature.ResumeLayout(false);
            this.grpFeature.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudFeatureCp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgCustomizeNow)).EndInit();
            this.grpCustomize.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// A class despite its name, so the object stored in each ListBox Tag is the same one held
        /// in the array. Changes to title or chain_to are therefore seen through both.
        /// </summary>
        private class StructFrenquency
        {
            /// <summary>
            /// Null means the slot is unused, and CreateLevelList hides its label and list.
            /// </summary>
            internal string title;
            internal ListBox lstFreq;
            internal Label lblFreq;
            internal DataTable dtList;
            /// <summary>
            /// Slot index whose list is rebuilt when this slot's selection changes, or -1 when
            /// none.
            /// </summary>
            internal int chain_to;
            internal int now_level;

            /// <summary>
            /// Returns null when the slot has no list or nothing is selected.
            /// UpdateFeatureDetailText relies on this to skip empty slots.
            /// </summary>
            internal DataRowView SelectedItem
            {
                get
                {
                    if (this.lstFreq == null)
                    {
                        return null;
                    }
                    else if (this.lstFreq.SelectedItems.Count == 0)
                    {
                        return null;
                    }
                    return (DataRowView)this.lstFreq.SelectedItem;
                }
            }
        }
    }
}
