/*
 * Checks the youjutsu tab: adding through the selection list and EditYoujutsuForm, editing,
 * customizing, removing a youjutsu together with those that depend on it, and reloading the saved
 * character. Edit shows an EditYoujutsuForm set up by SKILL_NUMBER or by master name, and Entry
 * fills name, power and accuracy CP, presses btnEntry, then returns the character's row found by
 * 個別名. Tests compare that row with the grid's display row, matched by SKILL_NUMBER, and with
 * summary row 6. When a CustomizeForm is driven directly, the test calls the matching Update
 * method itself.
 */
using System.Data;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	// 妖術タブ: 妖術追加 (SelectYoujutsuForm → EditYoujutsuForm), 編集, 増強限定 (CustomizeForm), 外す, 再読込
	public class YoujutsuTests
	{
		const int YOUJUTSU_ROW = 6;	// lstTotalCp の「妖術」行

		// SelectYoujutsuForm.OpenEditForm / Form1 のダブルクリックと同じく EditYoujutsuForm を作って Setup 済みで表示する
		static EditYoujutsuForm Edit(Form1 form, object youjutsu)
		{
			EditYoujutsuForm f = new EditYoujutsuForm(form);
			// Any argument that is not an int is cast to string, so other types throw
			// InvalidCastException.
			if (youjutsu is int) f.Setup((int)youjutsu); else f.Setup((string)youjutsu);
			f.Show();
			return f;
		}

		// 入力して『登録』（『反映』）を押す
		static DataRow Entry(EditYoujutsuForm f, Form1 form, string name, int power, double accuracy_cp)
		{
			ProgramRun.Get<TextBox>(f, "txtYoujutsuNameMine").Text = name;
			ProgramRun.Get<NumericUpDown>(f, "nudAtackLevel").Value = power;
			ComboBox cmb = ProgramRun.Get<ComboBox>(f, "cmbSkillLevelCp");
			// Every item is tried and the last one whose cp equals accuracy_cp is selected; with
			// no match the selection stays as it was.
			for (int i = 0; i < cmb.Items.Count; i++)
			{
				if ((double)((DataRowView)cmb.Items[i])["cp"] == accuracy_cp) cmb.SelectedIndex = i;
			}
			ProgramRun.Get<Button>(f, "btnEntry").PerformClick();
			// Checking DialogResult first makes a refused entry fail here instead of at the row
			// lookup.
			Assert.Equal(DialogResult.OK, f.DialogResult);
			f.Close();
			// The row is found by 個別名, so each test gives its entries distinct names and takes the
			// first match.
			return form.character.GetYoujutsuTable().Select("個別名='" + name + "'")[0];
		}

		static DataRow Entry(Form1 form, string youjutsu, string name, int power, double accuracy_cp)
		{
			return Entry(Edit(form, youjutsu), form, name, power, accuracy_cp);
		}

		// 妖術グリッドの表示行
		static DataRow GridRow(Form1 form, DataRow youjutsu)
		{
			// dtGridYoujutsu holds the display text, such as "Lv3\r\n(15cp)", for the row with the
			// same SKILL_NUMBER.
			return ProgramRun.Get<DataTable>(form, "dtGridYoujutsu").Select("SKILL_NUMBER=" + youjutsu["SKILL_NUMBER"])[0];
		}

		// 取得できる増強/限定の行を選んで『登録』を押す
		static void AddCustomize(CustomizeForm cf, string name)
		{
			DataGridView list = ProgramRun.Get<DataGridView>(cf, "dgCustomizeList");
			foreach (DataGridViewRow row in list.Rows)
			{
				// Appending "" turns the cell into a string for comparison, and the last matching
				// row becomes current.
				if (((DataRowView)row.DataBoundItem)["増強名"] + "" == name) list.CurrentCell = row.Cells[0];
			}
			ProgramRun.Get<Button>(cf, "btnEntryCustomize").PerformClick();
		}

		static CustomizeForm Customize(Form1 form, int number, string[] key_group, params string[] names)
		{
			// number is the youjutsu's SKILL_NUMBER; the user-defined test passes -1 while its
			// edit form is still open.
			CustomizeForm cf = new CustomizeForm(form, "妖術", number, key_group);
			cf.Show();
			// Lets the shown form process pending window messages before its list is searched.
			Application.DoEvents();
			foreach (string name in names) AddCustomize(cf, name);
			ProgramRun.Get<Button>(cf, "btnOK").PerformClick();
			return cf;
		}

		// 『妖術追加』で開いた SelectYoujutsuForm（open=false なら開いたまま）の分類を選び、一覧の妖術をクリックしたときの『詳細』ボタン
		static Button SelectInList(Form1 form, int genre, string name, bool open = true)
		{
			// The form's select_youjutsu_form is reused, so with open false the list keeps the
			// genre and state left by an earlier call.
			SelectYoujutsuForm sel = form.select_youjutsu_form;
			if (open)
			{
				sel.Initialize();
				sel.Show();
			}
			ProgramRun.Get<ListBox>(sel, "lstYoujutsuGenre").SelectedIndex = genre;
			DataGridView list = ProgramRun.Get<DataGridView>(sel, "dgYoujutsuList");
			foreach (DataGridViewRow row in list.Rows)
			{
				if (((DataRowView)row.DataBoundItem)["妖術名"] + "" == name) list.CurrentCell = row.Cells[0];
			}
			// The button is returned unclicked; its Enabled state says whether the chosen youjutsu
			// can be added.
			return ProgramRun.Get<Button>(sel, "btnEnter");
		}

		[Fact]
		public void AddedYoujutsuCostsItsPowerAndAccuracyInTheSummary()
		{
			Form1 form = ProgramRun.OpenNew();
			Assert.True(SelectInList(form, 3, "衝撃波").Enabled);
			DataRow row = Entry(form, "衝撃波", "雷撃波", 3, 8);	// 5cp/Lv × 3 + 8
			Assert.Equal(23.0, row["合計ＣＰ"]);
			Assert.Equal("衝撃波", row["妖術名"]);
			Assert.Equal("Lv3\r\n(15cp)", GridRow(form, row)["威力レベル"]);
			// Summary row 6 matches the youjutsu's 合計ＣＰ, 15 + 8 = 23.
			Assert.Equal("23", ProgramRun.TotalCp(form, YOUJUTSU_ROW));

			// 前提妖術（透視）が無いと『詳細』は押せない
			Assert.False(SelectInList(form, 3, "千里眼").Enabled);
			Assert.Contains("[透視]", ProgramRun.Get<Label>(form.select_youjutsu_form, "lblCaution").Text);

			// Learning 透視 is what enables the 千里眼 button checked next.
			Entry(form, "透視", "透視", 1, 1);
			Assert.True(SelectInList(form, 3, "千里眼").Enabled);
			row = Entry(form, "千里眼", "千里眼", 2, 0.5);	// Lv1 は 5+3、以降 3cp/Lv
			Assert.Equal(11.5, row["合計ＣＰ"]);
			// 23 + 11.5 leaves 3 for 透視 at Lv1 with 1cp accuracy.
			Assert.Equal("37.5", ProgramRun.TotalCp(form, YOUJUTSU_ROW));
			form.Close();
		}

		[Fact]
		public void EditingALearnedYoujutsuShowsItAndRewritesItsCp()
		{
			Form1 form = ProgramRun.OpenNew();
			DataRow row = Entry(form, "衝撃波", "雷撃波", 3, 8);
			// Opening by SKILL_NUMBER fills the form from the learned row and relabels the button
			// 反映.
			EditYoujutsuForm f = Edit(form, (int)row["SKILL_NUMBER"]);
			Assert.Equal("雷撃波", ProgramRun.Get<TextBox>(f, "txtYoujutsuNameMine").Text);
			Assert.Equal(3, ProgramRun.Get<NumericUpDown>(f, "nudAtackLevel").Value);
			Assert.Equal("8", ProgramRun.Get<ComboBox>(f, "cmbSkillLevelCp").Text);
			Assert.Equal("反映", ProgramRun.Get<Button>(f, "btnEntry").Text);

			// Assert.Same shows the edit rewrites the existing row in place; 4 levels at 5cp plus
			// 12 gives 32.
			Assert.Same(row, Entry(f, form, "風の刃", 4, 12));
			Assert.Single(form.character.GetYoujutsuTable().Rows);
			Assert.Equal(32.0, row["合計ＣＰ"]);
			Assert.Equal("32", ProgramRun.TotalCp(form, YOUJUTSU_ROW));
			form.Close();
		}

		[Fact]
		public void RemovingAYoujutsuAlsoRemovesTheOnesBuiltOnIt()
		{
			Form1 form = ProgramRun.OpenNew();
			DataRow toushi = Entry(form, "透視", "透視", 1, 1);
			Assert.True(SelectInList(form, 3, "千里眼").Enabled);
			Entry(form, "千里眼", "千里眼", 1, 1);
			Entry(form, "化ける", "化ける", 1, 1);
			ProgramRun.Get<TabControl>(form, "tabControl1").SelectedTab = ProgramRun.Get<TabPage>(form, "tpYoujutsu");
			SelectInList(form, 0, "千里眼");	// 妖術選択は ≪取得済み≫ を開いたまま
			DataGridView grid = ProgramRun.Get<DataGridView>(form, "dgYoujutsu");
			foreach (DataGridViewRow r in grid.Rows)
			{
				// Selects the grid row holding 透視 by SKILL_NUMBER before pressing remove.
				if ((int)((DataRowView)r.DataBoundItem)["SKILL_NUMBER"] == (int)toushi["SKILL_NUMBER"]) grid.CurrentCell = r.Cells[0];
			}
			ProgramRun.Get<Button>(form, "btnRemoveYoujutsu").PerformClick();
			DataTable have = form.character.GetYoujutsuTable();
			// Removing 透視 also removes 千里眼, which needs it, leaving 化ける, whose 3cp is the new
			// total.
			Assert.Single(have.Rows);
			Assert.Equal("化ける", have.Rows[0]["妖術名"]);
			Assert.Equal("3", ProgramRun.TotalCp(form, YOUJUTSU_ROW));

			// 開いたままの妖術選択も外した妖術を知っている
			Assert.Single(ProgramRun.Get<DataGridView>(form.select_youjutsu_form, "dgYoujutsuList").Rows);
			Assert.False(SelectInList(form, 3, "千里眼", false).Enabled);
			form.Close();
		}

		[Fact]
		public void RemovingAYoujutsuAlsoRemovesTheOnesThatNeedItAtALevelAndAnUnknownOneStillOpens()
		{
			Form1 form = ProgramRun.OpenNew();
			// The master row and the selection list's table are both changed, so the check and the
			// removal both see the level-qualified prerequisite.
			form.character.GetMasterRow1("妖術", "千里眼")["前提妖術"] = "透視1";	// 前提妖術 の「名前＋レベル」
			ProgramRun.Get<DataTable>(form.select_youjutsu_form, "dtSelectYoujutsu").Select("妖術名='千里眼'")[0]["前提妖術"] = "透視1";	// 妖術追加の一覧も
			DataRow toushi = Entry(form, "透視", "透視", 1, 1);
			Assert.True(SelectInList(form, 3, "千里眼").Enabled);
			Entry(form, "千里眼", "千里眼", 1, 1);
			// RemoveYoujutsu returns the names of the dependents it removed along with 透視.
			Assert.Equal(new[] { "千里眼" }, form.character.RemoveYoujutsu((int)toushi["SKILL_NUMBER"], form.character.GetStatusPattern(-1)));
			Assert.Empty(form.character.GetYoujutsuTable().Rows);

			// マスターに無い妖術を持つ作業キャラも開ける
			Entry(form, "衝撃波", "雷撃波", 3, 8);
			form.Close();
			// The form is closed before character.xml is rewritten, and the reopened form reads
			// the edited file; the entry keeps its 個別名 under a name not in the master.
			string xml = Path.Combine(ProgramRun.ExeDir, "data", "character.xml");
			File.WriteAllText(xml, File.ReadAllText(xml).Replace("<妖術名>衝撃波</妖術名>", "<妖術名>念話</妖術名>"));
			TabDatabase settings = ProgramRun.LoadSettings();
			form = ProgramRun.Open(settings, ProgramRun.SelectForm(settings));
			Assert.Equal("雷撃波", form.character.GetYoujutsuTable().Rows[0]["個別名"]);
			form.Close();
		}

		[Fact]
		public void LevelsAreListedPerAbilityPattern()
		{
			Form1 form = ProgramRun.OpenNew();
			DataRow shougeki = Entry(form, "衝撃波", "衝撃波", 1, 8);	// 肉体 8cp = DX+0
			DataRow bakeru = Entry(form, "化ける", "化ける", 1, 2);	// 精神 2cp = IQ-2
			// 能力値パターン追加（条件なしで完了）の後に Form1 がすること
			form.character.AddStatusPattern(100);
			ProgramRun.Call(form, "CreateStatusTableColumn", 1, true);
			((NumericUpDown)Form1.FindControl(ProgramRun.Get<TableLayoutPanel>(form, "tlpStatus"), "nudStatusDX1")).Value = 13;
			// Runs the status tab's Leave handler so the youjutsu grid reflects the new pattern's
			// DX.
			ProgramRun.Call(form, "tpStatus_Leave", null, System.EventArgs.Empty);

			// The DX-based youjutsu lists one level per pattern, while the IQ-based one stays a
			// single line, as the new pattern differs only in DX.
			Assert.Equal("Lv10 (DX10)\r\nLv13 (DX13)\r\n(8cp)", GridRow(form, shougeki)["精度ＣＰ"]);
			Assert.Equal("Lv8\r\n(2cp)", GridRow(form, bakeru)["精度ＣＰ"]);

			EditYoujutsuForm f = Edit(form, (int)shougeki["SKILL_NUMBER"]);
			ListView preview = ProgramRun.Get<ListView>(f, "lstSkillLevel");
			// The edit form's preview has one item per pattern, the second showing Lv13.
			Assert.Equal(2, preview.Items.Count);
			Assert.Equal("Lv13", preview.Items[1].SubItems[1].Text);
			f.Close();
			form.Close();
		}

		[Fact]
		public void UserDefinedYoujutsuIsMadeFromTheListAndComesBackAfterReload()
		{
			Form1 form = ProgramRun.OpenNew();
			ProgramRun.Get<NumericUpDown>(form, "nudStatusDX0").Value = 12;
			Assert.True(SelectInList(form, 18, "ユーザー定義").Enabled);

			EditYoujutsuForm f = Edit(form, "ユーザー定義");
			ProgramRun.Get<TextBox>(f, "txtYoujutsuDetail").Text = "氷のつぶてを撃ち出す。";
			ProgramRun.Get<ComboBox>(f, "cmbYoujutsuType").Text = "範囲";
			ProgramRun.Get<ComboBox>(f, "cmbYoujutsuStatusType").SelectedIndex = 0;	// 肉体
			ProgramRun.Get<ListBox>(f, "lstAtackCost").SelectedIndex = 3;	// コスト 4cp/Lv
			// 『増強限定編集』: EditYoujutsuForm.btnCustomize_Click と同じ引数、完了後に表と合計を更新
			Customize(form, -1, new string[] { "ユーザー定義", "ユーザー定義" }, "妖怪の姿の時だけ使える");
			// Refreshes the edit form after the CustomizeForm closes, so the entry includes the
			// new limitation.
			ProgramRun.Call(f, "UpdateCustomizeGrid");
			DataRow row = Entry(f, form, "氷礫", 5, 4);	// 4cp/Lv × 5 × 90% + 4
			Assert.Equal(22.0, row["合計ＣＰ"]);
			Assert.Equal("Lv11\r\n(4cp)", GridRow(form, row)["精度ＣＰ"]);	// 肉体 DX12 - 1
			form.Close();

			TabDatabase settings = ProgramRun.LoadSettings();
			// Reopens the row whose キャラＩＤ is -1 and checks the user-defined youjutsu came back
			// from the saved file.
			form = ProgramRun.Open(settings, ProgramRun.Pick(ProgramRun.SelectForm(settings), "キャラＩＤ", -1));
			row = form.character.GetYoujutsuTable().Select("個別名='氷礫'")[0];
			// A master row is created under the youjutsu's own name, holding the type, accuracy
			// basis and cost chosen in the form.
			DataRow master = form.character.GetMasterRow1("妖術", "氷礫");
			Assert.Equal("ユーザー定義", master["妖術系統"]);
			Assert.Equal("範囲", master["妖術種別"]);
			Assert.Equal("肉体", master["精度基準"]);
			Assert.Equal(4, master["威力コスト"]);
			// 4cp × 5 levels × 90% = 18, and 18 + 4 accuracy gives the 22 in the summary.
			Assert.Equal(18, row["威力ＣＰ"]);
			Assert.Equal("Lv11\r\n(4cp)", GridRow(form, row)["精度ＣＰ"]);
			Assert.Contains("妖怪の姿の時だけ使える", GridRow(form, row)["表示文"] + "");
			Assert.Equal("22", ProgramRun.TotalCp(form, YOUJUTSU_ROW));
			form.Close();
		}

		[Fact]
		public void CustomizingFromTheGridScalesThePowerCp()
		{
			Form1 form = ProgramRun.OpenNew();
			DataRow row = Entry(form, "衝撃波", "雷撃波", 3, 8);
			int n = (int)row["SKILL_NUMBER"];
			// 内容列のダブルクリック: Form1 が開き、完了後に表を更新する。限定は一覧の最後の行
			Customize(form, n, new string[] { "衝撃波" }, "切りダメージ", "妖怪の姿の時だけ使える");
			// Refreshes the youjutsu grid after the CustomizeForm, as the form does itself after a
			// double click.
			ProgramRun.Call(form, "UpdateYoujutsuGrid");
			Assert.Equal(110, form.character.GetTotalCustomizePercent("妖術", n));
			// 15 × 110% is 16.5, stored as 16, so the result is rounded down.
			Assert.Equal(16, row["威力ＣＰ"]);	// 15 × 110%
			Assert.Equal("24", ProgramRun.TotalCp(form, YOUJUTSU_ROW));

			// 編集し直しても％は掛かったまま
			Entry(Edit(form, n), form, "雷撃波", 4, 8);
			// After the edit, 4 levels at 5cp give 20, times 110% is 22, and adding 8 for accuracy
			// gives 30.
			Assert.Equal(22, row["威力ＣＰ"]);
			Assert.Equal(30.0, row["合計ＣＰ"]);
			form.Close();
		}
	}
}
