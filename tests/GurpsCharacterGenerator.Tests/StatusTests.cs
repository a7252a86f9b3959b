/*
 * Drives a newly opened Form1 through its status table and checks the CP labels, damage text,
 * movement, condition grid, CP summary and warning label that follow each change. SetValue and
 * Text both search tlpStatus through Form1.FindControl, so controls are named by ability plus a
 * trailing pattern index, with 0 being the pattern a new form already has. AddConditionPattern
 * adds one condition pattern through the CustomizeForm dialog, and two tests build on it. Each
 * test opens its own form and closes it at the end.
 */
using System.Windows.Forms;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	public class StatusTests
	{
		/// <summary>
		/// The tests read labels straight after this call, so they rely on the form reacting to the
		/// value change before the setter returns.
		/// </summary>
		static void SetValue(Form1 form, string name, int value)
		{
			((NumericUpDown)Form1.FindControl(ProgramRun.Get<TableLayoutPanel>(form, "tlpStatus"), name)).Value = value;
		}

		/// <summary>
		/// Returns Text rather than Value, so numeric boxes come back as strings such as "45", and
		/// two-line labels carry \r\n between lines.
		/// </summary>
		static string Text(Form1 form, string name)
		{
			return Form1.FindControl(ProgramRun.Get<TableLayoutPanel>(form, "tlpStatus"), name).Text;
		}

		// 条件編集で増強を１つ付けて完了する
		internal static void AddConditionPattern(Form1 form, string customize)
		{
			// The first lambda opens the dialog and the second runs against it: the row is
			// selected by its 増強名 column, registered with btnEntryCustomize, and only then
			// confirmed with btnOK.
			ProgramRun.InDialog<CustomizeForm>(() => ProgramRun.Get<Button>(form, "btnAddStatusPattern").PerformClick(), cf =>
			{
				ProgramRun.SelectRow(ProgramRun.Get<DataGridView>(cf, "dgCustomizeList"), "増強名", customize);
				ProgramRun.Get<Button>(cf, "btnEntryCustomize").PerformClick();
				ProgramRun.Get<Button>(cf, "btnOK").PerformClick();
			});
		}

		[Fact]
		public void AbilitiesShowTheirCpDamageAndMove()
		{
			Form1 form = ProgramRun.OpenNew();
			SetValue(form, "nudStatusST0", 8);
			Assert.Equal("-15cp", Text(form, "lblStatusST0"));
			Assert.Equal("突き：1D-3\r\n振り：1D-2", Text(form, "lblBaseDamage0"));
			// The box reads back 45, not 41, so it does not keep every value it is given.
			SetValue(form, "nudStatusST0", 41);
			Assert.Equal("45", Text(form, "nudStatusST0"));
			Assert.Equal("182cp", Text(form, "lblStatusST0"));
			Assert.Equal("突き：5D\r\n振り：7D+1", Text(form, "lblBaseDamage0"));
			SetValue(form, "nudStatusDX0", 7);
			Assert.Equal("-20cp", Text(form, "lblStatusDX0"));
			Assert.Equal("4.25", Text(form, "lblBaseMovement0"));
			// Summary row 0 holds the status total, 182 - 20 = 162, while row 10, the row that
			// turns red on overspend in the summary test, shows 188.
			Assert.Equal("162", ProgramRun.TotalCp(form, 0));
			Assert.Equal("188", ProgramRun.TotalCp(form, 10));
			form.Close();
		}

		[Fact]
		public void ConditionPatternsAreAddedWithTheirPercentAndDeleted()
		{
			Form1 form = ProgramRun.OpenNew();
			AddConditionPattern(form, "妖怪の姿の時だけ使える");
			AddConditionPattern(form, "活力賦与時のみ");
			// Two added conditions plus the pattern a new form starts with make three.
			Assert.Equal(3, form.character.GetStatusPatternCount());
			DataGridView grid = ProgramRun.Get<DataGridView>(form, "dgStatusCustomize");
			// The grid is bound to a table, so each total is read through the row's DataRowView
			// rather than the cell.
			Assert.Equal("-10%", ((System.Data.DataRowView)grid.Rows[0].DataBoundItem)["合計"]);
			// 次の条件は前の条件の増強を引き継ぐ
			Assert.Equal("-30%", ((System.Data.DataRowView)grid.Rows[1].DataBoundItem)["合計"]);
			SetValue(form, "nudStatusST1", 12);
			// Pattern 1 costs 18cp and pattern 2 costs 17cp, which is the 35 checked as the total.
			Assert.Equal("18cp", Text(form, "lblStatusST1"));
			SetValue(form, "nudStatusST2", 14);
			Assert.Equal("17cp", Text(form, "lblStatusST2"));
			Assert.Equal("35", ProgramRun.TotalCp(form, 0));

			// 条件編集で２つある限定の先頭を外す
			ProgramRun.InDialog<CustomizeForm>(() => ProgramRun.Call(grid, "OnCellDoubleClick", new DataGridViewCellEventArgs(0, 1)), cf =>
			{
				// Cell (0, 1) opens row 1, the second condition, whose current list holds both
				// limitations, -10% and -20%.
				DataGridView now = ProgramRun.Get<DataGridView>(cf, "dgCustomizeNow");
				now.CurrentCell = now.Rows[0].Cells[0];
				ProgramRun.Get<Button>(cf, "btnRemoveCustomize").PerformClick();
				// One remaining row shows the first limitation was removed before OK is pressed.
				Assert.Equal(1, now.Rows.Count);
				ProgramRun.Get<Button>(cf, "btnOK").PerformClick();
			});
			Assert.Equal("-20%", ((System.Data.DataRowView)grid.Rows[1].DataBoundItem)["合計"]);
			Assert.Equal("20cp", Text(form, "lblStatusST2"));

			// The total left is pattern 1's 18cp, so the removed pattern is pattern 2.
			ProgramRun.Get<Button>(form, "btnDelStatusPattern").PerformClick();
			Assert.Equal(2, form.character.GetStatusPatternCount());
			Assert.Equal("18", ProgramRun.TotalCp(form, 0));
			form.Close();
		}

		[Fact]
		public void ShrinkCheckOfAConditionChangesItsDamage()
		{
			Form1 form = ProgramRun.OpenNew();
			SetValue(form, "nudStatusST0", 20);
			EditFeatureForm ef = new EditFeatureForm(form);
			ef.Setup("縮小");
			ef.Show();
			// objFrenquency is read as an array and its first element searched for lstFreq; index
			// 1 there gives the total minimum level of 2 checked below.
			ListBox levels = ProgramRun.Get<ListBox>(((System.Array)ProgramRun.Get<object>(ef, "objFrenquency")).GetValue(0), "lstFreq");
			levels.SelectedIndex = 1;
			ProgramRun.Get<Button>(ef, "btnEntryFeature").PerformClick();
			ef.Close();
			Assert.Equal(2, form.character.GetTotalMinimumLevel());

			AddConditionPattern(form, "妖怪の姿の時だけ使える");
			SetValue(form, "nudStatusST1", 22);
			Assert.Equal("突き：1D-1\r\n振り：1D+1", Text(form, "lblBaseDamage1"));
			DataGridView grid = ProgramRun.Get<DataGridView>(form, "dgStatusCustomize");
			// The test reads column 1 of the condition row as a bool; it starts true with the
			// smaller damage, clearing it gives 2D and 4D, and setting it again brings the smaller
			// damage back.
			Assert.Equal(true, grid.Rows[0].Cells[1].Value);
			grid.Rows[0].Cells[1].Value = false;
			Assert.Equal("突き：2D\r\n振り：4D", Text(form, "lblBaseDamage1"));
			grid.Rows[0].Cells[1].Value = true;
			Assert.Equal("突き：1D-1\r\n振り：1D+1", Text(form, "lblBaseDamage1"));
			form.Close();
		}

		[Fact]
		public void SummaryWarnsOfMissingNameOverspentCpAndTooManyMinusCp()
		{
			Form1 form = ProgramRun.OpenNew();
			Label caution = ProgramRun.Get<Label>(form, "lblCautionAll");
			Button upload = ProgramRun.Get<Button>(form, "btnUpload2Server");
			// A new form has no name, so the warning asks for one and upload is disabled.
			Assert.Equal("キャラクター名を決めてください", caution.Text);
			Assert.False(upload.Enabled);

			ProgramRun.Get<TextBox>(form, "txtCharacterName").Text = "太郎";
			Assert.False(caution.Visible);
			Assert.True(upload.Enabled);
			ProgramRun.Get<NumericUpDown>(form, "nudTotalCP").Value = 100;
			SetValue(form, "nudStatusST0", 17);
			SetValue(form, "nudStatusDX0", 13);
			// Total CP is set to 100; with ST 17 and DX 13 row 10 shows -10 in red, but upload
			// stays enabled, so overspending does not block it.
			Assert.Equal("-10", ProgramRun.TotalCp(form, 10));
			Assert.Equal(System.Drawing.Color.Red, ProgramRun.Get<ListView>(form, "lstTotalCp").Items[10].ForeColor);
			Assert.Equal("ＣＰがオーバーしています", caution.Text);
			Assert.True(upload.Enabled);

			SetValue(form, "nudStatusST0", 3);
			SetValue(form, "nudStatusDX0", 3);
			SetValue(form, "nudStatusIQ0", 3);
			// Setting all three abilities to 3 brings the minus total to -180.
			Assert.Equal("マイナス特徴の合計が-100CPを越えています。\r\n現在 -180 cp", caution.Text);

			SetValue(form, "nudStatusIQ0", 10);
			SetValue(form, "nudStatusDX0", 10);
			Assert.Equal("160", ProgramRun.TotalCp(form, 10));
			Assert.False(caution.Visible);
			// A single space counts as no name, bringing back the warning and disabling upload.
			ProgramRun.Get<TextBox>(form, "txtCharacterName").Text = " ";
			Assert.Equal("キャラクター名を決めてください", caution.Text);
			Assert.True(caution.Visible);
			Assert.False(upload.Enabled);
			form.Close();
		}
	}
}
