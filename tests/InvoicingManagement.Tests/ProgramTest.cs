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

        protected static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, All).Invoke(target, args);
        }

        /// <summary>Runs the action and gives the text of each message box it showed, answered with the given button.</summary>
        protected static List<string> Dialogs(Action action, DialogResult answer = DialogResult.OK)
        {
            List<string> texts = new List<string>();
            HashSet<Form> answered = new HashSet<Form>();
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // Each box once: Mono can tick again while the box is closing.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && answered.Add(f)).ToList())
                    {
                        texts.Add(Get<string>(form, "msgbox_text"));
                        form.DialogResult = answer;
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }

        /// <summary>The rows of a query on invoicing.db, each value as text.</summary>
        protected static List<string[]> Query(string sql)
        {
            List<string[]> rows = new List<string[]>();
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + Db + ";Password=YOUR_DB_PASSWORD"))
            {
                conn.Open();
                using (SQLiteDataReader reader = new SQLiteCommand(sql, conn).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader[i].ToString()).ToArray());
                    }
                }
            }
            return rows;
        }
    }
}
