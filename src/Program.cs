/*
 * Starts the application. It loads or creates a settings table next to the executable, then loops
 * through login, character selection and the main form. The loop repeats only when Form1 closes
 * with DialogResult.Retry, and any other outcome ends the program. Any exception is reported
 * through Form1.ShowErrorMessage.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace GurpsCharacterGenerator {
	static class Program {
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main(string[] args) {
			try {
				Application.EnableVisualStyles();
				Application.SetCompatibleTextRenderingDefault(false);

				TabDatabase tdSettings;
				string settings_file = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "ho-ycg.tdt");
				// When the file is missing, an empty key/int/string table is saved to the same
				// path, so later runs load that file.
				if (File.Exists(settings_file)) {
					tdSettings = new TabDatabase("設定", 1);
					tdSettings.SetupIntKeys("int");
					tdSettings.LoadFile(settings_file);
				}
				else {
					DataTable dt = new DataTable();
					dt.Columns.Add("key", typeof(string));
					dt.Columns.Add("int", typeof(int));
					dt.Columns.Add("string", typeof(string));
					tdSettings = new TabDatabase(dt, 1);
					tdSettings.SaveFile(settings_file, "");
				}

				bool first_time = true;
				while (true)
				{
					LoginForm lf = new LoginForm(tdSettings);
					string characters;
					characters = lf.StartLogin() + "";
					switch (lf.LoginResult)
					{
						case LoginForm.LOGIN_RESULT.LOGIN_NG:
						case LoginForm.LOGIN_RESULT.UNKNOWN:
							// The login form is shown only when StartLogin did not already end in
							// LOGIN_OK.
							Application.Run(lf);
							break;
					}

					Form1 fm1 = null;
					if (LoginForm.LOGIN_RESULT.LOGIN_OK == lf.LoginResult)
					{
						characters = lf.GetResponse();
						SelectCharacterForm scf = new SelectCharacterForm(tdSettings, characters);
						// USE_SAVEがあることが起動時に確定している場合のみ、最初の１度をスルーする
						if (!(first_time && scf.GetLocalRule() != "" && scf.GetTotalCp() != 0))
						{
							// This is skipped on the first pass when a saved rule and a positive
							// total cp exist. In that case the constructor has already set
							// DialogResult to OK.
							Application.Run(scf);
						}
						if (scf.DialogResult == DialogResult.OK)
						{
							fm1 = new Form1(tdSettings, scf.GetCharacterId(), scf.GetLocalRule(), scf.GetTotalCp());
							Application.Run(fm1);
						}
					}
					if (fm1 != null && fm1.DialogResult == DialogResult.Retry)
					{
						// Later passes always show the character list.
						first_time = false;
					}
					else
					{
						break;
					}
				}
			} catch (Exception e) {
				Form1.ShowErrorMessage("エラー", "不明なエラーが発生しました。", e);
			}
		}
	}
}
