/*
 * Checks TabDatabase: a save and load round trip through a Shift_JIS file, parsing text into typed
 * columns, decimals read under a comma-decimal culture, and EOF-separated blocks merged into one
 * table. Column types are set with SetupIntKeys or SetupDoubleKeys before loading, and values are
 * read back with SearchKey1 and its Value variants.
 */
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace GurpsCharacterGenerator.Tests
{
	public class TabDatabaseTests
	{
		[Fact]
		public void SaveAndLoadKeepsKeysIntColumnsAndEscapedText()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("key", typeof(string));
			dt.Columns.Add("int", typeof(int));
			dt.Columns.Add("string", typeof(string));
			TabDatabase td = new TabDatabase(dt, 1);
			td.SetKeyValue("総ＣＰ", "int", 365);
			td.SetKeyValue("ID", "string", "1 < 2\r\n\"a\"\t");
			string path = Path.Combine(Path.GetTempPath(), "tabdb_test.tdt");
			Assert.True(td.SaveFile(path, ""));

			// The saved text shows how values are escaped: < becomes &lt;, CR LF becomes <br>,
			// double quotes become full-width quotes and the value's tab becomes a space.
			string text = File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS"));
			Assert.Contains("1 &lt; 2<br>”a” \t", text);

			TabDatabase loaded = new TabDatabase("設定", 1);
			// Declared before LoadFile, so the int column comes back typed as int, as checked
			// next.
			loaded.SetupIntKeys("int");
			loaded.LoadFile(path);
			Assert.Equal(typeof(int), loaded.Table.Columns["int"].DataType);
			Assert.Equal(365, loaded.SearchKey1ValueInt("総ＣＰ", "int", 0));
			// A missing key returns the given default, here 7.
			Assert.Equal(7, loaded.SearchKey1ValueInt("無い", "int", 7));
			// ReplaceHtml2Text restores < and the line break, but the full-width quotes and the
			// space stay.
			Assert.Equal("1 < 2\r\n”a” ", TabDatabase.ReplaceHtml2Text(loaded.SearchKey1Value("ID", "string")));
		}

		[Fact]
		public void LoadFileFromTextReadsCharacterListWithIntKeys()
		{
			TabDatabase td = new TabDatabase("キャラリスト", 2);
			td.SetupIntKeys("キャラＩＤ", "総ＣＰ");
			// The header line is not a row, so two data lines give two rows, and both declared
			// columns are parsed as int.
			DataTable dt = td.LoadFileFromText("キャラＩＤ\tルール\tキャラ名\t総ＣＰ\t\r\n0\tyouma\t≪新規作成≫\t300\t\r\n12\tyouma\t太郎\t350\t\r\n");
			Assert.Equal(2, dt.Rows.Count);
			Assert.Equal(12, (int)dt.Rows[1]["キャラＩＤ"]);
			Assert.Equal(350, (int)dt.Rows[1]["総ＣＰ"]);
			Assert.Equal("太郎", dt.Rows[1]["キャラ名"]);
		}
		[Fact]
		public void DecimalsInTheFilesReadTheSameUnderACommaDecimalLocale()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// de-DE uses a comma as the decimal separator, yet "0.5" still reads as 0.5; the
			// finally block restores the thread's culture for later tests.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				TabDatabase td = new TabDatabase("特徴", 1);
				td.SetupDoubleKeys("ＣＰ／レベル");
				td.LoadFileFromText("特徴名\tＣＰ／レベル\t\r\n早口\t0.5\t\r\n");
				Assert.Equal(0.5, (double)td.SearchKey1("早口")["ＣＰ／レベル"]);
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void EofBlocksAddColumnsAndLaterRowsReplaceTheSameKey()
		{
			TabDatabase td = new TabDatabase("特徴", 1);
			td.SetupIntKeys("ＣＰ");
			// The second block adds the 説明 column and its 俊足 line replaces the earlier one, so two
			// rows remain and 俊足 has CP 20.
			DataTable dt = td.LoadFileFromText("特徴名\tＣＰ\t\r\n俊足\t10\t\r\n鈍足\t-5\t\r\nEOF\r\n特徴名\tＣＰ\t説明\t\r\n俊足\t20\t速い\t\r\n");
			Assert.Equal(2, dt.Rows.Count);
			DataRow row = td.SearchKey1("俊足");
			Assert.Equal(20, (int)row["ＣＰ"]);
			Assert.Equal("速い", row["説明"]);
		}
	}
}
