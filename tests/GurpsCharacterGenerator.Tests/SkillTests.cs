using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	// The 技能 tab: SkillForm as Form1 opens it (技能追加, double-click, 外す), levels on the main grid, reload.
	public class SkillTests
	{
		static void Tab(Form1 form, string page)
		{
			ProgramRun.Get<TabControl>(form, "tabControl1").SelectedTab = ProgramRun.Get<TabPage>(form, page);
			// DoEvents lets the handlers of the tab change run before the next step.
			Application.DoEvents();
		}

		// the 技能 tab and its 技能追加 button
		static SkillForm Skills(Form1 form)
		{
			Tab(form, "tpSkill");
			ProgramRun.Get<Button>(form, "btnAddSkill").PerformClick();
			// Form1 keeps one SkillForm in skill_form, so each call returns the same form.
			return ProgramRun.Get<SkillForm>(form, "skill_form");
		}

		// clicks a genre and then a row of SkillForm's list
		static void Select(SkillForm sf, string genre, string skill)
		{
			ProgramRun.Get<ListBox>(sf, "lstSkillGenre").SelectedItem = genre;
			DataGridView grid = ProgramRun.Get<DataGridView>(sf, "dgSkillList");
			// The "" + value form turns DBNull into an empty string.
			DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => "" + ((DataRowView)r.DataBoundItem)["技能表示"] == skill);
			grid.CurrentCell = row.Cells[0];
		}

		// chooses 使用CP and clicks 取得 / 反映
		static void Take(SkillForm sf, double cp)
		{
			ComboBox used = ProgramRun.Get<ComboBox>(sf, "cmbUsedCP");
			// A cp that is not offered gives -1 and leaves no selection.
			used.SelectedIndex = used.Items.Cast<DataRowView>().ToList().FindIndex(r => (double)r["cp"] == cp);
			ProgramRun.Get<Button>(sf, "btnEntrySkill").PerformClick();
		}

		// the levels column of the main skill grid, by skill name
		static Dictionary<string, string> Levels(Form1 form, int pattern = 0)
		{
			return ProgramRun.Get<DataTable>(form, "dtGridSkill").Rows.Cast<DataRow>()
				.ToDictionary(r => ("" + r["技能名"]).Trim(), r => "" + r["レベル" + pattern]);
		}

		// closes the program and starts it again: 直前の作業キャラ
		static Form1 Reload(Form1 form)
		{
			// Closing saves the work data, and the next start resumes it as ≪直前の作業キャラ≫.
			form.Close();
			TabDatabase settings = ProgramRun.LoadSettings();
			return ProgramRun.Open(settings, ProgramRun.SelectForm(settings));
		}

		[Fact]
		public void EachDifficultyFamilyGetsItsLevelFromCpAndKeepsItAfterAReload()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			SkillForm sf = Skills(form);
			// IQ/DX/HT 10: 精神 易 4cp, 並 2cp, 難 4cp, 至難 8cp; 肉体 易 1cp, 並 2cp, 難 2cp (空手, DX-1) and 4cp (ランニング, HT); 格闘動作/難 1cp on 空手-2
			foreach (var s in new[] { Tuple.Create("応急手当", 4.0), Tuple.Create("調査", 2.0), Tuple.Create("戦術", 4.0), Tuple.Create("外科手術", 8.0),
				Tuple.Create("格闘", 1.0), Tuple.Create("隠密", 2.0), Tuple.Create("空手", 2.0), Tuple.Create("ランニング", 4.0), Tuple.Create("キック", 1.0) })
			{
				Select(sf, "≪技能一覧≫", s.Item1);
				Take(sf, s.Item2);
			}
			var expected = new Dictionary<string, string> { { "応急手当", "12" }, { "調査", "10" }, { "戦術", "10" }, { "外科手術", "10" },
				{ "格闘", "10" }, { "隠密", "10" }, { "空手", "9" }, { "ランニング", "10" }, { "キック", "8" } };
			Assert.Equal(expected, Levels(form));
			// Row 4 is the skills total: 4+2+4+8+1+2+2+4+1 = 28.
			Assert.Equal("28", ProgramRun.TotalCp(form, 4));

			form = Reload(form);
			Assert.Equal(expected, Levels(form));
			form.Close();
		}

		[Fact]
		public void SpecialisedAndUserDefinedSkillsAndAnEditedCpKeepTheirLevelsAfterAReload()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			SkillForm sf = Skills(form);
			Select(sf, "≪技能一覧≫", "空手");
			Take(sf, 2);
			Select(sf, "≪技能一覧≫", "運転／種別");
			ProgramRun.Get<TextBox>(sf, "txtSpecialty1").Text = "自動車";
			Take(sf, 2);

			// user-defined, simple mode: 精神/並 on 知力
			Select(sf, "ユーザー定義", "ユーザー定義");
			ProgramRun.Get<TextBox>(sf, "txtSkillName").Text = "折り紙";
			Take(sf, 2);
			// user-defined, detailed mode: 1 level per cp on the skill 空手
			Select(sf, "ユーザー定義", "ユーザー定義");
			ProgramRun.Get<TextBox>(sf, "txtSkillName").Text = "瓦割り";
			ProgramRun.Get<RadioButton>(sf, "rdoUserDefine2").Checked = true;
			ProgramRun.Get<ComboBox>(sf, "cmbBaseSkill").SelectedItem = "空手";
			ProgramRun.Get<ComboBox>(sf, "cmbSkillDifficultyDetail").SelectedItem = "1cp毎";
			ComboBox used = ProgramRun.Get<ComboBox>(sf, "cmbUsedCP");
			// Picked by position. Index 2 is 2cp, so 空手 9 plus 2 levels gives Lv11.
			used.SelectedIndex = 2;
			// the preview counts from 空手 (9), not from 知力
			Assert.Equal("Lv11", ProgramRun.Get<ListView>(sf, "lstSkillLevel").Items[0].SubItems[1].Text);
			Take(sf, 2);
			Assert.Equal(new Dictionary<string, string> { { "空手", "9" }, { "運転／自動車", "10" }, { "折り紙", "10" }, { "瓦割り", "11" } }, Levels(form));

			// edit: double-click 空手 on the main grid, 4cp, 反映
			sf.Setup("空手");
			Take(sf, 4);
			// 空手 at 4cp rises to 10, and 瓦割り, counted from it, follows to 12.
			var expected = new Dictionary<string, string> { { "空手", "10" }, { "運転／自動車", "10" }, { "折り紙", "10" }, { "瓦割り", "12" } };
			Assert.Equal(expected, Levels(form));

			form = Reload(form);
			Assert.Equal(expected, Levels(form));
			form.Close();
		}

		[Fact]
		public void RemovingEideticMemoryTakesItsBonusOffTheSkills()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			EditFeatureForm ef = new EditFeatureForm(form);
			ef.Setup("記憶力");
			ef.Show();
			ProgramRun.Get<ListBox>(ef, "lstFeatureLevel").SelectedIndex = 0;
			ProgramRun.Get<Button>(ef, "btnEntryFeature").PerformClick();
			ef.Close();
			SkillForm sf = Skills(form);
			Select(sf, "≪技能一覧≫", "調査");
			Take(sf, 2);	// 記憶力 1: 精神の技能は 2cp が 4cp の扱い
			Assert.Equal("11", Levels(form)["調査"]);

			// 外す on the 特徴 tab; the skill grid is drawn again when the next skill is taken
			Tab(form, "tpFeature");
			ProgramRun.SelectRow(ProgramRun.Get<DataGridView>(form, "dgFeature"), "特徴名", "記憶力");
			ProgramRun.Get<Button>(form, "btnRemoveFeature").PerformClick();
			// The form is opened again so the next skill taken redraws the grid.
			sf = Skills(form);
			Select(sf, "≪技能一覧≫", "格闘");
			Take(sf, 1);
			// Without 記憶力, 調査 at 2cp falls back from 11 to 10.
			Assert.Equal("10", Levels(form)["調査"]);
			form.Close();
		}

		[Fact]
		public void ARefusedBaseSkillAndTheFixedDifficultyLeaveTheFormWorking()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			// a master skill whose base is picked from its 技能なし値 list (empty 基準能力値); none of them is held
			DataTable master = form.character.GetTabDatabase("技能").Table;
			DataRow row = master.NewRow();
			// The new row copies every column of キック and then changes the name and the base.
			row.ItemArray = master.Select("技能名='キック'")[0].ItemArray;
			row["技能名"] = "投げ";
			row["基準能力値"] = "";
			row["技能なし値"] = "空手-2、格闘-2";
			master.Rows.Add(row);
			// A new SkillForm is made after the master row is added.
			form.skill_form = new SkillForm(form);
			SkillForm sf = Skills(form);
			Select(sf, "≪技能一覧≫", "投げ");
			string message = null;
			// The message box is caught while the click is running and its text is read.
			ProgramRun.InDialog<Form>(() => Take(sf, 1), box => message = ProgramRun.Get<string>(box, "msgbox_text"));
			Assert.Equal("基準となる技能が選ばれていません", message);
			// the next click on the list still fills the input box
			Select(sf, "≪技能一覧≫", "応急手当");
			Assert.Equal("応急手当", ProgramRun.Get<TextBox>(sf, "txtSkillName").Text);

			// a new user-defined skill switched to 固定: its cp table is the one 0cp row
			Select(sf, "ユーザー定義", "ユーザー定義");
			ProgramRun.Get<TextBox>(sf, "txtSkillName").Text = "折り紙";
			ProgramRun.Get<RadioButton>(sf, "rdoUserDefine2").Checked = true;
			ProgramRun.Get<ComboBox>(sf, "cmbSkillDifficultyDetail").SelectedItem = "固定";
			// Index 0 is the only row the cp list has.
			Assert.Equal(0, ProgramRun.Get<ComboBox>(sf, "cmbUsedCP").SelectedIndex);
			form.Close();
		}

		[Fact]
		public void RemovingASkillRemovesTheSkillsThatRestOnIt()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			SkillForm sf = Skills(form);
			Select(sf, "≪技能一覧≫", "応急手当");
			Take(sf, 2);
			// 外科手術 needs 応急手当 at 12: with 11 it cannot be taken
			Select(sf, "≪技能一覧≫", "外科手術");
			// The input group stays disabled while the prerequisite level is not met.
			Assert.False(ProgramRun.Get<GroupBox>(sf, "grpSkillInput").Enabled);
			sf.Setup("応急手当");
			Take(sf, 4);
			Select(sf, "≪技能一覧≫", "外科手術");
			Take(sf, 8);
			Select(sf, "≪技能一覧≫", "空手");
			Take(sf, 4);
			Select(sf, "≪技能一覧≫", "キック");
			Take(sf, 1);
			Select(sf, "ユーザー定義", "ユーザー定義");
			ProgramRun.Get<TextBox>(sf, "txtSkillName").Text = "瓦割り";
			ProgramRun.Get<RadioButton>(sf, "rdoUserDefine2").Checked = true;
			ProgramRun.Get<ComboBox>(sf, "cmbBaseSkill").SelectedItem = "キック";
			Take(sf, 1);
			// 空手 counts as a parent of キック, so removing 空手 would also reach キック.
			Assert.Contains("空手", form.character.SearchParentSkillList("キック"));

			// 外す on 応急手当: 外科手術 goes with it, and SkillForm says so
			string message = null;
			DataGridView grid = ProgramRun.Get<DataGridView>(form, "dgSkill");
			// Row 0 is 応急手当, the first skill taken.
			grid.CurrentCell = grid.Rows[0].Cells[0];
			// the message box is Mono's own modal form
			ProgramRun.InDialog<Form>(() => ProgramRun.Get<Button>(form, "btnRemoveSkill").PerformClick(), box => { message = ProgramRun.Get<string>(box, "msgbox_text"); box.Close(); });
			Assert.Contains("外科手術", message);
			Assert.Equal(new[] { "空手", "キック", "瓦割り" }, Levels(form).Keys);
			ProgramRun.Get<ListBox>(sf, "lstSkillGenre").SelectedItem = "≪取得済み技能≫";
			Assert.Equal(3, ProgramRun.Get<DataGridView>(sf, "dgSkillList").Rows.Count);

			// キック takes 瓦割り, which rests on it
			Assert.Equal(new[] { "瓦割り " }, form.character.RemoveSkill("キック", form.character.GetStatusPattern(-1)));
			Assert.Equal("空手", form.character.GetSkillTable().Rows.Cast<DataRow>().Single()["技能名"]);
			form.Close();
		}

		[Fact]
		public void SkillFormShowsTheSkillAgainAfterAddAndLevelsPerAbilityPattern()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			SkillForm sf = Skills(form);
			Select(sf, "≪技能一覧≫", "応急手当");
			// A second 技能追加 returns the same form, and clicking the same skill must still fill it.
			sf = Skills(form);
			Select(sf, "≪技能一覧≫", "応急手当");
			Assert.Equal("応急手当", ProgramRun.Get<TextBox>(sf, "txtSkillName").Text);
			Assert.True(ProgramRun.Get<GroupBox>(sf, "grpSkillInput").Enabled);
			Take(sf, 4);

			// 能力値パターン追加, 完了 in its CustomizeForm: same abilities, so one level column and one preview line
			Tab(form, "tpStatus");
			ProgramRun.InDialog<CustomizeForm>(() => ProgramRun.Get<Button>(form, "btnAddStatusPattern").PerformClick(), cf => ProgramRun.Get<Button>(cf, "btnOK").PerformClick());
			Tab(form, "tpSkill");
			// One level column only, because the new pattern has the same abilities as pattern 0.
			Assert.Equal(4, ProgramRun.Get<DataGridView>(form, "dgSkill").Columns.Count);
			Select(sf, "≪技能一覧≫", "調査");
			Assert.Equal(2, ProgramRun.Get<ListView>(sf, "lstSkillLevel").Items.Count);
			sf.Setup("応急手当");
			Assert.Single(ProgramRun.Get<ListView>(sf, "lstSkillLevel").Items);

			// IQ 12 in the new pattern: a second column and a second line
			Tab(form, "tpStatus");
			((NumericUpDown)form.Controls.Find("nudStatusIQ1", true)[0]).Value = 12;
			Tab(form, "tpSkill");
			Assert.Equal("12", Levels(form, 0)["応急手当"]);
			Assert.Equal("14", Levels(form, 1)["応急手当"]);
			sf.Setup("応急手当");
			Assert.Equal(new[] { "Lv12", "Lv14" }, ProgramRun.Get<ListView>(sf, "lstSkillLevel").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

			// a third pattern with IQ 12, then IQ 10 again in the second: the second has no column, the third has one
			Tab(form, "tpStatus");
			ProgramRun.InDialog<CustomizeForm>(() => ProgramRun.Get<Button>(form, "btnAddStatusPattern").PerformClick(), cf => ProgramRun.Get<Button>(cf, "btnOK").PerformClick());
			((NumericUpDown)form.Controls.Find("nudStatusIQ2", true)[0]).Value = 12;
			((NumericUpDown)form.Controls.Find("nudStatusIQ1", true)[0]).Value = 10;
			Tab(form, "tpSkill");
			// Pattern 1 is back to the same abilities as pattern 0 and has no column. Pattern 2
			// has one, so there are 5 columns.
			Assert.Equal(5, ProgramRun.Get<DataGridView>(form, "dgSkill").Columns.Count);
			Assert.Equal("12", Levels(form, 0)["応急手当"]);
			Assert.Equal("14", Levels(form, 2)["応急手当"]);
			form.Close();
		}
	}
}
