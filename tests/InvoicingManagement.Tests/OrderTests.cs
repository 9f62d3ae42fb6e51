/*
 * Runs stock-in, sales and both record tabs through their event handlers and grid edits, then
 * checks the rows in the bill, detail and repayment tables and in GoodsMessages and
 * MemberMessages. The worked numbers rest on the seed: 可乐 24 in stock at cost 2, price 3.5,
 * discount 1; 矿泉水 48 at cost 1; 薯片 3 at cost 4, price 6, discount 0.9; 张三 with discount 0.9.
 * Unpaid is payment minus total, so money still owed is negative. The private methods
 * upDateStorage and upDateScore are called by name through Call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    /// <summary>Stock-in, sale and their records, run as a user's clicks and edits fire them.</summary>
    public class OrderTests : ProgramTest
    {
        private const string BelowZero = "该操作会令库存小于0，故无法进行！";
        /// <summary>
        /// Read once, in the yyyy-MM-dd form the bills store.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        private static void PressEnter(OperationWindow window, string box)
        {
            // Calls the KeyUp handler by name with a null sender and an Enter key; that is what
            // makes a typed barcode add its goods as a line.
            Call(window, box + "_KeyUp", null, new KeyEventArgs(Keys.Enter));
        }

        private static IEnumerable<string> Texts(OperationWindow window, params string[] controls)
        {
            return controls.Select(control => TextOf(window, control));
        }

        private static string[] CostAndStock(string goods)
        {
            return Query("SELECT GoodsCost, GoodsStock FROM GoodsMessages WHERE GoodsName='" + goods + "'").Single();
        }

        private static string Score(string member)
        {
            return Query("SELECT MemberScore FROM MemberMessages WHERE MemberName='" + member + "'").Single()[0];
        }

        /// <summary>Each row of a query, its values joined by spaces.</summary>
        private static IEnumerable<string> Lines(string sql)
        {
            // Values come back as stored text, e.g. "可乐 2 22" for name, cost and stock.
            return Query(sql).Select(row => string.Join(" ", row));
        }

        /// <summary>A stock-in of 2 可乐 at 2, paid 1; then the 入库记录 tab.</summary>
        private static void StockInThenRecords(OperationWindow window)
        {
            ClickTab(window, "入库");
            // The total is 2 × 2 = 4, so after paying 1 the bill starts 1 − 4 = -3 unpaid.
            DoubleClick(window, "storageGoodsDGV", 0, 0);
            SetText(window, "storagePayTB", "1");
            Assert.Equal(new[] { "保存成功" }, Click(window, "storageSaveBt_Click"));
            ClickTab(window, "入库记录");
        }

        [Fact]
        public void StockInRaisesStockSetsTheAverageCostAndRecordsTheOrder()
        {
            OperationWindow window = Open();
            ClickTab(window, "入库");
            SetText(window, "storageGoodsSearchTb", "6901234567892");
            PressEnter(window, "storageGoodsSearchTb");
            DoubleClick(window, "storageGoodsDGV", 0, 0);
            DataGridView lines = Get<DataGridView>(window, "storageInvoicesDGV");
            Assert.Empty(Type(lines, 1, 1, "3"));
            lines.CurrentCell = lines.Rows[0].Cells[0];
            Click(window, "invoicesDeleteBt_Click");
            Assert.Equal(new[] { "可乐", "3", "2", "6" }, Shown(lines)[0]);
            // 2 at cost 3 is 6; paying 5 then leaves 5 − 6 = -1.
            Assert.Equal("6.0", TextOf(window, "storageTotalPriceLb"));
            SetText(window, "storagePayTB", "5");
            Assert.Equal("-1.0", TextOf(window, "storageUnpaidLb"));
            Assert.Equal(new[] { "保存成功" }, Click(window, "storageSaveBt_Click"));
            // The cost is weighed by stock: (24 × 2 + 2 × 3) / 26 = 2.077, stored as 2.08, with
            // stock 26.
            Assert.Equal(new[] { "2.08", "26" }, CostAndStock("可乐"));
            Assert.Equal(new[] { Today, "admin", "饮料批发", "6", "-1" }, Query("SELECT OrderDate, Recorder, Supplier, TotalAmount, Unpaid FROM StorageBill").Single());
            Assert.Equal(new[] { "可乐", "3", "2" }, Query("SELECT GoodsName, GoodsCost, GoodsQuantity FROM StorageBillDetail").Single());
            // Only the blank new row is left, so the lines are cleared after saving.
            Assert.Equal(1, lines.RowCount);
        }

        [Fact]
        public void SaleLowersStockRecordsTheOrderAndRaisesTheMembersScore()
        {
            OperationWindow window = Open();
            // Naming the member fills in that member's discount, 0.9.
            SetText(window, "sellMemberNameTB", "张三");
            Assert.Equal("0.9", TextOf(window, "MemberDiscountTb"));
            DoubleClick(window, "sellGoodsDGV", 0, 0);
            SetText(window, "sellGoodsSearchTb", "6901234567892");
            PressEnter(window, "sellGoodsSearchTb");
            DataGridView lines = Get<DataGridView>(window, "sellInvoicesDGV");
            Assert.Empty(Type(lines, 1, 2, "3"));
            DoubleClick(window, "sellGoodsDGV", 1);
            lines.CurrentCell = lines.Rows[2].Cells[0];
            Click(window, "sellDeleteBt_Click");
            // Quantity 2 + 3 = 5; price 2 × 3.5 + 3 × 6 × 0.9 = 23.2; with the member's 0.9 this
            // is 20.88, shown as 20.9; cost 2 × 2 + 3 × 4 = 16.
            Assert.Equal(new[] { "5.0", "23.2", "20.9", "16.0" }, Texts(window, "sellTotalQuantityLb", "sellTotalPriceLb", "discountSellTotalPriceLb", "sellTotalCostLb"));
            SetText(window, "sellPayTb", "15");
            // Paying 15 leaves 15 − 20.9 = -5.9 unpaid.
            Assert.Equal(new[] { "保存成功" }, Click(window, "sellSaveBt_Click"));
            Assert.Equal(new[] { Today, "张三", "20.9", "16", "-5.9" }, Query("SELECT OrderDate, Member, TotalAmount, TotalCost, Unpaid FROM SellBill").Single());
            Assert.Equal(new[] { "可乐 2 2 3.5 1 0.9", "薯片 4 3 6 0.9 0.9" }, Lines("SELECT GoodsName, GoodsCost, GoodsQuantity, GoodsPrice, GoodsDiscount, MemberDiscount FROM SellBillDetail ORDER BY GoodsName"));
            Assert.Equal(new[] { "可乐 2 22", "矿泉水 1 48", "薯片 4 0" }, Lines("SELECT GoodsName, GoodsCost, GoodsStock FROM GoodsMessages"));
            // The score rises by 20, the whole part of the 20.9 total.
            Assert.Equal("20", Score("张三"));
        }

        [Fact]
        public void StockInRecordsListRepayEditSearchAndDeleteTakesTheStockBack()
        {
            OperationWindow window = Open();
            StockInThenRecords(window);
            Assert.Equal(new[] { "请先选中需要进行还款操作的单据！" }, Click(window, "bt_StorageRepay_Click"));
            CellClick(window, "storageRecordDGV", 0);
            Assert.Equal(new[] { "可乐", "2", "2" }, Shown(Get<DataGridView>(window, "storageDetailRecordDGV"))[0].Take(3));
            SetText(window, "tb_StorageRepay", "2");
            // -3 + 2 repaid leaves -1.
            Assert.Equal("-1", TextOf(window, "lb_StorageUnpayStill"));
            Click(window, "bt_StorageRepay_Click");
            Assert.Equal(new[] { "2", "-1" }, Query("SELECT Repay, Unpaid FROM StorageBillRepay").Single());
            DataGridView orders = Get<DataGridView>(window, "storageRecordDGV");
            Assert.Empty(Type(orders, 0, 6, "paid"));
            Assert.Empty(Type(Get<DataGridView>(window, "dgv_StorageRepay"), 0, 7, "cash"));
            Assert.Equal(new[] { "-1", "paid", "cash" }, Query("SELECT bill.Unpaid, StorageRemarks, RepayRemarks FROM StorageBill bill, StorageBillRepay repay").Single());
            SetText(window, "tb_MemberStorageRecord", "零食");
            // 零食 matches no order of the supplier 饮料批发; 饮料 does.
            Click(window, "storageRecordBt_Click");
            Assert.Equal(0, orders.RowCount);
            SetText(window, "tb_MemberStorageRecord", "饮料");
            Click(window, "storageRecordBt_Click");
            Assert.Equal("入库总额：4 未付款：-1", TextOf(window, "lb_StorageTotal") + " " + TextOf(window, "lb_StorageUnpaidSum"));
            Click(window, "storageUnpaidBt_Click");
            Assert.Equal(1, orders.RowCount);
            CellClick(window, "storageRecordDGV", 0);
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Click(window, "storageRecordDelBt_Click"));
            // Deleting reverses the stock-in: stock 26 − 2 = 24, and cost (52 − 2 × 2) / 24 = 2.
            Assert.Equal(new[] { "2", "24" }, CostAndStock("可乐"));
            // The bill, its lines and its repayments are all removed.
            Assert.Equal("0", Query("SELECT (SELECT count(*) FROM StorageBill) + (SELECT count(*) FROM StorageBillDetail) + (SELECT count(*) FROM StorageBillRepay)").Single()[0]);
        }

        [Fact]
        public void SalesRecordsUnpaidListRepayEditAndDeleteTakesStockAndScoreBack()
        {
            // A sale of 2 可乐 to 张三 (discount 0.9), paid 5.
            OperationWindow window = Open();
            SetText(window, "sellMemberNameTB", "张三");
            DoubleClick(window, "sellGoodsDGV", 0, 0);
            SetText(window, "sellPayTb", "5");
            Assert.Equal(new[] { "保存成功" }, Click(window, "sellSaveBt_Click"));
            ClickTab(window, "销售记录");

            // Unregistered, the button is disabled, and its handler, called anyway, refuses.
            Assert.False(Get<Button>(window, "sellRecordBt").Enabled);
            Assert.Equal(new[] { "软件未注册，请支持正版！" }, Click(window, "sellRecordBt_Click"));
            Assert.Equal(new[] { "请先选中需要进行还款操作的单据！" }, Click(window, "bt_SellRepay_Click"));
            Click(window, "sellUnpaidBt_Click");
            CellClick(window, "sellRecordDGV", 0);
            DataGridView orders = Get<DataGridView>(window, "sellRecordDGV");
            // 2 × 3.5 × 0.9 = 6.3, cost 2 × 2 = 4, and 5 − 6.3 = -1.3; the compared cells start at
            // column 2.
            Assert.Equal(new[] { "admin", "张三", "6.3", "4", "-1.3", "" }, Shown(orders)[0].Skip(2));
            Assert.Equal(1, Get<DataGridView>(window, "sellDetailRecordDGV").RowCount);
            SetText(window, "tb_SellRepay", "1.3");
            // Repaying 1.3 brings both the bill and the repayment row to 0 unpaid.
            Click(window, "bt_SellRepay_Click");
            Assert.Empty(Type(orders, 0, 7, "paid"));
            Assert.Empty(Type(Get<DataGridView>(window, "dgv_SellRepay"), 0, 7, "cash"));
            Assert.Equal(new[] { "0", "paid", "1.3", "0", "cash" }, Query("SELECT bill.Unpaid, SellRemarks, Repay, repay.Unpaid, RepayRemarks FROM SellBill bill, SellBillRepay repay").Single());
            // 6 is the whole part of 6.3.
            Assert.Equal("6", Score("张三"));
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Click(window, "sellRecordDelBt_Click"));
            // Deleting the sale returns the 2 可乐 to stock and takes the 6 points back.
            Assert.Equal(new[] { "2", "24" }, CostAndStock("可乐"));
            Assert.Equal("0", Score("张三"));
            Assert.Equal("0", Query("SELECT (SELECT count(*) FROM SellBill) + (SELECT count(*) FROM SellBillDetail) + (SELECT count(*) FROM SellBillRepay)").Single()[0]);
        }

        // Stock 24 可乐 at 2, 3 薯片 at 4. A bought line is (price, quantity); a returned sale line carries its cost.
        // A purchase adding stock is weighed in the stock-in test above.
        [Theory]
        [InlineData("buy", "minus", "可乐", "3", "4", "1.8", "20", null)]
        [InlineData("buy", "minus", "薯片", "5", "3", "5", "0", null)]
        [InlineData("buy", "minus", "薯片", "5", "4", "4", "3", BelowZero)]
        [InlineData("sell", "plus", "可乐", "3", "2", "2.08", "26", null)]
        public void UpDateStorageWeighsTheCostAndRefusesStockBelowZero(string buyOrSell, string plusOrMinus, string goods, string price, string quantity, string cost, string stock, string refusal)
        {
            OperationWindow window = Open();
            ClickTab(window, buyOrSell == "buy" ? "入库记录" : "销售记录");
            DataGridView lines = Get<DataGridView>(window, buyOrSell == "buy" ? "storageDetailRecordDGV" : "sellDetailRecordDGV");
            // Minus takes a line out at its price: 可乐 (24 × 2 − 4 × 3) / 20 = 1.8. 薯片 3 − 3 leaves
            // 0, and the expected cost is then the line's 5. 3 − 4 would go below 0, so nothing
            // changes. Plus, for a sale line, adds 2 可乐 back at their cost 3: (48 + 6) / 26 =
            // 2.08.
            lines.Rows.Add(buyOrSell == "buy" ? new object[] { goods, price, quantity } : new object[] { goods, "9", quantity, price });
            bool done = false;
            // Dialogs collects the messages shown during the call; Call hands back the method's
            // bool, which is false on a refusal.
            List<string> shown = Dialogs(() => done = (bool)Call(window, "upDateStorage", lines, 1, plusOrMinus, buyOrSell, 0L));
            Assert.Equal(refusal == null, done);
            Assert.Equal(refusal == null ? new string[0] : new[] { refusal }, shown);
            Assert.Equal(new[] { cost, stock }, CostAndStock(goods));
        }

        [Fact]
        public void SaleTotalsTakeTheLineAndMemberDiscounts()
        {
            OperationWindow window = Open();
            DoubleClick(window, "sellGoodsDGV", 0, 2);
            Type(Get<DataGridView>(window, "sellInvoicesDGV"), 0, 2, "3");
            // 3 可乐 at 3.5 is 10.5 and 1 薯片 at 6 × 0.9 is 5.4, together 15.9. With no member, the
            // discount is 1 and the payment box follows the total. Cost is 3 × 2 + 4 = 10.
            Assert.Equal(new[] { "4.0", "15.9", "15.9", "15.9", "10.0" }, Texts(window, "sellTotalQuantityLb", "sellTotalPriceLb", "discountSellTotalPriceLb", "sellPayTb", "sellTotalCostLb"));
            SetText(window, "sellMemberNameTB", "13800000002");
            // The full phone number finds 李四: 15.9 × 0.95 = 15.105, shown as 15.1.
            Assert.Equal(new[] { "0.95", "15.1" }, Texts(window, "MemberDiscountTb", "discountSellTotalPriceLb"));
            SetText(window, "sellMemberNameTB", "138");
            // A partial number finds nobody, so the discount goes back to 1.
            Assert.Equal("1", TextOf(window, "MemberDiscountTb"));
            SetText(window, "MemberDiscountTb", "0.8");
            // 15.9 × 0.8 = 12.72, shown as 12.7.
            Assert.Equal("12.7", TextOf(window, "discountSellTotalPriceLb"));
            SetText(window, "MemberDiscountTb", "x");
            // A non-number discount is reset to 1, and the total comes back undiscounted.
            Assert.Equal(new[] { "1", "15.9" }, Texts(window, "MemberDiscountTb", "discountSellTotalPriceLb"));
        }

        [Fact]
        public void PaymentAndRepaymentGiveTheUnpaidSums()
        {
            OperationWindow window = Open();
            DoubleClick(window, "sellGoodsDGV", 0);
            SetText(window, "sellPayTb", "2");
            // One 可乐 at 3.5 paid with 2 leaves -1.5.
            Assert.Equal("-1.5", TextOf(window, "sellUnpaidLb"));
            SetText(window, "sellPayTb", "two");
            // A non-number payment is reset to 0, leaving the whole -3.5 unpaid.
            Assert.Equal(new[] { "0", "-3.5" }, Texts(window, "sellPayTb", "sellUnpaidLb"));
            StockInThenRecords(window);
            CellClick(window, "storageRecordDGV", 0);
            SetText(window, "tb_StorageRepay", "1.25");
            // -3 + 1.25 = -1.75, shown to one decimal as -1.8.
            Assert.Equal("-1.8", TextOf(window, "lb_StorageUnpayStill"));
            SetText(window, "tb_StorageRepay", "x");
            Assert.Equal(new[] { "0", "-3" }, Texts(window, "tb_StorageRepay", "lb_StorageUnpayStill"));
        }

        [Fact]
        public void UpDateScoreAddsAndTakesBackButNotBelowZero()
        {
            OperationWindow window = Open();
            Assert.True((bool)Call(window, "upDateScore", "李四", 15));
            Assert.True((bool)Call(window, "upDateScore", "张三", -20));
            Assert.True((bool)Call(window, "upDateScore", "王五", 5));
            // 张三 is held at 0 instead of going to -20; 王五, not a member, gets no row, yet the call
            // still gives true.
            Assert.Equal(new[] { "张三 0", "李四 15" }, Lines("SELECT MemberName, MemberScore FROM MemberMessages"));
        }

        [Fact]
        public void SaleBeyondStockIsRefusedAndGoodsWithoutStockCannotBeAdded()
        {
            OperationWindow window = Open();
            DoubleClick(window, "sellGoodsDGV", 2);
            DataGridView lines = Get<DataGridView>(window, "sellInvoicesDGV");
            Type(lines, 0, 2, "4");
            // Selling 4 of the 3 薯片 in stock is refused, and no bill is written.
            Assert.Equal(new[] { BelowZero }, Click(window, "sellSaveBt_Click"));
            Assert.Empty(Query("SELECT * FROM SellBill"));
            Type(lines, 0, 2, "3");
            Assert.Equal(new[] { "保存成功" }, Click(window, "sellSaveBt_Click"));
            // Stock is now 0, so the goods cannot be added again, and only the blank row remains.
            Assert.Equal(new[] { "该产品没有库存，无法销售！" }, Dialogs(() => DoubleClick(window, "sellGoodsDGV", 2)));
            Assert.Equal(1, lines.RowCount);
        }

        // Typed into the grid: added lines open their price and quantity, the blank row does not, and a
        // non-number reaches the program's own check.
        [Theory]
        [InlineData("入库", "storageInvoicesDGV", "storageGoodsDGV")]
        [InlineData("销售", "sellInvoicesDGV", "sellGoodsDGV")]
        public void TypingANonNumberIntoAnAddedLineIsRefused(string tab, string lines, string goods)
        {
            OperationWindow window = Open();
            ClickTab(window, tab);
            DoubleClick(window, goods, 0);
            DataGridView grid = Get<DataGridView>(window, lines);
            grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[2];
            // The blank new row does not open for editing.
            Assert.False(grid.BeginEdit(true));
            Assert.Equal(new[] { "请输入有效数值！" }, Type(grid, 0, 2, "abc"));
            // The refused text leaves 0 in the cell.
            Assert.Equal("0", Convert.ToString(grid.Rows[0].Cells[2].Value));
        }
    }
}
