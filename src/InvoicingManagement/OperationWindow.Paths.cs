/*
 * Computes static paths from the running executable: its file name, that name without its
 * extension, and a sibling .ini path.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using SQLiteNamespace;
using System.Data.SQLite;
using NPOI;

namespace InvoicingManagement
{
    public partial class OperationWindow : Form
    {
        #region 常量&变量

        private static string thisExeName = Path.GetFileName(Application.ExecutablePath);
        /// <summary>
        /// Cuts at the last dot, so "app.v2.exe" gives "app.v2".
        /// </summary>
        private static string thisName = thisExeName.Substring(0, thisExeName.LastIndexOf("."));
        private static string iniFilePath = Regex.Replace(Application.ExecutablePath, @"\.exe$", ".ini", RegexOptions.IgnoreCase);

        #endregion
    }
}
