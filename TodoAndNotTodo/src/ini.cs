using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections;

namespace TodoAndNotTodo
{
    public class ini
    {
        /// <summary>
        /// Entries in file order, with at most one per key.
        /// </summary>
        ArrayList ary = null;

        String filename = Path.Combine(Util.GetAppPath(), "TodoAndNotTodo.ini");

        public ini()
        {

            // Each element is one line split at its first "=" only, so a value may contain "=".
            ary = new ArrayList();

            // 重複KEYを防ぐ
            ArrayList keys = new ArrayList();

            if (System.IO.File.Exists(filename)) //指定されたファイルが存在するか
            {
                // ファイル読み込み
                using (StreamReader sr = new StreamReader(filename, System.Text.Encoding.GetEncoding("Shift_Jis")))
                {
                    string strRead = sr.ReadToEnd();
                    // Lines are split only at CRLF. A trailing CRLF gives an empty last line,
                    // which the check below drops.
                    string[] lines = strRead.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    for (int i = 0; i < lines.Length; i++)
                    {
                        string str0 = lines[i];
                        string[] str1 = str0.Split(new string[] { "=" }, 2, StringSplitOptions.None);
                        // 無効keyは省く ("="のない行も)
                        if (str1[0].Length > 0 && str1.Length > 1 && keys.IndexOf(str1[0]) < 0)
                        {
                            // The first line with a given key wins. Later duplicates, empty keys
                            // and lines without "=" are dropped and are not written back by save.
                            keys.Add(str1[0]);
                            ary.Add(str1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ファイル保存
        /// </summary>
        public void save()
        {
            if (issave)
            {
                // The file is rebuilt from the list alone, so anything dropped while loading is
                // lost when the file is overwritten.
                String str = "";
                for (int a = 0; a < ary.Count; a++)
                {
                    String[] tmp = (String[])ary[a];
                    // Every stored entry has a [1]: a line read without "=" is not kept.
                    str += tmp[0] + "=" + tmp[1] + "\r\n";
                }
                // ファイル書き込み
                StreamWriter wr = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("Shift_Jis"));
                wr.Write(str);
                wr.Close();
            }
        }
        /// <summary>
        /// Set only when a value really changes or a key is added.
        /// </summary>
        bool issave = false;
        /// <summary>
        /// Keys must match exactly, including case; a missing key gives "", the same as an empty
        /// value.
        /// </summary>
        public String get(String str)
        {
            for(int a = 0;a<ary.Count;a++)
            {
                String[] tmp = (String[])ary[a];
                if (tmp[0] == str)
                {
                    return tmp[1];
                }
            }
            return "";
        }

        public int getInt(String str,int i)
        {
            int ab = 0;
            try
            {
                // A missing key gives "", and that, text such as abc, or an out-of-range number
                // like 2147483648 makes int.Parse throw, so the default i is returned; "42" gives
                // 42.
                ab = int.Parse(get(str));
            }
            catch
            {
                ab = i;
            }
            return ab; 
        }

        /// <summary>Set
        /// 該当KEYがなければ追加
        /// </summary>
        /// <param name="str"></param>
        /// <param name="str2"></param>
        public void set(String str, int str2)
        {
            set(str, str2.ToString());
        }
        public void set(String str, String str2)
        {
            for (int a = 0; a < ary.Count; a++)
            {
                String[] tmp = (String[])ary[a];
                if (tmp[0] == str)
                {
                    // Writing the same value again leaves issave unchanged, so an unchanged file
                    // is not rewritten.
                    if (tmp[1] != str2)
                    {
                        issave = true;
                        tmp[1] = str2;
                    }
                    return;
                }
            } 
            issave = true;
            // Unknown keys are appended after the loaded entries.
            ary.Add(new String[] { str, str2 });

        }//set
    }//cls ini
}
