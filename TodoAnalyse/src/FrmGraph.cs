/*
 * Draws a line chart into a picture box from monthly or weekly summaries and keeps the chart's
 * settings in a key=value file. FrmGraph.show walks the periods from oldest to newest and adds a
 * zero point for each gap. It then counts each configured item's detail keys into date buckets and
 * draws the rate, count and per-item lines, each scaled to its own maximum. IniSettings supplies
 * the item list, colours and window bounds, and FrmGraph writes the bounds back when it closes; a
 * FrmSubGraph window is built from the same data and settings and is shown, rebuilt or closed
 * alongside the form. datadetail holds rows as three parallel lists (key, field array, remark)
 * that its edits change together, with a dirty flag so save writes only after a flagged edit.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using TodoAndNotTodo;

namespace TodoAnalyse
{
    /// <summary>
    /// Line chart window. The constructor draws the chart before the form is shown, so the settings
    /// object must already be loaded when it is passed in.
    /// </summary>
    public class FrmGraph : Form
    {
        //グラフ用集計
        ArrayList aryMonth = new ArrayList();
        /// <summary>
        /// Each entry is a string[] of date key (yyyyMM for months, yyyyMMdd for weeks), rate and
        /// count, ordered newest first: show takes index 0 as the last period and the final index
        /// as the first.
        /// </summary>
        ArrayList aryWeek = new ArrayList();

        /// <summary>
        /// Detail keys handed on unchanged to each FrmSubGraph this form creates.
        /// </summary>
        ArrayList ary_Detail_Key = new ArrayList();
        private IContainer components;
        private PictureBox pictureBox1;
        private ComboBox comboBox1;
        private Button button1;
        private Button BtnSub;
        /// <summary>
        /// Maps an item name to a Hashtable whose keys are date keys and whose values are flags;
        /// show counts keys flagged "0" separately from the total.
        /// </summary>
        private Hashtable itemFlags;
        /// <summary>
        /// Mode of the chart now drawn; show_Img compares the combo box text with it to skip
        /// redundant redraws. It starts as month to match the constructor's first draw.
        /// </summary>
        string cmbtxt = "月";
        private datadetail ddt2 = null;
        private datadetail ddtH2 = null;

        /// <summary>
        /// Item name to ARGB integer, filled from the settings during show. It lives across draws,
        /// so a fallback colour stored for the rate or count line stays until a later draw reads a
        /// colour for that name.
        /// </summary>
        Hashtable htcolor = new Hashtable();
        /// <summary>
        /// Stores the inputs, draws the monthly chart at once, then creates the sub graph window
        /// without showing it. fsg must exist before Load, BtnSub_Click or FormClosing run, since
        /// all three use it without a null check.
        /// </summary>
        public FrmGraph(ArrayList aryMonth, ArrayList aryWeek,Hashtable itemFlags,datadetail ddt2,datadetail ddtH2,IniSettings ini,ArrayList aryKey)
        {
            InitializeComponent();
            this.ary_Detail_Key = aryKey;
            this.itemFlags = itemFlags;
            this.ddt2 = ddt2;
            this.ddtH2  = ddtH2;
            this.ini = ini;
            // 月データ
            this.aryMonth = aryMonth;
            // 週データ
            this.aryWeek = aryWeek;
            show(aryMonth, "yyyyMM");

            fsg = new FrmSubGraph(this, ddt2, ddtH2, this.ini, ary_Detail_Key);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmGraph));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.BtnSub = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.White;
            this.pictureBox1.Location = new System.Drawing.Point(1, 26);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(668, 493);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Items.AddRange(new object[] {
            "月",
            "週"});
            this.comboBox1.Location = new System.Drawing.Point(1, 2);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(45, 20);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.Text = "月";
            this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(594, 0);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 22);
            this.button1.TabIndex = 2;
            this.button1.Text = "閉じる";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // BtnSub
            // 
            this.BtnSub.Location = new System.Drawing.Point(52, 0);
            this.BtnSub.Name = "BtnSub";
            this.BtnSub.Size = new System.Drawing.Size(75, 22);
            this.BtnSub.TabIndex = 4;
            this.BtnSub.Text = "項目表示";
            this.BtnSub.UseVisualStyleBackColor = true;
            this.BtnSub.Click += new System.EventHandler(this.BtnSub_Click);
            // 
            // FrmGraph
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(668, 519);
            this.Controls.Add(this.BtnSub);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.pictureBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FrmGraph";
            this.Text = "グラフ";
            this.Load += new System.EventHandler(this.FrmGraph_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmGraph_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Redraws when the combo box mode differs from the one last drawn, or always when isshow
        /// is true; any text other than 月 selects the weekly data.
        /// </summary>
        public void show_Img(bool isshow)
        {
            if (!comboBox1.Text.Equals(cmbtxt) || isshow)
            {
                cmbtxt = comboBox1.Text;
                if (cmbtxt.Equals("月"))
                {
                    show(aryMonth, "yyyyMM");
                }
                else
                {
                    show(aryWeek, "yyyyMMdd");
                }
            }
        }
        /// <summary>
        /// Renders the whole chart into a fresh bitmap. It builds one point per period, buckets
        /// item detail keys by date, and then draws lines, axes and labels. Rate and count each
        /// scale to their own maximum, and item lines plot the share of flag "0" keys per bucket,
        /// so every line uses the full plot height on its own.
        /// </summary>
        private void show(ArrayList arymonth,string FORMATSTR)
        {
            // イメージオブジェクトの生成。
            Image oldImage = this.pictureBox1.Image;
            // A new bitmap on every draw, sized to the picture box; the previous image is disposed
            // only after the box no longer refers to it.
            this.pictureBox1.Image = new Bitmap(this.pictureBox1.Width, this.pictureBox1.Height);
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            // 描画先とするImageオブジェクトからGraphicsオブジェクトを作成する
            Graphics g = Graphics.FromImage(this.pictureBox1.Image);

            System.Drawing.Font labelFont = new System.Drawing.Font("ＭＳ Ｐ ゴシック", 10);
            System.Drawing.Pen darkPen = new System.Drawing.Pen(System.Drawing.Color.Black);
            System.Drawing.Pen countPen = null;
            System.Drawing.Pen ratePen = null;
            // aryd holds the axis label text per point; aryxd holds the upper date edge of each
            // bucket in yyyyMMdd form.
            ArrayList aryd = new ArrayList();
            ArrayList aryxd = new ArrayList();
            System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            System.Drawing.SolidBrush rateBrush = null;
            System.Drawing.SolidBrush countBrush = null;
            // Running point index, stored in slot 0 of each point as its x position.
            double max = 0;
            double maxRate = 0;
            double maxCount = 0;
            // Item pens are indexed by the same slot numbers as the per-point values, which start
            // at 3, so slots 3 to 31 leave room for 29 items.
            Pen[] itemPens = new Pen[32];

            
            int imonth = 0;
            // Because entries are newest first, the last index is the starting period and index 0
            // the ending one.
            string[] wsd = (string[])arymonth[arymonth.Count-1];
            string[] wed = (string[])arymonth[0];
            int iwork = Int32.Parse(wsd[0]);
            int end = Int32.Parse(wed[0]);
            int leftw = 20;
            string sdate = "";
            string edate="";
            ArrayList ary2 = new ArrayList();
            ArrayList axlabel = new ArrayList();
            // Steps one period at a time from the oldest key, for at most 100 points; an entry is
            // consumed only when its key equals the current period, and other periods get a zero
            // point. Example: entries 202311, 202312 and 202402 give points 202311, 202312, 202401
            // (zero) and 202402, with edges 20231201, 20240101, 20240201 and then tomorrow.
            for (int j = 0; j < 100; j++)
            {

                string[] temps = (string[])arymonth[arymonth.Count - 1 - imonth];
                DateTime dt = DateTime.ParseExact(temps[0], FORMATSTR, null);

                if (FORMATSTR.Equals("yyyyMMdd"))
                {
                    dt.AddDays(1);
                    sdate = dt.ToString("yyyy/MM/dd");
                }
                else
                {
                    dt.AddMonths(1);
                    sdate = dt.ToString("yyyy/MM/dd");
                }
                // edate keeps the date of the first entry processed, the oldest one, which is
                // printed at the bottom left.
                if (edate.Length == 0)
                {
                    edate = sdate;
                }
                // The entry's key as an integer, for comparison with the current period iwork.
                int wk = Int32.Parse(dt.ToString(FORMATSTR));
                if (iwork == wk)
                {
                    // Slots: 0 is the x index, 1 the rate, 2 the count, and 3 upward the per-item
                    // bucket values.
                    double[] nextd = new double[32];
                    nextd[0] = max;
                    nextd[1] = double.Parse(temps[1]);
                    nextd[2] = double.Parse(temps[2]);
                    if (maxRate < nextd[1])
                    {
                        maxRate = nextd[1];
                    }
                    if (maxCount < nextd[2])
                    {
                        maxCount = nextd[2];
                    }
                    ary2.Add(nextd);
                    imonth++;
                }
                else
                {
                    double[] nextd = new double[32];
                    nextd[0] = max;
                    nextd[1] = 0;
                    nextd[2] = 0;
                    ary2.Add(nextd);
                }
                max++;
                // Stops once the period reaches the newest key, so that point is last and gets no
                // label or edge here.
                if (iwork >= end)
                {
                    break;
                }
                if (FORMATSTR.Equals("yyyyMMdd"))
                {
                    // Weekly step of 7 days. The label is the year and month of the period start,
                    // so consecutive weeks share a label and the axis drawing shows it once.
                    DateTime dt2 = DateTime.ParseExact(iwork.ToString(), FORMATSTR, null);
                    aryd.Add(dt2.ToString("yyyy/M"));
                    dt2 = dt2.AddDays(7);
                    iwork = Int32.Parse(dt2.ToString(FORMATSTR));
                    aryxd.Add(iwork.ToString());
                }
                else
                {
                    // Monthly step: the label is year/month without padding, e.g. 202312 gives
                    // 2023/12. Past December, 202312 + 1 = 202313, and adding 88 gives 202401. The
                    // edge gets 01 appended so it compares with yyyyMMdd keys.
                    aryd.Add((iwork / 100).ToString() + "/" + (iwork % 100).ToString());
                    iwork++;
                    if (iwork % 100 == 13)
                    {
                        iwork = iwork + 88;
                    }
                    aryxd.Add(iwork.ToString() + "01");
                }
                // Label position is the index of the point just added, so every point except the
                // last has one.
                axlabel.Add(max-1);
            }
            // 最終日
            DateTime dt1 = DateTime.Now.AddDays(1);
            // The last bucket edge is tomorrow, so detail keys dated up to and including today
            // fall into the newest bucket. When the loop stopped at 100 points, the edge after
            // the last point is already there and newer keys fall into no bucket.
            if (aryxd.Count < ary2.Count)
            {
                aryxd.Add(dt1.ToString("yyyyMMdd"));
            }

            // 詳細値の取得
            string detailStr = this.ini.get("graph");
            // graph lists the item names to draw, separated by spaces, and graph_select names the
            // one drawn with a 3-pixel pen. Membership is tested with the name wrapped in spaces,
            // so the stored value needs a space before the first name and after the last.
            string detailStr_select = this.ini.get("graph_select");

            // graph1 and graph2 are parallel space-separated lists of item names and their ARGB
            // colours as integers. Pairs with an empty side are skipped, and graph2 needs at least
            // as many parts as graph1.
            String detailStr1 = this.ini.get("graph1");
            String detailStr2 = this.ini.get("graph2");
            string[] temps2 = detailStr1.Split(" ".ToCharArray());
            string[] temps3 = detailStr2.Split(" ".ToCharArray());
            for (int i = 0; i < temps2.Length; i++)
            {
                if (temps2[i].Length > 0 && temps3[i].Length > 0)
                {
                    htcolor[temps2[i]] = temps3[i];
                }
            }
            string[] temps4 = detailStr.Split(" ".ToCharArray());
            //　次から色です・・・・
            int nextSlot = 3;
            // Each listed item other than the two built-in lines takes the next slot; an item
            // without a graph1 colour is drawn black.
            foreach (string key in temps4)
            {
                if (key == null || key.Length == 0 || key.Equals("カウント") || key.Equals("○率"))
                {
                    continue;
                }
                Hashtable htt = (Hashtable)itemFlags[key];
                //color Brush Color
                if (detailStr1.Contains(" " + key + " "))
                {
                    if (detailStr_select.Trim().Equals(key))
                    {
                        itemPens[nextSlot] = new Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor[key].ToString())), 3);
                    }
                    else
                    {
                        itemPens[nextSlot] = new Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor[key].ToString())));
                    }
                }
                else
                {
                    itemPens[nextSlot] = new Pen(System.Drawing.Color.Black);
                }
                foreach (string obj in htt.Keys)
                {
                    // A detail key is counted in the bucket whose edges satisfy c1 <= key < c2, by
                    // string comparison, so keys must use the same yyyyMMdd digit form as the
                    // edges. The oldest bucket has no lower edge.
                    for (int axx = 0; axx < aryxd.Count; axx++)
                    {
                        string c1 = axx == 0 ? "" : aryxd[axx - 1].ToString();
                        string c2 = aryxd[axx].ToString();
                        if (obj.CompareTo(c2) < 0 && obj.CompareTo(c1) >= 0)
                        {
                            double[] bary = (double[])ary2[axx];
                            // Each bucket value packs two counts: 1000 for each detail key in the
                            // bucket, plus 1 more when its flag is "0". For example, three keys
                            // with two flagged "0" give 3002. The split at draw time holds while
                            // the flagged count stays below 1000.
                            if (htt[obj].ToString().Equals("0"))
                            {
                                //カウント
                                bary[nextSlot]++;
                            }
                            bary[nextSlot] += 1000;
                            ary2[axx] = bary;
                        }
                    }
                }
                nextSlot++;
            }
            // 幅、高さ設定
            int plotWidth = (this.pictureBox1.Width - leftw);
            int plotHeight = (this.pictureBox1.Height - leftw - leftw);
            // max becomes the last point index, so index / max * plotWidth puts the last point at
            // the right edge; for example, 4 points give max 3 and x at 0, 1/3, 2/3 and all of the
            // width.
            max = max - 1;
            double dfbox = 0;
            string fdfbox = "";
            for (int j = 0; j < axlabel.Count; j++)
            {
                double dd = (double)axlabel[j] / max* plotWidth;
                // A label is drawn only away from both ends (past 65 px and before plotWidth -
                // 120, clear of the date strings), at least 60 px right of the previous label, and
                // only if its text was not drawn already.
                if (dd > 65 && dd < (plotWidth - 120) && (dd + leftw - dfbox > 60 && (fdfbox.Contains(aryd[j].ToString()) == false)))
                {
                    g.DrawString(aryd[j].ToString(), labelFont, blackBrush, (int)dd + leftw, this.pictureBox1.Height - 20);
                    dfbox = dd + leftw;
                    fdfbox = fdfbox + " " + aryd[j].ToString();
                }
            }
            //○率表示処理
            if (detailStr.Contains(" ○率 "))
            {
                try
                {
                    // The colour comes from htcolor. If it is missing or not an integer, red is
                    // used and stored back in htcolor, and the 3-pixel selected width is not
                    // applied in that case.
                    rateBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(int.Parse(htcolor["○率"].ToString())));
                    if (detailStr_select.Trim().Equals("○率"))
                    {
                        ratePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor["○率"].ToString())), 3);
                    }
                    else
                    {
                        ratePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor["○率"].ToString())));
                    }
                }
                catch
                {
                    htcolor["○率"] = System.Drawing.Color.Red.ToArgb();
                    rateBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(int.Parse(htcolor["○率"].ToString())));
                    ratePen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor["○率"].ToString())));
                }
            }
            //カウント表示処理　　
            if (detailStr.Contains(" カウント "))
            {
                try
                {
                    // Same scheme as the rate line, falling back to blue.
                    countBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(int.Parse(htcolor["カウント"].ToString())));
                    if (detailStr_select.Trim().Equals("カウント"))
                    {
                        countPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor["カウント"].ToString())), 3);
                    }
                    else
                    {
                        countPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor["カウント"].ToString())));
                    }
                }
                catch
                {
                    htcolor["カウント"] = System.Drawing.Color.Blue.ToArgb();
                    countBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(int.Parse(htcolor["カウント"].ToString())));
                    countPen = new System.Drawing.Pen(System.Drawing.Color.FromArgb(int.Parse(htcolor["カウント"].ToString())));
                }
            }

            // グラフ描画
            for (int j = 1; j < ary2.Count; j++)
            {
                double[] tmpd1 = (double[])ary2[j-1];
                double[] tmpd2 = (double[])ary2[j];


                // 前の週　以前の週
                double xp = (tmpd1[0] / max) * plotWidth;
                double xn = (tmpd2[0] / max) * plotWidth;
                // y runs top-down, so the largest value sits at the top; when every value is 0
                // (a maxRate or maxCount of 0) the line lies on the bottom edge.
                double dp = maxRate == 0 ? plotHeight : (maxRate - tmpd1[1]) / maxRate * plotHeight;
                double dn = maxRate == 0 ? plotHeight : (maxRate - tmpd2[1]) / maxRate * plotHeight;
                double dp2 = maxCount == 0 ? plotHeight : (maxCount - tmpd1[2]) / maxCount * plotHeight;
                double dn2 = maxCount == 0 ? plotHeight : (maxCount - tmpd2[2]) / maxCount * plotHeight;

                if (detailStr.Contains(" ○率 "))
                {
                    g.DrawLine(ratePen, (int)xp + leftw, (int)dp + leftw, (int)xn + leftw, (int)dn + leftw);
                }
                if (detailStr.Contains(" カウント "))
                {
                    // The count line is shifted 1 pixel right and each item line dch-1 pixels, so
                    // lines with equal values stay distinguishable.
                    g.DrawLine(countPen, (int)xp + leftw + 1, (int)dp2 + leftw, (int)xn + leftw + 1, (int)dn2 + leftw);
                }
                for (int dch = 3; dch < nextSlot; dch++)
                {
                    // 詳細用
                    double dJ1Point = 0;
                    double dJ2Point = 0;
                    double d3=0;
                    double d4=0;
                    double d5=0;
                    double d6=0;
                    // Unpacks a bucket: d3 is the total number of keys, d4 the number flagged "0".
                    // y = (total - flagged) / total of the height, so a fully flagged bucket
                    // reaches the top; 3002 gives (3-2)/3, a third of the height below the top. A
                    // bucket that is empty or has none flagged lies on the bottom.
                    d3=((int)tmpd1[dch] / 1000);
                    d4=tmpd1[dch] % 1000;
                    if(d3>0 && d4>0 ){
                        dJ1Point = (( d3 - d4) / d3) * plotHeight;
                    }else{
                        dJ1Point = plotHeight;
                    }
                    d5=((int)tmpd2[dch] / 1000);
                    d6=tmpd2[dch] % 1000;
                    if(d5>0 && d6>0 ){
                        dJ2Point = ((d5- d6) / d5) * plotHeight;
                    }else{
                        dJ2Point = plotHeight;
                    }
                    g.DrawLine(itemPens[dch], (int)xp + leftw+dch-1, (int)dJ1Point + leftw, (int)xn + leftw+dch-1, (int)dJ2Point + leftw);
                }
            }
            // グラフ枠線作成
            g.DrawLine(darkPen, leftw, this.pictureBox1.Height - leftw, leftw, leftw);
            g.DrawLine(darkPen, leftw, this.pictureBox1.Height - leftw, this.pictureBox1.Width, this.pictureBox1.Height - leftw);
            if (detailStr.Contains(" ○率 "))
            {
                // Only the maxima are labelled, at the top left in the line colours; rateBrush and
                // countBrush are set exactly when their line is listed.
                g.DrawString(maxRate.ToString() + "%", labelFont, rateBrush, 0, 0);
            }
            if (detailStr.Contains(" カウント "))
            {
                g.DrawString(maxCount.ToString(), labelFont, countBrush, 0, 15);
            }
            // Today's date at the bottom right and the oldest period's date at the bottom left.
            g.DrawString(System.DateTime.Now.ToString("yyyy/MM/dd"), labelFont, blackBrush, this.pictureBox1.Width - 68, this.pictureBox1.Height - 20);
            g.DrawString(edate, labelFont, blackBrush, 0, this.pictureBox1.Height - 20);
            g.Dispose();
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            show_Img(false);
        }

        FrmSubGraph fsg = null;

        /// <summary>
        /// Closes the current sub graph and shows a new one built from the same data, so it is
        /// re-created rather than re-shown.
        /// </summary>
        private void BtnSub_Click(object sender, EventArgs e)
        {
            fsg.Close();
            fsg = new FrmSubGraph(this, ddt2, ddtH2, this.ini, ary_Detail_Key);
            fsg.Show();
        }

        /// <summary>
        /// Stores position (form2XX, form2YY) and size (form2X, form2Y) in the settings and closes
        /// the sub graph; the file is written only when IniSettings.save runs.
        /// </summary>
        private void FrmGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            ini.set("form2XX", this.Location.X);
            ini.set("form2YY", this.Location.Y);
            ini.set("form2X", this.Width);
            ini.set("form2Y", this.Height);
            fsg.Close();
        }

        private void FrmGraph_Load(object sender, EventArgs e)
        {
            int frmx = ini.getInt("form2X", 0);
            int frmY = ini.getInt("form2Y", 0);
            int frmxx = ini.getInt("form2XX", 0);
            int frmYY = ini.getInt("form2YY", 0);
            // Saved bounds apply only when a size was stored and the position is at most 9 pixels
            // past the top or left edge; getInt's default of 0 keeps the designer size when
            // nothing is stored.
            if (frmx > 0 && frmY > 0 && frmxx > -10 && frmYY > -10)
            {
                this.SetBounds(frmxx, frmYY, frmx, frmY);
            }

            string ss = ini.get("subgraph");
            // A subgraph value of 1 opens the sub graph at load and keeps it above other windows.
            if (ss.Equals("1"))
            {
                fsg.Show();
                fsg.TopMost = true;
            }
        }

        // iniパラメータ
        private IniSettings ini = null;

    }
    //データ詳細を保存する
    public class datadetail
    {
        /// <summary>
        /// Keys, Rows and Remarks are parallel: entry i of each belongs to one row, and set and
        /// update keep Keys[i] equal to field 0 of Rows[i].
        /// </summary>
        public ArrayList Keys;
        public ArrayList Rows;
        public ArrayList Remarks;
        /// <summary>
        /// Dirty flag, set by up, down, set, update and delete and cleared by save.
        /// </summary>
        private bool issave=false;
        private string filename = "";
        public datadetail(string file)
        {
            filename = file;
            Util.readFile(filename, out Keys, out Rows, out Remarks);
        }
        /// <summary>
        /// Swaps rows i and k in all three lists together.
        /// </summary>
        private void sortchange(int i,int k)
        {
            string w1 = (string)Keys[i];
            string[] w2 = (string[])Rows[i];
            string w3 = (string)Remarks[i];
            Keys[i] = Keys[k];
            Rows[i] = Rows[k];
            Remarks[i] = Remarks[k];
            Keys[k] = w1;
            Rows[k] = w2;
            Remarks[k] = w3;
        }
        /// <summary>
        /// Exchange sort, O(n²), on string CompareTo: field 2 descending, then field 1 ascending,
        /// then field 0 ascending. Rows need at least three fields. For example, ("a","2","1") and
        /// ("b","1","1") share field 2, so b comes first. Sorting does not set the dirty flag.
        /// </summary>
        public void sort()
        {
            for (int i = 0; i < Keys.Count - 1; i++)
            {
                for (int k = i + 1; k < Keys.Count; k++)
                {
                    string[] w1 = (string[])Rows[i];
                    string[] w2 = (string[])Rows[k];
                    // 状態が同じとき
                    if (w1[2] == w2[2])
                    {
                        // 優先度が同じとき
                        if (w1[1] == w2[1])
                        {
                            if (w1[0].CompareTo(w2[0]) > 0)
                            {
                                sortchange(i, k);
                            }
                        }
                        else
                        {
                            if (w1[1].CompareTo(w2[1]) > 0)
                            {
                                sortchange(i, k);
                            }
                        }
                    }
                    else
                    {
                        if (w1[2].CompareTo(w2[2]) < 0)
                        {
                            sortchange(i, k);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Swaps row i with the row above it; the first row stays where it is.
        /// </summary>
        public void up(int i)
        {
            if (i > 0)
            {
                issave = true;
                string w1 = (string)Keys[i];
                string[] w2 = (string[])Rows[i];
                string w3 = (string)Remarks[i];
                Keys[i] = Keys[i - 1];
                Rows[i] = Rows[i - 1];
                Remarks[i] = Remarks[i - 1];

                Keys[i - 1] = w1;
                Rows[i - 1] = w2;
                Remarks[i - 1] = w3;
            }
        }
        /// <summary>
        /// Swaps row i with the row below it; the last row stays where it is.
        /// </summary>
        public void down(int i)
        {
            if (i < Keys.Count - 1)
            {
                issave = true;
                string w1 = (string)Keys[i];
                string[] w2 = (string[])Rows[i];
                string w3 = (string)Remarks[i];
                Keys[i] = Keys[i + 1];
                Rows[i] = Rows[i + 1];
                Remarks[i] = Remarks[i + 1];

                Keys[i + 1] = w1;
                Rows[i + 1] = w2;
                Remarks[i + 1] = w3;
            }
        }
        /// <summary>
        /// Field j of the row whose key equals str, or "" when no row has that key.
        /// </summary>
        public string get_from_0_to_1(String str, int j)
        {
            return GetField(GetIndex(str), j);
        }
        /// <summary>
        /// Returns "" rather than failing for a negative or too-large row index, or for a field
        /// index past the row's length.
        /// </summary>
        public string GetField(int i, int j)
        {
            if (i >= 0)
            {
                if (Rows.Count > i)
                {
                    string[] w = (string[])Rows[i];
                    if (w.Length > j)
                    {
                        return w[j];
                    }
                }
            }
            return "";
        }
        public string GetRemark(int i)
        {
            if (Remarks.Count > i && i >= 0)
            {
                return (string)Remarks[i];
            }
            return "";
        }
        /// <summary>
        /// Linear search with string ==, a value comparison; the first match wins, and -1 means
        /// none.
        /// </summary>
        public int GetIndex(String str)
        {
            for (int i = 0; i < Keys.Count; i++)
            {
                if (str == (string)Keys[i])
                {
                    return i;
                }
            }
            return -1;
        }
        /// <summary>
        /// Sets field j of the first row keyed str. A row shorter than j+1 is copied into a longer
        /// array, and any new slots between its old end and j stay null. The dirty flag is set even
        /// when no row matches.
        /// </summary>
        public void set(String str, int j, string str2)
        {
            issave = true;
            for (int i = 0; i < Keys.Count; i++)
            {
                if (str == (String)Keys[i])
                {
                    string[] w = (string[])Rows[i];
                    if (w.Length > j)
                    {
                        w[j] = str2;
                    }
                    else
                    {
                        string[] ww = new string[j + 1];
                        for (int ik = 0; ik < w.Length; ik++)
                        {
                            ww[ik] = w[ik];
                        }
                        ww[j] = str2;
                        Rows[i] = ww;
                    }
                    // Field 0 is the key as well.
                    if (j == 0)
                    {
                        Keys[i] = str2;
                    }
                    break;
                }
            }
        }
        /// <summary>
        /// Index form of set; an i at or past Rows.Count is ignored but still marks the data dirty.
        /// </summary>
        public void set(int i, int j, String str)
        {
            issave = true;
            if (Rows.Count > i)
            {
                string[] w = (string[])Rows[i];
                if (w.Length > j)
                {
                    w[j] = str;
                }
                else
                {
                    string[] ww = new string[j + 1];
                    for (int k = 0; k < w.Length; k++)
                    {
                        ww[k] = w[k];
                    }
                    ww[j] = str;
                    Rows[i] = ww;
                }
                if (j == 0)
                {
                    Keys[i] = str;
                }
            }
        }
        /// <summary>
        /// Returns the row index and hands back the stored field array itself, so changing its
        /// elements changes the row without setting the dirty flag.
        /// </summary>
        public int get(String str, out String[] str1, out String str2)
        {
            for (int i = 0; i < Keys.Count; i++)
            {
                if (str == (string)Keys[i])
                {
                    str1 = (string[])Rows[i];
                    str2 = (string)Remarks[i];
                    return i;
                }
            }
            str1 = null;
            str2 = null;
            return -1;
        }
        /// <summary>
        /// Uses field 0 of the new row as the lookup key, so it replaces only a row whose key is
        /// unchanged and otherwise appends.
        /// </summary>
        public void update(string[] str1, String str2)
        {
            update(str1[0], str1, str2);
        }
        /// <summary>
        /// Replaces the row keyed str and renames its key to str1[0]; when no row matches, appends
        /// a new row.
        /// </summary>
        public void update(string str, string[] str1, String str2)
        {
            issave = true;
            for (int i = 0; i < Keys.Count; i++)
            {
                if (str == (string)Keys[i])
                {
                    Keys[i] = str1[0];
                    Rows[i] = str1;
                    Remarks[i] = str2;
                    return;
                }
            }
            Keys.Add(str1[0]);
            Rows.Add(str1);
            Remarks.Add(str2);
        }
        /// <summary>
        /// Removes the first row keyed str from all three lists; an unknown key changes nothing but
        /// still sets the dirty flag.
        /// </summary>
        public void delete(string str)
        {
            issave = true;
            for (int i = 0; i < Keys.Count; i++)
            {
                if (str == (string)Keys[i])
                {
                    Keys.RemoveAt(i);
                    Rows.RemoveAt(i);
                    Remarks.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// Writes Rows and Remarks only; keys are not passed separately.
        /// </summary>
        public void save()
        {
            if (issave)
            {
                Util.writeFile(filename, Rows, Remarks);
                issave = false;
            }
        }

    }
    //設定部分
    public class IniSettings
    {
        /// <summary>
        /// Settings file in the application's folder, read and written as Shift_JIS.
        /// </summary>
        string filename = System.IO.Path.Combine(Util.GetAppPath(), "TodoAnalyse.ini");
        /// <summary>
        /// Each entry is a string[2] of key and value, kept in file order.
        /// </summary>
        private System.Collections.ArrayList ary;
        private bool issave = false;
        /// <summary>
        /// Linear lookup that returns "" for a missing key, which show reads as an empty list.
        /// </summary>
        public string get(string str)
        {
            for (int i = 0; i < ary.Count; i++)
            {
                string[] s = (string[])ary[i];
                if (s[0] == str)
                {
                    return s[1];
                }
            }
            return "";
        }
        /// <summary>
        /// Returns the default i when the key is missing or its value is not an integer, since
        /// parsing "" also throws.
        /// </summary>
        public int getInt(string str,int i)
        {
            int ii = 0;
            try
            {
                ii = int.Parse(this.get(str));
            }
            catch
            {
                ii = i;
            }
            return ii;
        }
        public void set(string str,int str2)
        {
            this.set(str, str2.ToString());
        }
        /// <summary>
        /// Changes an existing key only when the value differs, so storing unchanged bounds does
        /// not mark the file dirty; new keys are appended.
        /// </summary>
        public void set(string str, string str2)
        {
            for (int i = 0; i < ary.Count; i++)
            {
                string[] s = (string[])ary[i];
                if (s[0] == str)
                {
                    if (s[1] != str2)
                    {
                        issave = true;
                        s[1] = str2;
                    }
                    return;
                }
            }
            issave = true;
            string[] ss = new string[2];
            ss[0] = str;
            ss[1] = str2;
            ary.Add(ss);
        }
        /// <summary>
        /// Lines are split on CRLF only, so a file that uses bare LF reads as one line. For a
        /// duplicated key the first line wins. A missing file leaves the settings empty.
        /// </summary>
        public IniSettings()
        {
            ary = new System.Collections.ArrayList();
            System.Collections.ArrayList keys = new System.Collections.ArrayList();
            if (System.IO.File.Exists(filename) == true)
            {
                using (System.IO.StreamReader sr
                = new System.IO.StreamReader(filename, System.Text.Encoding.GetEncoding("Shift_Jis")))
                {
                    string s = sr.ReadToEnd();
                    string[] ss1 = { "\r\n" };
                    string[] s1 = s.Split(ss1, StringSplitOptions.None);
                    for (int i = 0; i < s1.Length; i++)
                    {
                        string[] ss2 = { "=" };
                        // Only the first "=" separates key from value, so a value may hold "=";
                        // a line without "=" is skipped.
                        string[] s2 = s1[i].Split(ss2, 2, StringSplitOptions.None);
                        if (s2[0].Length > 0 && s2.Length > 1)
                        {
                            if (keys.IndexOf(s2[0]) < 0)
                            {
                                keys.Add(s2[0]);
                                ary.Add(s2);
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Rewrites the whole file from ary in order as key=value lines ending in CRLF, and only
        /// when a change was recorded.
        /// </summary>
        public void save()
        {
            if (issave)
            {
                string value = "";
                for (int i = 0; i < ary.Count; i++)
                {
                    string[] s = (string[])ary[i];
                    value = value + s[0] + "=" + s[1] + "\r\n";
                }
                System.IO.StreamWriter sw;
                sw = new System.IO.StreamWriter(filename, false, System.Text.Encoding.GetEncoding("Shift_Jis"));
                sw.Write(value);
                sw.Close();
            }

        }
    }
}
