/*
 * Rebuilds the battle-data table dtBattleData, which holds a チェック, 値 and ボーナス column for each
 * status pattern in ary_battle_data_status_pattern, and rebinds it to the dgBattleData grid.
 * UpdateBattleData first sorts the character's removable customizations, features, youjutsu and
 * attack skills into the shared hashtables hshCustomizeScene, hshFeatureGroup and hshWeponSkill.
 * It then builds its sections in a fixed order: size, fatigue, HP, DR and PD, movement,
 * initiative, damage, reflexes and active defence. Most sections add detail rows, keep per-pattern
 * totals and close with an AddBattleDataSumRow row. Initiative and dodge read the movement totals,
 * so the movement section must run before them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Web;
using System.Data;

namespace GurpsCharacterGenerator
{
	public partial class Form1
	{
		private void UpdateBattleData()
		{
			// Does nothing unless a rebuild has been requested. The flag is cleared only at the
			// very end, so a rebuild that throws leaves it set and the next call tries again.
			if (!rebuild_battle_data) return;
			// Application.DoEvents below pumps window messages, so an event handler can call back
			// into this method while it is running. The flag is set before that point, so such a
			// nested call returns at once instead of clearing the table under the running rebuild.
			if (isUpdatingBattleData) return;
			isUpdatingBattleData = true;

			// Monitor.Enter is reentrant on the same thread, so it does not stop the nested call
			// described above. The flag does that; the lock only keeps other threads that lock
			// this form out until the finally block releases it.
			System.Threading.Monitor.Enter(this);
			try
			{
				// Detaches the grid before clearing the rows, so it does not redraw a half-built
				// table. It is bound again near the end. If an exception occurs before then, the
				// grid stays unbound.
				dgBattleData.DataSource = null;
				dtBattleData.Rows.Clear();
				System.Windows.Forms.Application.DoEvents();

				// Every per-pattern array below has this length, and index i always refers to the
				// same status pattern in every column name ("チェック" + i and so on).
				int count_status_type = ary_battle_data_status_pattern.Length;

				//取り外し可能な要素テーブルの作成
				Hashtable shoki_dakatuyooso_hash = new Hashtable();
				// Collects the customization definitions that can be switched on or off per scene,
				// keyed by name. User-defined rows are keyed by their name with trailing spaces
				// trimmed, so the lookup below trims as well.
				foreach (DataRow row in this.character.GetTabDatabase("増強").Table.Rows)
				{
					if (row["ルールブック"].ToString() == "ユーザー定義")
					{
						//全てのユーザー定義可能増強を取り外し可能として扱うと、
						//簡易モードで敷居値の大きい増強がプレイヤー設定できなくなるので、
						//キャライメージチェックなしの増強のみ、取り外し可能データとして扱うこととする。
						if ((int)row["増強％"] <= 0)
						{
							// Only user-defined entries whose 増強％ is zero or negative are kept, as
							// the Japanese comment above explains. An entry with, for example, 増強％
							// = 10 is left out.
							shoki_dakatuyooso_hash[row["増強名"].ToString().TrimEnd(' ')] = row;
						}
					}
					else
					{
						//取り外し可能なルールブック標準増強には
						//以下の６つの増強を含む
						switch (row["増強名"].ToString())
						{
							// Standard rulebook entries qualify only by exact name, with no
							// trimming, and only these six names do.
							case "状況限定":
							case "妖怪の姿の時だけ使える":
							case "活力賦与時のみ":
							case "眠っている時だけ":
							case "特定部位のみの鉤爪":
							case "××を狙われると危険":
								shoki_dakatuyooso_hash[row["増強名"].ToString()] = row;
								break;
						}
					}
				}

				//取り外し可能な要素の中から抽出した引数補正系増強の表及び、教示制限系増強
				hshCustomizeScene.Clear();
				// Groups the character's applied customizations that are removable, keyed as base
				// + tab + number. The same key shape is used later by
				// GetBattleDataAccessibilityCustomize and UpdateIqCheckData, which both receive
				// this hashtable.
				foreach (DataRow row in this.character.GetCustomizeTable().Rows)
				{
					if (shoki_dakatuyooso_hash.ContainsKey(row["増強名"].ToString().TrimEnd(' ')))
					{
						// AddHashArrayList evidently returns the ArrayList stored under the key,
						// creating it when absent, because several rows are added under one key.
						this.AddHashArrayList(this.hshCustomizeScene, row["base"].ToString() + "\t" + row["number"].ToString()).Add(row);
					}
				}
				ArrayList[] ary_hshCustomizeScene_statusValue = new ArrayList[count_status_type];
				ary_hshCustomizeScene_statusValue[0] = new ArrayList();
				for (int i = 1; i < count_status_type; i++)
				{
					ary_hshCustomizeScene_statusValue[i] = (ArrayList)this.hshCustomizeScene["能力値" + "\t" + i.ToString()];
				}

				//戦闘用関係の能力値を持つ特徴の抽出
				this.hshFeatureGroup.Clear();
				{
					// Adds a detached row (NewRow, never added to the feature table) for unarmed
					// attacks. It carries FEATURE_NUMBER 1 and goes to the ダメージ group first, so
					// the damage section below always has at least this one entry to match against
					// attack skills.
					DataRow fr = this.character.GetFeatureTable().NewRow();
					fr["特徴名"] = "素手";
					fr["個別名"] = fr["特徴名"];
					fr["FEATURE_NUMBER"] = 1;
					fr["特徴ジャンル"] = "素手";
					this.AddHashArrayList(this.hshFeatureGroup, "ダメージ").Add(fr);
				}
				// Sorts each feature into one or more groups. Named cases go to exactly one group.
				// The default case checks each master table on its own, so one feature can land in
				// several groups, such as both 防護点 and ダメージ.
				foreach (DataRow featureRow in this.character.GetFeatureTable().Rows)
				{
					string featureName = featureRow["特徴名"].ToString();
					switch (featureName)
					{
						case "追加ＨＰ":
						case "削減ＨＰ":
							this.AddHashArrayList(this.hshFeatureGroup, "ＨＰ").Add(featureRow);
							break;
						case "反射神経":
						case "超反射神経":
							this.AddHashArrayList(this.hshFeatureGroup, "反射神経").Add(featureRow);
							break;
						case "追加疲労点":
							this.AddHashArrayList(this.hshFeatureGroup, "疲労点").Add(featureRow);
							break;
						case "巨大":
						case "巨大化":
						case "縮小":
						case "永久縮小":
							this.AddHashArrayList(this.hshFeatureGroup, "巨大縮小").Add(featureRow);
							break;
						default:
							// Each of these foreach-with-break loops means "if the master table
							// has at least one row for this name, add the feature once". The
							// feature row is added, never R.
							foreach (DataRow R in this.character.GetMasterRowAll("防護点", featureName))
							{
								this.AddHashArrayList(this.hshFeatureGroup, "防護点").Add(featureRow);
								break;
							}
							foreach (DataRow R in this.character.GetMasterRowAll("受動防御", featureName))
							{
								this.AddHashArrayList(this.hshFeatureGroup, "受動防御").Add(featureRow);
								break;
							}
							foreach (DataRow R in this.character.GetMasterRowAll("ダメージ", featureName))
							{
								this.AddHashArrayList(this.hshFeatureGroup, "ダメージ").Add(featureRow);
								break;
							}
							foreach (DataRow R in this.character.GetMasterRowAll("素手ボーナス", featureName))
							{
								this.AddHashArrayList(this.hshFeatureGroup, "素手ボーナス").Add(featureRow);
								break;
							}
							foreach (DataRow R in this.character.GetMasterRowAll("移動力", featureName))
							{
								// Movement is the one group with a level gate. A master row with
								// 最低レベル 0 always qualifies. Otherwise the feature's レベル must reach
								// it: with 最低レベル 3, a level-2 feature is skipped and a level-3
								// feature is added.
								if ((int)R["最低レベル"] == 0 || (int)featureRow["レベル"] >= (int)R["最低レベル"])
								{
									this.AddHashArrayList(this.hshFeatureGroup, "移動力").Add(featureRow);
									break;
								}
							}
							foreach (DataRow R in this.character.GetMasterRowAll("知力判定", featureName))
							{
								// Here the group key comes from the master row's 種別 value instead
								// of a fixed name.
								this.AddHashArrayList(this.hshFeatureGroup, R["種別"].ToString()).Add(featureRow);
								break;
							}
							break;
					}
				}
				Hashtable hshYoujutsuGroup = new Hashtable();
				// Only youjutsu that have a ダメージ master row are kept. This group feeds both the
				// youjutsu damage rows and the youjutsu active-defence rows later.
				foreach (DataRow youjutsuRow in this.character.GetYoujutsuTable().Rows)
				{
					foreach (DataRow R in this.character.GetMasterRowAll("ダメージ", youjutsuRow["妖術名"].ToString()))
					{
						this.AddHashArrayList(hshYoujutsuGroup, "ダメージ").Add(youjutsuRow);
						break;
					}
				}



				// Per-pattern running totals. The additive totals start at 0. The multiplier
				// arrays (billei) start at 1 because movement features multiply into them.
				double[] value_HP = new double[count_status_type];
				double[] value_FL = new double[count_status_type];
				double[] value_MOVE = new double[count_status_type];
				double[] value_MOVE_OYOGU = new double[count_status_type];
				double[] value_MOVE_billei = new double[count_status_type];
				double[] value_MOVE_billei_OYOGU = new double[count_status_type];
				double[] value_MOVE_SHOMETU = new double[count_status_type];
				double[] value_INITIATIVE = new double[count_status_type];
				double[] value_MAX_INITIATIVE = new double[count_status_type];
				int[] speedBonus = new int[count_status_type];
				int[] reflexBonus = new int[count_status_type];
				for (int i = 0; i < count_status_type; i++)
				{
					value_HP[i] = 0;
					value_FL[i] = 0;
					value_MOVE[i] = 0;
					value_MOVE_OYOGU[i] = 0;
					value_MOVE_billei[i] = 1;
					value_MOVE_billei_OYOGU[i] = 1;
					// Adds a movement share taken from the ランニング skill level for each pattern, at
					// one eighth of that level. A level of 12 gives 1.5.
					value_MOVE_SHOMETU[i] = this.character.GetSkillLevel4Skill("ランニング", ary_battle_data_status_pattern[i], false) / 8d;
					speedBonus[i] = 0;
					reflexBonus[i] = 0;
				}

				// Must run after hshCustomizeScene is filled, since it is passed the freshly built
				// hashtable.
				this.UpdateIqCheckData(this.hshCustomizeScene);

				string g = "";

				//巨大縮小
				g = "巨大縮小";
				double[] value_BIGSIZE = new double[count_status_type];
				for (int i = 0; i < count_status_type; i++) value_BIGSIZE[i] = 0;
				DataRow[] bigsizeFR = this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g);
				// The size section appears when the character has a size feature, or when
				// CheckBigsizeLevel(0) fails for the status pattern fetched with -1. In the second
				// case only the total row is produced, since there are no feature rows to add.
				if (bigsizeFR.Length > 0 || !(character.GetStatusPattern(-1).CheckBigsizeLevel(0)))
				{
					foreach (DataRow bigsizeFeatureRow in bigsizeFR)
					{
						DataRow battleDataRow = this.dtBattleData.NewRow();
						battleDataRow["ジャンル"] = "特徴";
						battleDataRow["NUMBER"] = bigsizeFeatureRow["FEATURE_NUMBER"];
						battleDataRow["分類"] = g;
						battleDataRow["タイトル"] = bigsizeFeatureRow["個別名"].ToString();
						// An empty result means no removable customization limits this feature.
						// Below, that case sets NUMBER to -1 and marks every pattern as checked.
						// When conditions exist, GetCanUseBattleData decides each pattern.
						string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, bigsizeFeatureRow["特徴ジャンル"].ToString(), (int)bigsizeFeatureRow["FEATURE_NUMBER"]);
						if (dispConditionV.Length == 0)
						{
							battleDataRow["NUMBER"] = -1;
						}
						battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
						battleDataRow["補足"] = battleDataRow["固定補足"];

						string label = "";
						switch (bigsizeFeatureRow["特徴名"].ToString())
						{
							case "巨大":
							case "巨大化":
								// Display text. Growth shows the level directly, as "+2倍" for
								// level 2. Shrinking shows a power of two, so level 2 shows
								// "1/4倍".
								label = "+" + bigsizeFeatureRow["レベル"] + "倍";
								break;
							case "縮小":  //レベル２は1/4倍になるので、こちらのほうが自然？
							case "永久縮小":
								label = "1/" + Math.Pow(2, (int)bigsizeFeatureRow["レベル"]) + "倍";
								break;
						}

						for (int i = 0; i < count_status_type; i++)
						{
							bool check = dispConditionV.Length > 0 ?
								this.character.GetCanUseBattleData("特徴", (int)bigsizeFeatureRow["FEATURE_NUMBER"], i, "") : true;
							battleDataRow["チェック" + i] = check;
							battleDataRow["値" + i] = label;
							switch (bigsizeFeatureRow["特徴名"].ToString())
							{
								case "巨大":
								case "巨大化":
									// Growth contributes +レベル and shrinking contributes -レベル to
									// the size total. Only checked patterns are summed.
									battleDataRow["ボーナス" + i] = (int)bigsizeFeatureRow["レベル"];
									break;
								case "縮小":  //レベル２は1/4倍になるので、こちらのほうが自然？
								case "永久縮小":
									battleDataRow["ボーナス" + i] = -(int)bigsizeFeatureRow["レベル"];
									break;
							}
							if (check)
							{
								value_BIGSIZE[i] += (double)(battleDataRow["ボーナス" + i]);
							}
						}
						this.dtBattleData.Rows.Add(battleDataRow);
					}
					this.AddBattleDataSumRow(g, value_BIGSIZE, count_status_type, null);
				}

				//疲労点
				{
					g = "疲労点";
					DataRow basicFatigueRow = this.dtBattleData.NewRow();
					basicFatigueRow["分類"] = g;
					basicFatigueRow["タイトル"] = "基本疲労点";
					for (int i = 0; i < count_status_type; i++)
					{
						basicFatigueRow["チェック" + i] = true;
						// The base row is always checked and seeds the fatigue total with the
						// pattern's own FatiguePoint before any feature bonus is added.
						double baseValue = this.ary_battle_data_status_pattern[i].FatiguePoint;
						value_FL[i] += baseValue;
						basicFatigueRow["ボーナス" + i] = baseValue;
						basicFatigueRow["値" + i] = baseValue.ToString();
					}
					this.dtBattleData.Rows.Add(basicFatigueRow);
					foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
					{
						DataRow battleDataRow = this.dtBattleData.NewRow();
						battleDataRow["ジャンル"] = "特徴";
						battleDataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
						battleDataRow["分類"] = g;
						battleDataRow["タイトル"] = featureRow["個別名"].ToString();
						int bonus = (int)featureRow["レベル"];
						string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
						if (dispConditionV.Length == 0)
						{
							battleDataRow["NUMBER"] = -1;
						}
						battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
						battleDataRow["補足"] = battleDataRow["固定補足"];
						for (int i = 0; i < count_status_type; i++)
						{
							bool check = dispConditionV.Length > 0 ?
								this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
							battleDataRow["チェック" + i] = check;
							if (check) value_FL[i] += bonus;
							String valueText = "";
							// The value text gets a leading space and an explicit sign: level 3
							// shows " +3", and a zero bonus shows an empty string.
							if (bonus != 0) valueText += " " + (bonus >= 0 ? "+" + bonus : "" + bonus);
							battleDataRow["値" + i] = valueText;
							battleDataRow["ボーナス" + i] = bonus;
						}
						this.dtBattleData.Rows.Add(battleDataRow);
					}
					this.AddBattleDataSumRow(g, value_FL, count_status_type, null);
				}

				//ＨＰ
				{
					g = "ＨＰ";
					DataRow basicHPRow = this.dtBattleData.NewRow();
					basicHPRow["分類"] = g;
					basicHPRow["タイトル"] = "生命力";
					for (int i = 0; i < count_status_type; i++)
					{
						basicHPRow["チェック" + i] = true;
						// The base HP row uses the pattern's HT value as its starting point.
						double baseValue = this.ary_battle_data_status_pattern[i].HT;
						value_HP[i] += baseValue;
						basicHPRow["ボーナス" + i] = baseValue;
						basicHPRow["値" + i] = baseValue.ToString();
					}
					this.dtBattleData.Rows.Add(basicHPRow);
					foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
					{
						DataRow battleDataRow = this.dtBattleData.NewRow();
						battleDataRow["ジャンル"] = "特徴";
						battleDataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
						battleDataRow["分類"] = g;
						battleDataRow["タイトル"] = featureRow["個別名"].ToString();
						// 削減ＨＰ subtracts its level and every other HP feature adds it. A level-2
						// 削減ＨＰ row contributes -2.
						int bonus = featureRow["特徴名"].ToString() == "削減ＨＰ" ? -(int)featureRow["レベル"] : (int)featureRow["レベル"];
						string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
						if (dispConditionV.Length == 0)
						{
							battleDataRow["NUMBER"] = -1;
						}
						battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
						battleDataRow["補足"] = battleDataRow["固定補足"];
						for (int i = 0; i < count_status_type; i++)
						{
							bool check = dispConditionV.Length > 0 ?
								this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
							battleDataRow["チェック" + i] = check;
							if (check) value_HP[i] += bonus;
							String valueText = "";
							if (bonus != 0) valueText += " " + (bonus >= 0 ? "+" + bonus : "" + bonus);
							battleDataRow["値" + i] = valueText;
							battleDataRow["ボーナス" + i] = bonus;
						}
						this.dtBattleData.Rows.Add(battleDataRow);
					}
					this.AddBattleDataSumRow(g, value_HP, count_status_type, null);
				}

				{   //防護点と受動防御
					// The same pass runs twice, once for DR (防護点) and once for passive defence
					// (受動防御). Each pass has its own totals and limit tables.
					foreach (string DrOrPb in new string[] { "防護点", "受動防御" })
					{
						double[] hybridDrValue = new double[this.ary_battle_data_status_pattern.Length];
						for (int statusPattenN = 0; statusPattenN < this.ary_battle_data_status_pattern.Length; statusPattenN++)
							hybridDrValue[statusPattenN] = 0;
						g = DrOrPb;
						Hashtable hshULTRADRGenreArray = new Hashtable();
						Hashtable hshULTRADRGenreArray4View = new Hashtable();
						// Maps a limitation text to a per-pattern total array. The empty key holds
						// the unlimited total, and only that array is later passed to the main sum
						// row.
						hshULTRADRGenreArray[""] = hybridDrValue;
						bool isTrue_DataRow = false;

						foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
						{
							string kobetsuHigaiName = g;
							// A feature can match several master rows. Each one becomes its own
							// grid row, with its own bonus and limitation.
							foreach (DataRow BpRow in this.character.GetMasterRowAll(g, featureRow["特徴名"].ToString()))
							{
								DataRow battleDataRow = this.dtBattleData.NewRow();
								battleDataRow["ジャンル"] = "特徴";
								battleDataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
								// Takes the text in front of "に対してのみ" from the master row's note
								// as the limitation. A note without that phrase gives an empty
								// string, which means unlimited.
								string aiari = commonRegex.regex.matchOnce(BpRow["補足"].ToString(), "(.+?)に対してのみ") ?? "";
								string aibetubetu = aiari; 

								if (DrOrPb == "防護点")
								{
									if (featureRow["特徴名"].ToString() == "防護点")
									{
										// For the feature named 防護点 itself, a 妖力 frequency row
										// with 頻度ナンバー other than 1 makes the limitation come from
										// the feature's own note. If the phrase is not found
										// there, the whole note is used.
										DataRow srow = character.GetFeatureFrequency("妖力", (int)featureRow["FEATURE_NUMBER"], "種別");
										if (srow != null && (int)srow["頻度ナンバー"] != 1)
										{
											aiari = commonRegex.regex.matchOnce(featureRow["補足"].ToString(), "(.+?)に対してのみ") ?? "";
											if (aiari == "") aiari = featureRow["補足"].ToString();
											aibetubetu = aiari;
										}
									}
									else
									{
										aibetubetu = aiari;
										// DR from any other feature is always filed under a "○○の体"
										// key, with the master limitation appended after "／" if
										// present. Such rows therefore never feed the unlimited
										// total. aibetubetu keeps the text without the prefix, and
										// the title uses that text.
										if (aiari == "") aiari = "○○の体";
										else aiari = "○○の体／" + aiari;
									}
								}
								if (aiari != "") kobetsuHigaiName = g + "／" + aiari;

								if (!hshULTRADRGenreArray.Contains(aiari))
								{
									double[] hybridDrValueV2 = new double[ary_battle_data_status_pattern.Length];
									for (int i = 0; i < ary_battle_data_status_pattern.Length; i++)
										hybridDrValueV2[i] = 0;
									hshULTRADRGenreArray[aiari] = hybridDrValueV2;
								}
								// The view table is keyed by the limitation with the "○○の体／"
								// prefix removed, and its value is the full key. A plain "○○の体"
								// key is stored as is and is skipped when the sum rows are built.
								if (!hshULTRADRGenreArray4View.Contains(aiari.Replace("○○の体／", "")))
									hshULTRADRGenreArray4View[aiari.Replace("○○の体／", "")] = aiari;
								double[] hybriddrValue2 = (double[])hshULTRADRGenreArray[aiari];
								battleDataRow["分類"] = kobetsuHigaiName;
								if (g != featureRow["個別名"].ToString())
									battleDataRow["タイトル"] = featureRow["個別名"].ToString() + "(" + g + (aibetubetu != "" ? "／" + aibetubetu : "") + ")";
								else
									battleDataRow["タイトル"] = featureRow["個別名"].ToString() + (aibetubetu != "" ? "／" + aibetubetu : "");
								// Bonus = flat value + level × multiplier ÷ divisor, in integer
								// arithmetic, and the level part applies only when the divisor is
								// positive. With + = 0, * = 1, / = 2 and level 3, the result is
								// 3/2 = 1. A zero result adds no row.
								int bonus = (int)BpRow[g + "+"];
								if ((int)BpRow[g + "/"] > 0) bonus += ((int)featureRow["レベル"] * (int)BpRow[g + "*"]) / (int)BpRow[g + "/"];
								if (bonus != 0)
								{
									string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
									if (dispConditionV.Length == 0)
									{
										battleDataRow["NUMBER"] = -1;
									}
									if (BpRow["補足"].ToString() != "")
									{
										if (dispConditionV.Length > 0)
										{
											battleDataRow["固定補足"] = BpRow["補足"].ToString() + "\r\n" + string.Join("\r\n", dispConditionV);
										}
										else
										{
											battleDataRow["固定補足"] = BpRow["補足"];
										}
									}
									else
									{
										battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
									}
									battleDataRow["補足"] = battleDataRow["固定補足"];
									for (int i = 0; i < count_status_type; i++)
									{
										bool check = dispConditionV.Length > 0 ?
											this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
										battleDataRow["チェック" + i] = check;
										if (check) hybriddrValue2[i] += bonus;
										String valueText = "";
										if (bonus != 0) valueText += " " + (bonus >= 0 ? "+" + bonus : "" + bonus);
										battleDataRow["値" + i] = valueText;
										battleDataRow["ボーナス" + i] = bonus;
									}
									isTrue_DataRow = true;
									this.dtBattleData.Rows.Add(battleDataRow);
								}
							}
						}
						// Totals are written only if at least one row with a non-zero bonus was
						// added in this pass.
						if (isTrue_DataRow)
						{
							int statusPatternLength = count_status_type;
							// For DR the sum row is given -1 instead of the pattern count. Passive
							// defence gets the real count.
							if (DrOrPb == "防護点") statusPatternLength = -1;
							this.AddBattleDataSumRow(g, hybridDrValue, statusPatternLength, null);
							// After the unlimited key is removed, each remaining limitation gets
							// its own total row, which is passed a zero-filled array.
							hshULTRADRGenreArray4View.Remove("");
							foreach (string limitTarget in hshULTRADRGenreArray4View.Keys)
							{
								if (limitTarget == "○○の体") continue;
								double[] hybriddrValueV3 = new double[count_status_type];
								for (int i = 0; i < count_status_type; i++)
									hybriddrValueV3[i] = 0;
								this.AddBattleDataSumRow(g + "／" + limitTarget, hybriddrValueV3, statusPatternLength, null);
							}
							// The guard-point rows are added only in the DR pass, right after the
							// DR totals.
							if (DrOrPb == "防護点")
								this.UpdateBattleData4GuardPoint();
						}
					}
				}

				//移動力
				{
					g = "移動力";
					DataRow basicSpeedRow = this.dtBattleData.NewRow();
					basicSpeedRow["分類"] = g;
					basicSpeedRow["タイトル"] = "基本移動力";
					for (int i = 0; i < count_status_type; i++)
					{
						basicSpeedRow["チェック" + i] = true;
						double baseValue = this.ary_battle_data_status_pattern[i].MovementBase;
						// Base movement = pattern MovementBase + running share. With base 5 and
						// running level 12, the total is 5 + 1.5 = 6.5. The text shows the two
						// parts on separate lines.
						value_MOVE[i] += baseValue + value_MOVE_SHOMETU[i];
						basicSpeedRow["ボーナス" + i] = value_MOVE[i];
						basicSpeedRow["値" + i] = baseValue + "\r\n+" + value_MOVE_SHOMETU[i];
						// The dodge totals start from the same base and diverge only where a
						// movement feature's master row has a zero よけ value.
						value_MOVE_OYOGU[i] = value_MOVE[i];
					}
					this.dtBattleData.Rows.Add(basicSpeedRow);
					foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
					{
						DataRow battleDataRow = this.dtBattleData.NewRow();
						DataRow R = this.character.GetMasterRow1(g, featureRow["特徴名"].ToString());
						battleDataRow["ジャンル"] = "特徴";
						battleDataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
						battleDataRow["分類"] = g;
						if (g != featureRow["個別名"].ToString())
							battleDataRow["タイトル"] = featureRow["個別名"].ToString() + "(" + g + ")";
						else
							battleDataRow["タイトル"] = featureRow["個別名"].ToString();
						// Additive bonus = 移動力+ + per-level factor × level. The multiplier is (* ÷
						// /) × (level factor)^level. With * = 2, / = 1, level factor 1 and level
						// 3, the multiplier is 2.
						double bonus = (int)R["移動力+"] + (double)R["移動力+レベル倍率"] * (int)featureRow["レベル"];
						double speedBillei = ((double)(int)R[g + "*"] / (int)R[g + "/"]) * Math.Pow((double)R[g + "**レベル倍率"], (int)featureRow["レベル"]);
						battleDataRow["倍率"] = speedBillei;
						string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
						if (dispConditionV.Length == 0)
						{
							battleDataRow["NUMBER"] = -1;
						}
						if (R["補足"].ToString() != "")
						{
							if (dispConditionV.Length > 0)
							{
								battleDataRow["固定補足"] = R["補足"].ToString() + "\r\n" + string.Join("\r\n", dispConditionV);
							}
							else
							{
								battleDataRow["固定補足"] = R["補足"];
							}
						}
						else
						{
							battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
						}
						battleDataRow["補足"] = battleDataRow["固定補足"];
						for (int i = 0; i < count_status_type; i++)
						{
							bool check = dispConditionV.Length > 0 ?
								this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
							battleDataRow["チェック" + i] = check;
							String valueText = "";
							if (bonus != 0) valueText += " " + (bonus >= 0 ? "+" + bonus : "" + bonus);
							if (speedBillei != 1) valueText += " x" + speedBillei;
							if (check)
							{
								value_MOVE[i] += bonus;
								// Bonuses add and multipliers multiply across all checked
								// features. A feature also counts toward dodge only when its
								// master よけ value is non-zero.
								value_MOVE_billei[i] *= speedBillei;
								if ((int)R["よけ"] != 0)
								{
									value_MOVE_OYOGU[i] += bonus;
									value_MOVE_billei_OYOGU[i] *= speedBillei;
								}
							}
							battleDataRow["値" + i] = valueText;
							battleDataRow["ボーナス" + i] = bonus;
						}
						this.dtBattleData.Rows.Add(battleDataRow);
					}
					// The additive total is divided per pattern by the values from
					// GetBattleDataMinimumLevel. The multiplier array is passed separately to the
					// sum row and is not applied here.
					double[] KISOVALUE = GetBattleDataMinimumLevel("移動力");
					for (int i = 0; i < count_status_type; i++)
					{
						value_MOVE[i] /= KISOVALUE[i];
					}
					this.AddBattleDataSumRow(g, value_MOVE, count_status_type, value_MOVE_billei);
				}

				//イニシアチブ
				{
					g = "イニシアチブ";
					for (int i = 0; i < count_status_type; i++)
					{
						// Initiative starts from the movement total after the division above, so
						// this block depends on the movement section having run.
						value_INITIATIVE[i] = value_MOVE[i];
						value_MAX_INITIATIVE[i] = value_MOVE[i];
					}
					DataRow tacBonusRow = this.character.GetSkill("戦術", -1);
					if (tacBonusRow != null)
					{
						DataRow battleDataRow = this.dtBattleData.NewRow();
						battleDataRow["分類"] = g;
						battleDataRow["タイトル"] = tacBonusRow["技能名"].ToString();
						for (int i = 0; i < count_status_type; i++)
						{
							battleDataRow["チェック" + i] = true;
							int tacticsLevel = this.character.GetSkillLevel(tacBonusRow, this.ary_battle_data_status_pattern[i], null, short.MaxValue);
							// The 戦術 skill gives +1 initiative, or +2 when the skill level for
							// that pattern is 20 or more.
							int bonus = (tacticsLevel >= 20) ? 2 : 1;
							battleDataRow["ボーナス" + i] = bonus;
							battleDataRow["値" + i] = "+" + bonus;
							value_INITIATIVE[i] += bonus;
							value_MAX_INITIATIVE[i] += bonus;
						}
						this.dtBattleData.Rows.Add(battleDataRow);
					}

					//反射神経
					DataRow[] target_features = this.character.GetFeature4Name("超反射神経",true);
					if (target_features.Length > 0)
					{
						DataRow tempbattledataRow = this.dtBattleData.NewRow();
						tempbattledataRow["分類"] = g;
						tempbattledataRow["タイトル"] = "超反射神経";
						// Only the first 超反射神経 feature is used. Its row shows ±2: checked patterns
						// lower the normal initiative total by 2 and raise the maximum by 2. Only
						// the maximum is written to the total row.
						DataRow featureRow = target_features[0];
						tempbattledataRow["ジャンル"] = "特徴";
						tempbattledataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
						string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
						if (dispConditionV.Length == 0)
						{
							tempbattledataRow["NUMBER"] = -1;
						}
						tempbattledataRow["固定補足"] = string.Join("\r\n", dispConditionV);
						tempbattledataRow["補足"] = tempbattledataRow["固定補足"];
						for (int i = 0; i < count_status_type; i++)
						{
							bool check = dispConditionV.Length > 0 ? this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
							tempbattledataRow["チェック" + i] = check;
							tempbattledataRow["ボーナス" + i] = 2;
							tempbattledataRow["値" + i] = "±2";
							if (check) value_INITIATIVE[i] += -2;
							if (check) value_MAX_INITIATIVE[i] += 2;
						}
						this.dtBattleData.Rows.Add(tempbattledataRow);
					}

					this.AddBattleDataSumRow(g, value_MAX_INITIATIVE, count_status_type, value_MOVE_billei);
				}

				//ダメージ
				{
					//基本致傷力行
					g = "ダメージ";
					DataRow basicSwingRow = this.dtBattleData.NewRow();
					basicSwingRow["分類"] = g;
					basicSwingRow["ジャンル"] = "能力値";
					basicSwingRow["タイトル"] = "基本致傷力";
					for (int i = 0; i < count_status_type; i++)
					{
						basicSwingRow["チェック" + i] = true;
						basicSwingRow["ボーナス" + i] = 0;
						basicSwingRow["VIEW_GENRE"] = 2;
						// VIEW_GENRE is set to 2 for damage rows. It does not depend on i, so
						// setting it inside the loop changes nothing.
						basicSwingRow["値" + i] = "突き：" + this.ary_battle_data_status_pattern[i].GetThrustString(0) + "\r\n振り：" + this.ary_battle_data_status_pattern[i].GetSwingString(0);
					}
					this.dtBattleData.Rows.Add(basicSwingRow);
					//***** 致傷技能　ここから　****************************************
					this.hshWeponSkill.Clear();
					foreach (DataRow row_skill in this.character.GetSkillTable().Rows)
					{
						// Attack-skill master rows are looked up by skill name with any "／..."
						// suffix removed by the regex replace.
						DataRow[] DR = this.character.GetMasterRowAll("攻撃技能", commonRegex.regex.replace(row_skill["技能名"].ToString(), "／.+", ""));
						if (DR.Length != 0)
						{
							WeponAtackSkill was = new WeponAtackSkill();
							was.row_skill = row_skill;
							foreach (DataRow row in DR)
							{
								was.rows_atack.Add(row);
							}
							// Each skill is registered under both its full name and its stripped
							// name, so damage master rows can refer to either form. If two skills
							// share a stripped name, the one processed later takes the stripped
							// key.
							hshWeponSkill[row_skill["技能名"].ToString()] = was;
							hshWeponSkill[commonRegex.regex.replace(row_skill["技能名"].ToString(), "／.+", "")] = was;
						}
					}
					// Adds a detached skill row named 敏捷力 with SKILL_NUMBER -1. Damage entries
					// that list 敏捷力 still find an attack skill even though the character has no
					// such skill.
					DataRow emptyData_skill = this.character.GetSkillTable().NewRow();
					emptyData_skill["技能名"] = "敏捷力";
					emptyData_skill["SKILL_NUMBER"] = -1;
					emptyData_skill["難易度表示"] = "敏捷力";
					emptyData_skill["lv4BaseStatus"] = 0;
					DataRow emptyAttack = this.character.GetMasterRow1("攻撃技能", emptyData_skill["技能名"].ToString());
					WeponAtackSkill emptyWeponAtackSkill = new WeponAtackSkill();
					emptyWeponAtackSkill.row_skill = emptyData_skill;
					emptyWeponAtackSkill.rows_atack.Add(emptyAttack);
					hshWeponSkill[emptyData_skill["技能名"].ToString()] = emptyWeponAtackSkill;
					//***** 致傷技能　ここまで　****************************************
					g = "素手ボーナス";
					foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
					{
						Queue<string> noteQueue = new Queue<string>();
						DataRow targetSuderoBonusRow = null;
						foreach (DataRow suderoRow in this.character.GetMasterRowAll(g, featureRow["特徴名"].ToString()))
						{
							// A master row applies only if its レベル is 0 or equals the feature
							// level, and its NUMBER is 0 or equals the feature's FEATURE_NUMBER.
							// The first row that passes both tests is used.
							if ((int)suderoRow["レベル"] > 0 && (int)suderoRow["レベル"] != (int)featureRow["レベル"]) continue;
							if ((int)suderoRow["NUMBER"] > 0 && (int)suderoRow["NUMBER"] != (int)featureRow["FEATURE_NUMBER"]) continue;
							targetSuderoBonusRow = suderoRow;
							if (suderoRow["補足"].ToString() == "") break;
							noteQueue.Enqueue(suderoRow["補足"].ToString());
							break;
						}
						if (targetSuderoBonusRow != null)
						{
							string noteText = "";
							if (noteQueue.Count > 0)
							{
								noteText = string.Join("\r\n", noteQueue.ToArray());
								noteText += "\r\n";
							}
							DataRow tempbattledataRow = this.dtBattleData.NewRow();
							tempbattledataRow["ジャンル"] = "特徴";
							tempbattledataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
							tempbattledataRow["分類"] = g;
							if (g != featureRow["個別名"].ToString())
							{
								tempbattledataRow["タイトル"] = featureRow["個別名"].ToString() + "(" + g + ")";
							}
							else
							{
								tempbattledataRow["タイトル"] = featureRow["個別名"].ToString();
							}
							string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
							if (dispConditionV.Length == 0)
							{
								tempbattledataRow["NUMBER"] = -1;
							}
							tempbattledataRow["固定補足"] = noteText + string.Join("\r\n", dispConditionV);
							tempbattledataRow["補足"] = tempbattledataRow["固定補足"];
							tempbattledataRow["VIEW_GENRE"] = 2;
							// 倍率 stores 通過後ダメージ for this row.
							tempbattledataRow["倍率"] = (int)targetSuderoBonusRow["通過後ダメージ"];
							for (int i = 0; i < count_status_type; i++)
							{
								bool check = dispConditionV.Length > 0 ?
									this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
								// Bonus = 追加ダメージ + level × ダイス修正／Ｌ. When it is zero, the cell
								// shows 通過後ダメージ in parentheses instead, for example "(+1)".
								int bonus = (int)targetSuderoBonusRow["追加ダメージ"] + ((int)featureRow["レベル"] * (int)targetSuderoBonusRow["ダイス修正／Ｌ"]);
								tempbattledataRow["チェック" + i] = check;
								tempbattledataRow["ボーナス" + i] = bonus;
								if (bonus != 0)
								{
									tempbattledataRow["値" + i] = (bonus >= 0 ? "+" + bonus : "" + bonus);
								}
								else
								{
									int afterDamage = (int)targetSuderoBonusRow["通過後ダメージ"];
									tempbattledataRow["値" + i] = "(" + (afterDamage >= 0 ? "+" + afterDamage : "" + afterDamage) + ")";
								}
							}
							this.dtBattleData.Rows.Add(tempbattledataRow);
						}
					}
					g = "ダメージ";
					foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
					{
						Queue<WeponAtackSkill> bestWeponAtackSkillQueue = new Queue<WeponAtackSkill>();
						string[] delimV = { "、" };
						string skilLastFoundString = "";
						string skilNearFoundString = "";
						Queue<string> noteQueue = new Queue<string>();
						Queue<DataRow> dmgRowQueue = new Queue<DataRow>();
						// Each applicable damage master row lists candidate skills separated by
						// "、". The first candidate found in hshWeponSkill is queued. If it equals
						// the skill found for the previous row, the search stops without queueing
						// it again, so consecutive rows naming the same skill add it only once.
						foreach (DataRow dmgRow in this.character.GetMasterRowAll(g, featureRow["特徴名"].ToString()))
						{
							if ((int)dmgRow["レベル"] > 0 && (int)dmgRow["レベル"] != (int)featureRow["レベル"]) continue;
							if ((int)dmgRow["NUMBER"] > 0 && (int)dmgRow["NUMBER"] != (int)featureRow["FEATURE_NUMBER"]) continue;
							dmgRowQueue.Enqueue(dmgRow);
							foreach (string dmgTargetString in dmgRow["技能"].ToString().Split(delimV, StringSplitOptions.RemoveEmptyEntries))
							{
								skilNearFoundString = dmgTargetString;
								if (skilLastFoundString == dmgTargetString) break;
								WeponAtackSkill was = (WeponAtackSkill)this.hshWeponSkill[dmgTargetString];
								if (was != null)
								{
									skilLastFoundString = dmgTargetString;
									bestWeponAtackSkillQueue.Enqueue(was);
									break;
								}
							}
							if (dmgRow["補足"].ToString() != "") noteQueue.Enqueue(dmgRow["補足"].ToString());
						}
						// If no candidate matched, the last name tried is used to build a detached
						// skill row from the attack master table. If that table has no row either,
						// the feature is skipped through continue.
						if (bestWeponAtackSkillQueue.Count == 0 && skilNearFoundString != "")
						{
							DataRow tbatackSkillRow = this.character.GetSkillTable().NewRow();
							tbatackSkillRow["技能名"] = skilNearFoundString;
							tbatackSkillRow["SKILL_NUMBER"] = -1;
							tbatackSkillRow["lv4BaseStatus"] = 0;
							WeponAtackSkill tempWeponAtackSkill = new WeponAtackSkill();
							tempWeponAtackSkill.row_skill = tbatackSkillRow;
							DataRow[] hitAttackRow = this.character.GetMasterRowAll("攻撃技能", commonRegex.regex.replace(skilNearFoundString, "／.+", ""));
							if (hitAttackRow.Length == 0) continue;
							foreach (DataRow tempAT in hitAttackRow)
							{
								tempWeponAtackSkill.rows_atack.Add(tempAT);
							}
							bestWeponAtackSkillQueue.Enqueue(tempWeponAtackSkill);
						}
						string noteText = "";
						if (noteQueue.Count > 0)
						{
							noteText = string.Join("\r\n", noteQueue.ToArray());
							noteText += "\r\n";
						}
						// Each queued skill gets a row only if a damage master row still left in
						// dmgRowQueue lists it. Matched and passed-over rows are dequeued for
						// good, so skills are paired with master rows in queue order. Example:
						// rows A (skill x) and B (skill y) give x from A, then y from B.
						while (bestWeponAtackSkillQueue.Count > 0)
						{
							WeponAtackSkill was = bestWeponAtackSkillQueue.Dequeue();
							DataRow tempbattledataRow = this.dtBattleData.NewRow();
							tempbattledataRow["ジャンル"] = "特徴";
							tempbattledataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
							tempbattledataRow["分類"] = g;
							tempbattledataRow["タイトル"] = featureRow["個別名"].ToString() + " ＜" + was.row_skill["技能名"] + "＞";
							tempbattledataRow["技能名"] = was.row_skill["技能名"];
							string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
							tempbattledataRow["固定補足"] = noteText + string.Join("\r\n", dispConditionV);
							tempbattledataRow["補足"] = tempbattledataRow["固定補足"];
							tempbattledataRow["VIEW_GENRE"] = 2;
							bool isTrue = false;
							while (dmgRowQueue.Count > 0)
							{
								DataRow dmgRow = dmgRowQueue.Dequeue();
								bool isTryTarget = false;
								foreach (string dmgTargetString in dmgRow["技能"].ToString().Split(delimV, StringSplitOptions.RemoveEmptyEntries))
								{
									if (dmgTargetString == was.row_skill["技能名"].ToString() ||
										dmgTargetString == commonRegex.regex.replace(was.row_skill["技能名"].ToString(), "／.+", ""))
									{
										isTryTarget = true;
										break;
									}
								}
								//複数指定できないので
								if (isTryTarget)
								{
									isTrue = true;
									break;
								}
							}
							if (isTrue)
							{
								this.dtBattleData.Rows.Add(tempbattledataRow);
							}
						}
					}
					this.UpdateBattleData4Panch();
					// Youjutsu damage rows and youjutsu defence use the youjutsu group built
					// above. Only the damage rows sit behind this check, and the defence loop
					// below runs regardless.
					if (!this.IS_HUMAN_CHARACTER)
					{
						// Looks up the 切りダメージ and 刺しダメージ customization definitions. Their
						// per-level dice modifiers are added when a youjutsu carries that
						// customization.
						DataRowView setsugiri = this.character.GetTabDatabase("ダメージ").SearchFilter("名前='切りダメージ'")[0];
						DataRowView shosashi = this.character.GetTabDatabase("ダメージ").SearchFilter("名前='刺しダメージ'")[0];

						//変化系妖術
						g = "ダメージ";
						foreach (DataRow targetRow in this.BattleDataCustomizeHash2Array(hshYoujutsuGroup, g))
						{
							DataRow battleDataRow = this.dtBattleData.NewRow();
							battleDataRow["ジャンル"] = "妖術";
							battleDataRow["NUMBER"] = (int)targetRow["SKILL_NUMBER"];
							battleDataRow["分類"] = g;
							battleDataRow["タイトル"] = targetRow["個別名"].ToString();
							battleDataRow["VIEW_GENRE"] = 2;
							string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, "妖術", (int)targetRow["SKILL_NUMBER"]);
							battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
							battleDataRow["補足"] = battleDataRow["固定補足"];

							DataRow dmgRow = this.character.GetMasterRow1(g, targetRow["妖術名"].ToString());
							DataRow myoujutuRow = this.character.GetMasterRow1("妖術", targetRow["妖術名"].ToString());

							// Dice = 威力レベル × ダイス／Ｌ. Plus = 追加ダメージ + 威力レベル × ダイス修正／Ｌ. With 威力レベル 2,
							// ダイス／Ｌ 1, 追加ダメージ 0 and ダイス修正／Ｌ 1, the result is 2 dice +2.
							int baseDice = (int)targetRow["威力レベル"] * (int)dmgRow["ダイス／Ｌ"];
							int basePlus = (int)dmgRow["追加ダメージ"] + ((int)targetRow["威力レベル"] * (int)dmgRow["ダイス修正／Ｌ"]);
							string ultraCustomize = "";
							foreach (DataRowView dr in this.character.GetCustomize("妖術", (int)targetRow["SKILL_NUMBER"]))
							{
								switch (dr["増強名"].ToString())
								{
									case "切りダメージ":
										// Each extra damage line carries a <SKILL> placeholder,
										// which is replaced by the pattern's skill level when the
										// cell text is built below.
										ultraCustomize += "\r\n" + GurpsCharacter.CreateDamageString(baseDice, basePlus + ((int)targetRow["威力レベル"] * (int)setsugiri["ダイス修正／Ｌ"])) + " (切)<SKILL>";
										break;
									case "刺しダメージ":
										ultraCustomize += "\r\n" + GurpsCharacter.CreateDamageString(baseDice, basePlus + ((int)targetRow["威力レベル"] * (int)shosashi["ダイス修正／Ｌ"])) + " (刺)<SKILL>";
										break;
								}
							}

							// Appending "?" keeps Substring(0, 1) valid when 攻撃型 is empty. The
							// type then shows as "?".
							string attackType = dmgRow["攻撃型"].ToString() + "?";
							attackType = attackType.Substring(0, 1);

							string damageString = GurpsCharacter.CreateDamageString(baseDice, basePlus) + " (" + attackType + ")";
							for (int i = 0; i < count_status_type; i++)
							{
								// Unlike the feature rows, this check never depends on the
								// customization list and always asks GetCanUseBattleData.
								bool check = this.character.GetCanUseBattleData("妖術", (int)targetRow["SKILL_NUMBER"], i, "");
								// Skill level = lv4BaseStatus + DX when 精度基準 is 肉体, otherwise +
								// IQ, taken from that pattern's status.
								int skillLevel = (int)targetRow["lv4BaseStatus"];
								if (myoujutuRow["精度基準"].ToString() == "肉体")
								{
									skillLevel += this.ary_battle_data_status_pattern[i].GetStatus(GurpsStatus.STATUS_TYPE.DX);
								}
								else
								{
									skillLevel += this.ary_battle_data_status_pattern[i].GetStatus(GurpsStatus.STATUS_TYPE.IQ);
								}
								battleDataRow["チェック" + i] = check;
								battleDataRow["値" + i] = damageString + " <" + skillLevel + ">" + ultraCustomize.Replace("<SKILL>", " <" + skillLevel + ">");
							}
							this.dtBattleData.Rows.Add(battleDataRow);
						}
					}

					//反射神経
					g = "反射神経";
					foreach (DataRow featureRow in this.BattleDataCustomizeHash2Array(this.hshFeatureGroup, g))
					{
						DataRow tempbattledataRow = this.dtBattleData.NewRow();
						tempbattledataRow["ジャンル"] = "特徴";
						tempbattledataRow["NUMBER"] = featureRow["FEATURE_NUMBER"];
						tempbattledataRow["分類"] = g;
						tempbattledataRow["タイトル"] = featureRow["個別名"].ToString();
						// 超反射神経 counts as 2 and any other reflex feature as 1. reflexBonus keeps
						// the largest value among checked features, not their sum.
						double bonus = (featureRow["特徴名"].ToString() == "超反射神経") ? 2 : 1;
						tempbattledataRow["倍率"] = 1;
						string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, featureRow["特徴ジャンル"].ToString(), (int)featureRow["FEATURE_NUMBER"]);
						if (dispConditionV.Length == 0)
						{
							tempbattledataRow["NUMBER"] = -1;
						}
						tempbattledataRow["固定補足"] = string.Join("\r\n", dispConditionV);
						tempbattledataRow["補足"] = tempbattledataRow["固定補足"];
						for (int i = 0; i < count_status_type; i++)
						{
							bool check = dispConditionV.Length > 0 ?
								this.character.GetCanUseBattleData("特徴", (int)featureRow["FEATURE_NUMBER"], i, "") : true;
							tempbattledataRow["チェック" + i] = check;
							if (check) reflexBonus[i] = (int)Math.Max(reflexBonus[i], bonus);
							tempbattledataRow["値" + i] = "+" + bonus;
							tempbattledataRow["ボーナス" + i] = bonus;
						}
						this.dtBattleData.Rows.Add(tempbattledataRow);
					}

					//能動防御部
					{
						g = "能動防御";
						DataRow yokeRow = this.dtBattleData.NewRow();
						this.GetBattleDataMinimumLevel("移動力");
						yokeRow["ジャンル"] = "よけ";
						yokeRow["NUMBER"] = -1;
						yokeRow["分類"] = g;
						yokeRow["タイトル"] = "よけ";
						yokeRow["VIEW_GENRE"] = 3;
						for (int i = 0; i < count_status_type; i++)
						{
							yokeRow["チェック" + i] = this.character.GetCanUseBattleData("よけ", 1, i, "");
							// Dodge = the dodge additive total × the dodge multiplier. These
							// totals are never divided by the minimum-level values. With base 6.5
							// and multiplier 1, the result is 6.5.
							yokeRow["ボーナス" + i] = value_MOVE_OYOGU[i] * value_MOVE_billei_OYOGU[i];
						}
						this.dtBattleData.Rows.Add(yokeRow);
						//技能
						foreach (DataRow row in this.character.GetSkillTable().Rows)
						{
							DataRow[] DR = this.character.GetMasterRowAll("攻撃技能", commonRegex.regex.replace(row["技能名"].ToString(), "／.+", ""));
							if (DR.Length != 0)
							{
								foreach (DataRow attackRow in DR)
								{
									if (attackRow != null && attackRow["能動防御種別"].ToString() != "")
									{
										DataRow battleDataRow = this.dtBattleData.NewRow();
										battleDataRow["ジャンル"] = g + "/技能";
										battleDataRow["NUMBER"] = (int)row["SKILL_NUMBER"];
										battleDataRow["分類"] = g;
										battleDataRow["タイトル"] = attackRow["能動防御種別"] + "＜" + row["技能名"] + "＞";
										battleDataRow["VIEW_GENRE"] = 3;
										battleDataRow["固定補足"] = attackRow["補足"];
										battleDataRow["補足"] = battleDataRow["固定補足"];
										DataRow dataRow = this.character.GetMasterRow1("技能", commonRegex.regex.replace(row["技能名"].ToString(), "／.+", ""));
										for (int i = 0; i < this.ary_battle_data_status_pattern.Length; i++)
										{
											bool check = this.character.GetCanUseBattleData(g + "/技能", (int)row["SKILL_NUMBER"], i, "");
											// The skill level is scaled by 能動防御* ÷ 能動防御/ in
											// integer arithmetic. Level 12 with 1/2 gives 6.
											int bonus = this.character.GetSkillLevel(row, this.ary_battle_data_status_pattern[i], dataRow, 20);
											bonus = (bonus * (int)attackRow["能動防御*"]) / (int)attackRow["能動防御/"];
											battleDataRow["チェック" + i] = check;
											battleDataRow["ボーナス" + i] = bonus;
										}
										this.dtBattleData.Rows.Add(battleDataRow);
									}
								}
							}
						}
						// Youjutsu defence is scaled by the same kind of ratio, but this one is
						// read from the 世界設定 master rows and is shared by all youjutsu.
						int yokeBairitu1 = (int)this.character.GetMasterRow1("世界設定", "妖術の能動防御*")["値"];
						int yokeBairitu2 = (int)this.character.GetMasterRow1("世界設定", "妖術の能動防御/")["値"];
						foreach (DataRow targetRow in this.BattleDataCustomizeHash2Array(hshYoujutsuGroup, "ダメージ"))
						{
							// The ダメージ master row for the youjutsu, with any "／..." suffix
							// stripped, decides whether an active defence row exists: it needs a
							// non-empty 能動防御種別.
							DataRow attackRow = this.character.GetMasterRow1("ダメージ", commonRegex.regex.replace(targetRow["妖術名"].ToString(), "／.+", ""));
							if (attackRow != null && attackRow["能動防御種別"].ToString() != "")
							{
								DataRow battleDataRow = this.dtBattleData.NewRow();
								battleDataRow["ジャンル"] = g + "/妖術";
								battleDataRow["NUMBER"] = (int)targetRow["SKILL_NUMBER"];
								battleDataRow["分類"] = g;
								battleDataRow["タイトル"] = attackRow["能動防御種別"] + "＜" + targetRow["個別名"] + "＞";
								string[] dispConditionV = this.GetBattleDataAccessibilityCustomize(this.hshCustomizeScene, "妖術", (int)targetRow["SKILL_NUMBER"]);
								battleDataRow["固定補足"] = string.Join("\r\n", dispConditionV);
								battleDataRow["補足"] = battleDataRow["固定補足"];
								DataRow myoujutuRow = this.character.GetMasterRow1("妖術", targetRow["妖術名"].ToString());
								for (int i = 0; i < this.ary_battle_data_status_pattern.Length; i++)
								{
									bool check = this.character.GetCanUseBattleData(g + "/妖術", (int)targetRow["SKILL_NUMBER"], i, "");
									int skillLevel = (int)targetRow["lv4BaseStatus"];
									if (myoujutuRow["精度基準"].ToString() == "肉体")
									{
										skillLevel += this.ary_battle_data_status_pattern[i].GetStatus(GurpsStatus.STATUS_TYPE.DX);
									}
									else
									{
										skillLevel += this.ary_battle_data_status_pattern[i].GetStatus(GurpsStatus.STATUS_TYPE.IQ);
									}
									battleDataRow["チェック" + i] = check;
									battleDataRow["ボーナス" + i] = skillLevel * yokeBairitu1 / yokeBairitu2;
								}
								this.dtBattleData.Rows.Add(battleDataRow);
							}
						}
					}
					// Runs after every row is in dtBattleData. After that, the grid is bound to
					// the table's default view again and recoloured.
					this.UpdateBattleData4ActiveDefence();
					this.dgBattleData.DataSource = dtBattleData.DefaultView;
					this.UpdateBattleDataGridColor();
					this.dgBattleData.AutoResizeRows();
				}
			}
			finally
			{
				// Always releases the lock and clears the re-entry flag, even when the rebuild
				// throws, so later calls are not blocked.
				System.Threading.Monitor.Exit(this);
				this.isUpdatingBattleData = false;
			}
			// Reached only when the rebuild finished without an exception, so a failed rebuild is
			// retried on the next call.
			this.rebuild_battle_data = false;
		}

	}
}
