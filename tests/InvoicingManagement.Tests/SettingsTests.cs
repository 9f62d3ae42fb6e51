using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class SettingsTests : ProgramTest
    {
        private static readonly string Ini = Path.ChangeExtension(Application.ExecutablePath, ".ini");

        /// <summary>Runs the action and answers the folder dialog it opens with the path, as OK does.</summary>
        private static void PickFolder(string path, Action action)
        {
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "DialogForm" && f.Visible).ToList())
                    {
                        Get<FolderBrowserDialog>(form, "owner").SelectedPath = path;
                        form.DialogResult = DialogResult.OK;
                    }
                };
                timer.Start();
                action();
            }
        }

        private static string ShopName(string db)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db + ";Password=YOUR_DB_PASSWORD"))
            {
                conn.Open();
                return new SQLiteCommand("SELECT ShopName FROM ShopMessages", conn).ExecuteScalar().ToString();
            }
        }

        // The icon's 退出 (trayExit_Click) is not run here: its Environment.Exit would end the test host.
        [Fact]
        public void ClosingHidesTheWindowToTheTrayAndALeftClickOnTheIconShowsIt()
        {
            OperationWindow window = Open();
            NotifyIcon tray = Get<NotifyIcon>(window, "tray");
            Application.DoEvents();
            Assert.True(tray.Visible);
            window.Close();
            Assert.False(window.Visible);
            Assert.False(window.IsDisposed);
            Assert.True(tray.Visible);
            Call(tray, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Assert.False(window.Visible);
            Call(tray, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(window.Visible);
        }

        [Fact]
        public void ModeAndCodeAreKeptInTheIniAndAWrongCodeStaysUnregisteredAtTheNextStart()
        {
            OperationWindow window = Open();
            Assert.True(Get<RadioButton>(window, "rbt_USBVer").Checked);
            Assert.StartsWith("U盘(", Get<Label>(window, "lb_MachineNum").Text);
            Assert.Contains("single=n", File.ReadAllLines(Ini));
            Get<RadioButton>(window, "rbt_SingleVer").Checked = true;
            Assert.Contains("single=y", File.ReadAllLines(Ini));
            Assert.Equal(24, Get<TextBox>(window, "tb_MachineNum").Text.Length);
            Get<TextBox>(window, "tb_RegisterNum").Text = " WRONG-CODE ";
            Assert.Equal(new[] { "注册码已导入，请退出软件后重新打开，检查是否成功注册！" },
                Dialogs(() => Call(window, "btn_Register_Click", null, EventArgs.Empty)));
            Assert.Contains("key=WRONG-CODE", File.ReadAllLines(Ini));

            window.Dispose();
            window = Open();
            Assert.True(Get<RadioButton>(window, "rbt_SingleVer").Checked);
            Assert.Equal(24, Get<TextBox>(window, "tb_MachineNum").Text.Length);
            Assert.False(Get<bool>(window, "isRegister"));
            Assert.False(Get<Button>(window, "sellRecordBt").Enabled);
            Assert.False(Get<Button>(window, "bt_ExportDetailed").Enabled);
        }

        [Fact]
        public void BackupCopiesTheDbAndRestorePutsTheChosenCopyInPlace()
        {
            string auto = Path.GetFullPath("C:\\示例数据备份");
            string chosen = Path.Combine(Path.GetTempPath(), "im-backup-" + Guid.NewGuid());
            Directory.CreateDirectory(chosen);
            try
            {
                OperationWindow window = Open();
                Assert.True(Get<System.Windows.Forms.Timer>(window, "ti_BackupDb").Enabled);
                string startCopy = Directory.GetFiles(auto).Max();
                Query("UPDATE ShopMessages SET ShopName = '新店名'");

                Assert.Equal(new[] { "成功备份到[ " + chosen + " ]文件夹" },
                    Dialogs(() => PickFolder(chosen, () => Call(window, "bt_BackupDb_Click", null, EventArgs.Empty))));
                string copy = Directory.GetFiles(chosen).Single();
                Assert.Matches(@"^\d{14}\.db$", Path.GetFileName(copy));
                Assert.Equal("新店名", ShopName(copy));

                // The file chosen with 选择 (hang.OpenFileDialog) lands in this box.
                Get<TextBox>(window, "tb_ChoseDb").Text = startCopy;
                Assert.Equal(new[] { "成功还原数据！" }, Dialogs(() => Call(window, "bt_RestoreDb_Click", null, EventArgs.Empty)));
                Assert.Equal("示例小店", Query("SELECT ShopName FROM ShopMessages")[0][0]);

                Get<TextBox>(window, "tb_ChoseDb").Text = Path.Combine(chosen, "none.db");
                Assert.Equal(new[] { "文件路径不正确，请重新选择！" }, Dialogs(() => Call(window, "bt_RestoreDb_Click", null, EventArgs.Empty)));
                Assert.True(File.Exists(Db));
            }
            finally
            {
                Directory.Delete(chosen, true);
            }
        }

        [Fact]
        public void SettingsTabLoadsThePaymentPictureInTheBackgroundAndOfflineTheBoxStaysEmpty()
        {
            OperationWindow window = Open();
            TabControl tabs = Get<TabControl>(window, "operationTabC");
            tabs.SelectedIndex = 6;
            Assert.Empty(Dialogs(() => Call(window, "operationTabC_Click", tabs, EventArgs.Empty)));
            Assert.Equal("账号: admin", Get<Label>(window, "lb_UserName").Text);
            Thread.Sleep(1000);
            Application.DoEvents();
            Assert.Null(Get<PictureBox>(window, "weixinQRCodePb").Image);
        }
    }
}
