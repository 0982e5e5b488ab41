/*
 * Keeps a list of dated plans, each with a measure, a goal percentage and a computed result with
 * an OK/NG verdict. The measure is the share of days with a record, a ratio built from per-day
 * tallies, or one item's success rate over the period. Plan rows live in ddt_3, loaded from
 * plan.txt. Results come from the item table, per-item daily flags, recorded days and per-day
 * tallies passed in by the caller. Selecting a row loads it into the editor and calls setsts; 追加,
 * 更新 and 削除 change ddt_3 and rebuild the list through sort, and ddt_3 is saved when the form
 * closes. The fields isUpdate and notkousin, together with txtKey, decide which buttons are
 * enabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using TodoAndNotTodo;

namespace TodoAnalyse
{
    public partial class FrmPlan : Form
    {
        /// <summary>
        /// フォームコンストラクタ
        /// </summary>
        /// <param name="ddt2">項目</param>
        /// <param name="ddt_2">対象</param>
        /// <param name="ddtH2">削除した項目</param>
        /// <param name="ddtH_2">31日を過ぎて移した記録</param>
        /// <param name="itemFlags">Hashtable日毎ごとのHashtable</param>
        /// <param name="recordDays">ArrayList日付</param>
        /// <param name="dayFlags">Hashtable日付_＋_全件_＋_○</param>
        /// <param name="ini">ini</param>
        public FrmPlan(ref datadetail ddt2, ref datadetail ddt_2, ref datadetail ddtH2, ref datadetail ddtH_2,
            ref Hashtable itemFlags, ref ArrayList recordDays, ref Hashtable dayFlags, IniSettings ini)
        {
            this.ini = ini;
            // 項目、対象を退避
            this.pdt2 = ddt2;
            this.pdt_2 = ddt_2;
            this.pdtH2 = ddtH2;
            this.pdtH_2 = ddtH_2;
            // 履歴、日付、結果を退避
            this.itemFlags = itemFlags;
            this.recordDays = recordDays;
            this.dayFlags = dayFlags;
            // 初期化
            this.InitializeComponent();
            // Plan rows are ten-field string arrays keyed by a yyyyMMddHHmmss timestamp; update
            // shows the field layout.
            this.ddt_3 = new datadetail(Util.GetDataPath("plan.txt"));
            // 判定対象にチェック予定を表示
            this.cmdCheck.Items.Add("チェックを行った日の割合");
            this.cmdCheck.Items.Add("○の割合");
            this.cmdCheck.Text = "チェックを行った日の割合";
            // 項目をセットする
            for (int i = 0; i < this.pdt2.Rows.Count; i++)
            {
                // Item names (field 1 of the item table) follow. update maps a chosen name back to
                // its key in field 0, and getCheck maps the key back to the name for display.
                this.cmdCheck.Items.Add(this.pdt2.GetField(i, 1));
            }
            // 状態を変更
            this.txtSts.Text = "期間前";
        }

        // 状態
        private string strnum = "0";
        /// <summary>
        /// While notkousin is true, txtKey_TextChanged keeps 更新 and 削除 disabled. It starts true, is
        /// cleared whenever 確認 changes, and is set to the checkbox state after a row loads, so a
        /// checked plan stays read-only until 確認 is toggled.
        /// </summary>
        private bool notkousin = true;
        // ソート順
        private bool sortDescending = true;

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            // An edit offers 更新 only while a saved plan is loaded; both date pickers share this
            // handler.
            this.BtnPlnUpd.Enabled = this.isUpdate;
        }

        private void button4_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Builds the row from the editor and writes it under a key. A new plan gets a fresh
        /// yyyyMMddHHmmss timestamp, also put into txtKey; an update reuses the loaded key. Fields:
        /// 0 key, 1 title, 2 measure, 3 status ("0" checked, "1" open), 4 goal, 6 start, 7 end, 8
        /// result, 9 verdict.
        /// </summary>
        private void update(Boolean IsUpdate)
        {
            string strdate;
            string[] cdata;
            // SYSDATE
            strdate = System.DateTime.Now.ToString("yyyyMMddHHmmss");
            if (IsUpdate == true)
            {
                strdate = txtKey.Text;
            }
            else
            {
                // Setting txtKey fires txtKey_TextChanged, which may enable 更新 and 削除 for the new
                // key.
                txtKey.Text = strdate;
            }
            cdata = new string[10];
            cdata[0] = strdate;
            cdata[1] = textBox4.Text;
            cdata[2] = cmdCheck.Text;
            // 対象を表示する事がある為
            for (int i = 0; i < pdt2.Keys.Count; i++)
            {
                // A name matching an item is stored as that item's key. The two fixed measures
                // match no item name and stay stored as their text.
                String str = pdt2.GetField(i, 1);
                if (str.Equals(cmdCheck.Text))
                {
                    cdata[2] = pdt2.GetField(i, 0);
                    break;
                }
            }
            // Only an update with 確認 ticked keeps the row checked with its shown result. Adding,
            // or updating while unticked, reopens the row with an empty result and verdict, and
            // setcheck(false) unticks the box and unlocks the editor.
            if(checkBox1.Checked && IsUpdate != false)
            {
                cdata[3] = "0";
                cdata[8] = txtResult.Text;
                cdata[9] = txtOKNG.Text;
            }
            else
            {
                cdata[3] = "1";
                cdata[8] = "";
                cdata[9] = "";
                setcheck(false);
                txtSts.Text = "";
                btnDup.Enabled = true;
            }
            cdata[4] = txtCheckValue.Text;
            // The dates are stored in order whichever picker holds the later one, so field 6 is
            // never after field 7.
            if (dateTimePicker1.Value > dateTimePicker2.Value)
            {
                cdata[6] = dateTimePicker2.Value.ToString("yyyyMMdd");
                cdata[7] = dateTimePicker1.Value.ToString("yyyyMMdd");
            }
            else
            {
                cdata[6] = dateTimePicker1.Value.ToString("yyyyMMdd");
                cdata[7] = dateTimePicker2.Value.ToString("yyyyMMdd");
            }
            // The comment text is stored with the row as its remark;
            // listView1_SelectedIndexChanged reads it back from Remarks at the same index.
            this.ddt_3.update(strdate, cdata, txtKeyText.Text);
            this.sort();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.update(false);
            // txtKey's handler, fired inside update, may have enabled 更新 for the new key; this
            // turns it off again.
            this.BtnPlnUpd.Enabled = false;
        }

        private void FrmPlan_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Plan data is saved here, however the form was closed; 閉じる only calls Close.
            this.ddt_3.save();
        }

        /// <summary>
        /// Rebuilds the list from ddt_3. A row is shown if its start or end lies in the ini window
        /// oldestdatelocal..newestdatelocal, or if it has no verdict yet, and its title contains
        /// the filter text. The window test compares strings, which orders like dates only when the
        /// ini values use the same yyyyMMdd form.
        /// </summary>
        private void sort()
        {
            String oldestdate = this.ini.get("oldestdatelocal");
            String newestdate = this.ini.get("newestdatelocal");
            this.listView1.Items.Clear();
            for (int i = 0; i < this.ddt_3.Keys.Count; i++)
            {
                string[] str = (string[])this.ddt_3.Rows[i];
                // A plan starting before the window and ending after it meets neither date test,
                // so it shows only while its verdict is empty.
                if ((str[6].CompareTo(oldestdate) >= 0 && str[6].CompareTo(newestdate) <= 0) ||
                    (str[7].CompareTo(oldestdate) >= 0 && str[7].CompareTo(newestdate) <= 0) ||
                    (str[9] == null || str[9].Length == 0))
                {
                    if ((filtertext.Text.Length == 0 || str[1].Contains(filtertext.Text)))
                    {
                        // The first column has width 0 and holds the key;
                        // listView1_SelectedIndexChanged reads it back through the item's Text.
                        this.listView1.Items.Add(this.ddt_3.Keys[i].ToString());
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(str[1]);
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(this.getCheck(str[2]));
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(Util.getDataStr3(str[6]));
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(Util.getDataStr3(str[7]));
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(str[4]);
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(str[8]);
                        this.listView1.Items[this.listView1.Items.Count - 1].SubItems.Add(str[9]);
                        // Colours follow getSts: blue for checked plans, red for ended open plans,
                        // gray for plans not yet started, black for running ones.
                        int sts = this.getSts(str[6], str[7], str[3]);
                        if (sts == 0)
                        {
                            this.listView1.Items[this.listView1.Items.Count - 1].ForeColor = System.Drawing.Color.Black;
                        }
                        else if (sts == 1)
                        {
                            this.listView1.Items[this.listView1.Items.Count - 1].ForeColor = System.Drawing.Color.Red;
                        }
                        else if (sts == -1)
                        {
                            this.listView1.Items[this.listView1.Items.Count - 1].ForeColor = System.Drawing.Color.Gray;
                        }
                        else
                        {
                            this.listView1.Items[this.listView1.Items.Count - 1].ForeColor = System.Drawing.Color.Blue;
                        }
                    }
                }
            }
            // Setting the sorter sorts the rebuilt list at once by column 4, the formatted end
            // date, compared as text. 追加 comes back on when the title is edited.
            this.button1.Enabled = false;
            this.listView1.ListViewItemSorter = new ListViewItemComparer(4, this.sortDescending);
        }

        /// <summary>
        /// Turns a stored measure into display text. An item key gives the item's name; anything
        /// else, such as a fixed measure text or a key not in the item table, is returned
        /// unchanged.
        /// </summary>
        private string getCheck(string ret)
        {
            int no = this.pdt2.GetIndex(ret);
            if (no >= 0)
            {
                ret = this.pdt2.GetField(no, 1);
            }
            return ret;
        }

        /// <summary>
        /// Classifies a plan against today's yyyyMMdd. Status "0" returns 2 whatever the dates are.
        /// Otherwise an end before today gives 1, a start after today gives -1, and anything else
        /// gives 0; a plan ending today still gives 0 because only a strictly earlier end counts.
        /// </summary>
        private int getSts(string from, string to, string sts)
        {
            string date = System.DateTime.Now.ToString("yyyyMMdd");
            if (sts.Equals("0"))
            {
                return 2;
            }
            else if (to.CompareTo(date) < 0)
            {
                return 1;
            }
            else if (from.CompareTo(date) > 0)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Shows status, result and verdict for the plan in txtKey. A checked plan only shows its
        /// stored result and locks the editor. Otherwise the result is computed from the picker
        /// dates and the measure in cmdCheck, and the editor is unlocked.
        /// </summary>
        private void setsts()
        {
            int count = this.ddt_3.GetIndex(this.txtKey.Text);
            // Callers reach this only after txtKey was set from a listed row or written by update.
            String[] data = (String[])this.ddt_3.Rows[count];
            if (data[3] == "0")
            {
                this.setcheck(true);
                this.txtSts.Text = "チェック後";
                this.txtResult.Text = data[8];
                this.txtOKNG.Text = data[9];
                return;
            }
            // Today with the time stripped.
            DateTime d1 = DateTime.ParseExact(System.DateTime.Now.ToString("yyyyMMdd"), "yyyyMMdd", null);
            if(d1 < this.dateTimePicker1.Value)
            {
                this.txtSts.Text = "期間前";
                this.txtResult.Text = "";
                this.txtOKNG.Text = "";
            }
            else
            {
                // 総数
                int cnt1 = 0;
                // カウンター数
                int cnt2 = 0;
                // This measure is the share of days in the period found in recordDays. For a
                // 10-day period with 4 recorded days, cnt1 is 10 and cnt2 is 4, giving 40.
                if (this.cmdCheck.Text.Equals("チェックを行った日の割合"))
                {
                    for (DateTime d2 = this.dateTimePicker1.Value; d2 <= this.dateTimePicker2.Value; d2 = d2.AddDays(1))
                    {
                        cnt1++;
                        String strdate = d2.ToString("yyyyMMdd");
                        if (recordDays.Contains(strdate))
                        {
                            cnt2++;
                        }
                    }
                }
                else if (this.cmdCheck.Text.Equals("○の割合"))
                {
                    for (DateTime d2 = this.dateTimePicker1.Value; d2 <= this.dateTimePicker2.Value; d2 = d2.AddDays(1))
                    {
                        String strdate = d2.ToString("yyyyMMdd");
                        if (dayFlags.Contains(strdate))
                        {
                            // Util.getint splits the day's tally string; its first number adds to
                            // the total and its second to the hits.
                            int[] ans = Util.getint(dayFlags[strdate].ToString(), '0');
                            cnt1 = cnt1 + ans[0];
                            cnt2 = cnt2 + ans[1];
                        }
                    }
                }
                else
                {
                    // Any other text is an item. Its daily flags come from itemFlags under the
                    // stored key in data[2], only flagged days inside the period count, and a
                    // value of 0 counts as a hit. An item with no flags gives a result of 0.
                    Hashtable ht1 = null;
                    if (itemFlags.Contains(data[2]))
                    {
                        ht1 = (Hashtable)itemFlags[data[2]];
                    }
                    if (ht1 != null)
                    {
                        foreach (String key in ht1.Keys)
                        {
                            int val = (Int32)ht1[key];
                            DateTime d2 = DateTime.ParseExact(key, "yyyyMMdd", null);
                            if (d2 <= this.dateTimePicker2.Value &&
                                d2 >= this.dateTimePicker1.Value)
                            {
                                cnt1++;
                                if (val == 0)
                                {
                                    cnt2++;
                                }
                            }
                        }
                    }
                }
                // The result is a percentage shown with at most one decimal: 2 of 3 gives 66.666…
                // shown as 66.7, and 4 of 4 gives 100. With no hits the text is "0", which also
                // covers an empty total.
                if (cnt2 > 0)
                {
                    double d = (double)cnt2 / cnt1 * 100;
                    this.txtResult.Text = d.ToString("###.#");
                }
                else
                {
                    this.txtResult.Text = "0";
                }
                try
                {
                    // The verdict is OK when the goal is at most the result. If either text fails
                    // to parse, for example an empty goal, the previous verdict stays.
                    double d1_1 = double.Parse(this.txtCheckValue.Text);
                    double d2_1 = double.Parse(this.txtResult.Text);
                    if (d1_1 <= d2_1)
                    {
                        this.txtOKNG.Text = "OK";
                    }
                    else
                    {
                        this.txtOKNG.Text = "NG";
                    }
                }
                catch
                {
                }
                // 状態を変更
                if (d1 > this.dateTimePicker2.Value)
                {
                    this.txtSts.Text = "期間後";
                }
                else
                {
                    this.txtSts.Text = "期間中";
                }
            }
            // This unticks 確認 and unlocks the editor for an open plan; checkBox1_CheckedChanged
            // fires only if the box was ticked.
            this.setcheck(false);
        }

        /// <summary>
        /// Loads the selected plan into the editor. Setting the fields fires handlers that enable
        /// 更新, so the method ends by setting notkousin, running txtKey_TextChanged again and
        /// turning 更新 off until the next edit.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                isUpdate = true;
                this.txtKey.Text = listView1.SelectedItems[0].Text;
                int cunt = this.ddt_3.GetIndex(this.txtKey.Text);
                String[] data = (String[])this.ddt_3.Rows[cunt];
                textBox4.Text = data[1];
                this.cmdCheck.Text = this.getCheck(data[2]);
                this.txtCheckValue.Text = data[4];
                // If the start date fails to parse, the end picker is not set either, and both
                // keep their previous values.
                try
                {
                    this.dateTimePicker1.Value = DateTime.ParseExact(data[6], "yyyyMMdd", null);
                    this.dateTimePicker2.Value = DateTime.ParseExact(data[7], "yyyyMMdd", null);
                }
                catch
                {
                }
                this.txtKeyText.Text = this.ddt_3.Remarks[cunt].ToString();
                this.setsts();
                // A checked plan leaves notkousin true, so 更新 and 削除 stay disabled.
                notkousin = checkBox1.Checked;
                button1.Enabled = false;
                this.txtKey_TextChanged(null, null);
                this.BtnPlnUpd.Enabled = false;
            }
        }

        /// <summary>
        /// Locks (true) or unlocks the editor and sets 確認 to match. Changing Checked fires
        /// checkBox1_CheckedChanged, which calls this method again with the same value; that second
        /// call changes nothing, so the two do not loop.
        /// </summary>
        private void setcheck(bool locked)
        {
            this.txtCheckValue.Enabled = !locked;
            this.txtKey.Enabled = !locked;
            this.txtKeyText.Enabled = !locked;
            this.textBox4.Enabled = !locked;
            this.cmdCheck.Enabled = !locked;
            this.dateTimePicker1.Enabled = !locked;
            this.dateTimePicker2.Enabled = !locked;
            this.checkBox1.Checked = locked;
        }

        private void textBox4_TextChanged(object sender, EventArgs e)
        {
            // 追加 needs a title that is not blank.
            button1.Enabled = textBox4.Text.Trim().Length > 0;
        }

        /// <summary>
        /// Writes the loaded plan under its own key. setsts then recomputes from the saved dates,
        /// and if 確認 was ticked it locks the editor because the row is now stored as checked.
        /// </summary>
        private void BtnPlnUpd_Click(object sender, EventArgs e)
        {
            this.BtnPlnUpd.Enabled = false;
            this.update(true);
            this.sort();
            this.setsts();
        }

        /// <summary>
        /// True while a saved plan is loaded; the edit handlers copy it into 更新's Enabled state.
        /// </summary>
        private bool isUpdate = false;

        /// <summary>
        /// Removes the row by key after the user confirms. Clearing txtKey turns off 更新 and 削除
        /// through txtKey_TextChanged, while the editor fields keep their values.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            DialogResult dr = MessageBox.Show("削除しますか", "削除", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if(dr == DialogResult.Yes)
            {
                this.ddt_3.delete(txtKey.Text);
                this.txtKey.Text = "";
                this.isUpdate = false;
                this.sort();
            }
        }

        /// <summary>
        /// Accepts only text that int.Parse takes. Anything else, including empty text, is replaced
        /// by the last accepted value in strnum; for example, typing a letter after "80" restores
        /// "80". The replacement runs this handler once more, and that time the parse succeeds.
        /// </summary>
        private void txtCheckValue_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int.Parse(txtCheckValue.Text);
            }
            catch
            {
                txtCheckValue.Text = strnum;
            }
            strnum = txtCheckValue.Text;
            this.BtnPlnUpd.Enabled = this.isUpdate;
        }

        private void FrmPlan_Load(object sender, EventArgs e)
        {
            // sort already sets the same comparer, so the list opens sorted by end date.
            sort();
            listView1.ListViewItemSorter = new ListViewItemComparer(4, sortDescending);
        }

        /// <summary>
        /// Button state comes from txtKey and notkousin. With no key, or while notkousin is set, 更新
        /// and 削除 are off and 複製 is on only if a key exists; otherwise all three are on. txtinsupd
        /// shows 更新 when 複製 is on and 新規 when it is off.
        /// </summary>
        private void txtKey_TextChanged(object sender, EventArgs e)
        {
            if (this.txtKey.Text.Length == 0 || this.notkousin)
            {
                this.isUpdate = false;
                this.BtnPlnUpd.Enabled = false;
                button3.Enabled = false;
                btnDup.Enabled = (this.txtKey.Text.Length != 0);
            }
            else {
                this.isUpdate = true;
                this.BtnPlnUpd.Enabled = this.isUpdate;
                button3.Enabled = true;
                btnDup.Enabled = true;
            }

            if (btnDup.Enabled)
            {
                txtinsupd.Text = "更新";
            }
            else
            {
                txtinsupd.Text = "新規";
            }
        }

        /// <summary>
        /// クリア
        /// </summary>

        private void btnClear_Click(object sender, EventArgs e)
        {
            // The pickers are reset first. Their handlers may enable 更新, and clearing txtKey
            // further down turns it off again.
            this.dateTimePicker1.Value = DateTime.Now;
            this.dateTimePicker2.Value = DateTime.Now;
            this.textBox4.Text = "";
            this.cmdCheck.Text = "チェックを行った日の割合";
            this.setcheck(false);
            this.txtSts.Text = "";
            // Empty text fails the integer check in txtCheckValue_TextChanged, so the previous
            // goal number comes back.
            this.txtCheckValue.Text = "";
            this.txtResult.Text = "";
            this.txtOKNG.Text = "";
            this.txtKeyText.Text = "";
            this.txtKey.Text = "";
            this.isUpdate = false;
        }

        private void checkBox1_MouseClick(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Orders list rows by the text of one column with String.Compare, negated for descending
        /// order. A failed cast, or a column index past a row's subitems, makes the pair compare
        /// equal.
        /// </summary>
        public class ListViewItemComparer : IComparer
        {
            private int _column;
            private bool descending;
            public ListViewItemComparer(int col, bool descending)
            {
                this._column = col;
                this.descending = descending;
            }

            public int Compare(object x, object y)
            {
                try
                {
                    // x と y を ListViewItem に変換
                    ListViewItem itemx = (ListViewItem)x;
                    ListViewItem itemy = (ListViewItem)y;
                    // x と y を比較
                    if (descending == true)
                    {
                        return -String.Compare(itemx.SubItems[_column].Text, itemy.SubItems[_column].Text);
                    }
                    else
                    {
                        return String.Compare(itemx.SubItems[_column].Text, itemy.SubItems[_column].Text);
                    }
                }
                catch
                {
                    return 0;
                }
            }
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // 並び替えを行うアイテムを設定する
            ((ListView)sender).ListViewItemSorter = new ListViewItemComparer(e.Column, sortDescending);
            // The direction flips after each click, so the next click reverses the order. sort and
            // btnDup_Click reuse the current value of the same flag.
            sortDescending = !sortDescending;
        }

        /// <summary>
        /// Prepares a copy of the loaded plan for the next period of the same length, with a
        /// numbered title. Nothing is stored until 追加 is pressed.
        /// </summary>
        private void btnDup_Click(object sender, EventArgs e)
        {
            DateTime d1 = this.dateTimePicker1.Value;
            DateTime d2 = this.dateTimePicker2.Value;
            // days.Days counts whole days: a period from day 1 to day 7 gives 6, so the copy runs
            // from day 8 to day 14.
            TimeSpan days = d2 - d1;
            this.dateTimePicker1.Value = d2.AddDays(1);
            this.dateTimePicker2.Value = d2.AddDays(1).AddDays(days.Days);
            String str = textBox4.Text;
            int firstnum = 0;
            int num = -1;
            // Finds the longest run of digits at the end of the title. The loop stops at the first
            // suffix that is not digits alone, so a space or sign before them stays in the title.
            for (int i = 0; i < str.Length; i++)
            {
                try
                {
                    // NumberStyles.None also rejects a sign. A digit run too long for int ends the
                    // loop at the longest suffix that fits.
                    num = int.Parse(str.Substring(str.Length - i - 1), System.Globalization.NumberStyles.None);
                    firstnum = str.Length - i - 1;
                }
                catch
                {
                    break;
                }
            }
            if (num != -1)
            {
                num++;
                // Leading zeros are dropped: "A09" gives num 9 at firstnum 1 and becomes "A10",
                // and "Week9" becomes "Week10".
                str = str.Substring(0, firstnum) + num.ToString();
            }
            else
            {
                // A title without trailing digits, or an empty one, gets "0" appended.
                str = str + "0";
            }
            // Clearing txtKey puts the editor in new-plan mode, so 追加 creates a separate row.
            this.txtKey.Text = "";
            this.txtResult.Text = "";
            this.txtOKNG.Text = "";
            this.textBox4.Text = str;
            this.button1.Enabled = true;
            this.setcheck(false);
            this.BtnPlnUpd.Enabled = false;
            this.listView1.ListViewItemSorter = new ListViewItemComparer(4, sortDescending);
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking or unticking 確認 locks or unlocks the editor and clears notkousin. With a key
            // loaded, 更新 and 削除 then become available, so the new checked state can be stored.
            setcheck(checkBox1.Checked);
            notkousin = false;
            this.txtKey_TextChanged(null, null);
        }

        private void txtKeyText_TextChanged(object sender, EventArgs e)
        {
            this.BtnPlnUpd.Enabled = this.isUpdate;
        }

        private void cmdCheck_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.BtnPlnUpd.Enabled = this.isUpdate;
        }

        private void filtertext_TextChanged(object sender, EventArgs e)
        {
            // The list is rebuilt on every change to the filter text.
            this.sort();
        }

        /// <summary>
        /// Item table: field 0 is the key stored in plans and field 1 is the display name.
        /// </summary>
        private datadetail pdt2;
        private datadetail pdt_2;
        private datadetail pdtH2;
        private datadetail pdtH_2;
        /// <summary>
        /// Maps an item key to a Hashtable of yyyyMMdd keys with Int32 values; setsts counts a
        /// value of 0 as a hit.
        /// </summary>
        private Hashtable itemFlags;
        /// <summary>
        /// Days with a record, as yyyyMMdd strings.
        /// </summary>
        private ArrayList recordDays;
        /// <summary>
        /// Maps yyyyMMdd to a tally string that setsts splits with Util.getint.
        /// </summary>
        private Hashtable dayFlags;
        /// <summary>
        /// The plan rows this form edits, created from plan.txt and saved on close.
        /// </summary>
        private datadetail ddt_3;
        /// <summary>
        /// Supplies the date window that sort reads.
        /// </summary>
        private IniSettings ini;
    }
}
