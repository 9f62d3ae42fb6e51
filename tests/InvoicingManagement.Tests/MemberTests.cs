using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class MemberTests : OperationWindowTest
    {
        private const string DateMessage = "日期应使用 2016-01-15 这样的格式或留空!";

        private OperationWindow window;
        private DataGridView grid;

        public MemberTests()
        {
            window = Open();
            ClickTab(window, MemberTab);
            grid = Get<DataGridView>(window, "memberDGV");
        }

        private List<string> Member(string name)
        {
            return Query("SELECT MemberName, MemberTel, MemberScore, Discount, MemberMaintenanceDate, MemberAddress, MemberRemarks FROM MemberMessages WHERE MemberName='" + name + "'").Single().ToList();
        }

        private List<string> Search(string text)
        {
            Get<TextBox>(window, "memberSearchTb").Text = text;
            return ShownColumn(grid, 1);
        }

        private List<string> Delete(int row, DialogResult answer)
        {
            grid.CurrentCell = grid.Rows[row].Cells[1];
            return Dialogs(() => Call(window, "memberDeleteBt_Click", null, EventArgs.Empty), answer);
        }

        [Fact]
        public void MembersAreListedAddedInTheGridEditedAndDeleted()
        {
            Assert.Equal(new[] { "张三", "李四" }, ShownColumn(grid, 1));

            Assert.Empty(TypeNew(grid, 1, "王五"));
            Type(grid, 2, 2, "13900000003");
            Type(grid, 2, 5, "2027-01-01");
            Assert.Empty(TypeNew(grid, 1, "赵六"));
            Type(grid, 3, 6, "示例路4号");
            Assert.Equal(new List<string> { "王五", "13900000003", "0", "1", "2027-01-01", "", "" }, Member("王五"));
            Assert.Equal(new List<string> { "赵六", "", "0", "1", "", "示例路4号", "" }, Member("赵六"));

            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Delete(2, DialogResult.OK));
            Assert.Equal(new[] { "张三", "李四", "赵六" }, Column("SELECT MemberName FROM MemberMessages ORDER BY MemberID"));
            Assert.Equal(new[] { "张三", "李四", "赵六" }, ShownColumn(grid, 1));
        }

        [Theory]
        [InlineData("2016/1/15")]
        [InlineData("2016-1-15")]
        [InlineData("2016/01/15")]
        [InlineData("20160115")]
        [InlineData("15-01-2016")]
        public void ADateNotInTheForm2016_01_15IsRefusedWithItsMessage(string date)
        {
            Assert.Equal(new[] { DateMessage }, Type(grid, 0, 5, date));
            Assert.Equal("2026-01-15", Member("张三")[4]);

            // Refused too when the bad date is typed into a new member's row: nothing is added.
            Assert.Equal(new[] { DateMessage }, TypeNew(grid, 5, date));
            Assert.Equal(2, Query("SELECT * FROM MemberMessages").Count);
        }

        [Fact]
        public void ADateLike2016_01_15IsSaved()
        {
            Assert.Empty(Type(grid, 0, 5, "2016-01-15"));
            Assert.Equal("2016-01-15", Member("张三")[4]);
        }

        [Theory]
        [InlineData("")]
        [InlineData("0")]
        [InlineData("abc")]
        public void ABlankZeroOrNonNumericDiscountFallsBackTo1(string discount)
        {
            Type(grid, 1, 4, discount);
            Assert.Equal("1", Member("李四")[3]);
            Assert.Equal("1", grid.Rows[1].Cells[4].Value.ToString());

            // The cell then takes a decimal discount again.
            Type(grid, 1, 4, "0.85");
            Assert.Equal("0.85", Member("李四")[3]);
        }

        [Fact]
        public void ABlankOrNonNumericScoreFallsBackTo0()
        {
            // The score column is read-only; a new member starts with no score and gets 0.
            Assert.Empty(TypeNew(grid, 1, "王五"));
            Assert.Equal("0", Member("王五")[2]);
            grid.Rows[0].Cells[3].Value = "abc";
            Type(grid, 0, 2, "13800000009");
            Assert.Equal(new[] { "13800000009", "0" }, Member("张三").Skip(1).Take(2));
        }

        [Fact]
        public void SelectedSaveUpdatesARowWithAnIdOrAKnownNameAndInsertsANewName()
        {
            // A listed row carries its id: an edit updates that member.
            Type(grid, 0, 6, "新地址");
            Assert.Equal("新地址", Member("张三")[5]);

            // A new row whose name is already there updates that member (with the new row's cells)
            // instead of adding another.
            Assert.Empty(TypeNew(grid, 1, "李四"));
            Type(grid, 2, 7, "老会员");
            Assert.Single(Query("SELECT * FROM MemberMessages WHERE MemberName='李四'"));
            Assert.Equal("老会员", Member("李四")[6]);

            // A new name is inserted, once; the row's next edit updates it.
            Assert.Empty(TypeNew(grid, 1, "王五"));
            Type(grid, 3, 2, "13900000003");
            Assert.Equal(new List<string> { "王五", "13900000003" }, Member("王五").Take(2).ToList());
            Assert.Equal(3, Query("SELECT * FROM MemberMessages").Count);

            // A new row without a name is not saved.
            Assert.Equal(new[] { "名称不能为空，请先填写名称！" }, TypeNew(grid, 2, "13700000004"));
            Assert.Equal(3, Query("SELECT * FROM MemberMessages").Count);
        }

        [Fact]
        public void SearchIsByPhoneWhenTheTextIsDigitsAndByNameOtherwise()
        {
            Execute("INSERT INTO MemberMessages(MemberName, MemberTel) VALUES('会员2号', '13900000003')");
            Assert.Equal(new[] { "李四" }, Search("0002"));
            Assert.Equal(new[] { "张三", "李四" }, Search("13800"));
            Assert.Equal(new[] { "会员2号" }, Search("2号"));
            // Digits search the phones only: "2" is in 李四's phone, not in 会员2号's.
            Assert.Equal(new[] { "李四" }, Search("2"));
            Assert.Equal(new[] { "张三" }, Search("张"));
            Assert.Equal(new[] { "张三", "李四", "会员2号" }, Search(""));
        }

        [Fact]
        public void SearchShowsAllEightColumnsSoAnEditKeepsTheRemarks()
        {
            Execute("UPDATE MemberMessages SET MemberRemarks='老顾客' WHERE MemberName='李四'");
            Assert.Equal(new[] { "李四" }, Search("李"));
            Assert.Equal(new[] { "2", "李四", "13800000002", "0", "0.95", "2027-06-30", "示例路3号", "老顾客" }, Shown(grid).Single());

            Type(grid, 0, 6, "示例路9号");
            Assert.Equal(new List<string> { "李四", "13800000002", "0", "0.95", "2027-06-30", "示例路9号", "老顾客" }, Member("李四"));
        }

        [Fact]
        public void MaintenanceListsMembersWhoseDateIsTodayOrEarlier()
        {
            DateTime today = DateTime.Now.Date;
            Execute("UPDATE MemberMessages SET MemberMaintenanceDate='" + today.AddDays(-1).ToString("yyyy-MM-dd") + "' WHERE MemberName='张三'");
            Execute("UPDATE MemberMessages SET MemberMaintenanceDate='" + today.AddDays(1).ToString("yyyy-MM-dd") + "' WHERE MemberName='李四'");
            Execute("INSERT INTO MemberMessages(MemberName, MemberMaintenanceDate) VALUES('王五', '" + today.ToString("yyyy-MM-dd") + "')");

            Call(window, "bt_NeedMaintenance_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "张三", "王五" }, ShownColumn(grid, 1));
            Assert.Equal(8, Shown(grid)[0].Length);
        }

        [Fact]
        public void DeleteAsksFirstAndCancelKeepsTheMember()
        {
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Delete(0, DialogResult.Cancel));
            Assert.Equal(new[] { "张三", "李四" }, Column("SELECT MemberName FROM MemberMessages"));
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Delete(0, DialogResult.OK));
            Assert.Equal(new[] { "李四" }, Column("SELECT MemberName FROM MemberMessages"));
            Assert.Equal(new[] { "李四" }, ShownColumn(grid, 1));
        }
    }
}
