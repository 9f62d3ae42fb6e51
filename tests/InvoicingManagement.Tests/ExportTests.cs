using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class ExportTests : ProgramTest
    {
        private static void ClickTab(OperationWindow window, int index)
        {
            Get<TabControl>(window, "operationTabC").SelectedIndex = index;
            Call(window, "operationTabC_Click", null, EventArgs.Empty);
        }

        /// <summary>Double clicks the given rows of a goods grid, one after the other.</summary>
        private static void Add(OperationWindow window, string grid, params int[] rows)
        {
            DataGridView goods = Get<DataGridView>(window, grid);
            foreach (int row in rows)
            {
                goods.CurrentCell = goods.Rows[row].Cells[0];
                Call(window, grid + "_DoubleClick", null, EventArgs.Empty);
            }
        }

        private static ISheet Sheet(string file, int index)
        {
            using (FileStream stream = File.OpenRead(file))
            {
                return new HSSFWorkbook(stream).GetSheetAt(index);
            }
        }

        /// <summary>The text of a cell, rows and columns counted from 1 as on the form.</summary>
        private static string Cell(ISheet sheet, int row, int column)
        {
            ICell cell = sheet.GetRow(row - 1)?.GetCell(column - 1);
            return cell == null ? "" : cell.ToString();
        }

        [Fact]
        public void StockInExportWritesTheLinesOfTheSearchedSupplierBesideTheExe()
        {
            OperationWindow window = Open();
            ClickTab(window, 2);
            Add(window, "storageGoodsDGV", 0, 0, 1);
            Dialogs(() => Call(window, "storageSaveBt_Click", null, EventArgs.Empty));
            string[] bill = Query("SELECT OrderNumber, OrderDate FROM StorageBill").Single();

            ClickTab(window, 3);
            Get<TextBox>(window, "tb_MemberStorageRecord").Text = "饮料";
            var texts = Dialogs(() => Call(window, "bt_ExportStorageDetailed_Click", null, EventArgs.Empty));

            string file = Directory.GetFiles(Dir, "入库明细(*).xls").Single();
            Assert.Equal(new[] { "成功导出到：" + file }, texts);
            ISheet sheet = Sheet(file, 0);
            Assert.Equal(2, sheet.LastRowNum);
            Assert.Equal(new[] { "订单号", "订单日期", "供应商", "商品名称", "进货价", "数量" }, sheet.GetRow(0).Cells.Select(c => c.ToString()));
            Assert.Equal(new[] { bill[0], bill[1], "饮料批发", "可乐", "2", "2" }, sheet.GetRow(1).Cells.Select(c => c.ToString()));
            Assert.Equal(new[] { bill[0], bill[1], "饮料批发", "矿泉水", "1", "1" }, sheet.GetRow(2).Cells.Select(c => c.ToString()));
        }

        [Fact]
        public void SalesExportIsRefusedUnregistered()
        {
            OperationWindow window = Open();
            ClickTab(window, 5);
            Assert.False(Get<Button>(window, "bt_ExportDetailed").Enabled);

            var texts = Dialogs(() => Call(window, "bt_ExportDetailed_Click", null, EventArgs.Empty));

            Assert.Equal(new[] { "软件未注册，请支持正版！" }, texts.Distinct());
            Assert.Empty(Directory.GetFiles(Dir, "销售明细*"));
        }

        [Fact]
        public void SalesOrderFormGetsTheChosenOrder()
        {
            string form = Path.Combine(Dir, "销售单.xls");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "销售单.xls"), form);
            HSSFWorkbook book;
            using (FileStream stream = File.OpenRead(form)) { book = new HSSFWorkbook(stream); }
            book.GetSheetAt(3).CreateRow(42).CreateCell(4).SetCellValue("上一单");
            using (FileStream stream = File.Create(form)) { book.Write(stream); }
            OperationWindow window = Open();
            Add(window, "sellGoodsDGV", 0, 0, 2);
            Get<TextBox>(window, "sellMemberNameTB").Text = "张三";
            Get<TextBox>(window, "sellRemarksTB").Text = "送货";
            Dialogs(() => Call(window, "sellSaveBt_Click", null, EventArgs.Empty));
            string[] bill = Query("SELECT OrderNumber, OrderDate FROM SellBill").Single();

            ClickTab(window, 5);
            DataGridView records = Get<DataGridView>(window, "sellRecordDGV");
            records.CurrentCell = records.Rows[0].Cells[0];
            Call(window, "sellRecordDGV_CellClick", null, new DataGridViewCellEventArgs(0, 0));
            var texts = Dialogs(() => Call(window, "bt_SellRecordToExcel_Click", null, EventArgs.Empty));

            Assert.Equal(new[] { "成功导出到：" + form }, texts);
            ISheet sheet = Sheet(form, 3);
            Assert.Equal(new[] { "示例小店", "示例路1号", "店主", "010-12345678", "", "", "张三", bill[1], bill[0] },
                Enumerable.Range(7, 9).Select(r => Cell(sheet, r, 2)));
            Assert.Equal("送货", Cell(sheet, 18, 6));
            Assert.Equal(new[] { "可乐", "3.5", "2", "1", "0.9" }, Enumerable.Range(1, 5).Select(c => Cell(sheet, 18, c)));
            Assert.Equal(new[] { "薯片", "6", "1", "0.9", "0.9" }, Enumerable.Range(1, 5).Select(c => Cell(sheet, 19, c)));
            Assert.Equal("", Cell(sheet, 43, 5));
        }
    }
}
