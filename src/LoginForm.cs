/*
 * Signs a player in against a remote login script and reports the outcome. The constructor
 * pre-fills the ID and password boxes from the settings table. StartLogin posts them with the
 * program version and any pending error-log text, then maps the reply onto LOGIN_RESULT and a
 * matching DialogResult: a reply holding a tab means success, the fixed failure text means
 * rejection, and an outdated-version notice means update. btnEnter_Click runs StartLogin, and only
 * on success writes the credentials to the settings file and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections;

namespace GurpsCharacterGenerator
{
    public class LoginForm : Form
    {
        public enum LOGIN_RESULT { LOGIN_OK, LOGIN_NG, UPDATE_VERSION,UNKNOWN };
        public LOGIN_RESULT LoginResult { get { return result; } }

        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private TextBox txtId;
        private TextBox txtPass;
        private Label label2;
        private Button btnEnter;
        private Label lblOK;

        private string response = "";
        /// <summary>
        /// Reset to UNKNOWN at the start of each StartLogin call; it stays UNKNOWN when a box is
        /// empty or the reply matches no known case.
        /// </summary>
        LOGIN_RESULT result = LOGIN_RESULT.UNKNOWN;
        TabDatabase tdSettings;
        public LoginForm(TabDatabase tdSettings)
        {
            InitializeComponent();
            this.tdSettings = tdSettings;

            // Prefixing with an empty string turns a missing (null) setting into an empty box.
            txtId.Text = "" + tdSettings.SearchKey1Value("ID", "string");
            txtPass.Text = "" + tdSettings.SearchKey1Value("PASS", "string");

        }

        public string StartLogin()
        {
            result = LOGIN_RESULT.UNKNOWN;
            // With either box empty no request is made; null is returned and DialogResult is left
            // unchanged.
            if (txtId.Text == "" || txtPass.Text == "") return null;

            Hashtable form = new Hashtable();
            form["pl_id"] = txtId.Text;
            form["pass"] = txtPass.Text;
            form["version"] = Application.ProductVersion;

            string file_path = Form1.GetLogFilePath();
            if (File.Exists(file_path))
            {
                form["error"] = File.ReadAllText(file_path);
            }

            response = CommonWebAccess.WebAccess.PostHtml("http://charsheet.example/youma/cgi/pl_login.cgi", form);

            response = "" + response;
            if (response != "")
            {
                // The log is removed only once the server answered, so an empty reply keeps it for
                // the next attempt.
                File.Delete(file_path);
            }

            // A tab after the first character marks success; for example, a reply of "abc\tdef"
            // gives index 3, while a tab at index 0 does not count.
            if (response.IndexOf('\t') > 0)
            {
                this.DialogResult = DialogResult.OK;
                tdSettings.SetKeyValue("ID","string",txtId.Text);
                tdSettings.SetKeyValue("PASS", "string", txtPass.Text);
                result = LOGIN_RESULT.LOGIN_OK;
            }
            else if (response == "ログイン失敗")
            {
                this.DialogResult = DialogResult.No;
                result = LOGIN_RESULT.LOGIN_NG;
            }
            else if (!CheckVersion(response))
            {
                // Reached only when the reply is neither success nor the failure text and
                // CheckVersion found the outdated-version notice.
                this.DialogResult = DialogResult.Cancel;
                result = LOGIN_RESULT.UPDATE_VERSION;
            }

            return response;
        }

        public static bool CheckVersion(string response)
        {
            // On the notice, the user is told to download the new build and the download page is
            // opened before false is returned; any other reply returns true.
            if (response.IndexOf("バージョンが古い") >= 0)
            {
                MessageBox.Show("新しい実行ファイルがリリースされています。\r\n"
                                + "最新版をダウンロードして実行しなおしてください。");

            System.Diagnostics.Process.Start("http://charsheet.example/youma/");
                return false;
            }
            return true;
        }

        private void txtId_TextChanged(object sender, EventArgs e)
        {
            bool enable = txtId.Text != "" && txtPass.Text != "";
            btnEnter.Enabled = enable;
            if (!enable)
            {
                lblOK.Text = "IDとPASSを入力してください";
            }
        }

        private void btnEnter_Click(object sender, EventArgs e)
        {
            lblOK.Text = "ログイン中...";
            // Lets the status label repaint before the blocking post starts.
            Application.DoEvents();
            response = StartLogin();
            // StartLogin set DialogResult; empty boxes leave it at None, which falls to the
            // failure message.
            switch (this.DialogResult)
            {
                case DialogResult.OK:
                    lblOK.Text = "ログイン成功";
                    tdSettings.SetKeyValue("ID","string",txtId.Text);
                    tdSettings.SetKeyValue("PASS","string",txtPass.Text);
                    tdSettings.SaveFile();
                    Close();
                    break;
                case DialogResult.Cancel:
                    lblOK.Text = "バージョンが更新されています";
                    Close();
                    break;
                default:
                    lblOK.Text = "ログインに失敗しました";
                    break;
            }
        }

        public string GetResponse() { return response; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
            this.label1 = new Label();
            this.txtId = new TextBox();
            this.txtPass = new TextBox();
            this.label2 = new Label();
            this.btnEnter = new Button();
            this.lblOK = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new Size(16, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "ID";
            // 
            // txtId
            // 
            this.txtId.ImeMode = ImeMode.Disable;
            this.txtId.Location = new Point(52, 26);
            this.txtId.Name = "txtId";
            this.txtId.Size = new Size(123, 19);
            this.txtId.TabIndex = 1;
            this.txtId.TextChanged += new EventHandler(this.txtId_TextChanged);
            // 
            // txtPass
            // 
            this.txtPass.ImeMode = ImeMode.Disable;
            this.txtPass.Location = new Point(52, 51);
            this.txtPass.Name = "txtPass";
            this.txtPass.Size = new Size(123, 19);
            this.txtPass.TabIndex = 3;
            this.txtPass.TextChanged += new EventHandler(this.txtId_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 54);
            this.label2.Name = "label2";
            this.label2.Size = new Size(34, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "PASS";
            // 
            // btnEnter
            // 
            this.btnEnter.Enabled = false;
            this.btnEnter.Location = new Point(100, 76);
            this.btnEnter.Name = "btnEnter";
            this.btnEnter.Size = new Size(75, 23);
            this.btnEnter.TabIndex = 6;
            this.btnEnter.Text = "ログイン";
            this.btnEnter.UseVisualStyleBackColor = true;
            this.btnEnter.Click += new EventHandler(this.btnEnter_Click);
            // 
            // lblOK
            // 
            this.lblOK.AutoSize = true;
            this.lblOK.ForeColor = Color.Red;
            this.lblOK.Location = new Point(12, 9);
            this.lblOK.Name = "lblOK";
            this.lblOK.Size = new Size(137, 12);
            this.lblOK.TabIndex = 7;
            this.lblOK.Text = "IDとPASSを入力してください";
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnEnter;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(191, 110);
            this.Controls.Add(this.lblOK);
            this.Controls.Add(this.btnEnter);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtId);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LoginForm";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "ログイン";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
