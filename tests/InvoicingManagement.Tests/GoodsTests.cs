/*
 * Edits the goods grid on the 商品 tab as a user would and checks each change in GoodsMessages. Grid
 * column n shows the query's column n-1, so Type(grid, row, 4, ...) lands in GoodsStock.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace InvoicingManagement.Tests
{
    public class GoodsTests : ProgramTest
    {
        private readonly OperationWindow window;
        private readonly DataGridView grid;

        /// <summary>
        /// xUnit makes a new instance for each test, so each test starts from its own window on the
        /// 商品 tab.
        /// </summary>
        public GoodsTests()
        {
            window = Open();
            ClickTab(window, "商品");
            grid = Get<DataGridView>(window, "goodsDGV");
        }

        private static List<string> Goods(string name)
        {
            return Query("SELECT GoodsName, GoodsCost, GoodsPrice, GoodsStock, GoodsMinStock, GoodsDiscount, GoodsBarcode, GoodsSupplier, GoodsRemarks FROM GoodsMessages WHERE GoodsName='" + name + "'").Single().ToList();
        }

        private List<string> Search(string text)
        {
            SetText(window, "goodsSearchTb", text);
            // The grid is filtered as soon as the text is set; no button is clicked.
            return ShownColumn(grid, 1);
        }

        [Fact]
        public void GoodsAreListedAddedInTheGridEditedAndDeleted()
        {
            Assert.Equal(new[] { "可乐", "矿泉水", "薯片" }, ShownColumn(grid, 1));

            // Typing the name makes the new row 3; the typed cells that follow are cost, price,
            // stock, minimum stock, discount, barcode and supplier.
            Assert.Empty(TypeNew(grid, 1, "面包"));
            Type(grid, 3, 2, "3");
            Type(grid, 3, 3, "5");
            Type(grid, 3, 4, "10");
            Type(grid, 3, 5, "4");
            Type(grid, 3, 6, "0.9");
            Type(grid, 3, 7, "6909999000001");
            Type(grid, 3, 8, "面包房");
            Assert.Empty(TypeNew(grid, 1, "牛奶"));
            Type(grid, 4, 3, "4.5");
            Assert.Equal(new List<string> { "面包", "3", "5", "10", "4", "0.9", "6909999000001", "面包房", "" }, Goods("面包"));
            // A new row gets the fallbacks; the cost left blank is stored as '' in the number column, which reads back as 0.
            Assert.Equal(new List<string> { "牛奶", "0", "4.5", "0", "1", "1", "", "", "" }, Goods("牛奶"));

            Type(grid, 0, 3, "3.8");
            Assert.Equal("3.8", Goods("可乐")[2]);

            // Row 4 is 牛奶; the question takes the default answer, so the row is deleted.
            grid.CurrentCell = grid.Rows[4].Cells[1];
            Assert.Equal(new[] { "确认要删除该行数据吗？" }, Click(window, "goodsDeleteBt_Click"));
            Assert.Equal(new[] { "可乐", "矿泉水", "薯片", "面包" }, Column("SELECT GoodsName FROM GoodsMessages ORDER BY GoodsID"));
            Assert.Equal(new[] { "可乐", "矿泉水", "薯片", "面包" }, ShownColumn(grid, 1));
        }

        [Theory]
        [InlineData("")]
        [InlineData("0")]
        [InlineData("abc")]
        public void BlankZeroOrNonNumericStockFallsBackTo0AndMinimumStockAndDiscountTo1(string text)
        {
            Type(grid, 0, 4, text);
            Type(grid, 0, 5, text);
            Type(grid, 0, 6, text);
            Assert.Equal(new[] { "0", "1", "1" }, Goods("可乐").Skip(3).Take(3));
            Assert.Equal(new[] { "0", "1", "1" }, Shown(grid)[0].Skip(4).Take(3));

            // The cells then take decimals again.
            Type(grid, 0, 4, "12.5");
            Type(grid, 0, 5, "2.5");
            Type(grid, 0, 6, "0.8");
            Assert.Equal(new[] { "12.5", "2.5", "0.8" }, Goods("可乐").Skip(3).Take(3));
        }

        [Fact]
        public void SearchIsByBarcodeWhenTheTextIsDigitsAndByNameOtherwise()
        {
            // 4800000000000 has no "92" in it, so the 可乐92 match in the second search can come
            // only from its name.
            Execute("INSERT INTO GoodsMessages(GoodsName, GoodsBarcode) VALUES('可乐92', '4800000000000')");
            // Digits search the barcodes only: "92" ends 薯片's barcode and is in 可乐92's name.
            Assert.Equal(new[] { "薯片" }, Search("92"));
            Assert.Equal(new[] { "可乐92" }, Search("乐92"));
            // Search results show all 10 grid columns.
            Assert.Equal(10, Shown(grid)[0].Length);
        }

        [Fact]
        public void LowStockButtonKeepsOnlyGoodsWhoseStockIsAtOrBelowTheirMinimum()
        {
            Execute("INSERT INTO GoodsMessages(GoodsName, GoodsStock, GoodsMinStock) VALUES('面包', '5', '5')");
            Execute("INSERT INTO GoodsMessages(GoodsName, GoodsStock, GoodsMinStock) VALUES('牛奶', '6', '5')");
            // Clicking the tab again reloads the grid with the rows just inserted.
            ClickTab(window, "商品");

            Click(window, "bt_LowStocks_Click");
            // 面包 (stock 5, minimum 5) is kept and 牛奶 (6 against 5) is not; the seeded 薯片 is also
            // at or below its minimum.
            Assert.Equal(new[] { "薯片", "面包" }, ShownColumn(grid, 1));
            // The filter only hides rows: the 3 seeded goods plus the 2 inserted ones are still
            // stored.
            Assert.Equal(5, Query("SELECT * FROM GoodsMessages").Count);
        }
    }
}
