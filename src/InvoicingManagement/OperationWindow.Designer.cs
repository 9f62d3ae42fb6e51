using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace InvoicingManagement
{
    partial class OperationWindow
    {
        private void InitializeComponent()
        {
            this.components = new Container();
            this.tray = new NotifyIcon(this.components);
            this.trayMenu = new ContextMenuStrip(this.components);
            this.trayExit = new ToolStripMenuItem();
            this.ti_CheckUSBRegit = new Timer(this.components);
            this.ti_BackupDb = new Timer(this.components);
            this.operationTabC = new TabControl();
            this.memberTabP = new TabPage();
            this.goodsTabG = new TabPage();
            this.tabPage2 = new TabPage();
            this.tabPage3 = new TabPage();
            this.tabPage4 = new TabPage();
            this.tabPage5 = new TabPage();
            this.tabPage1 = new TabPage();
            this.groupBox1 = new GroupBox();
            this.groupBox2 = new GroupBox();
            this.groupBox3 = new GroupBox();
            this.groupBox4 = new GroupBox();
            this.label5 = new Label();
            this.memberSearchTb = new TextBox();
            this.bt_NeedMaintenance = new Button();
            this.memberDeleteBt = new Button();
            this.memberDGV = new DataGridView();
            this.label26 = new Label();
            this.goodsSearchTb = new TextBox();
            this.bt_LowStocks = new Button();
            this.goodsDeleteBt = new Button();
            this.goodsDGV = new DataGridView();
            this.label22 = new Label();
            this.storageGoodsSearchTb = new TextBox();
            this.storageGoodsDGV = new DataGridView();
            this.storageInvoicesDGV = new DataGridView();
            this.label6 = new Label();
            this.storageTotalQuantityLb = new Label();
            this.label8 = new Label();
            this.storageTotalPriceLb = new Label();
            this.label10 = new Label();
            this.storageDTP = new DateTimePicker();
            this.storageSupplierNameLb = new Label();
            this.storageSupplierNameTB = new TextBox();
            this.label9 = new Label();
            this.storagePayTB = new TextBox();
            this.label7 = new Label();
            this.storageUnpaidLb = new Label();
            this.label11 = new Label();
            this.storageRemarksTB = new TextBox();
            this.invoicesDeleteBt = new Button();
            this.storageSaveBt = new Button();
            this.storageRecordStartDTP = new DateTimePicker();
            this.storageRecordEndDTP = new DateTimePicker();
            this.label35 = new Label();
            this.tb_MemberStorageRecord = new TextBox();
            this.storageRecordBt = new Button();
            this.storageUnpaidDTP = new DateTimePicker();
            this.storageUnpaidBt = new Button();
            this.bt_ExportStorageDetailed = new Button();
            this.storageRecordDelBt = new Button();
            this.storageRecordDGV = new DataGridView();
            this.lb_StorageTotal = new Label();
            this.lb_StorageUnpaidSum = new Label();
            this.dgv_StorageRepay = new DataGridView();
            this.storageDetailRecordDGV = new DataGridView();
            this.label38 = new Label();
            this.lb_StorageUnpay = new Label();
            this.label37 = new Label();
            this.tb_StorageRepay = new TextBox();
            this.label36 = new Label();
            this.lb_StorageUnpayStill = new Label();
            this.dtp_StorageRepay = new DateTimePicker();
            this.bt_StorageRepay = new Button();
            this.label23 = new Label();
            this.sellGoodsSearchTb = new TextBox();
            this.sellGoodsDGV = new DataGridView();
            this.memberNameLb = new Label();
            this.sellMemberNameTB = new TextBox();
            this.label21 = new Label();
            this.MemberDiscountTb = new TextBox();
            this.sellMemberDGV = new DataGridView();
            this.label24 = new Label();
            this.label19 = new Label();
            this.sellInvoicesDGV = new DataGridView();
            this.label16 = new Label();
            this.sellTotalQuantityLb = new Label();
            this.label17 = new Label();
            this.sellTotalPriceLb = new Label();
            this.label20 = new Label();
            this.discountSellTotalPriceLb = new Label();
            this.label25 = new Label();
            this.sellTotalCostLb = new Label();
            this.label15 = new Label();
            this.sellDTP = new DateTimePicker();
            this.label14 = new Label();
            this.sellPayTb = new TextBox();
            this.label13 = new Label();
            this.sellUnpaidLb = new Label();
            this.label12 = new Label();
            this.sellRemarksTB = new TextBox();
            this.sellDeleteBt = new Button();
            this.sellSaveBt = new Button();
            this.sellRecordStartDTP = new DateTimePicker();
            this.label18 = new Label();
            this.sellRecordEndDTP = new DateTimePicker();
            this.label34 = new Label();
            this.tb_MemberSellRecord = new TextBox();
            this.sellRecordBt = new Button();
            this.sellUnpaidDTP = new DateTimePicker();
            this.sellUnpaidBt = new Button();
            this.bt_ExportDetailed = new Button();
            this.bt_SellRecordToExcel = new Button();
            this.sellRecordDelBt = new Button();
            this.sellRecordDGV = new DataGridView();
            this.lb_Turnover = new Label();
            this.lb_OperatingCost = new Label();
            this.lb_OperatingProfit = new Label();
            this.lb_SellUnpaidSum = new Label();
            this.dgv_SellRepay = new DataGridView();
            this.sellDetailRecordDGV = new DataGridView();
            this.label33 = new Label();
            this.lb_SellUnpay = new Label();
            this.label32 = new Label();
            this.tb_SellRepay = new TextBox();
            this.label31 = new Label();
            this.lb_SellUnpayStill = new Label();
            this.dtp_SellRepay = new DateTimePicker();
            this.bt_SellRepay = new Button();
            this.rbt_SingleVer = new RadioButton();
            this.rbt_USBVer = new RadioButton();
            this.lb_MachineNum = new Label();
            this.tb_MachineNum = new TextBox();
            this.label27 = new Label();
            this.tb_RegisterNum = new TextBox();
            this.btn_Register = new Button();
            this.lb_UserName = new Label();
            this.label28 = new Label();
            this.tb_NewPwd = new TextBox();
            this.label30 = new Label();
            this.tb_SureNewPwd = new TextBox();
            this.bt_SubmitNewPwd = new Button();
            this.label1 = new Label();
            this.shopNameTB = new TextBox();
            this.label2 = new Label();
            this.shopAddressTB = new TextBox();
            this.label3 = new Label();
            this.shopContactTB = new TextBox();
            this.label4 = new Label();
            this.shopContactPhoneTB = new TextBox();
            this.shopMessagesSaveBt = new Button();
            this.weixinQRCodePb = new PictureBox();
            this.label29 = new Label();
            this.textBox2 = new TextBox();
            this.bt_BackupDb = new Button();
            this.tb_ChoseDb = new TextBox();
            this.bt_ChoseDb = new Button();
            this.bt_RestoreDb = new Button();
            this.trayMenu.SuspendLayout();
            this.operationTabC.SuspendLayout();
            this.memberTabP.SuspendLayout();
            this.goodsTabG.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)(this.memberDGV)).BeginInit();
            ((ISupportInitialize)(this.goodsDGV)).BeginInit();
            ((ISupportInitialize)(this.storageGoodsDGV)).BeginInit();
            ((ISupportInitialize)(this.storageInvoicesDGV)).BeginInit();
            ((ISupportInitialize)(this.storageRecordDGV)).BeginInit();
            ((ISupportInitialize)(this.dgv_StorageRepay)).BeginInit();
            ((ISupportInitialize)(this.storageDetailRecordDGV)).BeginInit();
            ((ISupportInitialize)(this.sellGoodsDGV)).BeginInit();
            ((ISupportInitialize)(this.sellMemberDGV)).BeginInit();
            ((ISupportInitialize)(this.sellInvoicesDGV)).BeginInit();
            ((ISupportInitialize)(this.sellRecordDGV)).BeginInit();
            ((ISupportInitialize)(this.dgv_SellRepay)).BeginInit();
            ((ISupportInitialize)(this.sellDetailRecordDGV)).BeginInit();
            ((ISupportInitialize)(this.weixinQRCodePb)).BeginInit();
            this.SuspendLayout();
            // 
            // tray
            // 
            this.tray.ContextMenuStrip = this.trayMenu;
            this.tray.Icon = SystemIcons.Application;
            this.tray.Text = "进销存管理";
            this.tray.MouseUp += new MouseEventHandler(this.tray_MouseUp);
            // 
            // trayMenu
            // 
            this.trayMenu.Items.AddRange(new ToolStripItem[] { this.trayExit });
            this.trayMenu.Name = "trayMenu";
            // 
            // trayExit
            // 
            this.trayExit.Name = "trayExit";
            this.trayExit.Text = "退出";
            this.trayExit.Click += new EventHandler(this.trayExit_Click);
            // 
            // ti_CheckUSBRegit
            // 
            this.ti_CheckUSBRegit.Interval = 3000;
            this.ti_CheckUSBRegit.Tick += new EventHandler(this.ti_CheckUSBRegit_Tick);
            // 
            // ti_BackupDb
            // 
            this.ti_BackupDb.Interval = 3600000;
            this.ti_BackupDb.Tick += new EventHandler(this.ti_BackupDb_Tick);
            // 
            // operationTabC
            // 
            this.operationTabC.Controls.Add(this.memberTabP);
            this.operationTabC.Controls.Add(this.goodsTabG);
            this.operationTabC.Controls.Add(this.tabPage2);
            this.operationTabC.Controls.Add(this.tabPage3);
            this.operationTabC.Controls.Add(this.tabPage4);
            this.operationTabC.Controls.Add(this.tabPage5);
            this.operationTabC.Controls.Add(this.tabPage1);
            this.operationTabC.Dock = DockStyle.Fill;
            this.operationTabC.Name = "operationTabC";
            this.operationTabC.Click += new EventHandler(this.operationTabC_Click);
            // 
            // memberTabP
            // 
            this.memberTabP.Controls.Add(this.label5);
            this.memberTabP.Controls.Add(this.memberSearchTb);
            this.memberTabP.Controls.Add(this.bt_NeedMaintenance);
            this.memberTabP.Controls.Add(this.memberDeleteBt);
            this.memberTabP.Controls.Add(this.memberDGV);
            this.memberTabP.Name = "memberTabP";
            this.memberTabP.Text = "会员";
            this.memberTabP.UseVisualStyleBackColor = true;
            // 
            // goodsTabG
            // 
            this.goodsTabG.Controls.Add(this.label26);
            this.goodsTabG.Controls.Add(this.goodsSearchTb);
            this.goodsTabG.Controls.Add(this.bt_LowStocks);
            this.goodsTabG.Controls.Add(this.goodsDeleteBt);
            this.goodsTabG.Controls.Add(this.goodsDGV);
            this.goodsTabG.Name = "goodsTabG";
            this.goodsTabG.Text = "商品";
            this.goodsTabG.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.label22);
            this.tabPage2.Controls.Add(this.storageGoodsSearchTb);
            this.tabPage2.Controls.Add(this.storageGoodsDGV);
            this.tabPage2.Controls.Add(this.storageInvoicesDGV);
            this.tabPage2.Controls.Add(this.label6);
            this.tabPage2.Controls.Add(this.storageTotalQuantityLb);
            this.tabPage2.Controls.Add(this.label8);
            this.tabPage2.Controls.Add(this.storageTotalPriceLb);
            this.tabPage2.Controls.Add(this.label10);
            this.tabPage2.Controls.Add(this.storageDTP);
            this.tabPage2.Controls.Add(this.storageSupplierNameLb);
            this.tabPage2.Controls.Add(this.storageSupplierNameTB);
            this.tabPage2.Controls.Add(this.label9);
            this.tabPage2.Controls.Add(this.storagePayTB);
            this.tabPage2.Controls.Add(this.label7);
            this.tabPage2.Controls.Add(this.storageUnpaidLb);
            this.tabPage2.Controls.Add(this.label11);
            this.tabPage2.Controls.Add(this.storageRemarksTB);
            this.tabPage2.Controls.Add(this.invoicesDeleteBt);
            this.tabPage2.Controls.Add(this.storageSaveBt);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Text = "入库";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.storageRecordStartDTP);
            this.tabPage3.Controls.Add(this.storageRecordEndDTP);
            this.tabPage3.Controls.Add(this.label35);
            this.tabPage3.Controls.Add(this.tb_MemberStorageRecord);
            this.tabPage3.Controls.Add(this.storageRecordBt);
            this.tabPage3.Controls.Add(this.storageUnpaidDTP);
            this.tabPage3.Controls.Add(this.storageUnpaidBt);
            this.tabPage3.Controls.Add(this.bt_ExportStorageDetailed);
            this.tabPage3.Controls.Add(this.storageRecordDelBt);
            this.tabPage3.Controls.Add(this.storageRecordDGV);
            this.tabPage3.Controls.Add(this.lb_StorageTotal);
            this.tabPage3.Controls.Add(this.lb_StorageUnpaidSum);
            this.tabPage3.Controls.Add(this.dgv_StorageRepay);
            this.tabPage3.Controls.Add(this.storageDetailRecordDGV);
            this.tabPage3.Controls.Add(this.label38);
            this.tabPage3.Controls.Add(this.lb_StorageUnpay);
            this.tabPage3.Controls.Add(this.label37);
            this.tabPage3.Controls.Add(this.tb_StorageRepay);
            this.tabPage3.Controls.Add(this.label36);
            this.tabPage3.Controls.Add(this.lb_StorageUnpayStill);
            this.tabPage3.Controls.Add(this.dtp_StorageRepay);
            this.tabPage3.Controls.Add(this.bt_StorageRepay);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Text = "入库记录";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.label23);
            this.tabPage4.Controls.Add(this.sellGoodsSearchTb);
            this.tabPage4.Controls.Add(this.sellGoodsDGV);
            this.tabPage4.Controls.Add(this.memberNameLb);
            this.tabPage4.Controls.Add(this.sellMemberNameTB);
            this.tabPage4.Controls.Add(this.label21);
            this.tabPage4.Controls.Add(this.MemberDiscountTb);
            this.tabPage4.Controls.Add(this.sellMemberDGV);
            this.tabPage4.Controls.Add(this.label24);
            this.tabPage4.Controls.Add(this.label19);
            this.tabPage4.Controls.Add(this.sellInvoicesDGV);
            this.tabPage4.Controls.Add(this.label16);
            this.tabPage4.Controls.Add(this.sellTotalQuantityLb);
            this.tabPage4.Controls.Add(this.label17);
            this.tabPage4.Controls.Add(this.sellTotalPriceLb);
            this.tabPage4.Controls.Add(this.label20);
            this.tabPage4.Controls.Add(this.discountSellTotalPriceLb);
            this.tabPage4.Controls.Add(this.label25);
            this.tabPage4.Controls.Add(this.sellTotalCostLb);
            this.tabPage4.Controls.Add(this.label15);
            this.tabPage4.Controls.Add(this.sellDTP);
            this.tabPage4.Controls.Add(this.label14);
            this.tabPage4.Controls.Add(this.sellPayTb);
            this.tabPage4.Controls.Add(this.label13);
            this.tabPage4.Controls.Add(this.sellUnpaidLb);
            this.tabPage4.Controls.Add(this.label12);
            this.tabPage4.Controls.Add(this.sellRemarksTB);
            this.tabPage4.Controls.Add(this.sellDeleteBt);
            this.tabPage4.Controls.Add(this.sellSaveBt);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Text = "销售";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.sellRecordStartDTP);
            this.tabPage5.Controls.Add(this.label18);
            this.tabPage5.Controls.Add(this.sellRecordEndDTP);
            this.tabPage5.Controls.Add(this.label34);
            this.tabPage5.Controls.Add(this.tb_MemberSellRecord);
            this.tabPage5.Controls.Add(this.sellRecordBt);
            this.tabPage5.Controls.Add(this.sellUnpaidDTP);
            this.tabPage5.Controls.Add(this.sellUnpaidBt);
            this.tabPage5.Controls.Add(this.bt_ExportDetailed);
            this.tabPage5.Controls.Add(this.bt_SellRecordToExcel);
            this.tabPage5.Controls.Add(this.sellRecordDelBt);
            this.tabPage5.Controls.Add(this.sellRecordDGV);
            this.tabPage5.Controls.Add(this.lb_Turnover);
            this.tabPage5.Controls.Add(this.lb_OperatingCost);
            this.tabPage5.Controls.Add(this.lb_OperatingProfit);
            this.tabPage5.Controls.Add(this.lb_SellUnpaidSum);
            this.tabPage5.Controls.Add(this.dgv_SellRepay);
            this.tabPage5.Controls.Add(this.sellDetailRecordDGV);
            this.tabPage5.Controls.Add(this.label33);
            this.tabPage5.Controls.Add(this.lb_SellUnpay);
            this.tabPage5.Controls.Add(this.label32);
            this.tabPage5.Controls.Add(this.tb_SellRepay);
            this.tabPage5.Controls.Add(this.label31);
            this.tabPage5.Controls.Add(this.lb_SellUnpayStill);
            this.tabPage5.Controls.Add(this.dtp_SellRepay);
            this.tabPage5.Controls.Add(this.bt_SellRepay);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Text = "销售记录";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox4);
            this.tabPage1.Controls.Add(this.bt_BackupDb);
            this.tabPage1.Controls.Add(this.tb_ChoseDb);
            this.tabPage1.Controls.Add(this.bt_ChoseDb);
            this.tabPage1.Controls.Add(this.bt_RestoreDb);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Text = "软件设置与注册";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rbt_SingleVer);
            this.groupBox1.Controls.Add(this.rbt_USBVer);
            this.groupBox1.Controls.Add(this.lb_MachineNum);
            this.groupBox1.Controls.Add(this.tb_MachineNum);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.tb_RegisterNum);
            this.groupBox1.Controls.Add(this.btn_Register);
            this.groupBox1.Location = new Point(10, 10);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(480, 170);
            this.groupBox1.Text = "软件注册";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lb_UserName);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.tb_NewPwd);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.tb_SureNewPwd);
            this.groupBox2.Controls.Add(this.bt_SubmitNewPwd);
            this.groupBox2.Location = new Point(10, 190);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(480, 150);
            this.groupBox2.Text = "修改密码";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.shopNameTB);
            this.groupBox3.Controls.Add(this.label2);
            this.groupBox3.Controls.Add(this.shopAddressTB);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.shopContactTB);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.shopContactPhoneTB);
            this.groupBox3.Controls.Add(this.shopMessagesSaveBt);
            this.groupBox3.Location = new Point(500, 10);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(500, 200);
            this.groupBox3.Text = "店铺信息";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.weixinQRCodePb);
            this.groupBox4.Controls.Add(this.label29);
            this.groupBox4.Controls.Add(this.textBox2);
            this.groupBox4.Location = new Point(500, 220);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(500, 245);
            this.groupBox4.Text = "支持作者";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(12, 15);
            this.label5.Name = "label5";
            this.label5.Text = "姓名/电话：";
            // 
            // memberSearchTb
            // 
            this.memberSearchTb.Location = new Point(100, 12);
            this.memberSearchTb.Name = "memberSearchTb";
            this.memberSearchTb.Size = new Size(180, 23);
            this.memberSearchTb.TextChanged += new EventHandler(this.memberSearchTb_TextChanged);
            // 
            // bt_NeedMaintenance
            // 
            this.bt_NeedMaintenance.Location = new Point(300, 9);
            this.bt_NeedMaintenance.Name = "bt_NeedMaintenance";
            this.bt_NeedMaintenance.Size = new Size(100, 28);
            this.bt_NeedMaintenance.Text = "维护到期";
            this.bt_NeedMaintenance.Click += new EventHandler(this.bt_NeedMaintenance_Click);
            // 
            // memberDeleteBt
            // 
            this.memberDeleteBt.Location = new Point(420, 9);
            this.memberDeleteBt.Name = "memberDeleteBt";
            this.memberDeleteBt.Size = new Size(80, 28);
            this.memberDeleteBt.Text = "删除";
            this.memberDeleteBt.Click += new EventHandler(this.memberDeleteBt_Click);
            // 
            // memberDGV
            // 
            this.memberDGV.Location = new Point(6, 45);
            this.memberDGV.Name = "memberDGV";
            this.memberDGV.Size = new Size(1000, 540);
            this.memberDGV.CellEndEdit += new DataGridViewCellEventHandler(this.memberDGV_CellEndEdit);
            this.memberDGV.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.DGV_CellBeginEdit);
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(12, 15);
            this.label26.Name = "label26";
            this.label26.Text = "名称/条码：";
            // 
            // goodsSearchTb
            // 
            this.goodsSearchTb.Location = new Point(100, 12);
            this.goodsSearchTb.Name = "goodsSearchTb";
            this.goodsSearchTb.Size = new Size(180, 23);
            this.goodsSearchTb.TextChanged += new EventHandler(this.goodsSearchTb_TextChanged);
            // 
            // bt_LowStocks
            // 
            this.bt_LowStocks.Location = new Point(300, 9);
            this.bt_LowStocks.Name = "bt_LowStocks";
            this.bt_LowStocks.Size = new Size(100, 28);
            this.bt_LowStocks.Text = "库存预警";
            this.bt_LowStocks.Click += new EventHandler(this.bt_LowStocks_Click);
            // 
            // goodsDeleteBt
            // 
            this.goodsDeleteBt.Location = new Point(420, 9);
            this.goodsDeleteBt.Name = "goodsDeleteBt";
            this.goodsDeleteBt.Size = new Size(80, 28);
            this.goodsDeleteBt.Text = "删除";
            this.goodsDeleteBt.Click += new EventHandler(this.goodsDeleteBt_Click);
            // 
            // goodsDGV
            // 
            this.goodsDGV.Location = new Point(6, 45);
            this.goodsDGV.Name = "goodsDGV";
            this.goodsDGV.Size = new Size(1000, 540);
            this.goodsDGV.CellEndEdit += new DataGridViewCellEventHandler(this.goodsDGV_CellEndEdit);
            this.goodsDGV.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.DGV_CellBeginEdit);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(12, 15);
            this.label22.Name = "label22";
            this.label22.Text = "名称/条码：";
            // 
            // storageGoodsSearchTb
            // 
            this.storageGoodsSearchTb.Location = new Point(100, 12);
            this.storageGoodsSearchTb.Name = "storageGoodsSearchTb";
            this.storageGoodsSearchTb.Size = new Size(200, 23);
            this.storageGoodsSearchTb.TextChanged += new EventHandler(this.storageGoodsSearchTb_TextChanged);
            this.storageGoodsSearchTb.KeyUp += new KeyEventHandler(this.storageGoodsSearchTb_KeyUp);
            // 
            // storageGoodsDGV
            // 
            this.storageGoodsDGV.Location = new Point(6, 45);
            this.storageGoodsDGV.Name = "storageGoodsDGV";
            this.storageGoodsDGV.Size = new Size(380, 540);
            this.storageGoodsDGV.DoubleClick += new EventHandler(this.storageGoodsDGV_DoubleClick);
            // 
            // storageInvoicesDGV
            // 
            this.storageInvoicesDGV.Location = new Point(400, 12);
            this.storageInvoicesDGV.Name = "storageInvoicesDGV";
            this.storageInvoicesDGV.Size = new Size(610, 380);
            this.storageInvoicesDGV.CellEndEdit += new DataGridViewCellEventHandler(this.storageInvoicesDGV_CellEndEdit);
            this.storageInvoicesDGV.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.DGV_CellBeginEdit);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(400, 408);
            this.label6.Name = "label6";
            this.label6.Text = "数量合计：";
            // 
            // storageTotalQuantityLb
            // 
            this.storageTotalQuantityLb.AutoSize = true;
            this.storageTotalQuantityLb.Location = new Point(490, 408);
            this.storageTotalQuantityLb.Name = "storageTotalQuantityLb";
            this.storageTotalQuantityLb.Text = "0";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(620, 408);
            this.label8.Name = "label8";
            this.label8.Text = "金额合计：";
            // 
            // storageTotalPriceLb
            // 
            this.storageTotalPriceLb.AutoSize = true;
            this.storageTotalPriceLb.Location = new Point(710, 408);
            this.storageTotalPriceLb.Name = "storageTotalPriceLb";
            this.storageTotalPriceLb.Text = "0";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(400, 443);
            this.label10.Name = "label10";
            this.label10.Text = "入库日期：";
            // 
            // storageDTP
            // 
            this.storageDTP.Location = new Point(490, 439);
            this.storageDTP.Name = "storageDTP";
            this.storageDTP.Size = new Size(130, 23);
            // 
            // storageSupplierNameLb
            // 
            this.storageSupplierNameLb.AutoSize = true;
            this.storageSupplierNameLb.Location = new Point(640, 443);
            this.storageSupplierNameLb.Name = "storageSupplierNameLb";
            this.storageSupplierNameLb.Text = "供应商：";
            // 
            // storageSupplierNameTB
            // 
            this.storageSupplierNameTB.Location = new Point(710, 439);
            this.storageSupplierNameTB.Name = "storageSupplierNameTB";
            this.storageSupplierNameTB.Size = new Size(150, 23);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(400, 478);
            this.label9.Name = "label9";
            this.label9.Text = "付款：";
            // 
            // storagePayTB
            // 
            this.storagePayTB.Location = new Point(490, 474);
            this.storagePayTB.Name = "storagePayTB";
            this.storagePayTB.Size = new Size(130, 23);
            this.storagePayTB.TextChanged += new EventHandler(this.storagePayTb_TextChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(640, 478);
            this.label7.Name = "label7";
            this.label7.Text = "未付款：";
            // 
            // storageUnpaidLb
            // 
            this.storageUnpaidLb.AutoSize = true;
            this.storageUnpaidLb.Location = new Point(710, 478);
            this.storageUnpaidLb.Name = "storageUnpaidLb";
            this.storageUnpaidLb.Text = "0";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(400, 513);
            this.label11.Name = "label11";
            this.label11.Text = "备注：";
            // 
            // storageRemarksTB
            // 
            this.storageRemarksTB.Location = new Point(490, 509);
            this.storageRemarksTB.Name = "storageRemarksTB";
            this.storageRemarksTB.Size = new Size(370, 23);
            // 
            // invoicesDeleteBt
            // 
            this.invoicesDeleteBt.Location = new Point(890, 437);
            this.invoicesDeleteBt.Name = "invoicesDeleteBt";
            this.invoicesDeleteBt.Size = new Size(110, 28);
            this.invoicesDeleteBt.Text = "删除";
            this.invoicesDeleteBt.Click += new EventHandler(this.invoicesDeleteBt_Click);
            // 
            // storageSaveBt
            // 
            this.storageSaveBt.Location = new Point(890, 507);
            this.storageSaveBt.Name = "storageSaveBt";
            this.storageSaveBt.Size = new Size(110, 28);
            this.storageSaveBt.Text = "保存";
            this.storageSaveBt.Click += new EventHandler(this.storageSaveBt_Click);
            // 
            // storageRecordStartDTP
            // 
            this.storageRecordStartDTP.Location = new Point(6, 10);
            this.storageRecordStartDTP.Name = "storageRecordStartDTP";
            this.storageRecordStartDTP.Size = new Size(110, 23);
            // 
            // storageRecordEndDTP
            // 
            this.storageRecordEndDTP.Location = new Point(125, 10);
            this.storageRecordEndDTP.Name = "storageRecordEndDTP";
            this.storageRecordEndDTP.Size = new Size(110, 23);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new Point(245, 14);
            this.label35.Name = "label35";
            this.label35.Text = "供应商：";
            // 
            // tb_MemberStorageRecord
            // 
            this.tb_MemberStorageRecord.Location = new Point(310, 10);
            this.tb_MemberStorageRecord.Name = "tb_MemberStorageRecord";
            this.tb_MemberStorageRecord.Size = new Size(100, 23);
            // 
            // storageRecordBt
            // 
            this.storageRecordBt.Location = new Point(420, 8);
            this.storageRecordBt.Name = "storageRecordBt";
            this.storageRecordBt.Size = new Size(70, 28);
            this.storageRecordBt.Text = "查询";
            this.storageRecordBt.Click += new EventHandler(this.storageRecordBt_Click);
            // 
            // storageUnpaidDTP
            // 
            this.storageUnpaidDTP.Location = new Point(500, 10);
            this.storageUnpaidDTP.Name = "storageUnpaidDTP";
            this.storageUnpaidDTP.Size = new Size(110, 23);
            // 
            // storageUnpaidBt
            // 
            this.storageUnpaidBt.Location = new Point(620, 8);
            this.storageUnpaidBt.Name = "storageUnpaidBt";
            this.storageUnpaidBt.Size = new Size(80, 28);
            this.storageUnpaidBt.Text = "未付款";
            this.storageUnpaidBt.Click += new EventHandler(this.storageUnpaidBt_Click);
            // 
            // bt_ExportStorageDetailed
            // 
            this.bt_ExportStorageDetailed.Location = new Point(710, 8);
            this.bt_ExportStorageDetailed.Name = "bt_ExportStorageDetailed";
            this.bt_ExportStorageDetailed.Size = new Size(90, 28);
            this.bt_ExportStorageDetailed.Text = "导出明细";
            this.bt_ExportStorageDetailed.Click += new EventHandler(this.bt_ExportStorageDetailed_Click);
            // 
            // storageRecordDelBt
            // 
            this.storageRecordDelBt.Location = new Point(810, 8);
            this.storageRecordDelBt.Name = "storageRecordDelBt";
            this.storageRecordDelBt.Size = new Size(80, 28);
            this.storageRecordDelBt.Text = "删除";
            this.storageRecordDelBt.Click += new EventHandler(this.storageRecordDelBt_Click);
            // 
            // storageRecordDGV
            // 
            this.storageRecordDGV.Location = new Point(6, 45);
            this.storageRecordDGV.Name = "storageRecordDGV";
            this.storageRecordDGV.Size = new Size(690, 380);
            this.storageRecordDGV.CellEndEdit += new DataGridViewCellEventHandler(this.storageRecordDGV_CellEndEdit);
            this.storageRecordDGV.CellClick += new DataGridViewCellEventHandler(this.storageRecordDGV_CellClick);
            // 
            // lb_StorageTotal
            // 
            this.lb_StorageTotal.AutoSize = true;
            this.lb_StorageTotal.Location = new Point(6, 432);
            this.lb_StorageTotal.Name = "lb_StorageTotal";
            this.lb_StorageTotal.Text = "入库总额：0";
            // 
            // lb_StorageUnpaidSum
            // 
            this.lb_StorageUnpaidSum.AutoSize = true;
            this.lb_StorageUnpaidSum.Location = new Point(200, 432);
            this.lb_StorageUnpaidSum.Name = "lb_StorageUnpaidSum";
            this.lb_StorageUnpaidSum.Text = "未付款：0";
            // 
            // dgv_StorageRepay
            // 
            this.dgv_StorageRepay.Location = new Point(6, 455);
            this.dgv_StorageRepay.Name = "dgv_StorageRepay";
            this.dgv_StorageRepay.Size = new Size(690, 130);
            this.dgv_StorageRepay.CellEndEdit += new DataGridViewCellEventHandler(this.dgv_StorageRepay_CellEndEdit);
            // 
            // storageDetailRecordDGV
            // 
            this.storageDetailRecordDGV.Location = new Point(705, 45);
            this.storageDetailRecordDGV.Name = "storageDetailRecordDGV";
            this.storageDetailRecordDGV.Size = new Size(305, 300);
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new Point(705, 358);
            this.label38.Name = "label38";
            this.label38.Text = "未付款：";
            // 
            // lb_StorageUnpay
            // 
            this.lb_StorageUnpay.AutoSize = true;
            this.lb_StorageUnpay.Location = new Point(785, 358);
            this.lb_StorageUnpay.Name = "lb_StorageUnpay";
            this.lb_StorageUnpay.Text = "0";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new Point(705, 388);
            this.label37.Name = "label37";
            this.label37.Text = "还款：";
            // 
            // tb_StorageRepay
            // 
            this.tb_StorageRepay.Location = new Point(785, 384);
            this.tb_StorageRepay.Name = "tb_StorageRepay";
            this.tb_StorageRepay.Size = new Size(100, 23);
            this.tb_StorageRepay.TextChanged += new EventHandler(this.tb_StorageRepay_TextChanged);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new Point(705, 418);
            this.label36.Name = "label36";
            this.label36.Text = "还款后：";
            // 
            // lb_StorageUnpayStill
            // 
            this.lb_StorageUnpayStill.AutoSize = true;
            this.lb_StorageUnpayStill.Location = new Point(785, 418);
            this.lb_StorageUnpayStill.Name = "lb_StorageUnpayStill";
            this.lb_StorageUnpayStill.Text = "0";
            // 
            // dtp_StorageRepay
            // 
            this.dtp_StorageRepay.Location = new Point(705, 445);
            this.dtp_StorageRepay.Name = "dtp_StorageRepay";
            this.dtp_StorageRepay.Size = new Size(120, 23);
            // 
            // bt_StorageRepay
            // 
            this.bt_StorageRepay.Location = new Point(835, 443);
            this.bt_StorageRepay.Name = "bt_StorageRepay";
            this.bt_StorageRepay.Size = new Size(80, 28);
            this.bt_StorageRepay.Text = "还款";
            this.bt_StorageRepay.Click += new EventHandler(this.bt_StorageRepay_Click);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(12, 15);
            this.label23.Name = "label23";
            this.label23.Text = "名称/条码：";
            // 
            // sellGoodsSearchTb
            // 
            this.sellGoodsSearchTb.Location = new Point(100, 12);
            this.sellGoodsSearchTb.Name = "sellGoodsSearchTb";
            this.sellGoodsSearchTb.Size = new Size(200, 23);
            this.sellGoodsSearchTb.TextChanged += new EventHandler(this.sellGoodsSearchTb_TextChanged);
            this.sellGoodsSearchTb.KeyUp += new KeyEventHandler(this.sellGoodsSearchTb_KeyUp);
            // 
            // sellGoodsDGV
            // 
            this.sellGoodsDGV.Location = new Point(6, 45);
            this.sellGoodsDGV.Name = "sellGoodsDGV";
            this.sellGoodsDGV.Size = new Size(375, 330);
            this.sellGoodsDGV.DoubleClick += new EventHandler(this.sellGoodsDGV_DoubleClick);
            // 
            // memberNameLb
            // 
            this.memberNameLb.AutoSize = true;
            this.memberNameLb.Location = new Point(6, 388);
            this.memberNameLb.Name = "memberNameLb";
            this.memberNameLb.Text = "会员：";
            // 
            // sellMemberNameTB
            // 
            this.sellMemberNameTB.Location = new Point(60, 384);
            this.sellMemberNameTB.Name = "sellMemberNameTB";
            this.sellMemberNameTB.Size = new Size(130, 23);
            this.sellMemberNameTB.TextChanged += new EventHandler(this.sellMemberNameTB_TextChanged);
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(200, 388);
            this.label21.Name = "label21";
            this.label21.Text = "会员折扣：";
            // 
            // MemberDiscountTb
            // 
            this.MemberDiscountTb.Location = new Point(285, 384);
            this.MemberDiscountTb.Name = "MemberDiscountTb";
            this.MemberDiscountTb.Size = new Size(60, 23);
            this.MemberDiscountTb.Text = "1";
            this.MemberDiscountTb.TextChanged += new EventHandler(this.MemberDiscountTb_TextChanged);
            // 
            // sellMemberDGV
            // 
            this.sellMemberDGV.Location = new Point(6, 415);
            this.sellMemberDGV.Name = "sellMemberDGV";
            this.sellMemberDGV.Size = new Size(375, 170);
            this.sellMemberDGV.DoubleClick += new EventHandler(this.sellMemberDGV_DoubleClick);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new Point(260, 590);
            this.label24.Name = "label24";
            this.label24.Text = "双击选择会员";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(395, 15);
            this.label19.Name = "label19";
            this.label19.Text = "销售清单：";
            // 
            // sellInvoicesDGV
            // 
            this.sellInvoicesDGV.Location = new Point(395, 38);
            this.sellInvoicesDGV.Name = "sellInvoicesDGV";
            this.sellInvoicesDGV.Size = new Size(615, 350);
            this.sellInvoicesDGV.CellEndEdit += new DataGridViewCellEventHandler(this.sellInvoicesDGV_CellEndEdit);
            this.sellInvoicesDGV.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.DGV_CellBeginEdit);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(395, 400);
            this.label16.Name = "label16";
            this.label16.Text = "数量合计：";
            // 
            // sellTotalQuantityLb
            // 
            this.sellTotalQuantityLb.AutoSize = true;
            this.sellTotalQuantityLb.Location = new Point(480, 400);
            this.sellTotalQuantityLb.Name = "sellTotalQuantityLb";
            this.sellTotalQuantityLb.Text = "0";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(565, 400);
            this.label17.Name = "label17";
            this.label17.Text = "金额合计：";
            // 
            // sellTotalPriceLb
            // 
            this.sellTotalPriceLb.AutoSize = true;
            this.sellTotalPriceLb.Location = new Point(650, 400);
            this.sellTotalPriceLb.Name = "sellTotalPriceLb";
            this.sellTotalPriceLb.Text = "0";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(735, 400);
            this.label20.Name = "label20";
            this.label20.Text = "折后金额：";
            // 
            // discountSellTotalPriceLb
            // 
            this.discountSellTotalPriceLb.AutoSize = true;
            this.discountSellTotalPriceLb.Location = new Point(820, 400);
            this.discountSellTotalPriceLb.Name = "discountSellTotalPriceLb";
            this.discountSellTotalPriceLb.Text = "0";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new Point(395, 432);
            this.label25.Name = "label25";
            this.label25.Text = "成本合计：";
            // 
            // sellTotalCostLb
            // 
            this.sellTotalCostLb.AutoSize = true;
            this.sellTotalCostLb.Location = new Point(480, 432);
            this.sellTotalCostLb.Name = "sellTotalCostLb";
            this.sellTotalCostLb.Text = "0";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(565, 432);
            this.label15.Name = "label15";
            this.label15.Text = "销售日期：";
            // 
            // sellDTP
            // 
            this.sellDTP.Location = new Point(650, 428);
            this.sellDTP.Name = "sellDTP";
            this.sellDTP.Size = new Size(130, 23);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(395, 464);
            this.label14.Name = "label14";
            this.label14.Text = "实收：";
            // 
            // sellPayTb
            // 
            this.sellPayTb.Location = new Point(480, 460);
            this.sellPayTb.Name = "sellPayTb";
            this.sellPayTb.Size = new Size(75, 23);
            this.sellPayTb.TextChanged += new EventHandler(this.sellPayTb_TextChanged);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(565, 464);
            this.label13.Name = "label13";
            this.label13.Text = "未收款：";
            // 
            // sellUnpaidLb
            // 
            this.sellUnpaidLb.AutoSize = true;
            this.sellUnpaidLb.Location = new Point(650, 464);
            this.sellUnpaidLb.Name = "sellUnpaidLb";
            this.sellUnpaidLb.Text = "0";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(395, 496);
            this.label12.Name = "label12";
            this.label12.Text = "备注：";
            // 
            // sellRemarksTB
            // 
            this.sellRemarksTB.Location = new Point(480, 492);
            this.sellRemarksTB.Name = "sellRemarksTB";
            this.sellRemarksTB.Size = new Size(400, 23);
            // 
            // sellDeleteBt
            // 
            this.sellDeleteBt.Location = new Point(900, 428);
            this.sellDeleteBt.Name = "sellDeleteBt";
            this.sellDeleteBt.Size = new Size(100, 28);
            this.sellDeleteBt.Text = "删除";
            this.sellDeleteBt.Click += new EventHandler(this.sellDeleteBt_Click);
            // 
            // sellSaveBt
            // 
            this.sellSaveBt.Location = new Point(900, 490);
            this.sellSaveBt.Name = "sellSaveBt";
            this.sellSaveBt.Size = new Size(100, 28);
            this.sellSaveBt.Text = "保存";
            this.sellSaveBt.Click += new EventHandler(this.sellSaveBt_Click);
            // 
            // sellRecordStartDTP
            // 
            this.sellRecordStartDTP.Location = new Point(6, 10);
            this.sellRecordStartDTP.Name = "sellRecordStartDTP";
            this.sellRecordStartDTP.Size = new Size(110, 23);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(120, 14);
            this.label18.Name = "label18";
            this.label18.Text = "至";
            // 
            // sellRecordEndDTP
            // 
            this.sellRecordEndDTP.Location = new Point(140, 10);
            this.sellRecordEndDTP.Name = "sellRecordEndDTP";
            this.sellRecordEndDTP.Size = new Size(110, 23);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new Point(258, 14);
            this.label34.Name = "label34";
            this.label34.Text = "会员：";
            // 
            // tb_MemberSellRecord
            // 
            this.tb_MemberSellRecord.Location = new Point(305, 10);
            this.tb_MemberSellRecord.Name = "tb_MemberSellRecord";
            this.tb_MemberSellRecord.Size = new Size(90, 23);
            // 
            // sellRecordBt
            // 
            this.sellRecordBt.Enabled = false;
            this.sellRecordBt.Location = new Point(400, 8);
            this.sellRecordBt.Name = "sellRecordBt";
            this.sellRecordBt.Size = new Size(60, 28);
            this.sellRecordBt.Text = "查询";
            this.sellRecordBt.Click += new EventHandler(this.sellRecordBt_Click);
            // 
            // sellUnpaidDTP
            // 
            this.sellUnpaidDTP.Location = new Point(468, 10);
            this.sellUnpaidDTP.Name = "sellUnpaidDTP";
            this.sellUnpaidDTP.Size = new Size(110, 23);
            // 
            // sellUnpaidBt
            // 
            this.sellUnpaidBt.Location = new Point(585, 8);
            this.sellUnpaidBt.Name = "sellUnpaidBt";
            this.sellUnpaidBt.Size = new Size(75, 28);
            this.sellUnpaidBt.Text = "未收款";
            this.sellUnpaidBt.Click += new EventHandler(this.sellUnpaidBt_Click);
            // 
            // bt_ExportDetailed
            // 
            this.bt_ExportDetailed.Enabled = false;
            this.bt_ExportDetailed.Location = new Point(665, 8);
            this.bt_ExportDetailed.Name = "bt_ExportDetailed";
            this.bt_ExportDetailed.Size = new Size(90, 28);
            this.bt_ExportDetailed.Text = "导出明细";
            this.bt_ExportDetailed.Click += new EventHandler(this.bt_ExportDetailed_Click);
            // 
            // bt_SellRecordToExcel
            // 
            this.bt_SellRecordToExcel.Location = new Point(760, 8);
            this.bt_SellRecordToExcel.Name = "bt_SellRecordToExcel";
            this.bt_SellRecordToExcel.Size = new Size(100, 28);
            this.bt_SellRecordToExcel.Text = "导出销售单";
            this.bt_SellRecordToExcel.Click += new EventHandler(this.bt_SellRecordToExcel_Click);
            // 
            // sellRecordDelBt
            // 
            this.sellRecordDelBt.Location = new Point(865, 8);
            this.sellRecordDelBt.Name = "sellRecordDelBt";
            this.sellRecordDelBt.Size = new Size(70, 28);
            this.sellRecordDelBt.Text = "删除";
            this.sellRecordDelBt.Click += new EventHandler(this.sellRecordDelBt_Click);
            // 
            // sellRecordDGV
            // 
            this.sellRecordDGV.Location = new Point(6, 45);
            this.sellRecordDGV.Name = "sellRecordDGV";
            this.sellRecordDGV.Size = new Size(700, 380);
            this.sellRecordDGV.CellEndEdit += new DataGridViewCellEventHandler(this.sellRecordDGV_CellEndEdit);
            this.sellRecordDGV.CellClick += new DataGridViewCellEventHandler(this.sellRecordDGV_CellClick);
            // 
            // lb_Turnover
            // 
            this.lb_Turnover.AutoSize = true;
            this.lb_Turnover.Location = new Point(6, 432);
            this.lb_Turnover.Name = "lb_Turnover";
            this.lb_Turnover.Text = "营业额：0";
            // 
            // lb_OperatingCost
            // 
            this.lb_OperatingCost.AutoSize = true;
            this.lb_OperatingCost.Location = new Point(176, 432);
            this.lb_OperatingCost.Name = "lb_OperatingCost";
            this.lb_OperatingCost.Text = "营业成本：0";
            // 
            // lb_OperatingProfit
            // 
            this.lb_OperatingProfit.AutoSize = true;
            this.lb_OperatingProfit.Location = new Point(346, 432);
            this.lb_OperatingProfit.Name = "lb_OperatingProfit";
            this.lb_OperatingProfit.Text = "营业利润：0";
            // 
            // lb_SellUnpaidSum
            // 
            this.lb_SellUnpaidSum.AutoSize = true;
            this.lb_SellUnpaidSum.Location = new Point(516, 432);
            this.lb_SellUnpaidSum.Name = "lb_SellUnpaidSum";
            this.lb_SellUnpaidSum.Text = "未收款：0";
            // 
            // dgv_SellRepay
            // 
            this.dgv_SellRepay.Location = new Point(6, 455);
            this.dgv_SellRepay.Name = "dgv_SellRepay";
            this.dgv_SellRepay.Size = new Size(700, 130);
            this.dgv_SellRepay.CellEndEdit += new DataGridViewCellEventHandler(this.dgv_SellRepay_CellEndEdit);
            // 
            // sellDetailRecordDGV
            // 
            this.sellDetailRecordDGV.Location = new Point(715, 45);
            this.sellDetailRecordDGV.Name = "sellDetailRecordDGV";
            this.sellDetailRecordDGV.Size = new Size(295, 300);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new Point(715, 358);
            this.label33.Name = "label33";
            this.label33.Text = "未收款：";
            // 
            // lb_SellUnpay
            // 
            this.lb_SellUnpay.AutoSize = true;
            this.lb_SellUnpay.Location = new Point(795, 358);
            this.lb_SellUnpay.Name = "lb_SellUnpay";
            this.lb_SellUnpay.Text = "0";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new Point(715, 388);
            this.label32.Name = "label32";
            this.label32.Text = "还款：";
            // 
            // tb_SellRepay
            // 
            this.tb_SellRepay.Location = new Point(795, 384);
            this.tb_SellRepay.Name = "tb_SellRepay";
            this.tb_SellRepay.Size = new Size(100, 23);
            this.tb_SellRepay.TextChanged += new EventHandler(this.tb_SellRepay_TextChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new Point(715, 418);
            this.label31.Name = "label31";
            this.label31.Text = "还款后：";
            // 
            // lb_SellUnpayStill
            // 
            this.lb_SellUnpayStill.AutoSize = true;
            this.lb_SellUnpayStill.Location = new Point(795, 418);
            this.lb_SellUnpayStill.Name = "lb_SellUnpayStill";
            this.lb_SellUnpayStill.Text = "0";
            // 
            // dtp_SellRepay
            // 
            this.dtp_SellRepay.Location = new Point(715, 445);
            this.dtp_SellRepay.Name = "dtp_SellRepay";
            this.dtp_SellRepay.Size = new Size(120, 23);
            // 
            // bt_SellRepay
            // 
            this.bt_SellRepay.Location = new Point(845, 443);
            this.bt_SellRepay.Name = "bt_SellRepay";
            this.bt_SellRepay.Size = new Size(80, 28);
            this.bt_SellRepay.Text = "还款";
            this.bt_SellRepay.Click += new EventHandler(this.bt_SellRepay_Click);
            // 
            // rbt_SingleVer
            // 
            this.rbt_SingleVer.AutoSize = true;
            this.rbt_SingleVer.Location = new Point(15, 25);
            this.rbt_SingleVer.Name = "rbt_SingleVer";
            this.rbt_SingleVer.Text = "单机版";
            this.rbt_SingleVer.CheckedChanged += new EventHandler(this.rbt_SingleVer_CheckedChanged);
            // 
            // rbt_USBVer
            // 
            this.rbt_USBVer.AutoSize = true;
            this.rbt_USBVer.Location = new Point(120, 25);
            this.rbt_USBVer.Name = "rbt_USBVer";
            this.rbt_USBVer.Text = "U盘版";
            this.rbt_USBVer.CheckedChanged += new EventHandler(this.rbt_USBVer_CheckedChanged);
            // 
            // lb_MachineNum
            // 
            this.lb_MachineNum.AutoSize = true;
            this.lb_MachineNum.Location = new Point(15, 60);
            this.lb_MachineNum.Name = "lb_MachineNum";
            this.lb_MachineNum.Text = "机器码：";
            // 
            // tb_MachineNum
            // 
            this.tb_MachineNum.ReadOnly = true;
            this.tb_MachineNum.Location = new Point(110, 56);
            this.tb_MachineNum.Name = "tb_MachineNum";
            this.tb_MachineNum.Size = new Size(340, 23);
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new Point(15, 95);
            this.label27.Name = "label27";
            this.label27.Text = "注册码：";
            // 
            // tb_RegisterNum
            // 
            this.tb_RegisterNum.Location = new Point(110, 91);
            this.tb_RegisterNum.Name = "tb_RegisterNum";
            this.tb_RegisterNum.Size = new Size(340, 23);
            // 
            // btn_Register
            // 
            this.btn_Register.Location = new Point(350, 125);
            this.btn_Register.Name = "btn_Register";
            this.btn_Register.Size = new Size(100, 28);
            this.btn_Register.Text = "注册";
            this.btn_Register.Click += new EventHandler(this.btn_Register_Click);
            // 
            // lb_UserName
            // 
            this.lb_UserName.AutoSize = true;
            this.lb_UserName.Location = new Point(15, 25);
            this.lb_UserName.Name = "lb_UserName";
            this.lb_UserName.Text = "账号：";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new Point(15, 58);
            this.label28.Name = "label28";
            this.label28.Text = "新密码：";
            // 
            // tb_NewPwd
            // 
            this.tb_NewPwd.PasswordChar = '*';
            this.tb_NewPwd.Location = new Point(110, 54);
            this.tb_NewPwd.Name = "tb_NewPwd";
            this.tb_NewPwd.Size = new Size(200, 23);
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new Point(15, 92);
            this.label30.Name = "label30";
            this.label30.Text = "确认密码：";
            // 
            // tb_SureNewPwd
            // 
            this.tb_SureNewPwd.PasswordChar = '*';
            this.tb_SureNewPwd.Location = new Point(110, 88);
            this.tb_SureNewPwd.Name = "tb_SureNewPwd";
            this.tb_SureNewPwd.Size = new Size(200, 23);
            // 
            // bt_SubmitNewPwd
            // 
            this.bt_SubmitNewPwd.Location = new Point(330, 86);
            this.bt_SubmitNewPwd.Name = "bt_SubmitNewPwd";
            this.bt_SubmitNewPwd.Size = new Size(100, 28);
            this.bt_SubmitNewPwd.Text = "修改";
            this.bt_SubmitNewPwd.Click += new EventHandler(this.bt_SubmitNewPwd_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(15, 28);
            this.label1.Name = "label1";
            this.label1.Text = "店铺名称：";
            // 
            // shopNameTB
            // 
            this.shopNameTB.Location = new Point(110, 24);
            this.shopNameTB.Name = "shopNameTB";
            this.shopNameTB.Size = new Size(360, 23);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(15, 60);
            this.label2.Name = "label2";
            this.label2.Text = "店铺地址：";
            // 
            // shopAddressTB
            // 
            this.shopAddressTB.Location = new Point(110, 56);
            this.shopAddressTB.Name = "shopAddressTB";
            this.shopAddressTB.Size = new Size(360, 23);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(15, 92);
            this.label3.Name = "label3";
            this.label3.Text = "联系人：";
            // 
            // shopContactTB
            // 
            this.shopContactTB.Location = new Point(110, 88);
            this.shopContactTB.Name = "shopContactTB";
            this.shopContactTB.Size = new Size(360, 23);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(15, 124);
            this.label4.Name = "label4";
            this.label4.Text = "联系电话：";
            // 
            // shopContactPhoneTB
            // 
            this.shopContactPhoneTB.Location = new Point(110, 120);
            this.shopContactPhoneTB.Name = "shopContactPhoneTB";
            this.shopContactPhoneTB.Size = new Size(360, 23);
            // 
            // shopMessagesSaveBt
            // 
            this.shopMessagesSaveBt.Location = new Point(370, 155);
            this.shopMessagesSaveBt.Name = "shopMessagesSaveBt";
            this.shopMessagesSaveBt.Size = new Size(100, 28);
            this.shopMessagesSaveBt.Text = "保存";
            this.shopMessagesSaveBt.Click += new EventHandler(this.shopMessagesSaveBt_Click);
            // 
            // weixinQRCodePb
            // 
            this.weixinQRCodePb.Location = new Point(15, 25);
            this.weixinQRCodePb.Name = "weixinQRCodePb";
            this.weixinQRCodePb.Size = new Size(200, 200);
            this.weixinQRCodePb.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new Point(230, 30);
            this.label29.Name = "label29";
            this.label29.Text = "微信扫码支持作者：";
            // 
            // textBox2
            // 
            this.textBox2.Multiline = true;
            this.textBox2.Location = new Point(230, 55);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(250, 150);
            this.textBox2.Text = "注册请将机器码发给软件作者。";
            // 
            // bt_BackupDb
            // 
            this.bt_BackupDb.Location = new Point(10, 352);
            this.bt_BackupDb.Name = "bt_BackupDb";
            this.bt_BackupDb.Size = new Size(100, 28);
            this.bt_BackupDb.Text = "备份数据";
            this.bt_BackupDb.Click += new EventHandler(this.bt_BackupDb_Click);
            // 
            // tb_ChoseDb
            // 
            this.tb_ChoseDb.Location = new Point(120, 354);
            this.tb_ChoseDb.Name = "tb_ChoseDb";
            this.tb_ChoseDb.Size = new Size(220, 23);
            // 
            // bt_ChoseDb
            // 
            this.bt_ChoseDb.Location = new Point(350, 352);
            this.bt_ChoseDb.Name = "bt_ChoseDb";
            this.bt_ChoseDb.Size = new Size(60, 28);
            this.bt_ChoseDb.Text = "选择";
            this.bt_ChoseDb.Click += new EventHandler(this.bt_ChoseDb_Click);
            // 
            // bt_RestoreDb
            // 
            this.bt_RestoreDb.Location = new Point(420, 352);
            this.bt_RestoreDb.Name = "bt_RestoreDb";
            this.bt_RestoreDb.Size = new Size(70, 28);
            this.bt_RestoreDb.Text = "还原";
            this.bt_RestoreDb.Click += new EventHandler(this.bt_RestoreDb_Click);
            // 
            // OperationWindow
            // 
            this.AutoScaleDimensions = new SizeF(7F, 14F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1024, 640);
            this.Controls.Add(this.operationTabC);
            this.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Name = "OperationWindow";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "进销存管理";
            this.FormClosing += new FormClosingEventHandler(this.OperationWindow_FormClosing);
            this.Load += new EventHandler(this.OperationWindow_Load);
            this.Shown += new EventHandler(this.OperationWindow_Shown);
            ((ISupportInitialize)(this.memberDGV)).EndInit();
            ((ISupportInitialize)(this.goodsDGV)).EndInit();
            ((ISupportInitialize)(this.storageGoodsDGV)).EndInit();
            ((ISupportInitialize)(this.storageInvoicesDGV)).EndInit();
            ((ISupportInitialize)(this.storageRecordDGV)).EndInit();
            ((ISupportInitialize)(this.dgv_StorageRepay)).EndInit();
            ((ISupportInitialize)(this.storageDetailRecordDGV)).EndInit();
            ((ISupportInitialize)(this.sellGoodsDGV)).EndInit();
            ((ISupportInitialize)(this.sellMemberDGV)).EndInit();
            ((ISupportInitialize)(this.sellInvoicesDGV)).EndInit();
            ((ISupportInitialize)(this.sellRecordDGV)).EndInit();
            ((ISupportInitialize)(this.dgv_SellRepay)).EndInit();
            ((ISupportInitialize)(this.sellDetailRecordDGV)).EndInit();
            ((ISupportInitialize)(this.weixinQRCodePb)).EndInit();
            this.trayMenu.ResumeLayout(false);
            this.operationTabC.ResumeLayout(false);
            this.memberTabP.ResumeLayout(false);
            this.memberTabP.PerformLayout();
            this.goodsTabG.ResumeLayout(false);
            this.goodsTabG.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.tabPage5.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
