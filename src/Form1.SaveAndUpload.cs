/*
 * Recomputes IQ-based check totals in the battle data table for each status pattern, saves
 * character and window settings at many UI events, and uploads the character to a server on a
 * BackgroundWorker. UpdateIqCheckData4Genre indexes dtBattleData rows by title and by each
 * slash-separated genre, sums the usable bonus rows of each genre, and writes the totals into
 * summary rows through CalcIqCheckDataSumRow. Save2Server opens a progress form, refreshes battle
 * data and saves, then starts the worker. The worker posts a field table plus the user-define text
 * files, opens the returned page and reads chara_id back from the response. Progress and
 * completion handlers write into that progress form, and completion clears the field.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Web;
using System.Collections;
using System.Diagnostics;
using CommonWebAccess;

using commonRegex;

namespace GurpsCharacterGenerator {
	public partial class Form1 : Form {

		////////////////////////////////////////////////////////////////////////////////
		// 各種変換
		////////////////////////////////////////////////////////////////////////////////
		private void CalcIqCheckDataSumRow(DataRow row, int[] values, int pattern_count) {
			// Each pattern stores its raw bonus, and the display value is capped into words past
			// ±200: 250 becomes "自動成功", -250 becomes "不可", and 12 is stored as 12.
			for(int i = 0; i < pattern_count; ++i) {
				row["ボーナス" + i] = values[i];
				if(values[i] > 200) row["値" + i] = "自動成功";
				else if(values[i] < -200) row["値" + i] = "不可";
				else row["値" + i] = values[i];
			}
			// The IQ-14 note for will and fear rows is decided by the last pattern only, at index
			// pattern_count - 1.
			if("" + row["タイトル"] == "意思判定値" || "" + row["タイトル"] == "恐怖判定値") {
				if(ary_battle_data_status_pattern[pattern_count - 1].IQ > 14) {
					row["固定補足"] = "知力14として計算\r\n(ベーシックP278)";
					row["補足"] = row["固定補足"];
				}
			}
		}
		private void UpdateIqCheckData4Genre() {
			// Re-entry guard: the flag is cleared only after the locked block finishes normally.
			if(is_updating_iq_check) return;
			is_updating_iq_check = true;

			lock(this) {
				int status_count = ary_battle_data_status_pattern.Length;
				Hashtable ht_line_by_title = new Hashtable();
				Hashtable ht_line_by_genre = new Hashtable();
				foreach(DataRow row in dtBattleData.Rows) {
					ht_line_by_title["" + row["タイトル"]] = row;
					// A row whose 分類 is "A/B" is added to the list for A and to the list for B.
					foreach(string genre in ("" + row["分類"]).Split('/')) AddHashArrayList(ht_line_by_genre, genre).Add(row);
				}
				// ボーナスの計算
				string[] ary_genre = new string[]{ "視覚", "聴覚", "嗅覚", "意思", "恐怖", "妖術抵抗" };
				// Holds the 意思 genre bonus per pattern. It stays zero until 意思 is processed, so
				// the array order matters: 恐怖 and 妖術抵抗 come later and add it, while the earlier
				// sense genres never do.
				int[] will_bonus = new int[status_count];
				foreach(string genre in ary_genre) {
					int[] genre_bonus = new int[status_count];
					int[] check_values = new int[status_count];
					for(int i = 0; i < status_count; ++i) {
						check_values[i] = ary_battle_data_status_pattern[i].IQ;
						genre_bonus[i] = 0;
					}
					// Other genres start from plain IQ. For example, with IQ 16 and a will bonus
					// of 2, 恐怖 starts at min(14,16)+2 = 16, and 妖術抵抗 starts at 18.
					switch(genre) {
					case "恐怖":
						for(int i = 0; i < status_count; ++i) {
							check_values[i] = Math.Min(14, ary_battle_data_status_pattern[i].IQ);
							check_values[i] += will_bonus[i];
						}
						break;
					case "妖術抵抗":
						for(int i = 0; i < status_count; ++i) {
							check_values[i] = ary_battle_data_status_pattern[i].IQ;
							check_values[i] += will_bonus[i];
						}
						break;
					case "意思":
						for(int i = 0; i < status_count; ++i) {
							check_values[i] = Math.Min(14, ary_battle_data_status_pattern[i].IQ);
						}
						break;
					}
					foreach(DataRow row in BattleDataCustomizeHash2Array(ht_line_by_genre, genre)) {
						// Rows numbered -2 or -3 add nothing, and the other rows count only for
						// patterns where the character can use them.
						if((int)row["NUMBER"] != -2 && (int)row["NUMBER"] != -3) {
							for(int i = 0; i < status_count; ++i) {
								if(character.GetCanUseBattleData("" + row["ジャンル"], (int)row["NUMBER"], i, "")) {
									// The bonus cell holds a boxed double, so it is unboxed as
									// double and then truncated: 1.5 adds 1.
									check_values[i] += (int)(double)row["ボーナス" + i];
									genre_bonus[i] += (int)(double)row["ボーナス" + i];
								}
							}
						}
					}
					// 妖術抵抗 fills two rows with the same genre and will bonuses: one based on IQ
					// and one based on HT. For example, HT 11 with a genre bonus of 1 and a will
					// bonus of 2 gives 14.
					if(genre == "妖術抵抗") {
						CalcIqCheckDataSumRow((DataRow)ht_line_by_title["知力抵抗判定値"], check_values, status_count);
						for(int i = 0; i < status_count; ++i) {
							check_values[i] = ary_battle_data_status_pattern[i].HT + genre_bonus[i];
							check_values[i] += will_bonus[i];
						}
						CalcIqCheckDataSumRow((DataRow)ht_line_by_title["生命抵抗判定値"], check_values, status_count);
					} else {
						CalcIqCheckDataSumRow((DataRow)ht_line_by_title[genre + "判定値"], check_values, status_count);
					}
					// Copied only after the 意思 rows are summed, so the will bonus includes every
					// usable 意思 row.
					if(genre == "意思") {
						for(int i = 0; i < status_count; ++i) {
							will_bonus[i] = genre_bonus[i];
						}
					}
				}
			}

			is_updating_iq_check = false;
		}

		////////////////////////////////////////////////////////////////////////////////
		// 各種保存
		////////////////////////////////////////////////////////////////////////////////
		private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
			// Skipped during startup or an explicit exit. Otherwise the child forms exit, pending
			// messages are pumped, and then everything is saved.
			if(is_starting) return;
			if(is_exit) return;
			skill_form.exit();
			select_feature_form.exit();
			select_youjutsu_form.exit();
			Application.DoEvents();
			SaveAllData();
			e.Cancel = false;
		}

		private void btnChangeCharacter_Click(object sender, EventArgs e) {
			// Saves before asking, so the current character is stored even if the user answers No.
			// Retry tells the code that opened this form to load another character.
			SaveAllData();
			if(MessageBox.Show("別キャラを読み込むと作業中のキャラデータは破棄されます。\r\nよろしいですか？", "確認", MessageBoxButtons.YesNo) == DialogResult.Yes) {
				DialogResult = DialogResult.Retry;
				Close();
			}
		}

		private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
			if(is_starting) return;
			SaveAllData();
			if(tabControl1.SelectedTab == tpStatus) {
				// ステータス関連
				dgStatusCustomize.CurrentCell = null;
				// Column 1 is shown only when the total minimum level is positive.
				dgStatusCustomize.Columns[1].Visible = character.GetTotalMinimumLevel() > 0;
			} else if(tabControl1.SelectedTab == tpBattleData) {
				// バトル関連
				initializeBattleData();
			}
		}

		private void SaveAllData() {
			if(is_starting) return;
			// Names are stored in HTML-escaped form, and the upload converts the network name back
			// with ReplaceHtml2Text.
			character.CharacterName = TabDatabase.ReplaceText2Html(txtCharacterName.Text, false);
			character.YoukaiName = TabDatabase.ReplaceText2Html(txtYoukaiName.Text, false);
			SaveHumanFaceData();
			character.SetCharacterInfomation("プログラムバージョン", 0.0, Application.ProductVersion);
			character.SaveUserDefine();
			character.SaveData();
			dgFeature.CurrentCell = null;
			dgYouryoku.CurrentCell = null;
			dgWeakPoint.CurrentCell = null;
			// ウィンドウ関連
			tdSettings.SetKeyValue("Width", "int", Width);
			tdSettings.SetKeyValue("Height", "int", Height);
			tdSettings.SetKeyValue("Top", "int", Top);
			tdSettings.SetKeyValue("Left", "int", Left);
			tdSettings.SetKeyValue("キャラＩＤ", "int", chara_id);
			tdSettings.SetKeyValue("ルール", "string", local_rule);
			tdSettings.SetKeyValue("総ＣＰ", "int", (int)nudTotalCP.Value);
			tdSettings.SaveFile();
		}

		/// <summary>
		/// This must not run while an upload is in progress: RunWorkerAsync throws
		/// InvalidOperationException when the worker is busy, and the progress form field would be
		/// replaced.
		/// </summary>
		private void Save2Server() {
			server_upload_progress_form = new StartupForm(this, 20);
			ShowForm2CenterParent(server_upload_progress_form, 0, 0);
			server_upload_progress_form.ReportProgress("送信データ準備開始");
			initializeBattleData();
			SaveAllData();
			// The network name is read here on the UI thread and reaches DoWork as e.Argument.
			bgwUploadData.RunWorkerAsync(txtYoukaiNetrowk.Text);
		}

		private void btnUpload2Server_Click(object sender, EventArgs e) {
			Save2Server();
		}

		private void chkPublicOpen_CheckedChanged(object sender, EventArgs e) {
			character.public_open = chkPublicOpen.Checked;
		}

		// バックグラウンドで実行されるデリゲート
		private void bgwUploadData_DoWork(object sender, DoWorkEventArgs e) {
			// An empty e.Result means success, and the completion handler reports any non-empty
			// result as a failure.
			try {

				BackgroundWorker worker = (BackgroundWorker)sender;

				worker.ReportProgress(0, "送信データ準備中１");
				Hashtable get_values = character.SaveData2TabDatabaseString();
				if(get_values == null) {
					e.Result = "キャラデータの準備に失敗しました";
					return;
				}

				get_values["pl_id"] = this.pl_id;
				get_values["chara_id"] = this.chara_id;
				get_values["pass"] = this.password;
				get_values["local_rule"] = local_rule;
				get_values["network_name"] = TabDatabase.ReplaceHtml2Text(e.Argument, false);
				get_values["character_name"] = character.CharacterName;
				get_values["total_cp"] = character.TotalCP;
				get_values["public_open"] = character.public_open ? 1 : 0;

				worker.ReportProgress(0, "送信データ準備中２");
				DirectoryInfo di = new DirectoryInfo(character.USER_DEFINE_DIR);
				foreach (FileInfo fi in di.GetFiles("*.txt")) {
					// Each .txt file is sent under its file name as a field, read as Shift_JIS.
					get_values[fi.Name] = File.ReadAllText(fi.FullName, System.Text.Encoding.GetEncoding("Shift_JIS"));
				}

				worker.ReportProgress(0, "アップロード中");
				String response = WebAccess.PostHtml("http://youma-server.example/youma/cgi/chara_upload.cgi", get_values);
				// A first line such as "/character/123.htm" has the following lines and its
				// leading slash removed, giving "character/123.htm", which is appended to
				// SERVER_URL and opened.
				if(regex.match(response, @"^/.+\.htm").Success) {
					string tmp = regex.replace(response, @"\r?\n.*", "");
					tmp = regex.replace(tmp, "^/", "");
					try { Process.Start(SERVER_URL + tmp); } catch(Win32Exception) { }
					e.Result = "";
				} else if(regex.match(response, @"\d+\.htm").Success) {
					try { Process.Start("http://youma-server.example/youma/character/" + regex.replace(response, "\r?\n.+", "")); } catch(Win32Exception) { }
					e.Result = "";
				}
				// The id patterns are tried in order. "45-2.htm" gives 45, and "/77.htm" gives 77.
				// A response matching none of them sets an error message, even if a page was
				// opened above.
				if(regex.match(response, @"\d+\-\d{0,4}\.htm").Success) {
					chara_id = regex.matchOnce2int(response, @"(\d+)\-\d+\.htm", chara_id);
				} else if(regex.match(response, @"\d{8}\-\d+\.htm").Success) {
					chara_id = regex.matchOnce2int(response, @"\d{8}\-(\d+)\.htm", chara_id);
				} else if(regex.match(response, @"/\d+\.htm").Success) {
					chara_id = regex.matchOnce2int(response, @"/(\d+)\.htm", chara_id);
				} else if(response == null) {
					e.Result = "通信に失敗しました";
				} else {
					e.Result = "サーバーがエラーを返しました";
				}
				// The raw server response becomes the last progress line.
				worker.ReportProgress(0, response);

			} catch(Exception ex) {
				// The error is shown here, and the result is left empty so completion does not
				// report it a second time.
				ShowErrorMessage("送信エラー", "ファイルのアップロードに失敗しました", ex);
				e.Result = "";
			}
		}

		// バックグラウンドで進捗状況が報告されたらその報告を表示するデリゲート
		private void bgwUploadData_ProgressChanged(object sender, ProgressChangedEventArgs e) {
			// Concatenating with "" turns a null UserState into an empty line.
			server_upload_progress_form.ReportProgress("" + e.UserState);
		}

		private void bgwUploadData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
			server_upload_progress_form.ReportProgress("完了");
			server_upload_progress_form.FinishSetup();
			// Cleared after FinishSetup, so a later upload creates a fresh progress form.
			server_upload_progress_form = null;
			if("" + e.Result != "") {
				String message = "アップロードに失敗しました。\r\n" + e.Result;
				lblCautionAll.Text = message;
				ShowErrorMessage("送信エラー", message, null);
			}
		}

		private void lblWebsite_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
			// Win32Exception, raised when no program can open the link text, is ignored.
			try { System.Diagnostics.Process.Start(((LinkLabel)sender).Text); } catch(Win32Exception) { }
		}

		protected override void Dispose(bool disposing) {
			// Designer-created components are disposed only on explicit disposal.
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
