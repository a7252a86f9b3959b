/*
 * Keeps the character's youjutsu list, its "human face" features and the battle-data grid in sync
 * with the `character` object. Each click, double-click or combo change first changes `character`,
 * or opens an editor form that does. A refresh method then rebuilds the grid table or combo
 * selections from `character` and calls `CalcTotalCp`. The shared fields are `dtGridYoujutsu` and
 * `aryYoujutsuStatusIndex`, filled by `InitializeYoujutsuGrid` before `UpdateYoujutsuGrid` reads
 * them, and the running totals `total_youjutsu_cp` and `total_human_face_cp`. `SetupComboBox` must
 * bind each combo before `UpdateHumanFace` or `SaveHumanFaceData` read it. The flags
 * `is_starting`, `is_updating_human_face` and `isUpdatingBattleData` stop saves and nested
 * refreshes, and `rebuild_battle_data` tells `initializeBattleData` that the youjutsu grid
 * changed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Web;



namespace GurpsCharacterGenerator
{
    public partial class Form1 : Form
    {
        private void btnRemoveSkill_Click(object sender, EventArgs e)
        {
            // The row to remove comes from the first selected cell's owning row, or else from the
            // first selected row; with no selection nothing is removed.
            DataGridViewRow dgvr = null;
            if (dgSkill.SelectedCells.Count > 0)
            {
                dgvr = dgSkill.SelectedCells[0].OwningRow;
            }
            else if (dgSkill.SelectedRows.Count > 0)
            {
                dgvr = dgSkill.SelectedRows[0];
            }
            if (dgvr != null)
            {
                DataRowView dtv = (DataRowView) dgvr.DataBoundItem;

                // The skill-name cell can hold extra text after a line break. The pattern strips
                // the line break and what follows, so a cell like "name\r\nnote" passes just
                // "name" to RemoveSkill.
                skill_form.RemoveSkill(commonRegex.regex.replace(dtv["技能名"]+"", "\r\n.+", ""));
                // The grid is rebuilt from the character's skills so the removed row disappears.
                UpdateSkillGrid(null);
            }
        }

        private void btnAddYoujutsu_Click(object sender, EventArgs e)
        {
            // The selection form is shown modelessly, so a second click while it is open would
            // show it twice; returning here avoids that.
            if (select_youjutsu_form.Visible) { 
                return;//重複表示の排除
            }
            // The selection form is re-initialized on every opening before it is centred over this
            // form.
            select_youjutsu_form.Initialize();
            this.ShowForm2CenterParent(select_youjutsu_form, 30);
        }

        private void dgYoujutsu_CellYoujutsuDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            // A double-click on the column header row gives RowIndex -1 and is ignored.
            if (e.RowIndex >= 0)
            {
                DialogResult result = DialogResult.None;
                try
                {
                    DataGridViewRow dgvr = dg.Rows[e.RowIndex];
                    DataRowView dtv = (DataRowView)dgvr.DataBoundItem;
                    // A double-click on column 2 opens the customization editor. Any other column
                    // opens the youjutsu editor for that SKILL_NUMBER.
                    if (e.ColumnIndex == 2)
                    {
                        CustomizeForm f = new CustomizeForm(this, "妖術", (int)dtv["SKILL_NUMBER"], dtv["妖術名"] + "");
                        // The main form is hidden and the customization form takes its exact
                        // bounds. When the dialog closes, its final position and size are copied
                        // back, so the window seems to stay in place even if the user moved or
                        // resized it.
                        this.Visible = false;
                        f.Location = this.Location;
                        f.Size = this.Size;
                        f.StartPosition = FormStartPosition.Manual;
                        result = f.ShowDialog();
                        this.Location = f.Location;
                        this.Size = f.Size;
                        this.Visible = true;
                    }
                    else
                    { 
                        EditYoujutsuForm f=new EditYoujutsuForm(this);
                        f.Setup((int)dtv["SKILL_NUMBER"]);
                        result = f.ShowDialog();
                    }
                }
                finally
                {
                    // The grid is rebuilt only when an editor closed with OK; a cancelled or
                    // failed dialog leaves the grid as it was.
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        UpdateYoujutsuGrid();
                    }
                }
            }
        }

        private void dgYoujutsu_SelectionChanged(object sender, EventArgs e)
        {
            DataGridView dg = (DataGridView)sender;
            // The remove button is enabled only while at least one cell or row is selected, which
            // matches the lookup btnRemoveYoujutsu_Click uses.
            this.btnRemoveYoujutsu.Enabled=(dg.SelectedCells.Count > 0 || dg.SelectedRows.Count > 0);
        }

        private void btnRemoveYoujutsu_Click(object sender, EventArgs e)
        {
            DataGridView dg = this.dgYoujutsu;
            DataRowView dtv = null;
            if (dg.SelectedCells.Count > 0)
            {
                // The bound row is found through the selected cell's row index and read for
                // SKILL_NUMBER, the key passed to RemoveYoujutsu.
                dtv = (DataRowView)dg.Rows[dg.SelectedCells[0].RowIndex].DataBoundItem;
            }
            else if (dg.SelectedRows.Count > 0)
            {
                dtv = (DataRowView)dg.SelectedRows[0].DataBoundItem;
            }
            if (dtv != null)
            {
                character.RemoveYoujutsu((int)dtv["SKILL_NUMBER"],character.GetStatusPattern(-1));
                UpdateYoujutsuGrid();
                // After removal the selection form re-runs CheckYoujutsuChainAll, so its state
                // matches the character's shortened youjutsu list.
                select_youjutsu_form.CheckYoujutsuChainAll();
            }
        }

        /// <summary>
        /// 初期技能表
        /// </summary>
        internal void InitializeYoujutsuGrid()
        {
            // Collects the status-pattern indices whose DX or IQ differ from the previous pattern;
            // index 0 is always kept. For example, patterns with (DX, IQ) of (10,12), (10,12) and
            // (11,12) give [0, 2]. Only neighbouring patterns are compared.
            Queue<int> q=new Queue<int>();
            for (int i = 0; i < character.GetStatusPatternCount(); i++)
            {
                if (i > 0)
                {
                    GurpsStatus s1 = character.GetStatusPattern(i);
                    GurpsStatus s0 = character.GetStatusPattern(i-1);
                    if (s0.DX == s1.DX && s0.IQ == s1.IQ) 
                    { 
                        continue;
                    }
                }
                q.Enqueue(i);
            }
            // UpdateYoujutsuGrid walks only these indices when listing skill levels per status
            // pattern.
            aryYoujutsuStatusIndex= q.ToArray();

            // The backing table is recreated only when the grid's column count differs from the
            // pattern count plus 5; otherwise the existing table is reused.
            if (dgYoujutsu.Columns.Count != character.GetStatusPatternCount() + 5)
            {
                dtGridYoujutsu = new DataTable();
                dtGridYoujutsu.Columns.Add("妖術名", typeof(string));
                dtGridYoujutsu.Columns.Add("表示名", typeof(string));
                dtGridYoujutsu.Columns.Add("表示文", typeof(string));
                // SKILL_NUMBER is the key used by the double-click, remove and customization
                // lookups.
                dtGridYoujutsu.Columns.Add("SKILL_NUMBER", typeof(int)).DefaultValue=0;
                dtGridYoujutsu.Columns.Add("威力レベル", typeof(string));
                dtGridYoujutsu.Columns.Add("特徴ジャンル", typeof(string));
                dtGridYoujutsu.Columns.Add("精度ＣＰ", typeof(string));
                // 合計ＣＰ is typed double because UpdateYoujutsuGrid copies the character's double
                // total straight into it.
                dtGridYoujutsu.Columns.Add("合計ＣＰ", typeof(double)).DefaultValue=0;

            }
            // The grid is filled at once so it reflects the current character after
            // initialization.
            this.UpdateYoujutsuGrid();
        }




        private void UpdateYoujutsuGrid()
        {
            // The grid is detached while its table is cleared and refilled, then rebound once the
            // table is complete.
            this.dgYoujutsu.DataSource = null;
            dtGridYoujutsu.Rows.Clear();
            // The total is re-summed from scratch on each rebuild, so removed youjutsu no longer
            // count.
            total_youjutsu_cp = 0;
            DataTable dt = dtGridYoujutsu;
            DataView dv = new DataView(character.GetYoujutsuTable());
            // Sorting by SKILL_NUMBER fixes the display order, whatever order the character's
            // table holds its rows in.
            dv.Sort = "SKILL_NUMBER";
            foreach (DataRowView drv in dv)
            {
                double cp = (double)drv["合計ＣＰ"];
                total_youjutsu_cp += cp;

                DataRow dr = dt.NewRow();
                dr["妖術名"] = drv["妖術名"];
                // When the individual name differs from the base name, both are shown. For
                // example, 個別名 "A" and 妖術名 "B" display as "A\r\n（B）".
                if (drv["個別名"] + "" != drv["妖術名"] + "")
                {
                    dr["表示名"] = TabDatabase.ReplaceHtml2Text(drv["個別名"] + "\r\n（" + drv["妖術名"] + "）",false);
                }
                else
                { 	
                    dr["表示名"] = TabDatabase.ReplaceHtml2Text(drv["個別名"],false);
                }
                // The supplement text and the customization text are joined by a line break only
                // when the supplement is non-empty, so no blank first line appears.
                string hyouji=drv["表示補足文"]+"";
                string customize = character.GetCustomizeString("妖術", (int)drv["SKILL_NUMBER"]);
                if (hyouji != "")
                {
                    hyouji += "\r\n";
                }
                hyouji += customize;
                dr["表示文"] = TabDatabase.ReplaceHtml2Text(hyouji, false);
                dr["合計ＣＰ"] = cp;
                dr["SKILL_NUMBER"] = drv["SKILL_NUMBER"];
                // Builds the power cell, for example "Lv3\r\n(15cp)" from level 3 and 15 CP.
                dr["威力レベル"] = "Lv" + drv["威力レベル"] + "\r\n(" + drv["威力ＣＰ"] + "cp)";
                string suffix = "";
                int last_skill_lv=0;
                int level_count=0;
                // Adds one line for each distinct DX/IQ pattern whose skill level differs from the
                // last line added. last_skill_lv starts at 0, so a level of 0 on the first pattern
                // adds no line. For example, levels 12, 12, 13 give two lines and level_count 2.
                foreach(int si in aryYoujutsuStatusIndex){
                    GurpsStatus status = character.GetStatusPattern(si);
                    int skill_lv = character.GetYoujutsuSkillLevel(drv.Row, status);

                    if (last_skill_lv != skill_lv )
                    {
                        GurpsStatus.STATUS_TYPE type = character.GetYoujutsuSkillStatus(drv.Row["妖術名"] + "");
                        suffix += "Lv" + skill_lv + " (" + type.ToString() + status.GetStatus(type) + ")" + "\r\n";
                        last_skill_lv = skill_lv;
                        level_count++;
                    }
                }
                // When every pattern gives the same level, the per-status detail is dropped and
                // only "Lv" plus the level from pattern 0 is shown. If no line was added, suffix
                // stays empty.
                if (level_count == 1)
                {
                    GurpsStatus status = character.GetStatusPattern(0);
                    int skill_lv = character.GetYoujutsuSkillLevel(drv.Row, status);
                    GurpsStatus.STATUS_TYPE type = character.GetYoujutsuSkillStatus(drv.Row["妖術名"] + "");
                    suffix = "Lv" + skill_lv + "\r\n";
                }

                // Produces cells such as "Lv12\r\n(4cp)", with the accuracy CP on the last line.
                dr["精度ＣＰ"] = suffix +"("+ drv["精度ＣＰ"] + "cp)" ;
                dt.Rows.Add(dr);
            }
            this.dgYoujutsu.DataSource = dtGridYoujutsu;
            this.dgYoujutsu.AutoResizeRows();

            // Marks the battle data as stale, so initializeBattleData rebuilds it the next time it
            // runs.
            rebuild_battle_data = true;
            // CalcTotalCp runs after total_youjutsu_cp has been re-summed for the current list.
            CalcTotalCp();
            // The current cell is cleared after rebinding.
            this.dgYoujutsu.CurrentCell = null;
        }

        private void tpYoujutsu_Leave(object sender, EventArgs e)
        {
            // The modeless selection form is hidden when the youjutsu tab loses focus.
            this.select_youjutsu_form.Hide();
        }

        /// <summary>
        /// 人間面の選択肢初期化
        /// </summary>
        private void initializeHumanFace()
        {
            // The human-face combos are only bound for non-human characters. UpdateHumanFace still
            // runs for everyone, because it also fills the text fields shared by both kinds.
            if (!IS_HUMAN_CHARACTER)
            {
                SetupComboBox(cmbMimoto, "身元");
                SetupComboBox(cmbKoseki, "戸籍");
                SetupComboBox(cmbWagaya, "我が家");
                SetupComboBox(cmbZaisan, "財産レベル");
                SetupComboBox(cmbYoubou, "容貌");
                SetupComboBox(cmbYoukaiNetwork, "妖怪ネットワーク");
                SetupComboBox(cmbNingenTaido, "人間に対する態度");
            }
            UpdateHumanFace();
        }
        private void SetupComboBox(ComboBox cmb, string feature_name)
        {
            // The master 特徴 row supplies the feature's level type and name, used to look up its
            // level options.
            DataRow dr = character.GetMasterRow1("特徴", feature_name);
            DataTable dt = new DataTable();
            dt.Columns.Add("text", typeof(string));
            dt.Columns.Add("cp", typeof(double)).DefaultValue = 0;
            dt.Columns.Add("基本ＣＰ", typeof(double)).DefaultValue = 0;
            dt.Columns.Add("no", typeof(int)).DefaultValue = 0;
            dt.Columns.Add("分類名", typeof(string));
            // The frequency columns default to 1 and the GM-check level to 0, so rows added
            // without them get neutral values.
            dt.Columns.Add("頻度*", typeof(int)).DefaultValue = 1;
            dt.Columns.Add("頻度/", typeof(int)).DefaultValue = 1;
            dt.Columns.Add("ＧＭ確認レベル", typeof(int)).DefaultValue = 0;
            dt.Columns.Add("補足", typeof(string));
            // Only level type 2 fills the combo. Any other type, or a feature with no level rows,
            // leaves the combo without a DataSource.
            switch ((int)dr["レベル種別"])
            {
            case 2:
                DataRow[] level_rows = character.GetMasterRowAll("特徴レベル", dr["特徴名"] + "");
                if (level_rows.Length > 0)
                {
                    foreach (DataRow level_row in level_rows)
                    {
                        DataRow new_row = dt.NewRow();
                        double cp = (double)(level_row["ＣＰ／レベル"]);
                        // 基本ＣＰ and cp start equal. UpdateComboBoxParent later lowers cp by any
                        // parent discount while keeping 基本ＣＰ as the base.
                        new_row["基本ＣＰ"] = cp;
                        new_row["cp"] = cp;
                        new_row["分類名"] = (level_row["特徴レベル名"]);
                        // The display text looks like "(5cp) level name".
                        new_row["text"] = "(" + cp + "cp) " + level_row["特徴レベル名"];
                        new_row["no"] = level_row["特徴レベル"];
                        new_row["ＧＭ確認レベル"] = level_row["ＧＭ確認レベル"];
                        dt.Rows.Add(new_row);
                    }
                    // Options are ordered by level number, and the combo is bound to the DataView,
                    // which UpdateComboBoxParent casts DataSource back to.
                    dt.DefaultView.Sort = "no";
                    cmb.DataSource = dt.DefaultView;
                    cmb.DisplayMember = "text";
                }
                break;
            }
        }

        private void UpdateComboBoxParent(ComboBox cmb, string feature_name, Label lbl)
        {
            //---親の分類に含まれる子の特徴がある場合は、
            //---子の特徴に含まれる個別の特徴の分だけＣＰを引いておく
            DataRow dr = character.GetMasterRow1("特徴", feature_name);
            String feature_parent_names = "";
            int cp;
            {
                int pcp = 0;
                // Features whose name is the feature name with a leading full-width space are the
                // matching child entries. Their 包括ＣＰ values are summed after truncating each to
                // int, so 2.5 counts as 2. Only the bracketed parent name from the last such row
                // is kept.
                foreach (DataRow dr1 in character.GetFeature4Name("　" + feature_name,true))
                {
                    pcp += (int)(double)(dr1["包括ＣＰ"]);
                    feature_parent_names = commonRegex.regex.matchOnce(dr1["補足"] + "", "\\[(.+?)\\]に含まれる");
                }
                cp = pcp;
            }
            DataView dv = (DataView)cmb.DataSource;

            foreach (DataRowView dr1 in dv)
            {
                // Each option's cp and text are recomputed from its base. For example, a base of
                // 10 with a discount of 4 shows "(6cp) name".
                double new_cp = (double)dr1["基本ＣＰ"] - cp;
                dr1.Row["cp"] = new_cp;
                dr1.Row["補足"] = feature_parent_names;
                dr1.Row["text"] ="(" + new_cp + "cp) " + dr1["分類名"];
            }
            if (lbl != null)
            {
                // The label shows the discount and parent name only when there is a discount;
                // otherwise it is blanked.
                if (cp != 0)
                {
                    lbl.Text = "([" + feature_parent_names + "]に含まれる" + cp + "cp分割引)";
                }
                else
                {
                    lbl.Text = "";
                }
            }
        }

        private void UpdateHumanFace()
        {
            // SaveHumanFaceData calls this method, and setting combo indexes here can raise change
            // events that save again. The flag makes any nested call return at once.
            if (is_updating_human_face)
            {
                return;
            }
            is_updating_human_face = true;

            try
            {
                // Both flags start true, so for human characters the 戸籍年齢 field stays enabled
                // through IS_HUMAN_CHARACTER and the non-human block is skipped.
                bool mimoto_bool = true;
                bool parent_login_bool = true;

                if (!IS_HUMAN_CHARACTER)
                {
                    //変身している、分身している場合は、
                    mimoto_bool = character.GetFeature4Name("人間変身", false).Length > 0
                        || character.GetFeature4Name("分身", false).Length > 0;
                    // Without a transformation or clone feature, mimoto_bool can still become true
                    // through a 外見の印象 feature at level value 21, or through the youjutsu 化ける.
                    if (!mimoto_bool)
                    {
                        foreach (DataRow dr in character.GetFeature4Name("外見の印象", false))
                        {
                            if ((int)dr["レベル"] == 21)
                            {
                                mimoto_bool = true;
                                break;
                            }
                        }
                    }
                    if (!mimoto_bool)
                    {
                        if (character.GetYoujutsu("化ける", -1) != null)
                        {
                            mimoto_bool = true;
                        }
                    }

                    //身元
                    DataRow mimoto = UpdateComboBoxData(cmbMimoto, "身元", true);
                    // parent_login_bool is true only when a 身元 feature exists and its level is 2.
                    parent_login_bool = mimoto != null && (int)(mimoto["レベル"]) == 2;

                    //戸籍
                    UpdateComboBoxData(cmbKoseki, "戸籍", mimoto_bool && parent_login_bool);

                    //我が家
                    UpdateComboBoxData(cmbWagaya, "我が家", true, txtWagaya);

                    //財産レベル
                    UpdateComboBoxData(cmbZaisan, "財産レベル", true);

                    //容貌
                    UpdateComboBoxParent(cmbYoubou, "容貌", lblYoubouBonus);
                    // The parent discount is applied before the selection is made. When 容貌 is
                    // disabled, the zero-CP option is then picked from the discounted values.
                    UpdateComboBoxData(cmbYoubou, "容貌", mimoto_bool);

                    //妖怪ネットワーク、人間に対する態度
                    DataRow r = UpdateComboBoxData(cmbYoukaiNetwork, "妖怪ネットワーク", true);
                    UpdateComboBoxData(cmbNingenTaido, "人間に対する態度", true);
                    if (r != null)
                    {
                        txtYoukaiNetrowk.Text = r["補足"] + "";
                        // Bit 2 of 変更削除不可 marks the network feature as locked, so its note text
                        // cannot be edited.
                        txtYoukaiNetrowk.Enabled = (((int)r["変更削除不可"] & 2) == 0);
                    }

                    //職業
                    txtWorkingJob.Enabled = mimoto_bool && parent_login_bool;
                    this.txtWorkingJob.Text=character.GetCharacterInfomationString("職業");
                    #region 地位レベル
                    if (mimoto_bool && parent_login_bool)
                    {
                        DataRow[] drs = character.GetFeature4Name("地位レベル",true);
                        if (drs.Length > 0)
                        {
                            // A negative stored level is clamped to 0 in the feature row itself
                            // before it is shown.
                            drs[0]["レベル"] = Math.Max((int)(drs[0]["レベル"] ), 0);
                            nudChiiLevel.Value = (int)(drs[0]["レベル"] );
                        }
                        nudChiiLevel.Enabled = true;
                    }
                    else
                    {
                        // When the status level is not editable, it shows -1 if mimoto_bool holds
                        // without parent_login_bool, and 0 otherwise.
                        nudChiiLevel.Value = mimoto_bool && !parent_login_bool ? -1 : 0;
                        nudChiiLevel.Enabled = false;
                    }
                    #endregion
                }
                //セリフ等
                this.txtSerifu1.Text = character.GetCharacterInfomationString("一人称");
                this.txtSerifu2.Text = character.GetCharacterInfomationString("二人称");
                this.txtSerifu3.Text = character.GetCharacterInfomationString("三人称");
                this.txtBornArea.Text = character.GetCharacterInfomationString("出身地");
                this.txtBornTime.Text = character.GetCharacterInfomationString("出生時期");
                this.txtKosekiAge.Text = character.GetCharacterInfomationString("戸籍年齢");
                // Registered age is editable for human characters, or when both flags hold and a
                // 戸籍 option past the first is selected.
                this.txtKosekiAge.Enabled = IS_HUMAN_CHARACTER || (mimoto_bool && parent_login_bool && cmbKoseki.SelectedIndex > 0);
                this.txtCharacterMemo.Text = character.GetCharacterInfomationString("キャラ紹介");

            }finally{
                // The flag is reset in finally, so an exception during the refresh does not leave
                // every later refresh blocked.
                is_updating_human_face = false;
            }
        }

        private DataRow UpdateComboBoxData(ComboBox cmb, string feature_name, bool enable, TextBox txt = null)
        {
            // A character without the feature keeps type_no 0, so the option numbered 0 is
            // selected if one exists.
            int type_no = 0;
            DataRow[] drs = character.GetFeature4Name(feature_name,true);
            DataRow main_data=null;
            if (drs.Length > 0)
            {
                main_data = drs[0];
                type_no = (int)main_data["レベル"];
                if (txt != null)
                {
                    txt.Text = "" + main_data["補足"];
                }
            }
            if (enable)
            {
                // Selects the option whose level number matches the character's feature; if none
                // matches, the previous selection stays.
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    if ((int)(((DataRowView)cmb.Items[i])["no"]) == type_no)
                    {
                        cmb.SelectedIndex = i;
                        break;
                    }
                }
            }
            else
            {
                // A disabled combo is forced to the first option whose cp is exactly 0, which
                // makes the feature cost nothing.
                for (int i = 0; i < cmb.Items.Count; i++)
                {
                    if ((double)(((DataRowView)cmb.Items[i])["cp"]) == 0)
                    {
                        cmb.SelectedIndex = i;
                        break;
                    }
                }
            }
            // A locked feature (bit 2 of 変更削除不可) disables the combo even when enable is true.
            if(main_data != null && ((int)main_data["変更削除不可"] & 2) > 0)
            {
                cmb.Enabled=false;
            }
            else
            {
                cmb.Enabled=enable;
            }
            return main_data;
        }
        private void SaveHumanFaceData()
        {
            // Saving is skipped while the form is starting, so populating controls does not write
            // back to the character.
            if (is_starting)
            {
                return;
            }

            if (!IS_HUMAN_CHARACTER)
            {
                // Both totals are rebuilt from zero. Each combo adds its truncated CP, and
                // negative results also collect in total_human_face_minus_cp through the ref
                // argument.
                total_human_face_cp = 0;
                total_human_face_minus_cp = 0;
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbMimoto, "身元", ref total_human_face_minus_cp);
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbKoseki, "戸籍", ref total_human_face_minus_cp);
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbWagaya, "我が家", ref total_human_face_minus_cp,txtWagaya.Text);
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbZaisan, "財産レベル", ref total_human_face_minus_cp);
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbYoubou, "容貌", ref total_human_face_minus_cp);
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbYoukaiNetwork, "妖怪ネットワーク", ref total_human_face_minus_cp, this.txtYoukaiNetrowk.Text);
                total_human_face_cp += SaveHumanFaceDataComboBox(cmbNingenTaido, "人間に対する態度", ref total_human_face_minus_cp);
                #region 地位レベル
                {
                    string feature_name="地位レベル";
                    DataRow dr=null;
                    int chiiLevel = (int)(nudChiiLevel.Value);
                    DataRow[] drs = character.GetFeature4Name(feature_name,true);
                    if (drs.Length > 0)
                    {
                        dr = drs[0];
                        if ((int)(dr["レベル"]) != chiiLevel)
                        {
                            DataRow dr1 = character.GetMasterRow1("特徴", "地位レベル");
                            dr["cp"] = (int)(dr1["基準ＣＰ"]) + (double)(dr1["ＣＰ／レベル"]) * (int)(nudChiiLevel.Value);
                        }
                        dr["レベル"] = chiiLevel;
                    }
                    else
                    {
                        // A character without the status feature gets a new row at the chosen
                        // level.
                        dr = character.CreateNewFeatureRow(feature_name, chiiLevel);
                    }
                    // The base CP comes from the level table, and the parent discount is
                    // subtracted below. For example, a base of 10 and a discount of 5 give cp 5.
                    dr["基本ＣＰ"] = character.GetFeatureLevelCp(feature_name,chiiLevel);
                    dr["個別名"] = dr["特徴名"];
                    string feature_parent_names = "";
                    int pcp = 0;
                    double cp=(double)(dr["基本ＣＰ"]);
                    foreach (DataRow dr1 in character.GetFeature4Name("　" + feature_name,true))
                    {
                        pcp += (int)(double)(dr1["包括ＣＰ"]);
                        feature_parent_names = commonRegex.regex.matchOnce(dr1["補足"] + "", "\\[(.+?)\\]に含まれる");
                    }
                    dr["包括ＣＰ"] = pcp;
                    cp -= pcp;
                    dr["cp"] = cp;
                    if (pcp != 0)
                    {
                        // The discount note is stored only when a parent feature covers part of
                        // the cost.
                        dr["補足"] = ("[" + feature_parent_names + "]に含まれる(" + pcp + "cp分割引)");
                    }
                    else
                    {
                        dr["補足"] = ("");
                    }
                    // The display supplement reads, for example, "2レベル" for level 2.
                    dr["表示補足文"] = nudChiiLevel.Value+"レベル" ;
                    this.lblChiiLevelCp.Text = "(" + cp + "cp)";
                    // The totals take the cp truncated to int, matching how
                    // SaveHumanFaceDataComboBox returns its values.
                    this.total_human_face_cp += (int)cp;
                    if (cp < 0)
                    {
                        this.total_human_face_minus_cp += (int)cp;
                    }
                }
                #endregion
            }
            // These text fields are saved for human and non-human characters alike, always at
            // index 0.
            this.character.SetCharacterInfomation("職業", 0,this.txtWorkingJob.Text);
            this.character.SetCharacterInfomation("一人称", 0, this.txtSerifu1.Text);
            this.character.SetCharacterInfomation("二人称", 0, this.txtSerifu2.Text);
            this.character.SetCharacterInfomation("三人称", 0, this.txtSerifu3.Text);
            this.character.SetCharacterInfomation("出身地", 0, this.txtBornArea.Text);
            this.character.SetCharacterInfomation("出生時期", 0, this.txtBornTime.Text);
            this.character.SetCharacterInfomation("戸籍年齢", 0, this.txtKosekiAge.Text);
            this.character.SetCharacterInfomation("キャラ紹介", 0, this.txtCharacterMemo.Text);
            // The human-face controls are refreshed from the saved character and then the totals
            // are recomputed; the re-entry guard in UpdateHumanFace stops combo events from
            // looping back.
            UpdateHumanFace();
            CalcTotalCp();

        }

        private int SaveHumanFaceDataComboBox(ComboBox cmb,string feature_name,ref int minus_cp,string text="")
        {
            DataRow dr=null;
            // The selected option supplies both the level number and the base CP, so the combo
            // must have a selection.
            DataRowView drv = (DataRowView)cmb.SelectedItem;
            int type_no = (int)(drv["no"]);
            DataRow[] drs = character.GetFeature4Name(feature_name,true);
            if (drs.Length > 0)
            {
                dr = drs[0];
                // The first matching feature row takes the new level, and any further rows of the
                // same name are removed, so the character keeps one row per human-face feature.
                character.ChangeFeatureLevel(dr, type_no);
                for(int i=1;i<drs.Length;i++){
                    character.RemoveFeature(drs[i]["特徴ジャンル"] + "", (int)(drs[i]["FEATURE_NUMBER"]));
                }
            }
            else
            {
                dr = character.CreateNewFeatureRow(feature_name, type_no);
            }
            dr["基本ＣＰ"] = (double)(drv["基本ＣＰ"]);
            string feature_parent_names = "";
            int pcp = 0;
            foreach (DataRow dr1 in character.GetFeature4Name("　" + feature_name,true))
            {
                pcp += (int)(double)(dr1["包括ＣＰ"]);
                feature_parent_names = commonRegex.regex.matchOnce(dr1["補足"] + "", "\\[(.+?)\\]に含まれる");
            }
            dr["包括ＣＰ"] =pcp;
            // cp is the option's base minus the summed parent discount, computed the same way as
            // in UpdateComboBoxParent.
            double cp= (double)(dr["基本ＣＰ"])-pcp;
            dr["cp"] = cp;
            // With a discount, 補足 holds the discount note instead of the passed text. The text
            // still appears in 表示補足文.
            if (pcp != 0)
            {
                dr["補足"] = ("[" + feature_parent_names + "]に含まれる(" + pcp + "cp分割引)");
            }
            else
            {
                dr["補足"] = TabDatabase.ReplaceText2Html(text,false);
            }
            dr["個別名"] = dr["特徴名"];
            if (text != "")
            {
                // The display supplement is the option name, with the free text on a second line
                // when one is given.
                dr["表示補足文"] = TabDatabase.ReplaceText2Html(drv["分類名"] + "\r\n" + text,false);
            }
            else
            {
                dr["表示補足文"] = drv["分類名"] + "";
            }
            if (cp < 0)
            {
                minus_cp += (int)cp;
            }
            // The result is truncated to int, so -2.5 adds -2 to the totals.
            return (int)cp;
        }

     
        /// <summary>
        /// 人間面の作成
        /// </summary>
        private void cmbHumanFace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selection changes made while the form is starting are ignored; after that, any
            // change saves all human-face data.
            if (is_starting)
            {
                return;
            }
            SaveHumanFaceData();
        }

        private void lblHumanFace_DoubleClick(object sender, EventArgs e)
        {
            Label lbl=(Label)sender;
            DataRow[] drs;
            // The label's text doubles as the feature name. For 戸籍, 容貌 and 地位レベル, the editor is
            // skipped while the matching control is disabled.
            switch(lbl.Text){
                case "戸籍":
                    if (!this.cmbKoseki.Enabled)
                    { 
                        return;
                    }
                    break;
                case "容貌":
                    if (!this.cmbYoubou.Enabled)
                    {
                        return;
                    }
                    break;
                case "地位レベル":
                    if (!this.nudChiiLevel.Enabled)
                    {
                        return;
                    }
                    break;
            }
            DialogResult result = DialogResult.None;
            try
            {
                drs = character.GetFeature4Name(lbl .Text,true);
                if (drs.Length > 0)
                {
                    DataRow dr=drs[0];
                    // Bit 2 of 変更削除不可 blocks editing and names the feature with its full-width
                    // spaces removed.
                    if(((int)dr["変更削除不可"] & 2) > 0)
                    {
                        MessageBox.Show("[" + (dr["特徴名"] + "").Replace("　", "") + "]は変更を行えません");
                        return;
                    }

                    EditFeatureForm f = new EditFeatureForm(this);
                    // The dialog is shown only when Setup succeeds. When the character has no such
                    // feature, Setup is called with just the name instead.
                    if(f.Setup(dr["特徴ジャンル"] + "", (int)dr["FEATURE_NUMBER"]))
                    {
	                    result = f.ShowDialog();
                    }
                }
                else { 	
	                EditFeatureForm f = new EditFeatureForm(this);
	                if(f.Setup(lbl.Text))
	                {
	                    result = f.ShowDialog();
	                }
                }
            }
            finally {
                // Only on OK is the edited feature loaded into the controls and then saved back,
                // which rewrites CP and recomputes totals. Returns inside the try leave result
                // None, so they skip this.
                if (result == System.Windows.Forms.DialogResult.OK)                
                {
                    UpdateHumanFace();
                    SaveHumanFaceData();
                }
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        private void initializeBattleData()
        {
            // Nothing is rebuilt unless UpdateYoujutsuGrid or other code flagged the battle data
            // as stale.
            if(!rebuild_battle_data)
            { 
                return;
            }
            // Application.DoEvents below can dispatch events that call this method again on the
            // same thread. The lock does not stop that, but the flag makes the nested call return.
            if (isUpdatingBattleData) { return; }
            lock (this)
            {
                isUpdatingBattleData = true;
                Application.DoEvents();
                // Copies the current status patterns into an array that sizes and labels the
                // columns.
                this.ary_battle_data_status_pattern=new GurpsStatus_Youma[character.GetStatusPatternCount()];
                for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                {
                    ary_battle_data_status_pattern[i]=character.GetStatusPattern(i);
                }

                // The columns are rebuilt only when the grid does not have two columns per status
                // pattern plus one.
                if (this.dgBattleData.Columns.Count != character.GetStatusPatternCount() * 2 + 1)
                {
                    this.dtBattleData = character.CreateBattleDataTable(ary_battle_data_status_pattern.Length);
                    // Removes columns at index 1 until two remain, keeping the first and last
                    // columns.
                    while (dgBattleData.Columns.Count > 2)
                    {
                        dgBattleData.Columns.RemoveAt(1);
                    }
                    for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
                    {
                        DataGridViewCheckBoxColumn dgc = new DataGridViewCheckBoxColumn();
                        dgc.Name = "チェック" + i;
                        dgc.DataPropertyName = "チェック" + i;
                        dgc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        dgc.Width = 30;
                        dgc.SortMode = DataGridViewColumnSortMode.NotSortable;
                        // Each check/value pair is inserted before the last column, so pattern i's
                        // check column sits at i*2+1 and its value column at i*2+2, as the header
                        // loop expects.
                        dgBattleData.Columns.Insert(dgBattleData.Columns.Count - 1, dgc);
                        DataGridViewTextBoxColumn dgc2 = new DataGridViewTextBoxColumn();
                        dgc2.Name = "値" + i;
                        dgc2.DataPropertyName = "値" + i;
                        dgc2.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        dgc2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dgc2.Width = 150;
                        dgc2.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        dgc2.ReadOnly = true;
                        dgc2.SortMode = DataGridViewColumnSortMode.NotSortable;
                        dgBattleData.Columns.Insert(dgBattleData.Columns.Count - 1, dgc2);
                    }
                    // Selection colours are set equal to the normal colours, so selected cells
                    // look unselected.
                    dgBattleData.DefaultCellStyle.SelectionBackColor = dgBattleData.DefaultCellStyle.BackColor;
                    dgBattleData.DefaultCellStyle.SelectionForeColor = dgBattleData.DefaultCellStyle.ForeColor;
                }
                for (int i = 0; i < this.ary_battle_data_status_pattern.Length; i++)
                {
                    GurpsStatus_Youma status = character.GetStatusPattern(i);
                    dgBattleData.Columns[i * 2 + 1].HeaderText = "";
                    dgBattleData.Columns[i * 2 + 2].HeaderText = status.status_title;
                }

                // The flag is cleared before UpdateBattleData runs, and the sum checkbox handler
                // is then called with null arguments to apply the checkbox's current state to the
                // rebuilt grid.
                isUpdatingBattleData = false;
                UpdateBattleData();
                chkViewBattleDataSum_CheckedChanged(null, null);
            }
        }
    }
}
