using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    /// <summary>Stock-in, sale and their records (jobs 6 to 9), run as a user's clicks and edits fire them.</summary>
    public class OrderTests : ProgramTest
    {
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        private static void Tab(OperationWindow w, int index)
        {
            TabControl tabs = Get<TabControl>(w, "operationTabC");
            tabs.SelectedIndex = index;
            Call(w, "operationTabC_Click", tabs, EventArgs.Empty);
        }

        private static string Text(OperationWindow w, string box) => Get<Control>(w, box).Text;

        private static void Type(OperationWindow w, string box, string text) => Get<Control>(w, box).Text = text;

        private static List<string> Click(OperationWindow w, string handler) => Dialogs(() => Call(w, handler, null, EventArgs.Empty));

        private static void Enter(OperationWindow w, string box) => Call(w, box + "_KeyUp", null, new KeyEventArgs(Keys.Enter));

        /// <summary>Makes the grid's row current and runs the handler a double click or a cell click runs.</summary>
        private static DataGridView Pick(OperationWindow w, string grid, int row, string handler)
        {
            DataGridView g = Get<DataGridView>(w, grid);
            g.CurrentCell = g.Rows[row].Cells[0];
            if (handler != "") Call(w, grid + handler, g, handler == "_CellClick" ? new DataGridViewCellEventArgs(0, row) : EventArgs.Empty);
            return g;
        }

        private static List<string> Edit(OperationWindow w, string grid, int row, int col, string value)
        {
            DataGridView g = Get<DataGridView>(w, grid);
            g.Rows[row].Cells[col].Value = value;
            g.CurrentCell = g.Rows[row].Cells[col];
            return Dialogs(() => Call(w, grid + "_CellEndEdit", g, new DataGridViewCellEventArgs(col, row)));
        }

        private static string[] Row(string sql) => Query(sql).Single();

        private static string[] Cells(DataGridView g, int row) => g.Rows[row].Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray();

        /// <summary>A stock-in of 2 可乐 at 2, paid 1; then the 入库记录 tab.</summary>
        private static void StockInThenRecords(OperationWindow w)
        {
            Tab(w, 2);
            Pick(w, "storageGoodsDGV", 0, "_DoubleClick");
            Pick(w, "storageGoodsDGV", 0, "_DoubleClick");
            Type(w, "storagePayTB", "1");
            Assert.Equal(new[] { "保存成功" }, Click(w, "storageSaveBt_Click"));
            Tab(w, 3);
        }

        /// <summary>A sale of 2 可乐 to 张三 (discount 0.9), paid 5; then the 销售记录 tab.</summary>
        private static void SaleThenRecords(OperationWindow w)
        {
            Type(w, "sellMemberNameTB", "张三");
            Pick(w, "sellGoodsDGV", 0, "_DoubleClick");
            Pick(w, "sellGoodsDGV", 0, "_DoubleClick");
            Type(w, "sellPayTb", "5");
            Assert.Equal(new[] { "保存成功" }, Click(w, "sellSaveBt_Click"));
            Tab(w, 5);
        }

        [Fact]
        public void StockInRaisesStockSetsTheAverageCostAndRecordsTheOrder()
        {
            OperationWindow w = Open();
            Tab(w, 2);
            Type(w, "storageGoodsSearchTb", "6901234567892");
            Enter(w, "storageGoodsSearchTb");
            Pick(w, "storageGoodsDGV", 0, "_DoubleClick");
            Pick(w, "storageGoodsDGV", 0, "_DoubleClick");
            Assert.Empty(Edit(w, "storageInvoicesDGV", 1, 1, "3"));
            Pick(w, "storageInvoicesDGV", 0, "");
            Click(w, "invoicesDeleteBt_Click");
            Assert.Equal(new[] { "可乐", "3", "2", "6" }, Cells(Get<DataGridView>(w, "storageInvoicesDGV"), 0));
            Assert.Equal("6.0", Text(w, "storageTotalPriceLb"));
            Type(w, "storagePayTB", "5");
            Assert.Equal("-1.0", Text(w, "storageUnpaidLb"));
            Assert.Equal(new[] { "保存成功" }, Click(w, "storageSaveBt_Click"));
            Assert.Equal(new[] { "2.08", "26" }, Row("SELECT GoodsCost, GoodsStock FROM GoodsMessages WHERE GoodsName='可乐'"));
            Assert.Equal(new[] { Today, "admin", "饮料批发", "6", "-1" }, Row("SELECT OrderDate, Recorder, Supplier, TotalAmount, Unpaid FROM StorageBill"));
            Assert.Equal(new[] { "可乐", "3", "2" }, Row("SELECT GoodsName, GoodsCost, GoodsQuantity FROM StorageBillDetail"));
            Assert.Equal(1, Get<DataGridView>(w, "storageInvoicesDGV").RowCount);
        }

        [Fact]
        public void SaleLowersStockRecordsTheOrderAndRaisesTheMembersScore()
        {
            OperationWindow w = Open();
            Type(w, "sellMemberNameTB", "张三");
            Assert.Equal("0.9", Text(w, "MemberDiscountTb"));
            Pick(w, "sellGoodsDGV", 0, "_DoubleClick");
            Pick(w, "sellGoodsDGV", 0, "_DoubleClick");
            Type(w, "sellGoodsSearchTb", "6901234567892");
            Enter(w, "sellGoodsSearchTb");
            Assert.Empty(Edit(w, "sellInvoicesDGV", 1, 2, "3"));
            Pick(w, "sellGoodsDGV", 1, "_DoubleClick");
            Pick(w, "sellInvoicesDGV", 2, "");
            Click(w, "sellDeleteBt_Click");
            Assert.Equal(new[] { "5.0", "23.2", "20.9", "16.0" }, new[] { "sellTotalQuantityLb", "sellTotalPriceLb", "discountSellTotalPriceLb", "sellTotalCostLb" }.Select(l => Text(w, l)));
            Type(w, "sellPayTb", "15");
            Assert.Equal(new[] { "保存成功" }, Click(w, "sellSaveBt_Click"));
            Assert.Equal(new[] { Today, "张三", "20.9", "16", "-5.9" }, Row("SELECT OrderDate, Member, TotalAmount, TotalCost, Unpaid FROM SellBill"));
            Assert.Equal(new[] { "可乐 2 2 3.5 1 0.9", "薯片 4 3 6 0.9 0.9" }, Query("SELECT GoodsName, GoodsCost, GoodsQuantity, GoodsPrice, GoodsDiscount, MemberDiscount FROM SellBillDetail ORDER BY GoodsName").Select(r => string.Join(" ", r)));
            Assert.Equal(new[] { "可乐 2 22", "矿泉水 1 48", "薯片 4 0" }, Query("SELECT GoodsName, GoodsCost, GoodsStock FROM GoodsMessages").Select(r => string.Join(" ", r)));
            Assert.Equal("20", Row("SELECT MemberScore FROM MemberMessages WHERE MemberName='张三'")[0]);
        }

        [Fact]
        public void StockInRecordsListRepayEditSearchAndDeleteTakesTheStockBack()
        {
            OperationWindow w = Open();
            StockInThenRecords(w);
            Assert.Equal(new[] { "请先选中需要进行还款操作的单据！" }, Click(w, "bt_StorageRepay_Click"));
            DataGridView orders = Pick(w, "storageRecordDGV", 0, "_CellClick");
            Assert.Equal(new[] { "可乐", "2", "2" }, Cells(Get<DataGridView>(w, "storageDetailRecordDGV"), 0).Take(3));
            Type(w, "tb_StorageRepay", "2");
            Assert.Equal("-1", Text(w, "lb_StorageUnpayStill"));
            Click(w, "bt_StorageRepay_Click");
            Assert.Equal(new[] { "2", "-1" }, Row("SELECT Repay, Unpaid FROM StorageBillRepay"));
            Edit(w, "storageRecordDGV", 0, 6, "paid");
            Edit(w, "dgv_StorageRepay", 0, 7, "cash");
            Assert.Equal(new[] { "-1", "paid", "cash" }, Row("SELECT b.Unpaid, StorageRemarks, RepayRemarks FROM StorageBill b, StorageBillRepay r"));
            Type(w, "tb_MemberStorageRecord", "零食");
            Click(w, "storageRecordBt_Click");
            Assert.Equal(0, orders.RowCount);
            Type(w, "tb_MemberStorageRecord", "饮料");
            Click(w, "storageRecordBt_Click");
            Assert.Equal("入库总额：4 未付款：-1", Text(w, "lb_StorageTotal") + " " + Text(w, "lb_StorageUnpaidSum"));
            Click(w, "storageUnpaidBt_Click");
            Assert.Equal(1, orders.RowCount);
            Pick(w, "storageRecordDGV", 0, "_CellClick");
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Click(w, "storageRecordDelBt_Click"));
            Assert.Equal(new[] { "2", "24" }, Row("SELECT GoodsCost, GoodsStock FROM GoodsMessages WHERE GoodsName='可乐'"));
            Assert.Equal("0", Row("SELECT (SELECT count(*) FROM StorageBill) + (SELECT count(*) FROM StorageBillDetail) + (SELECT count(*) FROM StorageBillRepay)")[0]);
        }

        [Fact]
        public void SalesRecordsUnpaidListRepayEditAndDeleteTakesStockAndScoreBack()
        {
            OperationWindow w = Open();
            SaleThenRecords(w);
            Assert.False(Get<Button>(w, "sellRecordBt").Enabled);
            Assert.Equal(new[] { "软件未注册，请支持正版！" }, Click(w, "sellRecordBt_Click"));
            Assert.Equal(new[] { "请先选中需要进行还款操作的单据！" }, Click(w, "bt_SellRepay_Click"));
            Click(w, "sellUnpaidBt_Click");
            DataGridView orders = Pick(w, "sellRecordDGV", 0, "_CellClick");
            Assert.Equal(new[] { "admin", "张三", "6.3", "4", "-1.3", "" }, Cells(orders, 0).Skip(2));
            Assert.Equal(1, Get<DataGridView>(w, "sellDetailRecordDGV").RowCount);
            Type(w, "tb_SellRepay", "1.3");
            Click(w, "bt_SellRepay_Click");
            Edit(w, "sellRecordDGV", 0, 7, "paid");
            Edit(w, "dgv_SellRepay", 0, 7, "cash");
            Assert.Equal(new[] { "0", "paid", "1.3", "0", "cash" }, Row("SELECT b.Unpaid, SellRemarks, Repay, r.Unpaid, RepayRemarks FROM SellBill b, SellBillRepay r"));
            Assert.Equal("6", Row("SELECT MemberScore FROM MemberMessages WHERE MemberName='张三'")[0]);
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Click(w, "sellRecordDelBt_Click"));
            Assert.Equal(new[] { "2", "24", "0" }, Row("SELECT GoodsCost, GoodsStock, MemberScore FROM GoodsMessages, MemberMessages WHERE GoodsName='可乐' AND MemberName='张三'"));
            Assert.Equal("0", Row("SELECT (SELECT count(*) FROM SellBill) + (SELECT count(*) FROM SellBillDetail) + (SELECT count(*) FROM SellBillRepay)")[0]);
        }

        // Stock 24 可乐 at 2, 3 薯片 at 4. A bought line is (price, quantity); a returned sale line carries its cost.
        [Theory]
        [InlineData("buy", "plus", "可乐", "3", "6", "2.2", "30", null)]
        [InlineData("buy", "minus", "可乐", "3", "4", "1.8", "20", null)]
        [InlineData("buy", "minus", "薯片", "5", "3", "5", "0", null)]
        [InlineData("buy", "minus", "薯片", "5", "4", "4", "3", "该操作会令库存小于0，故无法进行！")]
        [InlineData("sell", "plus", "可乐", "3", "2", "2.08", "26", null)]
        public void UpDateStorageWeighsTheCostAndRefusesStockBelowZero(string buyOrSell, string plusOrMinus, string goods, string price, string quantity, string cost, string stock, string refusal)
        {
            OperationWindow w = Open();
            Tab(w, buyOrSell == "buy" ? 3 : 5);
            DataGridView lines = Get<DataGridView>(w, buyOrSell == "buy" ? "storageDetailRecordDGV" : "sellDetailRecordDGV");
            lines.Rows.Add(buyOrSell == "buy" ? new object[] { goods, price, quantity } : new object[] { goods, "9", quantity, price });
            bool done = false;
            List<string> shown = Dialogs(() => done = (bool)Call(w, "upDateStorage", lines, 1, plusOrMinus, buyOrSell, 0L));
            Assert.Equal(refusal == null, done);
            Assert.Equal(refusal == null ? new string[0] : new[] { refusal }, shown);
            Assert.Equal(new[] { cost, stock }, Row("SELECT GoodsCost, GoodsStock FROM GoodsMessages WHERE GoodsName='" + goods + "'"));
        }

        [Fact]
        public void SaleTotalsTakeTheLineAndMemberDiscounts()
        {
            OperationWindow w = Open();
            Pick(w, "sellGoodsDGV", 0, "_DoubleClick");
            Pick(w, "sellGoodsDGV", 2, "_DoubleClick");
            Edit(w, "sellInvoicesDGV", 0, 2, "3");
            string[] totals = { "sellTotalQuantityLb", "sellTotalPriceLb", "discountSellTotalPriceLb", "sellPayTb", "sellTotalCostLb" };
            Assert.Equal(new[] { "4.0", "15.9", "15.9", "15.9", "10.0" }, totals.Select(l => Text(w, l)));
            Type(w, "sellMemberNameTB", "13800000002");
            Assert.Equal(new[] { "0.95", "15.1" }, new[] { Text(w, "MemberDiscountTb"), Text(w, "discountSellTotalPriceLb") });
            Type(w, "sellMemberNameTB", "138");
            Assert.Equal("1", Text(w, "MemberDiscountTb"));
            Type(w, "MemberDiscountTb", "0.8");
            Assert.Equal("12.7", Text(w, "discountSellTotalPriceLb"));
            Type(w, "MemberDiscountTb", "x");
            Assert.Equal(new[] { "1", "15.9" }, new[] { Text(w, "MemberDiscountTb"), Text(w, "discountSellTotalPriceLb") });
        }

        [Fact]
        public void PaymentAndRepaymentGiveTheUnpaidSums()
        {
            OperationWindow w = Open();
            Pick(w, "sellGoodsDGV", 0, "_DoubleClick");
            Type(w, "sellPayTb", "2");
            Assert.Equal("-1.5", Text(w, "sellUnpaidLb"));
            Type(w, "sellPayTb", "two");
            Assert.Equal(new[] { "0", "-3.5" }, new[] { Text(w, "sellPayTb"), Text(w, "sellUnpaidLb") });
            StockInThenRecords(w);
            Pick(w, "storageRecordDGV", 0, "_CellClick");
            Type(w, "tb_StorageRepay", "1.25");
            Assert.Equal("-1.8", Text(w, "lb_StorageUnpayStill"));
            Type(w, "tb_StorageRepay", "x");
            Assert.Equal(new[] { "0", "-3" }, new[] { Text(w, "tb_StorageRepay"), Text(w, "lb_StorageUnpayStill") });
        }

        [Fact]
        public void UpDateScoreAddsAndTakesBackButNotBelowZero()
        {
            OperationWindow w = Open();
            Assert.True((bool)Call(w, "upDateScore", "李四", 15));
            Assert.True((bool)Call(w, "upDateScore", "张三", -20));
            Assert.True((bool)Call(w, "upDateScore", "王五", 5));
            Assert.Equal(new[] { "张三 0", "李四 15" }, Query("SELECT MemberName, MemberScore FROM MemberMessages").Select(r => string.Join(" ", r)));
        }

        [Fact]
        public void SaleBeyondStockIsRefusedAndGoodsWithoutStockCannotBeAdded()
        {
            OperationWindow w = Open();
            Pick(w, "sellGoodsDGV", 2, "_DoubleClick");
            Edit(w, "sellInvoicesDGV", 0, 2, "4");
            Assert.Equal(new[] { "该操作会令库存小于0，故无法进行！" }, Click(w, "sellSaveBt_Click"));
            Assert.Empty(Query("SELECT * FROM SellBill"));
            Edit(w, "sellInvoicesDGV", 0, 2, "3");
            Assert.Equal(new[] { "保存成功" }, Click(w, "sellSaveBt_Click"));
            Assert.Equal(new[] { "该产品没有库存，无法销售！" }, Dialogs(() => Pick(w, "sellGoodsDGV", 2, "_DoubleClick")));
            Assert.Equal(1, Get<DataGridView>(w, "sellInvoicesDGV").RowCount);
        }

        // Typed into the grid: added lines open their price and quantity, the blank row does not, and a
        // non-number reaches the program's own check.
        [Theory]
        [InlineData(2, "storageInvoicesDGV", "storageGoodsDGV")]
        [InlineData(4, "sellInvoicesDGV", "sellGoodsDGV")]
        public void TypingANonNumberIntoAnAddedLineIsRefused(int tab, string lines, string goods)
        {
            OperationWindow w = Open();
            Tab(w, tab);
            Pick(w, goods, 0, "_DoubleClick");
            DataGridView g = Get<DataGridView>(w, lines);
            g.CurrentCell = g.Rows[1].Cells[2];
            Assert.False(g.BeginEdit(true));
            g.CurrentCell = g.Rows[0].Cells[2];
            Assert.True(g.BeginEdit(true));
            g.EditingControl.Text = "abc";
            Assert.Equal(new[] { "请输入有效数值！" }, Dialogs(() => g.EndEdit()));
            Assert.Equal("0", Convert.ToString(g.Rows[0].Cells[2].Value));
        }
    }
}
