// Excel 互操作（Microsoft.Office.Interop.Excel）的替身：Excel 是宿主程序，本机没有 Excel，也没有 COM。
// 这里只有 OperationWindow.bt_SellRecordToExcel_Click 用到的成员，真正的读写交给 NPOI（HSSF，.xls）。
// 行号、列号、工作表序号都和 Excel 一样从 1 开始数。
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlCalculation
    {
        xlCalculationManual,
        xlCalculationAutomatic
    }

    public class Application
    {
        public Application()
        {
            Workbooks = new Workbooks();
        }

        public Workbooks Workbooks { get; private set; }

        //以下三项只是记下来，NPOI 不需要它们
        public bool ScreenUpdating { get; set; }

        public XlCalculation Calculation { get; set; }

        public bool AlertBeforeOverwriting { get; set; }
    }

    public class Workbooks
    {
        //只用到文件名，其余参数照 Excel 的签名留着；文件不存在时抛出异常
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            using (FileStream fs = new FileStream(Filename, FileMode.Open, FileAccess.Read))
            {
                return new Workbook(Filename, new HSSFWorkbook(fs));
            }
        }
    }

    public class Workbook
    {
        private readonly string fileName;
        private readonly HSSFWorkbook book;

        internal Workbook(string fileName, HSSFWorkbook book)
        {
            this.fileName = fileName;
            this.book = book;
            Worksheets = new Sheets(book);
        }

        public Sheets Worksheets { get; private set; }

        //写回打开时的同一个文件
        public void Save()
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                book.Write(fs);
            }
        }

        /// <summary>
        /// SaveChanges is ignored: in Excel, true saves the workbook, but here changes reach the
        /// file only through Save.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            book.Close();
        }
    }

    public class Sheets
    {
        private readonly HSSFWorkbook book;

        internal Sheets(HSSFWorkbook book)
        {
            this.book = book;
        }

        //序号从 1 开始
        public object this[object Index]
        {
            get
            {
                // Only a number works here; Excel also accepts a sheet name, which this stub
                // passes to Convert.ToInt32 and so throws FormatException.
                return new Worksheet(book.GetSheetAt(Convert.ToInt32(Index) - 1));
            }
        }
    }

    public class Worksheet
    {
        internal Worksheet(ISheet sheet)
        {
            Cells = new Range(sheet);
        }

        public Range Cells { get; private set; }
    }

    public class Range
    {
        private readonly ISheet sheet;

        internal Range(ISheet sheet)
        {
            this.sheet = sheet;
        }

        //行、列从 1 开始；数字按数字写，其余按字符串写，null 或 "" 清空单元格
        public object this[object RowIndex, object ColumnIndex]
        {
            set
            {
                int rowNum = Convert.ToInt32(RowIndex) - 1;
                int colNum = Convert.ToInt32(ColumnIndex) - 1;
                IRow row = sheet.GetRow(rowNum);
                ICell cell = row == null ? null : row.GetCell(colNum);
                string text = Convert.ToString(value);
                if (text == "")
                {
                    if (cell != null)
                    {
                        cell.SetBlank();
                    }
                    return;
                }
                if (row == null)
                {
                    row = sheet.CreateRow(rowNum);
                }
                if (cell == null)
                {
                    cell = row.CreateCell(colNum);
                }
                if (value is int || value is long || value is double || value is decimal || value is float)
                {
                    cell.SetCellValue(Convert.ToDouble(value));
                }
                else
                {
                    cell.SetCellValue(text);
                }
            }
        }
    }
}
