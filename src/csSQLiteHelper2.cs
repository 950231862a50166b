/*
 * Runs SQL against record.db in the application's startup folder. Every query goes through Run,
 * which opens a new connection, binds the parameters, hands the command to a callback, and then
 * disposes both. As a result, no connection or transaction lasts beyond one call. CreateDBFile,
 * ToDbValue and FromDbValue simply forward to csSQLiteHelper.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace xungeng
{
    /// <summary>
    /// 巡检记录库（READDAT、FALLRECORD）的访问，与 csSQLiteHelper 成员相同，只是库文件不同
    /// </summary>
    public class csSQLiteHelper2
    {
        public const string filename = "record.db";

        public static int CreateDBFile(string fileName)
        {
            return csSQLiteHelper.CreateDBFile(fileName);
        }

        public static object ToDbValue(object value)
        {
            return csSQLiteHelper.ToDbValue(value);
        }

        public static object FromDbValue(object value)
        {
            return csSQLiteHelper.FromDbValue(value);
        }

        static T Run<T>(string sqlString, SQLiteParameter[] parameters, Func<SQLiteCommand, T> work)
        {
            // Building the path from Application.StartupPath means the database is found whatever
            // the current directory is.
            SQLiteConnectionStringBuilder cs = new SQLiteConnectionStringBuilder() { DataSource = Application.StartupPath + "\\" + filename };
            using (SQLiteConnection sqlConn = new SQLiteConnection(cs.ToString()))
            {
                sqlConn.Open();
                using (SQLiteCommand cmd = sqlConn.CreateCommand())
                {
                    cmd.CommandText = sqlString;
                    // A null array is allowed. Calling with params and no arguments passes an
                    // empty array instead.
                    if (parameters != null)
                        cmd.Parameters.AddRange(parameters);
                    // The callback's result is returned before the command and connection are
                    // disposed. The callback must therefore return only data that needs no open
                    // connection, not a reader.
                    return work(cmd);
                }
            }
        }

        public static int ExecuteNonQuery(string sqlString, params SQLiteParameter[] parameters)
        {
            return Run(sqlString, parameters, cmd => cmd.ExecuteNonQuery());
        }

        public static bool CheckExistsTable(string tablename)
        {
            SQLiteParameter p = new SQLiteParameter("@tablename", tablename ?? "");
            // The table name is bound as a parameter rather than spliced into the SQL. A null name
            // is searched as an empty string, which no table has, so the result is false.
            return Convert.ToInt32(ExecuteScalar("SELECT count(*) from sqlite_master where type='table' and name=@tablename", p)) != 0;
        }

        public static object ExecuteScalar(string sqlString, params SQLiteParameter[] parameters)
        {
            return Run(sqlString, parameters, cmd => cmd.ExecuteScalar());
        }

        public static DataTable GetDataTable(string sqlString, params SQLiteParameter[] parameters)
        {
            return Run(sqlString, parameters, cmd =>
            {
                DataSet ds = new DataSet();
                new SQLiteDataAdapter(cmd).Fill(ds);
                // Only the first result set is returned, so extra SELECT statements in sqlString
                // are ignored.
                return ds.Tables[0];
            });
        }
    }
}
