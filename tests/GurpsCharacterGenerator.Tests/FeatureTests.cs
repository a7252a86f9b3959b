/*
 * Drives the feature tabs as a user would: a tab's add button opens SelectFeatureForm, and a
 * double click on its list or on a main-window grid opens EditFeatureForm or CustomizeForm, each
 * handled inside ProgramRun.InDialog by an action that fills fields and presses buttons. After
 * each step the tests check the character's feature table, found by 個別名, the row's cp and the
 * totals read with ProgramRun.TotalCp. Cases cover level edits, renamed youryoku and their
 * customize rules, humans and weak points, inclusion and exclusion, user-defined features, quirks
 * and the human-face tab.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	// 特徴・妖力・弱点・癖・人間としての顔: the main window, SelectFeatureForm, EditFeatureForm and CustomizeForm as the program joins them
	public class FeatureTests
	{
		static T Get<T>(object obj, string name) { return ProgramRun.Get<T>(obj, name); }

		// the user opens a tab and presses its 追加 button; the select form stays open beside the main window
		static SelectFeatureForm OpenSelect(Form1 form, string tab, string button)
		{
			// The tab is selected before its button is pressed, and the returned form is the one
			// Form1 keeps in select_feature_form.
			Get<TabControl>(form, "tabControl1").SelectedTab = Get<TabPage>(form, tab);
			Get<Button>(form, button).PerformClick();
			return form.select_feature_form;
		}

		static DataGridViewRow FindRow(DataGridView grid, string column, string value)
		{
			// Matches the first row whose value starts with the given text and returns null when
			// none does, so callers then throw on Index or Selected.
			return grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ("" + ((DataRowView)r.DataBoundItem)[column]).StartsWith(value));
		}

		// a double click on a row of the select form's list (Mono raises CellDoubleClick for it)
		static void DoubleClickList(SelectFeatureForm sff, string genre_item, string name)
		{
			ListBox genres = Get<ListBox>(sff, "lstFeatureGenre");
			// Genre entries are plain strings such as ≪特徴≫, so IndexOf finds the one to show.
			genres.SelectedIndex = genres.Items.IndexOf(genre_item);
			DataGridView list = Get<DataGridView>(sff, "dgFeatureList");
			DataGridViewRow row = FindRow(list, "特徴名", name);
			// Selection is cleared so the handler sees only the target row selected.
			list.ClearSelection();
			row.Selected = true;
			// OnCellDoubleClick is protected, so it is invoked by name with column 0 and the row's
			// index.
			ProgramRun.Call(list, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, row.Index));
		}

		// EditFeatureForm: picks a level by its text, renames if asked, presses 登録/編集完了
		static Action<EditFeatureForm> Enter(string level, string name = null)
		{
			return f =>
			{
				ListBox levels = Get<ListBox>(f, "lstFeatureLevel");
				// Picks the first level whose shown text contains the given string; null leaves
				// the level the form chose.
				if (level != null) levels.SelectedIndex = Enumerable.Range(0, levels.Items.Count).First(i => levels.GetItemText(levels.Items[i]).Contains(level));
				if (name != null) Get<TextBox>(f, "txtFeatureNameMine").Text = name;
				Get<Button>(f, "btnEntryFeature").PerformClick();
			};
		}

		static void DoubleClickGrid(Form1 form, string grid_name, string name, int column)
		{
			DataGridView grid = Get<DataGridView>(form, grid_name);
			// Column 0 opens EditFeatureForm and column 1 opens CustomizeForm, as the tests below
			// use them.
			ProgramRun.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(column, FindRow(grid, "特徴名", name).Index));
		}

		static DataRow Feature(Form1 form, string name)
		{
			// Looks up by 個別名, the name after any renaming, and gives null when the feature is
			// gone.
			return form.character.GetFeatureTable().Select("個別名='" + name + "'").FirstOrDefault();
		}

		[Fact]
		public void AFeatureIsAddedEditedAndRemovedWithItsCp()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪特徴≫", "強い意志"), Enter("3レベル"));
			// 3 levels of 強い意志 cost 12, so 5 levels below cost 20.
			Assert.Equal(12, (int)Feature(form, "強い意志")["cp"]);
			Assert.Equal("12", ProgramRun.TotalCp(form, 1));

			ProgramRun.InDialog(() => DoubleClickGrid(form, "dgFeature", "強い意志", 0), Enter("5レベル"));
			Assert.Equal(20, (int)Feature(form, "強い意志")["cp"]);
			Assert.Equal("20", ProgramRun.TotalCp(form, 1));

			DataGridView grid = Get<DataGridView>(form, "dgFeature");
			// The current cell decides which row the remove button deletes.
			grid.CurrentCell = FindRow(grid, "特徴名", "強い意志").Cells[0];
			Get<Button>(form, "btnRemoveFeature").PerformClick();
			Assert.Null(Feature(form, "強い意志"));
			Assert.Equal("0", ProgramRun.TotalCp(form, 1));

			// switching to a kind with fewer levels keeps a level of the new list (敵's kinds given level ranges here)
			DataRow[] kinds = form.character.GetTabDatabase("特徴レベル").SearchKey1Array("敵");
			// Both 敵 kinds get unit 人 and maxima of 5 and 2, so the level list differs between
			// them.
			kinds[0]["レベル単位"] = kinds[1]["レベル単位"] = "人";
			kinds[0]["最高レベル"] = 5;
			kinds[1]["最高レベル"] = 2;
			EditFeatureForm f = new EditFeatureForm(form);
			f.Setup("敵");
			f.Show();
			// Index 5 exists only in the first kind's list; after switching 頻度 the selection falls
			// back to 2.
			Get<ListBox>(f, "lstFeatureLevel").SelectedIndex = 5;
			Get<ListBox>(f, "lstFrequency1").SelectedIndex = 1;
			Assert.Equal(2, Get<ListBox>(f, "lstFeatureLevel").SelectedIndex);
			f.Close();
			form.Close();
		}

		[Fact]
		public void ARenamedYouryokuIsCustomizedFromTheGridWithItsOwnRules()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpYouryoku", "btnAddYouryoku");
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪妖力≫", "鉤爪"), Enter("2レベル", "claws"));
			// 鉤爪 at level 2, renamed claws, adds 10 to the youryoku total.
			Assert.Equal("10", ProgramRun.TotalCp(form, 5));

			// 特定部位のみの鉤爪 may be put only on 鉤爪 (増強可グループ)
			ProgramRun.InDialog<CustomizeForm>(() => DoubleClickGrid(form, "dgYouryoku", "claws", 1), c =>
			{
				DataGridView list = Get<DataGridView>(c, "dgCustomizeList");
				// The row is present only because the renamed feature still counts as 鉤爪 for the
				// group rule.
				DataGridViewRow row = FindRow(list, "増強名", "特定部位のみの鉤爪");
				Assert.NotNull(row);
				row.Selected = true;
				Get<Button>(c, "btnEntryCustomize").PerformClick();
				// 外した後も入力欄に残る内容を反映すると、もう一度つく
				Get<Button>(c, "btnRemoveCustomize").PerformClick();
				Get<Button>(c, "btnEntryCustomize").PerformClick();
				// Entering again after removal leaves exactly one current customization, not two.
				Assert.Equal(1, Get<DataGridView>(c, "dgCustomizeNow").Rows.Count);
				Get<Button>(c, "btnOK").PerformClick();
			});
			// The limitation lowers the cost from 10 to 9, and the total follows.
			Assert.Equal(9, (int)Feature(form, "claws")["cp"]);
			Assert.Equal("9", ProgramRun.TotalCp(form, 5));
			form.Close();
		}

		[Fact]
		public void AHumanIsToldWhyAFeatureTakesNoCustomization()
		{
			Form1 form = ProgramRun.OpenNew("youma_human");
			SelectFeatureForm sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪特徴≫", "強い意志"), Enter("1レベル"));
			// The select form is hidden before the main window's grid is used.
			sff.Hide();
			ProgramRun.InDialog<CustomizeForm>(() => DoubleClickGrid(form, "dgFeature", "強い意志", 1), c =>
			{
				// For a human the customize form opens only to show why nothing can be added.
				Assert.Equal("人間は増強限定を行えません", Get<Label>(c, "lblCaution").Text);
				Get<Button>(c, "btnCancel").PerformClick();
			});
			form.Close();
		}

		[Fact]
		public void ARenamedWeakPointTakesOnlyInfectionAndALimitationNeedsItsNote()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpWeakPoint", "btnAddWeakPoint");
			// No level is picked for 日光に弱い; only the name is changed to sunlight.
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪弱点≫", "日光に弱い"), Enter(null, "sunlight"));
			Assert.Equal("-10", ProgramRun.TotalCp(form, 7));

			// without 弱点の限定 in the world settings a 弱点 takes only 伝染
			ProgramRun.InDialog<CustomizeForm>(() => DoubleClickGrid(form, "dgWeakPoint", "sunlight", 1), c =>
			{
				DataGridView list = Get<DataGridView>(c, "dgCustomizeList");
				Assert.Equal(new[] { "伝染" }, list.Rows.Cast<DataGridViewRow>().Select(r => "" + ((DataRowView)r.DataBoundItem)["増強名"]).ToArray());
				Get<Button>(c, "btnCancel").PerformClick();
			});

			// 状況限定 needs its situation in 補足 before it can be entered (強い意志: 特徴の限定 is on)
			sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪特徴≫", "強い意志"), Enter("5レベル"));
			ProgramRun.InDialog<CustomizeForm>(() => DoubleClickGrid(form, "dgFeature", "強い意志", 1), c =>
			{
				// 状況限定 is offered because 特徴の限定 is on for 強い意志.
				FindRow(Get<DataGridView>(c, "dgCustomizeList"), "増強名", "状況限定").Selected = true;
				Get<ListBox>(c, "lstCustomizeLevel").SelectedIndex = 1;
				// The entry button stays disabled and a caution asks for 補足 until the text box is
				// filled.
				Assert.False(Get<Button>(c, "btnEntryCustomize").Enabled);
				Assert.Equal("補足を入力してください。", Get<Label>(c, "lblCaution").Text);
				Get<TextBox>(c, "txtCustomizeEx").Text = "夜だけ";
				Get<Button>(c, "btnEntryCustomize").PerformClick();
				Get<Button>(c, "btnOK").PerformClick();
			});
			// 状況限定 at level index 1 lowers the 5-level cost from 20 to 16.
			Assert.Equal(16, (int)Feature(form, "強い意志")["cp"]);
			Assert.Equal("16", ProgramRun.TotalCp(form, 1));
			form.Close();
		}

		[Fact]
		public void AnEditFromTheHeldListUpdatesTheMainWindow()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			// ≪取得済み≫ lists what the character already holds; editing 財産レベル there to 金持ち updates
			// cmbZaisan and a total of 20.
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪取得済み≫", "財産レベル"), Enter("金持ち"));
			Assert.Contains("金持ち", Get<ComboBox>(form, "cmbZaisan").Text);
			Assert.Equal("20", ProgramRun.TotalCp(form, 8));
			form.Close();
		}

		[Fact]
		public void AFeatureRemovedOnTheMainWindowIsNotRecreatedFromTheHeldList()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪特徴≫", "反射神経"), Enter(null));
			// Refreshing the held list now puts 反射神経 in it, so the list still shows it after the
			// main window removes it.
			sff.Initialize("特徴");
			DataGridView grid = Get<DataGridView>(form, "dgFeature");
			grid.CurrentCell = FindRow(grid, "特徴名", "反射神経").Cells[0];
			Get<Button>(form, "btnRemoveFeature").PerformClick();
			int count = form.character.GetFeatureTable().Rows.Count;

			// Double-clicking that stale entry must neither add a row nor leave one with an empty
			// 特徴名.
			DoubleClickList(sff, "≪取得済み≫", "反射神経");
			Assert.Equal(count, form.character.GetFeatureTable().Rows.Count);
			Assert.Empty(form.character.GetFeatureTable().Select("特徴名 IS NULL"));
			form.Close();
		}

		[Fact]
		public void InclusionAndExclusionFollowTheMasterTables()
		{
			Form1 form = ProgramRun.OpenNew();
			// 妖怪基本セット (必須特徴) includes 不老 and 免疫: their cp is paid by the set
			DataRow unaging = form.character.GetFeature4Name("　不老", false).Single();
			Assert.Equal("基本セット", unaging["特徴ジャンル"]);
			// The set's cost is kept in 包括ＣＰ as a double while the row's own cp is 0.
			Assert.Equal(15.0, (double)unaging["包括ＣＰ"]);
			Assert.Equal(0, (int)unaging["cp"]);
			// The included row has bit 1 of 変更削除不可 set, and the set itself holds 3.
			Assert.Equal(1, (int)unaging["変更削除不可"] & 1);
			Assert.Equal(3, (int)form.character.GetFeature4Name("妖怪基本セット", false).Single()["変更削除不可"]);
			Assert.Equal("0", ProgramRun.TotalCp(form, 5));

			// the 基本セット view check shows the included ones
			DataGridView grid = Get<DataGridView>(form, "dgYouryoku");
			CheckBox view = Get<CheckBox>(form, "chkViewYoukaiBaseSet");
			view.Checked = false;
			// With the view check cleared only the set row shows; checked, 不老 and 免疫 join it for 3
			// rows.
			Assert.Equal(1, grid.Rows.Count);
			view.Checked = true;
			Assert.Equal(3, grid.Rows.Count);

			// an included one cannot be taken again; 強い意志 and 弱い意志 exclude each other
			SelectFeatureForm sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪特徴≫", "強い意志"), Enter("1レベル"));
			sff.Initialize("特徴");
			DataTable select = Get<DataTable>(sff, "dtSelectFeature");
			// 不老 is refused because the held set already includes it.
			Assert.Equal("この基本セットは [妖怪基本セット] と同時には取得できません", select.Select("特徴名='不老'")[0]["NG"]);
			DataRow weak = select.Select("特徴名='弱い意志'")[0];
			// Once 強い意志 is held, 弱い意志 gets OK 0 and a message naming 強い意志.
			Assert.Equal(0, (int)weak["OK"]);
			Assert.Equal("この特徴は [強い意志] と同時には取得できません", weak["NG"]);

			// removing the including feature removes what it included
			form.character.RemoveFeature("基本セット", (int)form.character.GetFeature4Name("妖怪基本セット", false)[0]["FEATURE_NUMBER"]);
			Assert.Empty(form.character.GetFeature4Name("不老", true));
			form.Close();
		}

		[Fact]
		public void AUserDefinedFeatureIsEnteredOnceByName()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpFeature", "btnAddFeature");
			Action<EditFeatureForm> define = f =>
			{
				// The entry button stays disabled with a caution until a name is given.
				Assert.False(Get<Button>(f, "btnEntryFeature").Enabled);
				Assert.Equal("名前を入力してください。", Get<Label>(f, "lblCaution").Text);
				Get<TextBox>(f, "txtFeatureNameMine").Text = "夜型";
				Get<NumericUpDown>(f, "nudFeatureCp").Value = 5;
				Get<TextBox>(f, "txtFeatureDetail").Text = "夜に強い。";
				Get<Button>(f, "btnEntryFeature").PerformClick();
			};
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪特徴≫", "ユーザー定義特徴"), define);
			Assert.Equal(5, (int)Feature(form, "夜型")["cp"]);
			// The definition is kept as a master row whose ルールブック is ユーザー定義.
			Assert.Equal("ユーザー定義", form.character.GetMasterData("特徴", "夜型", "ルールブック"));
			Assert.Equal("5", ProgramRun.TotalCp(form, 1));

			ProgramRun.InDialog<EditFeatureForm>(() => DoubleClickList(sff, "≪特徴≫", "ユーザー定義特徴"), f =>
			{
				define(f);
				// The same name a second time is refused with a caution, and Cancel leaves the
				// first entry untouched.
				Assert.Equal("[夜型]という特徴はすでに存在しています。別の名前にしてください。", Get<Label>(f, "lblCaution").Text);
				Get<Button>(f, "btnCancel").PerformClick();
			});
			// One row and a total of 5 remain after the refused attempt.
			Assert.Single(form.character.GetFeatureTable().Select("個別名='夜型'"));
			Assert.Equal("5", ProgramRun.TotalCp(form, 1));
			form.Close();

			// 再開後に編集しても特徴のまま
			TabDatabase settings = ProgramRun.LoadSettings();
			// Loads the settings afresh and opens the saved character again, so the check runs on
			// reloaded data.
			Form1 again = ProgramRun.Open(settings, ProgramRun.Pick(ProgramRun.SelectForm(settings), "キャラＩＤ", -1));
			ProgramRun.InDialog(() => DoubleClickGrid(again, "dgFeature", "夜型", 0), Enter(null));
			// Editing the reloaded user-defined feature keeps its 特徴 genre.
			Assert.Equal("特徴", Feature(again, "夜型")["特徴ジャンル"]);
			Assert.Equal("5", ProgramRun.TotalCp(again, 1));
			again.Close();
		}

		[Fact]
		public void ANegativeUserDefinedYouryokuBecomesAWeakPointWithItsLimitation()
		{
			Form1 form = ProgramRun.OpenNew();
			SelectFeatureForm sff = OpenSelect(form, "tpYouryoku", "btnAddYouryoku");
			ProgramRun.InDialog<EditFeatureForm>(() => DoubleClickList(sff, "≪妖力≫", "ユーザー定義妖力"), f =>
			{
				Get<TextBox>(f, "txtFeatureNameMine").Text = "nightonly";
				// A negative cp for a user-defined youryoku is what turns it into a weak point.
				Get<NumericUpDown>(f, "nudFeatureCp").Value = -10;
				Get<TextBox>(f, "txtFeatureDetail").Text = "夜だけ。";
				// CustomizeForm is opened from inside the edit form, so two dialogs are nested
				// here.
				ProgramRun.InDialog<CustomizeForm>(() => Get<Button>(f, "btnCustomize").PerformClick(), c =>
				{
					FindRow(Get<DataGridView>(c, "dgCustomizeList"), "増強名", "妖怪の姿の時だけ使える").Selected = true;
					Get<Button>(c, "btnEntryCustomize").PerformClick();
					Get<Button>(c, "btnOK").PerformClick();
				});
				Get<Button>(f, "btnEntryFeature").PerformClick();
			});
			DataRow weak = Feature(form, "nightonly");
			// The entry lands in 弱点, and the limitation changes -10 to -9.
			Assert.Equal("弱点", weak["特徴ジャンル"]);
			Assert.Equal(-9, (int)weak["cp"]);
			// Its one customization is stored under 弱点 as well.
			Assert.Equal(1, form.character.GetCustomize("弱点", (int)weak["FEATURE_NUMBER"]).Count);

			// 取得済みの妖力を負のcpに直しても同じ
			sff = OpenSelect(form, "tpYouryoku", "btnAddYouryoku");
			ProgramRun.InDialog<EditFeatureForm>(() => DoubleClickList(sff, "≪妖力≫", "ユーザー定義妖力"), f =>
			{
				Get<TextBox>(f, "txtFeatureNameMine").Text = "dayonly";
				Get<NumericUpDown>(f, "nudFeatureCp").Value = 10;
				Get<TextBox>(f, "txtFeatureDetail").Text = "昼だけ。";
				Get<Button>(f, "btnEntryFeature").PerformClick();
			});
			sff.Hide();
			// dayonly first enters with positive cp and takes the limitation as a youryoku.
			ProgramRun.InDialog<CustomizeForm>(() => DoubleClickGrid(form, "dgYouryoku", "dayonly", 1), c =>
			{
				FindRow(Get<DataGridView>(c, "dgCustomizeList"), "増強名", "妖怪の姿の時だけ使える").Selected = true;
				Get<Button>(c, "btnEntryCustomize").PerformClick();
				Get<Button>(c, "btnOK").PerformClick();
			});
			ProgramRun.InDialog<EditFeatureForm>(() => DoubleClickGrid(form, "dgYouryoku", "dayonly", 0), f =>
			{
				// Changing cp to -10 on the held youryoku moves it to 弱点 with its customization
				// kept.
				Get<NumericUpDown>(f, "nudFeatureCp").Value = -10;
				Get<Button>(f, "btnEntryFeature").PerformClick();
			});
			weak = Feature(form, "dayonly");
			Assert.Equal("弱点", weak["特徴ジャンル"]);
			Assert.Equal(1, form.character.GetCustomize("弱点", (int)weak["FEATURE_NUMBER"]).Count);
			form.Close();
		}

		[Fact]
		public void QuirksCostOneCpEach()
		{
			Form1 form = ProgramRun.OpenNew();
			Get<TabControl>(form, "tabControl1").SelectedTab = Get<TabPage>(form, "tpFeature");
			for (int i = 1; i <= 5; i++) Get<TextBox>(form, "txtQuirks" + i).Text = "癖" + i;
			// Five quirks give -5, one cp each.
			Assert.Equal("-5", ProgramRun.TotalCp(form, 3));
			Get<TextBox>(form, "txtQuirks2").Text = "";
			// An emptied quirk shows 0cp padded with a space while filled ones show -1cp, and the
			// total drops to -4.
			Assert.Equal(" 0cp", Get<Label>(form, "lblQuirks2").Text);
			Assert.Equal("-1cp", Get<Label>(form, "lblQuirks3").Text);
			Assert.Equal(-4, form.character.TotalQuirksCP);
			Assert.Equal("-4", ProgramRun.TotalCp(form, 3));
			form.Close();
		}

		[Fact]
		public void HumanFaceChoicesGiveTheirCp()
		{
			Form1 form = ProgramRun.OpenNew();
			// 容貌 is open to a 妖怪 that can take a human shape
			SelectFeatureForm sff = OpenSelect(form, "tpYouryoku", "btnAddYouryoku");
			// 人間変身 is what opens 容貌 on the human-face tab.
			ProgramRun.InDialog(() => DoubleClickList(sff, "≪妖力≫", "人間変身"), Enter(null));
			sff.Hide();
			Get<TabControl>(form, "tabControl1").SelectedTab = Get<TabPage>(form, "tpHumanFace");
			ComboBox looks = Get<ComboBox>(form, "cmbYoubou");
			Assert.True(looks.Enabled);
			looks.SelectedIndex = Enumerable.Range(0, looks.Items.Count).First(i => looks.GetItemText(looks.Items[i]).Contains("美形"));
			// 美形 puts 15 into this total.
			Assert.Equal("15", ProgramRun.TotalCp(form, 8));

			// a double click on the label opens the feature itself
			Label label = Get<GroupBox>(form, "grpHumanFace").Controls.OfType<Label>().First(l => l.Text == "容貌");
			// Double-clicking the 容貌 label opens EditFeatureForm for it; 超美形 raises the total to
			// 25.
			ProgramRun.InDialog(() => ProgramRun.Call(label, "OnDoubleClick", EventArgs.Empty), Enter("超美形"));
			Assert.Contains("超美形", looks.Text);
			Assert.Equal("25", ProgramRun.TotalCp(form, 8));

			// 地位レベル: its cp follows the box at once; -1 is put back to 0
			NumericUpDown chii = Get<NumericUpDown>(form, "nudChiiLevel");
			Assert.True(chii.Enabled);
			// 地位 level 2 costs 10, so the total goes from 25 to 35.
			chii.Value = 2;
			Assert.Equal("(10cp)", Get<Label>(form, "lblChiiLevelCp").Text);
			Assert.Equal("35", ProgramRun.TotalCp(form, 8));
			// -1 leaves the box at 0, the label at (0cp) and the total back at 25, with the stored
			// row at level 0 and cp 0.
			chii.Value = -1;
			Assert.Equal(0, chii.Value);
			Assert.Equal("(0cp)", Get<Label>(form, "lblChiiLevelCp").Text);
			Assert.Equal("25", ProgramRun.TotalCp(form, 8));
			DataRow chii_row = Feature(form, "地位レベル");
			Assert.Equal("0", chii_row["レベル"] + "");
			Assert.Equal("0", chii_row["cp"] + "");

			// a character with no 身元 row still gets its tab refreshed
			DataRow mimoto = Feature(form, "身元");
			form.character.RemoveFeature("" + mimoto["特徴ジャンル"], (int)mimoto["FEATURE_NUMBER"]);
			// The test passes as long as UpdateHumanFace runs without throwing once 身元 is gone.
			ProgramRun.Call(form, "UpdateHumanFace");
			form.Close();
		}
	}
}
