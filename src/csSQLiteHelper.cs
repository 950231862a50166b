/*
 * Wraps a SQLite database file kept in the application's startup folder. CreateDBFile makes a
 * database file there by name, but every query method connects only to the file named by the
 * filename constant. Each query call builds a connection string, opens its own connection,
 * attaches the caller's parameters to one command, runs it, and disposes both before returning, so
 * no connection or transaction is shared between calls. ToDbValue and FromDbValue translate
 * between null and DBNull.Value for parameter values and results.
 */
using System;
using System.Data.SQLite;
using System.Data;
using System.Windows.Forms;
namespace xungeng
{
    public class csSQLiteHelper
    {
        public const string filename = "data.db";
        /// <summary>
        /// Returns 0 when it creates a new empty database file and 1 when the file already exists;
        /// an existing file is left untouched.
        /// </summary>
        public static int CreateDBFile(string fileName)
        {
            string virpath = Application.StartupPath + "\\";
            if (! System.IO.Directory.Exists(virpath))
            {
                System.IO.Directory.CreateDirectory(virpath);
            }
            string f = virpath + fileName;
            if (!System.IO.File.Exists(f) )
            {
                SQLiteConnection.CreateFile(f);
                return 0;
            }
            else
            {
                return 1;
            }
        }
        /// <summary>
        /// The DataSource is fixed to the filename constant, so a file made by CreateDBFile under
        /// another name is never opened here.
        /// </summary>
        static string CreateConnectionString()
        {
            SQLiteConnectionStringBuilder cs = new SQLiteConnectionStringBuilder() { DataSource = Application.StartupPath + "\\" + filename };
            return cs.ToString();
        }

        /// <summary>
        /// Converts null to DBNull.Value, for example before a value is set on a SQLiteParameter;
        /// any other value passes through.
        /// </summary>
        public static object ToDbValue(object value)
        {
            if (value == null) return DBNull.Value;
            return value;
        }
        public static object FromDbValue(object value)
        {
            if (value == DBNull.Value) return null;
            return value;
        }

        /// <summary>
        /// Returns the row count reported by the command. A null parameters array is skipped;
        /// calling with no parameters gives an empty array, which adds nothing.
        /// </summary>
        public static int ExecuteNonQuery(string sqlString, params SQLiteParameter[] parameters)
        {
            string connstr = CreateConnectionString();
            using (SQLiteConnection sqlConn = new SQLiteConnection(connstr))
            {
                sqlConn.Open();
                using (SQLiteCommand cmd = sqlConn.CreateCommand())
                {
                    cmd.CommandText = sqlString;
                    if (parameters != null)
                    {
                        foreach (SQLiteParameter p in parameters)
                        {
                            cmd.Parameters.Add(p);
                        }
                    }
                    return cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Counts rows in sqlite_master whose type is 'table' and whose name matches, so views and
        /// indexes with that name are not counted.
        /// </summary>
        public static bool CheckExistsTable(string tablename)
        {
            string connstr = CreateConnectionString();
            string sqlString = "SELECT count(*) from sqlite_master where type='table' and name=@tablename";
            using (SQLiteConnection sqlConn = new SQLiteConnection(connstr))
            {
                sqlConn.Open();
                using (SQLiteCommand cmd = sqlConn.CreateCommand())
                {
                    cmd.CommandText = sqlString;
                    // A null table name is sent as an empty string rather than as a null
                    // parameter.
                    cmd.Parameters.AddWithValue("@tablename", tablename ?? "");
                    cmd.ExecuteNonQuery();
                    int result = Convert.ToInt32(cmd.ExecuteScalar());
                    // A count of 0 gives false; any other count gives true.
                    if (result == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first column of the first row, or whatever ExecuteScalar yields when there
        /// is none; FromDbValue can turn DBNull into null.
        /// </summary>
        public static object ExecuteScalar(string sqlString, params SQLiteParameter[] parameters)
        {
            string connstr = CreateConnectionString();
            using (SQLiteConnection sqlConn = new SQLiteConnection(connstr))
            {
                sqlConn.Open();
                using (SQLiteCommand cmd = sqlConn.CreateCommand())
                {
                    cmd.CommandText = sqlString;
                    if (parameters != null)
                    {
                        foreach (SQLiteParameter p in parameters)
                        {
                            cmd.Parameters.Add(p);
                        }
                    }
                    return cmd.ExecuteScalar();
                }
            }
        }

        public static DataTable GetDataTable(string sqlString, params SQLiteParameter[] parameters)
        {
            string connstr = CreateConnectionString();
            using (SQLiteConnection sqlConn = new SQLiteConnection(connstr))
            {
                sqlConn.Open();
                using (SQLiteCommand cmd = sqlConn.CreateCommand())
                {
                    cmd.CommandText = sqlString;
                    if (parameters != null)
                    {
                        foreach (SQLiteParameter p in parameters)
                        {
                            cmd.Parameters.Add(p);
                        }
                    }
                    DataSet ds = new DataSet();
                    SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
                    da.Fill(ds);
                    // Only the first result set is returned; any further tables filled into ds are
                    // dropped.
                    return ds.Tables[0];
                }
            }
        }
    }
}
