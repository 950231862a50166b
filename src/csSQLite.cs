/*
 * Wraps the main database over csSQLiteHelper. Init creates the schema and seed rows, and the
 * other methods build SQL text and pass it to the helper's ExecuteScalar, ExecuteNonQuery and
 * GetDataTable. Lookups go through search, which picks the key column from the table name and
 * returns the first match as text, or an empty string when nothing matches. Every write sent
 * through execute first calls csGlobal_4G.Flush_local_last_update_date.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace xungeng
{
    public class csSQLite:csSQLiteHelper
    {
        
        public void Init()
        {
            // Tables built with this prefix get an auto-increment ID. USER and DEVICE are built
            // without it, and search looks them up by ACCOUNT and DEV_ID instead.
            string id_for_table = "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE, ";
            // The tables and seed rows are created only when CreateDBFile returns 0. Any other
            // result leaves the database as it is.
            if(CreateDBFile(filename)==0)
            {
               
                this.TabelCreate("USER", "ACCOUNT TEXT NOT NULL UNIQUE, NAME TEXT, PASSWORD TEXT, AUTHOR TEXT");
                
                // The seed rows go through execute, so creating them also triggers the update-date
                // flush. AUTHOR is stored as text such as '0' and '9'.
                this.execute("INSERT INTO USER (ACCOUNT,NAME,PASSWORD,AUTHOR) VALUES('admin','管理员用户','','0')");
                this.execute("INSERT INTO USER (ACCOUNT,NAME,PASSWORD,AUTHOR) VALUES('admin1','','','9')");

                
                this.TabelCreate("CARD", id_for_table+"CARDID TEXT NOT NULL UNIQUE, TYPE TEXT, NAME TEXT, COMMENT TEXT, ROUTEID TEXT, ROUTEIDX TEXT"); //类型：地点卡/人员卡

                this.TabelCreate("DEVICE", "DEV_ID TEXT NOT NULL UNIQUE, DEV_NAME TEXT");
                this.TabelCreate("ROUTE", id_for_table + "NAME TEXT NOT NULL");

                this.TabelCreate("CLOCK", id_for_table + "TIME TEXT, SHOCK TEXT, BEEP TEXT, WEEK1 TEXT, WEEK2 TEXT, WEEK3 TEXT, WEEK4 TEXT, WEEK5 TEXT, WEEK6 TEXT, WEEK7 TEXT");
                this.TabelCreate("CLOCK2", id_for_table + "ALARM TEXT");

                this.TabelCreate("PLAN", id_for_table + "ROUTEID TEXT NOT NULL, STARTTIME TEXT NOT NULL, ENDTIME TEXT NOT NULL,NEXTDAY TEXT, FIXEDTIME TEXT, ERRORTIME TEXT, ASKORDER TEXT, WEEK1 TEXT, WEEK2 TEXT, WEEK3 TEXT, WEEK4 TEXT, WEEK5 TEXT, WEEK6 TEXT, WEEK7 TEXT");

                this.TabelCreate("ROUTECARD", id_for_table + "ROUTEID TEXT, CARDID TEXT, ROUTEIDX TEXT");

                this.TabelCreate("CARDTYPE", id_for_table + "CODEC TEXT NOT NULL");
                this.execute("INSERT INTO CARDTYPE (CODEC) VALUES('1')");


             
            }
           
        }

        public bool CheckExistsTable(string tablename)
        {
            return csSQLiteHelper.CheckExistsTable(tablename);
        }

        public bool exitTableField(string tblName, string field, string val) //查询特定字段的某值是否存在
        {
            // Single quotes in the value are doubled so it stays one string literal, while the
            // table and field names are inserted as given. A count above 32767 makes
            // Convert.ToInt16 throw OverflowException.
            if (Convert.ToInt16(ExecuteScalar("SELECT COUNT(*) FROM " + tblName + " WHERE " + field + "='" + (val ?? "").Replace("'", "''") + "'",null)) == 0)
            {

                return false;
            }
            return true;
        }

        public bool exitTableField(string tblName,  string condition) //满足条件是否存在
        {
            // The condition is pasted into the WHERE clause exactly as given.
            if (Convert.ToInt16(ExecuteScalar("SELECT COUNT(*) FROM " + tblName + " WHERE " + condition,null)) == 0)
            {

                return false;
            }
            return true;
        }
        public int get_last_id(string table)//返回某个表的最大ID，一般用于查询刚刚增加的一个数据
        {
            // SQLite names the unaliased column "MAX(ID)". On an empty table the value is DBNull,
            // and Convert.ToInt32 then throws InvalidCastException.
            return System.Convert.ToInt32(get_table("SELECT MAX(ID) FROM " + table).Rows[0]["MAX(ID)"]);

        }

        public int execute(string s_cmd)
        {
			// The match is a case-insensitive substring test. For example, "SELECT UPDATETIME FROM
			// X" contains "update" and also triggers the flush.
			if(s_cmd.ToLower().Contains("INSERT".ToLower()) || s_cmd.ToLower().Contains("UPDATE".ToLower()) || s_cmd.ToLower().Contains("DELETE".ToLower()))
            {
                csGlobal_4G.Flush_local_last_update_date();
			}
            return ExecuteNonQuery(s_cmd, null);
        }

        public DataTable get_table(string s_cmd)
        {
            return GetDataTable(s_cmd,null);
        }

        public DataTable get_table_all(string table)
        {
            return get_table("SELECT * FROM " + table);
        }
        public string search(string table,string field,string id,string text)
        {
            string r = "";
            DataTable dt = get_table("SELECT " + field + " FROM " + table + " WHERE " + id + "='" + (text ?? "").Replace("'", "''") + "'");
            if (dt.Rows.Count > 0)
            {
                r = dt.Rows[0][field].ToString();
            }
            return r;
        }

        public string search(string table, string field, string text)
        {
            string id = "ID";
            // The key column follows the table: ACCOUNT for USER, CARDID for CARD, DEV_ID for
            // DEVICE, and ID for every other table.
            if (table == "USER")
                id = "ACCOUNT";
            else if (table == "CARD")
                id = "CARDID";
            else if (table == "DEVICE")
                id = "DEV_ID";
            return search( table,  field,  id,  text);
        }

        public string get_devName(string id)
        {
            return search("DEVICE", "DEV_NAME",  id);
        }

        public string get_cardName(string id)
        {
            return search("CARD", "NAME", id);
        }
        public int get_cardType(string id)
        {
            // Any other value, including an empty string for a missing card, maps to 0, the same
            // as the first type.
            string type = search("CARD", "TYPE", id); 
            if (type == "地点卡")
                return 0;
            else if (type == "人员卡")
                return 1;
            else
                return 0;
        }
        public string get_readdatTime(string id)
        {
            // READDAT is not created by this class's Init. It is created by csSQLite_Record.Init,
            // so this lookup needs that table to be present in this database.
            return search("READDAT", "TIME", id);
        }
        public string get_routeName(string id)
        {
            return search("ROUTE", "NAME", id);
        }

        public void TabelCreate(string tblName, string tblStruct)
        {
                     
            ExecuteNonQuery("CREATE TABLE " + tblName + "(" + tblStruct + ")",null);
        }



    }
}
