/*
 * Opens the analysis program's start form, graph window and plan window on check records written
 * by Start, then reads their private fields and drawn pixels. Every figure, graph point and plan
 * result checked here is traced by hand from those few records. Plan builds its window on the very
 * objects the start form loaded.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TodoAnalyse;
using Xunit;
using datadetail = TodoAnalyse.datadetail;

namespace Tests
{
    /// <summary>
    /// TodoAnalyze.exe: the figures its start form builds from the check records, the graph and
    /// the plans.
    /// </summary>
    public class AnalyzeTests : TestBase
    {
        /// <summary>
        /// Opaque dark green, compared as ARGB so that a pixel read back from the bitmap matches it
        /// exactly.
        /// </summary>
        static readonly int Green = Color.FromArgb(0, 128, 0).ToArgb();

        /// <summary>
        /// Items k1 (A) and k2 (B), deleted item k3 (C); two days of October moved to History,
        /// three days of November in data.
        /// </summary>
        static FrmMain Start()
        {
            Put("data/todo2.txt", Rec("", "k1", "A", "1") + Rec("", "k2", "B", "0"));
            Put("History/todo2.txt", Rec("", "20261110000000", "k3", "C", "1"));
            // A day record is its date, then one entry per item: the first character is the flag,
            // 0 for ○ and 1 for ×, and the rest is the item key.
            Put("History/todo2_.txt", Rec("", "20261201000000", "20261030", "0k1", "1k2", "0k3")
                + Rec("", "20261201000000", "20261031", "1k1", "1k2"));
            Put("data/todo2_.txt", Rec("", "20261101", "0k1", "0k2") + Rec("", "20261102", "0k1", "1k2")
                + Rec("", "20261104", "1k1", "1k2"));
            return new FrmMain();
        }

        /// <summary>
        /// Makes a jagged array so Assert.Equal compares the rows element by element.
        /// </summary>
        static string[][] Rows(ArrayList ary)
        {
            return ary.Cast<string[]>().ToArray();
        }

        [Fact]
        public void Start_BuildsFiguresFromDataAndHistoryRecords()
        {
            var f = Start();
            // Each row is month, ○ entries in percent and days recorded, newest month first.
            // November has 3 ○ of 6 entries on 3 days, so 50; October has 2 of 5 on 2 days, so 40.
            Assert.Equal(new[] { new[] { "202611", "50", "3" }, new[] { "202610", "40", "2" } }, Rows(Get<ArrayList>(f, "aryMonth")));
            // Weeks are keyed by the Sunday that opens them: 1 to 4 November fall in the week of 1
            // November, and 30 and 31 October fall in the week of 25 October.
            Assert.Equal(new[] { new[] { "20261101", "50", "3" }, new[] { "20261025", "40", "2" } }, Rows(Get<ArrayList>(f, "aryWeek")));
            var k1 = (Hashtable)Get<Hashtable>(f, "itemFlags")["k1"];
            Assert.Equal(5, k1.Count);
            Assert.Equal(1, (Int32)k1["20261031"]);
            Assert.Equal(0, (Int32)k1["20261102"]);
            Assert.Equal(new[] { "20261030", "20261031", "20261101", "20261102", "20261104" }, Get<ArrayList>(f, "recordDays").Cast<string>());
            // The flags of one day in the order of its entries: 0k1, 1k2 and 0k3 give 010.
            Assert.Equal("010", Get<Hashtable>(f, "dayFlags")["20261030"]);
            Assert.Equal(new[] { "k1", "k2", "k3" }, Get<ArrayList>(f, "aryKey").Cast<string>());
            var ini = Get<IniSettings>(f, "ini");
            // Only the data records set these two dates; the October days from History are left
            // out.
            Assert.Equal("20261101", ini.get("oldestdatelocal"));
            Assert.Equal("20261104", ini.get("newestdatelocal"));
            Assert.True(Get<Button>(f, "BtnGraph").Enabled);
            f.Dispose();

            Put("data/todo2_.txt", "");
            Put("History/todo2_.txt", "");
            Assert.False(Get<Button>(new FrmMain(), "BtnGraph").Enabled);
        }

        static int Count(PictureBox p, int argb)
        {
            var b = (Bitmap)p.Image;
            int n = 0;
            for (int x = 0; x < b.Width; x++)
                for (int y = 0; y < b.Height; y++)
                    if (b.GetPixel(x, y).ToArgb() == argb) n++;
            return n;
        }

        [Fact]
        public void Graph_DrawsMonthAndWeek_ChosenItemInItsColour_ChoicesKeptAfterRestart()
        {
            var f = Start();
            var ini = Get<IniSettings>(f, "ini");
            // 色選択 stores the chosen colour of an item key in graph1/graph2.
            ini.set("graph1", " k1 ");
            ini.set("graph2", " " + Green + " ");
            f.Show();
            Call(f, "BtnGraph_Click", null, EventArgs.Empty);
            var g = (FrmGraph)f.OwnedForms.Single();
            var p = Get<PictureBox>(g, "pictureBox1");
            Assert.Equal(0, Count(p, Green));

            // 項目表示 pressed twice leaves one window.
            Call(g, "BtnSub_Click", null, EventArgs.Empty);
            var first = Get<FrmSubGraph>(g, "fsg");
            Call(g, "BtnSub_Click", null, EventArgs.Empty);
            var sub = Get<FrmSubGraph>(g, "fsg");
            Assert.True(first.IsDisposed);
            var list = Get<ListView>(sub, "listView1");
            Assert.Equal(new[] { "A", "B", "C", "○率", "カウント" }, list.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(Green, list.Items[0].ForeColor.ToArgb());
            list.Items[0].Checked = true;
            list.Items[3].Checked = true;
            // _show stores each ticked key or summary name wrapped in spaces, then redraws with k1
            // in green and ○率 in red.
            Call(sub, "_show");
            Assert.Equal(" k1  ○率 ", ini.get("graph"));
            Assert.True(Count(p, Green) > 0);
            Assert.True(Count(p, Color.Red.ToArgb()) > 0);
            // k1 is ○ on one of the two October days: the oldest month's point is half way up.
            int half = (p.Height - 40) / 2 + 20;
            Assert.Contains(Enumerable.Range(half - 1, 3), y => ((Bitmap)p.Image).GetPixel(22, y).ToArgb() == Green);

            var month = (Bitmap)p.Image;
            Get<ComboBox>(g, "comboBox1").Text = "週";
            g.show_Img(false);
            Assert.NotSame(month, p.Image);
            Assert.True(Count(p, Green) > 0);

            // Closing the start form closes グラフ and 項目表示 first, which keep their places.
            sub.Width = 300;
            f.Close();
            Assert.True(g.IsDisposed && sub.IsDisposed);
            // A fresh IniSettings reads the file, so these values show they were written on close.
            var again = new IniSettings();
            Assert.Equal(" k1  ○率 ", again.get("graph"));
            Assert.Equal(g.Width, again.getInt("form2X", 0));
            Assert.Equal(300, again.getInt("form3X", 0));

            // Two years of weeks, more than the 100 points drawn, all ×: ○率, chosen, lies on the bottom edge.
            Put("History/todo2_.txt", "");
            // From 3 November 2024 to 1 November 2026 is 104 weeks; k1 is × on both recorded days.
            Put("data/todo2_.txt", Rec("", "20241103", "1k1") + Rec("", "20261101", "1k1"));
            f = new FrmMain();
            f.Show();
            Get<IniSettings>(f, "ini").set("graph_select", "○率");
            Call(f, "BtnGraph_Click", null, EventArgs.Empty);
            g = (FrmGraph)f.OwnedForms.Single();
            p = Get<PictureBox>(g, "pictureBox1");
            Get<ComboBox>(g, "comboBox1").Text = "週";
            g.show_Img(false);
            // A 0% point lies on the bottom of the plot area, 21 pixels above the box's lower
            // edge.
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)p.Image).GetPixel(p.Width / 2, p.Height - 21).ToArgb());
            f.Close();
        }

        /// <summary>
        /// The start form's own objects are passed by ref, so plans are judged on the records Start
        /// wrote.
        /// </summary>
        static FrmPlan Plan(FrmMain f)
        {
            var a1 = Get<datadetail>(f, "ddt2");
            var a2 = Get<datadetail>(f, "ddt_2");
            var a3 = Get<datadetail>(f, "ddtH2");
            var a4 = Get<datadetail>(f, "ddtH_2");
            var a5 = Get<Hashtable>(f, "itemFlags");
            var a6 = Get<ArrayList>(f, "recordDays");
            var a7 = Get<Hashtable>(f, "dayFlags");
            var p = new FrmPlan(ref a1, ref a2, ref a3, ref a4, ref a5, ref a6, ref a7, Get<IniSettings>(f, "ini"));
            p.Show();
            return p;
        }

        /// <summary>Adds a plan for 1 to 4 November and selects it: the result is worked out.</summary>
        static string[] AddAndJudge(FrmPlan p, string title, string target, string goal)
        {
            Get<TextBox>(p, "textBox4").Text = title;
            Get<ComboBox>(p, "cmdCheck").Text = target;
            Get<TextBox>(p, "txtCheckValue").Text = goal;
            Get<DateTimePicker>(p, "dateTimePicker1").Value = new DateTime(2026, 11, 1);
            Get<DateTimePicker>(p, "dateTimePicker2").Value = new DateTime(2026, 11, 4);
            // The result is worked out only when a row is selected, so the new plan's row is found
            // by the key shown in txtKey.
            Call(p, "button1_Click", null, EventArgs.Empty);
            var key = Get<TextBox>(p, "txtKey").Text;
            var list = Get<ListView>(p, "listView1");
            list.SelectedItems.Clear();
            list.Items.Cast<ListViewItem>().First(i => i.Text == key).Selected = true;
            Call(p, "listView1_SelectedIndexChanged", null, EventArgs.Empty);
            return new[] { Get<TextBox>(p, "txtResult").Text, Get<TextBox>(p, "txtOKNG").Text, Get<TextBox>(p, "txtSts").Text };
        }

        [Fact]
        public void Plan_JudgesEachTargetKind_ConfirmFreezes_CopyMovesPeriodOn_PlansKept()
        {
            var f = Start();
            var p = Plan(f);
            // 3 of the 4 days from 1 to 4 November have a record: 75%, which meets 70.
            Assert.Equal(new[] { "75", "OK", "期間後" }, AddAndJudge(p, "計画1", "チェックを行った日の割合", "70"));
            System.Threading.Thread.Sleep(1000);
            // 3 ○ among 6 entries is 50%, short of 70.
            Assert.Equal(new[] { "50", "NG", "期間後" }, AddAndJudge(p, "計画2", "○の割合", "70"));
            System.Threading.Thread.Sleep(1000);
            // A is k1: ○ on 1 and 2 November, × on 4 November, so 2 of 3 gives 66.7.
            Assert.Equal(new[] { "66.7", "OK", "期間後" }, AddAndJudge(p, "計画3", "A", "60"));
            var ddt3 = Get<datadetail>(p, "ddt_3");
            var key = Get<TextBox>(p, "txtKey").Text;
            Assert.Equal("k1", ddt3.get_from_0_to_1(key, 2));

            Get<CheckBox>(p, "checkBox1").Checked = true;
            // Confirming writes 0 to field 3, keeps the result in field 8 and locks the title.
            Call(p, "BtnPlnUpd_Click", null, EventArgs.Empty);
            Assert.Equal("0", ddt3.get_from_0_to_1(key, 3));
            Assert.Equal("66.7", ddt3.get_from_0_to_1(key, 8));
            Assert.Equal("チェック後", Get<TextBox>(p, "txtSts").Text);
            Assert.False(Get<TextBox>(p, "textBox4").Enabled);

            // The copy numbers its title one up and moves the same four-day period to the days
            // right after it, with no key yet.
            Call(p, "btnDup_Click", null, EventArgs.Empty);
            Assert.Equal("計画4", Get<TextBox>(p, "textBox4").Text);
            Assert.Equal(new DateTime(2026, 11, 5), Get<DateTimePicker>(p, "dateTimePicker1").Value);
            Assert.Equal(new DateTime(2026, 11, 8), Get<DateTimePicker>(p, "dateTimePicker2").Value);
            Assert.Equal("", Get<TextBox>(p, "txtKey").Text);

            Get<TextBox>(p, "filtertext").Text = "計画2";
            Assert.Equal(new[] { "計画2" }, Get<ListView>(p, "listView1").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            Call(p, "FrmPlan_FormClosed", p, new FormClosedEventArgs(CloseReason.UserClosing));
            // Only the three added plans are saved; the copy without a key is not among them.
            Assert.Equal(3, new datadetail(TodoAndNotTodo.Util.GetDataPath("plan.txt")).Keys.Count);
        }
    }
}
