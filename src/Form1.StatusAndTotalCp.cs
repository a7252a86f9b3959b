/*
 * Form1 code for the status-pattern columns in tlpStatus and for the CP total list. New pattern
 * panels copy their layout from the previous pattern's controls, and deleting a pattern removes
 * the last column together with its 能力値 customization. Status changes set is_updated_status, and
 * tpStatus_Leave then rebuilds the skill and youjutsu grids once when the tab is left. CalcTotalCp
 * sums the section totals into lstTotalCp, colours the remainder and sets the caution label and
 * upload button; it does nothing while is_starting is set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GurpsCharacterGenerator {
    partial class Form1 : Form {
        //ステータスパターン（ステータスパネル１つに対応）を追加するメソッド
        private Panel CreateNewStatusPanel(GurpsStatus status,int status_value,GurpsStatus.STATUS_TYPE status_type,int status_number) {
            Panel new_pnl = new Panel();
            // The controls of pattern status_number-1 for the same status type must already exist,
            // because they serve as the template.
            Panel src_pnl = (Panel)FindControl(tlpStatus,"pnlStatus" + status_type.ToString() + (status_number - 1));
            new_pnl.Name = "pnlStatus" +status_type.ToString() + status_number;
            new_pnl.Anchor = src_pnl.Anchor;
            new_pnl.Size = src_pnl.Size;

            //数値（NumericUpDown）
            NumericUpDown new_nud = new NumericUpDown();
            NumericUpDown src_nud = (NumericUpDown)FindControl(tlpStatus,"nudStatus" + status_type.ToString() + (status_number - 1));
            new_nud.Name = "nudStatus" + status_type.ToString() + status_number;
            new_nud.Minimum = src_nud.Minimum;
            new_nud.Increment = src_nud.Increment;
            new_nud.Maximum = src_nud.Maximum;
            new_nud.TextAlign = src_nud.TextAlign;
            // Value is set before ValueChanged is hooked, so the initial value does not trigger a
            // recalculation.
            new_nud.Value = status_value;//状態値
            new_nud.Tag = src_nud.Tag;
            new_nud.Size = src_nud.Size;
            new_nud.Font = src_nud.Font;
            new_nud.Location = src_nud.Location;
            // ST uses a separate handler from DX, IQ and HT.
            if(status_type == GurpsStatus.STATUS_TYPE.ST){
                new_nud.ValueChanged += new EventHandler(nudStatusST0_ValueChanged);
            } else {
                new_nud.ValueChanged += new EventHandler(nudStatus_ValueChanged);
            }
            new_pnl.Controls.Add(new_nud);

            //CP表示ラベル
            Label new_lbl = new Label();
            // The label layout is always copied from lblStatusDX0, whatever the status type.
            CopyLabel(lblStatusDX0,new_lbl);
            new_lbl.Name = "lblStatus" + status_type.ToString() + status_number;
            new_lbl.Text = status.GetStatusCP(status_type) + "cp";
            new_pnl.Controls.Add(new_lbl);

            // Marks the skill grids for rebuilding on tab leave and allows deletion now that more
            // than one pattern exists.
            is_updated_status = true;
            btnDelStatusPattern.Enabled = true;
            return new_pnl;
        }
        //ラベルのコピー
        // アンカー・文字配置・サイズ・位置のみコピー
        private void CopyLabel(Label src,Label dst) {
            // Only anchor, alignment, size and location are copied. Font, colours and text are
            // left as they are.
            dst.Anchor = src.Anchor;
            dst.TextAlign = src.TextAlign;
            dst.Size = src.Size;
            dst.Location = src.Location;
        }

        //パターン名変更処理
        private void txtStatusTitle_TextChanged(object sender,EventArgs e) {
            TextBox txt = (TextBox)sender;
            // The Tag holds the pattern index, and a non-numeric Tag maps to 0.
            int status_pattern = commonRegex.regex.ToInt("" + txt.Tag,0);
            if(status_pattern >= 0) {
                character.GetStatusPattern(status_pattern).status_title = txt.Text;
                UpdateStatusCustomizeGrid();
            }
        }

        //パターンを削除するボタン
        private void btnDelStatusPattern_Click(object sender,EventArgs e) {
            // At least one pattern is always kept. The last tlpStatus column is treated as the
            // last pattern's column.
            if(character.GetStatusPatternCount() > 1) {
                // The table is hidden during removal and shown again after the column count drops.
                tlpStatus.Visible = false;
                character.RemoveStatusPattern();
                int status_pattern = tlpStatus.ColumnCount - 1;
                int y;
                Control cnt;
                for(y = 0;y < tlpStatus.RowCount;y++) {
                    cnt = tlpStatus.GetControlFromPosition(status_pattern,y);
                    if(cnt != null) {
                        RemoveChildControls(cnt);
                        tlpStatus.Controls.Remove(cnt);
                        cnt.Dispose();
                    }
                }
                tlpStatus.ColumnCount--;
                // The customization index is the column index minus one. For example, with
                // ColumnCount 4, column 3 is cleared and customization 2 is removed.
                character.RemoveCustomize("能力値",status_pattern - 1);
                tlpStatus.Visible = true;
                character.ReCalcAllStatusCp();
                CalcTotalCp();
                UpdateStatusCustomizeGrid();
                rebuild_battle_data = true;
                is_updated_status = true;
            }
            // The button is disabled once only one pattern remains.
            if(character.GetStatusPatternCount() <= 1) {
                btnDelStatusPattern.Enabled = false;
            }
        }
        //Controlに紐づいたControlを全削除する
        private void RemoveChildControls(Control cnt) {
            // Children are disposed depth-first, so grandchildren go before their parent.
            foreach (Control child_cnt in cnt.Controls) {
                if(child_cnt.HasChildren == true) {
                    RemoveChildControls(child_cnt);
                }
                cnt.Controls.Remove(child_cnt);
                child_cnt.Dispose();
            }
        }

        //巨大化縮小のパターン特殊効果
        private void dgStatusCustomize_CellContentClick(object sender,DataGridViewCellEventArgs e) {
            DataGridView dg = (DataGridView)sender;
            if(e.RowIndex >= 0 && dg.Columns[e.ColumnIndex].Name == "Button") {
                // Customize row r maps to pattern r+1, so pattern 0 has no row.
                int status_number = e.RowIndex + 1;
                OpenStatusCustomizeEditForm(status_number);
            }
        }
        private void dgStatusCustomize_CellDoubleClick(object sender,DataGridViewCellEventArgs e) {
            DataGridView dg = (DataGridView)sender;
            if(e.RowIndex >= 0) {
                int status_number = e.RowIndex + 1;
                OpenStatusCustomizeEditForm(status_number);
            }
        }
        /// <summary>
        /// After the form closes, status cp is recalculated and the four cp labels of that pattern
        /// are refreshed before the totals.
        /// </summary>
        private void OpenStatusCustomizeEditForm(int status_number) {
            OpenStatusCustomizeForm(status_number,false);
            character.ReCalcAllStatusCp();
            GurpsStatus.STATUS_TYPE[] type_list = new GurpsStatus.STATUS_TYPE[]{ GurpsStatus.STATUS_TYPE.ST,GurpsStatus.STATUS_TYPE.DX,GurpsStatus.STATUS_TYPE.IQ,GurpsStatus.STATUS_TYPE.HT };
            Label lbl;
            foreach (GurpsStatus.STATUS_TYPE type in type_list) {
                lbl = (Label)FindControl(tlpStatus,"lblStatus" + type.ToString() + status_number);
                lbl.Text = character.GetStatusPattern(status_number).GetStatusCP(type) + "cp";
            }
            CalcTotalCp();
        }
        //ステータス画面から離れた時の処理
        private void tpStatus_Leave(object sender,EventArgs e) {
            // Both grids are rebuilt only if something changed, and the flag is cleared either
            // way.
            if(is_updated_status == true) {
                InitializeSkillGrid();
                InitializeYoujutsuGrid();
            }
            is_updated_status = false;
        }
        //巨大縮小の特殊効果-変更
        private void dgStatusCustomize_CellValueChanged(object sender,DataGridViewCellEventArgs e) {
            if(is_starting == true) return;
            DataGridView dg = (DataGridView)sender;
            // Only editable columns on data rows are applied, and the cell value is read as a
            // bool. Row r maps to pattern r+1.
            if(dg.Columns[e.ColumnIndex].ReadOnly == false && e.RowIndex >= 0) {
                int status_number = e.RowIndex + 1;
                character.SetCanUseBattleData("巨大縮小",status_number,0,(bool)dg[e.ColumnIndex,e.RowIndex].Value);
                character.SetMinimumLevel2Status(status_number);
                UpdateBaseDamage(status_number);
            }
            // This is set even when the edit was ignored.
            is_updated_status = true;
        }

        //3章cp計算
        private void CalcTotalCp() {
            if(is_starting == true) return;
            // A double is used because total_skill_cp is a double.
            double total_value = 0;
            //ステータスＣＰ
            int total_status_cp = 0;
            for(int n = 0;n < character.GetStatusPatternCount();n++) {
                GurpsStatus_Youma status = character.GetStatusPattern(n);
                total_status_cp += status.TotalCp;
            }
            //ハンデ計算
            int minus_cp = 0;
            // Only pattern 0's statuses at 7 or below add to minus_cp. Negative features, weak
            // points and the human-face minus total are added later for the -100 check.
            GurpsStatus_Youma youma = character.GetStatusPattern(0);
            foreach (GurpsStatus.STATUS_TYPE st in GurpsStatus.GetAllStatusType()) {
                if(youma.GetStatus(st) <= 7) {
                    minus_cp += youma.GetStatusCP(st);
                }
            }

            //合計値
            total_value += total_status_cp;UpdateTotalCpCell((int)TOTAL_CP_ROW.STATUS,total_status_cp);
            total_value += feature_cp_plus;UpdateTotalCpCell((int)TOTAL_CP_ROW.FEATURE_PLUS,feature_cp_plus);
            total_value += feature_cp_minus;UpdateTotalCpCell((int)TOTAL_CP_ROW.FEATURE_MINUS,feature_cp_minus);
            minus_cp += feature_cp_minus;
            total_value += character.TotalQuirksCP;UpdateTotalCpCell((int)TOTAL_CP_ROW.QUIRKS,character.TotalQuirksCP);
            total_value += total_skill_cp;UpdateTotalCpCell((int)TOTAL_CP_ROW.SKILL,total_skill_cp);
            total_value += youryoku_cp;UpdateTotalCpCell((int)TOTAL_CP_ROW.YOURYOKU,youryoku_cp);
            total_value += total_youjutsu_cp;UpdateTotalCpCell((int)TOTAL_CP_ROW.YOUJUTSU,total_youjutsu_cp);
            total_value += weakpoint_cp;UpdateTotalCpCell((int)TOTAL_CP_ROW.WEAKPOINT,weakpoint_cp);
            minus_cp += weakpoint_cp;

            //人間としての顔
            total_value += total_human_face_cp;UpdateTotalCpCell((int)TOTAL_CP_ROW.HUMAN_FACE,total_human_face_cp);
            minus_cp += total_human_face_minus_cp;

            //合計
            UpdateTotalCpCell((int)TOTAL_CP_ROW.TOTAL,total_value);

            //残りＣＰ
            double remain = (int)nudTotalCP.Value - total_value;
            if(remain >= 0) {
                lstTotalCp.Items[(int)TOTAL_CP_ROW.REMAIN].ForeColor = System.Drawing.Color.Black;
            } else {
                lstTotalCp.Items[(int)TOTAL_CP_ROW.REMAIN].ForeColor = System.Drawing.Color.Red;
            }
            UpdateTotalCpCell((int)TOTAL_CP_ROW.REMAIN,remain);
            // Checks run in priority order: a blank name (spaces removed) disables upload, then
            // minus_cp below -100, then CP overrun. The last two only warn. For example, with
            // minus_cp -110 and an overrun, only the -100 message appears.
            if(txtCharacterName.Text.Replace(" ","") == "") {
                lblCautionAll.Text = "キャラクター名を決めてください";
                lblCautionAll.Visible = true;
                btnUpload2Server.Enabled = false;
            } else if(minus_cp < -100) {
                lblCautionAll.Text =
                     "マイナス特徴の合計が-100CPを越えています。" + "\r\n"
                    +"現在 " + minus_cp + " cp";
                lblCautionAll.Visible = true;
                btnUpload2Server.Enabled = true;
            }else if ((int)nudTotalCP.Value < total_value ) {
                lblCautionAll.Text = "ＣＰがオーバーしています";
                lblCautionAll.Visible = true;
                btnUpload2Server.Enabled = true;
            } else {
                lblCautionAll.Visible = false;
                btnUpload2Server.Enabled = true;
            }
        }

        //CP計算の値更新
        private void UpdateTotalCpCell(int row_index,double value) {
            // The value is formatted with one decimal, and ".0" is replaced by two spaces so whole
            // numbers stay aligned. For example, 12.0 gives "12  cp" while 12.5 stays "12.5cp".
            lstTotalCp.Items[row_index].SubItems[1].Text = commonRegex.regex.replace(value.ToString("0.0cp"),"\\.0","  ");
        }
        //CP計算表の選択を無効にする処理
        private void lstTotalCp_ItemSelectionChanged(object sender,ListViewItemSelectionChangedEventArgs e) {
            // Any selection is cancelled at once, so the list works as a display only.
            if(e.IsSelected == true) {
                e.Item.Selected = false;
            }
        }
        //キャラクター作成ＣＰ数の変更
        private void nudTotalCP_ValueChanged(object sender,EventArgs e) {
            // The new budget is stored on the character before the remainder is recomputed.
            character.TotalCP = (int)nudTotalCP.Value;
            CalcTotalCp();
        }
        //キャラクター名の変更
        private void txtCharacterName_TextChanged(object sender,EventArgs e) {
            // Recalculation is skipped during startup because it also sets the caution shown for a
            // blank name.
            if(is_starting == true) return;
            CalcTotalCp();
        }
    }
}
