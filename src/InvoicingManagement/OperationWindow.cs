/*
 * Main window of an invoicing program that keeps goods, members, stock-in and sales records in a
 * password-protected SQLite file stored beside the executable. Nearly every helper opens its own
 * short-lived connection from dbPath and dbPwd, runs its statements, and closes it again, so no
 * connection is shared between calls. Grids are filled and read by column position, so a grid's
 * column layout must match the query or the index a helper uses. When an invoice is saved,
 * upDateStorage applies each line to stock and average cost and writes detail rows, upDateScore
 * adjusts member points, and controlsTotalAmount sums the grid into the total labels and the pay
 * box. Closing the window only hides it to the tray icon; the process ends only through the tray's
 * exit item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SQLite;
using System.Data.OleDb;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Management;

namespace InvoicingManagement
{
    public partial class OperationWindow : Form
    {
        /// <summary>
        /// Tray icon that stands in for the window while it is hidden: it is shown on first
        /// display, re-shown when the window is closed, and a left click on it brings the window
        /// back.
        /// </summary>
        private NotifyIcon tray;
        private ContextMenuStrip trayMenu;
        private ToolStripMenuItem trayExit;
        private TabControl operationTabC;
        private TabPage tabPage1;
        private TabPage memberTabP;
        private DataGridView memberDGV;
        private TextBox memberSearchTb;
        private Button memberDeleteBt;
        private TabPage goodsTabG;
        private DataGridView goodsDGV;
        private TextBox goodsSearchTb;
        private Button goodsDeleteBt;
        private TabPage tabPage2;
        private DataGridView storageInvoicesDGV;
        private DataGridView storageGoodsDGV;
        private TabPage tabPage3;
        private TextBox storageGoodsSearchTb;
        private Label storageTotalPriceLb;
        private Label storageTotalQuantityLb;
        private DateTimePicker storageDTP;
        private Label storageUnpaidLb;
        private TextBox storagePayTB;
        private Label label6;
        private Label label8;
        private Label label10;
        private Label label9;
        private Label storageSupplierNameLb;
        private Button storageSaveBt;
        private TextBox storageRemarksTB;
        private Label label7;
        private Label label11;
        private TextBox storageSupplierNameTB;
        private Button invoicesDeleteBt;
        private DataGridView storageDetailRecordDGV;
        private DataGridView storageRecordDGV;
        private DateTimePicker storageUnpaidDTP;
        private Button storageUnpaidBt;
        private Button storageRecordDelBt;
        private TabPage tabPage4;
        private TabPage tabPage5;
        private Button sellDeleteBt;
        private TextBox sellMemberNameTB;
        private Label label12;
        private TextBox sellRemarksTB;
        private Label label13;
        private Label label14;
        private Button sellSaveBt;
        private Label label15;
        private Label label16;
        private Label label17;
        private DateTimePicker sellDTP;
        private Label sellUnpaidLb;
        private TextBox sellPayTb;
        private Label label19;
        private Label sellTotalPriceLb;
        private Label sellTotalQuantityLb;
        private TextBox sellGoodsSearchTb;
        private DataGridView sellInvoicesDGV;
        private DataGridView sellGoodsDGV;
        private Button sellUnpaidBt;
        private Button sellRecordDelBt;
        private DateTimePicker sellUnpaidDTP;
        private DataGridView sellDetailRecordDGV;
        private DataGridView sellRecordDGV;
        private DataGridView sellMemberDGV;
        private Label label20;
        private Label discountSellTotalPriceLb;
        private TextBox MemberDiscountTb;
        private Label memberNameLb;
        private Label label23;
        private Label label21;
        private Label label24;
        private Label label5;
        private Label label22;
        private Label label25;
        private Button storageRecordBt;
        private DateTimePicker storageRecordStartDTP;
        private Button sellRecordBt;
        private DateTimePicker sellRecordEndDTP;
        private Label label18;
        private DateTimePicker sellRecordStartDTP;
        private Label sellTotalCostLb;
        private Label label26;
        private DateTimePicker storageRecordEndDTP;
        private Label lb_OperatingProfit;
        private Label lb_OperatingCost;
        private Label lb_Turnover;
        private GroupBox groupBox1;
        private GroupBox groupBox4;
        private Button btn_Register;
        private TextBox tb_RegisterNum;
        private TextBox tb_MachineNum;
        private Label label27;
        private Label lb_MachineNum;
        private PictureBox weixinQRCodePb;
        private TextBox textBox2;
        private Label label29;
        private Button bt_ChoseDb;
        private TextBox tb_ChoseDb;
        private Button bt_BackupDb;
        private Button bt_RestoreDb;
        private RadioButton rbt_USBVer;
        private RadioButton rbt_SingleVer;
        private System.Windows.Forms.Timer ti_CheckUSBRegit;
        private Button bt_NeedMaintenance;
        private GroupBox groupBox2;
        private Label lb_UserName;
        private Button bt_SubmitNewPwd;
        private TextBox tb_SureNewPwd;
        private Label label30;
        private TextBox tb_NewPwd;
        private Label label28;
        private Button bt_LowStocks;
        private System.Windows.Forms.Timer ti_BackupDb;
        private DataGridView dgv_SellRepay;
        private TextBox tb_SellRepay;
        private Button bt_SellRepay;
        private DateTimePicker dtp_SellRepay;
        private Label label33;
        private Label label32;
        private Label label31;
        private Label lb_SellUnpayStill;
        private Label lb_SellUnpay;
        private Label lb_StorageUnpayStill;
        private Label lb_StorageUnpay;
        private TextBox tb_StorageRepay;
        private Button bt_StorageRepay;
        private DateTimePicker dtp_StorageRepay;
        private Label label36;
        private Label label37;
        private Label label38;
        private DataGridView dgv_StorageRepay;
        private Label lb_StorageTotal;
        private Button bt_ExportDetailed;
        private TextBox tb_MemberSellRecord;
        private Label label34;
        private Label lb_SellUnpaidSum;
        private Button bt_SellRecordToExcel;
        private GroupBox groupBox3;
        private Button shopMessagesSaveBt;
        private TextBox shopContactPhoneTB;
        private TextBox shopContactTB;
        private Label label4;
        private Label label3;
        private TextBox shopAddressTB;
        private TextBox shopNameTB;
        private Label label2;
        private Label label1;
        private TextBox tb_MemberStorageRecord;
        private Label label35;
        private Button bt_ExportStorageDetailed;
        private Label lb_StorageUnpaidSum;

        //记录是否已注册
        private bool isRegister = false;
        //注册码生成用的随机串
        private string regeditKey = "YOUR_REGISTER_KEY";

        /// <summary>
        /// Set once when the form is built, before the constructor body runs, by calling
        /// hangNamespace.hang.getCpuSN.
        /// </summary>
        private string cupSN = hangNamespace.hang.getCpuSN();

        //缓存本程序路径
        private string thisPath = Application.StartupPath;
        //定义数据库路径
        private string dbPath = Path.Combine(Application.StartupPath, "invoicing.db");
        //定义数据库密码
        private string dbPwd = "YOUR_DB_PASSWORD";
        //COM调用的缺省参数
        object missing = System.Reflection.Missing.Value;

        //备用商店名称空格汉字替换数据
        private string shopNameTBText = "";
        //备用商店地址  空格汉字替换数据
        private string shopAddressTBText = "";
        //备用商店联系人 空格汉字替换数据
        private string shopContactTBText = "";
        //备用商店电话  空格汉字替换数据
        private string shopContactPhoneTBText = "";

        //备用版本号
        private string singleChar = hangNamespace.hang.IniReadValue(thisName, "single", iniFilePath);
        /// <summary>
        /// Container for designer-created components.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public OperationWindow()
        {
            // Creates all the controls declared above; until this runs, every control field is
            // null.
            InitializeComponent();
        }

        #region 系统控件操作
        //窗体显示后显示托盘图标
        private void OperationWindow_Shown(object sender, EventArgs e)
        {
            // The icon is shown only after the form has first appeared, so it never shows while
            // the form is still loading.
            tray.Visible = true;
        }
        //关闭主窗体则最小化到托盘
        private void OperationWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            //最小化到托盘
            this.Visible = false;
            // Cancelling turns every close, including the title-bar button, into a hide, so the
            // form object and its data stay alive.
            e.Cancel = true;
            tray.Visible = true;
            tray.ShowBalloonTip(3, "提示", "程序仍在运行！\n如要打开，请点击图标", ToolTipIcon.Info);
            // Blocks the UI thread for two seconds while the balloon is up; hiding and showing the
            // icon again afterwards removes it from the notification area and adds it back.
            Thread.Sleep(2000);
            tray.Visible = false;
            tray.Visible = true;
        }
        //点击“退出”菜单退出程序
        private void trayExit_Click(object sender, EventArgs e)
        {
            tray.Visible = false;
            // Environment.Exit ends the process directly, because calling Close would raise
            // FormClosing, which cancels every close.
            Environment.Exit(0);
        }
        //鼠标左键点击图标，显示主窗体
        private void tray_MouseUp(object sender, MouseEventArgs e)
        {
            // Only a left click restores the window; other buttons do nothing in this handler.
            if (e.Button == MouseButtons.Left)
            {
                this.Visible = true;
            }
        }
        #endregion

        //公用函数区域

        #region 设置DateTimePicker的Format属性为自定义模式，并设置显示格式为yyyy-MM-dd
        private void dateFormat(DateTimePicker DTP)
        {
            // Custom format is needed, otherwise CustomFormat is ignored and the picker shows the
            // system's date style.
            DTP.Format = DateTimePickerFormat.Custom;
            DTP.CustomFormat = "yyyy-MM-dd";
        }
        #endregion


        //显示数据函数
        private int showMessages(DataGridView DGV, string sqlStr, byte columnCount)
        {
            // Clears the old rows first because rows are then addressed by the running counter
            // addRows, starting at 0.
            DGV.Rows.Clear();
            // A new wrapper and connection per call; the reader below needs the connection open
            // until the loop finishes, so it is closed only after reading.
            SQLiteNamespace.SQLite SQLite = new SQLiteNamespace.SQLite(dbPath, dbPwd);
            SQLite.OpenConnection();

            SQLiteDataReader dataRead = SQLite.GetData(sqlStr);

            int addRows = 0;
            if (dataRead.HasRows)
            {
                while (dataRead.Read())
                {
                    // Rows are added by position, so DGV must already have at least columnCount
                    // columns and no rows left over from before the clear.
                    DGV.Rows.Add();
                    //循环向DataGridView添加数据
                    for (int i = 0; i < columnCount; i++)
                    {
                        // Every value is stored as a string; a NULL column becomes an empty string
                        // through DBNull's ToString.
                        DGV.Rows[addRows].Cells[i].Value = dataRead[i].ToString();
                    }
                    addRows++;
                }
            }
            SQLite.CloseConnection();
            // Returns the number of rows loaded, for example 3 for a query that yields three rows,
            // and 0 when the query has no rows.
            return addRows;
        }


        //保存信息到特定数据表的函数（row：编辑过的行）
        private void selectedSave(DataGridViewRow row, string tableName, string columnName, string sqlStrUpdate, string sqlStrInsert)
        {
            // Both statements are built by the caller beforehand; this method only chooses which
            // one runs.
            SQLiteNamespace.SQLite SQLite = new SQLiteNamespace.SQLite(dbPath, dbPwd);
            SQLite.OpenConnection();
            string sqlStr = "";

            //如果第一列有数据就表示已有数据，修改
            if (row.Cells[0].Value != null)
            {
                sqlStr = sqlStrUpdate;
            }
            else if (row.Cells[1].Value != null)//第二列有数据就表示新增数据
            {
                // Checks for an existing record with the name in the second cell, with quotes
                // doubled; tableName and columnName are inserted as they are, so callers must pass
                // fixed identifiers.
                SQLiteDataReader dr = SQLite.GetData(string.Format("SELECT {0} FROM {1} WHERE {0}='{2}'", columnName, tableName, row.Cells[1].Value.ToString().Trim().Replace("'", "''")));
                //检测是否存在名称相同的，如果存在则执行修改，否则执行新增操作
                if (dr.HasRows)
                {
                    // Any matching row selects the update statement, so a name that already exists
                    // is updated, not inserted a second time.
                    while (dr.Read())
                    {
                        sqlStr = sqlStrUpdate;
                    }
                }
                else
                {
                    sqlStr = sqlStrInsert;
                }
            }
            else
            {
                // With both the key cell and the name cell empty, nothing is executed and sqlStr
                // stays empty.
                MessageBox.Show("名称不能为空，请先填写名称！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
            }

            //只有当以上if分支按执行才会执行“更新”或“新增”命令
            if (sqlStr != "")
            {
                // Runs at most one statement, and only when a branch above chose one.
                SQLite.updateData(sqlStr);
            }

            SQLite.CloseConnection();
        }


        #region “************************账目”功能区域

        #region 出货控件

        #region 定义详细数据DataGridView属性
        /// <summary>
        /// Sets up the three grids on the sales tab and loads goods and members into them; it must
        /// run before controlsTotalAmount is used on sellInvoicesDGV, which reads that grid's
        /// columns 2, 4 and 6 by index.
        /// </summary>
        private void SellTabFun()
        {
            //商品名录
            sellGoodsDGV.RowHeadersVisible = false;
            sellGoodsDGV.ReadOnly = true;
            sellGoodsDGV.AllowUserToAddRows = false;
            //添加5列
            sellGoodsDGV.ColumnCount = 5;
            sellGoodsDGV.Columns[0].Name = "名称";
            sellGoodsDGV.Columns[0].Width = 130;
            sellGoodsDGV.Columns[1].Name = "售价";
            sellGoodsDGV.Columns[1].Width = 52;
            sellGoodsDGV.Columns[1].HeaderCell.Style.Font = new Font("UTF-8", 7);
            sellGoodsDGV.Columns[2].Name = "库存";
            sellGoodsDGV.Columns[2].Width = 52;
            sellGoodsDGV.Columns[2].HeaderCell.Style.Font = new Font("UTF-8", 7);
            sellGoodsDGV.Columns[3].Name = "商品折扣";
            sellGoodsDGV.Columns[3].Width = 53;
            sellGoodsDGV.Columns[3].HeaderCell.Style.Font = new Font("UTF-8", 7);
            sellGoodsDGV.Columns[4].Name = "成本";
            sellGoodsDGV.Columns[4].Width = 60;

            // Column order in the query must match the five grid columns, because showMessages
            // copies values by position.
            showMessages(sellGoodsDGV, "SELECT GoodsName, GoodsPrice, GoodsStock, GoodsDiscount, GoodsCost FROM GoodsMessages", 5);

            //已出货订单
            sellInvoicesDGV.RowHeadersVisible = false;
            sellInvoicesDGV.Rows.Clear();
            // Seven columns: name, unit price, quantity, goods discount, line total, cost, cost
            // total; columns 4 and 6 feed the totals.
            sellInvoicesDGV.ColumnCount = 7;
            sellInvoicesDGV.Columns[0].Name = "名称";
            sellInvoicesDGV.Columns[0].Width = 157;
            sellInvoicesDGV.Columns[0].ReadOnly = true;
            sellInvoicesDGV.Columns[1].Name = "单价";
            sellInvoicesDGV.Columns[1].Width = 75;
            // As on the stock-in tab: a read-only column would lock the added lines under Mono.
            sellInvoicesDGV.Rows[sellInvoicesDGV.NewRowIndex].Cells[1].ReadOnly = true;
            sellInvoicesDGV.Columns[2].Name = "数量";
            sellInvoicesDGV.Columns[2].Width = 60;
            sellInvoicesDGV.Rows[sellInvoicesDGV.NewRowIndex].Cells[2].ReadOnly = true;
            sellInvoicesDGV.Columns[3].Name = "商品折扣";
            sellInvoicesDGV.Columns[3].Width = 78;
            sellInvoicesDGV.Columns[3].HeaderCell.Style.Font = new Font("UTF-8", 8);
            sellInvoicesDGV.Rows[sellInvoicesDGV.NewRowIndex].Cells[3].ReadOnly = true;
            sellInvoicesDGV.Columns[4].Name = "合计";
            sellInvoicesDGV.Columns[4].Width = 75;
            // Line total is never typed in; it is computed, and controlsTotalAmount reads it from
            // column 4.
            sellInvoicesDGV.Columns[4].ReadOnly = true;
            sellInvoicesDGV.Columns[5].Name = "成本";
            sellInvoicesDGV.Columns[5].Width = 75;
            // Read as column 6 by controlsTotalAmount to form the sales cost total.
            sellInvoicesDGV.Columns[6].Name = "成本合计";

            //会员名录
            sellMemberDGV.RowHeadersVisible = false;
            sellMemberDGV.ReadOnly = true;
            sellMemberDGV.AllowUserToAddRows = false;
            //添加3列
            sellMemberDGV.ColumnCount = 3;
            sellMemberDGV.Columns[0].Name = "名称";
            sellMemberDGV.Columns[0].Width = 88;
            sellMemberDGV.Columns[1].Name = "积分";
            sellMemberDGV.Columns[1].Width = 70;
            sellMemberDGV.Columns[2].Name = "折扣";
            sellMemberDGV.Columns[2].Width = 50;
            sellMemberDGV.Columns[2].HeaderCell.Style.Font = new Font("UTF-8", 7);

            // Member name, points and discount rate in that order, to match the three grid
            // columns.
            showMessages(sellMemberDGV, "SELECT MemberName, MemberScore, Discount FROM MemberMessages", 3);

            //设置日期显示格式
            dateFormat(sellDTP);
        }
        #endregion


        #endregion

        #endregion

        #region 计算合计函数
        /// <summary>
        /// Has two modes. With DiscountPriceLb given (sales), it sums quantity from column 2, line
        /// total from column 4 and cost total from column 6, then applies the member discount.
        /// Without it (stock-in), it sums quantity from column 2 and total from column 3. The label
        /// passed in only selects the mode; the discounted total is written to
        /// discountSellTotalPriceLb.
        /// </summary>
        private void controlsTotalAmount(DataGridView DGV, Label TotalQuantityLb, Label TotalPriceLb, TextBox PayTb, Label DiscountPriceLb=null)
        {
            //减一表示扣除新增行
            int rowCount = DGV.Rows.Count - 1;
            //计算DataGridView中的数量和总价
            decimal totalQuantity = 0.0m;
            decimal totalPrice = 0.0m;
            decimal totalDiscountPrice = 0.0m;
            decimal totalCost = 0.0m;

            // Every counted cell is parsed with decimal.Parse, so an empty or non-numeric cell in
            // a finished row throws.
            for (int i = 0; i < rowCount; i++)
            {
                totalQuantity = totalQuantity + decimal.Parse(DGV.Rows[i].Cells[2].Value.ToString());
                if (DiscountPriceLb != null)
                {
                    totalPrice = totalPrice + decimal.Parse(DGV.Rows[i].Cells[4].Value.ToString());
                    totalCost = totalCost + decimal.Parse(DGV.Rows[i].Cells[6].Value.ToString());
                }
                else
                {
                    totalPrice = totalPrice + decimal.Parse(DGV.Rows[i].Cells[3].Value.ToString());
                }
            }
            TotalQuantityLb.Text = totalQuantity.ToString();
            // Rounded to one decimal place, for example lines of 12.34 and 5.5 give 17.84, shown
            // as 17.8.
            TotalPriceLb.Text = Math.Round(totalPrice, 1).ToString();
            //折扣后总价
            if (DiscountPriceLb != null)
            {
                // An empty discount box means no discount (factor 1); any other text must parse as
                // a decimal or this throws.
                if (MemberDiscountTb.Text.Trim() == "")
                {
                    totalDiscountPrice = totalPrice * 1;
                }
                else
                {
                    totalDiscountPrice = totalPrice * decimal.Parse(MemberDiscountTb.Text);
                }
                
                // For example a total of 100 with discount 0.85 shows 85.0 here and pre-fills the
                // pay box with the same amount.
                discountSellTotalPriceLb.Text = Math.Round(totalDiscountPrice, 1).ToString();
                PayTb.Text = Math.Round(totalDiscountPrice, 1).ToString();

                // Cost total is shown unrounded, unlike the price totals.
                sellTotalCostLb.Text = totalCost.ToString();
            }
            else
            {
                PayTb.Text = Math.Round(totalPrice, 1).ToString();
            }
        }
        #endregion

        #region 积分操作函数
        //查询积分并修改积分
        private bool upDateScore(string memberName, int changeScore)
        {
            // Stays 0 when the member is not found, so a missing member's new score is just
            // changeScore, clamped at 0.
            int memberScore = 0;
            int newScore;

            // Uses the SQLite provider directly instead of the wrapper, so the read and the write
            // share one transaction.
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath + ";Password=" + dbPwd);

            conn.Open();
            // Opening happens outside the try, so a failure to open propagates to the caller and
            // is not turned into false.
            SQLiteTransaction tran = conn.BeginTransaction();

            try
            {
                SQLiteCommand command = new SQLiteCommand("SELECT MemberScore FROM MemberMessages WHERE MemberName = @memberName", conn);
                command.Parameters.AddWithValue("@memberName", memberName);
                SQLiteDataReader rdScore = command.ExecuteReader();
                //获取积分，即第一列数据
                if (rdScore.HasRows)
                {
                    while (rdScore.Read())
                    {
                        // If several members share the name, the last row read wins.
                        memberScore = int.Parse(rdScore[0].ToString());
                    }
                }
                // For example score 30 with changeScore -50 gives -20, which the check below
                // raises to 0.
                newScore = memberScore + changeScore;
                //积分小于0时，赋值为0
                if (newScore < 0)
                {
                    newScore = 0;
                }
                //修改积分
                command = new SQLiteCommand("UPDATE MemberMessages SET MemberScore = @memberScore WHERE MemberName = @memberName", conn);
                command.Parameters.AddWithValue("@memberScore", newScore.ToString());
                command.Parameters.AddWithValue("@memberName", memberName);
                command.ExecuteNonQuery();
                // Returns true even when no member row matched, because an UPDATE that touches
                // nothing does not throw.
                tran.Commit();
                conn.Close();
                conn = null;
                return true;
            }
            catch
            {
                // Any failure in the read, parse or update rolls back and returns false.
                tran.Rollback();
                conn.Close();
                conn = null;

                return false;
            }
        }
        #endregion

        #region 货物库存变动函数
        /// <summary>
        /// Applies the first rowCount lines of an invoice grid to GoodsMessages, matching goods by
        /// name. plusOrMinus "plus" adds the quantity to stock and "minus" subtracts it; buyOrSell
        /// "buy" or "sell" decides which price column is read and which tables are written. A
        /// non-zero orderNumber also writes one detail row per line. The first failing line closes
        /// the connection, shows a message and returns false.
        /// </summary>
        private bool upDateStorage(DataGridView DGV, int rowCount, string plusOrMinus, string buyOrSell, Int64 orderNumber = 0)
        {
            SQLiteNamespace.SQLite SQLite = new SQLiteNamespace.SQLite(dbPath, dbPwd);
            SQLite.OpenConnection();
            //根据商品名称比较，避免修改商品名称导致无法获取库存与结余
            for (int i = 0; i < rowCount; i++)
            {
                try
                {
                    // Goods are matched by name with quotes doubled, so a line whose name is not
                    // in the goods list finds no stock row.
                    string inputGoodsName = DGV.Rows[i].Cells[0].Value.ToString().Replace("'", "''");
                    //新成本=成本（原）*库存（原）+购货成本*数量  /  库存（原）+数量
                    //定义库存（原）及成本（原）
                    decimal unitPrice = 0;//DGV第2列:单价（进货——购入单价，出货——售出单价）
                    decimal quantity = decimal.Parse(DGV.Rows[i].Cells[2].Value.ToString());//DGV第3列:进货数量

                    // Only a sell-and-plus call takes its price from column 3; all other calls
                    // take it from column 1.
                    if (buyOrSell == "sell" && plusOrMinus == "plus")
                        unitPrice = decimal.Parse(DGV.Rows[i].Cells[3].Value.ToString());
                    else
                        unitPrice = decimal.Parse(DGV.Rows[i].Cells[1].Value.ToString());

                    decimal newCost = 0;
                    decimal newStock = 0;

                    List<string> DBResult = new List<string>();
                    // LIMIT 1 takes a single row even if names repeat; DBResult then holds cost
                    // and stock as strings, or stays empty when nothing matched.
                    SQLiteDataReader DBCostAndStock = SQLite.GetData(string.Format("SELECT GoodsCost,GoodsStock FROM GoodsMessages WHERE GoodsName = '{0}' LIMIT 1", inputGoodsName));
                    if (DBCostAndStock.HasRows)
                    {
                        while (DBCostAndStock.Read())
                        {
                            for (int t = 0; t < 2; t++)
                                DBResult.Add(DBCostAndStock[t].ToString());
                        }
                    }

                    if (plusOrMinus == "plus")
                    {
                        //新成本价：按原成本、原库存与本次单价、数量加权平均
                        newCost = Math.Round(((decimal.Parse(DBResult[0]) * decimal.Parse(DBResult[1])) + (unitPrice * quantity)) / (decimal.Parse(DBResult[1]) + quantity), 2);
                        //库存：库存+丢入（退回）数量
                        newStock = decimal.Parse(DBResult[1]) + quantity;
                    }
                    else if (plusOrMinus == "minus")
                    {
                        // Reverses the average, for example cost 11 with stock 30, minus 10 units
                        // at 13, gives (330 - 130) / 20 = 10.00 and stock 20.
                        newStock = decimal.Parse(DBResult[1]) - quantity;
                        // When stock reaches exactly 0 the divisor would be zero, so the cost is
                        // set to the unit price instead.
                        if (newStock == 0)
                            newCost = unitPrice;
                        else
                            newCost = Math.Round(((decimal.Parse(DBResult[0]) * decimal.Parse(DBResult[1])) - (unitPrice * quantity)) / (decimal.Parse(DBResult[1]) - quantity), 2);
                    }

                    // A line that would drive stock below zero stops the loop; lines handled
                    // earlier in the same call keep the updates already written.
                    if (newStock < 0)
                    {
                        SQLite.CloseConnection();
                        MessageBox.Show("该操作会令库存小于0，故无法进行！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        return false;
                    }
                    else
                    {
                        // Cost and stock are written for every buy and for sell-and-plus; a
                        // sell-and-minus leaves the cost unchanged and writes stock only in the
                        // order branch below.
                        if (buyOrSell == "sell" && plusOrMinus == "plus" || buyOrSell == "buy")
                            SQLite.updateData(string.Format("UPDATE GoodsMessages SET GoodsCost='{0}',GoodsStock='{1}' WHERE GoodsName = '{2}'", newCost, newStock, inputGoodsName));

                        if (orderNumber != 0 && buyOrSell == "buy")
                        {
                            // Price and quantity for the stock-in detail come from row i of
                            // storageInvoicesDGV, not from DGV.
                            SQLite.updateData(string.Format("INSERT INTO StorageBillDetail(OrderNumber, GoodsName, GoodsCost, GoodsQuantity) VALUES('{0}','{1}','{2}','{3}')", orderNumber, inputGoodsName, EscapeSqlText(storageInvoicesDGV.Rows[i].Cells[1].Value), EscapeSqlText(storageInvoicesDGV.Rows[i].Cells[2].Value)));
                        }
                        else if (orderNumber != 0 && buyOrSell == "sell")
                        {
                            SQLite.updateData(string.Format("UPDATE GoodsMessages SET GoodsStock='{0}' WHERE GoodsName = '{1}'", newStock, inputGoodsName));
                            // Stores cost from column 5, quantity from column 2, price from column
                            // 1, goods discount from column 3, and the member discount from the
                            // discount box.
                            SQLite.updateData(string.Format("INSERT INTO SellBillDetail(OrderNumber, GoodsName, GoodsCost, GoodsQuantity, GoodsPrice, GoodsDiscount, MemberDiscount) VALUES('{0}','{1}','{2}','{3}','{4}','{5}','{6}')", orderNumber, inputGoodsName, EscapeSqlText(DGV.Rows[i].Cells[5].Value), EscapeSqlText(DGV.Rows[i].Cells[2].Value), EscapeSqlText(DGV.Rows[i].Cells[1].Value), EscapeSqlText(DGV.Rows[i].Cells[3].Value), EscapeSqlText(MemberDiscountTb.Text)));
                        }
                    }
                }
                catch
                {
                    // Reached on any exception in the line, including indexing the empty DBResult
                    // when the goods name is missing and parse errors on a cell.
                    SQLite.CloseConnection();
                    MessageBox.Show("该订单中商品不存在于名录中，故无法删除！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            SQLite.CloseConnection();
            return true;
        }

        //将值转为SQL单引号字符串内容
        private static string EscapeSqlText(object value)
        {
            // A null value becomes an empty string, and each quote is doubled, for example it's
            // becomes it''s, so the value fits between SQL single quotes.
            return Convert.ToString(value).Replace("'", "''");
        }
        #endregion

        #region 删除操作函数
        /// <summary>
        /// Deletes every database row whose columnName equals the current grid row's cell at
        /// cellsIndex, then updates the grid only if the statement succeeded. deleteOne false
        /// clears the whole grid after success, for when one key covers every displayed row.
        /// showMessageBox false skips both the confirmation and the empty-row message.
        /// </summary>
        private void DeleteSelected(DataGridView DGV, string tableName, string columnName, int cellsIndex, bool showMessageBox = true, bool deleteOne = true)
        {
            bool isDelete = true;
            //“进销存管理系统”删除提醒窗口
            if (showMessageBox)
                isDelete = MessageBox.Show("确认要删除该行数据吗？", "删除确认", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK;

            if (isDelete)
            {
                SQLiteNamespace.SQLite SQLite = new SQLiteNamespace.SQLite(dbPath, dbPwd);
                SQLite.OpenConnection();

                string sqlComStr = "";
                bool SQLiteResult = false;
                try
                {
                    // Throws when there is no current row or the cell is empty; the catch leaves
                    // sqlComStr empty, so nothing is executed.
                    sqlComStr = string.Format("DELETE FROM {0} WHERE {1}='{2}'", tableName, columnName, DGV.CurrentRow.Cells[cellsIndex].Value.ToString().Replace("'", "''"));
                }
                catch
                {
                    if (showMessageBox)
                        MessageBox.Show("空行删不了的，亲！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                }

                if (sqlComStr != "")
                {
                    // The grid is changed only if this returns true, so a failed delete leaves the
                    // displayed rows as they were.
                    SQLiteResult = SQLite.updateData(sqlComStr);
                }

                SQLite.CloseConnection();
                //只有当SQLite执行成功才删除DataGridView中的数据
                if (SQLiteResult)
                {
                    if (deleteOne)
                        DGV.Rows.Remove(DGV.CurrentRow);
                    else
                        DGV.Rows.Clear();
                }
            }
        }
        #endregion

        #region 执行sql语句
        //ExecuteSQLite
        private bool ExecuteSQLite(string sqlComStr)
        {
            // Runs one statement as given inside a transaction, so callers must escape any values
            // in it themselves; it returns false after a rollback if the statement throws.
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + dbPath + ";Password=" + dbPwd);
            // Opened outside the try, so a failure to open propagates and is not turned into
            // false.
            conn.Open();
            SQLiteTransaction tran = conn.BeginTransaction();

            try
            {
                SQLiteCommand command = new SQLiteCommand(sqlComStr, conn);
                command.ExecuteNonQuery();
                tran.Commit();
                conn.Close();
                conn = null;
                return true;
            }
            catch
            {
                tran.Rollback();
                conn.Close();
                conn = null;

                return false;
            }
        }
        #endregion


        //导入图片
        private void ThreadLoadImage()
        {
            // Loading is handed to hangNamespace.hang.PictureBoxLoadImage with a fixed web address
            // and the QR code picture box as target.
            hangNamespace.hang.PictureBoxLoadImage(weixinQRCodePb, "http://www.softvendor.example/softwareUpdate/weixinpay.png");
        }
    }
}
