/*
 * Login form for the invoicing program: on load it refuses a second running instance and requires
 * a specific first command-line argument, then reads every row of the SQLite user table into a
 * name-to-password-hash map and binds the names to the combo box. Login hashes the typed password
 * with hang.StrToMD5 and compares it with the stored value; on a match it publishes the user name
 * to hang, opens OperationWindow and hides this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using hangNamespace;
using SQLiteNamespace;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;

namespace InvoicingManagement
{
    public class MainWindow : Form
    {
        private Label label1;
        private Label label2;
        private ComboBox userNameComboBox;
        private TextBox userPasswordBox;
        private Button loginBtn;
        private Button cancelLoginBtn;
        private IContainer components = null;
        /// <summary>
        /// Filled only by MainWindow_Load, with user names as keys and stored password strings as
        /// values; Dictionary.Add throws if two rows share a UserName.
        /// </summary>
        private Dictionary<string, string> userDic = new Dictionary<string, string>();
        public string userNameStr = "";
        public string[] args;
        private string dbPath = Path.Combine(Application.StartupPath,"invoicing.db");
        private string dbPwd = "YOUR_DB_PASSWORD";
        private static string thisExeName = Path.GetFileName(Application.ExecutablePath);
        /// <summary>
        /// Executable file name without its last extension, used to find other processes of this
        /// program by name.
        /// </summary>
        private static string thisName = thisExeName.Substring(0, thisExeName.LastIndexOf("."));
        public MainWindow(string[] args)
        {
            this.args = args;
            InitializeComponent();
        }

        private void userPasswordBox_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                // Enter in the password box submits the same way as clicking the login button.
                loginBtn_Click(sender, e);
            }
        }

        private void loginBtn_Click(object sender, EventArgs e)
        {
            // The DataSource is a list of strings, so SelectedValue is the chosen name; with
            // nothing selected Convert.ToString yields an empty string, which fails the lookup
            // below.
            userNameStr = Convert.ToString(userNameComboBox.SelectedValue);
            hang.userNameStr = userNameStr;
            // The text is trimmed before hashing, so spaces around the typed password are ignored.
            string pwd =hang.StrToMD5(userPasswordBox.Text.Trim());//MD5加密
            if (userDic.ContainsKey(userNameStr) && userDic[userNameStr] == pwd)
            {
                OperationWindow operationWindowFrm = new OperationWindow();
                operationWindowFrm.Show();
                this.Visible = false;
            }
            else
            {
                MessageBox.Show("密码错误", "提示：", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1);
            }
        }

        private void cancelLoginBtn_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            Process[] p = Process.GetProcessesByName(thisName);
            // The current process is counted too, so more than one match means another instance is
            // already running.
            if (p.Length > 1)
            {
                MessageBox.Show("程序已启动，请查看右下角托盘图标！", "提示：", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);
                Application.Exit();
            }

            // Without the expected first argument the form hides itself and the application exits,
            // so the login screen only works when launched with that argument.
            if (args.Length == 0||args[0]!= "-dormetia")
            {
                this.Hide();
                ShowInTaskbar = false;
                this.WindowState = FormWindowState.Minimized;
                Application.Exit();
            }
            else
            {
                SQLite db = new SQLite(dbPath, dbPwd);
                db.OpenConnection();
                SQLiteDataReader dr = db.GetData("SELECT * FROM user");
                // With no rows, the combo box and the dictionary stay empty, so every login
                // attempt reports a wrong password.
                if (dr.HasRows)
                {
                    List<string> userList = new List<string>();
                    while (dr.Read())
                    {
                        userList.Add(dr["UserName"].ToString());
                        userDic.Add(dr["UserName"].ToString(), dr["UserPassword"].ToString());
                    }
                    userNameComboBox.DataSource = userList;
                    // Index 0 exists here because HasRows guaranteed at least one name was added.
                    userNameComboBox.SelectedIndex = 0;// 显示第一个用户
                    userPasswordBox.Focus();
                }
                db.CloseConnection();
                
            }
        }

        /// <summary>
        /// Disposes the designer components container, then lets the base Form dispose its
        /// controls.
        /// </summary>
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainWindow));
            this.label1 = new Label();
            this.label2 = new Label();
            this.userNameComboBox = new ComboBox();
            this.userPasswordBox = new TextBox();
            this.loginBtn = new Button();
            this.cancelLoginBtn = new Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(77, 53);
            this.label1.Margin = new Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new Size(72, 16);
            this.label1.TabIndex = 0;
            this.label1.Text = "用户名：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new Point(77, 112);
            this.label2.Margin = new Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new Size(72, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "密  码：";
            // 
            // userNameComboBox
            // 
            this.userNameComboBox.Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.userNameComboBox.FormattingEnabled = true;
            this.userNameComboBox.Location = new Point(168, 50);
            this.userNameComboBox.Margin = new Padding(4);
            this.userNameComboBox.Name = "userNameComboBox";
            this.userNameComboBox.Size = new Size(179, 27);
            this.userNameComboBox.TabIndex = 2;
            // 
            // userPasswordBox
            // 
            this.userPasswordBox.Font = new Font("宋体", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.userPasswordBox.Location = new Point(168, 108);
            this.userPasswordBox.Margin = new Padding(4);
            this.userPasswordBox.Name = "userPasswordBox";
            this.userPasswordBox.PasswordChar = '*';
            this.userPasswordBox.Size = new Size(179, 29);
            this.userPasswordBox.TabIndex = 3;
            this.userPasswordBox.KeyUp += new KeyEventHandler(this.userPasswordBox_KeyUp);
            // 
            // loginBtn
            // 
            this.loginBtn.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.loginBtn.Location = new Point(101, 184);
            this.loginBtn.Margin = new Padding(4);
            this.loginBtn.Name = "loginBtn";
            this.loginBtn.Size = new Size(92, 33);
            this.loginBtn.TabIndex = 4;
            this.loginBtn.Text = "登 陆";
            this.loginBtn.UseVisualStyleBackColor = true;
            this.loginBtn.Click += new EventHandler(this.loginBtn_Click);
            // 
            // cancelLoginBtn
            // 
            this.cancelLoginBtn.Font = new Font("宋体", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.cancelLoginBtn.Location = new Point(227, 184);
            this.cancelLoginBtn.Margin = new Padding(4);
            this.cancelLoginBtn.Name = "cancelLoginBtn";
            this.cancelLoginBtn.Size = new Size(92, 33);
            this.cancelLoginBtn.TabIndex = 5;
            this.cancelLoginBtn.Text = "取 消";
            this.cancelLoginBtn.UseVisualStyleBackColor = true;
            this.cancelLoginBtn.Click += new EventHandler(this.cancelLoginBtn_Click);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(427, 287);
            this.Controls.Add(this.cancelLoginBtn);
            this.Controls.Add(this.loginBtn);
            this.Controls.Add(this.userPasswordBox);
            this.Controls.Add(this.userNameComboBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new Padding(4);
            this.Name = "MainWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "登陆";
            this.Load += new EventHandler(this.MainWindow_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
