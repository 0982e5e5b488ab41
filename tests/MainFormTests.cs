/*
 * Drives the to-do program through its window and the dialogs it opens, calling private handlers
 * by name. Each test checks the task store ddt1, the check store ddt2 and the files they save.
 * Each test writes only the records it needs and opens the window with Start. Stop closes for real
 * and is used where the effect on disk is checked.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TodoAndNotTodo;
using Xunit;
using MainForm = TodoAndNotTodo.TodoAndNotTodo;

namespace Tests
{
    /// <summary>
    /// The jobs of TodoAndNotTodo.exe, through its window and dialogs as the window joins them.
    /// </summary>
    public class MainFormTests : TestBase
    {
        static MainForm Start()
        {
            var f = new MainForm();
            f.Show();
            return f;
        }

        /// <summary>Closing for real: everything is saved here.</summary>
        static void Stop(MainForm f)
        {
            // Close runs the closing handlers, which save; the assert shows the window was not
            // hidden to the tray instead.
            f.Close();
            Assert.True(f.IsDisposed);
        }

        static string[] Names(MainForm f)
        {
            return Get<ListView>(f, "listViewTodo").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>
        /// The old selection is cleared first, so a handler that acts on the selected row finds
        /// only this one.
        /// </summary>
        static ListViewItem Select(MainForm f, string name)
        {
            var lv = Get<ListView>(f, "listViewTodo");
            lv.SelectedItems.Clear();
            var item = lv.Items.Cast<ListViewItem>().First(i => i.Text == name);
            item.Selected = true;
            return item;
        }

        /// <summary>
        /// Index 0 is the name, 1 the priority and 2 the colour; Const.sagyo_3 holds the estimate
        /// in minutes and Const.start_4 the start stamp.
        /// </summary>
        static string Field(MainForm f, string name, int j)
        {
            return Get<datadetail>(f, "ddt1").get_from_0_to_1(name, j);
        }

        [Fact]
        public void Start_ShowsTasks_ImportsDroppedFiles_AddsTodaysScheduleOncePerDay()
        {
            // One character per weekday, indexed by DayOfWeek from Sunday; only today's is set, so
            // the schedule applies now.
            var days = "0000000".ToCharArray();
            // The day starts at 03:00, as the check records' days do.
            days[(int)DateTime.Now.AddHours(-3).DayOfWeek] = '1';
            Put("data/todo.txt", Rec("", "既存", "", "White", "30", "", "10"));
            Put("data/schedule.txt", Rec("", "s1", "1" + new string(days), "定例", "2", "45"));
            // The first line becomes the task name and the rest its memo; the file is removed once
            // taken in.
            Put("imp/a.txt", "取り込み\r\n一行目");

            var f = Start();
            Assert.Equal(new[] { "取り込み", "既存", "定例" }.OrderBy(s => s), Names(f).OrderBy(s => s));
            Assert.Equal("45", Field(f, "定例", Const.sagyo_3));
            var ddt1 = Get<datadetail>(f, "ddt1");
            Assert.Equal("一行目\r\n", ddt1.get_2(ddt1.get_0("取り込み")));
            Assert.False(File.Exists(Path.Combine(App, "imp/a.txt")));
            // 定例 is finished and saved on close, so the next start does not add it again the same
            // day.
            Call(f, "finish", "定例", false);
            Stop(f);

            f = Start();
            Assert.DoesNotContain("定例", Names(f));
            f.Dispose();
        }

        [Fact]
        public void Enter_AddsTask_CtrlEnterStartsIt_RecentCountsThem_F3ListPutsNameInBox()
        {
            var f = Start();
            var tb = Get<TextBox>(f, "textBox1");
            tb.Text = "資料 作成";
            Call(f, "textBox1_KeyPress", tb, new KeyPressEventArgs('\r'));
            // Enter adds the task and leaves the text up to and including its last space in the
            // box.
            Assert.Equal("資料 ", tb.Text);
            tb.Text = "会議";
            // '\n' is the KeyPress of Ctrl+Enter: it adds 会議 and starts it. Entering 会議 again adds
            // no second row.
            Call(f, "textBox1_KeyPress", tb, new KeyPressEventArgs('\n'));
            tb.Text = "会議";
            Call(f, "textBox1_KeyPress", tb, new KeyPressEventArgs('\r'));

            Assert.Equal(new[] { "会議", "資料 作成" }, Names(f).OrderBy(s => s));
            Assert.Equal("", Field(f, "資料 作成", Const.start_4));
            // A start stamp is 12 characters, yyyyMMddHHmm, and the running row is marked with ★.
            Assert.Equal(12, Field(f, "会議", Const.start_4).Length);
            Assert.EndsWith("★", Select(f, "会議").SubItems[4].Text);
            // Under Mono Ctrl+Enter comes as KeyDown Enter with Control, then KeyPress '\r'.
            foreach (var keys in new[] { Keys.Enter | Keys.Control, Keys.Enter })
            {
                tb.Text = keys == Keys.Enter ? "電話" : "メール";
                // KeyDown notes whether Control was held for the KeyPress that follows: メール
                // starts, but 電話, after a plain Enter, does not.
                Call(f, "textBox1_KeyDown", tb, new KeyEventArgs(keys));
                Call(f, "textBox1_KeyPress", tb, new KeyPressEventArgs('\r'));
            }
            Assert.Equal(12, Field(f, "メール", Const.start_4).Length);
            Assert.Equal("", Field(f, "電話", Const.start_4));
            Stop(f);

            // recent.txt is written on close, with a count per name in field 1; each name here was
            // added once.
            var recent = new datadetail(Util.GetDataPath("recent.txt"));
            Assert.Equal("1", recent.get_from_0_to_1("会議", 1));
            Assert.Equal("1", recent.get_from_0_to_1("資料 作成", 1));

            // F3 hands the names and counts of recent.txt to the list, filtered by the box.
            recent.update(new[] { "会社", "5", "20261201" }, "");
            tb = new TextBox();
            var ary = new ArrayList();
            foreach (string[] x in recent.ary1) ary.Add(new[] { x[0], x[1] });
            tb.Text = "会";
            // FrmList takes the filter text, the name and count pairs and the box to fill; only
            // names containing 会 are listed.
            var list = new FrmList(tb.Text, ary, ref tb);
            var box = Get<ListBox>(list, "listBox1");
            Assert.Equal(new object[] { "会社", "会議" }, box.Items.Cast<object>().ToArray());
            box.SelectedIndex = 1;
            // Enter writes the chosen name into the box; Escape, below, leaves the box as it was.
            Call(list, "listBox1_KeyDown", box, new KeyEventArgs(Keys.Enter));
            Assert.Equal("会議", tb.Text);
            tb.Text = "会";
            list = new FrmList(tb.Text, ary, ref tb);
            Call(list, "listBox1_KeyDown", box, new KeyEventArgs(Keys.Escape));
            Assert.Equal("会", tb.Text);
        }

        [Fact]
        public void Filters_ByWordsExcludedWordsAndPriority()
        {
            Put("data/todo.txt", Rec("", "買い物 牛乳", "1", "White") + Rec("", "買い物 卵", "3", "White") + Rec("", "掃除", "", "White"));
            var f = Start();
            // Every word must occur and a word after ^ must not, so 買い物 卵 is dropped.
            Get<TextBox>(f, "textFilter").Text = "買い物 ^卵";
            Assert.Equal(new[] { "買い物 牛乳" }, Names(f));
            Get<TextBox>(f, "textFilter").Text = "";
            // A limit of 2 hides priority 3 but keeps a task with no priority.
            Get<TextBox>(f, "textFilterNum").Text = "2";
            Assert.Equal(new[] { "掃除", "買い物 牛乳" }, Names(f).OrderBy(s => s));
            f.Dispose();
        }

        [Fact]
        public void TaskRow_PriorityEstimateColourTimingScheduleAndPinnedEnd()
        {
            // Row times below are worked out to the minute and compared with times the test takes.
            AwayFromMinuteEnd();
            Put("data/todo.txt", Rec("", "A", "1", "White", "60") + Rec("", "B", "", "White", "30"));
            var f = Start();
            var a = Select(f, "A");
            // lblUP raises the priority from 1 to 2, and lblTU adds 5 minutes to the estimate, 60
            // to 65.
            Call(f, "lblUP_Click", null, EventArgs.Empty);
            Call(f, "lblTU_Click", null, EventArgs.Empty);
            Assert.Equal("2", Field(f, "A", 1));
            Assert.Equal("65", Field(f, "A", Const.sagyo_3));
            Call(f, "lblUD_Click", null, EventArgs.Empty);
            Call(f, "lblUD_Click", null, EventArgs.Empty);
            Call(f, "lblTD_Click", null, EventArgs.Empty);
            // Lowering priority 1 once more leaves it empty, not 0.
            Assert.Equal("", Field(f, "A", 1));
            Assert.Equal("60", Field(f, "A", Const.sagyo_3));

            Call(f, "lblStart_Click", null, EventArgs.Empty);
            Assert.EndsWith("★", a.SubItems[4].Text);
            // A time on another day shows its date too.
            Func<int, string> at = m => DateTime.Now.AddMinutes(m).ToString(DateTime.Now.AddMinutes(m).Date == DateTime.Today ? "HH:mm" : "MM/dd HH:mm");
            // B comes after A, which is running with 60 minutes, so B starts in 60 minutes and
            // ends in 90.
            Assert.Equal(at(60), Select(f, "B").SubItems[4].Text);
            Assert.Equal(at(90), Select(f, "B").SubItems[5].Text);
            Select(f, "A");
            // Start on the running task stops it and clears its start stamp.
            Call(f, "lblStart_Click", null, EventArgs.Empty);
            Assert.Equal("", Field(f, "A", Const.start_4));
            Assert.DoesNotContain("★", a.SubItems[4].Text);

            // Space steps the colour from White to LightGray, then to a third state, and a third
            // press brings back White.
            Call(f, "listViewTodo_KeyDown", null, new KeyEventArgs(Keys.Space));
            Assert.Equal("LightGray", Field(f, "A", 2));
            Assert.Equal(Color.LightGray, a.BackColor);
            Call(f, "listViewTodo_KeyDown", null, new KeyEventArgs(Keys.Space));
            Call(f, "listViewTodo_KeyDown", null, new KeyEventArgs(Keys.Space));
            Assert.Equal("White", Field(f, "A", 2));

            var end = Get<Label>(f, "lblEND");
            // lblEND toggles: red while set, black once cleared.
            Call(f, "lblEND_Click", null, EventArgs.Empty);
            Assert.Equal(Color.Red, end.ForeColor);
            Call(f, "lblEND_Click", null, EventArgs.Empty);
            Assert.Equal(Color.Black, end.ForeColor);
            f.Dispose();
        }

        [Fact]
        public void Finish_WritesHistoryAndRemovesTask()
        {
            Put("data/todo.txt", Rec("メモA", "A", "1", "White", "60", "", "15") + Rec("", "B", "", "White"));
            var f = Start();
            Select(f, "A");
            Call(f, "lblFinish_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { "B" }, Names(f));
            ArrayList keys, rows, memos;
            Util.readFile(Util.GetHistoryPath("todo.txt"), out keys, out rows, out memos);
            var row = (string[])rows[0];
            Assert.Equal(new[] { "A", "1", "White", "60", "", "15" }, row.Skip(1));
            Assert.Equal("メモA", memos[0]);
            f.Dispose();
        }

        [Fact]
        public void Detail_EditsTaskInPlace_RefusesDuplicateName_CountsRunningTimeOnce()
        {
            AwayFromMinuteEnd();
            var start = DateTime.Now.AddMinutes(-30).ToString("yyyyMMddHHmm");
            // A started 30 minutes ago and already has 10 minutes recorded in field 5.
            Put("data/todo.txt", Rec("m", "A", "1", "White", "60", start, "10") + Rec("", "B", "", "White"));
            var f = Start();
            var lv = Get<ListView>(f, "listViewTodo");
            var ddt1 = Get<datadetail>(f, "ddt1");
            var ddtT = Get<datadetail>(f, "ddtT");
            // Enter on the list with no row selected opens nothing.
            Call(f, "listViewTodo_KeyPress", lv, new KeyPressEventArgs('\r'));
            Select(f, "A");
            Assert.Equal("m", Get<TextBox>(f, "todotext").Text);
            var d = new Detail(ref lv, ref ddt1, ref ddtT, true);
            // The elapsed time is the 10 recorded minutes plus the 30 running, 00:40; the estimate
            // of 60 shows as 01:00.
            Assert.Equal("00:40", Get<TextBox>(d, "txtKeika").Text);
            Assert.Equal("01:00", Get<TextBox>(d, "txtSagyo").Text);
            Get<TextBox>(d, "txtName").Text = "B";
            // B is already a task name, so OK changes nothing.
            Call(d, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Equal("A", ddt1.ary0[0]);

            Get<TextBox>(d, "txtName").Text = "A2";
            Get<TextBox>(d, "txtPriority").Text = "3";
            Get<TextBox>(d, "txtSagyo").Text = "02:00";
            Get<TextBox>(d, "txtMemo").Text = "新メモ";
            Call(d, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Equal("A2", ddt1.ary0[0]);
            // 02:00 is stored as 120; the start stamp and the 10 recorded minutes are kept, and
            // the running 30 are not added.
            Assert.Equal(new[] { "A2", "3", "White", "120", start, "10" }, (string[])ddt1.ary1[0]);
            Assert.Equal("新メモ", ddt1.ary2[0]);

            // After Ctrl+Delete the elapsed time is already in history: it is offered cleared.
            Call(f, "sort");
            Select(f, "A2");
            // timeend, the Ctrl+Delete step, puts the elapsed time in history, so Detail offers it
            // empty and OK writes it back empty.
            Call(f, "timeend", "A2", start);
            d = new Detail(ref lv, ref ddt1, ref ddtT, false);
            Assert.Equal("", Get<TextBox>(d, "txtKeika").Text);
            Call(d, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Equal("", ddt1.get_from_0_to_1("A2", 5));
            f.Dispose();
        }

        [Fact]
        public void CheckList_AddEditReorderTickAndRecordTheDay()
        {
            Put("data/todo2.txt", Rec("", "20261201000000", "早起き", "1"));
            var f = Start();
            var lv1 = Get<ListView>(f, "listView1");
            var ddt2 = Get<datadetail>(f, "ddt2");
            var ini = Get<ini>(f, "clsini");
            // With false, Detail2 adds a new item; with no text, OK adds nothing.
            var d = new Detail2(ref lv1, ref ddt2, ref ini, false);
            Call(d, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Single(ddt2.ary0);
            Get<TextBox>(d, "txtText").Text = "間食";
            Get<RadioButton>(d, "rdoNotTodo").Checked = true;
            Call(d, "BtnOK_Click", null, EventArgs.Empty);
            var key = (string)ddt2.ary0[1];
            // A check item is key, text and type: 0 for a not-to-do item shown red, 1 for a to-do
            // item shown blue; the key sits in the third column.
            Assert.Equal(new[] { key, "間食", "0" }, (string[])ddt2.ary1[1]);
            Assert.Equal(key, lv1.Items[1].SubItems[2].Text);
            Assert.Equal(Color.Red, lv1.Items[1].ForeColor);

            lv1.Items[1].Selected = true;
            d = new Detail2(ref lv1, ref ddt2, ref ini, true);
            Assert.Equal("間食", Get<TextBox>(d, "txtText").Text);
            Get<TextBox>(d, "txtText").Text = "夜食";
            Get<RadioButton>(d, "rdoTodo").Checked = true;
            Call(d, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Equal(new[] { key, "夜食", "1" }, (string[])ddt2.ary1[1]);
            Assert.Equal("夜食", lv1.Items[1].Text);
            Assert.Equal(Color.Blue, lv1.Items[1].ForeColor);

            // Right moves the selected item up, so it becomes first in ddt2.
            Call(f, "listView1_KeyDown", lv1, new KeyEventArgs(Keys.Right));
            Assert.Equal(key, ddt2.ary0[0]);

            lv1.Items[0].Checked = true;
            // The title shows the share of ticked items: 1 of 2 is 50%.
            Assert.Equal("50%", f.Text);
            Call(f, "BtnCheck_Click", null, EventArgs.Empty);
            Call(f, "listView1_Enter", lv1, EventArgs.Empty);
            Assert.Equal("50%", f.Text);
            var today = DateTime.Now.AddHours(-3).ToString("yyyyMMdd");
            // The day starts at 03:00. The record is that day, then the flag and key of each item
            // in list order, 0 when ticked and 1 when not; column 1 shows O or X.
            Assert.Equal(new[] { today, "0" + key, "120261201000000" },
                (string[])Get<datadetail>(f, "ddt_2").ary1[0]);
            Assert.Equal("O", lv1.Items[0].SubItems[1].Text);
            Assert.Equal("X", lv1.Items[1].SubItems[1].Text);
            f.Dispose();
        }

        [Fact]
        public void Recent_ListsFinishedTasksNewestFirst_PutsChosenNameInBox()
        {
            // History records lead with the finish stamp, and the last field, 45, is the elapsed
            // minutes.
            Put("History/todo.txt", Rec("メモ1", "20261201093000", "資料作成", "", "White", "60", "", "45")
                + Rec("メモ2", "20261202100000", "会議", "", "White", "30", "", "30"));
            var f = Start();
            var ddt1 = Get<datadetail>(f, "ddt1");
            var ddt2 = Get<datadetail>(f, "ddt2");
            var lv = Get<ListView>(f, "listViewTodo");
            var lv1 = Get<ListView>(f, "listView1");
            var ini = Get<ini>(f, "clsini");
            var tb = Get<TextBox>(f, "textBox1");
            var r = new Recent("", ref ddt1, ref ddt2, ref lv, ref lv1, ref ini, ref tb);
            r.Show();
            var list = Get<ListView>(r, "listView1");
            Assert.Equal(new[] { "会議", "資料作成" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));

            Get<TextBox>(r, "txtFilter").Text = "資料";
            var item = list.Items.Cast<ListViewItem>().Single();
            // The stamp is shown with date, time and weekday, and 45 minutes as 00:45.
            Assert.Equal("2026/12/01 09:30:00(火)", item.Text);
            Assert.Equal("00:45", item.SubItems[2].Text);
            Call(r, "listView1_SelectedIndexChanged", null, EventArgs.Empty);
            Assert.Equal("メモ1", Get<TextBox>(r, "txtMemo").Text);
            // BtnInput copies the chosen name into the main box, and Enter then adds it as a task.
            Call(r, "BtnInput_Click", null, EventArgs.Empty);
            Assert.Equal("資料作成", tb.Text);

            Call(f, "textBox1_KeyPress", tb, new KeyPressEventArgs('\r'));
            Assert.Contains("資料作成", Names(f));
            f.Dispose();
        }

        [Fact]
        public void Settings_StoreOptionsAndHours_StartTaskNextStart_ScheduleFollowsHours()
        {
            var f = Start();
            var ini = Get<ini>(f, "clsini");
            var ddtT = Get<datadetail>(f, "ddtT");
            var s = new FrmSchedule(ref ini, ref ddtT);
            var days = Get<CheckBox[]>(s, "chkDay");
            Get<CheckBox>(s, "chkTome").Checked = true;
            Call(s, "BtnOK_Click", null, EventArgs.Empty);
            // chkTome without a task name is not stored.
            Assert.Equal("", ini.get("chkTome"));

            Get<TextBox>(s, "txtTome").Text = "朝会";
            Get<CheckBox>(s, "chkMini").Checked = true;
            days[1].Checked = days[2].Checked = true;
            Get<TextBox[]>(s, "txtTo")[2].Text = "1800";
            // 1800 is not read as a time, so nothing is saved and ddtT stays empty.
            Call(s, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Empty(ddtT.ary0);

            Get<TextBox[]>(s, "txtTo")[2].Text = "18:00";
            Call(s, "BtnOK_Click", null, EventArgs.Empty);
            Assert.Equal("1", ini.get("chkTome"));
            Assert.Equal("1", ini.get("chkMini"));
            Assert.Equal("", ini.get("chkClose"));
            // One row for each ticked day, Monday and Tuesday.
            Assert.Equal(2, ddtT.ary0.Count);
            Stop(f);

            f = Start();
            // chkTome with 朝会 starts that task when the program starts.
            Assert.Equal(12, Field(f, "朝会", Const.start_4).Length);
            // Monday 17:00 with 8 working hours from 09:00: two more hours end Tuesday 11:00.
            var monday = new DateTime(2026, 12, 14, 17, 0, 0);
            // getdtm gives the end of the given number of working minutes counted from a start
            // time.
            Assert.Equal(monday.AddHours(18), Call(f, "getdtm", monday, 120));
            // Sunday is not ticked, so one hour from Sunday 17:00 ends at Monday 10:00, seven
            // hours before Monday 17:00.
            Assert.Equal(monday.AddHours(-7), Call(f, "getdtm", monday.AddDays(-1), 60));
            // At 17:30 Monday's 8 hours are used up: half an hour ends Tuesday 09:30.
            Assert.Equal(monday.AddHours(16.5), Call(f, "getdtm", monday.AddMinutes(30), 30));
            f.Dispose();
        }

        [Fact]
        public void Tray_CloseHidesToTray_IconRestoresAndRightClickQuits()
        {
            // chkClose=1 makes closing hide the window to the tray instead of quitting.
            Put("TodoAndNotTodo.ini", "chkClose=1\r\n");
            var f = Start();
            var icon = Get<NotifyIcon>(f, "notifyIcon1");
            f.Close();
            Assert.False(f.Visible);
            Assert.True(icon.Visible);
            Call(f, "notifyIcon1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(f.Visible);
            Assert.False(icon.Visible);
            // A right-click quits for real and saves the settings, formX among them.
            Call(f, "notifyIcon1_MouseUp", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
            Assert.True(f.IsDisposed);
            Assert.Contains("formX=", Read("TodoAndNotTodo.ini"));
        }

        [Fact]
        public void Close_MovesEveryCheckRecordOlderThan31DaysToHistory()
        {
            // Days 40, 35, 33 and 2 back. The three older than 31 days move to History in order,
            // behind a leading stamp, so the day is r[1].
            var days = new[] { 40, 35, 33, 2 }.Select(n => DateTime.Now.AddDays(-n).ToString("yyyyMMdd")).ToArray();
            Put("data/todo2_.txt", string.Concat(days.Select(d => Rec("", d, "0k"))));
            Stop(Start());
            Assert.Equal(new[] { days[3] }, new datadetail(Util.GetDataPath("todo2_.txt")).ary0.Cast<string>());
            ArrayList keys, rows, memos;
            Util.readFile(Util.GetHistoryPath("todo2_.txt"), out keys, out rows, out memos);
            Assert.Equal(days.Take(3), rows.Cast<string[]>().Select(r => r[1]));
        }

        [Fact]
        public void HelpPageAndAnalyzeProgramSitBesideTheExe()
        {
            Assert.True(File.Exists(Path.Combine(App, "TodoAndNotTodoHelp", "help.html")));
            Assert.True(File.Exists(Path.Combine(App, "TodoAnalyze.exe")));
        }
    }
}
