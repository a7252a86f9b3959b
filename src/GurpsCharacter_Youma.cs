/*
 * Adds a second layer of character data on top of GurpsCharacter: 増強 rows, 妖術 rows, several status
 * patterns, and flags that mark battle rows as not usable, plus the extra master files that feed
 * them. LoadMasterDataALL loads the base masters and then the "youma" folder through the
 * overridden LoadMasterDataDir. CommitMasterData then tags each 特徴 master row with a 特徴ジャンル.
 * CreateDataTable adds the extra columns and tables, and InitializeCharaData migrates old data,
 * rebuilds the 増強 caches, wraps each dtStatus row in a GurpsStatus_Youma and fills the no-use
 * hash. The hashtables hshCustomizeString, hshCustomizePercent and hshBattleDataNoUse mirror
 * dtCustomize and dtBattleDataNoUse, and the methods that change those tables also refresh them.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Collections.Generic;
namespace GurpsCharacterGenerator {
	/// <summary>
	/// GURPSのデータを保存する(妖魔夜行用）
	/// </summary>
	class GurpsCharacter_Youma : GurpsCharacter {
    /// <summary>
    /// One row per 増強; base and number name its owner, for example base "妖術" with number equal to
    /// that 妖術's SKILL_NUMBER, or base "能力値" with a status pattern number.
    /// </summary>
    protected DataTable dtCustomize;
    /// <summary>
    /// One row per 妖術 the character holds; its SKILL_NUMBER is the key that 増強 rows and battle
    /// no-use rows point to.
    /// </summary>
    protected DataTable dtYoujutsu;
    /// <summary>妖怪としての名前</summary>
    internal string YoukaiName {
      get {
        // The getter and the setter share the info key "妖怪としての正体"; the key is not derived from the
        // property name.
        return GetCharacterInfomationString("妖怪としての正体");
      }
      set {
        SetCharacterInfomation("妖怪としての正体", 0, value);
      }
    }
    
    /// <summary>
    /// Stays null until LoadMasterDataALL runs.
    /// </summary>
    private string MASTER_DIR_YOUMA;
    /// <summary>
    /// Holds GurpsStatus_Youma objects in STATUS_NUMBER order, so list index i is pattern i and
    /// runs parallel to the rows of dtStatus; AddStatusPattern and RemoveStatusPattern change both
    /// together.
    /// </summary>
    protected ArrayList aryStatus = new ArrayList();
    protected DataTable dtBattleDataNoUse;
    /// <summary>
    /// Key is base, number, pattern_number and skill_name joined by tabs, and the value is the
    /// matching dtBattleDataNoUse row; a present key means "not usable".
    /// </summary>
    protected Hashtable hshBattleDataNoUse = new Hashtable();
    /// <summary>
    /// Rebuilt from scratch by CreateBattleDataTable, with column count depending on the number of
    /// patterns.
    /// </summary>
    protected DataTable dtBattleData;
    
    /// <summary>
    /// Key is base + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + number; the value is the display text
    /// of all 増強 on that owner, one per line.
    /// </summary>
    private Hashtable hshCustomizeString = new Hashtable();
    /// <summary>
    /// Same key as hshCustomizeString; the value is 100 plus the sum of ％ × ％倍率 over the owner's 増強
    /// rows.
    /// </summary>
    private Hashtable hshCustomizePercent = new Hashtable();
    
    /// <summary>
    /// ダイレクトな構築を避ける
    /// </summary>
    internal GurpsCharacter_Youma() : base() {
    }
    #region マスターデータ関連
    /// <summary>
    /// Sorts every 特徴 master row into a 特徴ジャンル. Five 特徴種別 values become "特徴". Four are copied
    /// unchanged. A type that starts with digits and a dot becomes "妖力", and any other type is
    /// copied.
    /// </summary>
    protected override void CommitMasterData() {
      base.CommitMasterData();
      
      // 特徴、弱点名に特徴ジャンルをつける
      DataTable tab = this.GetTabDatabase("特徴").Table;
      // Columns.Add throws DuplicateNameException on an existing name, so this needs one commit
      // per loaded 特徴 table.
      tab.Columns.Add("特徴ジャンル", typeof(String));
      foreach (DataRow row in tab.Rows) {
        // Prefixing "" turns a DBNull type into an empty string; that value reaches default, fails
        // the regex and is stored as "".
        switch ("" + row["特徴種別"]) {
          case "社会系":
          case "肉体系":
          case "精神系":
          case "仲間/敵":
          case "格闘動作":
            row["特徴ジャンル"] = "特徴";
            break;
          case "弱点":
          case "ユーザー定義":
          case "基本セット":
          case "人間としての顔":
            row["特徴ジャンル"] = "" + row["特徴種別"];
            break;
          default:
            // For example "12.炎" matches ^\d+\. and becomes "妖力", while "12炎" has no dot and is
            // copied as is.
            if (commonRegex.regex.match("" + row["特徴種別"], @"^\d+\.").Success) {
              row["特徴ジャンル"] = "妖力";
            }
            else {
              row["特徴ジャンル"] = "" + row["特徴種別"];
            }
            break;
        }
      }
    }
    protected override void LoadMasterDataALL() {
      // The youma folder is a subfolder of CURRENT_DIR and is loaded after the base masters.
      MASTER_DIR_YOUMA = Path.Combine(CURRENT_DIR, "youma");
      base.LoadMasterDataALL();
      this.LoadMasterDataDir(MASTER_DIR_YOUMA);
    }
    /// <summary> 指定したディレクトリからマスターを読み込む </summary>
    protected override void LoadMasterDataDir(string dir) {
      // For every directory passed in, the base files load first and then these seven youma files
      // into their own tabs.
      base.LoadMasterDataDir(dir);
      LoadMasterDataOne(dir, "customize.txt", "増強", 1, new string[] { "増強％", "最高レベル", "妖術種別", "ＧＭ確認レベル" });
      LoadMasterDataOne(dir, "customize_inout.txt", "増強包括反発", 2, new string[] { });
      LoadMasterDataOne(dir, "customize_percent.txt", "増強レベル", 3, new string[] { "分類番号", "増強レベル％" });
      LoadMasterDataOne(dir, "damage.txt", "ダメージ", 4, new string[] { "レベル", "追加ダメージ", "ダイス／Ｌ", "ダイス修正／Ｌ" });
      LoadMasterDataOne(dir, "youjutsu.txt", "妖術", 1, new string[] { "威力コストＬｖ０", "威力コスト", "ＧＭ確認レベル" });
      LoadMasterDataOne(dir, "youjutsu_cost.txt", "妖術コスト", 2, new string[] { "分類番号", "威力コストＬｖ０", "威力コスト", "ＧＭ確認レベル" });
      LoadMasterDataOne(dir, "lv_max4status.txt", "妖力レベル上限", 2, new string[] { "能力値*" });
    }

    protected override void SaveMasterData(string dir) {
      base.SaveMasterData(dir);
      // 信頼できるマスターだけ保存
      this.SaveMasterDataOne(dir, "customize.txt", "増強", "ＧＭ確認レベル=-50");
      this.SaveMasterDataOne(dir, "youjutsu.txt", "妖術", "ＧＭ確認レベル=-50");
      this.SaveMasterDataOne(dir, "customize_percent.txt", "増強レベル", "分類番号>=1000");
    }
		#endregion
    #region 初期化
		protected override void CreateDataTable() {
			base.CreateDataTable();
      
      // COST_PERCENT defaults to 100 and MINIMUM_LEVEL to 1, the same value SetMinimumLevel2Status
      // falls back to.
      this.dtStatus.Columns.Add("COST_PERCENT", typeof(int)).DefaultValue = 100;
      this.dtStatus.Columns.Add("STATUS_TITLE", typeof(string));
      this.dtStatus.Columns.Add("MINIMUM_LEVEL", typeof(int)).DefaultValue = 1;
      
      this.dtCustomize = this.EntryCharaDataTable("増強", "my_customize");
      this.dtCustomize.Columns.Add("base", typeof(string));
      this.dtCustomize.Columns.Add("number", typeof(int));
      this.dtCustomize.Columns.Add("増強名", typeof(string));
      this.dtCustomize.Columns.Add("レベル", typeof(int));
      this.dtCustomize.Columns.Add("補足", typeof(string));
      this.dtCustomize.Columns.Add("％", typeof(int));
      // Default 1 means no 連射 multiplier; InitializeCustomize recomputes this column on every
      // call.
      this.dtCustomize.Columns.Add("％倍率", typeof(int)).DefaultValue = 1;
      this.dtCustomize.Columns.Add("補足表示", typeof(string));
      this.dtCustomize.Columns.Add("ＧＭ確認", typeof(string));
      
      // Filled from the row's cp in CreateNewFeatureRow and from GetFeatureLevelCp in
      // EntryChildFeatureOne.
      this.dtFeature.Columns.Add("基本ＣＰ", typeof(double)).DefaultValue = 0;
      this.dtFeature.Columns.Add("個別名", typeof(string));
      this.dtFeature.Columns.Add("イメージ", typeof(string));
      
      this.dtYoujutsu = EntryCharaDataTable("妖術", "my_youjutsu");
      this.dtYoujutsu.Columns.Add("妖術名", typeof(string));
      // A unique auto-increment key: each new row takes the next number, so a number removed with
      // its row is not handed out again by the counter.
      DataColumn key_col = this.dtYoujutsu.Columns.Add("SKILL_NUMBER", typeof(Int32));
      key_col.Unique = true;
			key_col.AutoIncrement = true;
      this.dtYoujutsu.Columns.Add("個別名", typeof(string));
      this.dtYoujutsu.Columns.Add("イメージ", typeof(string));
      this.dtYoujutsu.Columns.Add("分類名", typeof(string));
      this.dtYoujutsu.Columns.Add("補足", typeof(string));
      this.dtYoujutsu.Columns.Add("表示補足文", typeof(string));
      this.dtYoujutsu.Columns.Add("コスト種別", typeof(int)).DefaultValue = 0;
      this.dtYoujutsu.Columns.Add("威力レベル", typeof(int)).DefaultValue = 0;
      this.dtYoujutsu.Columns.Add("威力基本ＣＰ", typeof(int)).DefaultValue = 0;
      this.dtYoujutsu.Columns.Add("威力ＣＰ", typeof(int)).DefaultValue = 0;
      this.dtYoujutsu.Columns.Add("精度ＣＰ", typeof(double)).DefaultValue = 0;
      this.dtYoujutsu.Columns.Add("合計ＣＰ", typeof(double)).DefaultValue = 0;
      // Added to the base status in GetYoujutsuSkillLevel to give the 妖術's skill level.
      this.dtYoujutsu.Columns.Add("lv4BaseStatus", typeof(int)).DefaultValue = 0;
      this.dtYoujutsu.Columns.Add("基準能力値", typeof(string));
      
      // Stores only "not usable" entries; a battle row with no entry here counts as usable.
      this.dtBattleDataNoUse = EntryCharaDataTable("戦闘使用可否", "my_battle_pattern");
      this.dtBattleDataNoUse.Columns.Add("base", typeof(string));
      this.dtBattleDataNoUse.Columns.Add("number", typeof(int));
      this.dtBattleDataNoUse.Columns.Add("pattern_number", typeof(int));
      this.dtBattleDataNoUse.Columns.Add("skill_name", typeof(string));
		}
    /// <summary> キャラデータ作成直後の初期化(空白)。恒等演算するので何度でも呼んで良い</summary>
    internal override bool InitializeCharaData() {
      base.InitializeCharaData();
      
      // 増強の分類番号を変換する
      if (!CheckVersion(1, 0, 21)) {
        Hashtable hsh_add = new Hashtable();
        DataTable tab_customize_level = GetTabDatabase("増強レベル").Table;
        if (tab_customize_level != null) {
          foreach (DataRow row in tab_customize_level.Select("分類番号>=1000")) {
            string key = row["増強名"] + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + row["分類番号"];
            if (hsh_add.ContainsKey(key)) {
              int number = (int)row["分類番号"];
              int new_number = number + 20;
              row["分類番号"] = new_number;
              // For these entries a character 増強 row stores the 分類番号 in レベル; rows with the old
              // level and a 補足 equal to the master's ユーザー定義 follow the new number.
              foreach (DataRow row_cus in GetCustomizeTable().Select("増強名='" + row["増強名"] + "' AND レベル=" + number + " AND 補足='" + row["ユーザー定義"] + "'")) {
                row_cus["レベル"] = new_number;
              }
            }
            hsh_add[key] = row;
          }
        }
      }

      // 間違っているデータを削除
      if (!CheckVersion(1, 0, 28)) {
        Hashtable hsh_del = new Hashtable();
        foreach (DataRow row in GetCustomizeTable().Rows) {
          string feature_genre = "" + row["base"];
          switch (feature_genre) {
            case "妖術":
              if ( GetYoujutsu(null, (int)row["number"]) == null ) {
                // Rows are gathered first and removed after the loop, so dtCustomize is not
                // changed while its Rows are being enumerated; keying by base and number keeps one
                // entry per owner.
                hsh_del[row["base"] + "\t" + row["number"]] = row;
              }
              break;
          }
        }
        foreach (DataRow row in hsh_del.Values) {
          this.RemoveCustomize("" + row["base"], (int)row["number"]);
        }
      }
      
      // Must come before the status loop, because GetTotalCustomizePercent reads the
      // hshCustomizePercent cache built here.
      this.InitializeCustomize();
      
      // Sorting by STATUS_NUMBER lets pattern n (n > 0) build on pattern n-1, which is already in
      // aryStatus. Its cost percent comes from the 増強 under base "能力値" and number n, and pattern 0
      // is kept without a base.
      DataView view = new DataView(this.dtStatus);
      view.Sort = "STATUS_NUMBER";
      this.aryStatus.Clear();
      foreach (DataRowView row in view) {
        GurpsStatus_Youma status_new = new GurpsStatus_Youma(row.Row);
        int status_pattern = (int)row["status_number"];
        if (status_pattern > 0) {
          status_new.SetBaseStatus(status_pattern, this.GetStatusPattern(status_pattern - 1), this.GetTotalCustomizePercent("能力値", status_pattern));
        }
        this.aryStatus.Add(status_new);
      }
      
      // 戦闘データ
      foreach (DataRow row in this.dtBattleDataNoUse.Rows ) {
        // Re-indexes stored no-use rows under the same tab-joined key that GetCanUseBattleData
        // builds.
        this.hshBattleDataNoUse[row["base"] + "\t" + row["number"] + "\t" + row["pattern_number"] + "\t" + row["skill_name"]] = row;
      }
      
      
      // 表示用テキストの作成
      foreach (DataRow row in GetYoujutsuTable().Rows) {
        this.CreateYoujutsuViewExtraText(row, null);
      }
      
      
      return true;
    }
    #endregion
    #region ステータスパターン情報
    /// <summary> ステータスパターンの数を返す </summary>
    internal int GetStatusPatternCount() {
      return this.aryStatus.Count;
    }

    /// <summary> ステータスパターンを返す </summary>
    internal GurpsStatus_Youma GetStatusPattern(int index) {
      // An index outside 0..Count-1 falls back to the last pattern; for example, with 3 patterns,
      // index 5 returns pattern 2. An empty list makes Count-1 equal -1 and throws.
      if (index >= 0 && index < this.aryStatus.Count) {
        return (GurpsStatus_Youma)this.aryStatus[index];
      }
      else {
        return (GurpsStatus_Youma)this.aryStatus[this.aryStatus.Count - 1];
      }
    }
    
    /// <summary>パターンを追加する。 </summary>
    internal GurpsStatus_Youma AddStatusPattern(int cost_percent) {
      // The new pattern copies ST, DX, IQ and HT from the current last pattern and takes the old
      // count as its number; for example, with patterns 0 and 1 the new one is number 2, based on
      // pattern 1.
      DataRow row_add = this.dtStatus.NewRow();
      GurpsStatus_Youma status_add = new GurpsStatus_Youma(row_add);
      int max_status = this.aryStatus.Count;
      GurpsStatus_Youma status_base = this.GetStatusPattern(max_status - 1);
      status_add.ST = status_base.ST;
      status_add.DX = status_base.DX;
      status_add.IQ = status_base.IQ;
      status_add.HT = status_base.HT;
      status_add.SetBaseStatus(max_status, status_base, cost_percent);
      this.aryStatus.Add(status_add);
      
      // The row joins dtStatus after the object joins aryStatus, keeping both the same length.
      this.dtStatus.Rows.Add(row_add);
      return status_add;
    }
    
    /// <summary> 最後のパターンを削除する。 </summary>
    internal void RemoveStatusPattern() {
      // Drops the last pattern from the list and calls Delete on the last dtStatus row, then
      // recalculates CP for the patterns left.
      this.aryStatus.RemoveAt(this.aryStatus.Count - 1);
      this.dtStatus.Rows[this.dtStatus.Rows.Count - 1].Delete();
      this.ReCalcAllStatusCp();
    }
    
    /// <summary> 基本ステータスを作る </summary>
    private new GurpsStatus GetStatus() {
      return base.GetStatus();
    }
    /// <summary> 全ステータスＣＰを再計算する </summary>
    internal void ReCalcAllStatusCp() {
      // Recalculates each pattern in index order.
      for (int i = 0 ; i < this.GetStatusPatternCount() ; i++) {
        this.GetStatusPattern(i).ReCalcAllCp();
      }
    }
		#endregion
    #region 特徴
		/// <summary> 特徴を文字列から追加する。ＣＰを計算して値を返す </summary>
    internal override DataRow CreateNewFeatureRow(string feature_name, int level) {
      DataRow row = base.CreateNewFeatureRow(feature_name, level);
      
      feature_name = commonRegex.regex.replace(feature_name, @"^\u3000", "");
      DataRow row_master = GetMasterRow1("特徴", feature_name);
      if (row_master == null) { return null; }
      switch ("" + row_master["特徴種別"]) {
        case "社会系":
        case "仲間/敵":
        case "人間としての顔":
          // 特徴名をそのまま弄るのは禁止！
          row["変更削除不可"] = (int)row["変更削除不可"] | 4;
          break;
        default:
          break;
      }
      
      // Keeps the base CP and the starting 個別名 so later edits to cp or the name do not lose the
      // originals.
      row["基本ＣＰ"] = (int)row["cp"];
      row["個別名"] = "" + row["特徴名"];
      
      return row;
    }
    
    /// <summary> 子供特徴を作る </summary>
    /// <param name="row_parent">親特徴の行</param>
    /// <param name="row_with">追加する子供特徴の行</param>
    protected override DataRow EntryChildFeatureOne(DataRow row_parent, DataRow row_with, int parent_level) {
      DataRow row = base.EntryChildFeatureOne(row_parent,row_with,parent_level);
      
      // Looks up the master by 特徴２ with any "<>" plus optional minus and digits removed; for
      // example "X<>-2" becomes "X".
      DataRow row_master = GetMasterRow1("特徴", commonRegex.regex.replace("" + row_with["特徴２"], @"<>\-?\d+", ""));
      row["個別名"] = "" + row["特徴名"];
      
      row["基本ＣＰ"] = GetFeatureLevelCp(row_master, (int)row["レベル"]);
      row["イメージ"] = "";
      // Children of genre "特徴" get lock bit 4 like locked top-level features.
      if ("" + row["特徴ジャンル"] == "特徴") {
        row["変更削除不可"] = (int)row["変更削除不可"] | 4;
      }
      
      return row;
    }
    
    /// <summary> 特徴を削除する </summary>
    internal override void RemoveFeature(string feature_genre, int feature_number) {
      // Also removes the 増強 and battle no-use entries keyed by the same genre and number, so none
      // stay pointing at the removed feature.
      base.RemoveFeature(feature_genre, feature_number);
      this.RemoveCustomize(feature_genre, feature_number);
      this.RemoveCanUseBattleData(feature_genre, feature_number);
    }
		#endregion

    #region 特別な行動制約
    /// <summary> 縮小の数を調べる </summary>
    internal int GetTotalMinimumLevel() {
      int ret = 0;
      foreach (DataRow row in this.GetFeature4Name("縮小", true)) {
        ret += (int)row["レベル"];
      }
      foreach (DataRow row in this.GetFeature4Name("永久縮小", true)) {
        ret += (int)row["レベル"];
      }
      return ret;
    }
    
    /// <summary>
    /// Reads the "巨大縮小" flag with status_number as the number and 0 as the pattern. When usable,
    /// the pattern's MinimumLevel is the 縮小 total; otherwise it resets to 1.
    /// </summary>
    internal void SetMinimumLevel2Status(int status_number) {
      bool use = this.GetCanUseBattleData("巨大縮小", status_number, 0, "");
      if (use) {
        this.GetStatusPattern(status_number).MinimumLevel = this.GetTotalMinimumLevel();
      }
      else {
        this.GetStatusPattern(status_number).MinimumLevel = 1;
      }
    }
    
    #endregion

    #region 特徴　第四世代

    /// <summary>
    /// Starts from max_default and lowers it with each 妖力レベル上限 master row for the feature to that
    /// row's 基準能力値 status × 能力値*. For example, default 20, IQ 12 and × 1 give 12.
    /// </summary>
    internal int GetMaxYouryokuLevel4Status(string feature_name, int status_number, int max_default) {
      GurpsStatus_Youma st = this.GetStatusPattern(status_number);
      int max = max_default;
      foreach (DataRow row in this.GetMasterRowAll("妖力レベル上限",feature_name)) {
        max = Math.Min(max, st.GetStatus("" + row["基準能力値"]) * (int)row["能力値*"]);
      }
      return max;
    }

    #endregion
    #region 特徴　特殊表示

    internal override string CreateFeatureViewExtraText(DataRow row, DataRow row_master = null) {
      // A 個別名 equal to the 特徴名 with a leading ideographic space is reset to the plain name; the
      // base is then called with a null master.
      if ("" + row["個別名"] == "　" + row["特徴名"]) {
      // 個別名が入っている特徴名ってたまにあるのね
        row["個別名"] = "" + row["特徴名"];
      }
      return base.CreateFeatureViewExtraText(row, null);
    }
    #endregion
    #region 増強
    /// <summary>増強テーブルを返す</summary>
    internal DataTable GetCustomizeTable() {
      return this.dtCustomize;
    }
    /// <summary>該当増強の行を検索する</summary>
    /// <returns>該当したビュー</returns>
		internal DataView GetCustomize(string key, int data_number) {
      DataView view_cus = new DataView(this.dtCustomize);
      // "ユーザー定義" matches the number under any of the bases 特徴, 妖力 or 弱点; every other key must
      // match base exactly. The returned view stays live over dtCustomize.
      if (key == "ユーザー定義") {
        view_cus.RowFilter = "number=" + data_number + " AND (base='特徴' OR base='妖力' OR base='弱点')";
      }
      else {
        view_cus.RowFilter = "base='" + key + "' AND number=" + data_number;
      }
      return view_cus;
    }
    
    /// <summary>増強情報を入れなおす。</summary>
    internal void InitializeCustomize() {
      this.hshCustomizeString.Clear();
      this.hshCustomizePercent.Clear();
      // 同じ部分倍率を持つ増強を調べる。
      Hashtable hsh = new Hashtable();
      foreach (DataRow row in this.dtCustomize.Rows) {
        string key = row["base"] + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + row["number"];
        if ("" + row["増強名"] == "連射") {
          if (! hsh.ContainsKey(key)) {
            hsh[key] = 1;
          }
          // Each owner with 連射 gets 1 plus its 連射 levels; for example one 連射 at level 2 gives 3.
          hsh[key] = (int)hsh[key] + (int)row["レベル"];
        }
        // Resets every multiplier so a 連射 removed since the last call no longer counts.
        row["％倍率"] = 1;
      }
      foreach (DataRow row in this.dtCustomize.Rows) {
        string key = row["base"] + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + row["number"];
        // Only non-連射 rows with a positive ％ take the multiplier; for example +20% with 連射 level 2
        // becomes ×3 and adds 60.
        if ("" + row["増強名"] != "連射" && (int)row["％"] > 0 && hsh.ContainsKey(key)) {
          row["％倍率"] = (int)hsh[key];
        }
      }

      foreach (DataRow row in this.dtCustomize.Rows) {
        string key = row["base"] + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + row["number"];
        string add_str = "";
        if (this.hshCustomizeString.ContainsKey(key)) {
          // A line break goes in only when the owner already has text, so the first 増強 starts its
          // own string.
          add_str += "\r\n";
        }
        add_str += row["増強名"];
        if ("" + row["補足表示"] != "") {
          add_str += "／" + row["補足表示"];
        }
        int val = (int)row["％"];
        // Zero shows as "(+0%)", and a negative value shows with its sign and no multiplier, for
        // example "(-10%)".
        if (val >= 0) {
          if ((int)row["％倍率"] == 1) {
            add_str += " (+" + val + "%)";
          }
          else {
            add_str += " (+" + val + "% x" + row["％倍率"] + ")";
          }
        }
        else {
          add_str += " (" + val + "%)";
        }
        // A missing key yields null, and null + string gives just the string.
        this.hshCustomizeString[key] = this.hshCustomizeString[key] + add_str;

        if (!this.hshCustomizePercent.ContainsKey(key)) {
          // Each owner starts from 100, so +20% ×3 and -10% give 150.
          this.hshCustomizePercent[key] = 100;
        }
        this.hshCustomizePercent[key] = (int)this.hshCustomizePercent[key] + ((int)row["％"] * (int)row["％倍率"]);
      }
    }
    
    /// <summary>増強情報文字列のを返す。</summary>
    internal string GetCustomizeString(string key, int data_number) {
      // "" + null gives an empty string for an owner with no 増強.
      return "" + this.hshCustomizeString[key + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + data_number];
    }
    
    /// <summary>増強情報％を返す。</summary>
    internal int GetTotalCustomizePercent(string key, int data_number) {
      if (this.hshCustomizePercent.ContainsKey(key + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + data_number)) {
        // Clamped to at least 50; for example 100 − 70 = 30 returns 50, and an owner with no 増強
        // returns 100.
        return Math.Max((int)this.hshCustomizePercent[key + FEATURE_MASTER_WITHOUT_LEVEL_SPLITTER + data_number],50);
      }
      else {
        return 100;
      }
    }

    /// <summary>該当増強情報を削除する。</summary>
    internal void RemoveCustomize(string key, int data_number) {
      DataView view_cus = this.GetCustomize(key, data_number);

      // The rows are copied out first because removing rows changes the DataView being enumerated.
      Queue<DataRow> que = new Queue<DataRow>();
      foreach (DataRowView row in view_cus) {
        que.Enqueue(row.Row);
      }
      
      bool change = false;
      while (que.Count > 0) {
        DataRow row = que.Dequeue();
        // Detached and Deleted rows are skipped, so only rows still in the table are removed.
        switch (row.RowState) {
          case DataRowState.Detached:
            break;
          case DataRowState.Deleted:
            break;
          default:
            view_cus.Table.Rows.Remove(row);
            change = true;
            break;
        }
      }
      
      // The caches are rebuilt only when a row was really removed.
      if (change) {
        this.InitializeCustomize();
      }
    }
		#endregion
    #region 妖術
    /// <summary> 妖術データテーブルを返す </summary>
    internal virtual DataTable GetYoujutsuTable() {
      return this.dtYoujutsu;
    }
    /// <summary>妖術があれば行を返す</summary>
    internal virtual DataRow GetYoujutsu(string youjutsu_name, int skill_number = -1) {
      // A number of 0 or more is tried first; when it matches nothing, or is the default -1, the
      // lookup falls back to the name.
      if (skill_number >= 0) {
        DataRow[] rows_skillnumber = this.dtYoujutsu.Select("SKILL_NUMBER=" + skill_number);
        if (rows_skillnumber.Length > 0) { return rows_skillnumber[0]; }
      }
      
      //同時に取ることはないと思う妖術は名前で取る
      DataRow[] rows = this.dtYoujutsu.Select("妖術名='" + youjutsu_name + "'");
      if (rows.Length > 0) { return rows[0]; }

      return null;
    }
    
    /// <summary>妖術行を作成する</summary>
    internal virtual DataRow CreateYoujutsu(string youjutsu_name) {
      DataRow row = this.dtYoujutsu.NewRow();
      // The row joins the table with its column defaults before the name is set.
      this.dtYoujutsu.Rows.Add(row);
      row["妖術名"] = youjutsu_name;
      return row;
    }
    
    /// <summary>妖術があれば行を返す</summary>
    internal virtual DataRow SearchYoujutsu(string youjutsu_name) {
      DataRow[] rows = this.dtYoujutsu.Select("妖術名='" + youjutsu_name + "'");
      if (rows.Length > 0) { return rows[0]; }
      return null;
    }
    
    /// <summary>妖術の使用能力値を返す</summary>
    internal virtual int GetYoujutsuSkillLevel(DataRow row_youjutsu, GurpsStatus status) {
      // The skill level is the status chosen by 精度基準 plus lv4BaseStatus; for example DX 11 and 2
      // give 13, and an unknown status gives 0.
      GurpsStatus.STATUS_TYPE st = this.GetYoujutsuSkillStatus("" + row_youjutsu["妖術名"]);
      if (st == GurpsStatus.STATUS_TYPE.UNKNOWN) return 0;
      int point = (int)row_youjutsu["lv4BaseStatus"];
      int basestatus = status.GetStatus(st);
      return basestatus + point;
    }
    
    /// <summary>妖術にマッチする能力値を返す</summary>
    internal GurpsStatus.STATUS_TYPE GetYoujutsuSkillStatus(string youjutsu_name) {
      DataRow row_master = GetMasterRow1("妖術", youjutsu_name);
      if (row_master == null) { return GurpsStatus.STATUS_TYPE.UNKNOWN; }
      return this.GetYoujutsuSkillStatus(row_master);
    }
    
    /// <summary>妖術にマッチする能力値を返す</summary>
    internal GurpsStatus.STATUS_TYPE GetYoujutsuSkillStatus(DataRow row_youjutsu_master) {
      GurpsStatus.STATUS_TYPE ret_status = GurpsStatus.STATUS_TYPE.UNKNOWN;
      // Only "肉体" (DX) and "精神" (IQ) map to a status; any other value stays UNKNOWN.
      switch ("" + row_youjutsu_master["精度基準"]) {
        case "肉体": ret_status = GurpsStatus.STATUS_TYPE.DX; break;
        case "精神": ret_status = GurpsStatus.STATUS_TYPE.IQ; break;
      }
      return ret_status;
    }

    /// <summary>妖術の使用能力値を返す</summary>
    internal virtual int GetYoujutsuSkillLevel(string skill_name, GurpsStatus status) {
      DataRow row = this.SearchYoujutsu(skill_name);
      return this.GetYoujutsuSkillLevel(row, status);
    }
    
    /// <summary>前提になっている妖術があれば前提を含めて修正する</summary>
    internal virtual string[] RemoveYoujutsu(int skill_number, GurpsStatus status) {
      Queue<string> ret = new Queue<string>();
      
      // SKILL_NUMBER is unique, so this visits at most one row.
      foreach (DataRow row in this.dtYoujutsu.Select("SKILL_NUMBER=" + skill_number)) {
        foreach (string name in this.RemoveYoujutsu(row, status)) {
          ret.Enqueue(name);
        }
      }
      return ret.ToArray();
    }
    
    /// <summary>前提になっている妖術があれば前提を含めて修正する</summary>
    internal virtual string[] RemoveYoujutsu(string skill_name, GurpsStatus status) {
      return this.RemoveYoujutsu(SearchYoujutsu(skill_name), status);
    }
    
    /// <summary>前提になっている妖術があれば前提を含めて修正する</summary>
    internal virtual string[] RemoveYoujutsu(DataRow del_row, GurpsStatus status) {
      // A null row, as when SearchYoujutsu finds no held 妖術, removes nothing and returns an empty
      // array.
      if (del_row == null) {
        return new string[] { };
      }
      
      string del_name = "" + del_row["妖術名"];
      // No-use entries and 増強 are cleared while the row is still attached, since both are looked
      // up by its SKILL_NUMBER.
      this.RemoveCanUseBattleData("妖術", (int)del_row["SKILL_NUMBER"]);
      this.RemoveCustomize("妖術", (int)del_row["SKILL_NUMBER"]);
      this.dtYoujutsu.Rows.Remove(del_row);
      Queue<string> ret = new Queue<string>();
      
      // これによって使用不能になる技能を探す
      foreach (DataRow chk in GetTabDatabase("妖術").Table.Rows) {
        foreach (string s in ("" + chk["前提妖術"]).Split(new string[] { "、" }, StringSplitOptions.RemoveEmptyEntries)) {
          // A master 妖術 is queued when one 前提妖術 entry, with trailing digits removed, names the
          // deleted 妖術 and that entry alone no longer passes. Names come from the master whether
          // or not the character holds them.
          if (commonRegex.regex.replace(s, @"(\d+)$", "") == del_name && ! this.CheckYoujutsuChain(s, status)) {
            ret.Enqueue("" + chk["妖術名"]);
          }
        }
      }

      // 再帰処理で使用不能になる技能を探す
      foreach (string s in ret.ToArray()) {
        foreach (string s2 in this.RemoveYoujutsu(s, status)) {
          ret.Enqueue(s2);
        }
      }

      return ret.ToArray();
    }
    
    /// <summary>前提がそろっているか調べる</summary>
    internal virtual bool CheckYoujutsuChain(string zentei_skill, GurpsStatus status) {
      // Each "、"-separated entry ends in the needed level; for example "火炎10" is 火炎 at 10. The
      // first failing entry returns false, and an empty string returns true.
      foreach (string s in zentei_skill.Split(new string[] { "、" }, StringSplitOptions.RemoveEmptyEntries)) {
        int level = commonRegex.regex.matchOnce2int(s, @"(\d+)$", 12);
        string name = commonRegex.regex.replace(s, @"(\d+)$", "");
        
        if (!this.CheckYoujutsuSkillLevel(status, name, level)) {
          return false;
        }
      }
      return true;
    }
    
    /// <summary>妖力レベル不足を検査する</summary>
    internal virtual bool CheckYoujutsuSkillLevel(GurpsStatus status, string skill_name, int skill_level) {
      // A name missing from the 妖術 master is not enforced. A known name passes only when the
      // character holds it at the needed level or higher.
      if (GetMasterRow1("妖術", skill_name) == null) { return true; }
      DataRow row = this.SearchYoujutsu(skill_name);
      if (row != null) {
        if (this.GetYoujutsuSkillLevel(row, status) < skill_level) {
          return false;
        }
        else {
          return true;
        }
      }
      else {
        return false;
      }
    }
    
    /// <summary>妖術の範囲表現を返す</summary>
    internal virtual string GetYoujutsuLengthString(DataRow row_youjutsu, DataRow row_master = null) {
      if (row_youjutsu == null) {
        return null;
      }
      if (row_master == null) {
        row_master = GetMasterRow1("妖術", "" + row_youjutsu["妖術名"]);
      }
      if (row_master == null) { return ""; }

      string hanni = "" + row_master["妖術種別"];
      // Before 増強, max range is 威力レベル × 10 m and half-damage range is × 5 m; for example level 6
      // gives 60 m and 30 m.
      int length_maxshagekyori = (int)row_youjutsu["威力レベル"] * 10;
      int length_hansetteikyori = (int)row_youjutsu["威力レベル"] * 5;
      int length_range = 0;
      int length_enminteidirect = 0;
      int length_enminteitip = 1;
      // Rows apply in view order, so "接触のみ" followed by "射程短縮" stays at 0. "扇形" at level 2 turns
      // 60 m into 15 m with a 3 m tip.
      foreach (DataRowView row in GetCustomize("妖術", (int)row_youjutsu["SKILL_NUMBER"])) {
        switch ("" + row["増強名"]) {
          case "":
            break;
          case "範囲拡大":
            length_enminteidirect += (int)row["レベル"];
            break;
          case "接触のみ":
            length_maxshagekyori = 0;
            length_hansetteikyori = 0;
            break;
          case "範囲に影響":
            hanni = "範囲";
            break;
          case "射程短縮":
            length_maxshagekyori /= 10;
            length_hansetteikyori = length_maxshagekyori;
            break;
          case "扇形":
            length_maxshagekyori /= 4;
            length_hansetteikyori = length_maxshagekyori;
            length_enminteitip = (int)row["レベル"] + 1;
            break;
        }
      }
      
      switch (hanni) {
        case "射撃":
        case "範囲":
          if (hanni == "範囲") {
            // For example, level 12 gives 12/5*2-1 = 3 m, and each 範囲拡大 level adds 2 m to the
            // shown diameter.
            length_range = Math.Max((int)row_youjutsu["威力レベル"] / 5 * 2 - 1, 1);
          }
          List<string> ret = new List<string>();
          if (length_maxshagekyori == 0) ret.Add("最大射程：接触のみ");
          else if (length_maxshagekyori > 0) ret.Add("最大射程：" + length_maxshagekyori + "m");
          // Half range is listed only when positive and shorter than max range, so after 射程短縮 or
          // 扇形 it is hidden.
          if (length_maxshagekyori > length_hansetteikyori && length_hansetteikyori > 0) ret.Add("半致傷：" + length_hansetteikyori + "m");
          if (length_range > 0) ret.Add("直径：" + (length_range + length_enminteidirect * 2) + "m");
          if (length_enminteitip > 1) ret.Add("先端の幅：" + length_enminteitip + "m");
          return string.Join("／", ret.ToArray());
        case "広範囲":
          switch ((int)row_youjutsu["威力レベル"]) {
            case 1: return "効果範囲：自分中心のみ、集中は10ターン";
            case 2: return "効果範囲：自分中心のみ";
            case 3: return "効果範囲：直径1mの円";
            case 4: return "効果範囲：直径3mの円";
            case 5: return "効果範囲：直径5mの円";
            case 6: return "効果範囲：直径7mの円";
            case 7: return "効果範囲：直径15mの円";
            case 8: return "効果範囲：直径30mの円";
            case 9: return "効果範囲：直径60mの円";
            case 10: return "効果範囲：直径100mの円";
            case 11: return "効果範囲：直径200mの円";
            case 12: return "効果範囲：直径400mの円";
            case 13: return "効果範囲：直径800mの円";
            case 14: return "効果範囲：直径1.5kmの円";
            case 15: return "効果範囲：直径3kmの円";
            case 16: return "効果範囲：直径6kmの円";
            case 17: return "効果範囲：直径12kmの円";
            default:
              // Above level 17 the diameter doubles per level from 25 km: 18 gives 25 and 19 gives
              // 50. Levels below 1 also land here and give 0 km.
              int len = (int)Math.Pow(2, (int)row_youjutsu["威力レベル"]-18) * 25;
              return "効果範囲：直径" + len + "kmの円";
          }
        default:
          return "";
      }
    }
    
    /// <summary>妖術の追加テキストを返す</summary>
    internal virtual string CreateYoujutsuViewExtraText(DataRow row_youjutsu, DataRow row_master = null) {
      // Non-empty parts go in this order: range, イメージ, 分類名, 補足. They are joined with CRLF, stored
      // in 表示補足文 and returned.
      if (row_master == null) {
        row_master = GetMasterRow1("妖術", "" + row_youjutsu["妖術名"]);
      }
      Queue<string> hosoku = new Queue<string>();
      
      string length = this.GetYoujutsuLengthString(row_youjutsu, row_master);
      if (length != "") hosoku.Enqueue(length);
      if ("" + row_youjutsu["イメージ"] != "") hosoku.Enqueue("" + row_youjutsu["イメージ"]);
      if ("" + row_youjutsu["分類名"] != "") hosoku.Enqueue("" + row_youjutsu["分類名"]);
      if ("" + row_youjutsu["補足"] != "") hosoku.Enqueue("" + row_youjutsu["補足"]);
    
      row_youjutsu["表示補足文"] = string.Join("\r\n", hosoku.ToArray());
      return "" + row_youjutsu["表示補足文"];
    }
    #endregion
    #region 戦闘
    /// <summary>戦闘テーブルを戻り値とテーブルに返す</summary>
    internal virtual DataTable CreateBattleDataTable() {
      return this.CreateBattleDataTable(this.GetStatusPatternCount());
    }
    /// <summary>戦闘テーブルを戻り値とテーブルに返す</summary>
    internal virtual DataTable CreateBattleDataTable(int count) {
      // An existing table is dropped from dsCharacter first, so repeated calls replace it instead
      // of adding a second one.
      if (dtBattleData != null) { this.dsCharacter.Tables.Remove(this.dtBattleData); }
      this.dtBattleData = this.EntryCharaDataTable("戦闘データ", "my_battle_data");

			this.dtBattleData.Columns.Add("タイトル", typeof(string));
			this.dtBattleData.Columns.Add("分類", typeof(string));
			this.dtBattleData.Columns.Add("倍率", typeof(Double)).DefaultValue = 1;
			this.dtBattleData.Columns.Add("補足", typeof(string));
			this.dtBattleData.Columns.Add("固定補足", typeof(string));
			this.dtBattleData.Columns.Add("ジャンル", typeof(string));
			this.dtBattleData.Columns.Add("NUMBER", typeof(int)).DefaultValue = -1;
			this.dtBattleData.Columns.Add("技能名", typeof(string)).DefaultValue = "";
			this.dtBattleData.Columns.Add("VIEW_GENRE", typeof(int)).DefaultValue = 0;
      // Each pattern i gets ボーナスi, チェックi and 値i; for example a count of 2 adds six columns.
      for (int i = 0 ; i < count ; i++) {
        this.dtBattleData.Columns.Add("ボーナス" + i, typeof(Double)).DefaultValue = 0;
        this.dtBattleData.Columns.Add("チェック" + i, typeof(Boolean));
        this.dtBattleData.Columns.Add("値" + i, typeof(string));
      }

      return this.dtBattleData;
    }
    
    /// <summary>戦闘テーブルが使用対象かを返す</summary>
		internal virtual bool GetCanUseBattleData(string base_type, int number, int pattern_number, string skill_name = "") {
      string col_key = base_type + "\t" + number + "\t" + pattern_number + "\t" + skill_name;
      // Usable unless a no-use entry exists for this exact base, number, pattern and skill name.
      return ! this.hshBattleDataNoUse.ContainsKey(col_key);
    }
    
    /// <summary>戦闘テーブルの使用可否を設定する</summary>
		internal virtual void SetCanUseBattleData(string base_type, int number, int pattern_number, bool can_use) {
      this.SetCanUseBattleData(base_type, number, pattern_number, "", can_use);
    }
    
    /// <summary>戦闘テーブルの使用可否を設定する</summary>
		internal virtual void SetCanUseBattleData(string base_type, int number, int pattern_number, string skill_name, bool can_use) {
      // true deletes the entry. false adds one row only when the key is new, so the hash and the
      // table stay one-to-one.
      if (can_use) {
        this.RemoveCanUseBattleData(base_type, number, pattern_number, skill_name);
        return;
      }
      
      string col_key = base_type + "\t" + number + "\t" + pattern_number + "\t" + skill_name;
      if (! this.hshBattleDataNoUse.ContainsKey(col_key)) {
        DataRow row_add = this.dtBattleDataNoUse.NewRow();
        row_add["base"] = base_type;
        row_add["number"] = number;
        row_add["pattern_number"] = pattern_number;
        row_add["skill_name"] = skill_name;
        this.hshBattleDataNoUse[col_key] = row_add;
        this.dtBattleDataNoUse.Rows.Add(row_add);
      }
    }
    
    /// <summary>戦闘テーブルを使用対象に戻す</summary>
		internal virtual void RemoveCanUseBattleData(string base_type, int number, int pattern_number, string skill_name = "") {
      string col_key = base_type + "\t" + number + "\t" + pattern_number + "\t" + skill_name;

      // A key that is not present leaves both the hash and the table unchanged.
      if (this.hshBattleDataNoUse.ContainsKey(col_key)) {
        DataRow row_del = (DataRow)this.hshBattleDataNoUse[col_key];
        this.dtBattleDataNoUse.Rows.Remove(row_del);
        this.hshBattleDataNoUse.Remove(col_key);
      }
    }
    /// <summary>該当する戦闘テーブルの使用不可情報をすべて削除する</summary>
		internal virtual void RemoveCanUseBattleData(string base_type, int number) {
      // Clears every pattern and skill name for this base and number; Select returns an array, so
      // rows can be removed inside the loop.
      foreach (DataRow row in this.dtBattleDataNoUse.Select("base='" + base_type + "' AND number=" + number)) {
        string col_key = base_type + "\t" + number + "\t" + row["pattern_number"] + "\t" + row["skill_name"];
        if (this.hshBattleDataNoUse.ContainsKey(col_key)) {
          this.dtBattleDataNoUse.Rows.Remove(row);
          this.hshBattleDataNoUse.Remove(col_key);
        }
      }
    }
		#endregion
	}
}
