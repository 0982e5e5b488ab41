/*
 * Folds the check records, both current and moved to history, into per-item and per-day flag
 * tables, then totals them by month and by week. The constructor does all of this once: add fills
 * itemFlags, recordDays and dayFlags, and total reads recordDays and dayFlags. The graph button
 * shows the totals in an owned window. The plan button lends the data and tables by ref to a modal
 * FrmPlan. Closing saves the shared ini.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using TodoAndNotTodo;

namespace TodoAnalyse
{
    /// <summary>
    /// 起動画面：チェック記録を集計して、グラフと計画を開く
    /// </summary>
    public class FrmMain : Form
    {
        private Button BtnGraph;
        private Button BtnPlan;
        // 項目、チェック記録、削除した項目、31日を過ぎて移した記録
        private datadetail ddt2;
        private datadetail ddt_2;
        private datadetail ddtH2;
        private datadetail ddtH_2;
        // 項目KEY → (yyyyMMdd → フラグ 0:○ 1:×)
        private Hashtable itemFlags = new Hashtable();
        // 記録のある日 yyyyMMdd
        private ArrayList recordDays = new ArrayList();
        // yyyyMMdd → その日のフラグを並べた文字列
        private Hashtable dayFlags = new Hashtable();
        // 月・週ごとの {期間KEY, ○率, 記録した日数}、新しい順
        private ArrayList aryMonth;
        private ArrayList aryWeek;
        // 記録のある項目KEY
        private ArrayList aryKey = new ArrayList();
        private IniSettings ini;

        public FrmMain()
        {
            InitializeComponent();
            this.ddt2 = new datadetail(Util.GetDataPath("todo2.txt"));
            this.ddt_2 = new datadetail(Util.GetDataPath("todo2_.txt"));
            this.ddtH2 = new datadetail(Util.GetHistoryPath("todo2.txt"));
            this.ddtH_2 = new datadetail(Util.GetHistoryPath("todo2_.txt"));
            this.ini = new IniSettings();
            // A moved record starts with the time it was moved, so its day is field 1.
            foreach (string[] row in this.ddtH_2.Rows)
            {
                this.add(row, 1);
            }
            // Current records go in after the moved ones, and add overwrites per day, so a day
            // found in both files takes its flags from the current file.
            foreach (string[] row in this.ddt_2.Rows)
            {
                this.add(row, 0);
            }
            this.aryMonth = this.total(false);
            this.aryWeek = this.total(true);
            if (this.ddt_2.Keys.Count > 0)
            {
                this.ini.set("oldestdatelocal", this.ddt_2.Keys[0].ToString());
                this.ini.set("newestdatelocal", this.ddt_2.Keys[this.ddt_2.Keys.Count - 1].ToString());
            }
            // FrmGraph reads the first and last period, so it needs at least one record.
            this.BtnGraph.Enabled = this.aryMonth.Count > 0;
        }

        private void InitializeComponent()
        {
            this.BtnGraph = new System.Windows.Forms.Button();
            this.BtnPlan = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnGraph
            // 
            this.BtnGraph.Location = new System.Drawing.Point(12, 12);
            this.BtnGraph.Name = "BtnGraph";
            this.BtnGraph.Size = new System.Drawing.Size(100, 30);
            this.BtnGraph.TabIndex = 0;
            this.BtnGraph.Text = "グラフ";
            this.BtnGraph.UseVisualStyleBackColor = true;
            this.BtnGraph.Click += new System.EventHandler(this.BtnGraph_Click);
            // 
            // BtnPlan
            // 
            this.BtnPlan.Location = new System.Drawing.Point(118, 12);
            this.BtnPlan.Name = "BtnPlan";
            this.BtnPlan.Size = new System.Drawing.Size(100, 30);
            this.BtnPlan.TabIndex = 1;
            this.BtnPlan.Text = "計画";
            this.BtnPlan.UseVisualStyleBackColor = true;
            this.BtnPlan.Click += new System.EventHandler(this.BtnPlan_Click);
            // 
            // FrmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(230, 54);
            this.Controls.Add(this.BtnGraph);
            this.Controls.Add(this.BtnPlan);
            this.Name = "FrmMain";
            this.Text = "TodoAnalyze";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmMain_FormClosing);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Takes one check record from field i on: the day, then a flag character and an item
        /// key per field.
        /// </summary>
        private void add(string[] row, int i)
        {
            string day = row[i];
            string flags = "";
            for (int k = i + 1; k < row.Length; k++)
            {
                // Each field is one flag digit followed by the key, e.g. "1abc" gives flag 1 for
                // key abc; an empty field throws in Substring, and a non-digit flag throws in
                // Int32.Parse.
                string key = row[k].Substring(1);
                flags += row[k].Substring(0, 1);
                Hashtable ht = (Hashtable)this.itemFlags[key];
                if (ht == null)
                {
                    ht = new Hashtable();
                    this.itemFlags[key] = ht;
                    // aryKey is only added to when the key's table is new, so it holds each key
                    // once, in first-seen order.
                    this.aryKey.Add(key);
                }
                ht[day] = Int32.Parse(row[k].Substring(0, 1));
            }
            if (!this.recordDays.Contains(day))
            {
                this.recordDays.Add(day);
            }
            // The flag string keeps field order, e.g. "0a","1b","0c" give "010"; total counts it
            // through Util.getint.
            this.dayFlags[day] = flags;
        }

        /// <summary>
        /// Sums the days by month (yyyyMM) or by week (the yyyyMMdd of its Sunday): the ○ share in
        /// % of all flags, and the number of days with a record; newest first.
        /// </summary>
        private ArrayList total(bool isweek)
        {
            Hashtable ht = new Hashtable();
            foreach (string day in this.recordDays)
            {
                string key = day.Substring(0, 6);
                if (isweek)
                {
                    DateTime dt = DateTime.ParseExact(day, "yyyyMMdd", null);
                    // DayOfWeek counts from Sunday as 0, so a Wednesday (3) steps back three days
                    // and a Sunday stays put; each week is keyed by its Sunday.
                    key = dt.AddDays(-(int)dt.DayOfWeek).ToString("yyyyMMdd");
                }
                int[] ans = Util.getint(this.dayFlags[day].ToString(), '0');
                int[] sum = (int[])ht[key];
                if (sum == null)
                {
                    sum = new int[3];
                    ht[key] = sum;
                }
                // sum[0] and sum[1] add up getint's two counts over the period's days; sum[2]
                // counts the days.
                sum[0] += ans[0];
                sum[1] += ans[1];
                sum[2]++;
            }
            ArrayList keys = new ArrayList(ht.Keys);
            // Fixed-width digit keys sort as text in time order, so Reverse puts the newest period
            // first.
            keys.Sort();
            keys.Reverse();
            ArrayList ary = new ArrayList();
            foreach (string key in keys)
            {
                int[] sum = (int[])ht[key];
                // rate is sum[1] as a percent of sum[0], or 0 when sum[0] is 0; e.g. 6 of 8 gives
                // "75" and 2 of 3 gives "66.7" with format 0.#.
                double rate = sum[0] > 0 ? (double)sum[1] * 100 / sum[0] : 0;
                ary.Add(new string[] { key, rate.ToString("0.#"), sum[2].ToString() });
            }
            return ary;
        }

        private void BtnGraph_Click(object sender, EventArgs e)
        {
            // Show(this) makes the graph an owned, modeless window, so FrmMain_FormClosing can
            // find and close it.
            FrmGraph frm = new FrmGraph(this.aryMonth, this.aryWeek, this.itemFlags, this.ddt2, this.ddtH2, this.ini, this.aryKey);
            frm.Show(this);
        }

        private void BtnPlan_Click(object sender, EventArgs e)
        {
            // Passed by ref, so FrmPlan can replace these data sets and tables. ShowDialog blocks
            // until it closes, and then it is disposed.
            FrmPlan frm = new FrmPlan(ref this.ddt2, ref this.ddt_2, ref this.ddtH2, ref this.ddtH_2,
                ref this.itemFlags, ref this.recordDays, ref this.dayFlags, this.ini);
            frm.ShowDialog();
            frm.Dispose();
        }

        private void FrmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // グラフ, and with it 項目表示, keeps its place and choices in the ini as it closes.
            foreach (Form frm in this.OwnedForms)
            {
                frm.Close();
            }
            // save runs after the loop so that settings the owned windows write while closing are
            // included.
            this.ini.save();
        }
    }
}
