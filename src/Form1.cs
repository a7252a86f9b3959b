/*
 * Hosts the main character editor window and its ability-score section. The constructor does all
 * setup: it restores window geometry and login values from tdSettings, downloads master data, then
 * loads the character from the server or from a local XML file. It then fills every tab from that
 * character model, and only when all of this succeeds does it clear is_exit, which Form1_Shown
 * checks to close a form whose setup failed. Ability patterns live in tlpStatus, one column per
 * pattern, and controls are found by name plus pattern index. ChangeStatus recovers that index
 * from the trailing digits of the edited control's name and pushes the new value into the
 * character model. UpdateStatusCustomizeGrid then mirrors the model's pattern list into a
 * DataTable.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms; 
using System.Data;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;


namespace GurpsCharacterGenerator
{
    public partial class Form1 : System.Windows.Forms.Form
	{

        /// <summary>
        /// SERVER_ADDRESS feeds the master-data download address built in the constructor;
        /// SERVER_URL is only displayed on the help tab.
        /// </summary>
        public const string SERVER_ADDRESS = "character-server.example";
        public const string SERVER_URL = "http://" + SERVER_ADDRESS + "/youma/";
        /// <summary>
        /// With SendMessage, a wParam of Win32False turns off repainting of the target window and
        /// Win32True turns it back on.
        /// </summary>
        public const int WM_SETREDRAW = 0x0B;//11

        /// <summary>
        /// Raw user32 SendMessage import; the return value is whatever the receiving window reports
        /// for the message.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        public const int Win32False = 0;//Windows32APIにおいて偽を意味する
        public const int Win32True = 1;//Windows32APIにおいて真を意味する



        /// <summary>
        /// Runs right after InitializeComponent, because the buttons must exist. When
        /// USE_BUTTON_COLOR is off, every button keeps its designer color. Add/upload buttons get
        /// the entry color, remove/delete buttons the delete color, and the character-switch and
        /// add-weapon buttons the change color.
        /// </summary>
        private void SetupButtonColor()
        {
            if (Form1.USE_BUTTON_COLOR == true)
            {
                this.btnChangeCharacter.BackColor = Form1.BUTTON_COLOR_CHANGE;
                this.btnUpload2Server.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnAddStatusPattern.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnDelStatusPattern.BackColor = Form1.BUTTON_COLOR_DELETE;
                this.btnAddFeature.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnRemoveFeature.BackColor = Form1.BUTTON_COLOR_DELETE;
                this.btnAddSkill.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnRemoveSkill.BackColor = Form1.BUTTON_COLOR_DELETE;
                this.btnAddYouryoku.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnRemoveYouryoku.BackColor = Form1.BUTTON_COLOR_DELETE;
                this.btnAddWeakPoint.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnRemoveWeakPoint.BackColor = Form1.BUTTON_COLOR_DELETE;
                this.btnAddYoujutsu.BackColor = Form1.BUTTON_COLOR_ENTRY;
                this.btnRemoveYoujutsu.BackColor = Form1.BUTTON_COLOR_DELETE;
                this.btnAddWepon.BackColor = Form1.BUTTON_COLOR_CHANGE;
            }
        }

        /// <summary>
        /// pl_id and password come from the settings keys "ID" and "PASS" and are posted with every
        /// master-data request.
        /// </summary>
        private string pl_id = "";
        private string password = "";
        private string local_rule = "";
        /// <summary>
        /// Taken from the constructor argument when it is zero or more; otherwise read from the
        /// settings key for the character ID, with a default of 0.
        /// </summary>
        private int chara_id;
        
        /// <summary>
        /// Single model that every grid and control reads from and writes to; it must be loaded
        /// before InitializeStatus or any selection form is created.
        /// </summary>
        internal GurpsCharacter_Youma character;
        
        /// <summary>
        /// These dialogs are built at the end of the constructor because their constructors read
        /// tables out of character; SelectFeatureForm, for example, pulls its feature tables there.
        /// </summary>
        internal SelectFeatureForm select_feature_form;
        internal SelectYoujutsuForm select_youjutsu_form;
        internal SkillForm skill_form;

        //ステータスの状況
        private System.Data.DataTable dtStatusCustomize = new System.Data.DataTable();

        //特徴の表
        private System.Data.DataTable dtGridFeature;
        //霊力の表
        private System.Data.DataTable dtGridYouryoku;
        //弱点の表
        private System.Data.DataTable dtGridWeakPoint;
        //技能の表
        private System.Data.DataTable dtGridSkill;
        //妖術の表
        private System.Data.DataTable dtGridYoujutsu;
        //攻撃手段の表
        private System.Data.DataTable dtBattleData;

        /// <summary>
        /// Running CP sums per category; the skill and youjutsu totals are doubles, so they can
        /// carry fractional CP.
        /// </summary>
        private int feature_cp_plus = 0;//特徴のCP合計
        private int feature_cp_minus = 0;//特徴のCP合計
        private double total_skill_cp = 0;//技能のCP合計
        private double total_youjutsu_cp = 0;//妖術のCP合計
        private int youryoku_cp = 0;//霊力のCP合計
        private int weakpoint_cp = 0;//弱点のCP合計
        
        private int total_human_face_cp = 0;
        private int total_human_face_minus_cp = 0;
        
        private GurpsStatus_Youma[] ary_battle_data_status_pattern;
        
        /// <summary>
        /// Settings store that supplies window size and position, login ID and password, the
        /// fallback character ID and rule, and the base-set detail checkbox.
        /// </summary>
        private TabDatabase tdSettings;

        /// <summary>
        /// True when local_rule ends in "_human". Such a character loses the youjutsu, youryoku and
        /// weak-point tabs, cannot add or edit extra status patterns, and has the human-face group
        /// disabled.
        /// </summary>
        internal bool IS_HUMAN_CHARACTER;

        /// <summary>
        /// Stays true while the constructor is still filling controls and is cleared just before
        /// the closing SaveHumanFaceData call.
        /// </summary>
        private bool is_starting = true;
        /// <summary>
        /// Starts true and is cleared only on the last line of a successful constructor. Any early
        /// return leaves it set, so Form1_Shown closes the window.
        /// </summary>
        private bool is_exit = true;
        /// <summary>
        /// Set whenever an ability value changes or a status pattern column is added.
        /// </summary>
        private bool is_updated_status = false;
        private bool is_updating_human_face = false;
        private bool isUpdatingBattleData = false;
        private bool is_updating_iq_check = false;

        private int[] aryYoujutsuStatusIndex = new int[0];
        private GurpsStatus_Youma[] ary_skill_status_pattern = new GurpsStatus_Youma[0];

        /// <summary>
        /// Starts true and is set again whenever a status pattern is added.
        /// </summary>
        private bool rebuild_battle_data = true;

        private Hashtable hshCustomizeScene = new Hashtable();
        private Hashtable hshFeatureGroup = new Hashtable();
        private Hashtable hshWeponSkill = new Hashtable();

        private StartupForm server_upload_progress_form;

        /// <summary>
        /// Control fields created by InitializeComponent. Status controls for pattern 0 carry the
        /// suffix 0, and CreateStatusTableColumn builds matching names at runtime for patterns 1
        /// and up.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpStatus;
        private System.Windows.Forms.TabPage tpFeature;
        private System.Windows.Forms.TabPage tpYouryoku;
        private System.Windows.Forms.TabPage tpSkill;
        private System.Windows.Forms.TabPage tpYoujutsu;
        private System.Windows.Forms.TabPage tpBattleData;
        private System.Windows.Forms.ListView lstTotalCp;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.NumericUpDown nudTotalCP;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnUpload2Server;
        private System.Windows.Forms.TableLayoutPanel tlpStatus;
        private System.Windows.Forms.Panel pnlStatusHT0;
        private System.Windows.Forms.Label lblStatusHT0;
        private System.Windows.Forms.NumericUpDown nudStatusHT0;
        private System.Windows.Forms.Panel pnlStatusIQ0;
        private System.Windows.Forms.Label lblStatusIQ0;
        private System.Windows.Forms.NumericUpDown nudStatusIQ0;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlStatusST0;
        private System.Windows.Forms.Label lblStatusST0;
        private System.Windows.Forms.NumericUpDown nudStatusST0;
        private System.Windows.Forms.Panel pnlStatusDX0;
        private System.Windows.Forms.Label lblStatusDX0;
        private System.Windows.Forms.NumericUpDown nudStatusDX0;
        private System.Windows.Forms.Label lblBaseDamage0;
        private System.Windows.Forms.Button btnAddStatusPattern;
        private System.Windows.Forms.Button btnDelStatusPattern;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblBaseMovement0;
        private System.Windows.Forms.DataGridView dgStatusCustomize;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox txtCharacterName;
        private System.Windows.Forms.TextBox txtYoukaiName;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.DataGridView dgFeature;
        private System.Windows.Forms.Button btnRemoveFeature;
        private System.Windows.Forms.Button btnAddFeature;
        private System.Windows.Forms.Label lblFeatureGridEx;
        private System.Windows.Forms.GroupBox grpQuirks;
        private System.Windows.Forms.Label lblQuirks5;
        private System.Windows.Forms.TextBox txtQuirks5;
        private System.Windows.Forms.Label lblQuirks4;
        private System.Windows.Forms.TextBox txtQuirks4;
        private System.Windows.Forms.Label lblQuirks3;
        private System.Windows.Forms.TextBox txtQuirks3;
        private System.Windows.Forms.Label lblQuirks2;
        private System.Windows.Forms.TextBox txtQuirks2;
        private System.Windows.Forms.Label lblQuirks1;
        private System.Windows.Forms.TextBox txtQuirks1;
        private System.Windows.Forms.TabPage tpWeakPoint;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button btnAddYouryoku;
        private System.Windows.Forms.Button btnRemoveYouryoku;
        private System.Windows.Forms.DataGridView dgYouryoku;
        private System.Windows.Forms.Label lblWeakPointGridEx;
        private System.Windows.Forms.Button btnAddWeakPoint;
        private System.Windows.Forms.Button btnRemoveWeakPoint;
        private System.Windows.Forms.DataGridView dgWeakPoint;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Button btnAddSkill;
        private System.Windows.Forms.Button btnRemoveSkill;
        private System.Windows.Forms.DataGridView dgSkill;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn12;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Button btnAddYoujutsu;
        private System.Windows.Forms.Button btnRemoveYoujutsu;
        private System.Windows.Forms.DataGridView dgYoujutsu;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
        private System.Windows.Forms.TabPage tpHumanFace;
        private System.Windows.Forms.GroupBox grpCharacterSetteing;
        private System.Windows.Forms.TextBox txtCharacterMemo;
        private System.Windows.Forms.GroupBox grpHumanFace;
        private System.Windows.Forms.ComboBox cmbMimoto;
        private System.Windows.Forms.TextBox txtYoukaiNetrowk;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.ComboBox cmbNingenTaido;
        private System.Windows.Forms.ComboBox cmbKoseki;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.ComboBox cmbYoukaiNetwork;
        private System.Windows.Forms.ComboBox cmbWagaya;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox cmbZaisan;
        private System.Windows.Forms.ComboBox cmbYoubou;
        private System.Windows.Forms.TextBox txtWorkingJob;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.TextBox txtBornTime;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.TextBox txtBornArea;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.TextBox txtSerifu3;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox txtSerifu2;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox txtSerifu1;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.NumericUpDown nudChiiLevel;
        private System.Windows.Forms.Label lblChiiLevelCp;
        private System.Windows.Forms.Label lblYoubouBonus;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox txtKosekiAge;
        private System.Windows.Forms.Label lblCautionAll;
        private System.Windows.Forms.DataGridView dgBattleData;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column7;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewButtonColumn Button;
        private System.Windows.Forms.Button btnAddWepon;
        private System.ComponentModel.BackgroundWorker bgwUploadData;
        private System.Windows.Forms.TextBox txtWagaya;
        private System.Windows.Forms.TextBox txtStatusTitle0;
        private System.Windows.Forms.TabPage tpHelp;
        private System.Windows.Forms.LinkLabel lblWebsite;
        private System.Windows.Forms.Label lblVersionInfomation;
        private System.Windows.Forms.Button btnChangeCharacter;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn13;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn14;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn15;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.LinkLabel lblThreadUrl;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.LinkLabel lblLocalRuleUrl;
        private System.Windows.Forms.CheckBox chkViewYoukaiBaseSet;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.CheckBox chkViewBattleDataSum;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn16;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column6;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.CheckBox chkPublicOpen;

        		
        /// <summary>
        /// コンストラクタ
        /// </summary>
		public Form1(TabDatabase tdSettings, int character_id, string local_rule, int total_cp)
		{
			// InitializeComponent must run first, since the button coloring and everything after
			// it touch designer controls.
			InitializeComponent();
            SetupButtonColor();
			this.tdSettings = tdSettings;


            // A missing Width or Height setting falls back to the form's minimum size.
            Width = this.tdSettings.SearchKey1ValueInt("Width", "int", this.MinimumSize.Width);
            Height = this.tdSettings.SearchKey1ValueInt("Height", "int", this.MinimumSize.Height);

            // No saved Top value means no saved position yet, so the window is centered instead of
            // being placed at coordinates.
            if (this.tdSettings.SearchKey1("Top") == null)
            {
                CenterToParent();
            }
            else
            {
                Top = this.tdSettings.SearchKey1ValueInt("Top", "int", 0);
                Left = this.tdSettings.SearchKey1ValueInt("Left", "int", 0);
            }

            


            // Progress window shown during loading; each ReportProgress call below updates its
            // message, and FinishSetup at the end dismisses it.
            StartupForm form = new StartupForm(this, 15);
            this.ShowForm2CenterParent(form, 0, 0);

            // Appending "" turns a missing setting (null) into an empty string, so the values
            // posted later are never null.
            this.pl_id = this.tdSettings.SearchKey1Value("ID", "string")+"";
            this.password = this.tdSettings.SearchKey1Value("PASS", "string")+"";




            // Master data and the local character.xml are read from a "data" folder next to the
            // executable.
            string master_file_folder = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "data");

            form.ReportProgress("ダブルバッファリング準備中");
            // Double buffering on the form and on each large grid or layout panel reduces flicker
            // when rows and columns are rebuilt.
            setDoubleBuffer(this);
            setDoubleBuffer(this.dgStatusCustomize);
            setDoubleBuffer(this.dgFeature);
            setDoubleBuffer(this.dgWeakPoint);
            setDoubleBuffer(this.dgYouryoku);
            setDoubleBuffer(this.dgSkill);
            setDoubleBuffer(this.dgYoujutsu);
            setDoubleBuffer(this.dgBattleData);
            setDoubleBuffer(this.lstTotalCp);
            setDoubleBuffer(this.tlpStatus);

            
            // With auto-generation off, each grid shows only its designer columns, bound to table
            // columns by DataPropertyName; extra table columns such as status_number stay hidden.
            this.dgStatusCustomize.AutoGenerateColumns = false;
            this.dgFeature.AutoGenerateColumns = false;
            this.dgYouryoku.AutoGenerateColumns = false;
            this.dgWeakPoint.AutoGenerateColumns = false;
            this.dgSkill.AutoGenerateColumns = false;
            this.dgYoujutsu.AutoGenerateColumns = false;
            this.dgBattleData.AutoGenerateColumns = false;


            form.ReportProgress("キャラクターデータ読み込み中");

            this.character = new GurpsCharacter_Youma();
			
            // A negative character_id means a local character: both the character ID and the rule
            // name come from settings instead of the caller.
            if (character_id >= 0)
            {
                this.chara_id = character_id;
                this.local_rule = local_rule;
            }
            else
            {
                this.chara_id = this.tdSettings.SearchKey1ValueInt("キャラＩＤ", "int", 0);
                this.local_rule = this.tdSettings.SearchKey1Value("ルール", "string") + "";
            }

            // The rule name alone decides human mode. For example, a rule ending in "_human"
            // matches, while the same name without that suffix does not.
            if (commonRegex.regex.match(this.local_rule, "_human$").Success)
            {
                this.IS_HUMAN_CHARACTER = true;

                // The tab pages are copied out, the collection is cleared, and the kept pages are
                // re-added in their original order, leaving out the three tabs that do not apply
                // to humans.
                Queue<TabPage> queue = new Queue<TabPage>();
                foreach (TabPage tp in this.tabControl1.TabPages)
                {
                    if (tp != this.tpYoujutsu && tp != this.tpYouryoku && tp != this.tpWeakPoint)
                    {
                        queue.Enqueue(tp);
                    }
                }
                this.tabControl1.TabPages.Clear();
                while (queue.Count > 0)
                {
                    this.tabControl1.TabPages.Add(queue.Dequeue());
                }
                this.grpHumanFace.Enabled = false;
            }

            // The posted chara_id and total_cp are the raw constructor arguments, so a local
            // character sends its negative ID.
            Hashtable post_datas = new Hashtable();
            post_datas["pl_id"] = this.pl_id;
            post_datas["pass"] = this.password;
            post_datas["chara_id"] = character_id;
            post_datas["total_cp"] = total_cp;
            post_datas["rule"] = this.local_rule;
            post_datas["version"] = Application.ProductVersion;

            // On a failed master-data download the form reports Retry and returns. is_exit stays
            // true, so Form1_Shown closes the window and the caller can read the Retry result.
            if (!this.character.LoadMasterData(master_file_folder,
                    "http://" + SERVER_ADDRESS + "/youma/cgi/download_data.cgi",
                    post_datas,
                    this.local_rule)
            )
            {
                MessageBox.Show("マスターデータのダウンロードに失敗しました", "エラー");
                this.DialogResult = DialogResult.Retry;
                return;
            }

            if (character_id >= 0)
            {
                this.chara_id = character_id;

                // A server character that fails to load takes the same Retry-and-close path as a
                // failed master-data download.
                if (!this.character.LoadCharaDataFromWeb())
                {
                    MessageBox.Show("キャラデータのダウンロードに失敗しました", "エラー");
                    this.DialogResult = DialogResult.Retry;
                    return;
                }
            }
            else
            {
                // Local characters load from data/character.xml; this call's result is not
                // checked.
                this.character.LoadCharaDataXML(Path.Combine(master_file_folder, "character.xml"));
            }
            

            form.ReportProgress("メインデータ反映中");

            // Names are stored with HTML escapes and are converted back to plain text for editing.
            this.txtCharacterName.Text = TabDatabase.ReplaceHtml2Text(this.character.CharacterName, false);
            this.txtYoukaiName.Text = TabDatabase.ReplaceHtml2Text(this.character.YoukaiName, false);

            this.nudTotalCP.Value = this.character.TotalCP;
            this.chkPublicOpen.Checked = this.character.public_open;

            form.ReportProgress("能力値反映中");

            this.InitializeStatus();//nudTotalCP.Value の後に実行する

            form.ReportProgress("特徴反映中");
            
            // The detailed base-set view is on only when the setting equals exactly 1; a missing
            // setting gives 0 (off).
            this.chkViewYoukaiBaseSet.Checked = this.tdSettings.SearchKey1ValueInt("基本セット詳細表示", "int", 0) == 1;
            this.UpdateFeatureGrid(); 


            form.ReportProgress("技能反映中");
            
            this.InitializeSkillGrid();

            form.ReportProgress("妖術反映中");

            
            // Headers are split with CRLF so these narrow youjutsu columns wrap over two or three
            // lines.
            this.dgYoujutsu.Columns[1].HeaderText = "威力\r\nLv";
            this.dgYoujutsu.Columns[3].HeaderText = "精度Lv\r\ncp";
            this.dgYoujutsu.Columns[4].HeaderText = "合\r\n計\r\ncp";
            
            this.InitializeYoujutsuGrid();
            
            form.ReportProgress("癖反映中");
            // The five quirk boxes are found by name, txtQuirks1 to txtQuirks5, inside grpQuirks,
            // matching quirk numbers 1 to 5 in the model.
            for (int i = 1; i <= 5; i++)
            {
                TextBox tb = (TextBox)FindControl(this.grpQuirks, "txtQuirks" + i);
                tb.Text = TabDatabase.ReplaceHtml2Text(this.character.GetQuirks(i),false);
            }
            
            form.ReportProgress("人間としての顔反映中");
            this.initializeHumanFace();
            

            form.ReportProgress("特徴選択フォーム作成中");
            // The selection forms are created only now, after master and character data are both
            // loaded, because they copy tables from the model when they are constructed.
            this.select_feature_form = new SelectFeatureForm(this);
            form.ReportProgress("技能選択フォーム作成中");
            this.skill_form = new SkillForm(this);
            form.ReportProgress("妖術選択フォーム作成中");
            this.select_youjutsu_form = new SelectYoujutsuForm(this);
            form.ReportProgress("ヘルプ情報編成中");

            this.lblVersionInfomation.Text = "バージョン：" + Application.ProductVersion;
            this.lblWebsite.Text = SERVER_URL;
            // A missing master value becomes an empty string through the + "" concatenation,
            // leaving the link label blank.
            this.lblThreadUrl.Text = this.character.GetMasterData("世界設定","募集場所","補足") + "";
            this.lblLocalRuleUrl.Text = this.character.GetMasterData("世界設定","ローカルルール","補足") + "";

            is_starting = false;
            form.ReportProgress("ＣＰ計算中");
            
            this.SaveHumanFaceData();

            form.FinishSetup();
            // Reached only when every load step above succeeded; it stops Form1_Shown from closing
            // the window.
            this.is_exit = false;
		}//Form1

        /// <summary>
        /// The constructor cannot abandon the window itself, so a setup failure is handled here
        /// once the form is shown; DialogResult was already set to Retry there.
        /// </summary>
        private void Form1_Shown(object sender, EventArgs e)
        {
            if (this.is_exit) {
                this.Close();
            }
        }

        /// <summary>
        /// 能力値に関することを初期化
        /// </summary>
        private void InitializeStatus()
		{

            // Adds the grid's schema. The constructor is the only caller, and calling this a
            // second time would throw because the column names already exist.
            this.dtStatusCustomize.Columns.Add("status_number", typeof(int));
            this.dtStatusCustomize.Columns.Add("能力値条件", typeof(string));
            this.dtStatusCustomize.Columns.Add("限定内容", typeof(string));
            this.dtStatusCustomize.Columns.Add("合計", typeof(string));
            this.dtStatusCustomize.Columns.Add("条件編集", typeof(string));
            this.dtStatusCustomize.Columns.Add("縮小", typeof(bool));
            this.dgStatusCustomize.AutoGenerateColumns = false;
            this.dgStatusCustomize.DataSource = this.dtStatusCustomize;

            // Pattern 0 uses the fixed designer controls; patterns 1 and up get columns built at
            // runtime by the loop below.
            GurpsStatus_Youma gsy = this.character.GetStatusPattern(0);
            this.txtStatusTitle0.Text = gsy.status_title;
            this.nudStatusST0.Value = gsy.ST;
            this.nudStatusDX0.Value = gsy.DX;
            this.nudStatusIQ0.Value = gsy.IQ;
            this.nudStatusHT0.Value = gsy.HT;

            for (int i = 1; i < this.character.GetStatusPatternCount(); i++)
            {
                this.CreateStatusTableColumn(i,false);
            }
            
            this.UpdateStatusCustomizeGrid();
            // The status-condition column is shown only when the character's total minimum level
            // is above 0.
            this.dgStatusCustomize.Columns[1].Visible = (this.character.GetTotalMinimumLevel() > 0);

            this.dgStatusCustomize.Enabled = !this.IS_HUMAN_CHARACTER;
            this.btnAddStatusPattern.Enabled = !this.IS_HUMAN_CHARACTER;
        }

        /// <summary>
        /// Above 40, ST moves in steps of 5 and any typed value is rounded to the nearest multiple
        /// of 5. Examples: stepping up from 40 gives 41, which jumps straight to 45; typing 43 has
        /// remainder 3 and becomes 45; typing 47 has remainder 2 and becomes 45; typing 42 drops to
        /// 40. Stepping down from 45 lands on 40, where the increment returns to 1. Assigning
        /// nud.Value raises this handler again for the corrected value, and then the outer call
        /// finishes as well.
        /// </summary>
        private void nudStatusST0_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown nud = (NumericUpDown)sender;

            if (nud.Value == 41)
            {
                nud.Increment = 5;
                nud.Value = 45;
            }
            else if (nud.Value > 40)
            {
                nud.Increment = 5;
                int remainder = (int)nud.Value % 5;

                if (remainder != 0)
                {
                    if (remainder >= 3)
                    {
                        nud.Value += (5 - remainder);
                    }
                    else
                    {
                        nud.Value -= remainder;
                    }
                }
            }
            else
            {
                nud.Increment = 1;
            }


            this.ChangeStatus(nud);

            // The pattern index comes from the control name's trailing digits, e.g. "nudStatusST2"
            // gives 2, and base damage is refreshed only for that pattern.
            int status_index = commonRegex.regex.matchOnce2int(nud.Name, @"(\d+)$", 0);
            UpdateBaseDamage(status_index);
            
        }

        /// <summary>
        /// Writes the thrust and swing damage strings of one pattern, on two lines, into the label
        /// lblBaseDamage plus the pattern index inside tlpStatus.
        /// </summary>
        private void UpdateBaseDamage(int status_index)
        {
            GurpsStatus_Youma gsy = this.character.GetStatusPattern(status_index);
            
            Label lb = (Label)FindControl(this.tlpStatus, "lblBaseDamage" + status_index);

            string string_damage = "突き：" + gsy.GetThrustString(0);
            string_damage += "\r\n振り：" + gsy.GetSwingString(0);

            lb.Text = string_damage;
        }
        
        /// <summary>
        /// Shows base movement, plus one eighth of the running skill level when the world setting
        /// enables that bonus. Example: MovementBase 5 and running skill 12 give "5 + 1.5".
        /// </summary>
        private void UpdateBaseMovement(int status_index)
        {
            GurpsStatus_Youma gsy = this.character.GetStatusPattern(status_index);
            
            Label lb = (Label)FindControl(this.tlpStatus, "lblBaseMovement" + status_index);

            string str_mov = gsy.MovementBase + "";
            if (this.character.GetWorldSettingData("ランニングのよけ加算") > 0)
            {
                int skill_mov = this.character.GetSkillLevel4Skill("ランニング", gsy, false);

                if (skill_mov > 0)
                {
                    // Dividing by 8.0 keeps the fraction; integer division would turn 12/8 into 1.
                    str_mov += " + " + (skill_mov / 8.0);
                }
            }

            lb.Text = str_mov;
        }
        

		/// <summary>
		/// Handler for DX, IQ and HT boxes; unlike ST, these values are not snapped.
		/// </summary>
		private void nudStatus_ValueChanged(object sender, EventArgs e)
		{
            NumericUpDown nud = (NumericUpDown)sender;

            this.ChangeStatus(nud);
            
        }

        /// <summary>
        /// The stat comes from the control's Tag and the pattern from its name's trailing digits; a
        /// Tag other than ST, DX, IQ or HT leaves the type UNKNOWN. After writing the value, it
        /// updates the dependent controls and the CP totals.
        /// </summary>
        private void ChangeStatus(NumericUpDown nud)
        {
            GurpsStatus.STATUS_TYPE status_type = GurpsStatus.STATUS_TYPE.UNKNOWN;
            int status_index = commonRegex.regex.matchOnce2int(nud.Name, @"(\d+)$", 0);

            switch (nud.Tag.ToString())
            {
                case "ST":
                    status_type = GurpsStatus.STATUS_TYPE.ST;
                    break;
                case "DX":
                    status_type = GurpsStatus.STATUS_TYPE.DX;
                    break;
                case "IQ":
                    status_type = GurpsStatus.STATUS_TYPE.IQ;
                    break;
                case "HT":
                    status_type = GurpsStatus.STATUS_TYPE.HT;
                    break;
            }

            GurpsStatus_Youma gsy = this.character.GetStatusPattern(status_index);
            gsy.SetStatus(status_type, (int)nud.Value);

            if (status_type == GurpsStatus.STATUS_TYPE.ST)
            {
                // Changing ST also makes the model recompute the minimum levels tied to this
                // pattern.
                this.character.SetMinimumLevel2Status(status_index);
            }
            
            // Column 0 holds the row captions, so there are ColumnCount-1 patterns. Each later
            // pattern's box gets the previous pattern's value as its Minimum, so a pattern can
            // never be below the one before it. For example, with ColumnCount 4,
            // nudStatusST1.Minimum becomes pattern 0's ST and nudStatusST2.Minimum becomes pattern
            // 1's ST. Raising Minimum above a box's current Value moves that Value up and fires
            // its ValueChanged handler, which cascades the change forward.
            for (int i = 1; i < this.tlpStatus.ColumnCount - 1; i++)
            {
                NumericUpDown n = (NumericUpDown)FindControl(this.tlpStatus, "nudStatus" + status_type.ToString() + i);
                n.Minimum = this.character.GetStatusPattern(i - 1).GetStatus(status_type);
            }

            // CP must be recalculated for all patterns before the labels below read GetStatusCP,
            // because a change in one pattern can change another pattern's cost.
            this.character.ReCalcAllStatusCp();


            for (int i = 0; i < this.tlpStatus.ColumnCount - 1; i++)
            {
                Label lb = (Label)FindControl(this.tlpStatus, "lblStatus" + status_type.ToString() + i);
                lb.Text = this.character.GetStatusPattern(i).GetStatusCP(status_type) + "cp";
            }

            this.CalcTotalCp();

            this.UpdateBaseMovement(status_index);
            
            this.is_updated_status = true;
        }

        private void btnAddStatusPattern_Click(object sender, EventArgs e)
        {
            // The new pattern's index equals the current number of pattern columns. For example,
            // ColumnCount 2 (captions plus pattern 0) gives pattern 1.
            int column_count = this.tlpStatus.ColumnCount;
            int add_status_pattern_num = column_count - 1;

            OpenStatusCustomizeForm(add_status_pattern_num, true);
            
            this.rebuild_battle_data = true;
            this.is_updated_status = true;
        }

        /// <summary>
        /// Opens the ability customize dialog in this window's place: this form is hidden, the
        /// dialog takes over its location and size, and any move or resize is copied back
        /// afterwards. If the dialog is not confirmed with OK, nothing changes and no pattern is
        /// added.
        /// </summary>
        private void OpenStatusCustomizeForm(int status_number, bool add)
        {
            CustomizeForm cf = new CustomizeForm(this, "能力値", status_number, new string[]{});

            Visible = false;
            cf.Location = this.Location;
            cf.Size = this.Size;
            cf.StartPosition = FormStartPosition.Manual;
            DialogResult dr = cf.ShowDialog();
            this.Location = cf.Location;
            this.Size = cf.Size;
            Visible = true;
            cf.Dispose();

            if (dr != DialogResult.OK)
            {
                return;
            }

            int total_per = this.character.GetTotalCustomizePercent("能力値", status_number);

            if (add)
            {
                // The model pattern must exist before CreateStatusTableColumn runs, because that
                // method reads it back by index.
                this.character.AddStatusPattern(total_per);
                this.CreateStatusTableColumn(status_number, true);
                this.is_updated_status = true;
            }
            else
            {
                this.character.GetStatusPattern(status_number).SetPercent(total_per);
            }
            
            // Model customizations are reinitialized before the grid is rebuilt from them.
            this.character.InitializeCustomize();
            
            this.UpdateStatusCustomizeGrid();            
        }

        /// <summary>
        /// Appends one column to tlpStatus for a pattern. Rows are 0 for the title, 1 for ST, 2 for
        /// damage, 3 for DX, 4 for IQ, 5 for HT and 6 for movement. n_col is read before
        /// ColumnCount grows, so it is the index of the new column.
        /// </summary>
        private void CreateStatusTableColumn(int status_number, bool is_new)
        {
            int n_col = this.tlpStatus.ColumnCount;

            // The table is hidden while controls are added, so the layout is not redone for each
            // one.
            this.tlpStatus.Visible = false;
            this.tlpStatus.ColumnCount += 1;
            
            this.tlpStatus.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));

            GurpsStatus_Youma gsy = this.character.GetStatusPattern(status_number);

            TextBox txt_status_title = new TextBox();
            txt_status_title.Name = "txtStatusTitle" + status_number;
            txt_status_title.Text = gsy.status_title;
            txt_status_title.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // The Tag stores the pattern number, for the title TextChanged handler.
            txt_status_title.Tag = status_number;
            txt_status_title.TextChanged += new EventHandler(this.txtStatusTitle_TextChanged);

            this.tlpStatus.Controls.Add(txt_status_title, n_col, 0);

            // A new pattern starts with the previous pattern's ST, DX, IQ and HT values, while its
            // controls are bound to the new pattern itself.
            GurpsStatus_Youma gsys = gsy;
            if (is_new)
            {
                gsys = this.character.GetStatusPattern(status_number - 1);
            }

            this.tlpStatus.Controls.Add(this.CreateNewStatusPanel(gsy, gsys.ST, GurpsStatus.STATUS_TYPE.ST, status_number), n_col, 1);
            this.tlpStatus.Controls.Add(this.CreateNewStatusPanel(gsy, gsys.DX, GurpsStatus.STATUS_TYPE.DX, status_number), n_col, 3);
            this.tlpStatus.Controls.Add(this.CreateNewStatusPanel(gsy, gsys.IQ, GurpsStatus.STATUS_TYPE.IQ, status_number), n_col, 4);
            this.tlpStatus.Controls.Add(this.CreateNewStatusPanel(gsy, gsys.HT, GurpsStatus.STATUS_TYPE.HT, status_number), n_col, 5);

            Label lblDamage = new Label();
            lblDamage.Name = "lblBaseDamage" + status_number;
            // The new label copies its look from pattern 0's label. It must be in tlpStatus before
            // UpdateBaseDamage runs, because that method finds the label by name there.
            this.CopyLabel(this.lblBaseDamage0, lblDamage);
            this.tlpStatus.Controls.Add(lblDamage, n_col, 2);
            UpdateBaseDamage(status_number);

            Label lblMovement = new Label();
            lblMovement.Name = "lblBaseMovement" + status_number;
            this.CopyLabel(this.lblBaseMovement0, lblMovement);
            this.tlpStatus.Controls.Add(lblMovement, n_col, 6);
            UpdateBaseMovement(status_number);

            this.tlpStatus.Visible = true;
            this.is_updated_status = true;
        }

        /// <summary>
        /// 能力値条件の表を更新
        /// </summary>
        private void UpdateStatusCustomizeGrid()
        {
            this.dgStatusCustomize.DataSource = null;
            this.dtStatusCustomize.Rows.Clear();

            for (int c = 1; c < this.character.GetStatusPatternCount(); c++)
            {
                System.Data.DataRow row = this.dtStatusCustomize.NewRow();
                row["status_number"] = c;
                row["能力値条件"] = this.character.GetStatusPattern(c).status_title;
                row["限定内容"] = this.character.GetCustomizeString("能力値", c);

                // The total is shown relative to 100%. For example, 130 gives "+30%", 100 gives
                // "+0%", and 80 gives "-20%".
                int per = this.character.GetTotalCustomizePercent("能力値", c) - 100;
                if (per >= 0)
                {
                    row["合計"] = "+" + per + "%";
                }
                else
                {
                    row["合計"] = per + "%";
                }

                row["条件編集"] = "条件編集";
                row["縮小"] = this.character.GetCanUseBattleData("巨大縮小", c, 0, "");

                
                this.dtStatusCustomize.Rows.Add(row);
            }
            
            this.dgStatusCustomize.DataSource = this.dtStatusCustomize;
        }
	}
}
