/*
 * Drives the form's operation tabs: clicking a tab sets up the column layout of that tab's grids
 * and loads rows through showMessages, and the member, goods and stock-in handlers read cells by
 * the column positions set there, so those positions must stay in step. Edits to the member and
 * goods grids end in saveEditedRow, which hands the finished row to saveMemberRow or saveGoodsRow;
 * these fill default values, build one UPDATE and one INSERT keyed by the name column and pass
 * both to selectedSave. The search boxes rebuild a LIKE query on every text change. On the
 * stock-in tab, double-clicking a goods row adds it to the invoice grid, editing a line recomputes
 * its total and the invoice totals, and typing a payment recomputes the unpaid amount.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;
using ICSharpCode.SharpZipLib.Zip;
using hangNamespace;
using SQLiteNamespace;


namespace InvoicingManagement
{
    public partial class OperationWindow : System.Windows.Forms.Form
    {

        #region "操作tab标签"
        /// <summary>
        /// Chooses the setup by the tab's visible caption, so renaming a caption in the designer
        /// makes its branch stop running. Every click redoes the setup, so grids are rebuilt and
        /// reloaded even when the same tab is clicked again.
        /// </summary>
        private void operationTabC_Click(object sender, EventArgs e)
        {
            if (operationTabC.SelectedTab.Text == "会员")
            {
                //初始化 memberDGV
                memberDGV.ColumnCount = 8;
                // Column 0 holds the hidden record number; saveMemberRow reads the name from cell
                // 1, the score from cell 3, the discount from cell 4 and the date from cell 5, so
                // these positions must not move.
                memberDGV.Columns[0].Name = "编号";
                memberDGV.Columns[0].Width = 100;
                memberDGV.Columns[0].Visible = false;
                memberDGV.Columns[1].Name = "名称";
                memberDGV.Columns[1].Width = 100;
                memberDGV.Columns[2].Name = "电话";
                memberDGV.Columns[2].Width = 100;
                memberDGV.Columns[3].Name = "积分";
                memberDGV.Columns[3].Width = 100;
                // The score is shown read-only on a grey background, yet saveMemberRow still
                // replaces an empty or zero score with 0 before saving.
                memberDGV.Columns[3].ReadOnly = true;
                memberDGV.Columns[3].DefaultCellStyle.BackColor = Color.LightGray;
                memberDGV.Columns[4].Name = "折扣";
                memberDGV.Columns[4].Width = 70;
                memberDGV.Columns[5].Name = "维护日期";
                memberDGV.Columns[5].Width = 100;
                memberDGV.Columns[6].Name = "地址";
                memberDGV.Columns[6].Width = 250;
                memberDGV.Columns[7].Name = "备注";
                memberDGV.Columns[7].Width = 230;
                // The 8 passed here matches the eight columns defined above.
                this.showMessages(memberDGV, "SELECT * FROM MemberMessages", 8);
            }
            else if (operationTabC.SelectedTab.Text == "商品")
            {
                // Ten columns; saveGoodsRow reads cells 1 to 9 by position and bt_LowStocks_Click
                // compares stock in cell 4 with minimum stock in cell 5.
                goodsDGV.ColumnCount = 10;
                goodsDGV.Columns[0].Name = "编号";
                goodsDGV.Columns[0].Width = 100;
                goodsDGV.Columns[0].Visible = false;
                goodsDGV.Columns[1].Name = "名称";
                goodsDGV.Columns[1].Width = 150;
                goodsDGV.Columns[2].Name = "成本";
                goodsDGV.Columns[2].Width = 80;
                goodsDGV.Columns[3].Name = "售价";
                goodsDGV.Columns[3].Width = 80;
                goodsDGV.Columns[4].Name = "库存";
                goodsDGV.Columns[4].Width = 80;
                goodsDGV.Columns[5].Name = "最低库存";
                goodsDGV.Columns[5].Width = 80;
                // A 9-point header font is set for the longer header text of the minimum-stock
                // column.
                goodsDGV.Columns[5].HeaderCell.Style.Font = new System.Drawing.Font("UTF-8", 9F);
                goodsDGV.Columns[6].Name = "折扣";
                goodsDGV.Columns[6].Width = 80;
                goodsDGV.Columns[7].Name = "条形码";
                goodsDGV.Columns[7].Width = 100;
                goodsDGV.Columns[8].Name = "供应商";
                goodsDGV.Columns[8].Width = 100;
                goodsDGV.Columns[9].Name = "备注";
                goodsDGV.Columns[9].Width = 200;
                // The 10 matches the ten columns defined above.
                this.showMessages(goodsDGV, "SELECT * FROM GoodsMessages", 10);
            }
            else if (operationTabC.SelectedTab.Text == "入库")
            {
                //初始化 storageGoodsDGV
                storageGoodsDGV.RowHeadersVisible = false;
                // With no added rows allowed, RowCount counts only loaded goods.
                // storageGoodsDGV_DoubleClick reads the name from cell 0, the cost from cell 1 and
                // the supplier from cell 3.
                storageGoodsDGV.ReadOnly = true;
                storageGoodsDGV.AllowUserToAddRows = false;
                storageGoodsDGV.ColumnCount = 4;
                storageGoodsDGV.Columns[0].Name = "名称";
                storageGoodsDGV.Columns[0].Width = 150;
                storageGoodsDGV.Columns[1].Name = "进货价";
                storageGoodsDGV.Columns[1].Width = 75;
                storageGoodsDGV.Columns[1].HeaderCell.Style.Font = new System.Drawing.Font("UTF-8", 9F);
                storageGoodsDGV.Columns[2].Name = "库存";
                storageGoodsDGV.Columns[2].Width = 60;
                storageGoodsDGV.Columns[3].Name = "供应商";
                storageGoodsDGV.Columns[3].Width = 75;
                // The four selected columns arrive in the same order as the four grid columns:
                // name, cost, stock, supplier.
                this.showMessages(storageGoodsDGV, "SELECT GoodsName, GoodsCost, GoodsStock, GoodsSupplier FROM GoodsMessages", 4);

                //初始化 storageInvoicesDGV
                storageInvoicesDGV.RowHeadersVisible = false;
                // Clearing the rows empties any invoice still being built whenever this tab is
                // clicked.
                storageInvoicesDGV.Rows.Clear();
                storageInvoicesDGV.ColumnCount = 4;
                // The name column is read-only; price and quantity are opened per cell when a line
                // is added, and the total in column 3 is only written by code.
                storageInvoicesDGV.Columns[0].Name = "名称";
                storageInvoicesDGV.Columns[0].Width = 160;
                storageInvoicesDGV.Columns[0].ReadOnly = true;
                storageInvoicesDGV.Columns[1].Name = "单价";
                storageInvoicesDGV.Columns[1].Width = 75;
                // Mono locks every cell of a read-only column, so only the blank new row's price and
                // quantity are locked here; the lines added to the order open theirs.
                storageInvoicesDGV.Rows[storageInvoicesDGV.NewRowIndex].Cells[1].ReadOnly = true;
                // Quantity is column 2, which storageGoodsDGV_DoubleClick increments and
                // storageInvoicesDGV_CellEndEdit multiplies with the price in column 1.
                storageInvoicesDGV.Columns[2].Name = "数量";
                storageInvoicesDGV.Columns[2].Width = 60;
                storageInvoicesDGV.Rows[storageInvoicesDGV.NewRowIndex].Cells[2].ReadOnly = true;
                storageInvoicesDGV.Columns[3].Name = "合计";
                storageInvoicesDGV.Columns[3].Width = 150;
                // The line total is computed in code, so the whole column is read-only.
                storageInvoicesDGV.Columns[3].ReadOnly = true;

                //初始化 storageDTP
                this.dateFormat(storageDTP);
            }
            else if (operationTabC.SelectedTab.Text == "销售")
            {
                // The sell tab's setup is handed over to SellTabFun.
                this.SellTabFun();
            }
            else if (operationTabC.SelectedTab.Text == "入库记录")
            {
                //初始化各个控件
                this.dateFormat(storageUnpaidDTP);
                // The same date formatting is applied to the unpaid, start, end and repayment
                // pickers of this tab.
                this.dateFormat(storageRecordStartDTP);
                this.dateFormat(storageRecordEndDTP);
                this.dateFormat(this.dtp_StorageRepay);
                //初始化 storageRecordDGV
                storageRecordDGV.RowHeadersVisible = false;
                storageRecordDGV.AllowUserToAddRows = false;
                // Seven columns, with only the remarks column 6 editable, marked by its green
                // background.
                storageRecordDGV.ColumnCount = 7;
                storageRecordDGV.Columns[0].Name = "订单号";
                storageRecordDGV.Columns[0].Width = 115;
                storageRecordDGV.Columns[0].ReadOnly = true;
                storageRecordDGV.Columns[1].Name = "订单日期";
                storageRecordDGV.Columns[1].Width = 95;
                storageRecordDGV.Columns[1].ReadOnly = true;
                storageRecordDGV.Columns[2].Name = "操作员";
                storageRecordDGV.Columns[2].Width = 82;
                storageRecordDGV.Columns[2].ReadOnly = true;
                storageRecordDGV.Columns[3].Name = "供应商";
                storageRecordDGV.Columns[3].Width = 82;
                storageRecordDGV.Columns[3].ReadOnly = true;
                storageRecordDGV.Columns[4].Name = "总价";
                storageRecordDGV.Columns[4].Width = 80;
                storageRecordDGV.Columns[4].ReadOnly = true;
                storageRecordDGV.Columns[5].Name = "未付款";
                storageRecordDGV.Columns[5].Width = 82;
                storageRecordDGV.Columns[5].ReadOnly = true;
                storageRecordDGV.Columns[6].Name = "备注";
                storageRecordDGV.Columns[6].Width = 128;
                storageRecordDGV.Columns[6].DefaultCellStyle.BackColor = Color.LightGreen;
                // Newest orders come first, and orders on the same date are ordered by order
                // number, highest first.
                this.showMessages(storageRecordDGV, "SELECT OrderNumber,OrderDate, Recorder, Supplier, TotalAmount, Unpaid, StorageRemarks FROM StorageBill ORDER BY OrderDate DESC, OrderNumber DESC", 7);
                // The check keeps Rows[0] from being read on an empty grid; clearing the first
                // row's selection leaves no order picked right after loading.
                if (storageRecordDGV.RowCount > 0) { storageRecordDGV.Rows[0].Selected = false; }
                //初始化 storageDetailRecordDGV
                storageDetailRecordDGV.RowHeadersVisible = false;
                storageDetailRecordDGV.AllowUserToAddRows = false;
                storageDetailRecordDGV.ReadOnly = true;
                // The order number in column 3 is kept but hidden.
                storageDetailRecordDGV.ColumnCount = 4;
                storageDetailRecordDGV.Columns[0].Name = "商品名称";
                storageDetailRecordDGV.Columns[0].Width = 123;
                storageDetailRecordDGV.Columns[1].Name = "进货价";
                storageDetailRecordDGV.Columns[1].Width = 80;
                storageDetailRecordDGV.Columns[2].Name = "数量";
                storageDetailRecordDGV.Columns[2].Width = 80;
                storageDetailRecordDGV.Columns[3].Name = "订单号";
                storageDetailRecordDGV.Columns[3].Width = 123;
                storageDetailRecordDGV.Columns[3].Visible = false;
                // The detail grid starts empty each time the tab is clicked.
                storageDetailRecordDGV.Rows.Clear();
                //初始化 还款记录
                this.tb_StorageRepay.Text = "";
                // The unpaid labels are reset to the text "0".
                this.lb_StorageUnpay.Text = "0";
                this.lb_StorageUnpayStill.Text = "0";
                this.dgv_StorageRepay.RowHeadersVisible = false;
                this.dgv_StorageRepay.AllowUserToAddRows = false;
                // Eight columns, with the repayment id and order number in columns 0 and 1 hidden;
                // only the remarks column 7 is editable.
                this.dgv_StorageRepay.ColumnCount = 8;
                this.dgv_StorageRepay.Columns[0].Name = "RepayID";
                this.dgv_StorageRepay.Columns[0].Width = 80;
                this.dgv_StorageRepay.Columns[0].Visible = false;
                this.dgv_StorageRepay.Columns[0].ReadOnly = true;
                this.dgv_StorageRepay.Columns[1].Name = "订单号";
                this.dgv_StorageRepay.Columns[1].Width = 80;
                this.dgv_StorageRepay.Columns[1].Visible = false;
                this.dgv_StorageRepay.Columns[1].ReadOnly = true;
                this.dgv_StorageRepay.Columns[2].Name = "还款日期";
                this.dgv_StorageRepay.Columns[2].Width = 95;
                this.dgv_StorageRepay.Columns[2].ReadOnly = true;
                this.dgv_StorageRepay.Columns[3].Name = "操作员";
                this.dgv_StorageRepay.Columns[3].Width = 82;
                this.dgv_StorageRepay.Columns[3].ReadOnly = true;
                this.dgv_StorageRepay.Columns[4].Name = "会员";
                this.dgv_StorageRepay.Columns[4].Width = 82;
                this.dgv_StorageRepay.Columns[4].ReadOnly = true;
                this.dgv_StorageRepay.Columns[5].Name = "还款";
                this.dgv_StorageRepay.Columns[5].Width = 80;
                this.dgv_StorageRepay.Columns[5].ReadOnly = true;
                this.dgv_StorageRepay.Columns[6].Name = "未付款";
                this.dgv_StorageRepay.Columns[6].Width = 82;
                this.dgv_StorageRepay.Columns[6].ReadOnly = true;
                this.dgv_StorageRepay.Columns[7].Name = "备注";
                this.dgv_StorageRepay.Columns[7].Width = 80;
                this.dgv_StorageRepay.Columns[7].DefaultCellStyle.BackColor = Color.LightGreen;
                // The repayment grid starts empty each time the tab is clicked.
                this.dgv_StorageRepay.Rows.Clear();
            }
            else if (operationTabC.SelectedTab.Text == "销售记录")
            {
                //初始化各个控件
                this.dateFormat(sellUnpaidDTP);
                // Same setup as the stock-in record branch, applied to the sell pickers.
                this.dateFormat(sellRecordEndDTP);
                this.dateFormat(sellRecordStartDTP);
                this.dateFormat(this.dtp_SellRepay);
                //初始化 sellRecordDGV
                sellRecordDGV.RowHeadersVisible = false;
                sellRecordDGV.AllowUserToAddRows = false;
                // Like the stock-in record grid, but with a member column instead of a supplier
                // and an extra cost column, so remarks move to column 7.
                sellRecordDGV.ColumnCount = 8;
                sellRecordDGV.Columns[0].Name = "订单号";
                sellRecordDGV.Columns[0].Width = 115;
                sellRecordDGV.Columns[0].ReadOnly = true;
                sellRecordDGV.Columns[1].Name = "订单日期";
                sellRecordDGV.Columns[1].Width = 95;
                sellRecordDGV.Columns[1].ReadOnly = true;
                sellRecordDGV.Columns[2].Name = "操作员";
                sellRecordDGV.Columns[2].Width = 82;
                sellRecordDGV.Columns[2].ReadOnly = true;
                sellRecordDGV.Columns[3].Name = "会员";
                sellRecordDGV.Columns[3].Width = 82;
                sellRecordDGV.Columns[3].ReadOnly = true;
                sellRecordDGV.Columns[4].Name = "总价";
                sellRecordDGV.Columns[4].Width = 80;
                sellRecordDGV.Columns[4].ReadOnly = true;
                sellRecordDGV.Columns[5].Name = "成本";
                sellRecordDGV.Columns[5].Width = 80;
                sellRecordDGV.Columns[5].ReadOnly = true;
                sellRecordDGV.Columns[6].Name = "未付款";
                sellRecordDGV.Columns[6].Width = 82;
                sellRecordDGV.Columns[6].ReadOnly = true;
                sellRecordDGV.Columns[7].Name = "备注";
                sellRecordDGV.Columns[7].Width = 128;
                sellRecordDGV.Columns[7].DefaultCellStyle.BackColor = Color.LightGreen;
                // Eight selected columns match the eight grid columns; rows are sorted newest
                // first, then by order number descending.
                this.showMessages(sellRecordDGV, "SELECT OrderNumber,OrderDate, Recorder, Member, TotalAmount, TotalCost, Unpaid, sellRemarks FROM sellBill ORDER BY OrderDate DESC, OrderNumber DESC", 8);
                // Only runs when at least one order was loaded, so Rows[0] exists.
                if (sellRecordDGV.RowCount > 0) { sellRecordDGV.Rows[0].Selected = false; }
                //初始化 sellDetailRecordDGV
                sellDetailRecordDGV.RowHeadersVisible = false;
                sellDetailRecordDGV.AllowUserToAddRows = false;
                sellDetailRecordDGV.ReadOnly = true;
                // Seven columns with the hidden order number at position 6.
                sellDetailRecordDGV.ColumnCount = 7;
                sellDetailRecordDGV.Columns[0].Name = "商品名称";
                sellDetailRecordDGV.Columns[0].Width = 123;
                sellDetailRecordDGV.Columns[1].Name = "售价";
                sellDetailRecordDGV.Columns[1].Width = 80;
                sellDetailRecordDGV.Columns[2].Name = "数量";
                sellDetailRecordDGV.Columns[2].Width = 80;
                sellDetailRecordDGV.Columns[3].Name = "进货价";
                sellDetailRecordDGV.Columns[3].Width = 80;
                sellDetailRecordDGV.Columns[4].Name = "商品折扣";
                sellDetailRecordDGV.Columns[4].Width = 80;
                // The two discount headers get an 8-point font for their longer text.
                sellDetailRecordDGV.Columns[4].HeaderCell.Style.Font = new System.Drawing.Font("UTF-8", 8F);
                sellDetailRecordDGV.Columns[5].Name = "会员折扣";
                sellDetailRecordDGV.Columns[5].Width = 80;
                sellDetailRecordDGV.Columns[5].HeaderCell.Style.Font = new System.Drawing.Font("UTF-8", 8F);
                sellDetailRecordDGV.Columns[6].Name = "订单号";
                sellDetailRecordDGV.Columns[6].Width = 123;
                sellDetailRecordDGV.Columns[6].Visible = false;
                // The detail grid starts empty each time the tab is clicked.
                sellDetailRecordDGV.Rows.Clear();
                //初始化 还款记录
                this.tb_SellRepay.Text = "";
                // Both unpaid labels are reset to the text "0".
                this.lb_SellUnpay.Text = "0";
                this.lb_SellUnpayStill.Text = "0";
                this.dgv_SellRepay.RowHeadersVisible = false;
                this.dgv_SellRepay.AllowUserToAddRows = false;
                // Same eight-column layout as the stock-in repayment grid, with ids and order
                // number hidden.
                this.dgv_SellRepay.ColumnCount = 8;
                this.dgv_SellRepay.Columns[0].Name = "RepayID";
                this.dgv_SellRepay.Columns[0].Width = 80;
                this.dgv_SellRepay.Columns[0].Visible = false;
                this.dgv_SellRepay.Columns[0].ReadOnly = true;
                this.dgv_SellRepay.Columns[1].Name = "订单号";
                this.dgv_SellRepay.Columns[1].Width = 80;
                this.dgv_SellRepay.Columns[1].Visible = false;
                this.dgv_SellRepay.Columns[1].ReadOnly = true;
                this.dgv_SellRepay.Columns[2].Name = "还款日期";
                this.dgv_SellRepay.Columns[2].Width = 95;
                this.dgv_SellRepay.Columns[2].ReadOnly = true;
                this.dgv_SellRepay.Columns[3].Name = "操作员";
                this.dgv_SellRepay.Columns[3].Width = 82;
                this.dgv_SellRepay.Columns[3].ReadOnly = true;
                this.dgv_SellRepay.Columns[4].Name = "会员";
                this.dgv_SellRepay.Columns[4].Width = 82;
                this.dgv_SellRepay.Columns[4].ReadOnly = true;
                this.dgv_SellRepay.Columns[5].Name = "还款";
                this.dgv_SellRepay.Columns[5].Width = 80;
                this.dgv_SellRepay.Columns[5].ReadOnly = true;
                this.dgv_SellRepay.Columns[6].Name = "未付款";
                this.dgv_SellRepay.Columns[6].Width = 82;
                this.dgv_SellRepay.Columns[6].ReadOnly = true;
                this.dgv_SellRepay.Columns[7].Name = "备注";
                this.dgv_SellRepay.Columns[7].Width = 80;
                this.dgv_SellRepay.Columns[7].DefaultCellStyle.BackColor = Color.LightGreen;
                // The repayment grid starts empty each time the tab is clicked.
                this.dgv_SellRepay.Rows.Clear();
            }
            else if (operationTabC.SelectedTab.Text == "软件设置与注册")
            {
                // ThreadLoadImage runs on its own thread so this handler returns at once;
                // IsBackground lets the process exit without waiting for that thread.
                new System.Threading.Thread(ThreadLoadImage) { IsBackground = true }.Start();
                // The account label is built from hang.userNameStr.
                lb_UserName.Text = "账号: " + hang.userNameStr;
            }
        }
        #endregion

        #region "会员"
        #region 内部修改数据格
        /// <summary>
        /// The member grid's save step is passed in as saveMemberRow.
        /// </summary>
        private void memberDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // e.RowIndex is the row whose edit just ended.
            saveEditedRow(memberDGV, e.RowIndex, saveMemberRow);
        }

        //保存表格中编辑过的一行
        private void saveEditedRow(DataGridView DGV, int rowIndex, Action<DataGridViewRow> save)
        {
            // Under Mono the row being typed into stays the grid's new row until the edit has
            // ended, and a new row's cells read as empty, so that row is saved once the grid has
            // committed it (on .NET the grid has already committed it here).
            if (rowIndex == DGV.NewRowIndex)
            {
                // BeginInvoke queues the lambda to run after the current event handling finishes.
                // The checks then skip the save when the row is gone or is still the new row, for
                // example when the edit of a fresh row was cancelled.
                BeginInvoke(new Action(() => { if (rowIndex < DGV.RowCount && rowIndex != DGV.NewRowIndex) save(DGV.Rows[rowIndex]); }));
            }
            else
            {
                // An existing row is saved at once.
                save(DGV.Rows[rowIndex]);
            }
        }

        //保存会员表格中编辑过的一行
        private void saveMemberRow(DataGridViewRow row)
        {
            // The \1 back-reference makes the second separator repeat the first captured "-", so
            // only yyyy-MM-dd passes, e.g. 2016-01-15. A null, empty or blank cell is accepted so the
            // date can be left empty. When the check fails nothing is saved.
            if (row.Cells[5].Value != null && row.Cells[5].Value.ToString().Trim() != "" && !Regex.IsMatch(row.Cells[5].Value.ToString().Trim(), @"^\d{4}(-)\d{2}\1\d{2}$"))
            {
                // The message names the expected date format; the row stays unsaved until the date
                // is corrected.
                MessageBox.Show("日期应使用 2016-01-15 这样的格式或留空!", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            else
            {
                // A score that is null, empty, rejected by hang.IsNumeric or equal to zero becomes
                // 0; thanks to short-circuit evaluation, decimal.Parse is reached only after those
                // checks pass. For example "abc" becomes 0.
                if (row.Cells[3].Value == null || row.Cells[3].Value.ToString() == "" || !hang.IsNumeric(row.Cells[3].Value.ToString()) || decimal.Parse(row.Cells[3].Value.ToString()) == 0) { row.Cells[3].Value = 0;}
                // The discount falls back to 1 under the same checks, so an empty cell, "x" or "0"
                // are all saved as 1.
                if (row.Cells[4].Value == null || row.Cells[4].Value.ToString() == "" || !hang.IsNumeric(row.Cells[4].Value.ToString()) || decimal.Parse(row.Cells[4].Value.ToString()) == 0) { row.Cells[4].Value = 1; }
                // The WHERE clause matches on the name as it now stands in cell 1; cells 2 to 7
                // fill placeholders 1 to 6.
                string update = string.Format("UPDATE MemberMessages SET MemberTel='{1}', MemberScore='{2}', Discount='{3}', MemberMaintenanceDate='{4}', MemberAddress='{5}',MemberRemarks='{6}' WHERE MemberName='{0}'", EscapeSqlText(row.Cells[1].Value), EscapeSqlText(row.Cells[2].Value), EscapeSqlText(row.Cells[3].Value), EscapeSqlText(row.Cells[4].Value), EscapeSqlText(row.Cells[5].Value), EscapeSqlText(row.Cells[6].Value), EscapeSqlText(row.Cells[7].Value));
                // The INSERT carries the same seven values, so whichever statement selectedSave
                // runs writes the same data.
                string insert = string.Format("INSERT INTO MemberMessages(MemberName, MemberTel, MemberScore, Discount, MemberMaintenanceDate, MemberAddress, MemberRemarks) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", EscapeSqlText(row.Cells[1].Value), EscapeSqlText(row.Cells[2].Value), EscapeSqlText(row.Cells[3].Value), EscapeSqlText(row.Cells[4].Value), EscapeSqlText(row.Cells[5].Value), EscapeSqlText(row.Cells[6].Value), EscapeSqlText(row.Cells[7].Value));
                // selectedSave receives the table, the key column and both statements, and decides
                // there which one to run.
                selectedSave(row, "memberMessages", "memberName", update, insert);
            }
        }
        #endregion

        #region 删除会员
        private void memberDeleteBt_Click(object sender, EventArgs e)
        {
            // Rows are deleted by the value in column 1, the member name.
            DeleteSelected(memberDGV, "MemberMessages", "MemberName", 1, true, true);
        }
        #endregion

        #region 会员维护到期
        private void bt_NeedMaintenance_Click(object sender, EventArgs e)
        {
            // Dates are compared as text; for zero-padded yyyy-MM-dd text, that order is the same
            // as date order, so '2016-01-15' <= '2016-02-01' holds and that member is listed as
            // due on 2016-02-01.
            this.showMessages(memberDGV, String.Format("SELECT * FROM MemberMessages WHERE MemberMaintenanceDate <= '{0}'", DateTime.Now.ToString("yyyy-MM-dd")), 8);
        }
        #endregion

        #region 查询
        private void memberSearchTb_TextChanged(object sender, EventArgs e)
        {
            // Runs on every keystroke.
            string sqlstr = "";
            string memberSearchTbText = memberSearchTb.Text;
            // Text accepted by hang.IsUnsign is searched in the phone column, any other text in
            // the name column.
            if (hang.IsUnsign(memberSearchTbText))
            {
                // The search text is wrapped in % on both sides, so "138" matches any phone number
                // that contains 138.
                sqlstr = String.Format("SELECT * FROM MemberMessages WHERE MemberTel like '%{0}%'", EscapeSqlText(memberSearchTbText));
            }
            else
            {
                sqlstr = String.Format("SELECT * FROM MemberMessages WHERE MemberName like '%{0}%'", EscapeSqlText(memberSearchTbText));
            }
            // The 8 matches the member grid's eight columns.
            this.showMessages(memberDGV, sqlstr, 8);
        }
        #endregion
        #endregion
        #region "公司信息"
        #region 保存公司信息
        private void shopMessagesSaveBt_Click(object sender, EventArgs e)
        {
            // A new connection is opened for this one statement and closed before the result is
            // checked.
            SQLite SQLiteClass = new SQLite(dbPath, dbPwd);
            SQLiteClass.OpenConnection();
            // The UPDATE has no WHERE clause, so it applies to every row of ShopMessages.
            string updateShopMessages = String.Format("UPDATE ShopMessages SET ShopName='{0}', ShopAddress='{1}', ShopContact='{2}', ContactPhone='{3}'", EscapeSqlText(shopNameTB.Text), EscapeSqlText(shopAddressTB.Text), EscapeSqlText(shopContactTB.Text), EscapeSqlText(shopContactPhoneTB.Text));
            bool flag = SQLiteClass.updateData(updateShopMessages);
            SQLiteClass.CloseConnection();
            // The copies of the four box texts are refreshed, and the confirmation shown, only
            // when updateData reports success; otherwise nothing is shown.
            if (flag)
            {
                shopNameTBText = shopNameTB.Text;
                shopAddressTBText = shopAddressTB.Text;
                shopContactTBText = shopContactTB.Text;
                shopContactPhoneTBText = shopContactPhoneTB.Text;
                MessageBox.Show("保存成功");
            }
        }
        #endregion
        #endregion

        #region "商品"
        #region 内部修改数据格
        /// <summary>
        /// The goods grid's save step is passed in as saveGoodsRow.
        /// </summary>
        private void goodsDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // e.RowIndex is the row whose edit just ended.
            saveEditedRow(goodsDGV, e.RowIndex, saveGoodsRow);
        }

        //保存商品表格中编辑过的一行
        private void saveGoodsRow(DataGridViewRow row)
        {
            // Stock in cell 4 falls back to 0 when it is null, empty, rejected by hang.IsNumeric
            // or zero.
            if (row.Cells[4].Value == null || row.Cells[4].Value.ToString() == "" || !hang.IsNumeric(row.Cells[4].Value.ToString()) || decimal.Parse(row.Cells[4].Value.ToString()) == 0) { row.Cells[4].Value = 0; }
            // Minimum stock in cell 5 falls back to 1 under the same checks; for example "0" is
            // saved as 1.
            if (row.Cells[5].Value == null || row.Cells[5].Value.ToString() == "" || !hang.IsNumeric(row.Cells[5].Value.ToString()) || decimal.Parse(row.Cells[5].Value.ToString()) == 0) { row.Cells[5].Value = 1; }
            // The discount in cell 6 also falls back to 1; cost and price in cells 2 and 3 are
            // saved as entered.
            if (row.Cells[6].Value == null || row.Cells[6].Value.ToString() == "" || !hang.IsNumeric(row.Cells[6].Value.ToString()) || decimal.Parse(row.Cells[6].Value.ToString()) == 0) { row.Cells[6].Value = 1; }
            // Every value below is read from the edited row.
            string update = string.Format("UPDATE GoodsMessages SET GoodsCost='{1}', GoodsPrice='{2}', GoodsStock='{3}', GoodsMinStock='{4}', GoodsDiscount='{5}', GoodsBarcode='{6}',  GoodsSupplier='{7}',  GoodsRemarks='{8}' WHERE GoodsName='{0}'", EscapeSqlText(row.Cells[1].Value), EscapeSqlText(row.Cells[2].Value), EscapeSqlText(row.Cells[3].Value), EscapeSqlText(row.Cells[4].Value), EscapeSqlText(row.Cells[5].Value), EscapeSqlText(row.Cells[6].Value), EscapeSqlText(row.Cells[7].Value), EscapeSqlText(row.Cells[8].Value), EscapeSqlText(row.Cells[9].Value));
            // The INSERT uses the same nine values in the same order as the UPDATE, so
            // selectedSave writes the same data whichever it picks.
            string insert = string.Format("INSERT INTO GoodsMessages(GoodsName, GoodsCost, GoodsPrice, GoodsStock, GoodsMinStock, GoodsDiscount, GoodsBarcode,GoodsSupplier,  GoodsRemarks) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}','{7}','{8}')", EscapeSqlText(row.Cells[1].Value), EscapeSqlText(row.Cells[2].Value), EscapeSqlText(row.Cells[3].Value), EscapeSqlText(row.Cells[4].Value),
            EscapeSqlText(row.Cells[5].Value), EscapeSqlText(row.Cells[6].Value), EscapeSqlText(row.Cells[7].Value), EscapeSqlText(row.Cells[8].Value), EscapeSqlText(row.Cells[9].Value));
            // The row is keyed by GoodsName, taken from cell 1.
            selectedSave(row, "GoodsMessages", "GoodsName", update, insert);
        }
        #endregion

        #region 删除商品
        /// <summary>
        /// The selected goods are deleted by the name in column 1.
        /// </summary>
        private void goodsDeleteBt_Click(object sender, EventArgs e)
        {
            // Deletion goes through the same DeleteSelected routine used for members.
            DeleteSelected(goodsDGV, "GoodsMessages", "GoodsName", 1, true, true);
        }
        #endregion

        #region 商品查询
        /// <summary>
        /// Runs on every keystroke.
        /// </summary>
        private void goodsSearchTb_TextChanged(object sender, EventArgs e)
        {
            string sqlstr = "";
            string goodsSearchTbText = goodsSearchTb.Text;
            // Text accepted by hang.IsUnsign is matched against the barcode column, any other text
            // against the goods name column.
            if (hang.IsUnsign(goodsSearchTbText))
            {
                sqlstr = String.Format("SELECT * FROM GoodsMessages WHERE GoodsBarcode like '%{0}%'", EscapeSqlText(goodsSearchTbText));
            }
            else
            {
                sqlstr = String.Format("SELECT * FROM GoodsMessages WHERE GoodsName like '%{0}%'", EscapeSqlText(goodsSearchTbText));
            }
            // The 10 matches the goods grid's ten columns.
            this.showMessages(goodsDGV, sqlstr, 10);
        }
        /// <summary>
        /// Filters only the rows now shown, keeping those whose stock is at or below the minimum;
        /// nothing is written to the database. For example stock 5 with minimum 3 gives 2 and is
        /// removed, while stock 3 with minimum 3 gives 0 and stays.
        /// </summary>
        private void bt_LowStocks_Click(object sender, EventArgs e)
        {
            // The bound RowCount - 1 leaves out the grid's last row, the blank row for new
            // entries.
            for (int i = 0; i < goodsDGV.RowCount - 1; i++)
            {
                try
                {
                    if (decimal.Parse(goodsDGV.Rows[i].Cells[4].Value.ToString()) - decimal.Parse(goodsDGV.Rows[i].Cells[5].Value.ToString()) > 0)
                    {
                        // Removing a row shifts later rows up one index, so the scan restarts from
                        // the top through the recursive call.
                        goodsDGV.Rows.RemoveAt(i);
                        bt_LowStocks_Click(null, null);
                    }
                }
                catch { }
            }
        }
        #endregion
        #endregion

        #region "入库"
        #region 查询商品
        /// <summary>
        /// Runs on every keystroke.
        /// </summary>
        private void storageGoodsSearchTb_TextChanged(object sender, EventArgs e)
        {
            string sqlstr = "";
            string storageGoodsSearchTbText = storageGoodsSearchTb.Text;
            // Text accepted by hang.IsUnsign is matched against the barcode, any other text
            // against the goods name.
            if (hang.IsUnsign(storageGoodsSearchTbText))
            {
                sqlstr = String.Format("SELECT GoodsName,GoodsCost,GoodsStock, GoodsSupplier FROM GoodsMessages WHERE GoodsBarcode like '%{0}%'", EscapeSqlText(storageGoodsSearchTbText));
            }
            else
            {
                sqlstr = String.Format("SELECT GoodsName,GoodsCost,GoodsStock, GoodsSupplier FROM GoodsMessages WHERE GoodsName like '%{0}%'", EscapeSqlText(storageGoodsSearchTbText));
            }
            // The four columns match the stock-in goods grid's layout.
            this.showMessages(storageGoodsDGV, sqlstr, 4);
        }
        private void storageGoodsSearchTb_KeyUp(object sender, KeyEventArgs e)
        {
            // This grid does not allow added rows, so RowCount == 1 means exactly one match. That
            // match is added to the invoice, and clearing the box reruns the search with empty text.
            if (e.KeyCode == Keys.Enter && storageGoodsDGV.RowCount == 1) { storageGoodsDGV_DoubleClick(sender, e); storageGoodsSearchTb.Text = ""; }
        }
        #endregion

        #region 商品加入storageInvoicesDGV
        /// <summary>
        /// rowsC leaves out the invoice grid's blank row for new entries, so it is both the number
        /// of invoice lines and the index a new line will take.
        /// </summary>
        private void storageGoodsDGV_DoubleClick(object sender, EventArgs e)
        {
            int rowsC = storageInvoicesDGV.Rows.Count - 1;
            bool canAdded = true;
            for (int i = 0; i < rowsC; i++)
            {
                // Lines are matched by goods name; the null check skips a line with no name.
                if (storageInvoicesDGV.Rows[i].Cells[0].Value != null && storageInvoicesDGV.Rows[i].Cells[0].Value.ToString() == storageGoodsDGV.CurrentRow.Cells[0].Value.ToString())
                {
                    // A repeat add raises the quantity by one and colours it red to show it
                    // changed.
                    storageInvoicesDGV.Rows[i].Cells[2].Value = decimal.Parse(storageInvoicesDGV.Rows[i].Cells[2].Value.ToString()) + 1;
                    storageInvoicesDGV.Rows[i].Cells[2].Style.ForeColor = System.Drawing.Color.Red;
                    // The line total is recomputed from the current price; for example price 12.5
                    // with quantity 2 becoming 3 gives 37.5.
                    storageInvoicesDGV.Rows[i].Cells[3].Value = decimal.Parse(storageInvoicesDGV.Rows[i].Cells[1].Value.ToString()) * decimal.Parse(storageInvoicesDGV.Rows[i].Cells[2].Value.ToString());
                    canAdded = false;
                    break;
                }
            }
            // A new line is added only when no line with this name exists.
            if (canAdded)
            {
                // Rows.Add places the line before the blank row, so it lands at index rowsC.
                storageInvoicesDGV.Rows.Add();
                storageInvoicesDGV.Rows[rowsC].Cells[0].Value = storageGoodsDGV.CurrentRow.Cells[0].Value;
                storageInvoicesDGV.Rows[rowsC].Cells[1].Value = storageGoodsDGV.CurrentRow.Cells[1].Value;
                // The price and quantity of this line are opened for editing and marked green,
                // unlike the blank row's locked cells.
                storageInvoicesDGV.Rows[rowsC].Cells[1].ReadOnly = false;
                storageInvoicesDGV.Rows[rowsC].Cells[1].Style.BackColor = Color.LightGreen;
                storageInvoicesDGV.Rows[rowsC].Cells[2].Value = 1;
                storageInvoicesDGV.Rows[rowsC].Cells[2].ReadOnly = false;
                storageInvoicesDGV.Rows[rowsC].Cells[2].Style.BackColor = Color.LightGreen;
                // With a quantity of 1, the starting total equals the unit price.
                storageInvoicesDGV.Rows[rowsC].Cells[3].Value = storageInvoicesDGV.Rows[rowsC].Cells[1].Value;
            }
            // The supplier box takes the supplier of the goods added last, replacing any earlier
            // one.
            storageSupplierNameTB.Text = storageGoodsDGV.CurrentRow.Cells[3].Value.ToString();
            // Invoice totals are recomputed after every add, whether a line was added or a
            // quantity raised.
            this.controlsTotalAmount(storageInvoicesDGV, storageTotalQuantityLb, storageTotalPriceLb, storagePayTB, null);
        }
        #endregion

        #region 计算小计
        //开始编辑单元格（入库与销售清单、会员与商品表格）
        private void DGV_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            // Mono parses an edit with the type of the cell's value, so a quantity or a fallback set
            // as the number 1 would refuse "2.5", "0.8" or "abc" and stay in edit. As text, the edit
            // reaches CellEndEdit's check.
            DataGridView DGV = (DataGridView)sender;
            // A null cell is left as it is; any other value becomes its text, so the number 1
            // becomes "1".
            if (DGV.CurrentCell.Value != null)
            {
                DGV.CurrentCell.Value = DGV.CurrentCell.Value.ToString();
            }
        }

        /// <summary>
        /// Price and quantity of the edited line are re-marked green and left writable before the
        /// total is recomputed.
        /// </summary>
        private void storageInvoicesDGV_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            storageInvoicesDGV.CurrentRow.Cells[1].Style.BackColor = Color.LightGreen;
            storageInvoicesDGV.CurrentRow.Cells[2].Style.BackColor = Color.LightGreen;
            storageInvoicesDGV.CurrentRow.Cells[1].ReadOnly = false;
            storageInvoicesDGV.CurrentRow.Cells[2].ReadOnly = false;
            try
            {
                // Line total is price times quantity; for example 12.5 * 4 gives 50.0.
                decimal totalPrice = decimal.Parse(storageInvoicesDGV.CurrentRow.Cells[1].Value.ToString()) * decimal.Parse(storageInvoicesDGV.CurrentRow.Cells[2].Value.ToString());
                storageInvoicesDGV.CurrentRow.Cells[3].Value = totalPrice;
            }
            catch
            {
                // If either cell is empty or not a number, only the edited cell is set to 0 and
                // the line total keeps its earlier value.
                storageInvoicesDGV.CurrentCell.Value = 0;
                MessageBox.Show("请输入有效数值！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
            // Invoice totals are recomputed only after an edit in the price or quantity column.
            if (storageInvoicesDGV.CurrentCellAddress.X == 1 || storageInvoicesDGV.CurrentCellAddress.X == 2)
                this.controlsTotalAmount(storageInvoicesDGV, storageTotalQuantityLb, storageTotalPriceLb, storagePayTB, null);
        }
        #endregion

        #region 输入付款计算未付款
        private void storagePayTb_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Unpaid is payment minus total; a payment of 80 against a total of 100 gives -20.
                decimal amountUnpaid = decimal.Parse(storagePayTB.Text) - decimal.Parse(storageTotalPriceLb.Text);
                storageUnpaidLb.Text = amountUnpaid.ToString();
                // The label turns red while anything is unpaid and black again at zero.
                if (amountUnpaid != 0) { storageUnpaidLb.ForeColor = System.Drawing.Color.Red; }
                else { storageUnpaidLb.ForeColor = System.Drawing.Color.Black; }
            } catch { }
        }
        #endregion
        #endregion
    }
}
