/*
 * Keeps one data file in memory as three parallel lists that share an index: ary0 holds each
 * record's key, ary1 its field array and ary2 one further string. The constructor fills all three
 * through Util.readFile. Every change keeps the lists aligned by moving, adding or removing the
 * same index in each list, and the changing methods set issave. save passes ary1 and ary2 to
 * Util.writeFile only when that flag is set, while update and set keep ary0 equal to field 0.
 */
using System;
using System.Windows.Forms;
using System.Collections;


namespace TodoAndNotTodo
{
    /// <summary>
    /// 詳細データの管理クラス
    /// </summary>
    public class datadetail
    {
        /// <summary>
        /// Keys are matched with ==, which compares strings by value, and every lookup stops at the
        /// first match, so of duplicate keys only the first record can be reached by key.
        /// </summary>
        public ArrayList ary0 = null;
        /// <summary>
        /// One String[] per record; field 0 is the key, and sort reads fields 0 to 2.
        /// </summary>
        public ArrayList ary1 = null;
        public ArrayList ary2 = null;
        /// <summary>
        /// Set by up, down, set, update and delete, and cleared by save.
        /// </summary>
        public bool issave = false;

        private string filename = "";
        // コンストラクタ
        public datadetail(string file)
        {
            filename = file;
            // ファイルから配列を取得
            Util.readFile(filename, out ary0, out ary1, out ary2); 
        }

        /// <summary>
        /// inとkを逆に
        /// </summary>
        /// <param name="i"></param>
        /// <param name="k"></param>
        private void sortchange(int i, int k)
        {
            // All three lists swap together; swapping only one would attach fields to the wrong
            // key.
            String str = (String)ary0[i];
            String[] ary1i = (String[])ary1[i];
            String str2 = (String)ary2[i];
            ary0[i] = ary0[k];
            ary1[i] = ary1[k];
            ary2[i] = ary2[k];
            ary0[k] = str;
            ary1[k] = ary1i;
            ary2[k] = str2;
        }//sortchange

        /// <summary>
        /// 終了日降順、優先度昇順、件名昇順
        /// </summary>
        public void sort()
        {
            // Exchange sort: each position i is compared with every later k and swapped whenever k
            // belongs first. The order is field 2 descending, then field 1 ascending, then field 0
            // ascending, all by String.CompareTo, and every array needs at least three fields.
            // Example: field 2 is A at i and B at k, A.CompareTo(B) < 0, so they swap and B comes
            // first. issave is not set here.
            for (int i = 0; i < ary0.Count - 1; i++)
            {
                for (int k = i + 1; k < ary0.Count; k++)
                {
                    // These are read inside the inner loop, so after a swap ii is the record now
                    // at i.
                    String[] ii = (String[])ary1[i];
                    String[] kk = (String[])ary1[k];
                    // 終了日で比較
                    if (ii[2] == kk[2])
                    {
                        // 優先度で比較
                        if (ii[1] == kk[1])
                        {
                            // 件名比較
                            if (ii[0].CompareTo(kk[0]) > 0)
                            {
                                sortchange(i, k);
                            }
                        }
                        else if (ii[1].CompareTo(kk[1]) > 0)
                        {
                            sortchange(i, k);
                        }
                    }
                    else if (ii[2].CompareTo(kk[2]) < 0)
                    {
                        sortchange(i, k);
                    }

                }
            }
        }

        /// <summary>
        /// 上へ
        /// </summary>
        /// <param name="i"></param>
        public void up(int i)
        {
            // At index 0 nothing moves and issave is left unchanged.
            if (i > 0)
            {
                issave = true;
                String str = (String)ary0[i];
                String[] ary1i = (String[])ary1[i];
                String str2 = (String)ary2[i];
                ary0[i] = ary0[i - 1];
                ary1[i] = ary1[i - 1];
                ary2[i] = ary2[i - 1];
                ary0[i - 1] = str;
                ary1[i - 1] = ary1i;
                ary2[i - 1] = str2;
            }
        }

        /// <summary>
        /// 下へ
        /// </summary>
        /// <param name="i"></param>
        public void down(int i)
        {
            // On the last index nothing moves.
            if (i < ary0.Count - 1)
            {
                issave = true;
                String str = (String)ary0[i];
                String[] ary1i = (String[])ary1[i];
                String str2 = (String)ary2[i];
                ary0[i] = ary0[i + 1];
                ary1[i] = ary1[i + 1];
                ary2[i] = ary2[i + 1];
                ary0[i + 1] = str;
                ary1[i + 1] = ary1i;
                ary2[i + 1] = str2;
            }
        }

        /// <summary>
        /// 指定項目の値を文字列から取得
        /// </summary>
        /// <param name="str">メインKEY</param>
        /// <param name="j">row</param>
        /// <returns></returns>
        public String get_from_0_to_1(String str, int j)
        {
            // For an unknown key get_0 gives -1, which get_1 turns into "".
            int i = get_0(str);
            return get_1(i, j);
        }
        public String get_1(int i, int j)
        {
            // Returns "" for a negative index, an index past the last record, or a field past the
            // end of the array, so a missing field looks the same as an empty one.
            if (i < 0) { return ""; }

            if (ary1.Count > i)
            {
                String[] tmp = (String[])ary1[i];
                if (tmp.Length > j)
                {
                    return tmp[j];
                }
            }
            return "";
        }
        public String get_2(int i)
        {
            if (ary2.Count > i && i >= 0)
            {
                return (String)ary2[i];
            }
            return "";
        }
        /// <summary>
        /// Linear search; the first match wins and -1 means absent.
        /// </summary>
        public int get_0(String str)
        {
            for (int i = 0; i < ary0.Count; i++)
            {
                if (str == (String)ary0[i])
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// 指定項目の値を文字列から設定
        /// </summary>
        /// <param name="str">メインKEY</param>
        /// <param name="j">row</param>
        /// <param name="str2">値</param>
        /// <returns></returns>
        public void set(String str, int j, String str2)
        {
            // The flag is set before the search, so it is set even when no record has the key.
            issave = true;
            for (int i = 0; i < ary0.Count; i++)
            {
                if (str == (String)ary0[i])
                {
                    String[] tmp = (String[])ary1[i];
                    if (tmp.Length > j)
                    {
                        tmp[j] = str2;
                    }
                    else
                    {
                        // Grows the array to j+1 entries; slots between stay null. Example: with
                        // length 3 and j = 5 the new length is 6, [3] and [4] are null and [5] =
                        // str2.
                        String[] tmp2 = new String[j+1];
                        for(int a = 0;a<tmp.Length;a++)
                        {
                            tmp2[a] = tmp[a];
                        }
                        tmp2[j] = str2;
                        // The grown array is a new object, so it must replace the list entry; the
                        // branch above edits the stored array in place.
                        ary1[i] = tmp2;
                    }
                    // Field 0 is the key as well.
                    if (j == 0)
                    {
                        ary0[i] = str2;
                    }
                    return;
                }
            }
        }
        public void set(int i, int j, String str)
        {
            // An index past the end changes nothing but still sets issave.
            issave = true;
            if (ary1.Count > i)
            {
                String[] tmp = (String[])ary1[i];
                if (tmp.Length > j)
                {
                    tmp[j] = str;
                }
                else
                {
                    String[] tmp2 = new String[j+1];
                    for (int a = 0; a < tmp.Length; a++)
                    {
                        tmp2[a] = tmp[a];
                    }
                    tmp2[j] = str;
                    ary1[i] = tmp2;
                }
                if (j == 0)
                {
                    ary0[i] = str;
                }
            }
        }

        /// <summary>
        /// 指定項目の値を取得
        /// </summary>
        /// <param name="str">メインKEY</param>
        /// <param name="str1">値配列</param>
        /// <param name="str2">値その２</param>
        /// <returns></returns>
        public int get(String str, out String[] str1, out string str2)
        {
            for (int i = 0; i < ary0.Count; i++)
            {
                if (str == (String)ary0[i])
                {
                    // The stored array itself is returned, so writing to str1 changes the record
                    // without setting issave.
                    str1 = (String[])ary1[i];
                    str2 = (String)ary2[i];
                    return i;
                }
            }

            str1 = null;
            str2 = null;
            return -1;
        }
        /// <summary>
        /// メインKEY変わるか
        /// </summary>
        /// <param name="str1"></param>
        /// <param name="str2"></param>
        public void update(String[] str1, String str2)
        {
            // The lookup uses the array's own field 0, so a record with the same key is replaced
            // or else a new one is appended.
            update(str1[0], str1, str2);
        }
        public void update(String str,String[] str1, String str2)
        {
            issave = true;
            for (int i = 0; i < ary0.Count; i++)
            {
                if (str == (String)ary0[i])
                {
                    // Matching the old key str and storing str1[0] as the key lets a record be
                    // renamed in place; the passed array is stored, not copied.
                    ary0[i] = str1[0];
                    ary1[i] = str1;
                    ary2[i] = str2;
                    return;
                }
            }
            // No record had the key, so one is appended.
            ary0.Add(str1[0]);
            ary1.Add(str1);
            ary2.Add(str2);
        }

        /// <summary>
        /// 削除
        /// </summary>
        /// <param name="str"></param>
        public void delete(String str)
        {
            issave = true;
            for (int i = 0; i < ary0.Count; i++)
            {
                if (str == (String)ary0[i])
                {
                    // Only the first record with the key is removed, at the same index from all
                    // three lists.
                    ary0.RemoveAt(i);
                    ary1.RemoveAt(i);
                    ary2.RemoveAt(i);
                    return;
                }
            }
        }

        /// <summary>
        /// ファイルに保存
        /// </summary>
        public void save()
        {
            if (issave)
            {
                // ary0 is not passed. The flag is cleared only after the write returns.
                Util.writeFile(filename, ary1, ary2);
                issave = false;
            }
        }

    }//datadetail
}
