/*
 * Reads and writes tab-separated Shift_JIS tables into a DataTable and keeps two lookup indexes
 * over the rows. Every row gets a "主キー" column that joins the values of its first keys_count
 * header columns with tabs. hshPrimaryKeys2 maps that full key to one row, and hshPrimaryKeys1
 * maps the first header value to a list of rows. The Setup methods must run before loading,
 * because AnalyzeHeader reads them when it creates columns and EntryRow/CommitRow read them for
 * each row. Each loaded row passes through EntryRow, which may drop it, fill it from an earlier
 * row with the same key, or replace that earlier row.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace GurpsCharacterGenerator
{
	public class TabDatabase
	{
		/// <summary>
		/// Name given to the DataTable when AnalyzeHeader has to create one.
		/// </summary>
		string table_name;
		/// <summary>
		/// Column order of the current section, without "主キー". Field i of a data line goes to
		/// headers[i], the first keys_count entries form the key, and headers[0] feeds
		/// hshPrimaryKeys1.
		/// </summary>
		string[] headers;
		/// <summary>
		/// Last path given to LoadFile or SaveFile; the parameterless SaveFile writes back to it.
		/// </summary>
		string file_path;
		/// <summary>
		/// Used as sets: key and value are the same column name, and only ContainsKey is checked.
		/// </summary>
		Hashtable hshIntHeaders = new Hashtable();
		Hashtable hshDoubleHeaders = new Hashtable();
		/// <summary>
		/// First header value to an ArrayList of rows in entry order; a list holds several rows
		/// when keys_count is above 1 and later key parts differ.
		/// </summary>
		Hashtable hshPrimaryKeys1 = new Hashtable();
		Hashtable hshPrimaryKeys2 = new Hashtable();
		/// <summary>
		/// Column to string[]: element 0 is the trigger value as text, and the rest are other
		/// columns copied along with it from the earlier row.
		/// </summary>
		Hashtable hshInheritColumns = new Hashtable();
		Hashtable hshJoinColumns = new Hashtable();
		/// <summary>
		/// Column to value; a row whose column text equals this value is discarded.
		/// </summary>
		Hashtable hshNoUseColumns = new Hashtable();
		Hashtable hshDefaultValue = new Hashtable();
		DataTable dt;
		/// <summary>
		/// Number of leading headers joined into "主キー".
		/// </summary>
		int keys_count = 1;

		//-------------------------------------------------
		// 初期化
		//-------------------------------------------------

		public TabDatabase(string table_name, int keys_count)
		{
			// The DataTable is created lazily by the first AnalyzeHeader call.
			this.table_name = table_name;
			this.keys_count = keys_count;
		}

		public TabDatabase(DataTable dt, int keys_count)
		{
			this.keys_count = keys_count;
			SetColumns(dt);
		}

		/// <summary>
		/// Adopts an existing table and registers its int and double columns so later data lines
		/// are parsed into them. Rows already in dt are not added to the indexes; only rows entered
		/// afterwards through EntryRow are.
		/// </summary>
		public void SetColumns(DataTable dt)
		{
			this.dt = dt;
			Queue<string> qh = new Queue<string>();
			foreach(DataColumn dc in dt.Columns)
			{
				if(dc.DataType == typeof(int))
				{
					hshIntHeaders[dc.ColumnName] = dc.ColumnName;
				}
				else if(dc.DataType == typeof(double))
				{
					hshDoubleHeaders[dc.ColumnName] = dc.ColumnName;
				}
				if(dc.ColumnName != "主キー")
				qh.Enqueue(dc.ColumnName);
			}
			headers = qh.ToArray();
		}


		public DataTable Table
		{
			get
			{
				return dt;
			}
		}
		//-------------------------------------------------
		// 整数に変換する列
		//-------------------------------------------------
		public TabDatabase SetupIntKeys(params string[] int_headears)
		{
			foreach(string column_name in int_headears)
			{
				hshIntHeaders[column_name] = column_name;
			}
			// Each Setup method returns this so calls can be chained before loading.
			return this;
		}

		//-------------------------------------------------
		// 浮動小数に変換する列
		//-------------------------------------------------
		public TabDatabase SetupDoubleKeys(params string[] double_headears)
		{
			foreach(string column_name in double_headears)
			{
				hshDoubleHeaders[column_name] = column_name;
				// A column lives in one numeric set only, so a later double setup overrides an
				// earlier int setup.
				if(hshIntHeaders.ContainsKey(column_name))
				{
					hshIntHeaders.Remove(column_name);
				}
			}
			return this;
		}

		//-------------------------------------------------
		// 継承する列
		//-------------------------------------------------
		public TabDatabase SetupInheritColmuns(string key, object value, params string[] chain_colmuns)
		{
			Queue<string> qh = new Queue<string>();
			// The trigger is stored as text because CommitRow compares by text; for example, -1
			// becomes "-1" and matches an int column holding -1.
			qh.Enqueue(value + "");
			foreach(string column_name in chain_colmuns)
			{
				qh.Enqueue(column_name);
			}
			hshInheritColumns[key] = qh.ToArray();
			return this;
		}

		//-------------------------------------------------
		// 連結する列
		//-------------------------------------------------
		public TabDatabase SetupJoinColmuns(string key, string sepa)
		{
			hshJoinColumns[key] = sepa;
			return this;
		}

		//-------------------------------------------------
		// 無視する列
		//-------------------------------------------------
		public TabDatabase SetupNoUseColmuns(string key, object value)
		{
			hshNoUseColumns[key] = value;
			return this;
		}

		//-------------------------------------------------
		// デフォルト値を使用する列
		//-------------------------------------------------
		public TabDatabase SetupDefaultValue(string key, object value)
		{
			hshDefaultValue[key] = value;
			return this;
		}

		/// <summary>
		/// Needs dt to exist. The column is added to headers so SaveFile writes it; "主キー" is kept
		/// out of headers, like everywhere else.
		/// </summary>
		internal void AddColumn(string colmun_name, Type data_type, object default_value)
		{
			if(!dt.Columns.Contains(colmun_name))
			{
				if(colmun_name != "主キー")
				{
					string[] new_headers = new string[headers.Length + 1];
					System.Array.ConstrainedCopy(headers, 0, new_headers, 0, headers.Length);
					new_headers[headers.Length] = colmun_name;
					headers = new_headers;
				}
				DataColumn dc = dt.Columns.Add(colmun_name, data_type);
				dc.DefaultValue = default_value;
			}
		}


		//-------------------------------------------------
		// ファイルの読み込み
		//-------------------------------------------------
		public DataTable LoadFile(string filepath)
		{
			file_path = filepath;
			// A missing file returns null with no message; read errors show a message and also
			// return null.
			if(!File.Exists(filepath))
			{
				return null;
			}
			try
			{
				using(StreamReader sr = new StreamReader(filepath, System.Text.Encoding.GetEncoding("Shift_JIS")))
				{
					if(LoadFile(sr) == null) return null;
				}
				return dt;
			}
			catch(Exception ex)
			{
				Form1.ShowErrorMessage("データロード失敗", "データロードに失敗しました。\r\n" + filepath, ex);
				return null;
			}
		}

		//-------------------------------------------------
		// 文字列形式からの変換
		//-------------------------------------------------
		public DataTable LoadFileFromText(string text)
		{
			// The text is encoded as Shift_JIS into memory so it goes through the same stream
			// parser as a file.
			MemoryStream ms = new MemoryStream();
			StreamWriter sw = new StreamWriter(ms, System.Text.Encoding.GetEncoding("Shift_JIS"));
			StreamReader sr = new StreamReader(ms, System.Text.Encoding.GetEncoding("Shift_JIS"));
			sw.Write(text);
			sw.Flush();
			// Rewinding is needed, or the reader would start at the end of what was just written.
			ms.Position = 0;
			LoadFile(sr);
			sw.Close();
			sr.Close();
			ms.Close();
			// dt is returned even when the parse fails.
			return dt;
		}

		//----------------------------------------------------
		// データ部分の読み込み
		//----------------------------------------------------
		public DataTable LoadFile(StreamReader sr)
		{
			try
			{
				AnalyzeHeader(sr.ReadLine());
				char[] trim_chars = "\r\n".ToCharArray();
				while(!sr.EndOfStream)
				{
					string line = sr.ReadLine();
					// A line reading "EOF" ends a section, and the line after it is read as a new
					// header. One file can therefore hold several sections whose columns differ,
					// and all their rows go into the same table.
					if(line.TrimEnd(trim_chars) == "EOF")
					{
						if(!sr.EndOfStream)
						{
							AnalyzeHeader(sr.ReadLine());
						}
					}
					else
					{
						AnalyzeDataLine(line);
					}
				}
				return dt;
			}
			catch(Exception ex)
			{
				Form1.ShowErrorMessage("データ読込失敗", "データ読み込みに失敗しました。", ex);
				return null;
			}
		}

		//-----------------------------------------------------
		// ヘッダーの解析
		//-----------------------------------------------------
		public void AnalyzeHeader(string line)
		{
			try
			{
				if(dt == null)
				{
					dt = new DataTable();
					dt.TableName = table_name;
				}
				// Every table gets the key column before any data column.
				if(!dt.Columns.Contains("主キー"))
				{
					dt.Columns.Add("主キー", typeof(string));
				}
				Queue<string> qh = new Queue<string>();
				foreach(string column_name in SplitLine(line))
				{
					// A "主キー" column in the file is skipped, because the key is always rebuilt
					// from the leading columns.
					if(column_name == "主キー") continue;
					qh.Enqueue(column_name);
					if(!dt.Columns.Contains(column_name))
					{
						DataColumn dc = null;
						if(hshDoubleHeaders.ContainsKey(column_name))
						{
							dc = dt.Columns.Add(column_name, typeof(double));
							dc.DefaultValue = 0d;
						}
						else if(hshIntHeaders.ContainsKey(column_name))
						{
							dc = dt.Columns.Add(column_name, typeof(int));
							dc.DefaultValue = 0;
						}
						else
						{
							dc = dt.Columns.Add(column_name, typeof(string));
						}
						// A registered default wins over the numeric zero set just above.
						if(hshDefaultValue.Contains(column_name))
						{
							dc.DefaultValue = hshDefaultValue[column_name];
						}
						// This column gets fixed rules: -1 means take the value from the earlier
						// row with the same key, and 100 means discard the row.
						if(column_name == "ＧＭ確認レベル")
						{
							SetupInheritColmuns("ＧＭ確認レベル", -1);
							SetupNoUseColmuns("ＧＭ確認レベル", 100);
						}
						if(column_name == "ＧＭ許可")
						{
							SetupJoinColmuns("ＧＭ許可", "<br>");
						}
					}
				}
				// headers now follows this header line's order, so data lines map by position in
				// the current section.
				headers = qh.ToArray();
			}
			catch(Exception ex)
			{
				Form1.ShowErrorMessage("データ読込失敗", "データ解析に失敗しました。", ex);
			}
		}

		//------------------------------------------------------
		// データ行の解析
		//------------------------------------------------------
		public void AnalyzeDataLine(string line)
		{
			string[] datas = SplitLine(line);
			DataRow new_row = dt.NewRow();
			int i;
			// Extra fields beyond the headers are ignored, and missing trailing fields keep the
			// column defaults.
			for(i = 0; i < Math.Min(headers.Length, datas.Length); i ++)
			{
				if(hshDoubleHeaders.ContainsKey(headers[i]))
				{
					// Empty numeric cells are skipped so the column default, 0 unless overridden,
					// stays. Full-width digits and signs are converted to ASCII first.
					if(datas[i] != "")
						new_row[headers[i]] = commonRegex.regex.ToDouble(ReplaceZenkaku2Hankaku(datas[i]), 0d);
				}
				else if(hshIntHeaders.ContainsKey(headers[i]))
				{
					if(datas[i] != "")
						new_row[headers[i]] = commonRegex.regex.ToInt(ReplaceZenkaku2Hankaku(datas[i]), 0);
				}
				else
				{
					new_row[headers[i]] = datas[i];
				}
			}
			Queue<string> qh = new Queue<string>();
			// With keys_count 2 and first cells "剣" and "A", the key is "剣\tA". Numeric key cells
			// use their text form, e.g. "0".
			for(i = 0; i < keys_count && i < headers.Length; i ++)
			{
				qh.Enqueue(new_row[headers[i]] + "");
			}
			string primary_key = string.Join("\t", qh.ToArray());
			new_row["主キー"] = primary_key;

			// Not an override, so the no-use filter and CommitRow both apply.
			EntryRow(new_row, false);
		}

		//------------------------------------------------------
		// 他のテーブル取り込み行の追加
		//------------------------------------------------------
		public bool EntryOtherTableRow(DataRow add_row, bool is_override = false)
		{
			// Only columns present in both tables are copied; the others keep this table's
			// defaults.
			DataRow new_row = dt.NewRow();
			foreach(DataColumn dc in dt.Columns)
			{
				if(add_row.Table.Columns.Contains(dc.ColumnName))
				{
					new_row[dc.ColumnName] = add_row[dc.ColumnName];
				}
			}
			Queue<string> qh = new Queue<string>();
			// keys_count must not exceed headers.Length, or headers[i] throws.
			for(int i = 0; i < keys_count; i ++)
			{
				qh.Enqueue(new_row[headers[i]] + "");
			}
			if(!dt.Columns.Contains("主キー"))
			{
				dt.Columns.Add("主キー", typeof(string));
			}
			new_row["主キー"] = string.Join("\t", qh.ToArray(), 0, keys_count);

			return EntryRow(new_row, is_override);
		}

		//------------------------------------------------------
		// 行の追加
		//------------------------------------------------------
		public bool EntryRow(DataRow row, bool is_override = false)
		{
			// An override skips the discard filter and the inherit/join step, and goes straight to
			// replacement.
			if(!is_override)
			{
				foreach(string column_name in hshNoUseColumns.Keys)
				{
					if((row[column_name] + "") == hshNoUseColumns[column_name] + "")
					{
						// A discarded row also removes any earlier row with the same key, and the
						// call returns false.
						RemoveRow(row);
						return false;
					}
				}
				// CommitRow runs before the earlier row is removed, so it can still read that
				// row's values.
				if(!CommitRow(row))
				{
					return false;
				}
			}
			string primary_key = row["主キー"] + "";
			// True when no row with this key existed yet; otherwise the old row is replaced.
			bool is_append = !RemoveRow(row);

			hshPrimaryKeys2[primary_key] = row;
			string key1_value = row[headers[0]] + "";
			if(!hshPrimaryKeys1.ContainsKey(key1_value))
			{
				ArrayList al = new ArrayList();
				al.Add(row);
				hshPrimaryKeys1[key1_value] = al;
			}
			else
			{
				ArrayList al = (ArrayList)hshPrimaryKeys1[key1_value];
				al.Add(row);
			}
			// The row must come from dt.NewRow and not already be in the table, or
			// DataRowCollection.Add throws.
			dt.Rows.Add(row);

			return is_append;
		}

		//------------------------------------------------------
		// 特殊処理 - 一行追加時の引き継ぎとジョイント
		//------------------------------------------------------
		protected virtual bool CommitRow(DataRow new_row)
		{
			// The parent is the row already entered under the same full key, for example from an
			// earlier section of the file.
			if(hshInheritColumns.Count > 0 || hshJoinColumns.Count > 0)
			{
				string primary_key = new_row["主キー"] + "";

				DataRow parents_row = SearchPrimaryKey(primary_key);

				foreach(string column_name in hshInheritColumns.Keys)
				{
					string[] search_columns = (string[])hshInheritColumns[column_name];
					// Inheritance happens only when the cell's text equals the trigger value.
					if((new_row[column_name] + "") == (search_columns[0] + ""))
					{
						if(parents_row == null)
						{
							// With no parent row, an empty trigger lets the row through unchanged,
							// and any other trigger rejects it. A -1 level with no earlier row is
							// therefore dropped.
							if(new_row[column_name] + "" == "") continue;
							return false;
						}
						new_row[column_name] = parents_row[column_name];
						for(int i = 1; i < search_columns.Length; i ++)
						{
							new_row[search_columns[i]] = parents_row[search_columns[i]];
						}
					}
				}
				// Without a parent there is nothing to join.
				if(parents_row == null) return true;
				foreach(string column_name in hshJoinColumns.Keys)
				{
					if((parents_row[column_name] + "") != "")
					{
						if((new_row[column_name] + "") != "")
						{
							// The new value comes first. With separator "<br>", new "A" and parent
							// "B" give "A<br>B"; an empty new value takes the parent's text alone.
							new_row[column_name] = new_row[column_name] + "" + hshJoinColumns[column_name] + parents_row[column_name];
						}
						else
						{
							new_row[column_name] = parents_row[column_name] + "";
						}
					}
				}
			}
			return true;
		}
		//------------------------------------------------------
		// データ行の切り出し
		//------------------------------------------------------
		string[] SplitLine(string line)
		{
			// The writers put a tab after every field, so trailing tabs are trimmed. Trailing
			// empty fields then vanish, while empty fields in the middle keep their positions.
			line = line.TrimEnd("\t\r\n".ToCharArray());
			return line.Split("\t".ToCharArray());
		}

		//---------------------------------------------
		// 主キー１で検索した行をすべて返す
		//---------------------------------------------
		public DataRow[] SearchKey1Array(string key)
		{
			if(!hshPrimaryKeys1.ContainsKey(key))
			{
				// Returns an empty array rather than null, and the array is a copy of the index
				// list.
				return new DataRow[0];
			}
			ArrayList al = (ArrayList)hshPrimaryKeys1[key];
			return (DataRow[])al.ToArray(typeof(DataRow));
		}
		//---------------------------------------------
		// 主キー１で検索して最初の行を返す
		//---------------------------------------------
		public DataRow SearchKey1(string key)
		{
			if(!hshPrimaryKeys1.ContainsKey(key))
			{
				return null;
			}
			ArrayList al = (ArrayList)hshPrimaryKeys1[key];
			if(al.Count > 0)
				return (DataRow)al[0];
			return null;
		}

		//---------------------------------------------
		// 全部のキーを使って検索
		//---------------------------------------------
		public DataRow SearchPrimaryKey(string primary_key)
		{
			if(!hshPrimaryKeys2.ContainsKey(primary_key))
			{
				return null;
			}
			return (DataRow)hshPrimaryKeys2[primary_key];
		}

		//---------------------------------------------
		// フィルタ
		//---------------------------------------------
		public DataView SearchFilter(string filter)
		{
			// The filter uses DataView RowFilter expression syntax over the column names.
			DataView dv = new DataView(dt);
			dv.RowFilter = filter;
			return dv;
		}

		//---------------------------------------------
		// 行の削除
		//---------------------------------------------
		public bool RemoveRow(DataRow row)
		{
			// Removes by key text, so it removes whichever indexed row holds that key, not
			// necessarily this DataRow object; EntryRow relies on this to replace rows.
			return RemoveRow(row["主キー"] + "");
		}

		public bool RemoveRow(string primary_key)
		{
			DataRow row = SearchPrimaryKey(primary_key);
			if(row == null) return false;
			ArrayList al = (ArrayList)hshPrimaryKeys1[row[headers[0]] + ""];
			if(al != null)
				al.Remove(row);
			hshPrimaryKeys2.Remove(row["主キー"]);
			dt.Rows.Remove(row);
			// AcceptChanges commits all pending changes in the table, not only this removal.
			dt.AcceptChanges();
			return true;
		}

		//---------------------------------------------------
		// 探索して値を取り出す
		//---------------------------------------------------
		public object SearchKey1Value(string key, string column_name)
		{
			DataRow row = SearchKey1(key);
			if(row != null)
				return row[column_name];
			return null;
		}
		public int SearchKey1ValueInt(string key, string column_name, int default_value)
		{
			DataRow row = SearchKey1(key);
			if(row != null)
			{
				if(row[column_name] == DBNull.Value)
				{
					return default_value;
				}
				// The cast needs the column to be stored as int; a double or string column throws
				// InvalidCastException.
				return (int)row[column_name];
			}
			return default_value;
		}

		//---------------------------------------------------
		// 値の設定
		//---------------------------------------------------
		public void SetKeyValue(string key, string column_name, object value)
		{
			DataRow row = SearchKey1(key);
			if(row == null)
			{
				// A new row sets only the first header and the given column, so its other key
				// parts are empty. It is entered without override, so the filters apply.
				row = dt.NewRow();
				row[headers[0]] = key;
				row[column_name] = value;
				EntryOtherTableRow(row);
				return;
			}
			row[column_name] = value;
		}


		//----------------------------------------------------
		// ファイルの書き出し
		//----------------------------------------------------
		public bool SaveFile()
		{
			return SaveFile(file_path, "");
		}

		public bool SaveFile(string filepath, string rowfilter = "")
		{
			if(filepath != null) file_path = filepath;
			try
			{
				DataView dv = new DataView(dt);
				bool not_output = false;
				dv.RowFilter = rowfilter;
				// When the filter matches no rows, an existing file is deleted instead of being
				// written empty.
				if(dv.Count > 0)
				{
					using(StreamWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.GetEncoding("Shift_JIS")))
					{
						not_output = (SaveFile(sw, dv) == false);
					}
				}
				else if(File.Exists(filepath))
				{
					File.Delete(filepath);
				}
				return !not_output;
			}
			catch(Exception ex)
			{
				Form1.ShowErrorMessage("データ保存失敗", "データ保存に失敗しました。\r\n" + filepath, ex);
				return false;
			}
		}

		public bool SaveFile(StreamWriter sw, string rowfilter = "")
		{
			DataView dv = new DataView(dt);
			dv.RowFilter = rowfilter;
			return SaveFile(sw, dv);
		}


		/// <summary>
		/// Writes the header line, then one line per row, with a tab after each field. "主キー" is not
		/// written because headers excludes it; loading rebuilds it.
		/// </summary>
		public bool SaveFile(StreamWriter sw, DataView dv)
		{
			try
			{
				// ヘッダ
				if(dv.Count > 0)
				{
					for(int i = 0; i < headers.Length; i ++)
					{
						sw.Write(headers[i] + "\t");
					}
					sw.WriteLine("");
					foreach(DataRowView drv in dv)
					{
						for(int i = 0; i < headers.Length; i ++)
						{
							// Escaping turns tabs and line breaks in values into a space and <br>,
							// so one row stays on one line.
							sw.Write(ReplaceText2Html(drv[headers[i]] + "") + "\t");
						}
						sw.WriteLine("");
					}
				}
				return true;
			}
			catch(Exception ex)
			{
				Form1.ShowErrorMessage("データ書出失敗", "データ書き出しに失敗しました。", ex);
				return false;
			}
		}

		//----------------------------------------------------
		// 文字列変換
		//----------------------------------------------------
		public static string ReplaceHtml2Text(object value, bool z2h = false)
		{
			string text = value + "";
			text = text.Replace("&lt;", "<");
			text = text.Replace("&gt;", ">");
			// <br> and <hr> become line breaks before the catch-all tag removal, so they are not
			// simply dropped.
			text = text.Replace("<br>", "\r\n");
			text = text.Replace("<hr>", "\r\n----------------\r\n");
			if(z2h) text = ReplaceZenkaku2Hankaku(text);
			text = commonRegex.regex.replace(text, @"<[\w/]+>", "");
			return text;
		}
		public static string ReplaceZenkaku2Hankaku(object value)
		{
			// Converts full-width signs, period and digits to ASCII, e.g. "＋１．５" becomes "+1.5",
			// so numeric cells can be parsed.
			string text = value + "";
			text = text.Replace("＋", "+");
			text = text.Replace("－", "-");
			text = text.Replace("．", ".");
			text = text.Replace("０", "0");
			text = text.Replace("１", "1");
			text = text.Replace("２", "2");
			text = text.Replace("３", "3");
			text = text.Replace("４", "4");
			text = text.Replace("５", "5");
			text = text.Replace("６", "6");
			text = text.Replace("７", "7");
			text = text.Replace("８", "8");
			text = text.Replace("９", "9");
			return text;
		}
		public static string ReplaceText2Html(object value, bool h2z = false)
		{
			string text = value + "";
			// A tab would split the field on reload, so it becomes a space.
			text = text.Replace("\t", " ");
			text = text.Replace("<", "&lt;");
			text = text.Replace(">", "&gt;");
			// Existing <br> markers survive escaping while every other angle bracket is escaped.
			text = text.Replace("&lt;br&gt;", "<br>");
			text = text.Replace(@"'", @"’");
			text = text.Replace(@"""", @"”");
			if(h2z)
			{
				text = text.Replace(" or ", " ｏｒ ");
				text = text.Replace("、", "，");
				text = text.Replace("・", "，");
				text = text.Replace("、", "，");
				text = text.Replace("+", "＋");
				text = text.Replace("-", "－");
				text = text.Replace("0", "０");
				text = text.Replace("1", "１");
				text = text.Replace("2", "２");
				text = text.Replace("3", "３");
				text = text.Replace("4", "４");
				text = text.Replace("5", "５");
				text = text.Replace("6", "６");
				text = text.Replace("7", "７");
				text = text.Replace("8", "８");
				text = text.Replace("9", "９");
				text = text.Replace("(", "（");
				text = text.Replace(")", "）");
			}

			// CRLF is replaced first so one CRLF gives one <br> rather than two.
			text = text.Replace("\r\n", "<br>");
			text = text.Replace("\n", "<br>");
			text = text.Replace("\r", "<br>");
			return text;
		}

		public static bool SaveTabDatabaseFromDataTable(string filepath, DataTable dt)
		{
			// Unlike SaveFile, this writes every column, including "主キー" if it is present, in the
			// table's column order.
			StreamWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.GetEncoding("Shift_JIS"));

			// ヘッダ
			for(int i = 0; i < dt.Columns.Count; i ++)
			{
				sw.Write((dt.Columns[i].ColumnName) + "\t");
			}
			sw.WriteLine("");

			foreach(DataRow dr in dt.Rows)
			{
				for(int i = 0; i < dt.Columns.Count; i ++)
				{
					sw.Write(ReplaceText2Html(dr[dt.Columns[i].ColumnName] + "") + "\t");
				}
				sw.WriteLine("");
			}

			sw.Close();
			return true;
		}

		/// <summary>
		/// Produces the same text as SaveTabDatabaseFromDataTable, but in memory.
		/// </summary>
		public static string DataTable2TabDatabaseString(DataTable dt)
		{
			StringBuilder sb = new StringBuilder();
			// ヘッダ
			for(int i = 0; i < dt.Columns.Count; i ++)
			{
				sb.Append((dt.Columns[i].ColumnName) + "\t");
			}
			sb.AppendLine("");
			foreach(DataRow dr in dt.Rows)
			{
				for(int i = 0; i < dt.Columns.Count; i ++)
				{
					sb.Append(ReplaceText2Html(dr[dt.Columns[i].ColumnName] + "") + "\t");
				}
				sb.AppendLine("");
			}
			return sb.ToString();
		}
	}
}
