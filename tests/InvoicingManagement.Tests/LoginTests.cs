/*
 * Starts the login window and logs in with the seeded admin account, checking which windows end up
 * open, hidden or on which tab.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class LoginTests : ProgramTest
    {
        [Fact]
        public void StartListsTheUsersOfTheDatabase()
        {
            MainWindow login = StartLogin();
            Assert.Equal(new[] { "admin" }, (List<string>)Get<ComboBox>(login, "userNameComboBox").DataSource);
        }

        [Fact]
        public void RightPasswordOpensTheMainWindowOnTheSalesTab()
        {
            MainWindow login = StartLogin();
            Assert.Empty(LogIn(login, "123456"));
            OperationWindow main = Application.OpenForms.OfType<OperationWindow>().Single();
            // After a good password, the login window is hidden, not closed.
            Assert.False(login.Visible);
            Assert.Equal("销售", Get<TabControl>(main, "operationTabC").SelectedTab.Text);
            // The sales tab lists the three seeded goods and the two seeded members.
            Assert.Equal(3, Get<DataGridView>(main, "sellGoodsDGV").RowCount);
            Assert.Equal(2, Get<DataGridView>(main, "sellMemberDGV").RowCount);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.Equal(new[] { "密码错误" }, LogIn(StartLogin(), "654321"));
            Assert.Empty(Application.OpenForms.OfType<OperationWindow>());
        }
    }
}
