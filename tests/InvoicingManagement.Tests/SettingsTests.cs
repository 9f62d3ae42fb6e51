/*
 * Tests the settings tab of the main window: hiding to the tray, keeping the mode and registration
 * code in the .ini beside the exe, backing up and restoring invoicing.db, and loading the payment
 * picture. Each test opens a fresh OperationWindow through the base class, which copies
 * invoicing.db in before the test and deletes new files after it. Dialogs and folder pickers are
 * answered by timers while the handler runs, so their texts can be checked.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class SettingsTests : ProgramTest
    {
        /// <summary>
        /// The .ini path is the exe's path with its extension changed, so it sits in the startup
        /// folder that the base class cleans after each test.
        /// </summary>
        private static readonly string Ini = Path.ChangeExtension(Application.ExecutablePath, ".ini");

        /// <summary>Runs the action and answers the folder dialog it opens with the path, as OK does.</summary>
        private static void PickFolder(string path, Action action)
        {
            // Only visible DialogForm instances are answered. The form's owner field holds the
            // FolderBrowserDialog, and its SelectedPath is set before OK so the handler reads it
            // as the chosen folder.
            Answering(open => open.GetType().Name == "DialogForm" && open.Visible, form =>
            {
                Get<FolderBrowserDialog>(form, "owner").SelectedPath = path;
                form.DialogResult = DialogResult.OK;
            }, action);
        }

        // The icon's 退出 (trayExit_Click) is not run here: its Environment.Exit would end the test host.
        [Fact]
        public void ClosingHidesTheWindowToTheTrayAndALeftClickOnTheIconShowsIt()
        {
            OperationWindow window = Open();
            NotifyIcon tray = Get<NotifyIcon>(window, "tray");
            Application.DoEvents();
            Assert.True(tray.Visible);
            // Close hides the window but does not dispose it, and the tray icon stays visible.
            window.Close();
            Assert.False(window.Visible);
            Assert.False(window.IsDisposed);
            Assert.True(tray.Visible);
            // OnMouseUp, called by reflection, raises the icon's MouseUp as a real click would. A
            // right-button release leaves the window hidden; only the left one shows it.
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
            Assert.StartsWith("U盘(", TextOf(window, "lb_MachineNum"));
            Assert.Contains("single=n", File.ReadAllLines(Ini));
            // Checking the single-machine button writes single=y at once, with no save click.
            Get<RadioButton>(window, "rbt_SingleVer").Checked = true;
            Assert.Contains("single=y", File.ReadAllLines(Ini));
            Assert.Equal(24, TextOf(window, "tb_MachineNum").Length);
            // The spaces around the code are trimmed before it is written as key=, as the
            // assertion below shows.
            SetText(window, "tb_RegisterNum", " WRONG-CODE ");
            Assert.Equal(new[] { "注册码已导入，请退出软件后重新打开，检查是否成功注册！" }, Click(window, "btn_Register_Click"));
            Assert.Contains("key=WRONG-CODE", File.ReadAllLines(Ini));

            // What an unregistered window refuses is in the sales records and export tests.
            window.Dispose();
            // A fresh window reads the .ini again: the mode comes back, and the wrong key leaves
            // isRegister false.
            window = Open();
            Assert.True(Get<RadioButton>(window, "rbt_SingleVer").Checked);
            Assert.Equal(24, TextOf(window, "tb_MachineNum").Length);
            Assert.False(Get<bool>(window, "isRegister"));
        }

        [Fact]
        public void BackupCopiesTheDbAndRestorePutsTheChosenCopyInPlace()
        {
            // Max picks the backup whose file name sorts last.
            string startBackups = Path.GetFullPath("C:\\示例数据备份");
            string chosen = Path.Combine(Path.GetTempPath(), "im-backup-" + Guid.NewGuid());
            Directory.CreateDirectory(chosen);
            try
            {
                OperationWindow window = Open();
                Assert.True(Get<Timer>(window, "ti_BackupDb").Enabled);
                string startCopy = Directory.GetFiles(startBackups).Max();
                // Changing the live db after the startup copy makes the manual backup differ from
                // it. Restoring that startup copy then brings the old shop name back.
                Execute("UPDATE ShopMessages SET ShopName = '新店名'");

                // PickFolder runs inside Dialogs, so both the folder picker and the success
                // message box get answered.
                Assert.Equal(new[] { "成功备份到[ " + chosen + " ]文件夹" },
                    Dialogs(() => PickFolder(chosen, () => Call(window, "bt_BackupDb_Click", null, EventArgs.Empty))));
                string copy = Directory.GetFiles(chosen).Single();
                Assert.Matches(@"^\d{14}\.db$", Path.GetFileName(copy));
                Assert.Equal("新店名", Query("SELECT ShopName FROM ShopMessages", copy).Single()[0]);

                // The file chosen with 选择 (hang.OpenFileDialog) lands in this box.
                SetText(window, "tb_ChoseDb", startCopy);
                Assert.Equal(new[] { "成功还原数据！" }, Click(window, "bt_RestoreDb_Click"));
                Assert.Equal("示例小店", Query("SELECT ShopName FROM ShopMessages")[0][0]);
                // Restoring the live file itself keeps it.
                SetText(window, "tb_ChoseDb", Db);
                // Restoring the live file onto itself leaves its content unchanged.
                Assert.Equal(new[] { "成功还原数据！" }, Click(window, "bt_RestoreDb_Click"));
                Assert.Equal("示例小店", Query("SELECT ShopName FROM ShopMessages")[0][0]);

                // A missing file gives the path error and leaves the live db in place.
                SetText(window, "tb_ChoseDb", Path.Combine(chosen, "none.db"));
                Assert.Equal(new[] { "文件路径不正确，请重新选择！" }, Click(window, "bt_RestoreDb_Click"));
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
            Assert.Empty(Dialogs(() => ClickTab(window, "软件设置与注册")));
            Assert.Equal("账号: admin", TextOf(window, "lb_UserName"));
            // The wait and DoEvents let the background load finish and post back. The picture
            // cannot be fetched here, so the box stays empty.
            System.Threading.Thread.Sleep(1000);
            Application.DoEvents();
            Assert.Null(Get<PictureBox>(window, "weixinQRCodePb").Image);
        }
    }
}
