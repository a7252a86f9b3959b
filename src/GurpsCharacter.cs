/*
 * Keeps one character's status, features, feature frequencies, skills and general info in a
 * DataSet, and checks them against master tables held as TabDatabase objects in hshMaster. Master
 * text comes either from a POST response split into named files or from directory layers (basic,
 * local, extra rule dirs, user), loaded by LoadMasterDataDir; CommitMasterData then builds the
 * feature conflict map and the skill memory flag. Character data read from XML or downloaded text
 * goes through InitializeCharaData, which repairs rows against the master tables, so master data
 * must be loaded first. Included (child) features carry a leading full-width space and a cp
 * discount, and are updated when their parent is relevelled or removed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.IO;
using System.Xml;

namespace GurpsCharacterGenerator {
	/// <summary>
	/// Feature, frequency and quirk rows all live in dtFeature and dtFeatureFrequency; rowQuirks
	/// and eidetic_memory_level are caches over those tables that the methods here rebuild or reset
	/// after changes.
	/// </summary>
	internal class GurpsCharacter {
		#region 定数定義
		/// <summary>
		/// Serves two roles: it is the frequency group name that selects a level-table row in
		/// CreateFeatureViewExtraText, and a substring of a skill master's 専門化 text that marks the
		/// skill as taking a specialization.
		/// </summary>
		internal const string FEATURE_SUB_LEVEL_NAME = "種別";
		// 使用不可制限用 親特徴名+"<>"+親特徴Lv 又は 親特徴名
		internal const string FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER = "<>";
		#endregion
		#region メンバー変数定義
		// ダウンロードマスターデータファイル用キーバリューコレクション
		protected Hashtable hshDownloadMasterFile = new Hashtable();

		// キャラクターデータセット
		protected DataSet dsCharacter = new DataSet();
		// 能力値データ
		protected DataTable dtStatus;
		// キャラクター情報データ
		protected DataTable dtCharacterInfomation;
		/// <summary>
		/// Wraps the dtStatus row with STATUS_NUMBER 0; it is null until InitializeCharaData has
		/// run.
		/// </summary>
		private GurpsStatus status;
		/// <summary>
		/// Set to the first character-info row by InitializeCharaData.
		/// </summary>
		protected DataRow rowCharacterInfomation;
		// 特徴データ
		protected DataTable dtFeature;
		// 技能データ
		protected DataTable dtSkill = new DataTable();
		// 特徴頻度データ
		protected DataTable dtFeatureFrequency;
		// キャラクター情報行キャッシュ
		protected Hashtable hshCharaInfo = new Hashtable();
		// 癖データ行
		private DataRow[] rowQuirks;
		// 同時使用不可系統マスターデーブル hash値は配列
		protected Hashtable hshFeatureWithoutOne = new Hashtable();
		// 出力用キャラクターデータファイル名
		protected Hashtable hshOutputCharaDataFileName = new Hashtable();

		// 保持データセット
		protected Hashtable hshMaster = new Hashtable();
		// マスターデータディレクトリ
		protected string MASTER_DIR_BASIC;
		/// <summary>
		/// Set by LoadMasterData; SaveData writes character.xml here.
		/// </summary>
		protected string CURRENT_DIR;
		/// <summary>
		/// Read last by LoadMasterData, only for existing characters, and written by
		/// SaveUserDefine.
		/// </summary>
		internal string USER_DEFINE_DIR;
		/// <summary>
		/// Loaded right after the basic layer, and only when nothing was downloaded.
		/// </summary>
		internal string LOCAL_RULE_DIR;
		// 記憶力レベル
		protected int eidetic_memory_level = -1;
		#endregion
		#region コンストラクタ
		/// <summary>
		/// Because CreateDataTable is virtual, an override runs here, before the derived
		/// constructor's body.
		/// </summary>
		internal GurpsCharacter() {
			CreateDataTable();
		}
		#region マスターデータ読み込みルーチン

		// マスターデータの読込
		internal bool LoadMasterData(string current_dir, string url, Hashtable hshKeyValue, params string[] local_rule_dir) {
			// The response holds every master file in one text; a response that is empty or has no
			// tab is rejected, since master files are tab-separated, and the download map is left
			// unchanged.
			string res = CommonWebAccess.WebAccess.PostHtml(url, hshKeyValue);
			if ((res??"") == "" || res.IndexOf('\t') < 0) { return false; }
			string master_file_name = "";
			StringBuilder sb = new StringBuilder();
			// Format is a file-name line, its content lines, then an EOF line. Splitting on CR and
			// LF with empty entries removed drops blank content lines. Example: lines feature.txt,
			// a<TAB>b, EOF store "a<TAB>b" and "EOF", each followed by a line break, under
			// feature.txt.
			foreach (string one in res.Split("\r\n".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)) {
				if (one == "EOF") {
					sb.AppendLine(one);
					if (hshDownloadMasterFile.ContainsKey(master_file_name)) {
						// A name that appears in several blocks has its texts concatenated, so the
						// stored text can contain EOF in the middle.
						hshDownloadMasterFile[master_file_name] += sb.ToString();
					} else {
						hshDownloadMasterFile[master_file_name] = sb.ToString();
					}
					// Clearing the name makes the next non-EOF line the name of the next file.
					master_file_name = "";
					sb = new StringBuilder();
				} else if (master_file_name == "") {
					master_file_name = one;
				} else {
					sb.AppendLine(one);
				}
			}
			// A chara_id of 0 marks a new character; the entry must be a boxed int or the cast
			// throws.
			LoadMasterData(current_dir, (int)hshKeyValue["chara_id"]==0, local_rule_dir);
			return true;
		}
		// マスターデータの読込
		internal bool LoadMasterData(string current_dir, bool is_new_character, params string[] local_rule_dir) {
			// The directory fields are set even on the downloaded path, because later saves and
			// the user-dir load use them.
			CURRENT_DIR = current_dir;
			USER_DEFINE_DIR = Path.Combine(current_dir, "user");
			LOCAL_RULE_DIR = Path.Combine(current_dir, "local");
			MASTER_DIR_BASIC = Path.Combine(current_dir, "basic");
			// Any downloaded file switches every master load to the download map: a null dir makes
			// LoadTabDataBase look files up by name there.
			if (hshDownloadMasterFile.Count > 0) {
				LoadMasterDataDir(null);
			}else{
				//基本マスターを読み込み
				LoadMasterDataDir(MASTER_DIR_BASIC);
				// The hook runs only on the directory path, between the basic and local layers.
				LoadMasterDataALL();
				//ローカル暫定版を読み込み(基本に無かったものだけ追加される)
				LoadMasterDataDir(LOCAL_RULE_DIR);
				//追加マスターデータを読み込み(基本でもローカルでもオーバーライドされる)
				foreach (string one_ldir in local_rule_dir) {
					// Extra rule dirs are combined with current_dir and loaded after the local
					// layer, in the order given.
					LoadMasterDataDir(Path.Combine(current_dir,one_ldir));
				}
			}
			//ユーザザ定義追加マスターデータを読み込み(基本でも以下同ファイルでもオーバーライドされる)
			//過去id読込み時には基本マスタを利用
			if (!is_new_character) {
				// For an existing character, the user layer is skipped when any character data
				// file (my_status.txt and so on) was downloaded. On the directory path nothing was
				// downloaded, so the user layer is always read there.
				bool is_Exists = false;
				foreach (string file in hshOutputCharaDataFileName.Values) {
					if (hshDownloadMasterFile.ContainsKey(file+".txt")) {
						is_Exists = true;
						break ;
					}
				}
				if (!is_Exists) {
					LoadMasterDataDir(USER_DEFINE_DIR);
				}
			}
			//ローカルorユーザ定義のマスターデータによる修正後の調整を行う
			CommitMasterData();
			return true;
		}
		#endregion
		// データテーブル列作成メイン
		protected virtual void CreateDataTable() {
			// 能力値データテーブル
			dtStatus = EntryCharaDataTable("能力値", "my_status");
			// STATUS_NUMBER is unique with default 0, and InitializeCharaData looks up the row
			// with value 0.
			DataColumn dc = dtStatus.Columns.Add("STATUS_NUMBER", typeof(int));
			dc.Unique = true;
			dc.DefaultValue = 0;
			// Each status starts at 10 with 0 points spent on it.
			dtStatus.Columns.Add("ST", typeof(int)).DefaultValue = 10;
			dtStatus.Columns.Add("ST_cp", typeof(int)).DefaultValue = 0;
			dtStatus.Columns.Add("DX", typeof(int)).DefaultValue = 10;
			dtStatus.Columns.Add("DX_cp", typeof(int)).DefaultValue = 0;
			dtStatus.Columns.Add("IQ", typeof(int)).DefaultValue = 10;
			dtStatus.Columns.Add("IQ_cp", typeof(int)).DefaultValue = 0;
			dtStatus.Columns.Add("HT", typeof(int)).DefaultValue = 10;
			dtStatus.Columns.Add("HT_cp", typeof(int)).DefaultValue = 0;
			// 特徴データテーブル
			dtFeature = EntryCharaDataTable("特徴", "my_feature");
			dtFeature.Columns.Add("特徴ジャンル", typeof(string));
			// FEATURE_NUMBER links a feature to its dtFeatureFrequency rows and to ダメージ master
			// rows through their NUMBER column.
			dc = dtFeature.Columns.Add("FEATURE_NUMBER", typeof(int));
			dc.Unique = true;
			dc.AutoIncrement = true;
			dtFeature.Columns.Add("特徴名", typeof(string));
			// For 癖 rows this holds the quirk slot number, 1 to 5.
			dtFeature.Columns.Add("レベル", typeof(int)).DefaultValue = 0;
			dtFeature.Columns.Add("cp", typeof(int)).DefaultValue = 0;
			dtFeature.Columns.Add("補足", typeof(string));
			dtFeature.Columns.Add("表示補足文", typeof(string));
			// Lock flag: set to 1 on included children, and OR-ed with the master value for
			// required features.
			dtFeature.Columns.Add("変更削除不可", typeof(int)).DefaultValue = 0;
			// The cp discount an included child receives; its cp is 基本ＣＰ minus this value.
			dtFeature.Columns.Add("包括ＣＰ", typeof(double)).DefaultValue = (double)0;
			// 特徴頻度データテーブル
			dtFeatureFrequency = EntryCharaDataTable("特徴頻度", "my_feature_frequency");
			dtFeatureFrequency.Columns.Add("特徴ジャンル", typeof(string));
			// Not unique: a feature may have several frequency rows, one per group name as kept by
			// CreateFeatureFrequency.
			dtFeatureFrequency.Columns.Add("FEATURE_NUMBER", typeof(int)).DefaultValue = 0;
			dtFeatureFrequency.Columns.Add("頻度グループ名", typeof(string));
			dtFeatureFrequency.Columns.Add("頻度ナンバー", typeof(int)).DefaultValue = 0;
			dtFeatureFrequency.Columns.Add("頻度名", typeof(string));
			// 技能データテーブル
			dtSkill = EntryCharaDataTable("技能", "my_skill");
			dtSkill.Columns.Add("技能名", typeof(string));
			// ＦＯＲＭＡＴ２においてマルチユニーク技能は想定しない
			dc = dtSkill.Columns.Add("SKILL_NUMBER", typeof(int));
			dc.Unique = true;
			dc.AutoIncrement = true;
			dtSkill.Columns.Add("専門化", typeof(string));
			dtSkill.Columns.Add("文明レベル", typeof(int)).DefaultValue = 0;
			// A cp of 0 marks a skill known only by default; GetSkillLevel then uses 難易度表示 instead
			// of lv4BaseStatus.
			dtSkill.Columns.Add("cp", typeof(double)).DefaultValue = 0;
			// Level relative to the base status, written by CalcLv4BaseStatus.
			dtSkill.Columns.Add("lv4BaseStatus", typeof(int)).DefaultValue = 0;
			dtSkill.Columns.Add("難易度表示", typeof(string));
			dtSkill.Columns.Add("補足", typeof(string));

			// 名前データテーブル
			dtCharacterInfomation = EntryCharaDataTable("キャラクター情報", "my_character_infomation");
			// 項目名 is unique, so each info key has one row, which hshCharaInfo caches.
			dtCharacterInfomation.Columns.Add("項目名", typeof(string)).Unique = true;
			// Values are stored as double; integer readers such as TotalCP truncate.
			dtCharacterInfomation.Columns.Add("値", typeof(double));
			dtCharacterInfomation.Columns.Add("補足", typeof(string));
		}
		/// <summary>
		/// Adds the table to dsCharacter and records its output file stem; that map drives web
		/// loading, tab-file saving and the user-layer check in LoadMasterData.
		/// </summary>
		protected DataTable EntryCharaDataTable(string table_name, string output_filename) {
			DataTable dt = new DataTable();
			dt.TableName = table_name;
			dsCharacter.Tables.Add(dt);
			hshOutputCharaDataFileName[table_name] = output_filename;
			return dt;
		}
		#endregion
		// キャラクター名のプロパティ
		internal string CharacterName {
			get {
				// The name is kept as HTML-converted text in 補足, with 値 set to 0.
				return GetCharacterInfomationString("キャラクター名");
			}
			set { SetCharacterInfomation("キャラクター名", 0, value); }
		}
		// 保持ＣＰ
		internal int TotalCP {
			get {
				// With no 総ＣＰ row yet, the world setting 初期ＣＰ is written through the setter so
				// later reads find the row; 350 is returned when neither exists.
				DataRow row = GetCharacterInfomationRow("総ＣＰ");
				if (row == null) {
					row = GetMasterRow1("世界設定", "初期ＣＰ");
					if (row != null) {
						TotalCP = (int)row["値"];
						return (int)row["値"];
					}
				} else {
					// The info column holds a double, so it is unboxed as double and then
					// truncated, e.g. 250.0 gives 250.
					return (int)(double)row["値"];
				}
				return 350;
			}
			set { SetCharacterInfomation("総ＣＰ", value, null); }
		}

		// キャラクター情報取得
		internal virtual string GetCharacterInfomationString(string key) {
			// 汎用キャラクター情報から文字列取得
			DataRow row = GetCharacterInfomationRow(key);
			// Text is stored HTML-converted and converted back here; a key with no row gives null.
			if (row != null) { return TabDatabase.ReplaceHtml2Text(row["補足"].ToString(),false); }
			return null;
		}
		internal virtual double GetCharacterInfomationValue(string key, double default_value) {
			// 汎用キャラクター情報から値取得
			DataRow row = GetCharacterInfomationRow(key);
			// Rows added blank by InitializeCharaData have DBNull values, so the default is
			// returned for them too.
			if (row != null && row["値"] != DBNull.Value) { return (double)row["値"]; }
			return default_value;
		}
		internal virtual int GetCharacterInfomationValueInt(string key, int default_value) {
			// The cast truncates toward zero, e.g. 1.9 gives 1.
			return (int)GetCharacterInfomationValue(key, default_value);
		}
		protected virtual DataRow GetCharacterInfomationRow(string key) {
			// The cache is checked first; Select finds rows not yet cached but does not add them.
			// The key is placed inside a quoted filter expression.
			if (hshCharaInfo.ContainsKey(key)) { return (DataRow)hshCharaInfo[key]; }
			DataRow[] rows = dtCharacterInfomation.Select("項目名='" + key + "'");
			if (rows.Length > 0) { return rows[0]; }
			return null;
		}
		// キャラクター情報設定
		internal virtual void SetCharacterInfomation(string key, double value, string text) {
			// Both 値 and 補足 are written on every call, so numeric setters pass null text and text
			// setters pass 0.
			DataRow row = GetCharacterInfomationRow(key);
			if (row == null) {
				row = dtCharacterInfomation.NewRow();
				row["項目名"] = key;
				dtCharacterInfomation.Rows.Add(row);
			}
			row["値"] = value;
			row["補足"] = TabDatabase.ReplaceText2Html(text, false);
			// Caching the row lets later reads skip the Select.
			hshCharaInfo[key] = row;
		}
		/// <summary>
		/// Empty hook for derived classes, called only on the directory path.
		/// </summary>
		protected virtual void LoadMasterDataALL() {
		}
		protected virtual void CommitMasterData() {
			// The conflict map is built from the fully layered 特徴反発 table; SetupSkillType then
			// adds the 記憶力 flag and drops specialized user-defined skills.
			SetupFeatureWituout();
			// 技能系統の特定
			SetupSkillType();
		}
		/// <summary>
		/// Each master is registered through EntryMasterData, which returns the existing
		/// TabDatabase for a title, so every layer loads into the same object. Column setups are
		/// repeated on each layer before the file is read.
		/// </summary>
		protected virtual void LoadMasterDataDir(string dir) {
			TabDatabase td = EntryMasterData("特徴", 1);
			// These feature columns are typed as int, and ＣＰ／レベル as double, matching the casts in
			// GetFeatureLevelCp and FeatureLevelSimple2Text.
			td.SetupIntKeys("レベル種別", "最低レベル", "最高レベル", "ＧＭ確認レベル", "基準ＣＰ", "多重取得");
			td.SetupDoubleKeys("ＣＰ／レベル");
			td.SetupInheritColmuns("レベル種別", -1, "最低レベル", "最高レベル", "ＣＰ／レベル", "基準ＣＰ", "レベル単位");
			td.SetupInheritColmuns("特徴種別", "継承/追記");
			td.SetupInheritColmuns("前提特徴", "");
			td.SetupInheritColmuns("能力値制限", "");
			td.SetupJoinColmuns("ルールブック", "、");
			td.SetupJoinColmuns("説明文", "<hr>");
			// 多重取得 defaults to 1, which EntryChildFeatureOne treats as single-take.
			td.SetupDefaultValue("多重取得", 1);
			LoadTabDataBase(td, dir, "feature.txt");

			// The trailing names are the columns typed as int; the number before them is
			// keys_count.
			LoadMasterDataOne(dir, "feature_frequency.txt", "特徴頻度", 3, "頻度ナンバー", "頻度加算率", "事後加算", "ＧＭ確認レベル");
			LoadMasterDataOne(dir, "feature_in.txt", "特徴包括", 2, "レベルごと", "包括レベル", "レベル加算");
			LoadMasterDataOne(dir, "feature_out.txt", "特徴反発", 2);
			// Read by SetupCharacterBaseSet to add required features to each character.
			TabDatabase td_cs = EntryMasterData("必須特徴", 1);
			td_cs.SetupIntKeys("レベル", "変更削除不可", "マイナス上限に含む");
			td_cs.SetupNoUseColmuns("変更削除不可", -1);
			LoadTabDataBase(td_cs, dir, "character_set.txt");

			// 特徴レベル
			TabDatabase td4lv = EntryMasterData("特徴レベル", 2);
			td4lv.SetupIntKeys("特徴レベル", "最低レベル", "最高レベル", "基準ＣＰ", "ＧＭ確認レベル");
			td4lv.SetupDoubleKeys("ＣＰ／レベル");
			td4lv.SetupJoinColmuns("説明文", "<hr>");
			LoadTabDataBase(td4lv, dir, "feature_lv.txt");

			LoadMasterDataOne(dir, "skill.txt", "技能", 2, "記憶力", "基準能力値補正");
			// 値 is int here, matching the casts in TotalCP and GetWorldSettingData.
			LoadMasterDataOne(dir, "world_setting.txt", "世界設定", 1, "値");

			// 移動力
			TabDatabase td_move = EntryMasterData("移動力", 1);
			td_move.SetupIntKeys("レベル", "最低レベル", "移動力+", "移動力*", "移動力/", "よけ");
			td_move.SetupDoubleKeys("移動力+レベル倍率", "移動力**レベル倍率");
			// Multipliers and divisors default to 1 so that rows leaving them blank hold a neutral
			// value.
			td_move.SetupDefaultValue("移動力**レベル倍率", 1);
			td_move.SetupDefaultValue("移動力*", 1);
			td_move.SetupDefaultValue("移動力/", 1);
			LoadTabDataBase(td_move, dir, "move.txt");

			// 防護点
			LoadMasterDataOne(dir, "damage_resistance.txt", "防護点", 3, "防護点*", "防護点/", "防護点+");
			// 受動防御
			LoadMasterDataOne(dir, "passive_defence.txt", "受動防御", 3, "受動防御*", "受動防御/", "受動防御+");
			// ダメージ
			LoadMasterDataOne(dir, "damage.txt", "ダメージ", 7, "レベル", "NUMBER", "追加ダメージ", "ダイス／Ｌ", "ダイス修正／Ｌ");
			// 素手ダメージ
			LoadMasterDataOne(dir, "damage_bonus.txt", "素手ボーナス", 2, "レベル", "NUMBER", "追加ダメージ", "ダイス修正／Ｌ", "通過後ダメージ");
			// 知力判定
			LoadMasterDataOne(dir, "iq_check.txt", "知力判定", 1, "レベル*", "ボーナス+");

			// 攻撃技能
			TabDatabase td_atk = EntryMasterData("攻撃技能", 2);
			td_atk.SetupIntKeys("ダメージボーナス*", "ダメージボーナス/", "能動防御*", "能動防御/");
			td_atk.SetupDefaultValue("ダメージボーナス*", 1);
			td_atk.SetupDefaultValue("ダメージボーナス/", 0);
			td_atk.SetupDefaultValue("能動防御*", 1);
			td_atk.SetupDefaultValue("能動防御/", 0);
			LoadTabDataBase(td_atk, dir, "atack_skill.txt");
		}
		/// <summary>
		/// Shorthand for masters that need only int column typing.
		/// </summary>
		protected void LoadMasterDataOne(string dir, string file, string title, int keys_count, params string[] int_keys) {
			TabDatabase td_one = EntryMasterData(title, keys_count);
			td_one.SetupIntKeys(int_keys);
			LoadTabDataBase(td_one, dir, file);
		}
		protected TabDatabase EntryMasterData(string title, int keys_count) {
			// Created once per title, so each later layer reuses it.
			if (!hshMaster.ContainsKey(title)) {
				hshMaster[title] = new TabDatabase(title, keys_count);
			}
			return GetTabDatabase(title);
		}
		protected bool LoadTabDataBase(TabDatabase td, string dir, string file) {
			// A null or empty dir selects the download map by file name; a missing file leaves the
			// table as it was. The result is true only for a file read from dir, and the callers
			// here ignore it.
			if ((dir??"") != "") {
				string path = Path.Combine(dir, file);
				if (File.Exists(path)) {
					td.LoadFile(path);
					return true;
				}
			}else if (hshDownloadMasterFile.ContainsKey(file)) {
				td.LoadFileFromText(hshDownloadMasterFile[file].ToString());
			}
			return false;
		}
		internal TabDatabase GetTabDatabase(string db_name) {
			// Null when the title was never registered; the lookup helpers below return null in
			// that case.
			return (TabDatabase)hshMaster[db_name];
		}
		// マスターデータ行取得
		internal DataRow GetMasterRow1(string db_name, string key) {
			TabDatabase td = GetTabDatabase(db_name);
			if (td != null) {
				return td.SearchKey1(key);
			}
			return null;
		}
		internal object GetMasterData(string db_name, string key, string column_name) {
			TabDatabase td = GetTabDatabase(db_name);
			if (td != null) {
				return td.SearchKey1Value(key, column_name);
			}
			return null;
		}
		internal DataRow[] GetMasterRowAll(string db_name, string key) {
			TabDatabase td = GetTabDatabase(db_name);
			if (td != null) {
				return td.SearchKey1Array(key);
			}
			return null;
		}
		internal DataRow GetMasterRow4PrimaryKey(string db_name, string primary_key) {
			TabDatabase td = GetTabDatabase(db_name);
			if (td != null) {
				return td.SearchPrimaryKey(primary_key);
			}
			return null;
		}
		// 世界設定データ取得
		internal int GetWorldSettingData(string key){
			TabDatabase td = GetTabDatabase("世界設定");
			// Returns 0 when the table or key is absent.
			if (td != null) {
				DataRow row = td.SearchKey1(key);
				if (row != null) {
					return (int)row["値"];
				}
			}
			return 0;
		}
		// マスターデータの保存
		protected virtual void SaveMasterData(string dir) {
			// Only rows matching each filter are saved: features with ＧＭ確認レベル -50, user-defined
			// skills, and damage rows tied to a feature.
			Directory.CreateDirectory(dir);
			//特徴保存
			SaveMasterDataOne(dir, "feature.txt", "特徴", "ＧＭ確認レベル=-50");
			SaveMasterDataOne(dir, "skill.txt", "技能", "技能系統='ユーザー定義'");
			SaveMasterDataOne(dir, "damage.txt", "ダメージ", "not NUMBER=0");
		}
		protected void SaveMasterDataOne(string dir, string file, string title, string row_filter) {
			// The filter is a DataView-style expression handed to TabDatabase.SaveFile.
			TabDatabase td = GetTabDatabase(title);
			td.SaveFile(Path.Combine(dir, file), row_filter);
		}
		#region データ読み込みルーチン
		// データ保存読み込み
		internal virtual bool LoadCharaDataXML(string xml_path) {
			// Returns false only when the file is absent.
			if (File.Exists(xml_path)) {
				// データ読み込み
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are rejected and no resolver is set, so reading fetches no external
				// resources.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create(xml_path, settings)) {
					// Rows are read into the existing tables with matching names, then repaired by
					// InitializeCharaData.
					dsCharacter.ReadXml(reader);
				}
				return InitializeCharaData();
			}
			return false;
		}

		// ネットからキャラクターデータを読み込むルーチン
		internal virtual bool LoadCharaDataFromWeb() {
			// Each character table is filled from the downloaded file named by its stem plus .txt,
			// e.g. my_skill.txt for 技能.
			foreach (string key in hshOutputCharaDataFileName.Keys) {
				string file = hshOutputCharaDataFileName[key] + ".txt";
				if (hshDownloadMasterFile.ContainsKey(file)) {
					DataTable dt_tgt = dsCharacter.Tables[key];
					// The TabDatabase wraps the existing table, using its column count as
					// keys_count, so the loaded rows land in dsCharacter.
					TabDatabase td = new TabDatabase(dt_tgt, dt_tgt.Columns.Count);
					td.LoadFileFromText(hshDownloadMasterFile[file].ToString());
				}
			}
			return InitializeCharaData();
		}

		// データ初期化
		internal virtual bool InitializeCharaData() {
			// 能力値データZero行が無かった場合作成
			DataView dv_status = new DataView(dtStatus);
			dv_status.RowFilter = "STATUS_NUMBER=0";
			DataRow row_status;
			if (dv_status.Count == 0) {
				row_status = dtStatus.NewRow();
				dtStatus.Rows.Add(row_status);
			} else {
				row_status = dv_status[0].Row;
			}
			status = new GurpsStatus(row_status);
			// 名前用行が無かった場合作成
			if (dtCharacterInfomation.Rows.Count <= 1) {
				dtCharacterInfomation.Rows.Add(dtCharacterInfomation.NewRow());
			}
			rowCharacterInfomation = dtCharacterInfomation.Rows[0];
			// The cache is rebuilt from every row, keyed by 項目名 as text.
			foreach (DataRow row in dtCharacterInfomation.Rows) {
				hshCharaInfo[row["項目名"].ToString()] = row;
			}
			// For data without a version or older than 1.0.2, wealth features get a renamed key
			// and a level 4 lower, e.g. level 6 becomes 2.
			if (!CheckVersion(1, 0, 2)) {
				// version 1.0.2未満のデータは修正が必要
				foreach (DataRow wealth in GetFeature4Name("財産", true)) {
					wealth["特徴名"] = wealth["特徴名"] + "レベル";
					wealth["レベル"] = (int)wealth["レベル"] - 4;
				}
			}
			// Required features are added before the default pass, so their children are created
			// too.
			SetupCharacterBaseSet();

			//DefaultValue設定
			foreach (DataTable dt in dsCharacter.Tables) {
				foreach (DataRow dr in dt.Rows) {
					foreach (DataColumn dc in dt.Columns) {
						if (dr[dc.ColumnName] == DBNull.Value && dc.DefaultValue != DBNull.Value) {
							dr[dc.ColumnName] = dc.DefaultValue;
						}
					}
				}
			}
			Queue<DataRow> del_row = new Queue<DataRow>();
			// True for data saved at 1.0.19 or later, in which case the renaming block below is
			// skipped.
			bool is_old_skillname_version = CheckVersion(1,0,19);
			foreach (DataRow skill in dtSkill.Rows) {
				// The base name is everything before the first full-width slash, e.g. "A／B" gives
				// "A".
				string skill_base_name = commonRegex.regex.replace(skill["技能名"].ToString(), "／.+", "");
				DataRow row_master = GetMasterRow1("技能", skill_base_name);
				// Deletions are queued because rows cannot be removed while dtSkill.Rows is being
				// enumerated.
				if (row_master == null) { del_row.Enqueue(skill); continue; }
				// A master difficulty that starts or ends with "/" is treated as invalid for
				// character data, and the skill is queued for removal.
				if (commonRegex.regex.match(row_master["難易度"].ToString(), @"^/").Success || commonRegex.regex.match(row_master["難易度"].ToString(), @"/$").Success) { del_row.Enqueue(skill); continue; }
				if (!is_old_skillname_version) {
					string premise = row_master["専門化"].ToString();
					// The master allows a specialization when its 専門化 text contains 種別 or 自発的専門化.
					bool is_regist_specialization = (premise.IndexOf(FEATURE_SUB_LEVEL_NAME) >= 0 || premise.IndexOf("自発的専門化") >= 0);
					//専門化をしない技能であるのに専門化データが入っている
					if (skill["専門化"].ToString() != "" && !is_regist_specialization) {
						skill["補足"] = skill["専門化"];
						skill["専門化"] = "";
					} else if (skill["補足"].ToString() != "" && skill["専門化"].ToString()=="") {
						//専門化をする技能であるのに補足データから専門化データへの移行を行っていない
						if (is_regist_specialization) {
							skill["専門化"] = skill["補足"];
							skill["補足"] = "";
						}
					}
					//技能名の統一修正 ／／を／に統一
					skill["専門化"] = skill["専門化"].ToString().Replace("／", "/");
					// Example: base A, a master 専門化 mentioning 文明, 文明レベル 3 and 専門化 B give
					// "A／文明レベル3・B"; without 文明 it is "A／B", and with neither it is just "A".
					string join_str = skill_base_name;
					string join_prefix = "／";
					//文明レベルで専門化する場合
					if (row_master["専門化"].ToString().IndexOf("文明") >= 0) {
						join_str = join_str + join_prefix + "文明レベル" + skill["文明レベル"];
						join_prefix = "・";
					}
					if (skill["専門化"].ToString() != "") {
						join_str = join_str + join_prefix + skill["専門化"];
					}
					skill["技能名"] = join_str;
				}
				//固定難易度の難易度表示の調整
				if (row_master["基準能力値"].ToString()=="" && row_master["難易度"].ToString()=="固定") {
					if (!commonRegex.regex.match(skill["難易度表示"].ToString(), @"\(固定\)$").Success) {
						skill["難易度表示"] = skill["難易度表示"] + "(固定)";
					}
				}
				// The master row is passed in to avoid a second lookup.
				CalcLv4BaseStatus(skill, row_master);
			}

			// Removed skills are listed to the user in a message box, so this method can show UI.
			if (del_row.Count > 0) {
				Queue<string> res = new Queue<string>();
				while(del_row.Count>0){
					DataRow del = del_row.Dequeue();
					res.Enqueue(del["技能名"].ToString());
					dtSkill.Rows.Remove(del);
				}
				System.Windows.Forms.MessageBox.Show("データに不整合があったので以下の技能を削除しました。\r\n\r\n"+string.Join("\r\n",res.ToArray()));
			}

			//表示補足文の初期調整
			foreach (DataRow feature in GetFeatureTable().Rows) {
				CreateFeatureViewExtraText(feature);
			}
			return true;
		}
		protected virtual void SetupCharacterBaseSet() {
			// Each required feature missing under its exact name is created, takes its lock flag,
			// note and level from the required-feature row, and then gets its included children.
			TabDatabase td_cs = GetTabDatabase("必須特徴");
			foreach (DataRow row_cs in td_cs.Table.Rows) {
				string feature_name = row_cs["必須特徴"].ToString();
				//存在チェック
				if (GetFeature4Name(feature_name, false).Length > 0) { continue; }
				DataRow feature = CreateNewFeatureRow(feature_name, (int)row_cs["レベル"]);
				// OR keeps a lock already set on the new row while adding the master's flag.
				feature["変更削除不可"] = (int)feature["変更削除不可"] | (int)row_cs["変更削除不可"];
				feature["補足"] = row_cs["補足"].ToString();
				feature["レベル"] = (int)row_cs["レベル"];
				//包括特徴の登録
				EntryChildFeature(feature);
			}
		}
		// マスターデータ保存
		internal virtual void SaveUserDefine() {
			// The user directory is what LoadMasterData reads back for existing characters.
			SaveMasterData(USER_DEFINE_DIR);
		}
		internal virtual void SaveUserDefine(string out_dir) {
			SaveMasterData(out_dir);
		}
		#endregion
		#region データ保存読み込みルーチン
		// データ保存
		internal virtual void SaveData() {
			//自動保存
			dsCharacter.WriteXml(Path.Combine(CURRENT_DIR, "character.xml"));
		}
		// データ保存
		internal virtual bool SaveData2TabDatabaseFile(string out_dir) {
			// Writes one file per table named by its stem; a table with no registered stem gives
			// "" through string concatenation and stops the loop with false, after any earlier
			// files were written.
			Directory.CreateDirectory(out_dir);
			foreach (DataTable dt in dsCharacter.Tables) {
				string out_file = "" + hshOutputCharaDataFileName[dt.TableName];
				if (out_file == "") { return false; }
				TabDatabase.SaveTabDatabaseFromDataTable(Path.Combine(out_dir,out_file + ".txt"), dt);
			}
			return true;
		}
		internal virtual Hashtable SaveData2TabDatabaseString() {
			// Same layout as the file save, keyed by stem plus .txt, the keys LoadCharaDataFromWeb
			// reads.
			Hashtable hsh = new Hashtable();
			foreach (DataTable dt in dsCharacter.Tables) {
				string out_file = "" + hshOutputCharaDataFileName[dt.TableName];
				if (out_file == "") { return null; }
				hsh[out_file + ".txt"] = TabDatabase.DataTable2TabDatabaseString(dt);
			}
			return hsh;
		}
		#endregion
		#region 能力値・特徴取得設定
		internal virtual GurpsStatus GetStatus() {
			return status;
		}
		internal virtual DataTable GetFeatureTable() {
			return dtFeature;
		}
		// 特徴取得
		internal virtual DataRow GetFeature(string feature_genre, int feature_number) {
			// A negative number skips the lookup; an unknown or negative number adds a new row of
			// that genre, so this getter can insert.
			if (feature_number >= 0) {
				DataRow[] rows = dtFeature.Select("FEATURE_NUMBER=" + feature_number);
				if (rows.Length > 0) return rows[0];
			}
			return CreateFeatureRow(feature_genre, feature_number);
		}
		// 新規挿入用
		protected virtual DataRow CreateFeatureRow(string feature_genre, int feature_number) {
			// The row is added at once; with a negative number FEATURE_NUMBER comes from
			// AutoIncrement.
			DataRow row = dtFeature.NewRow();
			row["特徴ジャンル"] = feature_genre;
			if (feature_number >= 0) { row["FEATURE_NUMBER"] = feature_number; }
			dtFeature.Rows.Add(row);
			return row;
		}
		// 新規挿入用 特徴名指定
		internal virtual DataRow CreateNewFeatureRow(string feature_name, int level) {
			// Returns null when the master has no such feature; otherwise the new row gets level,
			// cp and level name from the master.
			DataRow feature_row = GetTabDatabase("特徴").SearchKey1(feature_name);
			if (feature_row == null) {
				return null;
			}
			DataRow row = CreateFeatureRow(feature_row["特徴ジャンル"].ToString(), -1);
			row["特徴名"] = feature_row["特徴名"];
			row["レベル"] = level;
			string lv_name = GetFeatureLevelName(row);
			row["cp"] = GetFeatureLevelCp(feature_row, level);
			row["表示補足文"] = lv_name;
			// The reset recomputes the memory level, and every skill level if it changed.
			EideticMemoryLevel = -1;
			return row;
		}
		/// <summary>
		/// Level-table features use the table's 特徴レベル名; otherwise a unit gives level plus unit,
		/// e.g. level 3 with unit X gives "3X"; else "". Null when the master row is missing.
		/// </summary>
		internal virtual string GetFeatureLevelName(DataRow row, DataRow row_master=null) {
			if (row_master == null) {
				row_master = GetTabDatabase("特徴").SearchKey1(row["特徴名"].ToString());
				if (row_master == null) {
					return null;
				}
			}
			string lv_name = "";
			if ((int)row_master["レベル種別"] == 2) {
				//レベルテーブルにある場合
				DataRow rowLevel = GetTabDatabase("特徴レベル").SearchPrimaryKey(row_master["特徴名"] + "\t" + row["レベル"]);
				if (rowLevel != null) {
					lv_name = rowLevel["特徴レベル名"].ToString();
				}
			} else if (row_master["レベル単位"].ToString()!="") {
					lv_name = row["レベル"] + row_master["レベル単位"].ToString();
			}
			return lv_name;
		}
		internal virtual int GetFeatureLevelCp(string feature_name, int level) {
			// A leading full-width space, which included children carry, is stripped so the master
			// is found.
			DataRow row_master = GetMasterRow1("特徴", commonRegex.regex.replace(feature_name, @"^　", ""));
			return GetFeatureLevelCp(row_master, level);
		}
		/// <summary>
		/// Starts from ＣＰ／レベル. Level-table features use that table's value for the level; with a
		/// unit the cost is 基準ＣＰ plus level times ＣＰ／レベル, e.g. 5 + 3 × 2 = 11. The result is
		/// truncated, so 7.5 gives 7.
		/// </summary>
		internal virtual int GetFeatureLevelCp(DataRow row_master, int level) {
			double cp = (double)row_master["ＣＰ／レベル"];
			if ((int)row_master["レベル種別"] == 2) {
				//レベルテーブルにある場合
				DataRow rowLevel = GetTabDatabase("特徴レベル").SearchPrimaryKey(row_master["特徴名"] + "\t" + level);
				if (rowLevel != null) {
					cp = (double)rowLevel["ＣＰ／レベル"];
				}
			} else if (row_master["レベル単位"].ToString()!="") {
				cp = (int)row_master["基準ＣＰ"] + (level * (double)row_master["ＣＰ／レベル"]);
			}
			return (int)cp;
		}
		// 特徴名称で行を取得
		internal virtual DataRow[] GetFeature4Name(string feature_name, bool with_have_parent) {
			DataRow[] rows = dtFeature.Select("特徴名='" + feature_name + "'");
			if (rows.Length == 0 && with_have_parent) {
				if (commonRegex.regex.match(feature_name, @"^　").Success) {
					feature_name = commonRegex.regex.replace(feature_name, @"^　", "");
				} else {
					feature_name = "　" + feature_name;
				}
				rows = dtFeature.Select("特徴名='" + feature_name + "'");
			}
			return rows;
		}
		// 特徴を削除
		internal virtual void RemoveFeature(string feature_genre, int feature_number) {
			// Each matching row drops its damage rows and then its children: a child with cp 0 is
			// deleted recursively, and a paying child is turned back into a standalone feature.
			DataRow[] rows = dtFeature.Select("FEATURE_NUMBER=" + feature_number);
			foreach (DataRow row in rows) {
				if (row.RowState != DataRowState.Deleted) {
					// 次は物理増減させるテーブルデータ作成
					Queue<DataRow> del_row = new Queue<DataRow>();
					// ダメージ表があれば削除
					TabDatabase td_dmg = GetTabDatabase("ダメージ");
					// Damage rows are matched by the feature's name and its FEATURE_NUMBER.
					foreach (DataRow to_del_row in td_dmg.Table.Select("名前='" + row["特徴名"] + "' AND NUMBER=" + row["FEATURE_NUMBER"])) {
						del_row.Enqueue(to_del_row);
					}
					while (del_row.Count > 0) {
						td_dmg.RemoveRow(del_row.Dequeue());
					}
					// 次はこの特徴から必要になる特徴を調べる
					foreach (DataRow child_feature in GetHaveChildFeatureList(row["特徴名"].ToString(), (int)row["レベル"])) {
						//包括によって生えた特徴を持っている場合
						if ((int)child_feature["cp"] == 0) {
							//下位特徴をそのまま消す
							RemoveFeature(child_feature["特徴ジャンル"].ToString(), (int)child_feature["FEATURE_NUMBER"]);
						} else {
							//子特徴（従属する上位特徴）の場合 包括による上位特徴ではないので、デフォルトのＣＰ、レベルが取得される
							child_feature["特徴名"] = commonRegex.regex.replace(child_feature["特徴名"].ToString(), @"^　", "");
							// The discount is cleared and cp recomputed from the master at the
							// child's current level, so the promoted feature costs its normal
							// price.
							child_feature["包括ＣＰ"] = 0;
							DataRow row_master = GetMasterRow1("特徴", child_feature["特徴名"].ToString());
							child_feature["cp"] = GetFeatureLevelCp(row_master, (int)child_feature["レベル"]);
							child_feature["変更削除不可"] = 0;
							// Removes the note EntryChildFeatureOne writes, e.g.
							// "[P]に含まれる(10cp分割引)".
							child_feature["補足"] = commonRegex.regex.replace(child_feature["補足"].ToString(), @".+に含まれる\(.+?cp分割引\)", "");
							CreateFeatureViewExtraText(child_feature, row_master);
						}
					}
					// The parent is removed only after its children were handled, since
					// GetHaveChildFeatureList needs its name and level.
					dtFeature.Rows.Remove(row);
				}
			}
			// Frequencies go for every call, even when no feature row matched.
			RemoveFeatureFrequencyAll(feature_genre, feature_number);
			EideticMemoryLevel = -1;
		}

		/// <summary>
		/// Builds a cost summary. Levels 0 to 0 give "Ncp"; a span under 3 lists every level, e.g.
		/// base 0, 5 per level, levels 1 to 3 give "5cp/10cp/15cp".
		/// </summary>
		internal static string FeatureLevelSimple2Text(DataRow base_row) {
			if ((int)base_row["最高レベル"] == 0 && (int)base_row["最低レベル"] == 0) {
				return (double)base_row["ＣＰ／レベル"] + "cp";
			}
			if ((int)base_row["最高レベル"] - (int)base_row["最低レベル"] < 3) {
				Queue<string> view_cp_name = new Queue<string>();
				for (int lv = (int)base_row["最低レベル"]; lv <= (int)base_row["最高レベル"]; lv++) {
					view_cp_name.Enqueue(((int)base_row["基準ＣＰ"] + ((double)base_row["ＣＰ／レベル"] * lv)) + "cp");
				}
				return string.Join("/", view_cp_name.ToArray());
			} else {
				// Wider spans show a rate: with base 10, 2 per level, minimum 1 and unit U,
				// base_cp is 12, which differs from 2, giving "12＋2cp/U". With no unit it ends in
				// "cp～".
				string cp_unit = "cp/";
				if (base_row["レベル単位"].ToString()=="") {
					cp_unit = "cp～";
				} else {
					cp_unit = "cp/" + base_row["レベル単位"] + "";
				}
				if ((int)base_row["基準ＣＰ"] != 0) {
					double base_cp = (int)base_row["基準ＣＰ"];
					if ((int)base_row["最低レベル"] > 0) {
						base_cp += ((double)base_row["ＣＰ／レベル"] * (int)base_row["最低レベル"]);
					}
					if (base_cp == (double)base_row["ＣＰ／レベル"] || base_row["レベル単位"].ToString()=="") {
						return base_cp + cp_unit;
					} else {
						return base_cp + "＋" + (double)base_row["ＣＰ／レベル"] + cp_unit;
					}
				} else {
					return (double)base_row["ＣＰ／レベル"] + cp_unit;
				}
			}
		}
		// 特徴レベル付加数変更
		internal virtual void ChangeFeatureLevel(DataRow row, int new_level) {
			// The old level is kept because the old children are found through inclusion keys that
			// may carry a level.
			int old_level = (int)row["レベル"];
			// For user-defined features only the level changes; their children are left as they
			// are.
			if (string.Concat(GetMasterData("特徴", row["特徴名"].ToString(), "特徴種別")) == "ユーザー定義") {
				//ユーザー定義：毎回固定ＣＰ制なので子特徴を調整しない
				row["レベル"] = new_level;
				return;
			}
			// Children are taken before the level changes, new ones are entered for the new level,
			// and old ones whose FEATURE_NUMBER is not among the new are removed.
			DataRow[] current_child_features = GetHaveChildFeatureList(row["特徴名"].ToString(), old_level);
			row["レベル"] = new_level;
			DataRow[] new_child_features = EntryChildFeature(row);
			if (current_child_features.Length > 0) {
				//旧子特徴一覧から新子特徴一覧に無いものは削除
				foreach (DataRow old_child_row in current_child_features) {
					bool is_find = false;
					foreach (DataRow new_child_row in new_child_features) {
						if ((int)old_child_row["FEATURE_NUMBER"] == (int)new_child_row["FEATURE_NUMBER"]) {
							is_find = true;
							break;
						}
					}
					if (!is_find) {
						RemoveFeature(old_child_row["特徴ジャンル"].ToString(), (int)old_child_row["FEATURE_NUMBER"]);
					}
				}
			}
			EideticMemoryLevel = -1;
		}
		internal virtual int EideticMemoryLevel {
			get {
				// A negative cache triggers a recompute through the setter, so the getter can
				// rewrite every skill's level.
				if (eidetic_memory_level < 0) {
					EideticMemoryLevel = -1; 
				}
				return eidetic_memory_level;
			}
			set {
				// A nonnegative value is stored as is, with no skill recompute; a negative one
				// reads the level of the first 記憶力 feature, or 0 when there is none.
				if (value >= 0) {
					eidetic_memory_level = value; return;
				}
				int old_level = eidetic_memory_level;
				DataRow[] rows = GetFeature4Name("記憶力", true);
				if (rows.Length > 0) {
					eidetic_memory_level = (int)rows[0]["レベル"];
					// Skills are recomputed only when the level changed; CalcLv4BaseStatus reads
					// the field already set, so no recursion occurs.
					if (old_level != eidetic_memory_level) {
						foreach (DataRow skill_row in dtSkill.Rows) {
							CalcLv4BaseStatus(skill_row);
						}
					}
				} else {
					eidetic_memory_level = 0;
					// Going from -1 to 0 triggers no recompute.
					if (old_level > 0) {
						foreach (DataRow skill_row in dtSkill.Rows) {
							CalcLv4BaseStatus(skill_row);
						}
					}
				}
				return;
			}
		}
		#endregion
		#region 特徴間のテーブル操作
		// 特徴反発テーブル内容の取込み
		private void SetupFeatureWituout() {
			// Each conflict pair is entered in both directions, so either feature lists the other.
			Hashtable hshWithoutOne = new Hashtable();
			foreach (DataRow row in GetTabDatabase("特徴反発").Table.Rows) {
				string feature1 = row["特徴１"].ToString();
				string feature2 = row["特徴２"].ToString();
				AddFeatureWithoutList(hshWithoutOne, feature1, feature2);
				AddFeatureWithoutList(hshWithoutOne, feature2, feature1);
			}
			foreach (string key in hshWithoutOne.Keys) {
				Queue<string> withouts = (Queue<string>)hshWithoutOne[key];
				// レベル指定が入っていたら特徴そのもののwitout情報をマージする
				string ref_key = commonRegex.regex.matchOnce(key, "^(.+)" + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER);
				if ((ref_key??"") != "" && hshWithoutOne.ContainsKey(ref_key)) {
					Queue<string> org_withouts = (Queue<string>)hshWithoutOne[ref_key];
					string[] copied = new string[withouts.Count + org_withouts.Count];
					withouts.CopyTo(copied, 0);
					org_withouts.CopyTo(copied, withouts.Count);
					hshFeatureWithoutOne[key] = copied;
				} else {
					hshFeatureWithoutOne[key] = withouts.ToArray();
				}
			}
		}
		// 特徴反発テーブル取込み補助
		private void AddFeatureWithoutList(Hashtable hshWithoutOne, string feature1, string feature2) {
			if (!hshWithoutOne.ContainsKey(feature1)) { hshWithoutOne[feature1] = new Queue<string>(); }
			((Queue<string>)hshWithoutOne[feature1]).Enqueue(feature2);
		}
		// 特徴反発テーブルの存在チェック＆指定がされているもの
		internal virtual string[] GetFeatureWithoutList(string feature_name, int level) {
			// The level-specific list is used for a nonzero level when it exists; otherwise the
			// bare name's list, else an empty array.
			string hsh_key = feature_name + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + level;
			if (level!=0 && hshFeatureWithoutOne.ContainsKey(hsh_key)) {
				return (string[])hshFeatureWithoutOne[hsh_key];
			} else if (hshFeatureWithoutOne.ContainsKey(feature_name)) {
				return (string[])hshFeatureWithoutOne[feature_name];
			}
			return new string[0];
		}
		// 特徴包括テーブルの階層チェック＆指定がされているものを取得
		internal virtual DataRow[] GetFeatureParent2Child(string feature_name, int level) {
			// Rows with the bare name and with name<>level both match, so both kinds are returned.
			Queue<DataRow> res = new Queue<DataRow>();
			foreach (DataRow row in GetTabDatabase("特徴包括").Table.Rows) {
				string check_name = row["特徴１"].ToString();
				//Level指定がある場合は上書き
				if (check_name == feature_name || check_name == feature_name + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + level) {
					res.Enqueue(row);
				}
			}
			return res.ToArray();
		}
		internal virtual DataRow[] GetFeatureChild2Parent(string feature_name, int level) {
			// Same matching as above, applied to the child column.
			Queue<DataRow> res = new Queue<DataRow>();
			foreach (DataRow row in GetTabDatabase("特徴包括").Table.Rows) {
				string check_name = row["特徴２"].ToString();
				//Level指定がある場合は上書き
				if (check_name == feature_name || check_name == feature_name + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + level) {
					res.Enqueue(row);
				}
			}
			return res.ToArray();
		}
		// 特徴包括テーブル内容を取込み保持特徴により挿入もする
		internal virtual DataRow[] EntryChildFeature(DataRow row_parent) {
			// One child row is created or updated per inclusion row, and all are returned for
			// ChangeFeatureLevel to compare.
			Queue<DataRow> inserted_rows = new Queue<DataRow>();
			int parent_level = (int)row_parent["レベル"];
			foreach (DataRow row_with in GetFeatureParent2Child(row_parent["特徴名"].ToString(), (int)row_parent["レベル"])) {
				inserted_rows.Enqueue(EntryChildFeatureOne(row_parent,row_with,parent_level));
			}
			return inserted_rows.ToArray();
		}
		protected virtual int GetChildFeatureLevel(DataRow child_master, DataRow row_with, int parent_level) {
			//レベル指定があれば取得
			int child_lv = commonRegex.regex.matchOnce2int(row_with["特徴２"].ToString(),FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER+@"(\-?\d+)",0);
			if (child_lv == 0) {
				//指定がなければ計算
				if ((int)row_with["レベルごと"] != 0) {
					child_lv = parent_level * (int)row_with["包括レベル"] / (int)row_with["レベルごと"];
				} else {
					child_lv = (int)row_with["包括レベル"];
				}
			}
			return child_lv;
		}
		protected virtual DataRow EntryChildFeatureOne(DataRow row_parent, DataRow row_with, int parent_level) {
			//包括特徴名
			string child_name = commonRegex.regex.replace(row_with["特徴２"].ToString(), FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + ".+", "");
			//包括特徴のマスターを取得
			DataRow child_master = GetTabDatabase("特徴").SearchKey1(child_name);
			//レベル計算
			int child_lv = GetChildFeatureLevel(child_master, row_with, parent_level);
			//包括ＣＰ取得
			int child_cp = 0;
			// The parents currently held that include this child, used for summing and for the
			// note.
			DataRow[] src_parents = GetHaveParentFeatureList(child_master["特徴名"].ToString(), child_lv);
			//従属レベル加算
			if ((int)row_with["レベル加算"] != 0) {
				//親がレベル加算式の場合は全親の包括特徴を合算してＣＰ計算を行う
				child_lv = 0;
				foreach (DataRow src_parent in src_parents) {
					int src_parent_lv = (int)src_parent["レベル"];
					foreach (DataRow row_with_check_cp in GetFeatureParent2Child(src_parent["特徴名"].ToString(), src_parent_lv)) {
						if (row_with_check_cp["特徴２"].ToString() == child_name) {
							int calc_parent_child_lv = GetChildFeatureLevel(child_master, row_with_check_cp, src_parent_lv);
							child_lv += calc_parent_child_lv;
							child_cp += GetFeatureLevelCp(child_master, calc_parent_child_lv);
							break;
						}
					}
				}
			} else {
				child_cp = GetFeatureLevelCp(child_master, child_lv);
			}

			DataRow child_row = null;
			// A single-take feature the character already holds is reused and locked; its name
			// keeps the leading space only when its cp is 0.
			if ((int)child_master["多重取得"] <= 1) {
				DataRow[] child_feature = GetFeature4Name(child_master["特徴名"].ToString(), true);
				if (child_feature.Length > 0) {
					child_row = child_feature[0];
					child_row["特徴ジャンル"] = child_master["特徴ジャンル"].ToString();
					// あれば変更・無ければ挿入
					child_row["特徴名"] = commonRegex.regex.replace(child_master["特徴名"].ToString(), "^　", "");
					if ((int)child_row["cp"] == 0) {
						child_row["特徴名"] = "　" + child_row["特徴名"];
					}
					child_row["変更削除不可"] = 1;
				}
			}
			// Otherwise an existing space-prefixed row keeps the larger of its level and the new
			// one, or a new locked child row is made.
			if (child_row == null) {
				DataRow[] child_feature = GetFeature4Name("　" + child_master["特徴名"], false);
				if (child_feature.Length > 0) {
					child_row = child_feature[0];
					//子特徴は包括ＣＰが減らされるので合算で大きい方を採用する
					if ((int)child_row["レベル"] < child_lv) {
						child_row["レベル"] = child_lv;
					}
				} else {
					child_row = CreateNewFeatureRow(child_master["特徴名"].ToString(), child_lv);
					child_row["特徴ジャンル"] = child_master["特徴ジャンル"].ToString();
					// あれば変更・無ければ挿入
					child_row["特徴名"] = "　" + child_master["特徴名"];
					child_row["レベル"] = child_lv;
					child_row["変更削除不可"] = 1;
				}
				// The base cost is set only on this path; a reused single-take row keeps its
				// earlier 基本ＣＰ.
				child_row["基本ＣＰ"] = GetFeatureLevelCp(child_master, (int)child_row["レベル"]);
			}

			child_row["包括ＣＰ"] = child_cp;
			// E.g. base 15 with discount 10 leaves 5 cp.
			child_row["cp"] = (double)child_row["基本ＣＰ"] - child_cp;
			// Per-level inclusion names the immediate parent; otherwise every held parent is
			// listed, e.g. "[P][Q]に含まれる(10cp分割引)".
			if ((int)row_with["レベルごと"] != 0) {
				child_row["補足"] = "[" + row_parent["特徴名"] + "]に含まれる(" + child_row["包括ＣＰ"] + "cp分割引)";
			} else {
				string parents = "";
				foreach (DataRow parent_row in src_parents) {
					parents = parents + "[" + parent_row["特徴名"] + "]";
				}
				child_row["補足"] = parents + "に含まれる(" + child_row["包括ＣＰ"] + "cp分割引)";
			}
			CreateFeatureViewExtraText(child_row);
			return child_row;
		}

		// 特徴の説明文取得
		internal virtual string CreateFeatureViewExtraText(DataRow row, DataRow row_master=null) {
			string view_extra_text = row["イメージ"].ToString();
			if (row["補足"].ToString() != "") {
				if (view_extra_text != "") { view_extra_text += "\r\n"; }
				view_extra_text = view_extra_text + row["補足"].ToString();
			}
			if (row_master == null) {
				row_master = GetMasterRow1("特徴", commonRegex.regex.replace(row["特徴名"].ToString(), @"^　", ""));
				if (row_master == null) {
					return null;
				}
			}
			if ((int)row_master["レベル種別"] == 2) {
				//レベルテーブルにある場合
				//頻度取得
				DataRow frequency = GetFeatureFrequency(row["特徴ジャンル"].ToString(), (int)row["FEATURE_NUMBER"], FEATURE_SUB_LEVEL_NAME);
				DataRow rowLevel = null;
				if (frequency != null) {
					rowLevel = GetTabDatabase("特徴レベル").SearchPrimaryKey(row_master["特徴名"] + "\t" + frequency["頻度ナンバー"]);
					if (rowLevel != null && rowLevel["レベル単位"].ToString() != "") {
						if (view_extra_text != "") { view_extra_text += "\r\n"; }
						view_extra_text += row["レベル"] + rowLevel["レベル単位"].ToString();
					}
				} else {
					rowLevel = GetTabDatabase("特徴レベル").SearchPrimaryKey(row_master["特徴名"] + "\t" + row["レベル"]);
					if (rowLevel != null) {
						if (view_extra_text != "") { view_extra_text += "\r\n"; }
						view_extra_text = view_extra_text + rowLevel["特徴レベル名"];
					}
				}
			} else if (row_master["レベル単位"].ToString()!="") {
				if (view_extra_text != "") { view_extra_text += "\r\n"; }
				view_extra_text += row["レベル"] + row_master["レベル単位"].ToString();
			}
			foreach (DataRow frequency in GetFeatureFrequencyAll(row["特徴ジャンル"].ToString(), (int)row["FEATURE_NUMBER"])) {
				if (view_extra_text != "") { view_extra_text += "　／　"; }
				view_extra_text = view_extra_text + frequency["頻度名"];
			}
			row["表示補足文"] = view_extra_text;
			return view_extra_text;
		}

		internal virtual DataRow[] GetHaveParentFeatureList(string feature_name, int level) {
			Queue<DataRow> res = new Queue<DataRow>();
			// A parent key with "<>n" only matches held parents at that level; without it, any
			// held parent of that name matches, in either name form.
			foreach (DataRow row in GetFeatureChild2Parent(feature_name, level)) {
				//レベル指定があれば取得
				string parent_name = commonRegex.regex.replace(row["特徴１"].ToString(), FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + ".+", "");
				int parent_lv = commonRegex.regex.matchOnce2int(row["特徴１"].ToString(), FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + @"(\-?\d+)", 0);
				foreach (DataRow parent in GetFeature4Name(parent_name, true)) {
					if (parent_lv != 0) {
						//指定があれば検索して見つかれば
						if (parent_lv == (int)parent["レベル"]) {
							res.Enqueue(parent);
						}
					} else {
						//指定がなければ見つかれば追加
						res.Enqueue(parent);
					}
				}
			}
			return res.ToArray();
		}

		internal virtual DataRow[] GetHaveChildFeatureList(string parent_feature_name, int level) {
			Queue<DataRow> res = new Queue<DataRow>();
			foreach (DataRow row in GetFeatureParent2Child(parent_feature_name, level)) {
				//レベル指定があれば除外
				string child_name = "　" + commonRegex.regex.replace(row["特徴２"].ToString(), FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + @"\-?\d+", "");
				foreach (DataRow child in GetFeature4Name(child_name, true)) {
					res.Enqueue(child);
				}
			}
			return res.ToArray();
		}
		#endregion
		#region 特徴頻度調整

		// 特徴頻度取得
		internal virtual DataRow[] GetFeatureFrequencyAll(string feature_genre, int feature_number) {
			// All frequency rows for one feature, matched by genre and number.
			return dtFeatureFrequency.Select("特徴ジャンル='" + feature_genre + "' AND FEATURE_NUMBER=" + feature_number);
		}
		// 指定行の記入済ＦＲＥＱＵＥＮＣＹを消す
		internal virtual void RemoveFeatureFrequencyAll(string feature_genre, int feature_number) {
			foreach (DataRow row in GetFeatureFrequencyAll(feature_genre, feature_number)) {
				// Select returns an array, so rows can be removed inside the loop.
				dtFeatureFrequency.Rows.Remove(row);
			}
		}
		// 特徴頻度取得
		internal virtual DataRow GetFeatureFrequency(string feature_genre, int feature_number, string frequency_name) {
			// Only the first row of a group is returned.
			DataRow[] rows = dtFeatureFrequency.Select("特徴ジャンル='" + feature_genre + "' AND FEATURE_NUMBER=" + feature_number + " AND 頻度グループ名='" + frequency_name + "'");
			if (rows.Length > 0) { return rows[0]; }
			return null;
		}
		// 特徴頻度挿入prototype
		internal virtual DataRow CreateFeatureFrequency(string feature_genre, int feature_number, string frequency_name) {
			//重複チェック
			DataRow row = GetFeatureFrequency(feature_genre, feature_number, frequency_name);
			if (row != null) { return row; }
			row = dtFeatureFrequency.NewRow();
			row["特徴ジャンル"] = feature_genre;
			row["FEATURE_NUMBER"] = feature_number;
			row["頻度グループ名"] = frequency_name;
			dtFeatureFrequency.Rows.Add(row);
			return row;
		}
		#endregion
		#region キャラクター情報調整
		/*
		 * 癖の分だけ行を追加する
		 * 癖は５つが上限
		 */
		// 癖ＣＰ
		internal virtual int TotalQuirksCP {
			get {
				int cp = 0;
				// Slot 0 is unused; each filled quirk has cp -1, so five give -5. rowQuirks must
				// already be built through GetQuirks or SetQuirks.
				for (int index = 1; index < rowQuirks.Length; index++) {
					if (rowQuirks[index] != null) {
						cp += (int)rowQuirks[index]["cp"];
					}
				}
				return cp;
			}
		}
		private void CalcQuirksCount(bool force) {
			// Rebuilds the slot array from 癖 rows indexed by their level; a later row with the
			// same level replaces the earlier one, which is deleted.
			if (rowQuirks == null || force) {
				rowQuirks = new DataRow[6];
				Queue<DataRow> del_rows = new Queue<DataRow>();
				foreach (DataRow row in dtFeature.Select("特徴ジャンル='癖'")) {
					int level = (int)row["レベル"];
					if (rowQuirks[level] != null) {
						del_rows.Enqueue(rowQuirks[level]);
					}
					rowQuirks[level] = row;
				}
				while (del_rows.Count > 0) {
					dtFeature.Rows.Remove(del_rows.Dequeue());
				}
				// Empty slots get placeholder rows with cp 0 and no text, so after a build every
				// slot 1 to 5 holds a row.
				for (int level = 1; level < rowQuirks.Length; level++) {
					if (rowQuirks[level] == null) {
						rowQuirks[level] = dtFeature.NewRow();
						rowQuirks[level]["特徴ジャンル"] = "癖";
						rowQuirks[level]["特徴名"] = "癖";
						rowQuirks[level]["レベル"] = level;
						rowQuirks[level]["cp"] = "0";
						rowQuirks[level]["補足"] = "";
						dtFeature.Rows.Add(rowQuirks[level]);
					}
				}
			}
		}
		// 癖を取得
		protected virtual DataRow GetQuirksRow(int no) {
			// Builds the slots on first use.
			CalcQuirksCount(false);
			return rowQuirks[no];
		}
		internal virtual string GetQuirks(int no) {
			DataRow one = GetQuirksRow(no);
			if (one != null) {
				return one["補足"].ToString();
			}
			return "";
		}
		// 癖を設定
		internal virtual DataRow SetQuirks(int no, string quirks) {
			DataRow one = GetQuirksRow(no);
			if (one != null) {
				// Empty text deletes the slot's row and rebuilds, which puts a blank placeholder
				// back in that slot; null is returned.
				if (quirks == "") {
					//空の場合削除
					one["cp"] = 0;
					one["補足"] = "";
					dtFeature.Rows.Remove(one);
					rowQuirks[no] = null;
					CalcQuirksCount(true);
					return null;
				}
			} else if (one == null) {
				//新規挿入
				if (quirks != "") {
					one = dtFeature.NewRow();
					one["特徴ジャンル"] = "癖";
					one["特徴名"] = "癖";
					one["レベル"] = no;
					dtFeature.Rows.Add(one);
					CalcQuirksCount(true);
				} else {
					return null;
				}
			}
			// Each filled quirk costs -1 cp.
			one["cp"] = -1;
			one["補足"] = quirks;
			return one;
		}
		#endregion
		#region 技能取得設定
		// 記憶力を含めたマスターテーブルの整備
		protected virtual void SetupSkillType() {
			// Adds the 記憶力 flag: 1 for mental difficulties, so memory multiplies their cp, 0
			// otherwise; user-defined skills keep any value they have.
			TabDatabase td_master = GetTabDatabase("技能");
			td_master.AddColumn("記憶力", typeof(int), 0);
			DataTable dt_master = td_master.Table;
			Queue<DataRow> del_row = new Queue<DataRow>();
			foreach (DataRow row in dt_master.Rows) {
				//ユーザー定義技能の場合
				if (row["技能系統"].ToString() == "ユーザー定義") {
					// A user-defined skill with a full-width slash after its first character is
					// removed; IndexOf > 0 ignores a slash in first position.
					if (row["技能名"].ToString().IndexOf("／") > 0) {
						del_row.Enqueue(row);
						continue;
					} else {
						if (row["記憶力"] == DBNull.Value) {
							row["記憶力"] = 0;
						}
					}
				} else if (commonRegex.regex.match(row["難易度"].ToString(), @"精神/").Success) {
					row["記憶力"] = 1;
				} else {
					row["記憶力"] = 0;
				}
			}
			// Removal is deferred until the row loop ends.
			while (del_row.Count > 0) {
				td_master.RemoveRow(del_row.Dequeue());
			}
		}
		internal virtual DataTable GetSkillTable() {
			return dtSkill;
		}
		/**
		 * 既存技能数チェック（マルチユニーク技能は存在しないと想定）
		 */
		internal virtual DataRow GetSkill(string skill_name, int skill_number = -1) {
			// Looks up by number, then by exact name, then the first specialization named
			// "name／…".
			DataRow[] rows;
			if (skill_number >= 0) {
				rows = dtSkill.Select("SKILL_NUMBER=" + skill_number);
				if (rows.Length > 0) return rows[0];
			}
			rows = dtSkill.Select("技能名='" + skill_name + "'");
			if (rows.Length > 0) return rows[0];
			rows = dtSkill.Select("技能名 LIKE '" + skill_name + "／%'");
			if (rows.Length > 0) return rows[0];
			return null;
		}
		/**
		 * 新規挿入用
		 */
		internal virtual DataRow CreateSkillRow(string skill_name, int skill_number = -1) {
			// An existing row is returned; otherwise an empty row is added and the caller fills
			// it.
			DataRow row = GetSkill(skill_name, skill_number);
			if (row != null) {
				return row;
			}
			row = dtSkill.NewRow();
			dtSkill.Rows.Add(row);
			return row;
		}
		/**
		 * 技能取得 技能名で行を取得 非習得技能も見る
		 */
		internal virtual DataRow SearchSkill(string skill_name, bool with_non_learning=false) {
			// Rows with cp 0 (default only) are skipped unless with_non_learning is set.
			DataRow[] rows = dtSkill.Select("技能名='" + skill_name + "'");
			foreach (DataRow row in rows) {
				if (with_non_learning || ((double)row["cp"] != (double)0)) {
					return row;
				}
			}
			return null;
		}
		/**
		 * 親技能すべてを検索して最大cpを返す
		 */
		internal virtual DataRow SearchSkillAllSpecialicyTop(string skill_name, bool with_non_learning = false) {
			// Falls back to specializations and keeps the one with the most cp, e.g. 2 and 4 give
			// the 4 row; unlearned specializations count only when the master difficulty is 固定.
			DataRow res = SearchSkill(skill_name, with_non_learning);
			if (res != null) { return res; }
			DataRow row_master = null;
			//重複の無い特殊化のみ
			DataRow[] rows = dtSkill.Select("技能名 LIKE '" + skill_name + "／%'");
			foreach (DataRow row in rows) {
				if (!with_non_learning && (double)row["cp"] == (double)0) {
					if (row_master == null) {
						row_master = GetMasterRow1("技能", skill_name);
					}
					if (row_master == null){ break; }
					if (row_master["難易度"].ToString() != "固定") { continue; }
				}
				if (res == null || (double)res["cp"] < (double)row["cp"]) {
					res = row;
				}
			}
			return res;
		}
		/**
		 * 親技能すべてを検索 //削除処理用
		 */
		internal virtual DataRow[] SearchSkillAllSpecialicy(string skill_name, bool with_non_learning = false) {
			// The base skill row is returned if present; specializations are added only when it is
			// absent.
			Queue<DataRow> res = new Queue<DataRow>();
			string base_name = commonRegex.regex.replace(skill_name, "／.+", "");
			DataRow row = SearchSkill(base_name, with_non_learning);
			if (row != null) { res.Enqueue(row); }
			//重複の無い特殊化のみ
			DataRow[] rows = dtSkill.Select("技能名 LIKE '" + skill_name + "／%'");
			foreach (DataRow row2 in rows) {
				if (with_non_learning || (double)row2["cp"] != (double)0) {
					if (row == null) {
						res.Enqueue(row2);
					}
				}
			}
			return res.ToArray();
		}


		// スキル習得レベル算出
		//	SkillRowの情報とfeatureを比較して
		//	習得レベルをカラムlv4BaseStatusにセットする
		internal int CalcLv4BaseStatus(DataRow row_skill, DataRow row_master = null) {
			// Skills with no cp keep their stored level; a missing master shows a message and
			// returns 0 without writing.
			if ((double)row_skill["cp"] <= 0) { return (int)row_skill["lv4BaseStatus"]; }
			// マスター行の取得
			if (row_master == null) {
				string skill_base_name = commonRegex.regex.replace(row_skill["技能名"].ToString(), "／.+", "");
				row_master = GetMasterRow1("技能", skill_base_name);
				if (row_master == null) {
					System.Windows.Forms.MessageBox.Show("マスターデータが見つからなかった為、[" + skill_base_name + "]は外されました。");
					return 0;
				}
			}
			int res = 0;
			double cp = (double)row_skill["cp"];
			// Each memory level doubles the cp of flagged skills, e.g. level 2 turns 4 cp into 16.
			if ((int)row_master["記憶力"] > 0) {
				cp = cp * Math.Pow(2d, EideticMemoryLevel);
			}
			// 肉体精神格闘分類
			switch (commonRegex.regex.matchOnce(row_master["難易度"].ToString(), @"(.+)/")) {
				case "肉体":
					//cp*4=(Lv+１)/２*ＣＰ：Lv<0:use iq
					res = GetSkillLevel4BaseStatusFromCP(cp, 8, 3);
					break;
				case "精神":
					switch (commonRegex.regex.matchOnce(row_master["難易度"].ToString(), "/(.+)")) {
						case "易":
						case "並":
						case "難":
							//cp*2=Lv+１*ＣＰ：Lv<0:use iq
							res = GetSkillLevel4BaseStatusFromCP(cp, 2, 1);
							break;
						case "至難":
							//cp*4=(Lv+１)/２*ＣＰ：Lv<0:use iq
							res = GetSkillLevel4BaseStatusFromCP(cp, 4, 2);
							break;
						case "特殊1":
							//cp=Lv：Lv<0:use iq*2
							res = (int)cp;
							break;
						case "特殊2":
							//cp=Lv/２：Lv<0:use iq
							res = (int)(cp / 2);
							break;
					}
					break;
				case "格闘動作":
					//cp*2=Lv+１*ＣＰ：Lv<0:use iq
					res = GetSkillLevel4BaseStatusFromCP(cp, 2, 1);
					break;
			}
			// A difficulty naming a cp step overrides the category result above.
			switch (commonRegex.regex.matchOnce(row_master["難易度"].ToString(), @"(\d+)cp")) {
				case "8": res = GetSkillLevel4BaseStatusFromCP(cp, 8, 3); break;
				case "4": res = GetSkillLevel4BaseStatusFromCP(cp, 4, 2); break;
				case "2": res = GetSkillLevel4BaseStatusFromCP(cp, 2, 1); break;
				case "1": res = GetSkillLevel4BaseStatusFromCP(cp, 1, 0); break;
				case "0.5": res = GetSkillLevel4BaseStatusFromCP(cp, -1, -1); break;
			}
			// Whole-text difficulties give one level per 1 or per 2 cp.
			switch (row_master["難易度"].ToString()) {
				case "1cp毎": res = (int)cp; break;
				case "2cp毎": res = (int)(cp / 2); break;
			}
			/*
			 * 基準能力値から難易度を算出する
			 * 並（０）・難（-1）・精神／易（２）・精神／並（３）、精神／難（４）、精神／至難（５）
			 */
			int diff = 0;
			// User-defined skills take their offset from the master's 基準能力値補正.
			if ((string)row_master["ルールブック"] == "ユーザー定義") {
				diff = (int)row_master["基準能力値補正"];
			} else if (commonRegex.regex.matchOnce(row_master["難易度"].ToString(), @"(.+)/")=="格闘動作") {
				switch (commonRegex.regex.matchOnce(row_master["難易度"].ToString(), @"/(.+)")) {
					case "並": diff = 0; break;
					case "難": diff = -1; break;
				}
				// Fighting-move skills return here with offset 0 or -1.
				row_skill["lv4BaseStatus"] = (res + diff);
				return (int)row_skill["lv4BaseStatus"];
			} else {
				switch (commonRegex.regex.matchOnce(row_master["難易度"].ToString(), @"/(.+)")) {
					case "易": diff = -2; break;
					case "並": diff = -3; break;
					case "難": diff = -4; break;
					case "至難": diff = -5; break;
					case "特殊1": diff = -4; break;
					case "特殊2": diff = -5; break;
				}
			}
			row_skill["lv4BaseStatus"] = (res + diff);
			return (int)row_skill["lv4BaseStatus"];
		}
		/// <summary>
		/// A negative cp_step_level is derived from cp_step as a power of two (1, 2, 4, 8 give 0 to
		/// 3); any other step returns 0.
		/// </summary>
		internal static int GetSkillLevel4BaseStatusFromCP(double used_cp, int cp_step, int cp_step_level = -1) {
			if (cp_step_level < 0) {
				//cpstepから逆に段階に変換
				for (int index = 0; index < 4; index++) {
					if (Math.Pow(2, index) == cp_step) {
						cp_step_level = index;
						break;
					}
				}
				if (cp_step_level < 0) { return 0; }
			}
			double cp2_skill_level = used_cp;
			if (cp2_skill_level >= cp_step) {
				// At or above the step: cp / step + step level + 1, truncated, e.g. (12, 8, 3)
				// gives 1.5 + 4 = 5.
				return (int)(cp2_skill_level / cp_step + cp_step_level + 1);
			} else {
				// Below the step, thresholds 0.5, 1, 2, 4 are counted while cp reaches them, e.g.
				// with step level 3, 0.5 cp gives 1, 1 cp gives 2 and 2 cp gives 3.
				double max_cp = 0.5;
				for (int level = 1; level <= cp_step_level + 1; level++) {
					if (max_cp > used_cp) {
						return level - 1;
					}
					max_cp *= 2d;
				}
				return cp_step_level + 1;
			}
		}

		/*
		 * 指定した技能を習得している場合のみのチェック
		 * 技能非取得ででも前提が発動するのでそちら用は非対応
		 */
		// スキルレベルチェック
		internal virtual bool CheckSkillLevel(GurpsStatus status, string skill_name, int skill_level) {
			// True when the skill has no master or its base status is 0; false when it is not
			// held; otherwise the held level plus base status must reach skill_level.
			DataRow row_master = GetMasterRow1("技能", skill_name);
			if (row_master == null) { return true; }
			DataRow skill_row = SearchSkillAllSpecialicyTop(skill_name);
			if (skill_row != null) {
				int base_status = status.GetStatus(string.Concat(GetMasterData("技能", skill_name, "基準能力値")));
				if (base_status == 0) { return true; }
				if ((int)skill_row["lv4BaseStatus"] + base_status < skill_level) { return false; }
				return true;
			}
			return false;
		}
		// スキルレベル確認
		internal virtual int GetSkillLevel(DataRow row_skill, GurpsStatus status, DataRow row_master = null, int max_status = short.MaxValue) {
			if (row_skill == null) { return 0; }
			// Default-only skills are valued from their difficulty text instead of lv4BaseStatus.
			if ((double)row_skill["cp"] == 0) {
				//非取得技能
				return CalcNotLearnSkillLevel(status, (int)row_skill["SKILL_NUMBER"], row_skill["難易度表示"].ToString());
			}
			if (row_master == null) {
				row_master = GetMasterRow1("技能", commonRegex.regex.replace(row_skill["技能名"].ToString(), @"／.+$", ""));
			}
			if (row_master == null) { return 0; }
			// The base comes from the master, or from 専門化 when the master has none.
			string base_name = row_master["基準能力値"].ToString();
			int level = (int)row_skill["Lv4BaseStatus"];
			if (base_name == "") { base_name = row_skill["専門化"].ToString(); }
			NonLearnSkillData nlsd = new NonLearnSkillData(base_name);
			// NonLearnSkillData's plus is added to the relative level; its x and per scale the
			// base value.
			level += nlsd.plus;
			GurpsStatus.STATUS_TYPE st = GurpsStatus.StatusString2StatusType(nlsd.base_name);
			int skill_level = 0;
			// A base that is not a status is another skill, whose level is taken recursively from
			// held rows only.
			if (st == GurpsStatus.STATUS_TYPE.UNKNOWN) {
				DataRow row_status = SearchSkillAllSpecialicyTop(nlsd.base_name, false);
				if (row_status != null) {
					//習得しているものからのみ取得
					skill_level = GetSkillLevel(row_status, status);
				}
			} else if ((double)row_skill["cp"] > 0) {
				skill_level = status.GetStatus(st);
			} else {
				skill_level = Math.Min(status.GetStatus(st), max_status);
			}
			// Integer arithmetic, e.g. base 12, x 1, per 2 and level -1 give 6 - 1 = 5.
			skill_level = skill_level * nlsd.base_status_x / nlsd.base_status_per + level;
			return skill_level;
		}
		internal virtual int GetSkillLevel(string skill_name, GurpsStatus status, int max_status = short.MaxValue) {
			// A status name yields the status capped at max_status; otherwise the skill row is
			// valued, or 0 when it or its master is missing.
			GurpsStatus.STATUS_TYPE st = GurpsStatus.StatusString2StatusType(skill_name);
			int value = 0;
			if (st != GurpsStatus.STATUS_TYPE.UNKNOWN) {
				value = Math.Min(status.GetStatus(st), max_status);
			} else {
				DataRow row_master = GetMasterRow1("技能", commonRegex.regex.replace(skill_name, "／.+$", ""));
				if (row_master == null) { return 0; }
				DataRow row_skill = GetSkill(skill_name);
				if (row_skill == null) { return 0; }
				value = GetSkillLevel(row_skill, status, row_master);
			}
			return value;
		}
		/// <summary>
		/// Uses the top-cp row among the skill and its specializations.
		/// </summary>
		internal virtual int GetSkillLevel4Skill(string skill_name, GurpsStatus status, bool with_non_learning=false) {
			DataRow row = SearchSkillAllSpecialicyTop(skill_name, with_non_learning);
			return GetSkillLevel(row, status);
		}
		internal virtual int CalcNotLearnSkillLevel(GurpsStatus status, int skill_number, string base_status_names) {
			string[] split_by = new string[] { "、" };
			int res = 0;
			// Each "、"-separated alternative is valued with status capped at 20, scaled, plus its
			// bonus; the best one wins and the result is never below 0.
			foreach (string base_status_name in base_status_names.Split(split_by, StringSplitOptions.RemoveEmptyEntries)) {
				NonLearnSkillData nlsd = new NonLearnSkillData(base_status_name);
				int nlskill_level = GetSkillLevel(nlsd.base_name, status, 20) * nlsd.base_status_x / nlsd.base_status_per + nlsd.plus;
				res = Math.Max(res, nlskill_level);
			}
			return res;
		}

		// 技能削除
		internal virtual string[] RemoveSkill(int skill_number, GurpsStatus status) {
			Queue<string> res = new Queue<string>();
			// Returns only the names removed in cascade.
			foreach (DataRow row_skill in dtSkill.Select("SKILL_NUMBER=" + skill_number)) {
				foreach (string removed_skill_name in RemoveSkill(row_skill, status)) {
					res.Enqueue(removed_skill_name);
				}
			}
			return res.ToArray();
		}
		internal virtual string[] RemoveSkill(string skill_name, GurpsStatus status) {
			return RemoveSkill(SearchSkill(skill_name, true), status);
		}
		internal virtual string[] RemoveSkillAll(string skill_name, GurpsStatus status) {
			Queue<string> res = new Queue<string>();
			foreach (DataRow row_skill in SearchSkillAllSpecialicy(skill_name, true)) {
				res.Enqueue(row_skill["技能名"].ToString());
				foreach (string removed_skill_name in RemoveSkill(row_skill, status)) {
					res.Enqueue(removed_skill_name);
				}
			}
			return res.ToArray();
		}
		internal virtual string[] RemoveSkill(DataRow del_row, GurpsStatus status) {
			if (del_row == null) { return new string[0]; }
			// The removed row's base name is what premises are checked against.
			string del_name = commonRegex.regex.replace(del_row["技能名"].ToString(), "／.+", "");
			dtSkill.Rows.Remove(del_row);
			//GM操作などフォロー不要
			if (status == null) { return new string[0]; }
			//技能消した結果、前提条件を満たしていない技能も基本スキルに戻していく
			Queue<string> res = new Queue<string>();
			string[] split_by = new string[] { "、" };
			string[] split_by_or = new string[] { " or " };
			// A master skill is listed when any "、" group of its premises has no " or "
			// alternative, other than the removed name, still met.
			foreach (DataRow row_master in GetTabDatabase("技能").Table.Rows) {
				foreach (string premise in row_master["前提技能"].ToString().Split(split_by, StringSplitOptions.RemoveEmptyEntries)) {
					bool is_break = false;
					foreach (string one in premise.Split(split_by_or, StringSplitOptions.RemoveEmptyEntries)) {
						if (one != del_name && CheckSkillChain(one, status)){
							//削除技能以外で前提を満たしている
							is_break = true;
							break;
						}
					}
					if (!is_break) {
						res.Enqueue(row_master["技能名"].ToString());
						break;
					}
				}
			}
			//リストアップし次第削除処理
			string[] del_skills = res.ToArray();
			res.Clear();
			// Listed skills are removed with all their specializations, and each removal can
			// cascade further.
			foreach (string del_skill in del_skills) {
				foreach(string removed_skill_name in RemoveSkillAll(del_skill, status)) {
					res.Enqueue(removed_skill_name);
				}
			}
			return res.ToArray();
		}

		internal virtual bool CheckSkillChain(string zentei_skill, GurpsStatus status) {
			string[] split_by = new string[] { "、" };
			string[] split_by_or = new string[] { " or " };
			// Every "、" group must pass, and one " or " alternative passing is enough for its
			// group.
			foreach (string one_premise in zentei_skill.Split(split_by, StringSplitOptions.RemoveEmptyEntries)) {
				bool is_break = false;
				foreach (string one in one_premise.Split(split_by_or, StringSplitOptions.RemoveEmptyEntries)) {
					// "＜X＞" requires holding feature X.
					string req_feature = commonRegex.regex.matchOnce(one, @"^＜(.+)＞$") ?? "";
					if (req_feature != "") {
						//特徴による前提確認
						if (GetFeature4Name(req_feature, true).Length > 0) {
							is_break = true;
							break;
						}
					} else {
						//技能による前提確認
						int req_level = commonRegex.regex.matchOnce2int(one, @"(\d+)$", 12);
						string req_name = commonRegex.regex.replace(one, @"(\d+)$", "");
						if (CheckSkillLevel(status, req_name, req_level)) {
							is_break = true;
							break;
						}
					}
				}
				if (!is_break) { return false; }
			}
			return true;
		}
		// 親技能リストの取得
		internal virtual string[] SearchParentSkillList(string base_skill) {
			// Only learned skills are followed; an unlearned or missing parent ends the chain.
			DataRow skill = SearchSkill(base_skill, false);
			if (skill == null) { return new string[0]; }
			// Takes the text after the last "/" of 難易度表示 and drops a trailing +n or -n, e.g.
			// "X/B-2" gives "B".
			string parent_skill = commonRegex.regex.replace(skill["難易度表示"].ToString(), "^.+/", "");
			parent_skill = commonRegex.regex.replace(parent_skill, @"[\+\-]\d+$", "");
			Queue<string> res = new Queue<string>();
			res.Enqueue(parent_skill);
			foreach (string parent_name in SearchParentSkillList(parent_skill)) {
				res.Enqueue(parent_name);
			}
			return res.ToArray();
		}
		// 技能難易度表示の作成
		internal static string CreateSkillDifficultyViewString(DataRow row_master, DataRow row_skill = null) {
			string res = "";
			string base_status;
			// The base is the master's, else the skill's 専門化, else the master's 技能なし値.
			if (row_master["基準能力値"].ToString() != "") {
				base_status = row_master["基準能力値"].ToString();
			} else if(row_skill != null){
				//Ｓ式用基準能力値 or 不正値
				base_status = row_skill["専門化"].ToString();
			} else {
				//技能ペナ無し
				base_status = row_master["技能なし値"].ToString();
			}

			// A difficulty with a slash after its first character gives e.g. "精神/並/IQ"; otherwise
			// the offset follows the base, e.g. "IQ-2/固定".
			if (row_master["難易度"].ToString().IndexOf("/") > 0) {
				res = row_master["難易度"] + "/" + base_status;
			} else {
				string plus = "";
				if ((int)row_master["基準能力値補正"] != 0) {
					plus = row_master["基準能力値補正"].ToString();
				}
				res = base_status + plus + "/" + row_master["難易度"];
			}
			return res;
		}
		// 技能 前提チェック
		internal bool CheckPremise(string premize, string[] group) {
			// The premise is used as an anchored regex alternation, so "A|B" matches "B" and "B "
			// but not "AB".
			premize = @"^(" + premize.TrimEnd(" ".ToCharArray()) + @")\s*$";
			foreach (string one in group) {
				if (commonRegex.regex.match(one, premize).Success){
					return true;
				}
			}
			return false;
		}
		#endregion
		// ダメージ式の作成
		internal static string CreateDamageString(int dice, int plus) {
			// E.g. (2, 0) gives "2D", (1, 3) gives "1D+3" and (1, -2) gives "1D-2".
			if (plus == 0) { return dice + "D"; }
			return dice + "D" + (plus > 0 ? "+" + plus : ""+plus);
		}
		internal bool CheckVersion(int major, int minor, int program) {
			// True when the stored version is at or above the given one; no version gives false.
			// Missing parts count as 0.
			string ver = GetCharacterInfomationString("プログラムバージョン") ?? "";
			if (ver == "") { return false; }
			int ver_major = commonRegex.regex.matchOnce2int(ver, @"^(\d+)", 0);
			int ver_minor = commonRegex.regex.matchOnce2int(ver, @"^\d+\.(\d+)", 0);
			// E.g. "1.0.5" against (1, 0, 2) passes, and "0.9" against major 1 fails.
			if (ver_major != major) { return ver_major > major; }
			if (ver_minor != minor) { return ver_minor > minor; }
			if (commonRegex.regex.matchOnce2int(ver, @"^\d+\.\d+\.(\d+)", 0) < program) { return false; }
			return true;
		}

		internal bool public_open {
			// Stored as 1 or 0 under the key public_open, with no text.
			get { return GetCharacterInfomationValueInt("public_open", 0)!=0; }
			set { SetCharacterInfomation("public_open",value?1:0,null); }
		}
	}
}
