using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class AccountTests : OperationWindowTest
    {
        /// <summary>Starts the program's login window and logs in with the password; gives the messages shown.</summary>
        private static List<string> LogIn(string password)
        {
            MainWindow login = new MainWindow(new[] { "-dormetia" });
            login.Show();
            Get<TextBox>(login, "userPasswordBox").Text = password;
            return Dialogs(() => Call(login, "loginBtn_Click", null, EventArgs.Empty));
        }

        private static List<string> ChangePassword(OperationWindow window, string password, string again)
        {
            ClickTab(window, SettingsTab);
            Get<TextBox>(window, "tb_NewPwd").Text = password;
            Get<TextBox>(window, "tb_SureNewPwd").Text = again;
            return Dialogs(() => Call(window, "bt_SubmitNewPwd_Click", null, EventArgs.Empty));
        }

        private static List<string> Shop(OperationWindow window)
        {
            return new[] { "shopNameTB", "shopAddressTB", "shopContactTB", "shopContactPhoneTB" }.Select(name => Get<TextBox>(window, name).Text).ToList();
        }

        [Fact]
        public void ChangedPasswordIsTakenAtTheNextLoginAndTheOldOneIsRefused()
        {
            Assert.Empty(LogIn("123456"));
            OperationWindow window = Application.OpenForms.OfType<OperationWindow>().Single();
            Assert.Equal(new[] { "修改成功！" }, ChangePassword(window, "abc123", "abc123"));
            Assert.Equal("", Get<TextBox>(window, "tb_NewPwd").Text);
            Assert.Equal(hangNamespace.hang.StrToMD5("abc123"), Query("SELECT UserPassword FROM user WHERE UserName='admin'").Single()[0]);

            Assert.Equal(new[] { "密码错误" }, LogIn("123456"));
            Assert.Single(Application.OpenForms.OfType<OperationWindow>());
            Assert.Empty(LogIn("abc123"));
            Assert.Equal(2, Application.OpenForms.OfType<OperationWindow>().Count());
        }

        [Fact]
        public void DifferentPasswordsAreRefusedWith密码不一致()
        {
            OperationWindow window = Open();
            Assert.Equal(new[] { "密码不一致，请修改！" }, ChangePassword(window, "abc123", "abc124"));
            Assert.Equal(hangNamespace.hang.StrToMD5("123456"), Query("SELECT UserPassword FROM user").Single()[0]);
            Assert.Equal(new[] { "密码错误" }, LogIn("abc123"));
            Assert.Empty(LogIn("123456"));
        }

        [Fact]
        public void ShopDetailsAreSavedAndLoadedAgainByANewWindow()
        {
            OperationWindow window = Open();
            Assert.Equal(new[] { "示例小店", "示例路1号", "店主", "010-12345678" }, Shop(window));

            ClickTab(window, SettingsTab);
            Get<TextBox>(window, "shopNameTB").Text = "老王's 杂货铺";
            Get<TextBox>(window, "shopAddressTB").Text = "示例路9号";
            Get<TextBox>(window, "shopContactTB").Text = "王老板";
            Get<TextBox>(window, "shopContactPhoneTB").Text = "13812345678";
            Assert.Equal(new[] { "保存成功" }, Dialogs(() => Call(window, "shopMessagesSaveBt_Click", null, EventArgs.Empty)));
            Assert.Equal(new[] { "老王's 杂货铺", "示例路9号", "王老板", "13812345678" }, Query("SELECT ShopName, ShopAddress, ShopContact, ContactPhone FROM ShopMessages").Single());
            // What the sales order form is filled with.
            Assert.Equal("老王's 杂货铺", Get<string>(window, "shopNameTBText"));

            window.Dispose();
            Assert.Equal(new[] { "老王's 杂货铺", "示例路9号", "王老板", "13812345678" }, Shop(Open()));
        }
    }
}
