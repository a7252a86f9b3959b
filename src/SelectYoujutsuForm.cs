/*
 * Lets the user browse the spell master data, filtered by genre, and open an editor for a chosen
 * entry. The constructor copies the master TabDatabase into dtSelectYoujutsu and prepares an empty
 * clone, dtHaveYoujutsu, for spells the character already holds. Initialize must then be called to
 * pick the default genre and bind the grid. CheckYoujutsuChainAll rebuilds the held table and sets
 * each master row's OK flag from its prerequisites, which UpdateButton uses to block the editor.
 * Closing only hides the form unless exit is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace GurpsCharacterGenerator
{
    public class SelectYoujutsuForm : Form
    {
        private System.ComponentModel.IContainer components = null;
        private ListBox lstYoujutsuGenre;
        private Label lblCaution;
        private Button btnEnter;
        private Button btnClose;
        private DataGridView dgYoujutsuList;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private DataGridViewTextBoxColumn Column1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;

        Form1 parent_form;
        /// <summary>
        /// Suppresses the list and grid selection handlers while the constructor is still building
        /// tables.
        /// </summary>
        bool is_start = true;
        /// <summary>
        /// Held spells are keyed by their exact name in the character table; prerequisite checks
        /// look names up here.
        /// </summary>
        Hashtable hshHaveYoujutsu = new Hashtable();
        /// <summary>
        /// Master rows are stored under both the name and the name plus one space;
        /// CheckYoujutsuChainAll looks up the spaced form.
        /// </summary>
        Hashtable hshMasterYoujutsu = new Hashtable();
        DataTable dtSelectYoujutsu;
        DataTable dtHaveYoujutsu;
        DataView dvYoujutsu;
        /// <summary>
        /// While true, FormClosing cancels the close and only hides the form; exit clears it.
        /// </summary>
        bool is_close_cancel = true;
        SortOrder last_sort = SortOrder.None;

        public SelectYoujutsuForm(Form1 form)
        {
            InitializeComponent();

            if (Form1.USE_BUTTON_COLOR)
            {
                btnClose.BackColor = Form1.BUTTON_COLOR_CLOSE;
                btnEnter.BackColor = Form1.BUTTON_COLOR_ENTRY;
            }
            parent_form = form;

            // Only the designer columns are shown, so helper columns such as OK and SKILL_NUMBER
            // stay hidden.
            dgYoujutsuList.AutoGenerateColumns = false;
            Form1.setDoubleBuffer(this);
            Form1.setDoubleBuffer(dgYoujutsuList);

            TabDatabase tdYoujutsu = parent_form.character.GetTabDatabase("妖術");
            dtSelectYoujutsu = new DataTable();
            dtSelectYoujutsu.Columns.Add("妖術名", typeof(string));
            dtSelectYoujutsu.Columns.Add("威力コスト", typeof(string));
            dtSelectYoujutsu.Columns.Add("説明", typeof(string));
            dtSelectYoujutsu.Columns.Add("妖術系統", typeof(string));
            dtSelectYoujutsu.Columns.Add("妖術種別", typeof(string));
            dtSelectYoujutsu.Columns.Add("よみがな", typeof(string));
            dtSelectYoujutsu.Columns.Add("前提妖術", typeof(string));
            // OK is 1 when prerequisites are met, 0 when not, and -1 for the user-defined entry.
            // SKILL_NUMBER stays -1 for master rows and holds the character's number for held
            // rows, which is how OpenEditForm tells them apart.
            dtSelectYoujutsu.Columns.Add("OK", typeof(int)).DefaultValue = 1;
            dtSelectYoujutsu.Columns.Add("SKILL_NUMBER", typeof(int)).DefaultValue = -1;
            dtSelectYoujutsu.TableName = "マスターデータ";

            dtHaveYoujutsu = dtSelectYoujutsu.Clone();
            dtHaveYoujutsu.TableName = "取得済みデータ";

            UpdateYoujutsuList(tdYoujutsu);

            dvYoujutsu = dtSelectYoujutsu.DefaultView;
            // This filter matches no row, so the grid stays empty until a genre is chosen; rows
            // are sorted by reading.
            dvYoujutsu.RowFilter = "妖術名=''";
            dvYoujutsu.Sort = "よみがな";
            
            is_start = false;
        }

        internal void UpdateYoujutsuList(TabDatabase tdYoujutsu=null)
        {
            if (tdYoujutsu == null)
            {
                tdYoujutsu = parent_form.character.GetTabDatabase("妖術");
            }

            dtSelectYoujutsu.Rows.Clear();

            foreach(DataRow row in tdYoujutsu.Table.Rows)
            {
                hshMasterYoujutsu["" + row["妖術名"]] = row;
                hshMasterYoujutsu["" + row["妖術名"] + " "] = row;
                AddYoujutsuRow(row, dtSelectYoujutsu);
            }

            // The user-defined row is offered only when this world setting is 0; its OK of -1
            // keeps it out of the ≪妖術≫ filter (OK>=0) and out of prerequisite checks.
            if (parent_form.character.GetWorldSettingData("ユーザー定義不可") == 0)
            {
                DataRow row = dtSelectYoujutsu.NewRow();
                row["妖術名"] = "ユーザー定義";
                dtSelectYoujutsu.Rows.Add(row);
                row["妖術種別"] = "任意/任意";
                row["威力コスト"] = "任意";
                row["説明"] = "　ユーザーが独自に設定します。";
                row["妖術系統"] = "ユーザー定義";
                row["OK"] = -1;
            }

     
        }

        internal void Initialize()
        {
            // Index 3 is ≪妖術≫; setting it fires the genre handler, which filters the master view
            // to OK>=0.
            lstYoujutsuGenre.SelectedIndex = 3;

            CheckYoujutsuChainAll();

            // Binds the master view only if the genre handler has not already bound a data source.
            if (dgYoujutsuList.DataSource == null)
            {
                dgYoujutsuList.DataSource = dvYoujutsu;
            }
        }

        internal void CheckYoujutsuChainAll()
        {
            hshHaveYoujutsu.Clear();
            dtHaveYoujutsu.Rows.Clear();
            dtHaveYoujutsu.DefaultView.Sort = "SKILL_NUMBER";
            foreach (DataRow row_have in parent_form.character.GetYoujutsuTable().Rows)
            {
                String name = "" + row_have["妖術名"];
                hshHaveYoujutsu[name] = row_have;
                // Trailing spaces are trimmed and one space is appended to match the spaced key,
                // so "X  " and "X" both look up "X ". Held spells with no master entry get no row.
                DataRow row_master = (DataRow)hshMasterYoujutsu[("" + row_have["妖術名"]).TrimEnd(' ')+" "] ;

                if (row_master != null)
                {
                    DataRow new_row = AddYoujutsuRow(row_master, dtHaveYoujutsu);
                    new_row["SKILL_NUMBER"] = row_have["SKILL_NUMBER"];
                    // The displayed name is the character's individual name rather than the master
                    // name.
                    new_row["妖術名"] = row_have["個別名"];
   
                }
            }

            foreach (DataRow row in dtSelectYoujutsu.Rows)
            {
                CheckYoujutsuChainRow(row);
            }
        }

        private void CheckYoujutsuChainRow(DataRow row)
        {
            if ((int)row["SKILL_NUMBER"] >= 0) return;
            if ("" + row["妖術系統"] == "ユーザー定義")
            {
                return;
            }

            String pre = "" + row["前提妖術"];
            if (pre != "")
            {
                // Prerequisites are separated by 、 and a trailing number is stripped before
                // lookup, so "X2" requires a held spell "X". The first missing prerequisite sets
                // OK to 0.
                foreach (String name in pre.Split(new string[] { "、" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!hshHaveYoujutsu.ContainsKey(commonRegex.regex.replace(name, @"(\d+)$", "")))
                    {
                        row["OK"] = 0;
                        return;
                    }
                }
            }

            row["OK"] = 1;
        }

        internal DataRow AddYoujutsuRow(DataRow base_row, DataTable dt)
        {
            DataRow dr = dt.NewRow();
            // Name and description are converted from HTML markup to plain text for display.
            dr["妖術名"] = TabDatabase.ReplaceHtml2Text("" + base_row["妖術名"], false);
            dr["妖術系統"] = base_row["妖術系統"];
            dr["よみがな"] = base_row["よみがな"];
            dr["妖術種別"] = "" + base_row["妖術種別"] + "/" + base_row["精度基準"];
            dr["前提妖術"] = base_row["前提妖術"];
            dr["説明"] = TabDatabase.ReplaceHtml2Text(base_row["説明文"], false);

            // With a nonzero level-0 cost L and per-level cost C, the text is (L+C)+"+"+C+"/Lv";
            // for example, L=2 and C=3 gives "5+3/Lv". Otherwise a nonzero C is shown alone, and
            // zero leaves the cell empty.
            if ((int)base_row["威力コストＬｖ０"] != 0)
            {
                dr["威力コスト"] = (int)base_row["威力コストＬｖ０"] + (int)base_row["威力コスト"] + "+" + base_row["威力コスト"] + "/Lv";
            }
            else if ((int)base_row["威力コスト"] != 0)
            {
                dr["威力コスト"] = base_row["威力コスト"];
            }

            dt.Rows.Add(dr);
            return dr;
        }

        private void lstYoujutsuGenre_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (is_start) return;

            string item = "" + lstYoujutsuGenre.SelectedItem;
            if (item == "") return;

            // srTable stays empty when the list box has no DataSource, which makes the table-name
            // comparison below differ and forces a rebind.
            string srTable = "";
            if (lstYoujutsuGenre.DataSource != null)
            {
                srTable = ((DataView)lstYoujutsuGenre.DataSource).Table.TableName;
            }

            DataView dataSource = null;
            string rowFilter = "";

            switch (item)
            {
                case "":
                    return;

                case "取得済み妖術":
                case "≪取得済み≫":
                    // The held view is shown with an empty filter, which clears any earlier filter
                    // on it.
                    dataSource = dtHaveYoujutsu.DefaultView;
                    break;

                case "ユーザー定義":
                case "≪ユーザー定義≫":
                    rowFilter = "妖術系統='ユーザー定義'";
                    dataSource = dvYoujutsu;
                    break;
                case "≪妖術≫":
                    // Shows every master row except the user-defined one, whose OK is -1.
                    rowFilter = "OK>=0";
                    dataSource = dvYoujutsu;
                    break;
                default:
                    // Any other item is taken as a genre name and matched exactly.
                    rowFilter = "妖術系統='" + item + "'";
                    dataSource = dvYoujutsu;
                    break;
            }

            if (dvYoujutsu.RowFilter != rowFilter || srTable!=dataSource.Table.TableName)
            {
                dataSource.RowFilter = rowFilter;
                dgYoujutsuList.DataSource = dataSource;
                dgYoujutsuList.AutoResizeRows();
            }

        }

        private void dgYoujutsuList_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            switch (e.ColumnIndex)
            {
                // Column 0 sorts by reading, not by the displayed name, alternating ascending and
                // descending from the first click.
                case 0:
                    DataGridViewColumn newColumn = dgYoujutsuList.Columns[e.ColumnIndex];
                    if (newColumn.SortMode == DataGridViewColumnSortMode.Programmatic
                    && dgYoujutsuList.SortedColumn != null
                    && !dgYoujutsuList.SortedColumn.Equals(newColumn))
                    {
                        dgYoujutsuList.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
                    }
                    last_sort = last_sort != SortOrder.Ascending ?
                        SortOrder.Ascending : SortOrder.Descending;

                    dvYoujutsu.Sort = "よみがな " + (last_sort == SortOrder.Ascending ? "ASC" : "DESC");
                    newColumn.HeaderCell.SortGlyphDirection = last_sort;
                    break;

                case 1:
                    // Resets the toggle so the next click on column 0 sorts ascending.
                    last_sort = SortOrder.None;
                    break;
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            OpenEditForm();
        }

        private void dgYoujutsuList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                OpenEditForm();
            }
         }

        private void OpenEditForm()
        {
            // Recomputes the button state for the current selection first, so a double-click on a
            // row with missing prerequisites opens nothing.
            UpdateButton();
            if (!btnEnter.Enabled)
            {
                return;
            }

            DataGridViewRow row = null;
            if (dgYoujutsuList.SelectedCells.Count > 0)
            {
                row = dgYoujutsuList.SelectedCells[0].OwningRow;
            } else if (dgYoujutsuList.SelectedRows.Count > 0)
            {
                row = dgYoujutsuList.SelectedRows[0];
            }

            if (row != null)
            {
                DataRowView drv = (DataRowView)row.DataBoundItem;

                EditYoujutsuForm newForm = new EditYoujutsuForm(parent_form);

                // Held rows open the editor by skill number; master rows open it by name.
                if ((int)drv["SKILL_NUMBER"] >= 0)
                {
                    newForm.Setup((int)drv["SKILL_NUMBER"]);
                }
                else
                {
                    newForm.Setup("" + drv["妖術名"]);
                }
                if (newForm.ShowDialog() == DialogResult.OK)
                {
                    // A confirmed edit may change held spells, so the held table and prerequisite
                    // flags are rebuilt.
                    CheckYoujutsuChainAll();
                }
                newForm.Dispose();

            }
        }

        /// <summary>
        /// Allows a real close, whereas the close box and the close button only hide the form.
        /// </summary>
        internal void exit()
        {
            is_close_cancel = false;
            Close();
        }

        private void SelectYoujutsuForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.Hide();
            // The form is hidden either way, so its tables survive until it is shown again.
            e.Cancel = is_close_cancel;
            parent_form.ToTopMost();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Hide();
            parent_form.ToTopMost();
       }

        private void dgYoujutsuList_SelectionChanged(object sender, EventArgs e)
        {
            if (is_start) return;
            UpdateButton();
        }

        private void UpdateButton()
        {
            DataGridViewRow row = null;
            if (dgYoujutsuList.SelectedCells.Count > 0)
            {
                row = dgYoujutsuList.SelectedCells[0].OwningRow;
            }
            else if (dgYoujutsuList.SelectedRows.Count > 0)
            {
                row = dgYoujutsuList.SelectedRows[0];
            }

            if (row != null)
            {
                DataRowView drv = (DataRowView)row.DataBoundItem;
                // Only an OK of 0 blocks; an OK of 1 or -1, or no selection, leaves the button
                // enabled.
                if ((int)drv["OK"] == 0)
                {
                    btnEnter.Enabled = false;
                    lblCaution.ForeColor = Color.Red;

                    // Prerequisites joined by 、 are each bracketed, so "A、B" becomes [A]、[B].
                    lblCaution.Text =
                        "[" + drv["妖術名"] + "] を取得するには、まず ["
                        + (""+drv["前提妖術"]).Replace("、", "]、[") 
                        + "] を取得しなければなりません";
                    return;
                }
            }
            btnEnter.Enabled = true;
            lblCaution.ForeColor = SystemColors.ControlText;
            lblCaution.Text = "セルを選択して『詳細』ボタンを押すか、セルをダブルクリックしてください";

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle costCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle kindCellStyle = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectYoujutsuForm));
            this.lstYoujutsuGenre = new ListBox();
            this.lblCaution = new Label();
            this.btnEnter = new Button();
            this.btnClose = new Button();
            this.dgYoujutsuList = new DataGridView();
            this.dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
            this.Column1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgYoujutsuList)).BeginInit();
            this.SuspendLayout();
            // 
            // lstYoujutsuGenre
            // 
            this.lstYoujutsuGenre.FormattingEnabled = true;
            this.lstYoujutsuGenre.ItemHeight = 12;
            this.lstYoujutsuGenre.Items.AddRange(new object[] {
            "≪取得済み≫",
            "取得済み妖術",
            "",
            "≪妖術≫",
            "直接攻撃系",
            "地水火風系",
            "支配・覚醒系",
            "生命操作系",
            "探査・知覚系",
            "幻系",
            "肉体操作系",
            "精神操作系",
            "物質操作系",
            "能力操作系",
            "天候操作系",
            "その他",
            "",
            "≪ユーザー定義≫",
            "ユーザー定義"});
            this.lstYoujutsuGenre.Location = new Point(15, 12);
            this.lstYoujutsuGenre.Name = "lstYoujutsuGenre";
            this.lstYoujutsuGenre.Size = new Size(178, 232);
            this.lstYoujutsuGenre.TabIndex = 11;
            this.lstYoujutsuGenre.SelectedIndexChanged += new EventHandler(this.lstYoujutsuGenre_SelectedIndexChanged);
            // 
            // lblCaution
            // 
            this.lblCaution.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            this.lblCaution.Location = new Point(12, 406);
            this.lblCaution.Name = "lblCaution";
            this.lblCaution.Size = new Size(438, 14);
            this.lblCaution.TabIndex = 10;
            this.lblCaution.Text = "セルを選択して『詳細』ボタンを押すか、セルをダブルクリックしてください";
            this.lblCaution.TextAlign = ContentAlignment.TopRight;
            // 
            // btnEnter
            // 
            this.btnEnter.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnEnter.Location = new Point(456, 406);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new Size(75, 24);
            this.btnEnter.TabIndex = 9;
            this.btnEnter.Text = "詳細";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(537, 406);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 24);
            this.btnClose.TabIndex = 8;
            this.btnClose.Text = "閉じる";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            // 
            // dgYoujutsuList
            // 
            this.dgYoujutsuList.AllowUserToAddRows = false;
            this.dgYoujutsuList.AllowUserToDeleteRows = false;
            this.dgYoujutsuList.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dgYoujutsuList.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCells;
            this.dgYoujutsuList.Columns.AddRange(new DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.Column1,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6});
            this.dgYoujutsuList.Location = new Point(199, 12);
            this.dgYoujutsuList.MultiSelect = false;
            this.dgYoujutsuList.Name = "dgYoujutsuList";
            this.dgYoujutsuList.ReadOnly = true;
            this.dgYoujutsuList.RowHeadersWidth = 20;
            this.dgYoujutsuList.RowTemplate.Height = 21;
            this.dgYoujutsuList.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgYoujutsuList.Size = new Size(413, 388);
            this.dgYoujutsuList.TabIndex = 12;
            this.dgYoujutsuList.CellDoubleClick += new DataGridViewCellEventHandler(this.dgYoujutsuList_CellDoubleClick);
            this.dgYoujutsuList.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.dgYoujutsuList_ColumnHeaderMouseClick);
            this.dgYoujutsuList.SelectionChanged += new EventHandler(this.dgYoujutsuList_SelectionChanged);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "妖術名";
            this.dataGridViewTextBoxColumn4.HeaderText = "妖術名";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = DataGridViewColumnSortMode.Programmatic;
            // 
            // Column1
            // 
            this.Column1.DataPropertyName = "威力コスト";
            costCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.Column1.DefaultCellStyle = costCellStyle;
            this.Column1.HeaderText = "ｺｽﾄ";
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.Width = 50;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.DataPropertyName = "妖術種別";
            kindCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumn5.DefaultCellStyle = kindCellStyle;
            this.dataGridViewTextBoxColumn5.HeaderText = "種別";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.Width = 80;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "説明";
            this.dataGridViewTextBoxColumn6.HeaderText = "説明";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SelectYoujutsuForm
            // 
            this.AcceptButton = this.btnEnter;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(624, 442);
            this.Controls.Add(this.dgYoujutsuList);
            this.Controls.Add(this.lstYoujutsuGenre);
            this.Controls.Add(this.lblCaution);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.btnClose);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new Size(550, 300);
            this.Name = "SelectYoujutsuForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "妖術選択";
            this.FormClosing += new FormClosingEventHandler(this.SelectYoujutsuForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dgYoujutsuList)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
