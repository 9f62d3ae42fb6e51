using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;

namespace InvoicingManagement.Tests
{
    /// <summary>
    /// What a user does on the main window's tabs: click a tab, type into a grid cell, read the grid.
    /// </summary>
    public abstract class OperationWindowTest : ProgramTest
    {
        protected const int MemberTab = 0;
        protected const int GoodsTab = 1;
        protected const int SettingsTab = 6;

        /// <summary>Selects the tab and runs its click handler, as a click on the tab header does.</summary>
        protected static void ClickTab(OperationWindow window, int index)
        {
            Get<TabControl>(window, "operationTabC").SelectedIndex = index;
            Call(window, "operationTabC_Click", null, EventArgs.Empty);
        }

        /// <summary>
        /// Types text into a cell as a user does: the cell becomes current, goes into edit mode, gets
        /// the text and leaves edit mode (CellEndEdit). Then the window's pending work runs. Gives
        /// the text of each message box shown meanwhile, answered with OK.
        /// </summary>
        protected static List<string> Type(DataGridView grid, int row, int column, string text)
        {
            return Dialogs(() =>
            {
                grid.CurrentCell = grid.Rows[row].Cells[column];
                if (!grid.BeginEdit(true))
                {
                    throw new InvalidOperationException("the cell cannot be edited");
                }
                grid.EditingControl.Text = text;
                grid.EndEdit();
                Application.DoEvents();
            });
        }

        /// <summary>Types into the blank row at the bottom of the grid.</summary>
        protected static List<string> TypeNew(DataGridView grid, int column, string text)
        {
            return Type(grid, grid.NewRowIndex, column, text);
        }

        /// <summary>Each row the grid shows (the blank new row left out), each cell as text.</summary>
        protected static List<string[]> Shown(DataGridView grid)
        {
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && r.Index != grid.NewRowIndex)
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.Value)).ToArray()).ToList();
        }

        /// <summary>The column of the grid's rows at the given index.</summary>
        protected static List<string> ShownColumn(DataGridView grid, int column)
        {
            return Shown(grid).Select(r => r[column]).ToList();
        }

        /// <summary>The first column of a query's rows.</summary>
        protected static List<string> Column(string sql)
        {
            return Query(sql).Select(r => r[0]).ToList();
        }

        /// <summary>Runs a statement on invoicing.db, to set up the data a test needs.</summary>
        protected static void Execute(string sql)
        {
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Db + ";Password=YOUR_DB_PASSWORD"))
            {
                conn.Open();
                new SQLiteCommand(sql, conn).ExecuteNonQuery();
            }
        }
    }
}
