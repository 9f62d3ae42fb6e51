using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace InvoicingManagement.Tests
{
    /// <summary>
    /// Runs the program's own windows as Main and the login join them: invoicing.db, the .ini and what the
    /// program writes stand beside the running exe (here the test host), fresh for each test and removed after it.
    /// Private members are reached by reflection; message boxes are recorded and answered.
    /// </summary>
    public abstract class ProgramTest : IDisposable
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        protected static readonly string Dir = Application.StartupPath;
        protected static readonly string Db = Path.Combine(Dir, "invoicing.db");
        private readonly string[] before;

        protected ProgramTest()
        {
            before = Directory.GetFiles(Dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "invoicing.db"), Db, true);
        }

        public void Dispose()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                form.Dispose();
            }
            foreach (string file in Directory.GetFiles(Dir).Except(before).Concat(new[] { Db }))
            {
                File.Delete(file);
            }
            // The window backs invoicing.db up at start into this folder, relative to the current directory.
            if (Directory.Exists("C:\\示例数据备份"))
            {
                Directory.Delete("C:\\示例数据备份", true);
            }
        }

        protected static MainWindow StartLogin()
        {
            MainWindow login = new MainWindow(new[] { "-dormetia" });
            login.Show();
            return login;
        }

        /// <summary>Types the password into the login window and clicks 登录; gives the messages shown.</summary>
        protected static List<string> LogIn(MainWindow login, string password)
        {
            SetText(login, "userPasswordBox", password);
            return Click(login, "loginBtn_Click");
        }

        /// <summary>The main window as the login opens it, for the given user.</summary>
        protected static OperationWindow Open(string user = "admin")
        {
            hangNamespace.hang.userNameStr = user;
            OperationWindow window = new OperationWindow();
            window.Show();
            return window;
        }

        protected static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, All).GetValue(target);
        }

        protected static object Call(object target, string name, params object[] arguments)
        {
            return target.GetType().GetMethod(name, All).Invoke(target, arguments);
        }

        /// <summary>Runs the action and, while it runs, answers each open form that the pick selects.</summary>
        protected static void Answering(Func<Form, bool> pick, Action<Form> answer, Action action)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, arguments) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(pick).ToList())
                    {
                        answer(form);
                    }
                };
                timer.Start();
                action();
            }
        }

        /// <summary>Runs the action and gives the text of each message box it showed, answered with the given button.</summary>
        protected static List<string> Dialogs(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            // Each box once: Mono can tick again while the box is closing.
            Answering(open => open.GetType().Name == "MessageBoxForm" && answered.Add(open), form =>
            {
                texts.Add(Get<string>(form, "msgbox_text"));
                form.DialogResult = answer;
            }, action);
            return texts;
        }

        /// <summary>Runs the window's handler as a click on its button does; gives the messages shown, answered with the given button.</summary>
        protected static List<string> Click(Form window, string handler, DialogResult answer = DialogResult.OK)
        {
            return Dialogs(() => Call(window, handler, null, EventArgs.Empty), answer);
        }

        /// <summary>Selects the tab with that caption and runs its click handler, as a click on the tab header does.</summary>
        protected static void ClickTab(OperationWindow window, string caption)
        {
            TabControl tabs = Get<TabControl>(window, "operationTabC");
            tabs.SelectedTab = tabs.TabPages.Cast<TabPage>().Single(page => page.Text == caption);
            Call(window, "operationTabC_Click", tabs, EventArgs.Empty);
        }

        /// <summary>Sets the text of a box (its TextChanged handler runs).</summary>
        protected static void SetText(Form window, string box, string text)
        {
            Get<Control>(window, box).Text = text;
        }

        protected static string TextOf(Form window, string control)
        {
            return Get<Control>(window, control).Text;
        }

        /// <summary>Makes each given row of the grid current in turn and runs the grid's double click handler.</summary>
        protected static void DoubleClick(OperationWindow window, string grid, params int[] rows)
        {
            DataGridView view = Get<DataGridView>(window, grid);
            foreach (int row in rows)
            {
                view.CurrentCell = view.Rows[row].Cells[0];
                Call(window, grid + "_DoubleClick", view, EventArgs.Empty);
            }
        }

        /// <summary>Makes the row current and runs the grid's cell click handler.</summary>
        protected static void CellClick(OperationWindow window, string grid, int row)
        {
            DataGridView view = Get<DataGridView>(window, grid);
            view.CurrentCell = view.Rows[row].Cells[0];
            Call(window, grid + "_CellClick", view, new DataGridViewCellEventArgs(0, row));
        }

        /// <summary>
        /// Types text into a cell as a user does: the cell becomes current, goes into edit mode (CellBeginEdit),
        /// gets the text and leaves edit mode (CellEndEdit); then the window's pending work runs. Gives the messages shown.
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
            return grid.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow && row.Index != grid.NewRowIndex)
                .Select(row => row.Cells.Cast<DataGridViewCell>().Select(cell => Convert.ToString(cell.Value)).ToArray()).ToList();
        }

        protected static List<string> ShownColumn(DataGridView grid, int column)
        {
            return Shown(grid).Select(row => row[column]).ToList();
        }

        /// <summary>The rows of a query on invoicing.db (or the given copy of it), each value as text.</summary>
        protected static List<string[]> Query(string sql, string database = null)
        {
            List<string[]> rows = new List<string[]>();
            using (SQLiteConnection connection = Connect(database ?? Db))
            using (SQLiteDataReader reader = new SQLiteCommand(sql, connection).ExecuteReader())
            {
                while (reader.Read())
                {
                    rows.Add(Enumerable.Range(0, reader.FieldCount).Select(column => reader[column].ToString()).ToArray());
                }
            }
            return rows;
        }

        protected static List<string> Column(string sql)
        {
            return Query(sql).Select(row => row[0]).ToList();
        }

        protected static void Execute(string sql)
        {
            using (SQLiteConnection connection = Connect(Db))
            {
                new SQLiteCommand(sql, connection).ExecuteNonQuery();
            }
        }

        private static SQLiteConnection Connect(string database)
        {
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + database + ";Password=YOUR_DB_PASSWORD");
            connection.Open();
            return connection;
        }
    }
}
