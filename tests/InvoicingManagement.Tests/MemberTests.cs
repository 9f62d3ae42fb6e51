/*
 * Tests the member grid on the 会员 tab: each edit, new row or deletion is checked against
 * MemberMessages, and each refusal by the message it shows. Grid column n holds the query's column
 * n-1: name, phone, score, discount, maintenance date, address, remarks. The seed has 张三 and 李四;
 * 李四 has phone 13800000002, discount 0.95 and date 2027-06-30.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class MemberTests : ProgramTest
    {
        private const string DateMessage = "日期应使用 2016-01-15 这样的格式或留空!";
        private const string DeleteQuestion = "确认要删除该行数据吗？";

        private readonly OperationWindow window;
        private readonly DataGridView grid;

        public MemberTests()
        {
            window = Open();
            ClickTab(window, "会员");
            grid = Get<DataGridView>(window, "memberDGV");
        }

        /// <summary>
        /// Single fails unless exactly one member has that name.
        /// </summary>
        private static List<string> Member(string name)
        {
            return Query("SELECT MemberName, MemberTel, MemberScore, Discount, MemberMaintenanceDate, MemberAddress, MemberRemarks FROM MemberMessages WHERE MemberName='" + name + "'").Single().ToList();
        }

        private List<string> Search(string text)
        {
            SetText(window, "memberSearchTb", text);
            return ShownColumn(grid, 1);
        }

        [Fact]
        public void MembersAreListedAddedInTheGridEditedAndDeletedAfterAsking()
        {
            Assert.Equal(new[] { "张三", "李四" }, ShownColumn(grid, 1));

            Assert.Empty(TypeNew(grid, 1, "王五"));
            Type(grid, 2, 2, "13900000003");
            Assert.Empty(Type(grid, 2, 5, "2027-01-01"));
            Assert.Empty(TypeNew(grid, 1, "赵六"));
            Type(grid, 3, 6, "示例路4号");
            // A new member gets score 0 and discount 1, and the fields never typed read as "".
            Assert.Equal(new List<string> { "王五", "13900000003", "0", "1", "2027-01-01", "", "" }, Member("王五"));
            Assert.Equal(new List<string> { "赵六", "", "0", "1", "", "示例路4号", "" }, Member("赵六"));

            grid.CurrentCell = grid.Rows[2].Cells[1];
            // Cancel answers the question but keeps the member; the next call takes the default
            // answer and deletes.
            Assert.Equal(new[] { DeleteQuestion }, Click(window, "memberDeleteBt_Click", DialogResult.Cancel));
            Assert.Equal(new[] { "张三", "李四", "王五", "赵六" }, Column("SELECT MemberName FROM MemberMessages ORDER BY MemberID"));
            Assert.Equal(new[] { DeleteQuestion }, Click(window, "memberDeleteBt_Click"));
            Assert.Equal(new[] { "张三", "李四", "赵六" }, Column("SELECT MemberName FROM MemberMessages ORDER BY MemberID"));
            Assert.Equal(new[] { "张三", "李四", "赵六" }, ShownColumn(grid, 1));
        }

        [Fact]
        public void ADateNotInTheForm2016_01_15IsRefusedWithItsMessage()
        {
            // "2016-1-15" lacks the leading zeros, so it is refused and 张三 keeps 2026-01-15.
            Assert.Equal(new[] { DateMessage }, Type(grid, 0, 5, "2016-1-15"));
            Assert.Equal("2026-01-15", Member("张三")[4]);

            // Refused too when the bad date is typed into a new member's row: nothing is added.
            Assert.Equal(new[] { DateMessage }, TypeNew(grid, 5, "2016-1-15"));
            Assert.Equal(2, Query("SELECT * FROM MemberMessages").Count);
        }

        [Fact]
        public void AMemberStoredWithAnEmptyDateIsListedAgainAndAnEditToItIsSaved()
        {
            // The row is written straight into the table with an empty date, then the tab is
            // clicked so the grid reloads it.
            Execute("INSERT INTO MemberMessages(MemberName, MemberTel, MemberMaintenanceDate, MemberRemarks) VALUES('赵六', '13698765432', '', 'new')");
            ClickTab(window, "会员");

            Assert.Equal(new[] { "张三", "李四", "赵六" }, ShownColumn(grid, 1));
            Assert.Empty(Type(grid, 2, 7, "regular"));
            Assert.Equal("regular", Member("赵六")[6]);
        }

        [Theory]
        [InlineData("")]
        [InlineData("0")]
        [InlineData("abc")]
        public void ABlankZeroOrNonNumericDiscountFallsBackTo1(string discount)
        {
            Type(grid, 1, 4, discount);
            Assert.Equal("1", Member("李四")[3]);
            // The grid cell is reset to 1 as well, not only the stored value.
            Assert.Equal("1", grid.Rows[1].Cells[4].Value.ToString());

            // The cell then takes a decimal discount again.
            Type(grid, 1, 4, "0.85");
            Assert.Equal("0.85", Member("李四")[3]);
        }

        // A new member's blank score gets 0 in the first test; the column is read-only, so only code can put text there.
        [Fact]
        public void ANonNumericScoreFallsBackTo0()
        {
            // Setting the read-only cell in code and then typing the phone makes the whole row be
            // saved with the bad score.
            grid.Rows[0].Cells[3].Value = "abc";
            Type(grid, 0, 2, "13800000009");
            Assert.Equal(new[] { "13800000009", "0" }, Member("张三").Skip(1).Take(2));
        }

        [Fact]
        public void ANewRowWithANameAlreadyThereUpdatesThatMemberAndOneWithoutANameIsNotSaved()
        {
            // The new row has an existing member's name, so typing remarks into it updates 李四
            // instead of adding a second 李四.
            Assert.Empty(TypeNew(grid, 1, "李四"));
            Type(grid, 2, 7, "老会员");
            Assert.Single(Query("SELECT * FROM MemberMessages WHERE MemberName='李四'"));
            Assert.Equal("老会员", Member("李四")[6]);

            // A phone typed into a new row that has no name is refused, and nothing is stored.
            Assert.Equal(new[] { "名称不能为空，请先填写名称！" }, TypeNew(grid, 2, "13700000004"));
            Assert.Equal(2, Query("SELECT * FROM MemberMessages").Count);
        }

        [Fact]
        public void SearchIsByPhoneWhenTheTextIsDigitsAndByNameOtherwise()
        {
            Execute("INSERT INTO MemberMessages(MemberName, MemberTel) VALUES('会员2号', '13900000003')");
            // Digits search the phones only: "2" is in 李四's phone, not in 会员2号's.
            Assert.Equal(new[] { "李四" }, Search("2"));
            Assert.Equal(new[] { "会员2号" }, Search("2号"));
            // Empty text lists every member again.
            Assert.Equal(new[] { "张三", "李四", "会员2号" }, Search(""));
        }

        [Fact]
        public void SearchShowsAllEightColumnsSoAnEditKeepsTheRemarks()
        {
            Execute("UPDATE MemberMessages SET MemberRemarks='老顾客' WHERE MemberName='李四'");
            Assert.Equal(new[] { "李四" }, Search("李"));
            // The eight cells run from the ID to the remarks, so the edit below saves the row with
            // its remarks intact.
            Assert.Equal(new[] { "2", "李四", "13800000002", "0", "0.95", "2027-06-30", "示例路3号", "老顾客" }, Shown(grid).Single());

            Type(grid, 0, 6, "示例路9号");
            Assert.Equal(new List<string> { "李四", "13800000002", "0", "0.95", "2027-06-30", "示例路9号", "老顾客" }, Member("李四"));
        }

        [Fact]
        public void MaintenanceListsMembersWhoseDateIsTodayOrEarlier()
        {
            // Dates are written as yyyy-MM-dd: yesterday and today are due, tomorrow is not.
            DateTime today = DateTime.Now.Date;
            Execute("UPDATE MemberMessages SET MemberMaintenanceDate='" + today.AddDays(-1).ToString("yyyy-MM-dd") + "' WHERE MemberName='张三'");
            Execute("UPDATE MemberMessages SET MemberMaintenanceDate='" + today.AddDays(1).ToString("yyyy-MM-dd") + "' WHERE MemberName='李四'");
            Execute("INSERT INTO MemberMessages(MemberName, MemberMaintenanceDate) VALUES('王五', '" + today.ToString("yyyy-MM-dd") + "')");

            Click(window, "bt_NeedMaintenance_Click");
            Assert.Equal(new[] { "张三", "王五" }, ShownColumn(grid, 1));
            // The filtered list also shows all 8 columns.
            Assert.Equal(8, Shown(grid)[0].Length);
        }
    }
}
