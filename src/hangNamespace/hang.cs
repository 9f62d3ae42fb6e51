/*
 * Static helpers used across the program; userNameStr is the one piece of state they share, and
 * other code reads it after login. The INI pair works on the whole file as a list of lines:
 * IniKeyLine finds the key inside its section, the reader takes the text after '=', and the writer
 * replaces that line or inserts a new one, then writes every line back. Machine details come from
 * WMI through WmiValue or from DriveInfo, and those helpers turn a failure into an empty string or
 * false rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace hangNamespace
{
    /// <summary>
    /// 公用帮助函数：登录用户、MD5、数字判断、ini 读写、机器码与U盘信息、图片加载、进程与文件选择
    /// </summary>
    public class hang
    {
        //当前登录的用户名
        public static string userNameStr = "";

        //MD5加密，返回32位十六进制字符串
        public static string StrToMD5(string str)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                // Hashes the UTF-8 bytes, so the same text gives the same hash whatever the system
                // code page is; each of the 16 bytes becomes two lowercase hex digits, e.g. 10
                // gives "0a", making 32 characters.
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(str)))
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        //是否为 decimal.Parse 能解析的数字
        public static bool IsNumeric(string str)
        {
            decimal result;
            return decimal.TryParse(str, out result);
        }

        //是否只由数字组成（条码、电话）
        public static bool IsUnsign(string str)
        {
            // In .NET, \d also matches non-ASCII decimal digits, and $ also matches before a final
            // newline; "" gives false.
            return Regex.IsMatch(str, @"^\d+$");
        }

        //读取ini文件中指定节的键值，文件或键不存在时返回空串
        public static string IniReadValue(string section, string key, string path)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int i = IniKeyLine(lines, section, key);
            // The value is everything after the first '=', trimmed, so "key = a=b" gives "a=b".
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        //写入ini文件中指定节的键值，节或键不存在时新增
        public static void IniWriteValue(string section, string key, string value, string path)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            int i = IniKeyLine(lines, section, key);
            if (i >= 0)
            {
                lines[i] = key + "=" + value;
            }
            else
            {
                // The section header decides where a missing key goes.
                int header = lines.FindIndex(l => l.Trim() == "[" + section + "]");
                if (header < 0)
                {
                    lines.Add("[" + section + "]");
                    header = lines.Count - 1;
                }
                // The new key goes directly below the header, ahead of the section's existing
                // keys; a section that was just appended ends up with the key as its last line.
                lines.Insert(header + 1, key + "=" + value);
            }
            File.WriteAllLines(path, lines.ToArray());
        }

        //ini中指定节的键所在行号，没有时返回-1
        private static int IniKeyLine(List<string> lines, string section, string key)
        {
            int header = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            // The scan stops at the next line starting with '[' or at the end of the file; a
            // missing header (-1) makes the loop condition false at once.
            for (int i = header + 1; header >= 0 && i < lines.Count && !lines[i].Trim().StartsWith("["); i++)
            {
                // Lines without '=' are skipped, key names match after trimming with case counted,
                // and the first match wins.
                if (lines[i].Contains("=") && lines[i].Substring(0, lines[i].IndexOf('=')).Trim() == key)
                {
                    return i;
                }
            }
            return -1;
        }

        //读取WMI中第一个对象的属性，读不到时返回空串
        private static string WmiValue(string query, string property)
        {
            try
            {
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(query))
                {
                    // The method returns from inside the loop, so only the first result is read;
                    // an empty result or a thrown error falls through to "".
                    foreach (ManagementObject mo in searcher.Get())
                    {
                        return Convert.ToString(mo[property]).Trim();
                    }
                }
            }
            catch
            {
            }
            return "";
        }

        //CPU序列号
        public static string getCpuSN()
        {
            return WmiValue("SELECT ProcessorId FROM Win32_Processor", "ProcessorId");
        }

        //第一个可移动盘的根目录，没有时返回空串
        public static string GetUSBDiskPath()
        {
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable)
                {
                    return drive.Name;
                }
            }
            return "";
        }

        //磁盘是否就绪
        public static bool IsDiskIsReady(string diskLetter)
        {
            try
            {
                return new DriveInfo(diskLetter).IsReady;
            }
            catch
            {
                return false;
            }
        }

        //磁盘卷序列号
        public static string GetDiskID(string diskLetter)
        {
            // DeviceID is built as the letter plus ':', so the caller passes the bare letter: "E"
            // gives DeviceID = 'E:'.
            return WmiValue("SELECT VolumeSerialNumber FROM Win32_LogicalDisk WHERE DeviceID = '" + diskLetter + ":'", "VolumeSerialNumber");
        }

        //磁盘总容量
        public static string GetDiskSpace(string diskLetter)
        {
            try
            {
                return new DriveInfo(diskLetter).TotalSize.ToString();
            }
            catch
            {
                return "";
            }
        }

        //从网址加载图片，失败时图片框保持空白
        public static void PictureBoxLoadImage(PictureBox pictureBox, string url)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    // The download blocks the calling thread. Image.FromStream needs its stream to
                    // stay open while the image is in use, which is why the MemoryStream is not in
                    // a using block.
                    Image image = Image.FromStream(new MemoryStream(client.DownloadData(url)));
                    //下载在后台线程，图片交给界面线程显示
                    pictureBox.BeginInvoke((MethodInvoker)(() => pictureBox.Image = image));
                }
            }
            catch
            {
            }
        }

        //结束指定名称的所有进程
        public static void CloseProcess(string processName)
        {
            foreach (Process p in Process.GetProcessesByName(processName))
            {
                try
                {
                    // Each Kill has its own guard, so a process that has already exited or cannot
                    // be ended does not stop the others.
                    p.Kill();
                }
                catch
                {
                }
            }
        }

        //打开文件选择窗口，返回所选文件路径，取消时返回空串
        public static string OpenFileDialog(string filter)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = filter;
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
            }
        }
    }
}
