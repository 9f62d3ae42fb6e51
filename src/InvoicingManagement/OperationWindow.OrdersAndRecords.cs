/*
 * Event handlers for a form's purchase (stock-in) and sales pages build invoices in grids, write
 * them to a password-opened SQLite database and browse, repay and delete saved bills. Saving first
 * hands the invoice grid to upDateStorage with a direction ("plus" for purchases, "minus" for
 * sales) and a timestamp, and only if that succeeds inserts the bill header, using the same
 * timestamp as OrderNumber. Record pages load bills into a record grid; clicking a bill fills its
 * detail and repayment grids, which the repay and delete buttons then rely on. Unpaid amounts are
 * stored as negatives that repayments move toward zero, which is why the unpaid filters use Unpaid
 * < 0. Each database step opens its own SQLite connection and closes it before the grids are
 * reloaded through showMessages.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SQLiteNamespace;
using hangNamespace;
using System.Management;

using NPOI.SS.UserModel;

using NPOI.SS.Formula.Eval;

using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;

namespace InvoicingManagement
{
    //入库Invoice
    public partial class OperationWindow : Form
    {
        //入库保存按钮
        private void storageSaveBt_Click(object sender, EventArgs e)
        {
            // A 14-digit number read from the current time down to the second; it becomes the
            // bill's OrderNumber and is also handed to upDateStorage.
            Int64 timestamp = Int64.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            // The last grid row is the empty new-entry row, so it is left out of the count of
            // invoice lines.
            Int32 rowCount = storageInvoicesDGV.RowCount - 1;
            // Nothing is saved unless the quantity total is above zero and at least one real line
            // exists.
            if (decimal.Parse(storageTotalQuantityLb.Text) > 0 && rowCount > 0)
            {
                // Stock is updated before the bill header is inserted, so a failed stock update
                // leaves no StorageBill row behind.
                if (upDateStorage(storageInvoicesDGV, rowCount, "plus","buy",timestamp))
                {
                    SQLite sqlite = new SQLite(dbPath, dbPwd);
                    sqlite.OpenConnection();

                    bool insertTabStorageBillFlag = false;
                   
                    // OrderNumber is written unquoted as a number, while free text fields go
                    // through EscapeSqlText and the totals are parsed from the labels first.
                    string insert_tab_StorageBill = String.Format("INSERT INTO StorageBill(OrderNumber, OrderDate, Recorder, Supplier, TotalAmount, Unpaid, StorageRemarks) VALUES({0},'{1}','{2}','{3}','{4}','{5}','{6}')",
                        timestamp,storageDTP.Text,EscapeSqlText(hang.userNameStr),EscapeSqlText(storageSupplierNameTB.Text),decimal.Parse(storageTotalPriceLb.Text),decimal.Parse(storageUnpaidLb.Text),EscapeSqlText(storageRemarksTB.Text));
                    //将入库单基础信息写入到StorageBill表
                    insertTabStorageBillFlag = sqlite.updateData(insert_tab_StorageBill);
                  
                    sqlite.CloseConnection();
                    // The form is reset only when the insert reported success; on failure the
                    // invoice stays on screen for another try.
                    if (insertTabStorageBillFlag)
                    {
                        MessageBox.Show("保存成功");
                        storageInvoicesDGV.Rows.Clear();
                        storageTotalQuantityLb.Text = "0";
                        storageTotalPriceLb.Text = "0";
                        storagePayTB.Text = "";
                        storageUnpaidLb.Text = "0";
                        storageSupplierNameTB.Text = "";
                        storageRemarksTB.Text = "";
                    }
                    // Runs whether or not the insert succeeded, so the goods list shows stock
                    // after upDateStorage either way.
                    showMessages(storageGoodsDGV, "SELECT GoodsName, GoodsCost, GoodsStock, GoodsSupplier FROM GoodsMessages", 4);

                }
            }
        }
        

        //invoices删除行按钮
        private void invoicesDeleteBt_Click(object sender, EventArgs e)
        {
            // RowCount includes the new-entry row, so a count of 1 means no invoice lines exist.
            if (storageInvoicesDGV.RowCount > 1)
            {
                try
                {
                    // Removing the uncommitted new-entry row throws, which the catch turns into a
                    // message.
                    storageInvoicesDGV.Rows.Remove(storageInvoicesDGV.CurrentRow);
                }
                catch
                {
                    MessageBox.Show("空行删不了的，亲！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            else
            {
                MessageBox.Show("未有选择入库的商品", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            // Totals are recalculated after every attempt, successful or not; the purchase page
            // passes null where the sales page passes its discounted-total label.
            controlsTotalAmount(storageInvoicesDGV, storageTotalQuantityLb, storageTotalPriceLb, storagePayTB, null);
        }

        //入库记录表发生变化, 事件响应
        private void storageRecordDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Saves an edited remark straight back to StorageBill; column 6 holds the remark and
            // column 0 the OrderNumber of the edited row.
            SQLite sqlite = new SQLite(dbPath, dbPwd);
            sqlite.OpenConnection();
            sqlite.updateData(string.Format("UPDATE StorageBill SET StorageRemarks='{0}' WHERE OrderNumber = {1}",
                EscapeSqlText(storageRecordDGV.CurrentRow.Cells[6].Value), storageRecordDGV.CurrentRow.Cells[0].Value));
            sqlite.CloseConnection();
        }

        /// <summary>
        /// Saves an edited repayment remark; column 7 is RepayRemarks and column 0 the RepayID key.
        /// </summary>
        private void dgv_StorageRepay_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            SQLite sqlite = new SQLite(dbPath, dbPwd);
            sqlite.OpenConnection();
            sqlite.updateData(string.Format("UPDATE StorageBillRepay SET RepayRemarks='{0}' WHERE RepayID = {1}",
                EscapeSqlText(dgv_StorageRepay.CurrentRow.Cells[7].Value), dgv_StorageRepay.CurrentRow.Cells[0].Value));
            sqlite.CloseConnection();
        }



        //商品入库 还款
        private void bt_StorageRepay_Click(object sender, EventArgs e)
        {
            // The detail grid is filled only by clicking a bill, so a non-empty detail grid stands
            // in for a selected bill.
            int rowCount = storageDetailRecordDGV.RowCount;
            if (rowCount > 0)
            {
                string orderNum = storageRecordDGV.CurrentRow.Cells[0].Value.ToString();
                SQLite sqlite = new SQLite(dbPath, dbPwd);
                sqlite.OpenConnection();
                //更新入库账单表 账单状态
                sqlite.updateData(string.Format("UPDATE StorageBill SET Unpaid='{0}' WHERE OrderNumber = {1}",
                    lb_StorageUnpayStill.Text, orderNum));
                //添加 还款记录
                sqlite.updateData(string.Format(
                    "INSERT INTO StorageBillRepay(OrderNumber, RepayDate, Recorder, Supplier, Repay, Unpaid) VALUES('{0}','{1}','{2}','{3}','{4}','{5}')",
                    orderNum, dtp_StorageRepay.Text, EscapeSqlText(hang.userNameStr), EscapeSqlText(storageRecordDGV.CurrentRow.Cells[3].Value),
                    EscapeSqlText(tb_StorageRepay.Text), lb_StorageUnpayStill.Text));

                // The record grid cell is updated so that the labels reset below read the new
                // unpaid figure without re-querying.
                storageRecordDGV.CurrentRow.Cells[5].Value = lb_StorageUnpayStill.Text;
                // The connection is closed before showMessages reloads the repayment history,
                // which then includes the row just inserted.
                sqlite.CloseConnection();
                showMessages(dgv_StorageRepay, string.Format(
                    "SELECT RepayID, OrderNumber, RepayDate, Recorder, Supplier, Repay, Unpaid, RepayRemarks  FROM StorageBillRepay WHERE OrderNumber = '{0}'",
                    orderNum), 8);
                //还款完后， 将原始未支付 设置为还款后未支付
                tb_StorageRepay.Text = "0";
                // The remaining balance becomes the new starting balance, so a second repayment
                // continues from it; these lines must run after the cell update above.
                lb_StorageUnpay.Text = storageRecordDGV.CurrentRow.Cells[5].Value.ToString();
                lb_StorageUnpayStill.Text = storageRecordDGV.CurrentRow.Cells[5].Value.ToString();
            }
            else
                MessageBox.Show("请先选中需要进行还款操作的单据！", "注意:", MessageBoxButtons.OK,
                    MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
        }



        //入库账单记录 行点击事件
        private void storageRecordDGV_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column 0 of the clicked bill row is its OrderNumber, the key used for both detail
            // and repayment queries.
            string orderNum = storageRecordDGV.CurrentRow.Cells[0].Value.ToString();
            //账单详情
            showMessages(storageDetailRecordDGV, string.Format("SELECT GoodsName, GoodsCost, GoodsQuantity, OrderNumber FROM StorageBillDetail WHERE OrderNumber = '{0}'", orderNum), 4);
            //还款记录
            showMessages(dgv_StorageRepay, string.Format(
                        "SELECT RepayID, OrderNumber, RepayDate, Recorder, Supplier, Repay, Unpaid, RepayRemarks  FROM StorageBillRepay WHERE OrderNumber = '{0}'", orderNum), 8);
            // Both the starting and the remaining balance start at the bill's stored Unpaid
            // (column 5), and the repayment box is emptied.
            lb_StorageUnpay.Text = storageRecordDGV.CurrentRow.Cells[5].Value.ToString();
            lb_StorageUnpayStill.Text = storageRecordDGV.CurrentRow.Cells[5].Value.ToString();
            lb_StorageUnpayStill.ForeColor = Color.Black;
            tb_StorageRepay.Text = "";
        }


        //入库账单记录删除行按钮
        private void storageRecordDelBt_Click(object sender, EventArgs e)
        {
            // Deleting a bill first reverses its stock effect and only then removes the rows of
            // all three tables.
            if (MessageBox.Show("确认要删除该行数据吗？", "删除确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                // The detail grid of the clicked bill supplies the goods lines whose stock is
                // reversed; with no bill clicked it is empty and the delete is refused.
                int rowCount = storageDetailRecordDGV.RowCount;
                if (rowCount > 0)
                {
                    // A purchase added stock with "plus", so "minus" takes the same quantities
                    // back out; 0 is passed where saving passes the timestamp.
                    if (upDateStorage(storageDetailRecordDGV, rowCount, "minus", "buy", 0))
                    {
                        // Column indexes give where OrderNumber sits in each grid: 0 in the bill
                        // list, 3 in the details, 1 in the repayments.
                        DeleteSelected(storageRecordDGV, "StorageBill", "OrderNumber", 0, false, true);
                        DeleteSelected(storageDetailRecordDGV, "StorageBillDetail", "OrderNumber", 3, false, false);
                        DeleteSelected(dgv_StorageRepay, "StorageBillRepay", "OrderNumber", 1, false, false);
                    }
                }
                else
                {
                    MessageBox.Show("请先选中需要删除的行！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
        }


        //入库账单记录--未付款  按钮事件
        private void storageUnpaidBt_Click(object sender, EventArgs e)
        {
            // An empty supplier box lists every unpaid bill up to the chosen date; otherwise the
            // supplier name is matched as a substring.
            string supplierName = tb_MemberStorageRecord.Text.Trim();
            //供应商为空
            if (supplierName == "")
            {
                //显示底部账单 查询结果的入库账单
                showMessages(storageRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Supplier, TotalAmount, Unpaid, StorageRemarks FROM StorageBill WHERE Unpaid<0 AND OrderDate <= '{0}'", storageUnpaidDTP.Text), 7);
            }
            else
            {
                //显示配件底部账单 查询结果的入库账单
                showMessages(storageRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Supplier, TotalAmount, Unpaid, StorageRemarks FROM StorageBill WHERE Unpaid<0 AND OrderDate <= '{0}' AND Supplier LIKE '%{1}%'", storageUnpaidDTP.Text, EscapeSqlText(supplierName)), 7);
            }
            // The detail grid is cleared because it belonged to the previously clicked bill, which
            // may not be in the new list.
            storageDetailRecordDGV.Rows.Clear();
        }

        //入库账单记录--查询按钮
        private void storageRecordBt_Click(object sender, EventArgs e)
        {
            // Lists bills between the two picker dates, newest first, optionally filtered by a
            // supplier substring.
            string supplierName = tb_MemberStorageRecord.Text.Trim();
            //供应商为空
            if (supplierName == "")
            {
                //显示底部账单 查询结果的入库账单
                showMessages(storageRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Supplier, TotalAmount, Unpaid, StorageRemarks FROM StorageBill WHERE OrderDate BETWEEN '{0}' AND '{1}' ORDER BY OrderDate DESC, OrderNumber DESC", storageRecordStartDTP.Text, storageRecordEndDTP.Text), 7);
            }
            else
            {
                //显示配件底部账单 查询结果的入库账单
                showMessages(storageRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Supplier, TotalAmount, Unpaid, StorageRemarks FROM StorageBill WHERE OrderDate BETWEEN '{0}' AND '{1}' AND Supplier LIKE '%{2}%' ORDER BY OrderDate DESC, OrderNumber DESC", storageRecordStartDTP.Text, storageRecordEndDTP.Text, EscapeSqlText(supplierName)), 7);
            }
            // Clearing the details also disables repay and delete until another bill is clicked.
            storageDetailRecordDGV.Rows.Clear();

            //统计账单总额
            decimal storageTotalAmount = 0, storageAmountUnpaid = 0;
            // Sums TotalAmount (column 4) and Unpaid (column 5) over every listed row; since
            // unpaid amounts are negative the unpaid sum is too, e.g. bills of 100 and 50 with
            // unpaid -30 and 0 give 150 and -30.
            for (int i = 0; i < storageRecordDGV.RowCount; i++)
            {
                storageTotalAmount += decimal.Parse(storageRecordDGV.Rows[i].Cells[4].Value.ToString());
                storageAmountUnpaid += decimal.Parse(storageRecordDGV.Rows[i].Cells[5].Value.ToString());
            }
            lb_StorageTotal.Text = "入库总额：" + storageTotalAmount.ToString();
            lb_StorageUnpaidSum.Text = "未付款：" + storageAmountUnpaid.ToString();
        }



        /// <summary>
        /// Recomputes the remaining balance while a repayment is typed: stored unpaid plus
        /// repayment, rounded to one decimal.
        /// </summary>
        private void tb_StorageRepay_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Example: unpaid -100 and a repayment of 35.25 give -64.75, which Math.Round on a
                // decimal takes to -64.8 (midpoint to even).
                decimal still = Math.Round((decimal.Parse(lb_StorageUnpay.Text) + decimal.Parse(tb_StorageRepay.Text)), 1);
                lb_StorageUnpayStill.Text = still.ToString();
                // Red flags any balance still open, including an overpayment that pushes it above
                // zero.
                if (still != 0)
                {
                    lb_StorageUnpayStill.ForeColor = Color.Red;
                }
                else
                {
                    lb_StorageUnpayStill.ForeColor = Color.Black;
                }
            }
            catch
            {
                // Any unparsable input, including an empty box, is replaced by "0", which raises
                // this handler again and then parses.
                tb_StorageRepay.Text = "0";
            }
        }


    }


    //销售 Invoice
    public partial class OperationWindow : Form
    {
         //查询输入框内容改变
        private void sellGoodsSearchTb_TextChanged(object sender, EventArgs e)
        {
            // Digit-only input (as judged by hang.IsUnsign) searches by barcode; anything else
            // searches by name, both as substrings.
            string sqlStr = "";
            string str = sellGoodsSearchTb.Text;
            if (hang.IsUnsign(str))  //条码查询
            {
                sqlStr = string.Format("SELECT GoodsName, GoodsPrice, GoodsStock, GoodsDiscount, GoodsCost FROM GoodsMessages WHERE GoodsBarcode like '%{0}%'", EscapeSqlText(str));
            }
            else//其他类型的查询
            {
                sqlStr = string.Format("SELECT GoodsName, GoodsPrice, GoodsStock, GoodsDiscount, GoodsCost FROM GoodsMessages WHERE GoodsName like '%{0}%'", EscapeSqlText(str));
            }
            // Five columns are shown: name, price, stock, discount and cost, in the order the
            // sales grid handlers read them.
            showMessages(sellGoodsDGV, sqlStr, 5);
        }

        private void sellGoodsSearchTb_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter adds the item only when the search leaves exactly one match.
            if (e.KeyCode == Keys.Enter && sellGoodsDGV.RowCount == 1)
            {
                // Both arguments are null because the double-click handler reads only the grids;
                // clearing the box afterwards searches again with an empty filter, and LIKE '%%'
                // lists all goods.
                sellGoodsDGV_DoubleClick(null, null);
                sellGoodsSearchTb.Text = "";
            }
        }

        //数据表格中，鼠标双击，执行添加数据表格中的记录到销售表格中
        private void sellGoodsDGV_DoubleClick(object sender, EventArgs e)
        {
            // Column 2 of the goods grid is stock; goods with no stock are refused, though adding
            // to an existing line does not check stock against quantity.
            if (decimal.Parse(sellGoodsDGV.CurrentRow.Cells[2].Value.ToString()) > 0)
            {
                // j is the index of the new-entry row, which is also where Rows.Add places the
                // added line.
                int j = sellInvoicesDGV.Rows.Count - 1;
                bool canAdded = true; //判断销售表单中是否已经有了这一项 ，有则将销售数量 +1， 无则新增
                // The loop stops before the new-entry row, whose cells are null, and matches lines
                // by goods name (column 0).
                for (int i = 0; i < j; i++)
                {
                    //如果需要销售的商品销售表中已存在，如果存在，则将销售数量加1
                    if (sellInvoicesDGV.Rows[i].Cells[0].Value != null && sellInvoicesDGV.Rows[i].Cells[0].Value.ToString() == sellGoodsDGV.CurrentRow.Cells[0].Value.ToString())
                    {
                        // Adds one to the quantity and recomputes amount = price × quantity ×
                        // discount and cost = quantity × unit cost; e.g. price 10, quantity 3,
                        // discount 0.9 gives 27, and unit cost 6 gives 18.
                        sellInvoicesDGV.Rows[i].Cells[2].Value = decimal.Parse(sellInvoicesDGV.Rows[i].Cells[2].Value.ToString()) + 1;
                        // Red marks a quantity raised by a repeat add.
                        sellInvoicesDGV.Rows[i].Cells[2].Style.ForeColor = Color.Red;
                        sellInvoicesDGV.Rows[i].Cells[4].Value = decimal.Parse(sellInvoicesDGV.Rows[i].Cells[1].Value.ToString()) * decimal.Parse(sellInvoicesDGV.Rows[i].Cells[2].Value.ToString()) * decimal.Parse(sellInvoicesDGV.Rows[i].Cells[3].Value.ToString());
                        sellInvoicesDGV.Rows[i].Cells[6].Value = decimal.Parse(sellInvoicesDGV.Rows[i].Cells[2].Value.ToString()) * decimal.Parse(sellInvoicesDGV.Rows[i].Cells[5].Value.ToString());
                        canAdded = false;
                        break;
                    }

                }
                //如果之前行中没有，则新增此行
                if (canAdded)
                {
                    // A new line starts at quantity 1, with price, quantity and discount editable
                    // and shaded green; the remaining cells stay computed.
                    sellInvoicesDGV.Rows.Add();
                    sellInvoicesDGV.Rows[j].Cells[0].Value = sellGoodsDGV.CurrentRow.Cells[0].Value;
                    sellInvoicesDGV.Rows[j].Cells[1].Value = sellGoodsDGV.CurrentRow.Cells[1].Value;
                    sellInvoicesDGV.Rows[j].Cells[1].ReadOnly = false;
                    sellInvoicesDGV.Rows[j].Cells[1].Style.BackColor = Color.LightGreen;

                    sellInvoicesDGV.Rows[j].Cells[2].Value = 1;
                    sellInvoicesDGV.Rows[j].Cells[2].ReadOnly = false;
                    sellInvoicesDGV.Rows[j].Cells[2].Style.BackColor = Color.LightGreen;

                    sellInvoicesDGV.Rows[j].Cells[3].Value = sellGoodsDGV.CurrentRow.Cells[3].Value;
                    sellInvoicesDGV.Rows[j].Cells[3].ReadOnly = false;
                    sellInvoicesDGV.Rows[j].Cells[3].Style.BackColor = Color.LightGreen;

                    // With quantity 1 the amount is price × discount and the cost total equals the
                    // unit cost from goods column 4.
                    sellInvoicesDGV.Rows[j].Cells[4].Value = decimal.Parse(sellInvoicesDGV.Rows[j].Cells[1].Value.ToString()) * decimal.Parse(sellInvoicesDGV.Rows[j].Cells[3].Value.ToString());
                    sellInvoicesDGV.Rows[j].Cells[5].Value = sellGoodsDGV.CurrentRow.Cells[4].Value;
                    sellInvoicesDGV.Rows[j].Cells[6].Value = decimal.Parse(sellInvoicesDGV.Rows[j].Cells[5].Value.ToString());
                }
                // Totals are recalculated after both the increment and the new-line cases.
                controlsTotalAmount(sellInvoicesDGV, sellTotalQuantityLb, sellTotalPriceLb, sellPayTb,discountSellTotalPriceLb);

            }
            else
            {
                MessageBox.Show("该产品没有库存，无法销售！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
            }
        }

        //销售操作单元格值改变事件
        private void sellInvoicesDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            //编辑单元格，输入有误时修正
            try
            {
                // Recomputes the edited line's amount and cost total from columns 1, 2, 3 and 5,
                // whichever cell was edited.
                decimal priceSum = decimal.Parse(sellInvoicesDGV.CurrentRow.Cells[1].Value.ToString()) * decimal.Parse(sellInvoicesDGV.CurrentRow.Cells[2].Value.ToString()) * decimal.Parse(sellInvoicesDGV.CurrentRow.Cells[3].Value.ToString());
                sellInvoicesDGV.CurrentRow.Cells[4].Value = priceSum;
                decimal priceCostSum = decimal.Parse(sellInvoicesDGV.CurrentRow.Cells[2].Value.ToString()) * decimal.Parse(sellInvoicesDGV.CurrentRow.Cells[5].Value.ToString());
                sellInvoicesDGV.CurrentRow.Cells[6].Value = priceCostSum ;
            }
            catch
            {
                // A non-numeric entry makes a parse throw, so the edited cell and both computed
                // cells are zeroed before totals are refreshed.
                sellInvoicesDGV.CurrentCell.Value = 0;
                MessageBox.Show("请输入有效数值！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                sellInvoicesDGV.CurrentRow.Cells[4].Value = 0;
                sellInvoicesDGV.CurrentRow.Cells[6].Value = 0;
            }
            // Totals are only refreshed when price (1), quantity (2) or discount (3) was edited.
            if (sellInvoicesDGV.CurrentCellAddress.X == 1 || sellInvoicesDGV.CurrentCellAddress.X == 2 || sellInvoicesDGV.CurrentCellAddress.X == 3)
            {
                controlsTotalAmount(sellInvoicesDGV, sellTotalQuantityLb, sellTotalPriceLb, sellPayTb, discountSellTotalPriceLb);
            }
        }



        //实收金额值变化事件
        private void sellPayTb_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Unpaid is amount paid minus the discounted total, so owing is negative: paying
                // 80 on a 100 total gives -20, and paying 100 gives 0.
                decimal amountUnpaid = Math.Round((decimal.Parse(sellPayTb.Text) - decimal.Parse(discountSellTotalPriceLb.Text)), 1);
                sellUnpaidLb.Text = amountUnpaid.ToString();
                //如果结果是非零数，则将欠款字体设置为红色字体
                if (amountUnpaid != 0)
                {
                    sellUnpaidLb.ForeColor = System.Drawing.Color.Red;
                }
                else
                {
                    sellUnpaidLb.ForeColor = System.Drawing.Color.Black;
                }
            }
            catch
            {
                // An empty or non-numeric pay box becomes "0", which raises this handler again
                // with a parsable value.
                sellPayTb.Text = "0";
            }
        }


        //会员折扣输入框内容改变
        private void MemberDiscountTb_TextChanged(object sender, EventArgs e)
        {
            // Resetting the text to "1" raises this handler once more, so totals are recalculated
            // with the full-price discount.
            if (!hang.IsNumeric(MemberDiscountTb.Text))//非数字处理, 折扣默认值按1.0(原价)处理
            {
                MemberDiscountTb.Text = "1";
            }
            controlsTotalAmount(sellInvoicesDGV, sellTotalQuantityLb, sellTotalPriceLb, sellPayTb, discountSellTotalPriceLb);
        }




        //销售保存单据按钮事件
        private void sellSaveBt_Click(object sender, EventArgs e)
        {
            // Same order as the purchase save: stock is taken out with "minus" first, and only on
            // success is the sellBill header inserted under the same timestamp.
            Int64 timestamp = Int64.Parse(DateTime.Now.ToString("yyyyMMddHHmmss"));
            Int32 rowCount = sellInvoicesDGV.RowCount - 1;
            if (decimal.Parse(sellTotalQuantityLb.Text) > 0 && rowCount > 0)
            {
                if (upDateStorage(sellInvoicesDGV, rowCount, "minus", "sell",timestamp))
                {
                    SQLite sqlite = new SQLite(dbPath, dbPwd);
                    sqlite.OpenConnection();

                    bool insertTabsellBillFlag = false;

                    // TotalAmount stores the discounted total, not the undiscounted one, and
                    // TotalCost comes from the cost-total label.
                    string insert_tab_sellBill = String.Format(
                        "INSERT INTO sellBill(OrderNumber, OrderDate, Recorder, Member, TotalAmount, TotalCost, Unpaid, sellRemarks) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}')",
                        timestamp, sellDTP.Text, EscapeSqlText(hang.userNameStr), EscapeSqlText(sellMemberNameTB.Text), decimal.Parse(discountSellTotalPriceLb.Text), decimal.Parse(sellTotalCostLb.Text), decimal.Parse(sellUnpaidLb.Text), EscapeSqlText(sellRemarksTB.Text));
                    insertTabsellBillFlag = sqlite.updateData(insert_tab_sellBill);
                    
                    sqlite.CloseConnection();
                    if (insertTabsellBillFlag)
                    {
                        // Member score grows by the discounted total cut to a whole number, e.g.
                        // 99.9 adds 99; bill deletion later subtracts the stored TotalAmount in
                        // the same way.
                        upDateScore(sellMemberNameTB.Text.Trim(), (int)(float.Parse(discountSellTotalPriceLb.Text) ));
                        MessageBox.Show("保存成功");
                        sellInvoicesDGV.Rows.Clear();
                        sellTotalQuantityLb.Text = "0";
                        sellTotalPriceLb.Text = "0";
                        sellPayTb.Text = "";
                        sellUnpaidLb.Text = "0";
                        sellMemberNameTB.Text = "";
                        sellRemarksTB.Text = "";
                        discountSellTotalPriceLb.Text = "0";
                        // The discount is reset to "1" along with the rest of the form so the next
                        // sale starts at full price.
                        MemberDiscountTb.Text = "1";
                        
                    }
                    // Runs even when the insert failed, refreshing the stock shown for sale.
                    showMessages(sellGoodsDGV, "SELECT GoodsName, GoodsPrice, GoodsStock, GoodsDiscount, GoodsCost FROM GoodsMessages", 5);
                }
            }
        }


        //删除销售表格中的行 sellInvoices
        private void sellDeleteBt_Click(object sender, EventArgs e)
        {
            // RowCount includes the new-entry row, so 1 means the sales grid holds no lines.
            if (sellInvoicesDGV.RowCount > 1)
            {
                try
                {
                    sellInvoicesDGV.Rows.Remove(sellInvoicesDGV.CurrentRow);
                }
                catch
                {
                    MessageBox.Show("空行删不了的，亲！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            else
            {
                MessageBox.Show("未有选择销售的商品", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            controlsTotalAmount(sellInvoicesDGV, sellTotalQuantityLb, sellTotalPriceLb, sellPayTb, discountSellTotalPriceLb);
        }


        //鼠标双击列表所选会员记录，查询结果自动填充
        private void sellMemberDGV_DoubleClick(object sender, EventArgs e)
        {
            // Filling the name box raises its TextChanged handler, which re-queries members and
            // picks up the discount.
            sellMemberNameTB.Text = sellMemberDGV.CurrentRow.Cells[0].Value.ToString();
        }

        private void sellMemberNameTB_TextChanged(object sender, EventArgs e)
        {
            // showMessages returns the number of rows it loaded; only a single match is treated as
            // a found member.
            int memberCount = 0;//查询满足条件的记录数，作为判断是否存在这个客户的依据
            // Digit-only input is matched against the phone number, other input against the member
            // name, both as substrings.
            if (hang.IsUnsign(sellMemberNameTB.Text))
            {
                memberCount = showMessages(sellMemberDGV, string.Format("SELECT MemberName, MemberScore, Discount FROM MemberMessages WHERE MemberTel like '%{0}%'", EscapeSqlText(sellMemberNameTB.Text)), 3);
            }
            else
            {
                memberCount = showMessages(sellMemberDGV, string.Format("SELECT MemberName, MemberScore, Discount FROM MemberMessages WHERE MemberName like '%{0}%'", EscapeSqlText(sellMemberNameTB.Text)), 3);
            }
            if (memberCount == 1)
            {
                // Column 2 of the member grid is the member's discount, which raises the discount
                // box's handler and recalculates totals.
                MemberDiscountTb.Text = sellMemberDGV.CurrentRow.Cells[2].Value.ToString();
            }
            else
            {
                MemberDiscountTb.Text = "1";
            }
        }


        //销售记录表发生变化, 事件响应
        private void sellRecordDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Column 7 of the sales record grid is the remark and column 0 the OrderNumber.
            SQLite sqlite = new SQLite(dbPath, dbPwd);
            sqlite.OpenConnection();
            sqlite.updateData(string.Format("UPDATE sellBill SET sellRemarks='{0}' WHERE OrderNumber = {1}", 
                EscapeSqlText(sellRecordDGV.CurrentRow.Cells[7].Value), sellRecordDGV.CurrentRow.Cells[0].Value));
            sqlite.CloseConnection();
        }

        private void dgv_SellRepay_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Column 7 is RepayRemarks and column 0 the RepayID of the edited repayment row.
            SQLite sqlite = new SQLite(dbPath, dbPwd);
            sqlite.OpenConnection();
            sqlite.updateData(string.Format("UPDATE SellBillRepay SET RepayRemarks='{0}' WHERE RepayID = {1}", 
                EscapeSqlText(dgv_SellRepay.CurrentRow.Cells[7].Value), dgv_SellRepay.CurrentRow.Cells[0].Value));
            sqlite.CloseConnection();
        }



        //商品销售 还款
        private void bt_SellRepay_Click(object sender, EventArgs e)
        {
            // As on the purchase side, a non-empty detail grid is the sign that a bill has been
            // clicked.
            int rowCount = sellDetailRecordDGV.RowCount;
            if (rowCount > 0)
            {
                string orderNum = sellRecordDGV.CurrentRow.Cells[0].Value.ToString();
                SQLite sqlite = new SQLite(dbPath, dbPwd);
                sqlite.OpenConnection();
                //更新销售账单表 账单状态
                sqlite.updateData(string.Format("UPDATE sellBill SET Unpaid='{0}' WHERE OrderNumber = {1}",
                    lb_SellUnpayStill.Text, orderNum));
                //添加 还款记录
                sqlite.updateData(string.Format(
                    "INSERT INTO SellBillRepay(OrderNumber, RepayDate, Recorder, Member, Repay, Unpaid) VALUES('{0}','{1}','{2}','{3}','{4}','{5}')",
                    orderNum, dtp_SellRepay.Text, EscapeSqlText(hang.userNameStr), EscapeSqlText(sellRecordDGV.CurrentRow.Cells[3].Value),
                    EscapeSqlText(tb_SellRepay.Text), lb_SellUnpayStill.Text));

                // Column 6 holds Unpaid in the sales record grid; it is updated before the labels
                // below read it back.
                sellRecordDGV.CurrentRow.Cells[6].Value = lb_SellUnpayStill.Text;
                sqlite.CloseConnection();
                showMessages(dgv_SellRepay, string.Format(
                    "SELECT RepayID, OrderNumber, RepayDate, Recorder, Member, Repay, Unpaid, RepayRemarks  FROM sellBillRepay WHERE OrderNumber = '{0}'", orderNum), 8);
                //还款完后， 将原始未支付 设置为还款后未支付
                tb_SellRepay.Text = "0";
                // The new balance becomes the starting balance for any further repayment on the
                // same bill.
                lb_SellUnpay.Text = sellRecordDGV.CurrentRow.Cells[6].Value.ToString();
                lb_SellUnpayStill.Text = sellRecordDGV.CurrentRow.Cells[6].Value.ToString();
            }
            else
                MessageBox.Show("请先选中需要进行还款操作的单据！", "注意:", MessageBoxButtons.OK,
                    MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
        }



        //销售账单记录 行点击事件
        private void sellRecordDGV_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Loads seven detail columns, with OrderNumber last (index 6), which the delete
            // handler relies on.
            string orderNum = sellRecordDGV.CurrentRow.Cells[0].Value.ToString();
            //账单详情
            showMessages(sellDetailRecordDGV, string.Format("SELECT GoodsName, GoodsPrice, GoodsQuantity, GoodsCost, GoodsDiscount, MemberDiscount, OrderNumber FROM sellBillDetail WHERE OrderNumber = '{0}'", orderNum), 7);
            //还款记录
            showMessages(dgv_SellRepay, string.Format(
                        "SELECT RepayID, OrderNumber, RepayDate, Recorder, Member, Repay, Unpaid, RepayRemarks  FROM sellBillRepay WHERE OrderNumber = '{0}'", orderNum), 8);
            // Starting and remaining balance both take the bill's Unpaid from column 6.
            lb_SellUnpay.Text = sellRecordDGV.CurrentRow.Cells[6].Value.ToString();
            lb_SellUnpayStill.Text = sellRecordDGV.CurrentRow.Cells[6].Value.ToString();
            lb_SellUnpayStill.ForeColor = Color.Black;
            tb_SellRepay.Text = "";
        }


        //销售账单记录删除行按钮
        private void sellRecordDelBt_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("确认要删除该行数据吗？", "删除确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                int rowCount = sellDetailRecordDGV.RowCount;
                if (rowCount > 0)
                {
                    // A sale removed stock with "minus", so deletion puts the quantities back with
                    // "plus".
                    if (upDateStorage(sellDetailRecordDGV, rowCount, "plus", "sell",0))
                    {
                        // Column 3 is the member and column 4 the stored discounted total, so the
                        // score added at save time is subtracted again.
                        upDateScore(sellRecordDGV.CurrentRow.Cells[3].Value.ToString(), -(int)(float.Parse(sellRecordDGV.CurrentRow.Cells[4].Value.ToString())));
                        // OrderNumber sits in column 0 of the bill list, column 6 of the details
                        // and column 1 of the repayments.
                        DeleteSelected(sellRecordDGV, "sellBill", "OrderNumber", 0, false, true);
                        DeleteSelected(sellDetailRecordDGV, "sellBillDetail", "OrderNumber", 6, false, false);
                        DeleteSelected(dgv_SellRepay, "sellBillRepay", "OrderNumber", 1, false, false);
                    }
                }
                else
                {
                    MessageBox.Show("请先选中需要删除的行！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                }
            }
        }


        //销售账单记录--未收款  按钮事件
        private void sellUnpaidBt_Click(object sender, EventArgs e)
        {
            // An empty member box lists every sale still owed up to the chosen date; otherwise the
            // member name is matched as a substring.
            string memberName = tb_MemberSellRecord.Text.Trim();
            //会员
            if (memberName == "")
            {
                //显示底部账单 查询结果的销售账单
                showMessages(sellRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Member, TotalAmount, TotalCost, Unpaid, sellRemarks FROM sellBill WHERE Unpaid < 0 AND OrderDate <= '{0}'", sellUnpaidDTP.Text), 8);
            }
            else
            {
                //显示底部账单 查询结果的销售账单
                showMessages(sellRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Member, TotalAmount, TotalCost, Unpaid, sellRemarks FROM sellBill WHERE Unpaid < 0 AND OrderDate <= '{0}' AND Member LIKE '%{1}%'", sellUnpaidDTP.Text, EscapeSqlText(memberName)), 8);
            }
            sellDetailRecordDGV.Rows.Clear();
        }



        //销售账单记录查询按钮
        private void sellRecordBt_Click(object sender, EventArgs e)
        {
            // The sales record query and its totals run only when isRegister is true; otherwise
            // only a message is shown.
            if (isRegister)
            {
                string memberName = tb_MemberSellRecord.Text.Trim();
                //会员
                if (memberName == "")
                {
                    //显示底部账单 查询结果的销售账单
                    showMessages(sellRecordDGV, string.Format("SELECT OrderNumber,OrderDate, Recorder, Member, TotalAmount, TotalCost, Unpaid, sellRemarks FROM sellBill WHERE OrderDate BETWEEN '{0}' AND '{1}' ORDER BY OrderDate DESC, OrderNumber DESC", sellRecordStartDTP.Text, sellRecordEndDTP.Text), 8);
                }
                else
                {
                    //显示底部账单 查询结果的销售账单
                    showMessages(sellRecordDGV, string.Format(
                        "SELECT OrderNumber,OrderDate, Recorder, Member, TotalAmount, TotalCost, Unpaid, sellRemarks FROM sellBill WHERE OrderDate BETWEEN '{0}' AND '{1}' AND Member LIKE '%{2}%'  ORDER BY OrderDate DESC, OrderNumber DESC",
                        sellRecordStartDTP.Text, sellRecordEndDTP.Text, EscapeSqlText(memberName)), 8);
                }
                // Cleared because the previous bill's details may not belong to the new result
                // list.
                sellDetailRecordDGV.Rows.Clear();

                //统计账单总额
                decimal sellTotalAmount = 0, sellTotalCost = 0, amountUnpaid = 0;
                // Sums TotalAmount, TotalCost and Unpaid over every listed bill.
                for (int i = 0; i < sellRecordDGV.RowCount; i++)
                {
                    sellTotalAmount += decimal.Parse(sellRecordDGV.Rows[i].Cells[4].Value.ToString());
                    sellTotalCost += decimal.Parse(sellRecordDGV.Rows[i].Cells[5].Value.ToString());
                    amountUnpaid += decimal.Parse(sellRecordDGV.Rows[i].Cells[6].Value.ToString());
                }
                lb_Turnover.Text = "营业额：" + sellTotalAmount.ToString();
                lb_OperatingCost.Text = "营业成本：" + sellTotalCost.ToString();
                // Profit is turnover minus cost, e.g. 500 in sales with 320 in cost gives 180.
                lb_OperatingProfit.Text = "营业利润：" + (sellTotalAmount - sellTotalCost).ToString();
                lb_SellUnpaidSum.Text = "未收款：" + amountUnpaid.ToString();
            }
            else
            {
                // Shown instead of any query, so the record grid and totals keep their previous
                // contents.
                MessageBox.Show("软件未注册，请支持正版！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }

        }
    }
}
