/*
 * Wraps the record database over csSQLiteHelper2 and offers the same query helpers as csSQLite.
 * Init creates READDAT and FALLRECORD. Unlike csSQLite.execute, writes here never call the
 * last-update flush.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace xungeng
{
    public class csSQLite_Record:csSQLiteHelper2
    {
        
        public void Init()
        {
            string id_for_table = "ID INTEGER NOT NULL PRIMARY KEY AUTOINCREMENT UNIQUE, ";
            // The tables are created only when CreateDBFile returns 0. Any other result leaves the
            // file untouched.
            if(CreateDBFile(filename)==0)
            {

                // Both tables get an auto-increment ID, which is the key that search falls back to
                // for them. So get_readdatTime looks up TIME by that ID.
                this.TabelCreate("READDAT", id_for_table + "TIME TEXT,DEVID TEXT, CARDID_LOCATION TEXT, CARDID_PERSON TEXT");
                this.TabelCreate("FALLRECORD", id_for_table + "FALLTIME TEXT, DEVID TEXT");
            }
           
        }

        public bool CheckExistsTable(string tablename)
        {
            return csSQLiteHelper2.CheckExistsTable(tablename);
        }

        public bool exitTableField(string tblName, string field, string val) //查询特定字段的某值是否存在
        {
            // Single quotes in the value are doubled, and the names are inserted as given. Counts
            // above 32767 overflow Convert.ToInt16.
            if (Convert.ToInt16(ExecuteScalar("SELECT COUNT(*) FROM " + tblName + " WHERE " + field + "='" + (val ?? "").Replace("'", "''") + "'",null)) == 0)
            {

                return false;
            }
            return true;
        }

        public bool exitTableField(string tblName,  string condition) //满足条件是否存在
        {
            if (Convert.ToInt16(ExecuteScalar("SELECT COUNT(*) FROM " + tblName + " WHERE " + condition,null)) == 0)
            {

                return false;
            }
            return true;
        }
        public int get_last_id(string table)//返回某个表的最大ID，一般用于查询刚刚增加的一个数据
        {
            // On an empty table MAX(ID) is DBNull, and Convert.ToInt32 throws
            // InvalidCastException.
            return System.Convert.ToInt32(get_table("SELECT MAX(ID) FROM " + table).Rows[0]["MAX(ID)"]);

        }

        public int execute(string s_cmd)
        {

            // Commands go straight to the helper, with no keyword check and no update-date flush.
            return ExecuteNonQuery(s_cmd,null);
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
            // This mapping matches csSQLite's. The tables this class creates only ever hit the ID
            // branch.
            string id = "ID";
            if (table == "USER")
                id = "ACCOUNT";
            else if (table == "CARD")
                id = "CARDID";
            else if (table == "DEVICE")
                id = "DEV_ID";
            return search( table,  field,  id,  text);
        }

      
        public string get_readdatTime(string id)
        {
            return search("READDAT", "TIME", id);
        }
     
        public void TabelCreate(string tblName, string tblStruct)
        {
                     
            ExecuteNonQuery("CREATE TABLE " + tblName + "(" + tblStruct + ")",null);
        }



    }
}
