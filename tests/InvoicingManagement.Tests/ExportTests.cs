/*
 * Exports the stock-in and sales records to .xls files in the test folder and reads them back with
 * NPOI, whose rows and columns count from 0, unlike the form's. The sales form test first writes a
 * value into a copy of the template, so the export must overwrite that file in place and clear
 * what the order does not fill.
 */
using System;
using System.Collections.Generic;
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
        /// <summary>
        /// The workbook is read fully into memory before the stream closes, so the file is not held
        /// open while the program writes it again.
        /// </summary>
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
            // A missing row or cell reads as "", which is how a cleared cell is checked.
            ICell cell = sheet.GetRow(row - 1)?.GetCell(column - 1);
            return cell == null ? "" : cell.ToString();
        }

        private static IEnumerable<string> RowText(ISheet sheet, int row)
        {
            // Unlike Cell, this counts the row from 0, and it lists only the cells that exist.
            return sheet.GetRow(row).Cells.Select(cell => cell.ToString());
        }

        [Fact]
        public void StockInExportWritesTheLinesOfTheSearchedSupplierBesideTheExe()
        {
            OperationWindow window = Open();
            ClickTab(window, "入库");
            DoubleClick(window, "storageGoodsDGV", 0, 0, 1);
            Click(window, "storageSaveBt_Click");
            string[] bill = Query("SELECT OrderNumber, OrderDate FROM StorageBill").Single();

            ClickTab(window, "入库记录");
            SetText(window, "tb_MemberStorageRecord", "饮料");
            List<string> texts = Click(window, "bt_ExportStorageDetailed_Click");

            // Exactly one file must match the name pattern, and its path is the one the success
            // message must name.
            string file = Directory.GetFiles(Dir, "入库明细(*).xls").Single();
            Assert.Equal(new[] { "成功导出到：" + file }, texts);
            ISheet sheet = Sheet(file, 0);
            // LastRowNum counts from 0, so 2 means a header and two lines.
            Assert.Equal(2, sheet.LastRowNum);
            Assert.Equal(new[] { "订单号", "订单日期", "供应商", "商品名称", "进货价", "数量" }, RowText(sheet, 0));
            Assert.Equal(new[] { bill[0], bill[1], "饮料批发", "可乐", "2", "2" }, RowText(sheet, 1));
            Assert.Equal(new[] { bill[0], bill[1], "饮料批发", "矿泉水", "1", "1" }, RowText(sheet, 2));
        }

        [Fact]
        public void SalesExportIsRefusedUnregistered()
        {
            OperationWindow window = Open();
            ClickTab(window, "销售记录");
            Assert.False(Get<Button>(window, "bt_ExportDetailed").Enabled);

            // The handler is called even though its button is disabled, and it must still refuse.
            List<string> texts = Click(window, "bt_ExportDetailed_Click");

            Assert.Equal(new[] { "软件未注册，请支持正版！" }, texts.Distinct());
            Assert.Empty(Directory.GetFiles(Dir, "销售明细*"));
        }

        [Fact]
        public void SalesOrderFormGetsTheChosenOrder()
        {
            string form = Path.Combine(Dir, "销售单.xls");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "销售单.xls"), form);
            ISheet formSheet = Sheet(form, 3);
            // A leftover value at row 43, column 5 of the fourth sheet; the last assertion expects
            // the export to clear it.
            formSheet.CreateRow(42).CreateCell(4).SetCellValue("上一单");
            using (FileStream stream = File.Create(form))
            {
                formSheet.Workbook.Write(stream);
            }
            OperationWindow window = Open();
            DoubleClick(window, "sellGoodsDGV", 0, 0, 2);
            SetText(window, "sellMemberNameTB", "张三");
            SetText(window, "sellRemarksTB", "送货");
            Click(window, "sellSaveBt_Click");
            string[] bill = Query("SELECT OrderNumber, OrderDate FROM SellBill").Single();

            ClickTab(window, "销售记录");
            CellClick(window, "sellRecordDGV", 0);
            List<string> texts = Click(window, "bt_SellRecordToExcel_Click");

            Assert.Equal(new[] { "成功导出到：" + form }, texts);
            ISheet sheet = Sheet(form, 3);
            // Column 2, rows 7 to 15: shop name, address, contact, phone, two empty rows, then
            // member, order date and order number.
            Assert.Equal(new[] { "示例小店", "示例路1号", "店主", "010-12345678", "", "", "张三", bill[1], bill[0] },
                Enumerable.Range(7, 9).Select(row => Cell(sheet, row, 2)));
            // Row 18 holds the first order line, and its column 6 takes the remarks.
            Assert.Equal("送货", Cell(sheet, 18, 6));
            // Columns 1 to 5 are name, price, quantity, line discount and member discount: 可乐 at
            // 3.5, 2 of them, 1, 0.9.
            Assert.Equal(new[] { "可乐", "3.5", "2", "1", "0.9" }, Enumerable.Range(1, 5).Select(column => Cell(sheet, 18, column)));
            Assert.Equal(new[] { "薯片", "6", "1", "0.9", "0.9" }, Enumerable.Range(1, 5).Select(column => Cell(sheet, 19, column)));
            Assert.Equal("", Cell(sheet, 43, 5));
        }
    }
}
