/*
 * Drives the settings tab of a logged-in OperationWindow, then checks the database rows and a
 * later login or a new window, so a change counts only when it survives a reload.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    /// <summary>The login password and the shop details, both set on the settings tab.</summary>
    public class AccountTests : ProgramTest
    {
        private static readonly string[] ShopBoxes = { "shopNameTB", "shopAddressTB", "shopContactTB", "shopContactPhoneTB" };

        /// <summary>
        /// Opens the settings tab before filling the two boxes, then returns the messages the
        /// submit handler shows.
        /// </summary>
        private static List<string> ChangePassword(OperationWindow window, string password, string again)
        {
            ClickTab(window, "软件设置与注册");
            SetText(window, "tb_NewPwd", password);
            SetText(window, "tb_SureNewPwd", again);
            return Click(window, "bt_SubmitNewPwd_Click");
        }

        [Fact]
        public void ChangedPasswordIsTakenAtTheNextLoginAndTheOldOneIsRefused()
        {
            Assert.Empty(LogIn(StartLogin(), "123456"));
            OperationWindow window = Application.OpenForms.OfType<OperationWindow>().Single();
            Assert.Equal(new[] { "修改成功！" }, ChangePassword(window, "abc123", "abc123"));
            Assert.Equal("", TextOf(window, "tb_NewPwd"));
            // The password is stored as the MD5 hex of the text, not as the text itself.
            Assert.Equal(hangNamespace.hang.StrToMD5("abc123"), Query("SELECT UserPassword FROM user WHERE UserName='admin'").Single()[0]);

            // The first window stays open, so a refused login leaves one OperationWindow and the
            // accepted one makes two.
            Assert.Equal(new[] { "密码错误" }, LogIn(StartLogin(), "123456"));
            Assert.Single(Application.OpenForms.OfType<OperationWindow>());
            Assert.Empty(LogIn(StartLogin(), "abc123"));
            Assert.Equal(2, Application.OpenForms.OfType<OperationWindow>().Count());
        }

        [Fact]
        public void DifferentPasswordsAreRefusedAndThePasswordStays()
        {
            OperationWindow window = Open();
            Assert.Equal(new[] { "密码不一致，请修改！" }, ChangePassword(window, "abc123", "abc124"));
            Assert.Equal(hangNamespace.hang.StrToMD5("123456"), Query("SELECT UserPassword FROM user").Single()[0]);
        }

        [Fact]
        public void ShopDetailsAreSavedAndLoadedAgainByANewWindow()
        {
            OperationWindow window = Open();
            Assert.Equal(new[] { "示例小店", "示例路1号", "店主", "010-12345678" }, ShopBoxes.Select(box => TextOf(window, box)));

            // The apostrophe checks that a quote inside the text is saved and read back exactly as
            // typed.
            string[] details = { "老王's 杂货铺", "示例路9号", "王老板", "13812345678" };
            ClickTab(window, "软件设置与注册");
            for (int box = 0; box < ShopBoxes.Length; box++)
            {
                SetText(window, ShopBoxes[box], details[box]);
            }
            Assert.Equal(new[] { "保存成功" }, Click(window, "shopMessagesSaveBt_Click"));
            Assert.Equal(details, Query("SELECT ShopName, ShopAddress, ShopContact, ContactPhone FROM ShopMessages").Single());
            // What the sales order form is filled with.
            Assert.Equal(details[0], Get<string>(window, "shopNameTBText"));

            // With the first window gone, the new window can fill its boxes only from the saved
            // rows.
            window.Dispose();
            OperationWindow again = Open();
            Assert.Equal(details, ShopBoxes.Select(box => TextOf(again, box)));
        }
    }
}
