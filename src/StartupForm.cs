/*
 * A small progress window owned by the main form; the bar's maximum is the step count given at
 * construction, and each ReportProgress shows its text, advances one step without passing the
 * maximum and repaints at once.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GurpsCharacterGenerator
{
	// 起動時・アップロード時の進捗表示
	public class StartupForm : Form
	{
		private Label lblProgress;
		private ProgressBar pgbProgress;

		public StartupForm(Form1 owner, int steps)
		{
			InitializeComponent();
			this.Owner = owner;
			this.pgbProgress.Maximum = steps;
		}

		// 処理中の段階を表示して１つ進める（呼び出し元が処理中でも描画する）
		internal void ReportProgress(string text)
		{
			this.lblProgress.Text = text;
			if (this.pgbProgress.Value < this.pgbProgress.Maximum)
			{
				this.pgbProgress.PerformStep();
			}
			this.Refresh();
		}

		internal void FinishSetup()
		{
			this.Close();
		}

		private void InitializeComponent()
		{
			this.lblProgress = new Label();
			this.pgbProgress = new ProgressBar();
			this.SuspendLayout();
			// 
			// lblProgress
			// 
			this.lblProgress.Location = new Point(12, 9);
			this.lblProgress.Name = "lblProgress";
			this.lblProgress.Size = new Size(296, 18);
			this.lblProgress.TabIndex = 0;
			this.lblProgress.Text = "準備中";
			// 
			// pgbProgress
			// 
			this.pgbProgress.Location = new Point(12, 30);
			this.pgbProgress.Name = "pgbProgress";
			this.pgbProgress.Size = new Size(296, 20);
			this.pgbProgress.Step = 1;
			this.pgbProgress.TabIndex = 1;
			// 
			// StartupForm
			// 
			this.AutoScaleDimensions = new SizeF(6F, 12F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(320, 62);
			this.ControlBox = false;
			this.Controls.Add(this.pgbProgress);
			this.Controls.Add(this.lblProgress);
			this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			this.Name = "StartupForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "妖魔夜行キャラクタージェネレータ";
			this.ResumeLayout(false);
		}
	}
}
