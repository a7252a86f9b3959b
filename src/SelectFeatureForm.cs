/*
 * Feature, power and weakness picker shown from the main form. On construction it copies the
 * model's master feature table into dtSelectFeature, one display row per master entry, and clones
 * that schema into dtHavingFeature for the features the character already has. Each Initialize
 * call rebuilds the held counts, exclusions and prerequisites, and re-marks each master row's OK
 * value: 1 means selectable, 0 means blocked and shown gray, and -1 means the copy limit is
 * reached and the row is filtered out. The genre list switches the grid between filtered views of
 * the two tables. Opening a row launches EditFeatureForm, and after an OK result the marks are
 * recomputed. Closing only hides the form, so it is reused until exit is called.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;


namespace GurpsCharacterGenerator
{
    public partial class SelectFeatureForm : Form
    {
		bool is_start = true; // 初期化が終わっていない時はイベントの初動作抑制のため有効にしておく

		Form1 parent_form;
		/// <summary>
		/// Genre name last passed to Initialize; the matching "≪key≫" list item is selected.
		/// </summary>
		string key;



		DataTable dtSelectFeature;
		DataView dvFeature;



		/// <summary>
		/// 取得済み特徴
		/// </summary>
		DataTable dtHavingFeature;

		/// <summary>
		/// __最後に取得した特徴名__ と 多重取得した回数 の組み合わせ
		/// </summary>
		Hashtable hshHaveFeature = new Hashtable();



		/// <summary>
		/// Maps each feature name that cannot be taken to the held feature row that forbids it; the
		/// row supplies the name used in the NG message.
		/// </summary>
		Hashtable hshFeatureWithout = new Hashtable();



		/// <summary>
		/// Master rows, keyed both by the name and by the name plus one trailing space. The
		/// held-feature lookup trims trailing spaces and adds exactly one, so a held name still
		/// matches when it carries extra trailing spaces.
		/// </summary>
		Hashtable hshMasterRow = new Hashtable();


		TabDatabase tdFeatureLv;
		TabDatabase tdFeatureFrenquency;



		/// <summary>
		/// 最後に開いた特徴ジャンル
		/// </summary>
		string last_genre="";



		/// <summary>
		/// Direction of the last reading-order sort; None means the next header click sorts
		/// ascending.
		/// </summary>
		System.Windows.Forms.SortOrder last_sort = System.Windows.Forms.SortOrder.None;

		/// <summary>
		/// While true, FormClosing cancels the close and only hides the form; exit clears it so the
		/// form can really close.
		/// </summary>
		bool is_close_cancel = true;



		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="form">親フォーム</param>
		public SelectFeatureForm(Form1 form)
        {
			InitializeComponent();
			// 2016/11/03 ボタンに色を配色
			if (Form1.USE_BUTTON_COLOR)
			{
				this.btnClose.BackColor = Form1.BUTTON_COLOR_CLOSE;
				this.btnEnter.BackColor = Form1.BUTTON_COLOR_ENTRY;
			}

			this.parent_form = form;
			dgFeatureList.AutoGenerateColumns = false;


			Form1.setDoubleBuffer( this );
			Form1.setDoubleBuffer( this.dgFeatureList );




			// The parent's character must already hold these master tables, which is why Form1
			// creates this form only after loading data.
			TabDatabase tdFeature = parent_form.character.GetTabDatabase("特徴");
			this.tdFeatureLv = parent_form.character.GetTabDatabase("特徴レベル");
			this.tdFeatureFrenquency = parent_form.character.GetTabDatabase("特徴頻度");

			// 選択用テーブル作成
			dtSelectFeature = new DataTable();
			this.dtSelectFeature.Columns.Add("特徴名", typeof(string));
			this.dtSelectFeature.Columns.Add( "ＣＰリスト", typeof( string ) );
			this.dtSelectFeature.Columns.Add("説明", typeof(string));
			this.dtSelectFeature.Columns.Add("特徴ジャンル", typeof(string));
			this.dtSelectFeature.Columns.Add("特徴種別", typeof(string));
			this.dtSelectFeature.Columns.Add("よみがな", typeof(string));
			// Default values matter here. 多重取得 1 allows one copy, OK 1 marks a row selectable
			// until it is checked, and FEATURE_NUMBER -1 marks a master row rather than a held
			// feature, which decides the Setup overload in OpenEditForm.
			this.dtSelectFeature.Columns.Add("多重取得", typeof(int)).DefaultValue = 1;
			this.dtSelectFeature.Columns.Add("前提特徴", typeof(string)); // cp列読み替え用
			this.dtSelectFeature.Columns.Add("OK", typeof(int)).DefaultValue = 1 ;
			this.dtSelectFeature.Columns.Add("NG", typeof(string));
			this.dtSelectFeature.Columns.Add("FEATURE_NUMBER", typeof( int ) ).DefaultValue = -1;
			
			// Table names are how Initialize and the genre handler tell the master view and the
			// held view apart.
			this.dtSelectFeature.TableName = "マスターデータ";






			// 取得済みデータ
			dtHavingFeature = dtSelectFeature.Clone();
			dtHavingFeature.TableName = "取得済みデータ";
			dtHavingFeature.DefaultView.Sort = "FEATURE_NUMBER";



			// Must run after tdFeatureLv and tdFeatureFrenquency are set, because AddFeatureRow
			// reads both.
			UpdateFeatureMasterAll(tdFeature);



			// 選択用DataViewの作成
			//※ソート用
			dvFeature = dtSelectFeature.DefaultView;
			dvFeature.Sort = "よみがな";


			is_start = false;


		}

		
		/// <summary>
		/// Refills the master list from the feature table, which is fetched from the parent when
		/// none is passed. It then adds one "user defined" row each for features and powers, unless
		/// the world setting forbids user definitions.
		/// </summary>
		internal void UpdateFeatureMasterAll(TabDatabase tdFeature = null)
		{
			if (tdFeature == null)
			{
				tdFeature = parent_form.character.GetTabDatabase("特徴");
			}



			dtSelectFeature.Rows.Clear();
			foreach (DataRow row_master in tdFeature.Table.Rows)
			{
				AddFeatureRow(row_master, dtSelectFeature);

				hshMasterRow[row_master["特徴名"] + ""] = row_master;
				hshMasterRow[row_master["特徴名"] + " "] = row_master;
			}


			// 2016/11/14 ユーザー定義不可の設定追加 #132
			if (parent_form.character.GetWorldSettingData("ユーザー定義不可")==0)
			{

				// ユーザー特徴定義
				foreach (string type in new string[]{ "特徴","妖力" })
				{
					// User-defined rows have no master entry, so their FEATURE_NUMBER stays -1 and
					// their 多重取得 stays at the default of 1.
					DataRow row= dtSelectFeature.NewRow();
					row["特徴名"] = "ユーザー定義" + type;
					row["ＣＰリスト"] = "任意";
					row["説明"] = "　ユーザーが独自に設定します。";
					row["特徴ジャンル"] = type;
					row["特徴種別"] = "ユーザー定義";
					dtSelectFeature.Rows.Add( row );
				}
			}
		}


		/// <summary>
		/// Selecting the "≪key≫" item runs the genre handler; if no item matches, the current
		/// selection stays.
		/// </summary>
		internal void Initialize(string key)
		{

			this.key = key;


			string find_str = "≪" + key + "≫";
			for (int i = 0; i < lstFeatureGenre.Items.Count; i++)
			{
				if (lstFeatureGenre.Items[i].ToString()== find_str) {

					this.lstFeatureGenre.SelectedIndex = i;
					break;
				}
			}




			// The held state is recomputed on every open, because the character may have changed
			// since the last open. The genre filters are live views, so rows re-mark themselves as
			// OK values change.
			CheckFeatureBuckingAll();

			// Binds the master view when the grid has no source or is showing the held-feature
			// view.
			if (dgFeatureList.DataSource == null || ((DataView)dgFeatureList.DataSource).Table.TableName!=dvFeature.Table.TableName)
			{
				dgFeatureList.DataSource = dvFeature;
			}
		}



		/// <summary>
		/// Rebuilds, from the character's current feature table, the held counts, the exclusion map
		/// and the held-feature list. It then re-marks each master row.
		/// </summary>
		private void CheckFeatureBuckingAll()
		{
			
			hshHaveFeature.Clear();
			hshFeatureWithout.Clear();
			dtHavingFeature.Rows.Clear();



			//----取得済み特徴の取得 ---

			foreach (DataRow row_have in parent_form.character.GetFeatureTable().Rows)
			{
				// 特徴名読み込み
				string featureName = row_have["特徴名"] + "";


				// Held names can start with a full-width space; it is removed so counts and
				// prerequisites match master names.
				featureName = commonRegex.regex.replace( featureName, "^　", "" );

				// この特徴の保有数
				if (hshHaveFeature.ContainsKey(featureName))
				{
					hshHaveFeature[featureName] = (int)hshHaveFeature[featureName] + 1;
				}
				else
				{
					hshHaveFeature[featureName] = 1;
				}


				// 多重取得することを判断するために特徴名+レベルを識別可能にする。
				if ((int)row_have["レベル"] != 0)
				{
					// Adds a "name／level" key for levelled features. Its value is 0, but it is
					// present, so the ContainsKey check for prerequisites accepts a prerequisite
					// written with that level.
					string feature_name_level = featureName + "／" + parent_form.character.GetFeatureLevelName(row_have);
					hshHaveFeature[ feature_name_level + "" ] = 0;
				}



				// この特徴に、共存できない特徴一覧
				foreach (string no_with_feature_name in parent_form.character.GetFeatureWithoutList(featureName,(int)row_have["レベル"]) )
				{
					hshFeatureWithout[ no_with_feature_name ] = row_have;
				}


				// 親特徴-子特徴がレベルによって親になったもの
				foreach (DataRow dr in parent_form.character.GetFeatureParent2Child(featureName, (int)row_have["レベル"]))
				{
					// Child features that this held feature's level turns into parents are blocked
					// in the same way as exclusions.
					hshFeatureWithout[dr["特徴２"]] = row_have;
				}


				// 取得済み特徴にある時マスターに なければ無いref


				// 同名特徴
				DataRow row_feature_master = (DataRow)hshMasterRow[(row_have["特徴名"]+"").TrimEnd(' ')+" "];
				if (row_feature_master != null )
				{
					// The held row shows the character's own name for the feature and its actual
					// cp. It carries a FEATURE_NUMBER of 0 or more, so opening it edits the
					// existing entry instead of adding a new one.
					DataRow new_row = AddFeatureRow(row_feature_master, dtHavingFeature);
					new_row[ "FEATURE_NUMBER" ] = row_have[ "FEATURE_NUMBER" ];
					new_row["特徴名"] = row_have["個別名"];
					new_row["ＣＰリスト"] = row_have["cp"]+"cp";
				}
			} // foreach



			// 各列に取得済み特徴を利用する場合は色を反映させる
			foreach (DataRow row in dtSelectFeature.Rows)
			{
				CheckFeatureBuckingRow(row);
			}
		}


		/// <summary>
		/// Checks run in a fixed order, and the first failure wins. An exclusion sets OK 0.
		/// Reaching the copy limit sets OK -1; for example, 多重取得 2 with two copies held gives 2
		/// &gt;= 2. A missing prerequisite from the "、"-separated list sets OK 0. Otherwise OK is
		/// 1.
		/// </summary>
		private void CheckFeatureBuckingRow(DataRow row)
		{
			if (row == null || row.RowState == DataRowState.Deleted) { return; }
			string featureName = row["特徴名"] + "";

			row["NG"] = "";


			int count;
			// 対象の特徴に、共存できない特徴になった特徴
			if (hshFeatureWithout.ContainsKey( featureName ) )
			{
				row["OK"] = 0;
				row["NG"] ="この" + row["特徴ジャンル"] + "は [" + ((DataRow)hshFeatureWithout[featureName])["特徴名"] + "] と同時には取得できません";
				return;
			}



			// 対象の特徴が、多重取得可能回数に達しているか
			count = 0;
			if (hshHaveFeature.ContainsKey(featureName))
			{
				count = (int)hshHaveFeature[featureName];
			}

			if (count >= (int)row["多重取得"])
			{
				row["OK"] = -1;
				row["NG"] = "この" + row["特徴ジャンル"] + "は " + row["多重取得"] + " 個までしか取得できません";
				return;
			}



			// 特徴ツリーによる前提条件
			string parents = row["前提特徴"]+"";
			if (parents != "")
			{
				// 前提特徴のひとつでも持っていないか
				foreach (string parent in parents.Split(new string[] { "、" }, StringSplitOptions.RemoveEmptyEntries))
				{
					if (hshHaveFeature.ContainsKey( parent ) == false)
					{
						row["OK"] = 0;
						row["NG"] = "この" + row["特徴ジャンル"] + "を取得するには [" + parents + "] が必要です";
						return;
					}
				}
			}
			row["OK"] = 1;
		}





		/// <summary>
		/// 特徴行の複製
		/// </summary>
		/// <param name="base_row">複製するベース行</param>
		/// <param name="dt">追加先テーブル</param>
		/// <returns></returns>
		internal DataRow AddFeatureRow( DataRow base_row, DataTable dt )
		{
			DataRow new_row = dt.NewRow();
			new_row["特徴名"] = TabDatabase.ReplaceHtml2Text(base_row["特徴名"] + "");
			new_row["特徴種別"] = base_row["特徴種別"];
			new_row["よみがな"] = base_row["よみがな"];
			new_row["特徴ジャンル"] = base_row["特徴ジャンル"];
			new_row["多重取得"] = base_row["多重取得"];
			new_row["前提特徴"] = base_row["前提特徴"];
			new_row["説明"] = TabDatabase.ReplaceHtml2Text( base_row["説明文"] );

			// If any frequency row has a multiplier, the cp text becomes "さまざま". Frequency rows
			// without a multiplier only add " ±α" to the cp text.
			DataRow[] frenquency_rows = tdFeatureFrenquency.SearchKey1Array(base_row["特徴名"] + "");
			bool is_option = false;
			string cp_option = "";
			foreach ( DataRow frenquency_row in frenquency_rows )
			{
				if ((frenquency_row["頻度倍率"] + "") != "") {
					is_option = true;
					break;
				}
				cp_option = " ±α";
			}




			if ( is_option )
			{
				new_row["ＣＰリスト"] = "さまざま";
			}
			else
			{
				// Level type 0 shows a flat cost, for example "10cp"; type 1 uses the simple level
				// text; type 2 builds its text from the per-level table; any other type shows
				// level text only when a maximum or minimum level is set, and otherwise leaves the
				// cp column empty.
				switch ( (int)base_row["レベル種別"] )
				{
					case 0:
						new_row[ "ＣＰリスト" ] = base_row[ "ＣＰ／レベル" ] + "cp" + cp_option;
						break;
					case 1:
						new_row[ "ＣＰリスト" ] = GurpsCharacter.FeatureLevelSimple2Text(base_row) + cp_option;//0303 cp表記補足
						break;
					case 2:
						DataRow[] rows_feaLevel = tdFeatureLv.SearchKey1Array(base_row["特徴名"] + "");

						// 2016/02/15 控えめ表示
						// 3レベルを超えて単位が違う場合さまざまで処理する。
						if (rows_feaLevel.Length > 3)
						{
							var is_unit_same = true;
							foreach (DataRow row in rows_feaLevel)
							{
								if ((row["レベル単位"] + "") == "")
								{
									is_unit_same = false;

									break;
								}
							}

							if (!is_unit_same)
							{
								new_row["ＣＰリスト"] = "さまざま";
								break;
							}
						}



						string last_cp = "";
						string cp = "";

						var q = new Queue<string>();


						foreach (DataRow row_level in rows_feaLevel)
						{
							string level_cp = GurpsCharacter.FeatureLevelSimple2Text(row_level);



							// Only changes between consecutive levels are kept. For example,
							// "5cp", "5cp", "10cp" becomes "5cp/10cp" when joined.
							if (last_cp!=level_cp) {
								last_cp = level_cp;
								q.Enqueue(level_cp);


								// 控えめ表示条件
								if (commonRegex.regex.match(level_cp, "cp/").Success || commonRegex.regex.match(level_cp, "～").Success)
								{
									cp = q.Dequeue()+ " ほか";

									break;
								}
							}

						}

						if (cp == "") {
							cp = string.Join("/", q.ToArray()) + cp_option;
						}


						new_row[ "ＣＰリスト" ] = cp;
						break;
					default:

						// 2017/04/13 フォーム表示特徴追加
						if ((int)base_row["最高レベル"] != 0 || (int)base_row["最低レベル"] != 0)
						{
							new_row["ＣＰリスト"] = GurpsCharacter.FeatureLevelSimple2Text(base_row);
						}
						break;
				}
			}


			// The row is returned so callers can overwrite fields, as CheckFeatureBuckingAll does
			// for held features.
			dt.Rows.Add( new_row );
			return new_row;
		}


		#region イベント


		private void lstFeatureGenre_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Ignores selection changes made by the designer or the constructor, blank separator
			// items, and repeat clicks on the same item.
			if (is_start) { return; }



			string value = lstFeatureGenre.SelectedItem+"";

			if (value == "") { return; }
			if (last_genre == value) { return; }//最後にクリックされた特徴と同じ場合はスキップ



			DataView dv;

			if (commonRegex.regex.match(value, "取得済み").Success)
			{
				if (value == "≪取得済み≫")
				{
					dtHavingFeature.DefaultView.RowFilter = "";
				}
				else
				{
					// Filters held features by genre, using the item text with "取得済み" removed. For
					// example, "取得済み弱点" keeps rows of genre "弱点".
					dtHavingFeature.DefaultView.RowFilter = "特徴ジャンル='" + value.Replace("取得済み", "") + "'";
				}


				dv = dtHavingFeature.DefaultView;
			}
			else
			{
				string key = commonRegex.regex.matchOnce(value, "≪(.+)≫");

				// "≪X≫" headers filter by genre, the user-defined header filters by type, and
				// plain items such as "社会系" filter by 特徴種別. OK>=0 hides rows that have reached
				// their copy limit.
				if (key == "ユーザー定義")
				{ dvFeature.RowFilter = "特徴種別='ユーザー定義' AND OK>=0"; }
				else if (key != "")
				{ dvFeature.RowFilter = "特徴ジャンル='" + key + "' AND OK>=0"; }
				else
				{ dvFeature.RowFilter = "特徴種別='" + value + "' AND OK>=0"; }

				dv = dvFeature;
			}



			// Rebinds only when the grid already has a source from a different table; the first
			// binding is left to Initialize.
			if (dgFeatureList.DataSource != null && ((DataView)dgFeatureList.DataSource).Table.TableName != dv.Table.TableName)
			{
				dgFeatureList.DataSource = dv;
			}
			dgFeatureList.AutoResizeRows(); // サイズの再取得Lv0などの時領域が残る

			last_genre= value;
		}

		/// <summary>
		/// 特徴表形式に、色反映
		/// </summary>
		private void dgFeatureList_CellFormatting( object sender, DataGridViewCellFormattingEventArgs e )
		{
			// Acts only while column 2 is formatted, so the color is set once per row.
			// Held-feature rows keep the default OK of 1 and are never grayed.
			if (e.ColumnIndex == 2)
			{
				DataGridViewRow row = dgFeatureList.Rows[e.RowIndex];
				DataRowView drv = (DataRowView)row.DataBoundItem;
				if ( (int)drv["OK"] != 1 )
				{
					row.DefaultCellStyle.BackColor = Color.LightGray;
				}
				else
				{
					row.DefaultCellStyle.BackColor = Color.Empty;
				}
			}
		}

		/// <summary>
		/// [特徴リスト表形式]ヘッダーを操作された事を検知する
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void dgFeatureList_ColumnHeaderMouseClick( object sender, DataGridViewCellMouseEventArgs e )
		{
			

			// The name column toggles between ascending and descending reading order, starting
			// ascending, and moves the sort glyph to that column. A click on the CP column only
			// resets the direction, so the next name click sorts ascending again.
			switch (e.ColumnIndex)
			{
				case 0:
					DataGridViewColumn column = dgFeatureList.Columns[e.ColumnIndex];

					// 「ProgrammaticSort」のチェック
					if ( column.SortMode == DataGridViewColumnSortMode.Programmatic)
					{
						// 「SortedColumn」のチェック
						if (dgFeatureList.SortedColumn != null) {
							if (dgFeatureList.SortedColumn.Equals(column)==false) {
								// 以前の「SortedColumn」から「SortGlyphDirection」をクリア
								dgFeatureList.SortedColumn.HeaderCell.SortGlyphDirection = SortOrder.None;
							}
						}
					}

					

					// DataGridViewColumn.HeaderCellからSortedプロパティを取得してプログラム的にソートする
					last_sort = ( last_sort != SortOrder.Ascending ) ? SortOrder.Ascending : SortOrder.Descending;
					dvFeature.Sort = $"よみがな {( last_sort == SortOrder.Ascending ? "ASC" : "DESC" )}";

					
					column.HeaderCell.SortGlyphDirection = last_sort;
					break;
				case 1:

					//　往還機能無効

					last_sort = SortOrder.None;

					break;
				default:
					break;
			}


		}

		void btnEnter_Click(object sender, EventArgs e)
		{

			// 詳細ボタンの処理
			OpenEditForm();
		}



		private void dgFeatureList_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{

			// 特徴リスト記入箇処理
			if (e.RowIndex < 0) { return;  }


			OpenEditForm();

		}




		/// <summary>
		/// Uses the row of the first selected cell, or else the first selected row. Blocked rows
		/// show their NG reason instead of opening. Held rows, with a FEATURE_NUMBER of 0 or more,
		/// open for editing that entry; master rows open for adding by name. After an OK result the
		/// marks are recomputed.
		/// </summary>
		private void OpenEditForm()
		{
			DataGridViewRow dgv_row=null;

			if (dgFeatureList.SelectedCells.Count > 0)
			{
				dgv_row = dgFeatureList.SelectedCells[0].OwningRow;
			}
			else if (dgFeatureList.SelectedRows.Count > 0)
			{
				dgv_row = dgFeatureList.SelectedRows[0];
			}

			if (dgv_row != null)
			{
				DataRowView drv = (DataRowView)dgv_row.DataBoundItem;

				if ((int)drv["OK"] != 1)
				{
					MessageBox.Show( drv["NG"] + ""); return;
				}

				

				EditFeatureForm add_feature = new EditFeatureForm( parent_form );

				if ((int)drv["FEATURE_NUMBER"] >= 0) {

					// セットアップが問題ない場合（暫定）は設定后パネルを表示し、そうでない場合は耐性表示せず破棄する。（関数調整）
					bool is_setup = add_feature.Setup( drv[ "特徴ジャンル" ] + "", (int)drv[ "FEATURE_NUMBER" ] );
					if ( is_setup == false ) { return; }

				} else {

					// セットアップが問題ない場合（暫定）は設定后パネルを表示し、そうでない場合は耐性表示せず破棄する。（関数調整）
					bool is_setup = add_feature.Setup( drv[ "特徴名" ] + "" );
					if ( is_setup == false ) { return; }

				}


				// 2016/02/13 全削除時、リセット操作が必要となるので以下事
				if (add_feature.ShowDialog() == DialogResult.OK)
				{CheckFeatureBuckingAll();}
				add_feature.Dispose();
			}
		}



		/// <summary>
		/// Hides the form and cancels the close unless exit has cleared the flag, so the same
		/// instance can be shown again.
		/// </summary>
		void SelectFeatureForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			this.Hide();

			e.Cancel = is_close_cancel;
			parent_form.ToTopMost();
		}
		
		private void btnClose_Click( object sender, EventArgs e )
		{
			// 2016/11/14 修正 unexep万一表示されっぱなし対策
			this.Hide();

			parent_form.ToTopMost();
		}

		#endregion

        /// <summary>
        /// The flag must be cleared before Close, otherwise FormClosing would cancel it.
        /// </summary>
        internal void exit()
        {
			is_close_cancel = false;

			Close();

		}
    }
}
