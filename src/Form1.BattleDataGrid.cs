/*
 * Builds, recalculates and styles the battle-data grid. dtBattleData holds one row per bonus
 * source, grouped by 分類, with チェック, ボーナス and 値 columns for each entry of
 * ary_battle_data_status_pattern. Detail rows (NUMBER -1 or higher) are totalled into sum rows,
 * which use NUMBER -2, or -3 once a note is attached, and UpdateBattleDataGridColor styles rows by
 * that code. A check-box edit is committed at once, stored through character.SetCanUseBattleData,
 * copied to rows of the same source, and then routed to the recalculation for each touched
 * category. Totals walk a category's rows in table order, so sum rows must follow their detail
 * rows; a 巨大縮小 total sets MinimumLevel, which divides later totals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GurpsCharacterGenerator
{
    public partial class Form1 : Form
    {
        #region 画面初期化・更新メソッド
        /// <summary>
        /// Bold font shared by every sum row; it is created on the first call of
        /// UpdateBattleDataGridColor from the cell font, with Bold added to the grid font's style,
        /// and is then reused.
        /// </summary>
        private Font boldFond;

        /// <summary>
        /// Colours rows by NUMBER. Sum rows (-2, -3) are bold with a turquoise body and a sky-blue
        /// first cell, and -3 rows also get a pink last cell. -1 rows become read-only with grey
        /// check-box cells. Rows with other codes are not touched here.
        /// </summary>
        private void UpdateBattleDataGridColor()
        {
            lock (this)
            {
                if (boldFond == null) boldFond = new Font(dgBattleData.DefaultCellStyle.Font, dgBattleData.Font.Style | FontStyle.Bold);
                foreach (DataGridViewRow row in dgBattleData.Rows)
                {
                    // Each grid row is bound to a row of dtBattleData, so the type code is read
                    // from the bound data; NUMBER must hold an int or the cast throws.
                    DataRowView view = (DataRowView)row.DataBoundItem;
                    switch ((int)view["NUMBER"])
                    {
                        case -3:
                        case -2:
                            row.DefaultCellStyle.Font = boldFond;
                            row.DefaultCellStyle.BackColor = Color.PaleTurquoise;
                            row.Cells[0].Style.BackColor = Color.LightSkyBlue;
                            // Selection colours are set equal to the normal ones, so a selected
                            // sum row keeps its look instead of taking the default highlight.
                            row.Cells[0].Style.SelectionBackColor = row.Cells[0].Style.BackColor;
                            row.Cells[0].Style.SelectionForeColor = row.Cells[0].Style.ForeColor;
                            row.DefaultCellStyle.SelectionBackColor = row.DefaultCellStyle.BackColor;
                            row.DefaultCellStyle.SelectionForeColor = row.DefaultCellStyle.ForeColor;
                            if ((int)view["NUMBER"] == -3)
                            {
                                // -3 rows carry a note, so the cell in the last column is tinted
                                // pink to mark them.
                                DataGridViewCell cell = row.Cells[row.Cells.Count - 1];
                                cell.Style.BackColor = Color.LightPink;
                                cell.Style.SelectionBackColor = cell.Style.BackColor;
                            }
                            break;
                        case -1:
                            // -1 rows cannot be toggled by the user; only the bool-typed cells are
                            // greyed to show this.
                            row.ReadOnly = true;
                            foreach (DataGridViewCell cell_n_1 in row.Cells)
                            {
                                if (cell_n_1.ValueType == typeof(bool))
                                {
                                    cell_n_1.Style.BackColor = Color.LightGray;
                                    cell_n_1.Style.SelectionBackColor = Color.LightGray;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 指定したキーのハッシュのエントリの取得。無ければ作成
        /// </summary>
        /// <param name="hsh"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private ArrayList AddHashArrayList(Hashtable hsh, string key)
        {
            // Creates the list on the first request for a key. Later calls return the same
            // instance, so callers can append to it in place.
            if (!hsh.ContainsKey(key)) hsh[key] = new ArrayList();
            return (ArrayList)hsh[key];
        }

        /// <summary>
        /// 各戦闘モードの増強条件Hashを配列にして返す
        /// </summary>
        /// <param name="hsh"></param>
        /// <param name="feature_name"></param>
        /// <returns></returns>
        private DataRow[] BattleDataCustomizeHash2Array(Hashtable hsh, string feature_name)
        {
            // A missing key reads as null from the Hashtable and yields an empty array, so callers
            // can loop without a null check; every element must be a DataRow or ToArray throws.
            ArrayList ary = (ArrayList)hsh[feature_name];
            if (ary != null) return (DataRow[])ary.ToArray(typeof(DataRow));
            else return new DataRow[0];
        }

        /// <summary>
        /// 合計行を追加
        /// </summary>
        /// <param name="title"></param>
        /// <param name="sum"></param>
        /// <param name="pattern_count"></param>
        /// <param name="per"></param>
        private void AddBattleDataSumRow(string title, double[] sum, int pattern_count, double[] per = null)
        {
            // Adds a -2 sum row for a category. For example, title "移動力" gives タイトル "移動力合計"; for
            // "防護点／頭", every ／ becomes 合計／, which gives "防護点合計／頭".
            DataRow new_row = dtBattleData.NewRow();
            new_row["分類"] = title;
            new_row["タイトル"] = title + "合計";
            if (title.IndexOf("防護点／") == 0)
            {
                new_row["タイトル"] = (new_row["分類"] + "").Replace("／", "合計／");
            }
            new_row["NUMBER"] = -2;
            // With a pattern count of zero the row is added with no values. Otherwise each value
            // is sum[i], scaled by per[i] when given (sum 10 with per 0.5 gives 5), and is then
            // checked, which may switch NUMBER to -3 before the row is added.
            if (pattern_count > 0)
            {
                double[] values = new double[pattern_count];
                for (int i = 0; i < pattern_count; i++)
                {
                    new_row["チェック" + i] = true;
                    values[i] = sum[i];
                    if (per != null) values[i] = sum[i] * per[i];
                }
                CheckBattleDataSumRow(new_row, values, pattern_count);
            }
            dtBattleData.Rows.Add(new_row);
        }

        /// <summary>
        /// 合計行をチェック
        /// </summary>
        /// <param name="new_row"></param>
        /// <param name="values"></param>
        /// <param name="pattern_count"></param>
        /// <param name="max_per_ht"></param>
        private void CheckBattleDataSumRow(DataRow new_row, double[] values, int pattern_count, int max_per_ht = 0)
        {
            // is_bigsize stays true once set; because every pattern of a row shares one 分類, it
            // only signals that the 巨大縮小 branch already wrote 値. The ＨＰ and cap notes are enqueued
            // only while hosoku is empty, so at most one of them appears per row across all
            // patterns.
            bool is_bigsize = false;
            Queue<string> hosoku = new Queue<string>();
            for (int i = 0; i < pattern_count; i++)
            {
                new_row["ボーナス" + i] = values[i];
                new_row["チェック" + i] = true;
                switch (new_row["分類"] + "")
                {
                    // max_hp is HT×5. With HT 10 (max_hp 50), value 40 and ST 60, ST exceeds both,
                    // and because 50 > 40 the 5×HT note is used. With value 55 and ST 60, the
                    // ST-over-HP note is used instead.
                    case "ＨＰ":
                        int max_hp = ary_battle_data_status_pattern[i].HT * 5;
                        if (ary_battle_data_status_pattern[i].ST > Math.Max(max_hp, values[i]) && hosoku.Count == 0)
                        {
                            if (max_hp > values[i])
                            {
                                hosoku.Enqueue("★体力が生命力の5倍を越えています★");
                            }
                            else
                            {
                                hosoku.Enqueue("★体力がＨＰを越えています★");
                            }
                        }
                        break;
                    // The value is a size level, where a negative value shrinks and zero or more
                    // grows. 値 is written in this branch, and the cap logic below is skipped.
                    case "巨大縮小":
                        is_bigsize = true;
                        GurpsStatus_Youma status = ary_battle_data_status_pattern[i];
                        // If the ST does not fit the level and is at least that level's
                        // BigsizeMinST, levels are searched upward until ST is within
                        // BigsizeMaxST, stopping at 100. Otherwise they are searched downward
                        // until ST reaches BigsizeMinST, stopping at 0. 値 shows the found level
                        // with the requested one in parentheses, and MinimumLevel is not changed
                        // on this path.
                        if (values[i] >= 0 && !status.CheckBigsizeLevel((int)values[i]))
                        {
                            int tmp_level = (int)values[i];
                            if (status.ST >= GurpsStatus_Youma.BigsizeMinST((int)values[i]))
                            {
                                for (; tmp_level < 100; tmp_level++)
                                {
                                    if (status.ST <= GurpsStatus_Youma.BigsizeMaxST(tmp_level)) break;
                                }
                            }
                            else
                            {
                                for (; tmp_level > 0; tmp_level--)
                                {
                                    if (status.ST >= GurpsStatus_Youma.BigsizeMinST(tmp_level)) break;
                                }
                            }
                            hosoku.Enqueue("★体力" + status.ST + "では巨大化Lv" + values[i] + "にできません★");
                            new_row["値" + i] = tmp_level + "レベル\r\n(" + values[i] + "レベル)";
                        }
                        else if ((double)new_row["ボーナス" + i] < 0)
                        {
                            // Shrinking uses level n = -value. Value -2 gives "2レベル", height 1/4
                            // (2^2), 体力など 1/2, and MinimumLevel 2, which is the divisor that
                            // GetBattleDataMinimumLevel later returns.
                            int shrink_level = -(int)values[i];
                            new_row["値" + i] = -values[i] + "レベル\r\n身長 1/" + Math.Pow(2, shrink_level) + "\r\n体力など 1/" + shrink_level;
                            ary_battle_data_status_pattern[i].MinimumLevel = shrink_level;
                        }
                        else
                        {
                            // Growing: value 3 shows 身長 4倍, and MinimumLevel is set to 0.
                            new_row["値" + i] = values[i] + "レベル\r\n身長 " + (values[i] + 1) + "倍";
                            ary_battle_data_status_pattern[i].MinimumLevel = 0;
                        }
                        break;
                }
                // For non-size rows, when max_per_ht is positive and HT×max_per_ht is below the
                // value, 値 shows the cap with the raw value in parentheses (HT 10, max 2 and value
                // 25 give "20" over "(25)"). The calls in this file leave max_per_ht at 0, so they
                // take the plain branch.
                if (!is_bigsize) 
                {
                    if (max_per_ht > 0 && ary_battle_data_status_pattern[i].HT * max_per_ht < values[i])
                    {
                        new_row["値" + i] = ary_battle_data_status_pattern[i].HT * max_per_ht + "\r\n(" + values[i] + ")";
                        if (hosoku.Count == 0) hosoku.Enqueue("★生命力の" + max_per_ht + "倍が上限です★");
                    }
                    else 
                    {
                        // "0.###" keeps at most three decimals: 3 gives "3", 2.5 gives "2.5" and
                        // 1.23456 gives "1.235".
                        new_row["値" + i] = values[i].ToString("0.###");    
                    }
                }
            }
            // The fixed note follows the computed ones. Any note at all makes the row a -3 sum
            // row, so UpdateBattleDataGridColor tints it.
            if (new_row["固定補足"] + "" != "") hosoku.Enqueue(new_row["固定補足"] + "");
            new_row["補足"] = string.Join("\r\n", hosoku.ToArray());
            if (hosoku.Count > 0)
                new_row["NUMBER"] = -3;	// 補足付き合計行
            else
                new_row["NUMBER"] = -2;	// 通常の合計行
        }

        /// <summary>
        /// 合計計算時の最低値を
        /// </summary>
        /// <returns></returns>
        private double[] GetBattleDataMinimumLevel(string genre)
        {
            // Divisors for totals: 移動力, 防護点 and 能力値 use each pattern's MinimumLevel as last set by
            // the 巨大縮小 total, and every other category uses 1, which leaves values unchanged.
            double[] bairitu = new double[ary_battle_data_status_pattern.Length];
            switch (genre)
            {
                case "移動力":
                case "防護点":
                case "能力値":
                    for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                    {
                        bairitu[i] = ary_battle_data_status_pattern[i].MinimumLevel;
                    }
                    break;
                default:
                    for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                    {
                        bairitu[i] = 1;
                    }
                    break;
            }
            return bairitu;
        }
        /// <summary>
        /// 各種戦闘用データの条件付き増強リストを取得する
        /// </summary>
        /// <param name="hsh"></param>
        /// <param name="genre"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        private string[] GetBattleDataAccessibilityCustomize(Hashtable hsh, string genre, int number)
        {
            // Looks up the boost rows stored under genre, a tab and the number, and turns each
            // into "増強名 補足表示"; when there is no entry, the result is an empty array.
            Queue<string> ary = new Queue<string>();
            foreach (DataRow masu_row in BattleDataCustomizeHash2Array(hsh, genre + "\t" + number))
            {
                ary.Enqueue(masu_row["増強名"] + " " + masu_row["補足表示"]);
            }
            return ary.ToArray();
        }
        #endregion

        #region 画面イベント
        /// <summary>
        /// Opens the weapon entry dialog modally. After it closes, whatever its result, the grid is
        /// flagged for a full rebuild and UpdateBattleData runs.
        /// </summary>
        private void btnAddWepon_Click(object sender, EventArgs e)
        {
            EntryAtackWeponForm addForm = new EntryAtackWeponForm(this);
            addForm.ShowDialog();
            rebuild_battle_data = true;
            UpdateBattleData();
        }

        /// <summary>
        /// Commits a check-box edit as soon as it becomes dirty, so CellValueChanged fires on the
        /// click itself rather than when the cell loses focus. Read-only columns and other cell
        /// types follow the normal edit cycle.
        /// </summary>
        private void dgBattleData_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;
            if (dgv.IsCurrentCellDirty)
            {
                if (!dgv.Columns[dgv.CurrentCellAddress.X].ReadOnly)
                {
                    if (dgv.Columns[dgv.CurrentCellAddress.X].CellType == typeof(DataGridViewCheckBoxCell))
                    {
                        dgv.CommitEdit(DataGridViewDataErrorContexts.Commit);
                        dgv.EndEdit();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing while is_starting is set. Only editable columns count, and row 0 is
        /// excluded by the &gt; 0 test. update_datatables is keyed by 分類, so each touched category
        /// is recalculated once even when several rows share it.
        /// </summary>
        private void dgBattleData_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (is_starting) return;
            else
            {
                if (!this.dgBattleData.Columns[e.ColumnIndex].ReadOnly && e.RowIndex > 0)
                {
                    Hashtable update_datatables = new Hashtable();
                    DataRowView rowview = (DataRowView)this.dgBattleData.Rows[e.RowIndex].DataBoundItem;
                    update_datatables[(string)rowview["分類"]] = rowview.Row;
                    // Processes pending window messages before the recalculation starts, so other
                    // handlers may run during this call.
                    Application.DoEvents();
                    // Source rows (NUMBER 0 or more) store the choice. A DBNull check counts as
                    // false and is written back so that later bool casts succeed, and each
                    // pattern's choice is passed to character.SetCanUseBattleData.
                    if ((int)rowview["NUMBER"] >= 0)
                    {
                        bool[] check = new bool[ary_battle_data_status_pattern.Length];
                        for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                        {
                            rowview.Row["チェック" + i] = rowview["チェック" + i] != DBNull.Value && (bool)rowview["チェック" + i];
                            check[i] = (bool)rowview["チェック" + i];
                            character.SetCanUseBattleData((string)rowview["ジャンル"], (int)rowview["NUMBER"], i, (string)rowview["技能名"], (bool)rowview["チェック" + i]);
                        }
                        // One source can contribute rows to several categories, so every row with
                        // the same ジャンル, NUMBER and 技能名 gets the same checks, and its 分類 is queued
                        // for recalculation. The filter text is concatenated from the row's own
                        // values.
                        foreach (DataRow row in dtBattleData.Select("ジャンル='" + rowview["ジャンル"] + "' AND NUMBER=" + (int)rowview["NUMBER"] + " AND 技能名='" + rowview["技能名"] + "'"))
                        {
                            update_datatables[(string)row["分類"]] = row;
                            for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                            {
                                row["チェック" + i] = check[i];
                            }
                        }
                    }
                    // 意思 through 嗅覚 go to UpdateIqCheckData4Genre, the three defence-related
                    // categories to UpdateBattleData4ActiveDefence, and 素手ボーナス to
                    // UpdateBattleData4Panch. All others go to UpdateBattleData4Genre, which
                    // itself forwards 防護点 categories.
                    foreach (string key in update_datatables.Keys)
                    {
                        switch (key)
                        {
                            case "意思":
                            case "恐怖":
                            case "妖術抵抗":
                            case "視覚":
                            case "聴覚":
                            case "嗅覚":
                                UpdateIqCheckData4Genre();
                                break;
                            case "能動防御":
                            case "反射神経":
                            case "イニシアチブ":
                                UpdateBattleData4ActiveDefence();
                                break;
                            case "素手ボーナス":
                                UpdateBattleData4Panch();
                                break;
                            default: UpdateBattleData4Genre(key);
                                break;
                        }
                    }
                }
                // 値 cells hold multi-line text, so row heights are recomputed; this also runs when
                // the edited column was read-only.
                dgBattleData.AutoResizeRows();
                dgBattleData.Update();
            }
        }
        private void chkViewBattleDataSum_CheckedChanged(object sender, EventArgs e)
        {
            // When unchecked, only NUMBER -2 rows are hidden; -3 sum rows, which carry a note,
            // stay visible. Colours are then applied again to the rows now shown.
            if (chkViewBattleDataSum.Checked)
            {
                dtBattleData.DefaultView.RowFilter = "";
            }
            else
            {
                dtBattleData.DefaultView.RowFilter = "not NUMBER = -2";
            }
            UpdateBattleDataGridColor();
            dgBattleData.AutoResizeRows();
        }
        #endregion

        #region 戦闘ステータス計算
        /// <summary>
        /// 戦闘関連値、能力値群の計算
        /// </summary>
        private void UpdateBattleData4Genre(string genre)
        {
            lock (this)
            {
                // 防護点 categories and イニシアチブ have their own routines; every other category is
                // summed here.
                if (commonRegex.regex.match(genre, @"防護点.*").Success)
                {
                    UpdateBattleData4GuardPoint();
                }
                else if (genre == "イニシアチブ")
                {
                    UpdateBattleData4ActiveDefence();
                }
                else
                {
                    // For each pattern, checked detail rows add their ボーナス and multiply their 倍率.
                    // At the sum row the total is values × multipliers ÷ divisor: bonuses 2 and 3
                    // with 倍率 1 and 1.5 and MinimumLevel 2 give 5 × 1.5 ÷ 2 = 3.75. 移動力 is never
                    // below 1.
                    DataView view = new DataView(dtBattleData);
                    double[] values = new double[ary_battle_data_status_pattern.Length];
                    double[] bairitu = new double[ary_battle_data_status_pattern.Length];
                    double[] bairitu_list = GetBattleDataMinimumLevel(genre);
                    for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                    {
                        values[i] = 0;
                        bairitu[i] = 1;
                    }
                    // The view has no sort, so rows arrive in table order. A sum row sees only the
                    // detail rows before it, and the running totals are not reset afterwards.
                    view.RowFilter = "分類='" + genre + "'";
                    foreach (DataRowView row in view)
                    {
                        if ((int)row["NUMBER"] > -2)
                        {
                            for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                            {
                                if ((bool)row["チェック" + i]) values[i] += (double)row["ボーナス" + i];
                                if ((bool)row["チェック" + i]) bairitu[i] *= (double)row["倍率"];
                            }
                        }
                        else
                        {
                            double[] result = new double[ary_battle_data_status_pattern.Length];
                            for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                            {
                                result[i] = values[i] * bairitu[i] / bairitu_list[i];
                                if (genre == "移動力")
                                {
                                    result[i] = Math.Max(result[i], 1);
                                }
                                row["値" + i] = result[i].ToString("0.###");
                            }
                            // CheckBattleDataSumRow overwrites 値 with its own formatting or size
                            // text, and may turn the row into a -3 row.
                            CheckBattleDataSumRow(row.Row, result, ary_battle_data_status_pattern.Length);
                        }
                    }
                    // A size total resets MinimumLevel, so damage, movement, armour and defence
                    // are recomputed. The nested calls take lock(this) again, which the same
                    // thread can do without blocking.
                    if (genre == "巨大縮小")
                    {
                        UpdateBattleData4Panch();
                        UpdateBattleData4Genre("移動力");
                        UpdateBattleData4GuardPoint();
                        UpdateBattleData4ActiveDefence();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// 防御値の計算用
        /// </summary>
        private void UpdateBattleData4ActiveDefence()
        {
            // The reflex bonus for each pattern is the largest ボーナス among 反射神経 rows that
            // character.GetCanUseBattleData allows (not the row's チェック), truncated to int. It is
            // never below 0, since it starts at 0.
            lock (this)
            {
                DataView view = new DataView(dtBattleData);
                int[] add_reflex = new int[ary_battle_data_status_pattern.Length];
                double[] bairitu_list = GetBattleDataMinimumLevel("移動力");

                for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                {
                    add_reflex[i] = 0;
                }
                view.RowFilter = "分類='反射神経'";
                foreach (DataRowView row in view)
                {
                    for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                    {
                        if (character.GetCanUseBattleData(row["ジャンル"] + "", (int)row["NUMBER"], i, ""))
                        {
                            add_reflex[i] = (int)Math.Max(add_reflex[i], (double)row["ボーナス" + i]);
                        }
                    }
                }
                // per keeps the last よけ result for each pattern, and stays 0 when there is no よけ
                // row.
                double[] per = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                view.RowFilter = "分類='能動防御'";
                // よけ is divided by the 移動力 divisor, floored at 1, and shown as an int plus the
                // reflex suffix: ボーナス 7, MinimumLevel 2 and reflex 1 give 3.5, shown "3+1". Other
                // defences show their raw ボーナス with the same suffix.
                foreach (DataRowView row in view)
                {
                    for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                    {
                        string tassi = add_reflex[i] > 0 ? "+" + add_reflex[i] : "";
                        if (row["ジャンル"] + "" == "よけ")
                        {
                            per[i] = Math.Max((double)row["ボーナス" + i] / bairitu_list[i], 1);
                            row.Row["値" + i] = (int)per[i] + tassi;
                        }
                        else 
                        {
                            row.Row["値" + i] = row["ボーナス" + i] + tassi;
                        }
                    }
                }
                // Checked detail rows append their 値 text to syousai, where a null string
                // concatenates as empty. The sum row shows per, the untruncated よけ value, followed
                // by that text, so 3.5 and "+2" give "3.5+2". Detail rows must precede the sum
                // row.
                view.RowFilter = "分類='イニシアチブ'";
                string[] syousai = new string[ary_battle_data_status_pattern.Length];
                foreach (DataRowView row in view)
                {
                    if ((int)row["NUMBER"] > -2)
                    {
                        for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                        {
                            if ((bool)row["チェック" + i]) syousai[i] += row["値" + i];
                        }
                    }
                    else
                    {
                        for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                        {
                            row["値" + i] = per[i] + syousai[i];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 素手・特徴によるダメージの計算（行は作り直さず値とチェックを更新）
        /// </summary>
        private void UpdateBattleData4Panch()
        {
            // Checked 素手ボーナス rows build two totals for each pattern, both truncated to int: ボーナス,
            // which is added to bare-hand damage, and 倍率, which is shown after the damage line.
            lock (this)
            {
                int count = ary_battle_data_status_pattern.Length;
                int[] sude_bonus = new int[count];
                int[] sude_after = new int[count];
                DataView view = new DataView(dtBattleData);
                view.RowFilter = "分類='素手ボーナス'";
                foreach (DataRowView row in view)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (!(bool)row["チェック" + i]) continue;
                        sude_bonus[i] += (int)(double)row["ボーナス" + i];
                        sude_after[i] += (int)(double)row["倍率"];	// 倍率列には通過後ダメージが入っている
                    }
                }
                view.RowFilter = "分類='ダメージ'";
                foreach (DataRowView row in view)
                {
                    if (row["ジャンル"] + "" == "能力値")
                    {
                        // 基本致傷力（巨大縮小で変わる）
                        for (int i = 0; i < count; i++)
                        {
                            row.Row["値" + i] = "突き：" + ary_battle_data_status_pattern[i].GetThrustString(0) + "\r\n振り：" + ary_battle_data_status_pattern[i].GetSwingString(0);
                        }
                    }
                    // Only 特徴 rows continue past this point.
                    if (row["ジャンル"] + "" != "特徴") continue;
                    string skill_name = row["技能名"] + "";
                    // skill_base drops a "／…" suffix, so "X／Y" also matches master rows that list
                    // "X". was is null for a skill not in hshWeponSkill, and then atack is null
                    // too.
                    string skill_base = commonRegex.regex.replace(skill_name, "／.+", "");
                    WeponAtackSkill was = (WeponAtackSkill)hshWeponSkill[skill_name];	// 未習得の仮技能は登録されていない（技能レベル0）
                    DataRow atack = was != null ? was.row_atack : null;
                    DataRow feature = null;
                    // The feature is matched on FEATURE_NUMBER and on タイトル rebuilt from 個別名 and
                    // ＜技能名＞, and the last match wins. A match must exist, because feature is read
                    // without a null check below.
                    foreach (DataRow featureRow in BattleDataCustomizeHash2Array(hshFeatureGroup, "ダメージ"))
                    {
                        // 素手はFEATURE_NUMBER=1なのでタイトルでも照合
                        if ((int)featureRow["FEATURE_NUMBER"] == (int)row["NUMBER"] && featureRow["個別名"] + " ＜" + skill_name + "＞" == row["タイトル"] + "") feature = featureRow;
                    }
                    int level = (int)feature["レベル"];
                    Queue<DataRow> dmg_rows = new Queue<DataRow>();
                    // A master damage row applies when its レベル is 0 or equals the feature level,
                    // its NUMBER is 0 or less or equals FEATURE_NUMBER, and its 技能 list (split on
                    // 、) names the skill or its base.
                    foreach (DataRow dmgRow in character.GetMasterRowAll("ダメージ", feature["特徴名"] + ""))
                    {
                        if ((int)dmgRow["レベル"] > 0 && (int)dmgRow["レベル"] != level) continue;
                        if ((int)dmgRow["NUMBER"] > 0 && (int)dmgRow["NUMBER"] != (int)feature["FEATURE_NUMBER"]) continue;
                        string[] targets = (dmgRow["技能"] + "").Split(new string[] { "、" }, StringSplitOptions.RemoveEmptyEntries);
                        if (Array.IndexOf(targets, skill_name) >= 0 || Array.IndexOf(targets, skill_base) >= 0) dmg_rows.Enqueue(dmgRow);
                    }
                    for (int i = 0; i < count; i++)
                    {
                        GurpsStatus_Youma status = ary_battle_data_status_pattern[i];
                        // skill_bonus uses integer division: skill 13 with ダメージボーナス* 1 and / 5
                        // gives 2. With no attack row, or a divisor of 0 or less, it is 0.
                        int skill_level = character.GetSkillLevel(was != null ? was.row_skill : null, status);
                        int skill_bonus = (atack != null && (int)atack["ダメージボーナス/"] > 0) ? skill_level * (int)atack["ダメージボーナス*"] / (int)atack["ダメージボーナス/"] : 0;
                        Queue<string> lines = new Queue<string>();
                        foreach (DataRow dmgRow in dmg_rows)
                        {
                            // 基準：振り／突き／素手（素手ボーナス込み）／なし（レベル分のダイスのみ）
                            string kijun = dmgRow["基準"] + "";
                            // dice is level × ダイス／Ｌ, and plus is 追加ダメージ + level × ダイス修正／Ｌ +
                            // skill_bonus, plus the 素手 total for bare-hand rows, before the base
                            // roll is added. 振り is tested first, so a 素手 feature with a 振り base
                            // uses swing yet keeps the 素手 bonus; any other base adds no roll. For
                            // example, level 2, 1 die/L, +1/L, skill_bonus 2, 素手 bonus 1 and
                            // thrust 1d-1 give 3 dice and +4.
                            bool is_sude = kijun == "素手" || feature["特徴ジャンル"] + "" == "素手";
                            int dice = level * (int)dmgRow["ダイス／Ｌ"];
                            int plus = (int)dmgRow["追加ダメージ"] + level * (int)dmgRow["ダイス修正／Ｌ"] + skill_bonus + (is_sude ? sude_bonus[i] : 0);
                            if (kijun == "振り")
                            {
                                dice += status.swing_dice;
                                plus += status.swing_plus;
                            }
                            else if (kijun == "突き" || is_sude)
                            {
                                dice += status.thrust_dice;
                                plus += status.thrust_plus;
                            }
                            // Appending "?" before Substring(0, 1) keeps an empty 攻撃型 from
                            // throwing and shows "?" instead. 素手 rows add the 倍率 total as "(+n)"
                            // or "(-n)" when it is nonzero.
                            string line = GurpsCharacter.CreateDamageString(dice, plus) + " (" + (dmgRow["攻撃型"] + "?").Substring(0, 1) + ") <" + skill_level + ">";
                            if (is_sude && sude_after[i] != 0) line += " (" + (sude_after[i] >= 0 ? "+" + sude_after[i] : "" + sude_after[i]) + ")";
                            lines.Enqueue(line);
                        }
                        row.Row["値" + i] = string.Join("\r\n", lines.ToArray());
                        // チェック is refreshed from the stored usage rather than kept from the grid.
                        row.Row["チェック" + i] = character.GetCanUseBattleData("特徴", (int)row["NUMBER"], i, skill_name);
                    }
                }
            }
        }

        /// <summary>
        /// 戦闘関連値の防護点に関する計算
        /// </summary>
        private void UpdateBattleData4GuardPoint()
        {
            lock (this)
            {
                // sum[""] and sum["防護点／合計／"] are seeded so the sum-row lookups below always find
                // an array. Other buckets are created when a detail row first needs them.
                DataView view = new DataView(dtBattleData);
                view.RowFilter = " 分類 LIKE '防護点%' ";
                Hashtable sum = new Hashtable();
                Hashtable sum4body = new Hashtable();
                string[] body_pats = new string[] { "", "防護点", "防護点／合計", "防護点／合計／" };
                foreach (string body_pat in body_pats)
                {
                    sum[body_pat] = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                }
                string[] pats = new string[] { "", "防護点", "防護点／○○の体", "防護点／すべて" };
                foreach (string body_pat in pats)
                {
                    sum4body[body_pat] = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                }
                foreach (DataRowView row in view)
                {
                    string genre = row["分類"] + "";
                    bool is_each_body = commonRegex.regex.match(genre, "○○の体").Success;
                    string body_name = is_each_body ? "○○の体" : "生来";
                    // geni_name strips the body marker, 防護点 and ／: "防護点／○○の体／頭" gives "頭", and
                    // plain "防護点" gives "". Whole-body rows therefore total under the key
                    // "防護点／合計／".
                    string geni_name = genre.Replace("／○○の体", "").Replace("防護点", "").Replace("／", "");
                    string genre_cutter = "防護点／" + body_name + "／" + geni_name;
                    string sum_cutter = "防護点／合計／" + geni_name;
                    // Detail rows add to their 生来 or ○○の体 bucket and to the shared 合計 bucket for
                    // their location. Usage comes from character.GetCanUseBattleData, not from
                    // チェック.
                    if ((int)row["NUMBER"] >= -1)
                    {
                        if (!sum4body.ContainsKey(genre_cutter)) sum4body[genre_cutter] = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                        if (!sum.ContainsKey(sum_cutter)) sum[sum_cutter] = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                        double[] tmp_value4body = (double[])sum4body[genre_cutter];
                        double[] tmp_value = (double[])sum[sum_cutter];
                        for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                        {
                            if (character.GetCanUseBattleData(row["ジャンル"] + "", (int)row["NUMBER"], i, ""))
                            {
                                tmp_value4body[i] += (double)row["ボーナス" + i];
                                tmp_value[i] += (double)row["ボーナス" + i];
                            }
                        }
                    }
                    else
                    {
                        // A location total uses the whole-body total as its base and caps its 生来
                        // and ○○の体 parts at 2×HT each. The whole-body total uses sum[""], which
                        // stays zero, with a 1×HT cap. Whole-body detail rows must come before
                        // location sum rows for the base to be complete, and missing buckets count
                        // as zero.
                        string all_cutter = "防護点／生来／" + geni_name;
                        string each_cutter = "防護点／○○の体／" + geni_name;
                        double[] tmp_all = (double[])sum4body[all_cutter];
                        double[] tmp_each = (double[])sum4body[each_cutter];
                        int max_per = 1;
                        double[] tmp_sum;
                        if (geni_name == "") tmp_sum = (double[])sum[""];
                        else
                        {
                            tmp_sum = (double[])sum["防護点／合計／"];
                            max_per = 2;
                        }
                        if (tmp_all == null) tmp_all = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                        if (tmp_each == null) tmp_each = CallocDoubleArray(ary_battle_data_status_pattern.Length);
                        CheckBattleDataSumGuardRow(row.Row, tmp_all, tmp_each, tmp_sum, max_per);
                    }
                }
                // Second pass, run after every bucket is filled. Each detail row gets one note
                // line for every checked pattern whose bucket for its own body kind exceeds HT
                // (2×HT for a location), followed by its fixed note.
                foreach (DataRowView row in view)
                {
                    string genre = row["分類"] + "";
                    if ((int)row["NUMBER"] >= -1)
                    {
                        bool is_each_body = commonRegex.regex.match(genre, "○○の体").Success;
                        string body_name = is_each_body ? "○○の体" : "生来";
                        string geni_name = genre.Replace("／○○の体", "").Replace("防護点", "").Replace("／", "");
                        string all_cutter = "防護点／" + body_name + "／" + geni_name;
                        double[] tmp_all = (double[])sum4body[all_cutter];
                        Queue<string> hosoku = new Queue<string>();
                        int each_bairitu = geni_name != "" ? 2 : 1;
                        for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                        {
                            if ((bool)row["チェック" + i] && tmp_all[i] > ary_battle_data_status_pattern[i].HT * each_bairitu)
                            {
                                string postfix = each_bairitu == 1 ? "" : "の" + each_bairitu + "倍";
                                hosoku.Enqueue("★生命力" + postfix + "を越えてます★");
                            }
                        }
                        if (row["固定補足"] + "" != "") hosoku.Enqueue(row["固定補足"] + "");
                        row.Row["補足"] = string.Join("\r\n", hosoku.ToArray());
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new zero-filled array on each call, so buckets never share storage.
        /// </summary>
        private double[] CallocDoubleArray(int length)
        {
            double[] ret = new double[length];
            for (int i = 0; i < ret.Length; i++)
            {
                ret[i] = 0;
            }
            return ret;
        }

        /// <summary>
        /// 防護点の合計行をチェック
        /// </summary>
        /// <param name="new_row"></param>
        /// <param name="values"></param>
        /// <param name="values4body"></param>
        /// <param name="base_values"></param>
        /// <param name="max_per_ht"></param>
        private void CheckBattleDataSumGuardRow(DataRow new_row, double[] values, double[] values4body, double[] base_values, int max_per_ht)
        {
            // Caps values (生来) and values4body (○○の体) at HT×max_per_ht each; the base is not
            // capped. With HT 10, cap 1, 生来 12 and body 3, the uncapped total is 15 and the capped
            // total is 13, shown as "13" over "(15)". With a divisor of 2 it shows "6(13)" over
            // "(7(15))". ボーナス keeps the capped total.
            int pattern_count = ary_battle_data_status_pattern.Length;
            bool is_over_limit = false;
            double[] bairitu_list = GetBattleDataMinimumLevel("防護点");
            for (int i = 0; i < pattern_count; i++)
            {
                double all_point = values[i] + values4body[i] + base_values[i];
                int max_per = ary_battle_data_status_pattern[i].HT * max_per_ht;
                double all_point2 = Math.Min(values[i], max_per) + Math.Min(values4body[i], max_per) + base_values[i];
                new_row["チェック" + i] = true;
                if (bairitu_list[i] > 1)
                {
                    if (all_point != all_point2)
                    {
                        is_over_limit = true;
                        new_row["値" + i] = (int)(all_point2 / bairitu_list[i]) + "(" + all_point2 + ")" + "\r\n(" + (int)(all_point / bairitu_list[i]) + "(" + all_point + "))";
                    }
                    else
                    {
                        new_row["値" + i] = (int)(all_point / bairitu_list[i]) + "(" + all_point + ")";
                    }
                }
                else 
                {
                    if (all_point != all_point2) 
                    {
                        is_over_limit = true;
                        new_row["値" + i] = all_point2 + "\r\n(" + all_point + ")";
                    }
                    else 
                    {
                        new_row["値" + i] = "" + all_point;
                    }
                }
                new_row["ボーナス" + i] = Math.Min(all_point, all_point2);
            }
            // Unlike CheckBattleDataSumRow, a fixed note alone does not make a -3 row; only
            // exceeding the cap does. The over-limit line comes before the fixed note.
            if (is_over_limit)
            {
                string postfix = max_per_ht == 1 ? "" : "の" + max_per_ht + "倍";
                if (new_row["固定補足"] + "" != "")
                {
                    new_row["補足"] = "★生命力"+postfix+"を越えてます★\r\n" + new_row["固定補足"];
                }
                else
                {
                    new_row["補足"] = "★生命力" + postfix + "を越えてます★";
                }
                new_row["NUMBER"] = -3;	// 補足付き合計行
            }
            else
            {
                new_row["補足"] = new_row["固定補足"];
                new_row["NUMBER"] = -2;	// 通常の合計行
            }
        }
        #region 知力判定
        /// <summary>
        /// カスタマイズデータ、特徴データ、装備データから知力判定を導出
        /// </summary>
        private void UpdateIqCheckData(Hashtable hshCustomizeScene)
        {
            // The flag is set before DoEvents, so a call made while messages are being processed
            // returns at once and skips UpdateIqCheckData4Genre.
            if (is_updating_iq_check) return;
            is_updating_iq_check = true;
            lock (this)
            {
                Application.DoEvents();
                int status_count = ary_battle_data_status_pattern.Length;
                DataRow iq_row = dtBattleData.NewRow();
                iq_row["分類"] = "知力判定";
                // The base row holds IQ for each pattern as a -1 row with every check on.
                iq_row["NUMBER"] = -1;
                iq_row["タイトル"] = "知力";
                iq_row["VIEW_GENRE"] = 1;
                for (int i = 0; i < status_count; i++)
                {
                    iq_row["チェック" + i] = true;
                    double value = ary_battle_data_status_pattern[i].IQ;
                    iq_row["ボーナス" + i] = value;
                    iq_row["値" + i] = "" + value;
                }
                dtBattleData.Rows.Add(iq_row);
                // The combined "視覚/聴覚/嗅覚" group only adds feature rows; each other group gets its
                // sum row after its features. A feature row's 分類 comes from the master 種別, not
                // from this loop's group.
                string[] genries = new string[] { "視覚/聴覚/嗅覚", "視覚", "聴覚", "嗅覚", "意思", "恐怖", "妖術抵抗" };
                foreach (string genre in genries)
                {
                    foreach (DataRow row in BattleDataCustomizeHash2Array(hshFeatureGroup, genre))
                    {
                        // Features without a master 知力判定 row are skipped. The value is ボーナス+ + レベル
                        // × レベル*, so 2, 3 and 1 give 5, shown " +5".
                        DataRow iq_check_source = character.GetMasterRow1("知力判定", row["特徴名"] + "");
                        if (iq_check_source != null)
                        {
                            DataRow new_row = dtBattleData.NewRow();
                            new_row["ジャンル"] = "特徴";
                            new_row["NUMBER"] = (int)row["FEATURE_NUMBER"];
                            new_row["分類"] = iq_check_source["種別"] + "";
                            new_row["タイトル"] = row["個別名"] + "";
                            new_row["VIEW_GENRE"] = 1;
                            int value = (int)iq_check_source["ボーナス+"] + (int)row["レベル"] * (int)iq_check_source["レベル*"];

                            string[] customizes = GetBattleDataAccessibilityCustomize(hshCustomizeScene, row["特徴ジャンル"] + "", (int)row["FEATURE_NUMBER"]);
                            // A feature with no boosts and no master note becomes a -1 row, which
                            // is always checked and read-only in the grid; any other feature takes
                            // its checks from stored usage. 固定補足 joins the master note and the
                            // boost lines with line breaks.
                            if (customizes.Length == 0 && iq_check_source["補足"] + "" == "") new_row["NUMBER"] = -1;
                            new_row["固定補足"] = iq_check_source["補足"] + "";
                            if (customizes.Length > 0)
                            {
                                if (new_row["固定補足"] + "" != "") new_row["固定補足"] = new_row["固定補足"] + "\r\n";
                                new_row["固定補足"] = new_row["固定補足"] + string.Join("\r\n", customizes);
                            }
                            new_row["補足"] = new_row["固定補足"];
                            for (int i = 0; i < status_count; i++)
                            {
                                bool check = (int)new_row["NUMBER"] < 0 ? true : character.GetCanUseBattleData("特徴", (int)row["FEATURE_NUMBER"], i, "");
                                new_row["チェック" + i] = check;
                                // Values above 200 show 自動成功 and values of -200 or less show 不可.
                                // 200 itself still shows " +200", and 0 shows an empty string.
                                if (value > 200) 
                                {
                                    new_row["値" + i] = "自動成功";
                                }
                                else if (value <= -200)
                                {
                                    new_row["値" + i] = "不可";
                                }
                                else 
                                {
                                    string v = "";
                                    if (value != 0)
                                    {
                                        v += " " + (value >= 0 ? "+" + value : "" + value);
                                    }
                                    new_row["値" + i] = v;
                                }
                                new_row["ボーナス" + i] = value;
                            }
                            dtBattleData.Rows.Add(new_row);
                        }
                    }
                    // 妖術抵抗 gets two sum rows under the same 分類, with different titles.
                    if (genre != "視覚/聴覚/嗅覚")
                    {
                        switch (genre)
                        {
                            case "妖術抵抗":
                                AddIqCheckDataSumRow(genre, "知力抵抗", status_count);
                                AddIqCheckDataSumRow(genre, "生命抵抗", status_count);
                                break;
                            default:
                                AddIqCheckDataSumRow(genre, genre, status_count);
                                break;
                        }
                    }
                }
            }
            // The flag is cleared after the lock is released, and then the sum rows are filled by
            // UpdateIqCheckData4Genre.
            is_updating_iq_check = false;
            UpdateIqCheckData4Genre();
        }

        /// <summary>
        /// Adds a -2 sum row with every check on and no values; the values are filled in by a later
        /// recalculation.
        /// </summary>
        private void AddIqCheckDataSumRow(string genre, string title, int pattern_count)
        {
            DataRow new_row = dtBattleData.NewRow();
            new_row["分類"] = genre;
            new_row["タイトル"] = title + "判定値";
            new_row["NUMBER"] = -2;
            new_row["VIEW_GENRE"] = 1;
            for (int i = 0; i < pattern_count; i++)
            {
                new_row["チェック" + i] = true;
            }
            dtBattleData.Rows.Add(new_row);
        }
        #endregion
    }
}
