/*
 * Holds process-wide shared state and small helpers. These include the USB HID port, a concurrent
 * string queue, connection and login fields, regular-expression string checks, conversion of card
 * codes between hex and decimal text, and file-dialog wrappers that return the chosen path or an
 * empty string. A DataGridView can also be copied into a DataTable of strings. All members are
 * static, so every form reads and writes the same values.
 */
using System.Windows.Forms;
using System;
using System.Collections.Concurrent;
using USBHIDControl;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Security.Cryptography;

namespace xungeng
{
    class csGlobal
    {
      
        
        public static USBHID port = new USBHID();
        /// <summary>
        /// ConcurrentQueue lets producer and consumer threads enqueue and dequeue without extra
        /// locking.
        /// </summary>
        public static ConcurrentQueue<string> myQ = new ConcurrentQueue<string>();
        public static bool connected = false;
        public static string last_s = "";
        public static int cc = 0, ccc = 0;
        public static string account = "";
        public static short author = 0;
        public static bool g_isCodec10 = true;
        public static string dev_number_current = "";
        public static string dev_name_current = "";

        /// <summary>
        /// Both this check and the ones below need at least one character, so an empty string
        /// returns false, while null makes Regex.IsMatch throw ArgumentNullException.
        /// </summary>
        public static bool IsNumAndEnCh(string input)
        {
            //判断是否是数字字母组合
            Regex reg = new Regex(@"^[A-Za-z0-9]+$");
            return reg.IsMatch(input);
        }
        public static bool IsNum(string input)
        {
            //判断是否是数字组合
            Regex reg = new Regex(@"^[0-9]+$");
            return reg.IsMatch(input);
        }

        //小写字母转大写（手工实现，不调用系统函数） 
        public static string ToUpperLettersManual(string input)
        {
            if (input == null)
            {
                return null;
            }
            char[] chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] >= 'a' && chars[i] <= 'z')
                {
                    // Only ASCII a to z change. For example, 'a' (97) minus 32 gives 'A' (65), and
                    // every other character, including non-ASCII letters, is left as it is.
                    chars[i] = (char)(chars[i] - 32);
                    continue;
                }
            }
            return new string(chars);
        }
        public static bool IsHexString(string str)
        {
            Regex reg = new Regex(@"^[A-Fa-f0-9]+$");
            return reg.IsMatch(str);
        }


        public static string code16_code10(string code16)
        {
            if (code16 == null)
                return null;
            // The first two characters are skipped before parsing, so input shorter than two
            // characters makes Substring throw. For example, "0A0000FF" leaves "0000FF", which is
            // 255, and that returns "0000000255".
            string x = code16.Substring(2);

            // An empty or non-hex remainder gives ten zeros. More than sixteen hex digits makes
            // long.Parse throw OverflowException.
            if (!IsHexString(x))
                return "0000000000";

            return (long.Parse( x, System.Globalization.NumberStyles.HexNumber)).ToString().PadLeft(10, '0');

        }
        public static string code10_code16(string code10)
        {
            if (code10 == null)
                return null;

            // For example, "255" becomes "ff" and then "00000000ff". The output is lower-case with
            // no leading two characters, so it does not match the input format that code16_code10
            // expects.
            return Convert.ToString(long.Parse(code10), 16).PadLeft(10, '0');
        }
        public static string savefile(SaveFileDialog fileDialog,string filter,string filename)
        {
            if (filter == "xls")
                fileDialog.Filter = "xls files(*.xls)|*.xls|xlsx files(*.xlsx)|*.xlsx";
            else if (filter == "pdf")
                fileDialog.Filter = "pdf files(*.pdf)|*.pdf";
            else if (filter == "bak")
                fileDialog.Filter = "backup files(*.bak)|*.bak";
            else
            {
                MessageBox.Show("debug 错误，非法文件类型");
                return "";
            }
                

            fileDialog.RestoreDirectory = true;
            // A 14-digit yyyyMMddHHmmss stamp is appended, so each suggested name differs from
            // earlier ones.
            fileDialog.FileName = filename +System.DateTime.Now.ToString("yyyyMMddHHmmss"); //设置文件名
            DialogResult fileDialog_Result = fileDialog.ShowDialog();
            if (fileDialog_Result == DialogResult.OK)
            {

                return fileDialog.FileName;  //设置文件path

            }
            else
                return "";
        }
        public static string openfile(OpenFileDialog fileDialog, string filter,string filename)
        {
            if (filter == "xls")
                fileDialog.Filter = "xls files(*.xls)|*.xls|xlsx files(*.xlsx)|*.xlsx";
            else if (filter == "bak")
                fileDialog.Filter = "backup files(*.bak)|*.bak";
            else
            {
                MessageBox.Show("debug 错误，非法文件类型");
                return "";
            }
            fileDialog.RestoreDirectory = true;
            fileDialog.FileName = ""; //设置文件名
            DialogResult fileDialog_Result = fileDialog.ShowDialog();
            if (fileDialog_Result == DialogResult.OK)
            {

                return fileDialog.FileName;  //设置文件path

            }
            else
                return "";
        }
        /// <summary>
        /// Every column is created untyped (string) and every value is copied through
        /// Convert.ToString, so null cells become empty strings. If the grid shows a new-row line,
        /// that row is copied too, since Rows.Count includes it.
        /// </summary>
        public static DataTable GetDgvToTable(DataGridView dgv)
        {

            DataTable dt = new DataTable();
            // 列强制转换
            for (int count = 0; count < dgv.Columns.Count; count++)
            {
                // Two grid columns with the same Name make Columns.Add throw
                // DuplicateNameException.
                DataColumn dc = new DataColumn(dgv.Columns[count].Name);
                dt.Columns.Add(dc);
            }

            // 循环行
            for (int count = 0; count < dgv.Rows.Count; count++)
            {
                DataRow dr = dt.NewRow();
                for (int countsub = 0; countsub < dgv.Columns.Count; countsub++)
                {
                    dr[countsub] = Convert.ToString(dgv.Rows[count].Cells[countsub].Value);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
