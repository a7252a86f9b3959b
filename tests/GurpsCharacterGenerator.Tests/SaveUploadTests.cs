/*
 * Drives Form1 as a user would, through ProgramRun. It checks that work survives a close and
 * restart, that an upload stores every table and gives the form a character id, and that
 * characters reopen from the selection list. Build fills every tab. Tables flattens the
 * character's DataSet and cp list into strings, and the tests compare those snapshots before
 * closing and after reopening. Upload clicks the button and pumps messages until the progress form
 * field is null, while UploadAnswered feeds it a chosen reply from a one-shot local listener. Each
 * test begins with OpenNew, which deletes the data folder and rewrites ho-ycg.tdt.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	// 保存と再開（character.xml・data/user・ho-ycg.tdt）、サーバー登録と一覧からの読込、_human ルール、ヘルプタブ
	public class SaveUploadTests
	{
		/// <summary>
		/// StoredIds and StoredFile read this directory, which holds one folder per uploaded
		/// character id under chara.
		/// </summary>
		static readonly string Store = Environment.GetEnvironmentVariable("YOUMA_STUB_STORE");

		static T Get<T>(object obj, string name) { return ProgramRun.Get<T>(obj, name); }

		/// <summary>
		/// Inputs are found by name inside tlpStatus. A suffix such as ST1 names a control that
		/// Build uses only after AddConditionPattern has added a second pattern.
		/// </summary>
		static void SetStatus(Form1 form, string name, int value)
		{
			((NumericUpDown)Form1.FindControl(Get<TableLayoutPanel>(form, "tlpStatus"), "nudStatus" + name)).Value = value;
		}

		// 特徴選択から開く特徴編集画面：レベル（-1 は選ばない）を選び、入力して登録
		static void AddFeature(Form1 form, string name, int level, Action<EditFeatureForm> fill = null)
		{
			EditFeatureForm ef = new EditFeatureForm(form);
			ef.Setup(name);
			ef.Show();
			ListBox levels = Get<ListBox>(ef, "lstFeatureLevel");
			// The level items are DataRowViews, and the one whose no column equals level is
			// selected. Passing -1 selects nothing, which is how the user-defined feature is
			// entered.
			if (level >= 0) levels.SelectedIndex = levels.Items.Cast<DataRowView>().ToList().FindIndex(r => (int)r["no"] == level);
			if (fill != null) fill(ef);
			Get<Button>(ef, "btnEntryFeature").PerformClick();
			ef.Close();
		}

		// 全タブに項目のあるキャラクター：能力値と条件、特徴・ユーザー定義特徴・妖力・弱点・癖、技能、妖術、人間としての顔、公開
		static void Build(Form1 form)
		{
			Get<TextBox>(form, "txtCharacterName").Text = "山田花子";
			Get<TextBox>(form, "txtYoukaiName").Text = "狐";
			SetStatus(form, "ST0", 12);
			SetStatus(form, "DX0", 13);
			// This adds the second ability pattern, so the nudStatusST1 input set on the next line
			// exists.
			StatusTests.AddConditionPattern(form, "妖怪の姿の時だけ使える");
			SetStatus(form, "ST1", 15);
			AddFeature(form, "反射神経", 0);
			AddFeature(form, "弱い意志", 2);
			AddFeature(form, "ユーザー定義特徴", -1, ef =>
			{
				Get<TextBox>(ef, "txtFeatureNameMine").Text = "夜型";
				Get<NumericUpDown>(ef, "nudFeatureCp").Value = 5;
				Get<TextBox>(ef, "txtFeatureDetail").Text = "夜に強い。";
			});
			AddFeature(form, "防護点", 3, ef => Get<TextBox>(ef, "txtFeatureImage").Text = "鱗");
			AddFeature(form, "日光に弱い", 0);
			Get<TextBox>(form, "txtQuirks1").Text = "お茶好き";

			SkillForm sf = Get<SkillForm>(form, "skill_form");
			sf.Show();
			sf.Setup(null);
			DataGridView list = Get<DataGridView>(sf, "dgSkillList");
			// The first cell of the 格闘 row is selected, then the selection handler is invoked by
			// name. This makes SkillForm take 格闘 as its current skill before a cp is chosen.
			list.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)["技能名"] + "" == "格闘").Cells[0].Selected = true;
			ProgramRun.Call(sf, "dgSkillList_SelectionChanged", list, EventArgs.Empty);
			ComboBox used = Get<ComboBox>(sf, "cmbUsedCP");
			// The cp column holds doubles, so the 2cp row is matched as 2.0.
			used.SelectedIndex = used.Items.Cast<DataRowView>().ToList().FindIndex(r => (double)r["cp"] == 2);
			Get<Button>(sf, "btnEntrySkill").PerformClick();
			sf.Hide();

			EditYoujutsuForm youjutsu = new EditYoujutsuForm(form);
			youjutsu.Setup("衝撃波");
			youjutsu.Show();
			Get<NumericUpDown>(youjutsu, "nudAtackLevel").Value = 2;
			Get<Button>(youjutsu, "btnEntry").PerformClick();
			youjutsu.Close();

			ComboBox wealth = Get<ComboBox>(form, "cmbZaisan");
			// Selects the first wealth item whose display text contains 裕福, whatever its position
			// in the list.
			wealth.SelectedIndex = Enumerable.Range(0, wealth.Items.Count).First(i => wealth.GetItemText(wealth.Items[i]).Contains("裕福"));
			Get<TextBox>(form, "txtBornArea").Text = "京都";
			Get<TextBox>(form, "txtCharacterMemo").Text = "稲荷の狐。";
			Get<CheckBox>(form, "chkPublicOpen").Checked = true;
		}

		// キャラクターの表を列名と値で（戦闘データは戦闘データタブが作り直し、主キーは読込で付く列なので除く）と、ＣＰの一覧
		static Dictionary<string, string> Tables(Form1 form)
		{
			Dictionary<string, string> tables = new Dictionary<string, string>();
			foreach (DataTable dt in Get<DataSet>(form.character, "dsCharacter").Tables)
			{
				if (dt.TableName == "戦闘データ") continue;
				DataColumn[] columns = dt.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "主キー").ToArray();
				// Deleted rows are skipped because reading a deleted DataRow's values throws. Each
				// row becomes tab-joined name=value pairs, with rows joined by newlines, so two
				// snapshots are equal only if row order and every value match.
				tables[dt.TableName] = string.Join("\n", dt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted)
					.Select(r => string.Join("\t", columns.Select(c => c.ColumnName + "=" + r[c]))));
			}
			// Adds each lstTotalCp line as label=value, so cp totals are compared along with the
			// tables.
			tables["ＣＰ"] = string.Join("\n", Get<ListView>(form, "lstTotalCp").Items.Cast<ListViewItem>().Select(i => i.Text + "=" + i.SubItems[1].Text));
			return tables;
		}

		// サーバーに登録を押し、進捗画面が閉じるまで待つ
		static void Upload(Form1 form)
		{
			Get<Button>(form, "btnUpload2Server").PerformClick();
			// Waits at most 1500 rounds of 20 ms, about 30 seconds. DoEvents keeps the form's
			// message loop running so the upload can finish and clear the field; the Assert after
			// the loop catches a timeout.
			for (int i = 0; i < 1500 && Get<StartupForm>(form, "server_upload_progress_form") != null; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.Null(Get<StartupForm>(form, "server_upload_progress_form"));
		}

		// サーバーに代わってローカルの一回きりのサーバーが登録に answer と答える
		static void UploadAnswered(Form1 form, string answer)
		{
			// Binding to port 0 lets the OS pick a free port. The listener is stopped at once so
			// HttpListener can take that port.
			TcpListener free = new TcpListener(IPAddress.Loopback, 0);
			free.Start();
			int port = ((IPEndPoint)free.LocalEndpoint).Port;
			free.Stop();
			HttpListener server = new HttpListener();
			server.Prefixes.Add("http://*:" + port + "/");
			server.Start();
			// Answers one request only. The posted body is read and discarded, and the answer is
			// written as ASCII.
			server.BeginGetContext(r =>
			{
				HttpListenerContext c = server.EndGetContext(r);
				new StreamReader(c.Request.InputStream).ReadToEnd();
				byte[] body = Encoding.ASCII.GetBytes(answer);
				c.Response.OutputStream.Write(body, 0, body.Length);
				c.Response.Close();
			}, null);
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			// The test relies on the form's request going through WebRequest.DefaultWebProxy, so
			// pointing it at the listener delivers the request there. The finally block restores
			// the proxy and closes the listener even when Upload's assert fails.
			WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
			try { Upload(form); } finally { WebRequest.DefaultWebProxy = proxy; server.Close(); }
		}

		static string[] StoredIds()
		{
			string dir = Path.Combine(Store, "chara");
			// Returns an empty array when chara does not exist yet, so the count taken before the
			// first upload is zero.
			return Directory.Exists(dir) ? Directory.GetDirectories(dir).Select(Path.GetFileName).ToArray() : new string[0];
		}

		static string StoredFile(string id, string file)
		{
			// Stored files are read as code page 932 (Shift_JIS) text.
			return File.ReadAllText(Path.Combine(Store, "chara", id, file), Encoding.GetEncoding(932));
		}

		static void AssertHumanTabs(Form1 form)
		{
			// The tab list is compared in order, so both an extra tab and a reordered tab fail.
			Assert.Equal(new[] { "tpStatus", "tpFeature", "tpSkill", "tpBattleData", "tpHumanFace", "tpHelp" },
				Get<TabControl>(form, "tabControl1").TabPages.Cast<TabPage>().Select(p => p.Name));
			Assert.False(Get<GroupBox>(form, "grpHumanFace").Enabled);
			Assert.False(Get<Button>(form, "btnAddStatusPattern").Enabled);
		}

		[Fact]
		public void WorkSavedOnATabChangeIsResumedOnTheNextStartWithTheWindowSize()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			Build(form);
			form.Width = 1100;
			form.Height = 760;
			// The save is triggered by this tab change. The file and setting checks that follow
			// read what it wrote.
			Get<TabControl>(form, "tabControl1").SelectedTab = Get<TabPage>(form, "tpSkill");
			string data = Path.Combine(ProgramRun.ExeDir, "data");
			Assert.True(File.Exists(Path.Combine(data, "character.xml")));
			Assert.Contains("夜型", File.ReadAllText(Path.Combine(data, "user", "feature.txt"), Encoding.GetEncoding(932)));
			TabDatabase saved = ProgramRun.LoadSettings();
			Assert.Equal(1100, saved.SearchKey1ValueInt("Width", "int", 0));
			Assert.Equal(760, saved.SearchKey1ValueInt("Height", "int", 0));
			Assert.Equal("youma", saved.SearchKey1Value("ルール", "string"));
			Assert.Equal(350, saved.SearchKey1ValueInt("総ＣＰ", "int", 0));
			Dictionary<string, string> before = Tables(form);
			form.Close();

			// 次の起動：Program.cs は≪直前の作業キャラ≫があると一覧を出さずに開く
			TabDatabase settings = ProgramRun.LoadSettings();
			SelectCharacterForm scf = ProgramRun.SelectForm(settings);
			// The id -1 is reported for the resumed work character rather than for a stored one,
			// with the rule and total cp taken from the saved settings.
			Assert.Equal(-1, scf.GetCharacterId());
			Assert.Equal("youma", scf.GetLocalRule());
			Assert.Equal(350, scf.GetTotalCp());
			// The selection form is closed before Open, which only reads its three getters.
			scf.Close();
			Form1 resumed = ProgramRun.Open(settings, scf);
			Assert.Equal(before, Tables(resumed));
			Assert.Equal(1100, resumed.Width);
			Assert.Equal(760, resumed.Height);
			Assert.Equal("山田花子", Get<TextBox>(resumed, "txtCharacterName").Text);
			Assert.Equal("京都", Get<TextBox>(resumed, "txtBornArea").Text);
			Assert.True(Get<CheckBox>(resumed, "chkPublicOpen").Checked);
			resumed.Close();
		}

		[Fact]
		public void WorkSavedByANewerVersionIsNotTakenForOldData()
		{
			ProgramRun.OpenNew("youma").Close();
			string xml = Path.Combine(ProgramRun.ExeDir, "data", "character.xml");
			// Replaces the 補足 text of the プログラムバージョン item with 1.1.0, so the saved work claims a
			// newer program version.
			File.WriteAllText(xml, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(xml), "(プログラムバージョン</項目名>\\s*<値>0</値>\\s*<補足>)[^<]+", "${1}1.1.0"));
			TabDatabase settings = ProgramRun.LoadSettings();
			SelectCharacterForm scf = ProgramRun.SelectForm(settings);
			// 読み込んだ直後（保存で今のバージョンが書かれる前）
			Form1 resumed = new Form1(settings, scf.GetCharacterId(), scf.GetLocalRule(), scf.GetTotalCp());
			// With 1.1.0 in the file, 1.0.2 and 1.0.28 count as met and 1.1.1 does not. The minor
			// number therefore outranks even a two-digit patch number.
			Assert.True(resumed.character.CheckVersion(1, 0, 2));
			Assert.True(resumed.character.CheckVersion(1, 0, 28));
			Assert.False(resumed.character.CheckVersion(1, 1, 1));
			resumed.Dispose();
		}

		[Fact]
		public void AnUploadedCharacterComesBackFromTheListWithEveryTableAndIsUploadedAgainUnderItsId()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			Build(form);
			string[] ids = StoredIds();
			Upload(form);
			// 答え /character/<id>.htm の id を持ち、失敗の表示はない
			string id = StoredIds().Except(ids).Single();
			Assert.Equal(int.Parse(id), Get<int>(form, "chara_id"));
			Assert.DoesNotContain("失敗", Get<Label>(form, "lblCautionAll").Text);
			// The public flag in meta.json comes from chkPublicOpen, which Build checked.
			Assert.Contains("\"public\": \"1\"", File.ReadAllText(Path.Combine(Store, "chara", id, "meta.json")));
			Assert.Contains("夜型", StoredFile(id, "user/feature.txt"));
			Dictionary<string, string> before = Tables(form);
			form.Close();
			// After closing, the uploaded id is also kept in the settings under キャラＩＤ.
			Assert.Equal(int.Parse(id), ProgramRun.LoadSettings().SearchKey1ValueInt("キャラＩＤ", "int", 0));

			// 作業データのない次の起動で、一覧から登録したキャラを選ぶ：download_data.cgi の my_*.txt とユーザー定義から開く
			TabDatabase settings = ProgramRun.NewSettings();
			Form1 loaded = ProgramRun.Open(settings, ProgramRun.Pick(ProgramRun.SelectForm(settings), "キャラＩＤ", id));
			Assert.Equal(before, Tables(loaded));
			// The user-defined feature 夜型 comes back in the master data with ルールブック set to ユーザー定義.
			Assert.Equal("ユーザー定義", loaded.character.GetMasterData("特徴", "夜型", "ルールブック"));

			// 変えて登録し直すと同じ id の中身が替わる
			SetStatus(loaded, "ST0", 13);
			Upload(loaded);
			Assert.Equal(int.Parse(id), Get<int>(loaded, "chara_id"));
			// The folder count grows by exactly one over the count before the first upload, so the
			// re-upload replaced the id's contents instead of adding a folder.
			Assert.Equal(ids.Length + 1, StoredIds().Length);
			Assert.Contains("\n0\t13\t30\t", StoredFile(id, "my_status.txt"));
			loaded.Close();
		}

		// 答えが /character/<id>.htm 以外のページ名でも id を持つ
		[Fact]
		public void AnUploadAnsweredWithADatedOrANumberedPageNameKeepsItsId()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			Get<TextBox>(form, "txtCharacterName").Text = "山田花子";
			// 日付付き <8桁>-<id>.htm：ハイフンの後が id
			UploadAnswered(form, "/character/20240101-12345.htm");
			// In a dated page name the number after the hyphen, 12345, becomes the id.
			Assert.Equal(12345, Get<int>(form, "chara_id"));
			Assert.DoesNotContain("失敗", Get<Label>(form, "lblCautionAll").Text);
			// <id>-<枝番>.htm の答え：開けないページは登録を失敗にせず、id を持つ
			UploadAnswered(form, "678-1.htm");
			Assert.Equal(678, Get<int>(form, "chara_id"));
			form.Close();
		}

		[Fact]
		public void AHumanCharacterHasOnlyItsTabsWhenPickedAgainByHandAndWhenLoadedFromTheList()
		{
			Form1 form = ProgramRun.OpenNew("youma_human");
			AssertHumanTabs(form);
			Get<TextBox>(form, "txtCharacterName").Text = "田中一郎";
			AddFeature(form, "反射神経", 0);
			Upload(form);
			int id = Get<int>(form, "chara_id");
			form.Close();

			// キャラ変更の後は一覧が出る：≪直前の作業キャラ≫の行にはルールがなく、設定のルールで開く
			TabDatabase settings = ProgramRun.LoadSettings();
			// -1 picks the work-character row, which has no rule, so the rule stored in the
			// settings decides which tabs open.
			Form1 resumed = ProgramRun.Open(settings, ProgramRun.Pick(ProgramRun.SelectForm(settings), "キャラＩＤ", -1));
			AssertHumanTabs(resumed);
			Assert.Equal("田中一郎", Get<TextBox>(resumed, "txtCharacterName").Text);
			resumed.Close();

			settings = ProgramRun.NewSettings();
			Form1 loaded = ProgramRun.Open(settings, ProgramRun.Pick(ProgramRun.SelectForm(settings), "キャラＩＤ", id));
			AssertHumanTabs(loaded);
			Assert.Equal("田中一郎", Get<TextBox>(loaded, "txtCharacterName").Text);
			// Exactly one 反射神経 row after loading means the feature was not duplicated by the
			// download.
			Assert.Single(loaded.character.GetFeature4Name("反射神経", false));
			loaded.Close();
		}

		[Fact]
		public void HelpTabShowsTheWorldSettingLinksAndAClickOnALinkLeavesTheWindowOpen()
		{
			Form1 form = ProgramRun.OpenNew();
			LinkLabel recruit = Get<LinkLabel>(form, "lblThreadUrl");
			// The help tab's website link shows Form1.SERVER_URL, and the other two links show
			// fixed pages.
			Assert.Equal(Form1.SERVER_URL, Get<LinkLabel>(form, "lblWebsite").Text);
			Assert.Equal("http://youma-server.example/youma/recruit.htm", recruit.Text);
			Assert.Equal("http://youma-server.example/youma/localrule.htm", Get<LinkLabel>(form, "lblLocalRuleUrl").Text);
			Assert.StartsWith("バージョン：", Get<Label>(form, "lblVersionInfomation").Text);
			// 開くプログラムがなくても、リンクのクリックでウィンドウは落ちない
			ProgramRun.Call(form, "lblWebsite_LinkClicked", recruit, new LinkLabelLinkClickedEventArgs(null));
			Assert.True(form.Visible);
			form.Close();
		}
	}
}
