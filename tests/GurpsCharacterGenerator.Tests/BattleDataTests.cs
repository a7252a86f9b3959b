/*
 * Builds one 妖怪 character through the same forms a user would use, then checks rows of the
 * battle-data table dtBattleData, whose 値N and チェックN columns hold one value and one check per
 * status pattern. Build drives Form1, EditFeatureForm, CustomizeForm, SkillForm and
 * EditYoujutsuForm, and ends by selecting the battle-data tab before any table is read. Toggle
 * changes a check cell as a click would, and Rebuild sets the private rebuild_battle_data flag
 * before calling UpdateBattleData. Tests compare the formatted strings row by row and pattern by
 * pattern.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	// 戦闘データタブ：能力値・特徴・技能・妖術から作る表、パターンごとのチェック、攻撃手段の登録
	public class BattleDataTests
	{
		// 通常時 ST12 DX12 HT11、条件1 ST20 HT13。縮小Lv2・鉤爪Lv2・追加ＨＰ2は[活力賦与時のみ]（外せる条件）、
		// 牙、防護点3、受動防御1、高速移動1、反射神経、強い意志2、ユーザー定義妖力「尻尾」、
		// 空手 8cp、格闘 2cp、戦術 4cp、衝撃波 威力Lv3
		static Form1 Build()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			// Status boxes are named nudStatus plus the name, so ST0 is ST of pattern 0 and ST1 is
			// ST of the pattern added below.
			SetStatus(form, "ST0", 12);
			SetStatus(form, "DX0", 12);
			SetStatus(form, "HT0", 11);
			form.character.AddStatusPattern(100);	// 能力値パターン追加で条件を決めた後の処理
			// Builds the status column for pattern 1; the ST1 and HT1 boxes are set only after
			// this call.
			ProgramRun.Call(form, "CreateStatusTableColumn", 1, true);
			SetStatus(form, "ST1", 20);
			SetStatus(form, "HT1", 13);
			// Only the three features given 活力賦与時のみ carry a condition, and they are the ones whose
			// checks the later tests clear.
			AddFeature(form, "縮小", 2, "活力賦与時のみ");
			AddFeature(form, "鉤爪", 2, "活力賦与時のみ");
			AddFeature(form, "牙", 0, null);
			AddFeature(form, "防護点", 3, null);
			AddFeature(form, "受動防御", 1, null);
			AddFeature(form, "追加ＨＰ", 2, "活力賦与時のみ");
			AddFeature(form, "高速移動", 1, null);
			AddFeature(form, "反射神経", 0, null);
			AddFeature(form, "強い意志", 2, null);
			// 尻尾 is offered later as a natural attack in EntryAtackWeponForm, but it gets no
			// battle row until an attack is registered for it.
			EditFeatureForm user = new EditFeatureForm(form);
			user.Setup("ユーザー定義妖力");
			user.Show();
			ProgramRun.Get<TextBox>(user, "txtFeatureNameMine").Text = "尻尾";
			ProgramRun.Get<TextBox>(user, "txtFeatureDetail").Text = "尻尾で打つ";
			ProgramRun.Get<NumericUpDown>(user, "nudFeatureCp").Value = 10;
			ProgramRun.Get<Button>(user, "btnEntryFeature").PerformClick();
			AddSkill(form, "空手", 8);
			AddSkill(form, "格闘", 2);
			AddSkill(form, "戦術", 4);
			// Attack level 3 is what later shows as 3D for 衝撃波 in both patterns.
			EditYoujutsuForm youjutsu = new EditYoujutsuForm(form);
			youjutsu.Setup("衝撃波");
			youjutsu.Show();
			ProgramRun.Get<NumericUpDown>(youjutsu, "nudAtackLevel").Value = 3;
			ProgramRun.Get<Button>(youjutsu, "btnEntry").PerformClick();
			TabControl tabs = ProgramRun.Get<TabControl>(form, "tabControl1");
			tabs.SelectedTab = ProgramRun.Get<TabPage>(form, "tpBattleData");
			return form;
		}

		static void SetStatus(Form1 form, string name, int value)
		{
			((NumericUpDown)Form1.FindControl(ProgramRun.Get<TableLayoutPanel>(form, "tlpStatus"), "nudStatus" + name)).Value = value;
		}

		// 特徴選択から開く特徴編集画面：レベルを選び、増強限定編集で条件を付けて登録
		static void AddFeature(Form1 form, string name, int level, string customize)
		{
			EditFeatureForm ef = new EditFeatureForm(form);
			ef.Setup(name);
			ef.Show();
			ListBox levels = ProgramRun.Get<ListBox>(ef, "lstFeatureLevel");
			// Picks the level entry whose no column equals level, with 0 used for features without
			// levels such as 牙; if none matches, FindIndex gives -1, which leaves nothing
			// selected.
			levels.SelectedIndex = levels.Items.Cast<DataRowView>().ToList().FindIndex(r => (int)r["no"] == level);
			if (customize != null)
			{
				DataRow master = form.character.GetMasterRow1("特徴", name);
				// The master row supplies the 特徴種別 that CustomizeForm needs for this feature.
				CustomizeForm cf = new CustomizeForm(form, "妖力", -1, name, master["特徴種別"] + "");
				cf.Show();
				DataGridView list = ProgramRun.Get<DataGridView>(cf, "dgCustomizeList");
				// First throws when no 増強 row has that name, so a mistyped condition stops Build
				// at once.
				list.CurrentCell = list.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)["増強名"] + "" == customize).Cells[0];
				ProgramRun.Get<Button>(cf, "btnEntryCustomize").PerformClick();
				ProgramRun.Get<Button>(cf, "btnOK").PerformClick();
				ProgramRun.Call(ef, "UpdateCustomizeGrid");	// btnCustomize_Click の OK 後の処理
				// Recomputes cp after the customize grid is refreshed, so the entry button stores
				// the cost with the condition.
				ProgramRun.Call(ef, "CalcTotalCP");
			}
			ProgramRun.Get<Button>(ef, "btnEntryFeature").PerformClick();
		}

		static void AddSkill(Form1 form, string name, double cp)
		{
			// One SkillForm is held by Form1 in skill_form; for each skill it is shown, reset with
			// Setup(null), used and hidden again.
			SkillForm sf = ProgramRun.Get<SkillForm>(form, "skill_form");
			sf.Show();
			sf.Setup(null);
			DataGridView list = ProgramRun.Get<DataGridView>(sf, "dgSkillList");
			list.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)["技能名"] + "" == name).Cells[0].Selected = true;
			// The selection handler is called directly so the form loads the newly selected skill
			// before its cp list is used.
			ProgramRun.Call(sf, "dgSkillList_SelectionChanged", list, EventArgs.Empty);
			ComboBox used = ProgramRun.Get<ComboBox>(sf, "cmbUsedCP");
			// The cp column holds doubles, so 8 matches the entry whose cp is 8.0.
			used.SelectedIndex = used.Items.Cast<DataRowView>().ToList().FindIndex(r => (double)r["cp"] == cp);
			ProgramRun.Get<Button>(sf, "btnEntrySkill").PerformClick();
			sf.Hide();
		}

		static DataRow Row(Form1 form, string title)
		{
			// Single throws when a title is absent or appears twice, so every title asserted on
			// must be unique in the table.
			return ProgramRun.Get<DataTable>(form, "dtBattleData").Select("タイトル='" + title + "'").Single();
		}

		static string Value(Form1 form, string title, int pattern)
		{
			// 値0 belongs to pattern 0 and 値1 to pattern 1; appending an empty string turns DBNull
			// into an empty text.
			return Row(form, title)["値" + pattern] + "";
		}

		static DataGridViewRow GridRow(Form1 form, string title)
		{
			// Reads the grid instead of the table because ReadOnly and cell values live on the
			// view row.
			return ProgramRun.Get<DataGridView>(form, "dgBattleData").Rows.Cast<DataGridViewRow>().Single(r => ((DataRowView)r.DataBoundItem)["タイトル"] + "" == title);
		}

		// 利用者がチェック欄をクリックしたときと同じく、グリッドのセルの値を変える
		static void Toggle(Form1 form, string title, int pattern)
		{
			DataGridViewCell cell = GridRow(form, title).Cells["チェック" + pattern];
			// The cell is made current first, as a click would, before its value is flipped.
			cell.DataGridView.CurrentCell = cell;
			cell.Value = !(bool)cell.Value;
			// DoEvents lets the events raised by the value change run before the assertions read
			// the table.
			Application.DoEvents();
		}

		// 攻撃手段登録ボタンでダイアログを閉じた後の処理
		static void Rebuild(Form1 form)
		{
			// The flag is private, so reflection sets it each time; the failing-rebuild test
			// relies on the next call setting it again.
			typeof(Form1).GetField("rebuild_battle_data", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(form, true);
			ProgramRun.Call(form, "UpdateBattleData");
		}

		[Fact]
		public void BuiltCharacterGetsItsBattleTable()
		{
			Form1 form = Build();
			Assert.Equal("12", Value(form, "意思判定値", 0));	// 知力10 + 強い意志2
			Assert.Equal("15", Value(form, "生命抵抗判定値", 1));	// 生命力13 + 強い意志2
			Assert.Equal("2レベル\r\n身長 1/4\r\n体力など 1/2", Value(form, "巨大縮小合計", 0));
			Assert.Equal("12", Value(form, "疲労点合計", 0));
			Assert.Equal("15", Value(form, "疲労点合計", 1));	// 体力20の疲労点は 20-1-(19%5)
			Assert.Equal("15", Value(form, "ＨＰ合計", 1));	// 生命力13 + 追加ＨＰ2
			// Armour 3 halved by 縮小 is 1.5, shown as 1, with the unshrunk 3 in brackets.
			Assert.Equal("1(3)", Value(form, "防護点合計", 0));	// 縮小で 1/2
			Assert.Equal("1", Value(form, "受動防御合計", 0));
			Assert.Equal("5.75", Value(form, "移動力合計", 0));	// (12+11)/4 を縮小で 1/2、高速移動で x2
			// 2.875 is the move of 5.75 halved; the 戦術 bonus is shown apart from it.
			Assert.Equal("2.875+1", Value(form, "イニシアチブ合計", 0));	// よけ用の移動力 + 戦術
			Assert.Equal("突き：1D-4\r\n振り：1D-4", Value(form, "基本致傷力", 0));	// 体力12の半分の6
			Assert.Equal("突き：1D-2\r\n振り：1D", Value(form, "基本致傷力", 1));
			Assert.Equal("+2", Value(form, "鉤爪(素手ボーナス)", 0));
			// パンチ（突き-2）とキック（突き）、空手のダメージボーナス 13/5=2 と鉤爪+2
			Assert.Equal("1D-2 (叩) <13>\r\n1D (叩) <13>", Value(form, "素手 ＜空手＞", 0));
			// Pattern 1 thrust is 1D-2: punch 1D-2-2+4 gives 1D, kick 1D-2+4 gives 1D+2.
			Assert.Equal("1D (叩) <13>\r\n1D+2 (叩) <13>", Value(form, "素手 ＜空手＞", 1));
			// The fang line takes the base thrust 1D-4 with no unarmed bonus and cuts.
			Assert.Equal("1D-4 (切) <13>", Value(form, "牙 ＜格闘＞", 0));
			Assert.Equal("3D (叩) <8>", Value(form, "衝撃波", 1));
			Assert.Equal("2+1", Value(form, "よけ", 0));	// 反射神経+1
			Assert.Equal("8+1", Value(form, "受け＜空手＞", 0));	// 13*2/3
			// 尻尾 has no row yet because no attack has been registered for it.
			Assert.Empty(ProgramRun.Get<DataTable>(form, "dtBattleData").Select("タイトル LIKE '尻尾*'"));
			form.Close();
		}

		[Fact]
		public void ChecksRecomputeTheirGroupForThatPatternOnly()
		{
			Form1 form = Build();
			// Clearing the check is stored, so GetCanUseBattleData now answers false for this
			// feature in pattern 1.
			Toggle(form, "追加ＨＰ", 1);
			Assert.False(form.character.GetCanUseBattleData("特徴", (int)Row(form, "追加ＨＰ")["NUMBER"], 1));
			// Pattern 1 loses 追加ＨＰ and shows HT 13 alone, while pattern 0 keeps it: 11 + 2 gives
			// 13.
			Assert.Equal("13", Value(form, "ＨＰ合計", 1));
			Assert.Equal("13", Value(form, "ＨＰ合計", 0));

			// 縮小を外すと、その能力値パターンの致傷力・移動力・防護点が元の大きさに戻る
			Toggle(form, "縮小", 0);
			Assert.Equal("0レベル\r\n身長 1倍", Value(form, "巨大縮小合計", 0));
			// Unshrunk ST12 gives thrust 1D-1 and swing 1D+2, so the karate lines become 1D-1-2+4
			// = 1D+1 and 1D-1+4 = 1D+3.
			Assert.Equal("突き：1D-1\r\n振り：1D+2", Value(form, "基本致傷力", 0));
			Assert.Equal("1D+1 (叩) <13>\r\n1D+3 (叩) <13>", Value(form, "素手 ＜空手＞", 0));
			// (12+11)/4 is 5.75, doubled by 高速移動 to 11.5 with no halving.
			Assert.Equal("11.5", Value(form, "移動力合計", 0));
			Assert.Equal("3", Value(form, "防護点合計", 0));
			// Dodge follows move: 5.75 gave 2 before and 11.5 now gives 5, each being move halved
			// and cut down.
			Assert.Equal("5+1", Value(form, "よけ", 0));
			Assert.Equal("3D (叩) <8>", Value(form, "衝撃波", 0));
			// Pattern 1 keeps 縮小 and its karate lines, showing the change is limited to pattern 0.
			Assert.Equal("2レベル\r\n身長 1/4\r\n体力など 1/2", Value(form, "巨大縮小合計", 1));
			Assert.Equal("1D (叩) <13>\r\n1D+2 (叩) <13>", Value(form, "素手 ＜空手＞", 1));

			// 合計表示を外すと合計行だけが消える
			ProgramRun.Get<CheckBox>(form, "chkViewBattleDataSum").Checked = false;
			DataView view = ProgramRun.Get<DataTable>(form, "dtBattleData").DefaultView;
			// Total rows carry NUMBER -2; the view hides only them, while feature rows such as 縮小
			// stay visible.
			Assert.DoesNotContain(view.Cast<DataRowView>(), r => (int)r["NUMBER"] == -2);
			Assert.Contains(view.Cast<DataRowView>(), r => r["タイトル"] + "" == "縮小");
			form.Close();
		}

		[Fact]
		public void PunchBonusCheckChangesOnlyTheUnarmedLinesOfItsPattern()
		{
			Form1 form = Build();
			// Clearing the claw bonus in pattern 0 removes its +2 from both lines: 1D-2 becomes
			// 1D-4 and 1D becomes 1D-2.
			Toggle(form, "鉤爪(素手ボーナス)", 0);
			Assert.Equal("1D-4 (叩) <13>\r\n1D-2 (叩) <13>", Value(form, "素手 ＜空手＞", 0));
			// Pattern 1 and the fang line keep their values.
			Assert.Equal("1D (叩) <13>\r\n1D+2 (叩) <13>", Value(form, "素手 ＜空手＞", 1));
			Assert.Equal("1D-4 (切) <13>", Value(form, "牙 ＜格闘＞", 0));
			// ダメージ行のチェックは外した状態が保存され、作り直しても残る
			Toggle(form, "牙 ＜格闘＞", 1);
			// Rebuilding the unarmed rows reads the stored check state back, so チェック1 of 牙 stays
			// false.
			ProgramRun.Call(form, "UpdateBattleData4Panch");
			Assert.False((bool)Row(form, "牙 ＜格闘＞")["チェック1"]);
			form.Close();

			// 条件の無い鉤爪のチェックは外せない（読み取り専用の行）
			form = ProgramRun.OpenNew("youma");
			AddFeature(form, "鉤爪", 2, null);
			ProgramRun.Get<TabControl>(form, "tabControl1").SelectedTab = ProgramRun.Get<TabPage>(form, "tpBattleData");
			Assert.True(GridRow(form, "鉤爪(素手ボーナス)").ReadOnly);
			form.Close();
		}

		[Fact]
		public void AttackRegisteredForANaturalAttackBecomesADamageRowAndStaysWhenTheFormIsOpenedAgain()
		{
			Form1 form = Build();
			// 隠密 is not a combat skill, so lstUseSkill first holds only 空手 and 格闘 and shows 隠密
			// only after chkViewNonBattleSkill is checked.
			AddSkill(form, "隠密", 2);
			EntryAtackWeponForm eaw = new EntryAtackWeponForm(form);
			eaw.Show();
			// 尻尾 is selected in lstBaseYouryoku when the form opens.
			Assert.Equal("尻尾", ProgramRun.Get<ListBox>(eaw, "lstBaseYouryoku").Text);
			ListBox skills = ProgramRun.Get<ListBox>(eaw, "lstUseSkill");
			Assert.Equal(new[] { "空手", "格闘" }, skills.Items.Cast<DataRowView>().Select(r => r["text"] + ""));
			ProgramRun.Get<CheckBox>(eaw, "chkAtackWepon1").Checked = true;
			ProgramRun.Get<ListBox>(eaw, "lstAtackBase1").SelectedIndex = 2;	// 振り
			ProgramRun.Get<CheckBox>(eaw, "chkAtackWepon2").Checked = true;
			ProgramRun.Get<ListBox>(eaw, "lstAtackType2").SelectedIndex = 2;	// 刺し
			ProgramRun.Get<NumericUpDown>(eaw, "nudDamageBonus2").Value = 1;
			// 戦闘系以外の技能にも登録できる（技能を切り替えると前の技能の分が保存される）
			ProgramRun.Get<CheckBox>(eaw, "chkViewNonBattleSkill").Checked = true;
			skills.SelectedIndex = skills.Items.Cast<DataRowView>().ToList().FindIndex(r => r["text"] + "" == "隠密");
			ProgramRun.Get<CheckBox>(eaw, "chkAtackWepon1").Checked = true;
			// Entry stores the patterns of both 空手 and 隠密 in the ダメージ table.
			ProgramRun.Get<Button>(eaw, "btnEntry").PerformClick();
			// Rebuild stands in for what runs after the dialog closes, since the dialog's own
			// close path is not taken here.
			Rebuild(form);
			// 振り 1D-4 と 突き 1D-4+1 に空手の+2
			Assert.Equal("1D-2 (叩) <13>\r\n1D-1 (刺) <13>", Value(form, "尻尾 ＜空手＞", 0));
			// Pattern 1 swing 1D plus 2 gives 1D+2; thrust 1D-2 plus 1 plus 2 gives 1D+1.
			Assert.Equal("1D+2 (叩) <13>\r\n1D+1 (刺) <13>", Value(form, "尻尾 ＜空手＞", 1));

			// 開き直しても、妖力を選び直しても、登録した攻撃パターンは消えない
			EntryAtackWeponForm again = new EntryAtackWeponForm(form);
			again.Show();
			// The reopened form restores 空手 as the skill with attack 2 checked and its bonus of 1.
			Assert.Equal("空手", ProgramRun.Get<ListBox>(again, "lstUseSkill").Text);
			Assert.True(ProgramRun.Get<CheckBox>(again, "chkAtackWepon2").Checked);
			Assert.Equal(1, ProgramRun.Get<NumericUpDown>(again, "nudDamageBonus2").Value);
			// Re-selecting the youryoku must not clear what was loaded, and entering again must
			// leave one 隠密 row, not two.
			ProgramRun.Call(again, "lstBaseYouryoku_SelectedIndexChanged", null, EventArgs.Empty);
			ProgramRun.Get<Button>(again, "btnEntry").PerformClick();
			Assert.Single(form.character.GetTabDatabase("ダメージ").Table.Select("名前='尻尾' AND 技能='隠密'"));
			Rebuild(form);
			Assert.Equal("1D-2 (叩) <13>\r\n1D-1 (刺) <13>", Value(form, "尻尾 ＜空手＞", 0));
			form.Close();
		}

		[Fact]
		public void YoujutsuWithAnActiveDefenceGetsADefenceRowAndAFailedRebuildDoesNotStopTheNext()
		{
			Form1 form = Build();
			// Giving 衝撃波 an active defence type in its master row makes the rebuild add a 受け row
			// for it.
			form.character.GetMasterRow1("ダメージ", "衝撃波")["能動防御種別"] = "受け";
			Rebuild(form);
			Assert.Equal("4+1", Value(form, "受け＜衝撃波＞", 0));	// 精度8の1/2 + 反射神経
			Assert.Equal("4+1", Value(form, "受け＜衝撃波＞", 1));

			// 能動防御/ の無い攻撃技能の行で作り直しが失敗しても、直した後の作り直しは行われる
			DataRow karate = form.character.GetMasterRow1("攻撃技能", "空手");
			// With 0 here the rebuild throws; the assertion expects it wrapped in
			// TargetInvocationException.
			karate["能動防御/"] = 0;
			Assert.Throws<System.Reflection.TargetInvocationException>(() => Rebuild(form));
			// After the value is set to 3, the next rebuild runs and 受け＜空手＞ is 8+1 again.
			karate["能動防御/"] = 3;
			Rebuild(form);
			Assert.Equal("8+1", Value(form, "受け＜空手＞", 0));
			form.Close();
		}

		[Fact]
		public void AttackFormOpensWhenAYouryokuIncludesAnother()
		{
			Form1 form = ProgramRun.OpenNew("youma");
			// This inclusion row makes 高速移動 include 受動防御 at level 1.
			DataTable inclusion = form.character.GetTabDatabase("特徴包括").Table;
			DataRow with = inclusion.NewRow();
			with["特徴１"] = "高速移動";
			with["特徴２"] = "受動防御";
			with["レベルごと"] = 0;
			with["包括レベル"] = 1;
			with["レベル加算"] = 0;
			inclusion.Rows.Add(with);
			AddFeature(form, "高速移動", 1, null);
			// The included feature is entered under its name with a leading full-width space, in
			// the 妖力 genre.
			Assert.Single(form.character.GetFeatureTable().Select("特徴名='　受動防御' AND 特徴ジャンル='妖力'"));
			EntryAtackWeponForm eaw = new EntryAtackWeponForm(form);
			eaw.Show();
			// 受動防御 came in only as an inclusion, so the form opens with no natural attack listed.
			Assert.Empty(ProgramRun.Get<ListBox>(eaw, "lstBaseYouryoku").Items);
			form.Close();
		}
	}
}
