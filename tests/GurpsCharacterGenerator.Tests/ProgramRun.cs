using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace GurpsCharacterGenerator.Tests
{
	// Runs the program's own steps as Program.cs joins them: settings, LoginForm, SelectCharacterForm, Form1.
	// The server stand-in is reached through http_proxy (test.sh starts it).
	internal static class ProgramRun
	{
		internal static string ExeDir { get { return Path.GetDirectoryName(Application.ExecutablePath); } }

		// settings as Program.cs makes them on the first start, with the account typed in
		internal static TabDatabase NewSettings(string id = "player1", string pass = "pass1", bool keep_work = false)
		{
			if (!keep_work)
			{
				string data = Path.Combine(ExeDir, "data");
				// Deleting the data folder gives the first-start state; keep_work leaves earlier
				// characters in place.
				if (Directory.Exists(data)) Directory.Delete(data, true);
			}
			DataTable dt = new DataTable();
			dt.Columns.Add("key", typeof(string));
			dt.Columns.Add("int", typeof(int));
			dt.Columns.Add("string", typeof(string));
			TabDatabase td = new TabDatabase(dt, 1);
			td.SaveFile(Path.Combine(ExeDir, "ho-ycg.tdt"), "");
			td.SetKeyValue("ID", "string", id);
			td.SetKeyValue("PASS", "string", pass);
			return td;
		}

		// settings as Program.cs reads them on a later start
		internal static TabDatabase LoadSettings()
		{
			TabDatabase td = new TabDatabase("設定", 1);
			td.SetupIntKeys("int");
			td.LoadFile(Path.Combine(ExeDir, "ho-ycg.tdt"));
			return td;
		}

		internal static SelectCharacterForm SelectForm(TabDatabase settings)
		{
			LoginForm lf = new LoginForm(settings);
			lf.StartLogin();
			// A failed login stops the test here, with the server's response as the message.
			if (lf.LoginResult != LoginForm.LOGIN_RESULT.LOGIN_OK) throw new InvalidOperationException(lf.GetResponse());
			SelectCharacterForm scf = new SelectCharacterForm(settings, lf.GetResponse());
			scf.Show();
			return scf;
		}

		// picks the first list row whose column has the value, as a user clicks it and presses 決定
		internal static SelectCharacterForm Pick(SelectCharacterForm scf, string column, object value)
		{
			DataGridView grid = Get<DataGridView>(scf, "dgCharacter");
			bool found = false;
			foreach (DataGridViewRow row in grid.Rows)
			{
				// Only the first match is selected and every other row is cleared; both sides are
				// compared as text, so the int -1 matches "-1".
				row.Selected = !found && ("" + ((DataRowView)row.DataBoundItem)[column]) == "" + value;
				found |= row.Selected;
			}
			Get<Button>(scf, "btnEnter").PerformClick();
			return scf;
		}

		internal static Form1 Open(TabDatabase settings, SelectCharacterForm scf)
		{
			Form1 form = new Form1(settings, scf.GetCharacterId(), scf.GetLocalRule(), scf.GetTotalCp());
			form.Show();
			// Lets the messages queued by Show run, so the main window is loaded before the test
			// reads its controls.
			Application.DoEvents();
			return form;
		}

		internal static Form1 OpenNew(string rule = "youma")
		{
			TabDatabase settings = NewSettings();
			return Open(settings, Pick(SelectForm(settings), "ルール", rule));
		}

		internal static T Get<T>(object obj, string name)
		{
			// Walks up the base types because GetField on a derived type does not return private
			// fields declared in a base class.
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (f != null) return (T)f.GetValue(obj);
			}
			throw new MissingFieldException(obj.GetType().Name, name);
		}

		internal static object Call(object obj, string name, params object[] args)
		{
			for (Type t = obj.GetType(); t != null; t = t.BaseType)
			{
				// DeclaredOnly looks at each level once; the first method with this name and
				// argument count wins, whatever the parameter types.
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == args.Length) return m.Invoke(obj, args);
				}
			}
			throw new MissingMethodException(obj.GetType().Name, name);
		}

		// selects a grid row as a click on it does
		internal static void SelectRow(DataGridView grid, string column, object value)
		{
			foreach (DataGridViewRow row in grid.Rows)
			{
				DataRowView view = row.DataBoundItem as DataRowView;
				if (view != null && ("" + view[column]).Trim() == "" + value)
				{
					foreach (DataGridViewCell cell in row.Cells)
					{
						// CurrentCell has to be a visible cell, so hidden leading columns are
						// skipped.
						if (cell.Visible) { grid.CurrentCell = cell; break; }
					}
					row.Selected = true;
					return;
				}
			}
			throw new ArgumentException(column + "=" + value);
		}

		// ShowDialog blocks the caller: does what the user does in the modal dialog of type T that the trigger opens
		internal static void InDialog<T>(Action trigger, Action<T> user) where T : Form
		{
			Exception error = null;
			bool seen = false;
			// A WinForms Timer ticks on the UI thread, so its Tick runs inside the dialog's own
			// message loop while ShowDialog keeps the trigger from returning.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					T dlg = f as T;
					// Non-modal forms, such as a select form left open beside the main window, are
					// passed over.
					if (dlg == null || !dlg.Modal || !dlg.Visible) continue;
					// Stopped before the user steps run, so a later tick cannot act on the same
					// dialog twice.
					timer.Stop();
					seen = true;
					// The exception is kept and rethrown after the trigger returns, wrapped with
					// the dialog type's name.
					try { user(dlg); } catch (Exception e) { error = e; }
					// Closing a dialog the user steps left open lets ShowDialog, and with it the
					// trigger, return.
					if (dlg.Visible) dlg.Close();
					return;
				}
			};
			timer.Start();
			try { trigger(); } finally { timer.Dispose(); }
			if (error != null) throw new InvalidOperationException("in " + typeof(T).Name, error);
			// Reached when no modal T appeared, for example when the trigger opened a different
			// dialog or none.
			if (!seen) throw new InvalidOperationException(typeof(T).Name + " was not shown");
		}

		// the value text of a lstTotalCp row
		internal static string TotalCp(Form1 form, int row)
		{
			// For example, "-10cp" gives "-10".
			return Get<ListView>(form, "lstTotalCp").Items[row].SubItems[1].Text.Replace("cp", "").Trim();
		}
	}
}
