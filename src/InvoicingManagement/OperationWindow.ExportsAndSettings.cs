/*
 * Exports sales and stock-in details from the SQLite database to new timestamped .xls files with
 * NPOI. It fills one sales order into the 销售单.xls template through Excel interop, and keeps a
 * running debt figure. It also checks registration, loads shop details, backs up and restores the
 * database file, and changes the user password. OperationWindow_Load decides between machine and
 * USB registration, and CheckRegit sets isRegister, which gates the sales detail export. Load also
 * fills the shop*TBText fields that the sales order export later writes into the template. Every
 * database step opens its own connection from dbPath and dbPwd.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Management;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;
using System.Reflection;
using System.Data.SQLite;
using SQLiteNamespace;
using hangNamespace;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace InvoicingManagement
{
    public partial class OperationWindow : Form
    {
        /// 导出销售明细触发事件
        private void bt_ExportDetailed_Click(object sender, EventArgs e)
        {
            //重载数据
            sellRecordBt_Click(null, null);

            // isRegister is set to true only by CheckRegit after a matching key, so unregistered
            // copies get only the warning. The reload above still runs in both cases.
            if (isRegister)
            {
                // The workbook is built fully in memory and written to disk only at the end. The
                // file name is stamped to the second, so two exports in the same second target one
                // file, and FileMode.Create overwrites it.
                IWorkbook hssfworkbook = new HSSFWorkbook();
                //在webbook中添加sheet
                ISheet sheet1 = hssfworkbook.CreateSheet("销售明细");
                //创建sheet的表头行
                IRow rowsheet1 = null;
                //创建文件流
                String filePath = Path.Combine(Application.StartupPath, "销售明细" + DateTime.Now.ToString("(yyyyMMddHHmmss)") + ".xls");
                //创建数据库连接
                SQLiteConnection sqlConnection = new SQLiteConnection("Data Source=" + dbPath + ";Password=" + dbPwd);
                // Open is outside the try, so a failure to open the database is not caught by the
                // handler below.
                sqlConnection.Open();
                //自动事务
                SQLiteTransaction tran = sqlConnection.BeginTransaction();
                // A failure in the query, the sheet building or the file write lands in the catch,
                // which rolls back and shows one generic error.
                try
                {
                    //将数据写在excel中
                    SQLiteCommand sQLiteCommand = new SQLiteCommand("SELECT SellBill.OrderNumber, SellBill.OrderDate, SellBill.Member, SellBillDetail.GoodsName, SellBillDetail.GoodsPrice, SellBillDetail.GoodsCost, SellBillDetail.GoodsQuantity, SellBillDetail.GoodsDiscount, SellBillDetail.MemberDiscount FROM SellBillDetail, SellBill WHERE SellBillDetail.OrderNumber = SellBill.OrderNumber AND (SellBill.OrderDate BETWEEN @startDate AND @endDate AND SellBill.Member LIKE '%' || @member || '%') ORDER BY SellBill.OrderDate DESC, SellBill.OrderNumber DESC", sqlConnection);
                    // The dates are passed as the pickers' display text, so the range matches only
                    // when OrderDate is stored in the same text form.
                    sQLiteCommand.Parameters.AddWithValue("@startDate", sellRecordStartDTP.Text);
                    sQLiteCommand.Parameters.AddWithValue("@endDate", sellRecordEndDTP.Text);
                    // An empty member box makes the pattern '%%', which matches every member.
                    sQLiteCommand.Parameters.AddWithValue("@member", tb_MemberSellRecord.Text);
                    sQLiteCommand.ExecuteNonQuery();
                    SQLiteDataReader reader = sQLiteCommand.ExecuteReader();
                    // With no rows, no header is created and the sheet stays empty, so the save
                    // step below is skipped.
                    if (reader.HasRows)
                    {
                        //设置标题字符
                        String[] bTToExcel = { "订单号", "订单日期", "会员", "商品名称", "单价", "进货价", "数量", "商品折扣", "会员折扣" };
                        //设置表头
                        rowsheet1 = sheet1.CreateRow(0);
                        // The header titles line up by index with fieldToExcel, so both arrays
                        // must keep the same order and length (nine).
                        for (int j = 0; j < bTToExcel.Length; j++)
                        {
                            rowsheet1.CreateCell(j).SetCellValue(bTToExcel[j]);
                        }
                        // Data starts on row 1, directly under the header in row 0.
                        int rowID = 1;
                        //这一块自动匹配
                        String[] fieldToExcel = { "OrderNumber", "OrderDate", "Member", "GoodsName", "GoodsPrice", "GoodsCost", "GoodsQuantity", "GoodsDiscount", "MemberDiscount" };
                        // Each reader row becomes one sheet row. Every value is written through
                        // ToString, so numbers land as text cells and DBNull becomes an empty
                        // string.
                        while (reader.Read())
                        {
                            //创建行，赋值
                            rowsheet1 = sheet1.CreateRow(rowID);

                            for (int j = 0; j < fieldToExcel.Length; j++)
                            {
                                // Column j holds field fieldToExcel[j], which matches header title
                                // bTToExcel[j].
                                rowsheet1.CreateCell(j).SetCellValue(reader[fieldToExcel[j]].ToString());
                            }
                            rowID++;
                        }
                    }
                    else
                    {
                        MessageBox.Show("数据记录为空，请正确选择日期或填写会员名称", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    }
                    //有数据时才保存excel
                    if (sheet1.PhysicalNumberOfRows > 0)
                    {
                        // PhysicalNumberOfRows is above zero only when the header row was created,
                        // that is, only when the query returned rows.
                        FileStream file = new FileStream(filePath, FileMode.Create);//新建文件 
                        hssfworkbook.Write(file);
                        file.Close();
                        MessageBox.Show("成功导出到：" + filePath);
                    }
                    // The commit runs after the file is written, so a write failure goes to the
                    // rollback path.
                    tran.Commit();
                }
                catch
                {
                    tran.Rollback();
                    MessageBox.Show("导出失败，请重试！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                // This runs after both success and failure, because the catch does not rethrow.
                sqlConnection.Close();
                sqlConnection = null;
            }
            else
            {
                // MessageBoxOptions.DefaultDesktopOnly shows the box on the default desktop, not
                // as a child of this form.
                MessageBox.Show("软件未注册，请支持正版！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        /// 销售单导出
        private void bt_SellRecordToExcel_Click(object sender, EventArgs e)
        {
            // CloseProcess("excel") is called here and again after the export, so the interop
            // session is bracketed by the same call.
            hang.CloseProcess("excel");
            // The guard counts rows in sellDetailRecordDGV, but the order data comes from
            // sellRecordDGV.CurrentRow. If that row is null, the exception reaches the outer catch
            // and its message.
            int count = sellDetailRecordDGV.RowCount;
            if (count > 0)
            {
                try
                {
                    //生成销售单excel
                    string filePath = Path.Combine(Application.StartupPath, "销售单.xls");

                    // The template 销售单.xls must already exist in the startup folder. Otherwise
                    // Open throws and the outer catch shows the install or download message.
                    Microsoft.Office.Interop.Excel.Application x1 = new Microsoft.Office.Interop.Excel.Application();
                    Microsoft.Office.Interop.Excel.Workbook book = x1.Workbooks.Open(filePath, missing
                                                , missing, missing, missing
                                                , missing, missing, missing
                                                , missing, missing, missing
                                                , missing, missing, missing
                                                , missing);
                    // Excel interop collections are 1-based, so index 4 is the fourth sheet, and
                    // the template needs at least four sheets.
                    Microsoft.Office.Interop.Excel.Worksheet sheet3 = (Microsoft.Office.Interop.Excel.Worksheet)book.Worksheets[4];

                    // Screen updating and automatic calculation are off during the many
                    // single-cell writes. They are switched back on only on the success path.
                    x1.ScreenUpdating = false;
                    x1.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;
                    // These four values come from the fields filled in OperationWindow_Load, so
                    // the shop header reflects the details at load time.
                    sheet3.Cells[7, 2] = shopNameTBText;
                    sheet3.Cells[8, 2] = shopAddressTBText;
                    sheet3.Cells[9, 2] = shopContactTBText;
                    sheet3.Cells[10, 2] = shopContactPhoneTBText;

                    // Grid column 3 goes to B13, column 1 to B14, column 0 (the order number, also
                    // used for the query) to B15, and column 7 to F18.
                    sheet3.Cells[13, 2] = sellRecordDGV.CurrentRow.Cells[3].Value;
                    sheet3.Cells[14, 2] = sellRecordDGV.CurrentRow.Cells[1].Value;
                    sheet3.Cells[15, 2] = sellRecordDGV.CurrentRow.Cells[0].Value;
                    sheet3.Cells[18, 6] = sellRecordDGV.CurrentRow.Cells[7].Value;
                    // This blanks A18:E43 (26 rows by 5 columns) so lines from an earlier export
                    // do not remain. Column F is not cleared, so the value just put in F18 stays.
                    for (int i = 18; i < 44; i++)
                    {
                        for (int j = 1; j < 6; j++)
                        {
                            sheet3.Cells[i, j] = "";
                        }
                    }

                    //SQLite连接
                    SQLiteConnection sqlConnection = new SQLiteConnection("Data Source=" + dbPath + ";Password=" + dbPwd);
                    // This connection is separate from the interop objects. The inner try/finally
                    // ensures it is closed before control returns to the outer handler.
                    sqlConnection.Open();

                    //自动事务
                    SQLiteTransaction tran = sqlConnection.BeginTransaction();
                    try
                    {
                        //将数据写在excel中
                        SQLiteCommand sQLiteCommand = new SQLiteCommand("SELECT GoodsName, GoodsPrice, GoodsQuantity, GoodsDiscount, MemberDiscount FROM SellBillDetail WHERE OrderNumber = @orderNumber", sqlConnection);
                        // Detail lines are selected by the order number from column 0 of the
                        // current sales record row.
                        sQLiteCommand.Parameters.AddWithValue("@orderNumber", Convert.ToString(sellRecordDGV.CurrentRow.Cells[0].Value));
                        sQLiteCommand.ExecuteNonQuery();
                        SQLiteDataReader reader = sQLiteCommand.ExecuteReader();
                        if (reader.HasRows)
                        {
                            //这一块自动匹配
                            String[] fieldToExcel = { "GoodsName", "GoodsPrice", "GoodsQuantity", "GoodsDiscount", "MemberDiscount" };
                            // Items fill from row 18 downward, one per row. An order with more
                            // than 26 lines runs past row 43, beyond the area cleared above.
                            int rowID = 18;
                            while (reader.Read())
                            {
                                for (int j = 0; j < fieldToExcel.Length; j++)
                                {
                                    // The raw reader value is assigned, not its string, so Excel
                                    // receives numbers as numbers here, unlike the NPOI exports.
                                    sheet3.Cells[rowID, j + 1] = reader[fieldToExcel[j]];
                                }
                                rowID++;
                            }
                        }
                        // The reader is closed before the commit, so the transaction ends with no
                        // open reader on the connection.
                        reader.Close();
                        tran.Commit();
                        // The success message appears before book.Save runs, so a failed save
                        // still follows this message with the error box.
                        MessageBox.Show("成功导出到：" + filePath);
                    }
                    catch
                    {
                        //事务回滚，不保存只写了一部分的销售单
                        tran.Rollback();
                        // Rethrowing sends control to the outer catch, so the workbook is not
                        // saved when reading the details fails.
                        throw;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }
                    x1.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationAutomatic;
                    x1.ScreenUpdating = true;
                    // With overwrite alerts off, Save writes straight back into the template file,
                    // so every export replaces 销售单.xls in place.
                    x1.AlertBeforeOverwriting = false;
                    book.Save();
                    // The workbook is closed with false because it was already saved just above.
                    book.Close(false, missing, missing);
                }
                catch
                {
                    MessageBox.Show("无法正确导出销售单，请确保正确安装微软office，或重新下载【销售单.xls】文件到软件目录！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                hang.CloseProcess("excel");
            }
            else
            {
                MessageBox.Show("请先选中需要导出的订单行！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }
        /// 计算欠款
        private void tb_SellRepay_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // The debt is the unpaid label plus the repayment, rounded to one decimal with
                // banker's rounding. For example, "-50" and "20" give -30.0 in red, and "-50" and
                // "50" give 0.0 in black.
                decimal stillDebt = Math.Round(decimal.Parse(lb_SellUnpay.Text) + decimal.Parse(tb_SellRepay.Text), 1);
                lb_SellUnpayStill.Text = stillDebt.ToString();
                if (stillDebt != 0)
                {
                    lb_SellUnpayStill.ForeColor = Color.Red;
                }
                else
                {
                    lb_SellUnpayStill.ForeColor = Color.Black;
                }
            }
            catch
            {
                // Unparsable text, such as an empty box or letters, resets the repayment to "0".
                // When that changes the text, this handler runs again with zero.
                tb_SellRepay.Text = "0";
            }
        }
        /// <summary>
        /// 窗口打开事件，主要工作为注册验证与开始自动备份数据库与加载店铺信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OperationWindow_Load(object sender, EventArgs e)
        {
            //加载验证信息，判断注册机类型
            if (singleChar == "y")
            {
                // Setting Checked can fire rbt_SingleVer_CheckedChanged, which writes "single"="y"
                // to the ini file and shows the machine code before CheckRegit runs.
                rbt_SingleVer.Checked = true;
                CheckRegit(cupSN);
            }
            else
            {
                rbt_USBVer.Checked = true;
                // In USB mode, registration is checked by the timer, so isRegister can still be
                // false right after Load returns.
                ti_CheckUSBRegit.Start();
            }
            //检验完毕，加载店铺信息
            SQLite sqlite_obj = new SQLite(dbPath, dbPwd);
            sqlite_obj.OpenConnection();
            // Only the first ShopMessages row is read. Each value is stored both in its textbox
            // and in the matching field used by the sales order export.
            SQLiteDataReader shopMessagesReader = sqlite_obj.GetData("SELECT * FROM ShopMessages LIMIT 1");
            if (shopMessagesReader.HasRows)
            {
                while (shopMessagesReader.Read())
                {
                    shopNameTB.Text = shopNameTBText = shopMessagesReader["ShopName"].ToString();
                    shopAddressTB.Text = shopAddressTBText = shopMessagesReader["ShopAddress"].ToString();
                    shopContactTB.Text = shopContactTBText = shopMessagesReader["ShopContact"].ToString();
                    shopContactPhoneTB.Text = shopContactPhoneTBText = shopMessagesReader["ContactPhone"].ToString();
                }
            }
            sqlite_obj.CloseConnection();

            //设置操作界面
            operationTabC.SelectedIndex=4;
            // SellTabFun runs after the shop details are loaded.
            SellTabFun();

            //启用数据库备份
            ti_BackupDb.Start();
            // One backup runs immediately at start-up, and the timer started above repeats it
            // afterwards.
            BackupDb();
        }
        #region 软件注册模块CheckRegit(string IDStr)、rbt_SingleVer_CheckedChanged、rbt_USBVer_CheckedChanged、ti_CheckUSBRegit_Tick、btn_Register_Click
        /// <summary>
        /// 检测是否注册
        /// </summary>
        /// <param name="IDStr">需要检测的字符串（机器码或者U盘码）</param>
        private void CheckRegit(string IDStr)
        {
            // The displayed machine code is 24 characters taken from index 4 of hang.StrToMD5 of
            // the ID plus regeditKey, so that result must have at least 28 characters.
            string machineNumMD = hang.StrToMD5(IDStr + regeditKey).Substring(4, 24);
            tb_MachineNum.Text = machineNumMD;
            // The expected key is 20 characters from index 7 of a second hash, made from the
            // machine code plus a fixed string. It is compared with the "key" value stored under
            // thisName in the ini file.
            string machineNumIni_MD = hang.StrToMD5(machineNumMD + "REGISTRATION_SALT_PLACEHOLDER").Substring(7, 20);
            string mdStr = hang.IniReadValue(thisName, "key", iniFilePath);
            // A mismatch changes nothing, so isRegister keeps its earlier value and the register
            // controls stay enabled.
            if (machineNumIni_MD == mdStr)
            {
                sellRecordBt.Enabled = true;
                bt_ExportDetailed.Enabled = true;
                isRegister = true;
                tb_RegisterNum.Text = "已注册";
                tb_RegisterNum.Enabled = false;
                btn_Register.Enabled = false;
                rbt_SingleVer.Enabled = false;
                rbt_USBVer.Enabled = false;
            }
        }
        /// <summary>
        /// 设置单机版管理模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbt_SingleVer_CheckedChanged(object sender, EventArgs e)
        {
            tb_MachineNum.Text = "";
            hang.IniWriteValue(thisName, "single", "y", iniFilePath);
            lb_MachineNum.Text = "机器码：";
            // This uses the same formula as CheckRegit applied to cupSN, so the code shown here is
            // the one CheckRegit tests in single mode.
            tb_MachineNum.Text = hang.StrToMD5(cupSN + regeditKey).Substring(4, 24);
        }
        /// <summary>
        /// 设置U盘管理模式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbt_USBVer_CheckedChanged(object sender, EventArgs e)
        {
            tb_MachineNum.Text = "";
            hang.IniWriteValue(thisName, "single", "n", iniFilePath);
            lb_MachineNum.Text = "U盘( )码：";
            try
            {
                // If GetUSBDiskPath returns an empty string, Substring(0, 1) throws and the empty
                // catch swallows it, leaving the code box blank.
                string dirveLetter = hang.GetUSBDiskPath().Substring(0, 1);
                if (dirveLetter != "" && hang.IsDiskIsReady(dirveLetter))
                {
                    // regeditKey is appended here by hand, while the timer passes only disk ID
                    // plus space and lets CheckRegit append it. Both paths therefore hash the same
                    // string.
                    string dirveLetterRegStr = hang.GetDiskID(dirveLetter) + hang.GetDiskSpace(dirveLetter)+ regeditKey;
                    tb_MachineNum.Text = hang.StrToMD5(dirveLetterRegStr).Substring(4, 24);
                    lb_MachineNum.Text = "U盘(" + dirveLetter + ")码：";
                }
                else
                {
                    tb_MachineNum.Text = "";
                    MessageBox.Show("找不到合适的U盘！");
                }
            }
            catch
            { }
        }
        /// 选择数据库恢复
        private void bt_ChoseDb_Click(object sender, EventArgs e)
        {
            tb_ChoseDb.Text = "";
            string openFilePath = hang.OpenFileDialog("db Files(*.db)|*.db");
            // The chosen path is only stored in tb_ChoseDb. bt_RestoreDb_Click reads it from there
            // later.
            tb_ChoseDb.Text = openFilePath;
        }
        //数据库手动备份
        private void bt_BackupDb_Click(object sender, EventArgs e)
        {
            //打开文件窗口选择保存位置
            string backupPath = "";
            //选择保存文件路径
            FolderBrowserDialog FolderBrowserDialog1 = new FolderBrowserDialog();
            // If the dialog is cancelled, backupPath stays "". Directory.Exists("") is false and
            // CreateDirectory("") throws, so the catch switches to the fixed backup folder.
            if (FolderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                backupPath = FolderBrowserDialog1.SelectedPath;
            }
            if (!Directory.Exists(backupPath))
            {
                try
                {
                    Directory.CreateDirectory(backupPath);
                }
                catch
                {
                    backupPath = "C:\\示例数据备份";
                    Directory.CreateDirectory(backupPath);
                }
            }
            //备份
            File.Copy(Path.Combine(Application.StartupPath, "invoicing.db"),
                             Path.Combine(backupPath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".db"), true);
            // The copy reads invoicing.db from the startup folder, not from dbPath, and names the
            // copy after the current second, overwriting a same-named file.
            MessageBox.Show("成功备份到[ " + backupPath + " ]文件夹");
        }
        //数据库还原
        private void bt_RestoreDb_Click(object sender, EventArgs e)
        {
            try
            {
                //获得还原数据文件路径
                string recoverPath = tb_ChoseDb.Text;
                // Only an existing file is restored, and anything else only shows the path
                // message.
                if (File.Exists(recoverPath))
                {
                    //还原：先复制到旁边，复制成功后再替换数据库
                    string restoringPath = Path.Combine(Application.StartupPath, "invoicing.db.restore");
                    // The backup is first copied beside the live database, so a failed copy leaves
                    // the current invoicing.db untouched.
                    File.Copy(recoverPath, restoringPath, true);
                    File.Delete(Path.Combine(Application.StartupPath, "invoicing.db"));
                    // The live database is replaced only after the copy succeeded, by deleting it
                    // and renaming the copy into its place.
                    File.Move(restoringPath, Path.Combine(Application.StartupPath, "invoicing.db"));
                    MessageBox.Show("成功还原数据！");
                }
                else
                {
                    MessageBox.Show("文件路径不正确，请重新选择！");
                }
            }
            catch
            {
                MessageBox.Show("还原数据失败，请重启系统后重试！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        /// <summary>
        /// The timer turns itself off during each check. It stays off once the USB drive registers,
        /// and otherwise it is turned back on to poll again.
        /// </summary>
        private void ti_CheckUSBRegit_Tick(object sender, EventArgs e)
        {
            ti_CheckUSBRegit.Enabled = false;
            try
            {
                string dirveLetter = hang.GetUSBDiskPath().Substring(0, 1);
                if (dirveLetter != "" && hang.IsDiskIsReady(dirveLetter))
                {
                    string dirveLetterRegStr = hang.GetDiskID(dirveLetter) + hang.GetDiskSpace(dirveLetter);
                    // CheckRegit appends regeditKey itself, so this input matches the string
                    // hashed in rbt_USBVer_CheckedChanged.
                    CheckRegit(dirveLetterRegStr);
                    if (isRegister)
                    {
                        return;
                    }
                }
            }
            catch
            { }
            ti_CheckUSBRegit.Enabled = true;
        }
        private void btn_Register_Click(object sender, EventArgs e)
        {
            // Only the trimmed key is stored here. CheckRegit reads it from the ini file whenever
            // it runs, at load or on a USB timer tick.
            hang.IniWriteValue(thisName, "key", tb_RegisterNum.Text.Trim(), iniFilePath);
            MessageBox.Show("注册码已导入，请退出软件后重新打开，检查是否成功注册！");
        }
        #endregion
        #region 修改密码bt_SubmitNewPwd_Click
        private void bt_SubmitNewPwd_Click(object sender, EventArgs e)
        {
            // The raw texts are compared, but the trimmed text is hashed. So "abc " typed twice
            // passes and stores the hash of "abc", while "abc " against "abc" is rejected.
            if (tb_NewPwd.Text == tb_SureNewPwd.Text)
            {
                SQLiteConnection sqlConnection = new SQLiteConnection("Data Source=" + dbPath + ";Password=" + dbPwd);
                sqlConnection.Open();
                //自动事务
                SQLiteTransaction tran = sqlConnection.BeginTransaction();
                try
                {
                    //将数据写在数据库中
                    SQLiteCommand sQLiteCommand = new SQLiteCommand("UPDATE User SET UserPassword = @userPassword WHERE UserName = @userName", sqlConnection);
                    sQLiteCommand.Parameters.AddWithValue("@userPassword", hang.StrToMD5(tb_NewPwd.Text.Trim()));
                    // The row updated is the one whose UserName equals hang.userNameStr. If no row
                    // matches, zero rows change and the success message still shows.
                    sQLiteCommand.Parameters.AddWithValue("@userName", hang.userNameStr);
                    sQLiteCommand.ExecuteNonQuery();
                    tran.Commit();
                    sqlConnection.Close();
                    sqlConnection = null;
                    MessageBox.Show("修改成功！");
                    tb_NewPwd.Text = "";
                    tb_SureNewPwd.Text = "";
                }
                catch
                {
                    tran.Rollback();
                    sqlConnection.Close();
                    sqlConnection = null;
                    MessageBox.Show("修改失败，请重启系统后尝试！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
            }
            else
            {
                MessageBox.Show("密码不一致，请修改！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
            }
        }
        #endregion
        #region 数据备份ti_BackupDb_Tick、BackupDb()
        //备份数据库计时器
        private void ti_BackupDb_Tick(object sender, EventArgs e)
        {
            // The timer is off during the copy so that a slow backup does not overlap the next
            // tick.
            ti_BackupDb.Enabled = false;
            BackupDb();
            ti_BackupDb.Enabled = true;
        }
        //备份数据库
        private void BackupDb()
        {
            // Automatic backups always go to this fixed folder. Any failure, such as a locked file
            // or missing rights, is swallowed silently.
            string backupPath = "C:\\示例数据备份";
            try
            {
                if (!Directory.Exists(backupPath))
                {
                    Directory.CreateDirectory(backupPath);
                }
                File.Copy(Path.Combine(Application.StartupPath, "invoicing.db"),
                                        Path.Combine(backupPath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".db"),
                                        true);
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// This follows the same steps as the sales detail export, but it has no registration gate,
        /// filters by supplier and writes six columns.
        /// </summary>
        private void bt_ExportStorageDetailed_Click(object sender, EventArgs e)
        {
            //重载数据
            storageRecordBt_Click(null, null);

            IWorkbook hssfworkbook = new HSSFWorkbook();
            //在webbook中添加sheet
            ISheet sheet1 = hssfworkbook.CreateSheet("入库明细");
            //创建sheet的表头行
            IRow rowsheet1 = null;
            //创建文件流
            String filePath = Path.Combine(Application.StartupPath, "入库明细" + DateTime.Now.ToString("(yyyyMMddHHmmss)") + ".xls");
            //创建数据库连接
            SQLiteConnection sqlConnection = new SQLiteConnection("Data Source=" + dbPath + ";Password=" + dbPwd);
            sqlConnection.Open();
            //自动事务
            SQLiteTransaction tran = sqlConnection.BeginTransaction();
            try
            {
                //将数据写在excel中
                SQLiteCommand sQLiteCommand = new SQLiteCommand("SELECT StorageBill.OrderNumber, StorageBill.OrderDate, StorageBill.Supplier, StorageBillDetail.GoodsName, StorageBillDetail.GoodsCost, StorageBillDetail.GoodsQuantity FROM StorageBillDetail, StorageBill WHERE StorageBillDetail.OrderNumber = StorageBill.OrderNumber AND (StorageBill.OrderDate BETWEEN @startDate AND @endDate AND StorageBill.Supplier LIKE '%' || @supplier || '%') ORDER BY StorageBill.OrderDate DESC, StorageBill.OrderNumber DESC", sqlConnection);
                // As in the sales export, the dates are bound as the pickers' display text, and an
                // empty supplier box matches every supplier.
                sQLiteCommand.Parameters.AddWithValue("@startDate", storageRecordStartDTP.Text);
                sQLiteCommand.Parameters.AddWithValue("@endDate", storageRecordEndDTP.Text);
                sQLiteCommand.Parameters.AddWithValue("@supplier", tb_MemberStorageRecord.Text);
                sQLiteCommand.ExecuteNonQuery();
                SQLiteDataReader reader = sQLiteCommand.ExecuteReader();
                // With no rows, no header is created, so the save step below is skipped.
                if (reader.HasRows)
                {
                    //设置标题字符
                    String[] bTToExcel = {"订单号","订单日期","供应商","商品名称","进货价","数量"};
                    //设置表头
                    rowsheet1 = sheet1.CreateRow(0);
                    for (int j = 0; j < bTToExcel.Length; j++)
                    {
                        rowsheet1.CreateCell(j).SetCellValue(bTToExcel[j]);
                    }
                    int rowID = 1;
                    //这一块自动匹配
                    String[] fieldToExcel = { "OrderNumber", "OrderDate", "Supplier", "GoodsName", "GoodsCost", "GoodsQuantity" };
                    while (reader.Read())
                    {
                        //创建行，赋值
                        rowsheet1 = sheet1.CreateRow(rowID);

                        for (int j = 0; j < fieldToExcel.Length; j++)
                        {
                            // Values are written as strings, so costs and quantities land as text
                            // cells.
                            rowsheet1.CreateCell(j).SetCellValue(reader[fieldToExcel[j]].ToString());
                        }
                        rowID++;
                    }
                }
                else
                {
                    MessageBox.Show("数据记录为空，请正确选择日期或填写会员名称", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                }
                //有数据时才保存excel
                if (sheet1.PhysicalNumberOfRows > 0)
                {
                    // This runs only when the header exists, that is, when the query returned
                    // rows, and FileMode.Create overwrites a same-named file.
                    FileStream file = new FileStream(filePath, FileMode.Create);//新建文件 
                    hssfworkbook.Write(file);
                    file.Close();
                    MessageBox.Show("成功导出到：" + filePath);
                }
                tran.Commit();
            }
            catch
            {
                tran.Rollback();
                MessageBox.Show("导出失败，请重试！", "注意:", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
            // The connection is closed after both success and a caught failure, because the catch
            // does not rethrow.
            sqlConnection.Close();
            sqlConnection = null;
        }

        /// <summary>
        /// Owned components are disposed only when disposing is true and components exists, and
        /// then the base Form cleanup runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
