/*
 * Wraps one SQLite connection built from a file path and password given at construction.
 * OpenConnection must run before GetData or updateData, since both use the shared conn field.
 * CloseConnection closes conn and then sets it to null. ChangePassword works apart from that
 * state, opening its own short-lived connection to whatever path it is given.
 */
using System.Data.SQLite;

namespace SQLiteNamespace
{
    public class SQLite
    {
        private string dataSource;      // 数据库文件路径
        private string sqlPassword;     // 密码
        private SQLiteConnection conn;  // 数据库连接
        /// <summary>
        /// Each updateData call overwrites this, so it holds only the most recent transaction.
        /// </summary>
        private SQLiteTransaction tran;    // 事务

        /// <summary>
        /// Only stores the settings; no connection is made until OpenConnection.
        /// </summary>
        public SQLite(string dbSource, string dbPassword)
        {
            dataSource = dbSource;
            sqlPassword = dbPassword;
        }

        /// <summary>
        /// 打开数据库连接
        /// </summary>
        public void OpenConnection()
        {
            SQLiteConnectionStringBuilder connStr = new SQLiteConnectionStringBuilder();
            connStr.DataSource = dataSource;
            connStr.Password = sqlPassword;
            conn = new SQLiteConnection();
            conn.ConnectionString = connStr.ToString();
            conn.Open();
        }

        /// <summary>
        /// 关闭数据库连接
        /// </summary>
        public void CloseConnection()
        {
            // Calling this before OpenConnection, or twice in a row, throws because conn is null.
            conn.Close();
            conn = null;
        }

        /// <summary>
        /// 修改数据库密码
        /// </summary>
        /// <param name="path"></param>
        /// <param name="newPassword"></param>
        /// <param name="oldPassword"></param>
        public bool ChangePassword(string path, string newPassword, string oldPassword = null)
        {
            string connStr = "";
            try
            {
                SQLiteConnectionStringBuilder builder = new SQLiteConnectionStringBuilder();
                builder.DataSource = path;
                // A null or empty old password is left out of the connection string, which opens a
                // file that has no password.
                if (!string.IsNullOrEmpty(oldPassword))
                {
                    builder.Password = oldPassword;
                }
                connStr = builder.ToString();

                using (SQLiteConnection sqlCon = new SQLiteConnection(connStr))
                {
                    sqlCon.Open();
                    sqlCon.ChangePassword(newPassword);
                    sqlCon.Close();
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 查询所有数据
        /// </summary>
        /// <returns>SQLiteDataReader结果集</returns>
        public SQLiteDataReader GetData(string sqlStr)
        {
            SQLiteCommand dataCmd = new SQLiteCommand(sqlStr, conn);
            // The reader depends on the open conn, so the caller should finish reading before
            // calling CloseConnection.
            return dataCmd.ExecuteReader();
        }

        /// <summary>
        /// 修改数据库记录
        /// </summary>
        /// <param name="sqlStr">更新记录的sql语句</param>
        /// <returns>修改是否成功</returns>
        public bool updateData(string sqlStr)
        {
            // The statement runs inside its own transaction, so if it fails, the rollback undoes
            // any partial changes it made.
            tran = conn.BeginTransaction();
            try
            {
                SQLiteCommand cmd = new SQLiteCommand(sqlStr, conn);
                cmd.ExecuteNonQuery();
                tran.Commit();
                return true;
            }
            catch
            {
                tran.Rollback();
                return false;
            }
        }
    }
}
