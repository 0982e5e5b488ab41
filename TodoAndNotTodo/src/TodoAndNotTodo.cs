using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace TodoAndNotTodo
{
	/// <summary>
	/// TodoAndNotTodo の概要の説明です。
	/// </summary>
	public class TodoAndNotTodo : System.Windows.Forms.Form
	{
		#region 

		/// <summary>
		/// Win32 entry points used only by ShowPrevProcess to find a window by title and bring it
		/// forward.
		/// </summary>
		[DllImport("USER32.DLL",CharSet=CharSet.Auto)]
		private static extern int ShowWindow(System.IntPtr hWnd,int nCmdShow);

		[DllImport("USER32.DLL",CharSet=CharSet.Auto)]
		private static extern bool SetForegroundWindow(System.IntPtr hWnd);

		[DllImport("user32.dll",CharSet=CharSet.Auto)]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		/// <summary>
		/// Returns true when another process with this process name exists. That process's window
		/// is found by its exact title and brought to the front with command 5. True is returned
		/// even when no window with that title is found.
		/// </summary>
		public static bool ShowPrevProcess()
		{
			//自分の情報を取得
			Process thisProc = Process.GetCurrentProcess();
			Process[] procs;

			//自分と同じ名前(拡張子を除く)のプロセスを取得
			procs = Process.GetProcessesByName(thisProc.ProcessName);
			// The current process is skipped by id, so a lone instance finds nothing and returns
			// false.
			int thisProcId = thisProc.Id;
			foreach (Process p in procs) {
				if (p.Id != thisProcId) {
					// The window is looked up by title alone, not from p, so any top-level window
					// with exactly this title is raised, whichever process owns it.
					IntPtr hWnd = FindWindow(null, thiswindowtitle);
					if( hWnd!=System.IntPtr.Zero ) {
						ShowWindow(hWnd,5);
						SetForegroundWindow(hWnd);
					}
					// Returns at the first other process found, so later matches are not examined.
					return true;
				}
			}
			return false;
		}

		#endregion 

		private const int SW_NORMAL = 1;	//表示して、最小化・最大化されていた場合
		/// <summary>
		/// ShowPrevProcess finds the other instance by this title, so the form text must equal it
		/// at startup.
		/// </summary>
		private const string thiswindowtitle = "TodoAndNotTodo Ver 1.7";	//タイトル
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.TextBox textBox1;
		/// <summary>
		/// Placeholder put into textBox1 by Form1_Load; textBox1_Enter clears the box only while it
		/// still holds exactly this text.
		/// </summary>
		private string defaultStr = "ここにTodoを入力してEnterキーを押して下さい。削除は選択してDeleteキーを押して下さい。";
		/// <summary>
		/// Index of the last selected listViewTodo row. The detail-dialog handlers use it to select
		/// the row again after sort() rebuilds the list.
		/// </summary>
		private int wich;
		private System.Windows.Forms.ListView listViewTodo;
		private System.Windows.Forms.ColumnHeader Todo;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.Button BtnRecent;
		private System.Windows.Forms.TextBox textFilter;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox textFilterNum;
		private datadetail ddt1;
		private datadetail ddt2;
		private datadetail ddt_2;
		/// <summary>
		/// Maps each checklist key to its string of O/X marks. setcheck rebuilds it and setView2
		/// shows it in column 1.
		/// </summary>
		private Hashtable ht_2 = new Hashtable();
		/// <summary>
		/// Maps each checklist key to its checked state on the current shifted day; setcheck fills
		/// it and setView2 applies it.
		/// </summary>
		private Hashtable ht_today = new Hashtable();
		/// <summary>
		/// Recurring entries from schedule.txt, copied into ddt1 by the constructor once per
		/// shifted day.
		/// </summary>
		private datadetail ddtS;
		/// <summary>
		/// Per-weekday working hours. getdtm reads them, and getdtdf passes them to Util.getdtdf.
		/// </summary>
		private datadetail ddtT;
		/// <summary>
		/// Settings read with get and getInt and written with set; they reach disk only through
		/// clsini.save in Form1_FormClosing.
		/// </summary>
		private ini clsini = new ini();
		/// <summary>
		/// Copy of the window title. It is restored when textBox1 gets focus and after a check
		/// update, because setP and listView1_Enter replace the title with a percentage.
		/// </summary>
		private string thistext = "";
		/// <summary>
		/// Created from recent.txt on the first Enter entry or F3, and saved on close only if it
		/// was created.
		/// </summary>
		private datadetail ddt_Recent;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button BtnHelp;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.Button BtnSchedule;
		private System.Windows.Forms.TextBox todotext;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.Button BtnCheck;
		private System.Windows.Forms.Button BtnChkNew;
		private System.Windows.Forms.TextBox todo2text;
		/// <summary>
		/// Set by colour, priority and estimate edits. textBox1_Enter then sorts ddt1 and redraws,
		/// so rows do not move while the user is still working in listViewTodo.
		/// </summary>
		private bool issort;
		private System.Windows.Forms.Button BtnAnalize;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label lblEND;
		/// <summary>
		/// Set by timeXtime whenever it draws a running row. timer1_Tick refreshes only while it is
		/// non-empty and passes it as the running row's stamp.
		/// </summary>
		private string currentdate = "";
		private System.Windows.Forms.Label lblSum;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.Label lblUP;
		private System.Windows.Forms.Label lblUD;
		private System.Windows.Forms.Label lblTU;
		private System.Windows.Forms.Label lblTD;
		private System.Windows.Forms.Label lblFinish;
		private System.Windows.Forms.Button BtnTime;
		/// <summary>
		/// Pinned finish text, kept in the settings under "lblEND"; empty means the finish is
		/// computed.
		/// </summary>
		private string lblENDstr = "";
		private bool isKeyON;	//CTRL+が押された時、このフラグが立つ
		private int state;	//CTRL+×が押された時のくり数値
		/// <summary>
		/// Last filter values applied. Starting them as a single space makes the first real filter
		/// text differ, so the first TextChanged rebuilds the list.
		/// </summary>
		private string beforeFilter = " ";
		private string beforeFilter2 = " ";
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private bool isclose = false;	//このフラグが立っている時は、close
		private string beforestr = "";	//Todoの変更検知
		private int beforeInt = -1;	//Todoの変更検知
		private string before = "";	//時刻更新検知
		/// <summary>
		/// Starts as the title, which is non-empty, so setP(false) computes nothing until setView2
		/// clears it.
		/// </summary>
		private string percent = thiswindowtitle;	//達成率

		public TodoAndNotTodo()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			this.Text = thiswindowtitle;
			thistext = this.Text;

			// Import folder; each file in it becomes a task further down.
			string pa = Util.GetAppPath("imp");
			ddt1 = new datadetail(Util.GetDataPath("todo.txt"));
			ddt2 = new datadetail(Util.GetDataPath("todo2.txt"));
			ddt_2 = new datadetail(Util.GetDataPath("todo2_.txt"));
			ddtS = new datadetail(Util.GetDataPath("schedule.txt"));

			ddtT = new datadetail(Util.GetDataPath("ddtt.txt"));

			// The day is taken three hours back, so work done before 03:00 still counts for the
			// previous day. The same shift is used in setcheck, Form1_Load and BtnCheck_Click.
			string dtm = DateTime.Now.AddHours(-3).ToString("yyyyMMdd");
			
			//日付終了処理
			//クリア
			string date = clsini.get("date2");
			// The pinned finish text survives restarts through the settings.
			lblENDstr = clsini.get("lblEND");
			bool issave = false;
			// Runs once per shifted day. Each schedule row whose field 1 starts with "1" and has
			// "1" at the position for the shifted day (DayOfWeek + 1, so Sunday is 1) is copied
			// into ddt1 as a White task.
			if(dtm!=date) {
				for(int i=0;i<ddtS.ary0.Count;i++) {
					string[] str_3 = (string[])ddtS.ary1[i];
					int youbi = (int)DateTime.Now.AddHours(-3).DayOfWeek+1;
					// youbi runs from 1 for Sunday to 7 for Saturday. Field 1 of a schedule row
					// therefore needs at least eight characters: an enable flag at position 0,
					// then one flag per weekday.
					if(str_3[1].Substring(0,1)=="1") {
						if(str_3[1].Substring(youbi,1)=="1") {
							// Schedule field 2 becomes the task name, field 3 the priority and
							// field 4 the estimate, with the colour White.
							string[] str1 = {str_3[2],str_3[3],"White",str_3[4]};
							ddt1.update(str1,"");
							issave = true;
						}
					}
				}
				// The shifted day is recorded even if no row matched, so a restart later the same
				// day copies nothing again.
				clsini.set("date2",dtm);
			}

			//初期入力取り込み
			if(clsini.get("chkTome").Length>0) {
				//実行中の作業を先に終了させる
				PreEnd();

				// An existing task with that name is finished with isctrl false. Its record goes
				// to history and it is deleted, so it comes back with no elapsed time.
				if(ddt1.ary0.Contains(clsini.get("txtTome"))) {
					//処理が終わらないままだったら強制終了する
					finish(clsini.get("txtTome"),false);
				}

				string[] str = {clsini.get("txtTome"),"","White"};
				ddt1.update(str,"");
				// dtm is reused here for the unshifted current time, which becomes the start
				// stamp.
				dtm = DateTime.Now.ToString("yyyyMMddHHmm");
				ddt1.set(str[0],Const.start_4,dtm);

				ddt1.sort();
			}

			//取り込みファイルを展開する
			string[] paf = System.IO.Directory.GetFiles(pa);
			foreach(string s in paf) {
				try {
					// Each import file is read as Shift_JIS. Its first CRLF line is the task name,
					// and every later line, ended again with CRLF, goes into the memo.
					using(System.IO.StreamReader sr=new System.IO.StreamReader(s,System.Text.Encoding.GetEncoding("Shift_Jis"))) {
						string str = sr.ReadToEnd();
						// An empty file adds no task but is still deleted below.
						if(str.Length>0) {
							string [] seps = new string[]{"\r\n"};
							string[] strs = str.Split(seps,StringSplitOptions.None);
							string memo = "";
							for(int i=1;i<strs.Length;i++) {
								memo += strs[i]+"\r\n";
							}
							if(strs[0].Length==0) {
								strs[0] = "No Title";
							}
							// Six fields: name, empty priority, White, estimate 0, empty start
							// stamp and elapsed 0.
							string[] str1 = {strs[0],"","White","0","","0"};
							ddt1.update(str1,memo);
							issave = true;
						}
					}
					// The file is deleted only after it has been read. If reading or deleting
					// throws, a message names the file and the file stays, so it is imported again
					// on the next launch.
					System.IO.File.Delete(s);
				} catch(Exception) {
					System.Windows.Forms.MessageBox.Show(System.IO.Path.GetFileName(s)+"の取り込みに失敗しました。");
				}
			}
			// ddt1 is sorted only when the schedule or an import added something.
			if(issave) {
				ddt1.sort();
			}

			// Ticks every second to drive the clock; timer1_Tick recomputes the schedule once a
			// minute.
			timer1.Interval = 1000;
			timer1.Enabled = true;
		}

		/// <summary>
		/// Stops every running timer in ddt1 and then removes the ★ from the first visible row. It
		/// is called before starting another task, so at most one task runs.
		/// </summary>
		public void PreEnd()
		{
			// Walks every task in ddt1, not just the visible rows, so a running task hidden by the
			// filter is stopped as well.
			for(int i=0;i<ddt1.ary1.Count;i++) {
				string dtm = ddt1.get_from_0_to_1(ddt1.ary0[i].ToString(),Const.start_4);
				if(dtm.Length>0) {
					timeend(ddt1.ary0[i].ToString(),dtm);
				}
			}
			for(int i=0;i<listViewTodo.Items.Count;i++) {
				// Column 4 is the start column, which timeXtime marks with ★ on a running row.
				string ist = listViewTodo.Items[i].SubItems[4].Text;
				if(ist.EndsWith("★")) {
					listViewTodo.Items[i].SubItems[4].Text = ist.Substring(0,ist.Length-1);
					break;
				}
			}
		}

		/// <summary>
		/// Shared shortcut handling. isKeyON makes the following KeyPress be swallowed, which keeps
		/// the beep or stray character from Ctrl+key out of the text. state 1 defers Ctrl+R to the
		/// KeyPress, which opens the history dialog.
		/// </summary>
		private void _keydown(object sender,System.Windows.Forms.KeyEventArgs e)
		{
			// state is reset on every key, so only the KeyPress right after Ctrl+Enter or Ctrl+R
			// sees 2 or 1. textBox1_KeyPress reads state 2.
			state = 0;
			if(e.Modifiers==Keys.Control) {
				if(e.KeyCode==Keys.Enter) {
					state = 2;
				} else if(e.KeyCode==Keys.R) {
					state = 1;
					isKeyON = true;
				} else if(e.KeyCode==Keys.W) {
					// With chkClose set, Close only hides the window to the tray.
					Close();
					isKeyON = true;
				} else if(e.KeyCode==Keys.F) {
					if(sender==textFilter) {
						textFilterNum.Select();
					} else {
						textFilter.Select();
					}
					isKeyON = true;
				} else if(e.KeyCode==Keys.C||e.KeyCode==Keys.X||e.KeyCode==Keys.V) {
					isKeyON = false;
				}
			} else {
				// F5 redraws from ddt1 in its current order without calling ddt1.sort.
				if(e.KeyCode==Keys.F5) {
					sort();
					isKeyON = true;
				}
			}
		}
		private void _keyPress(object sender,KeyPressEventArgs e)
		{
			if(isKeyON) {
				isKeyON = false;
				e.Handled = true;
			}
			// The history dialog is opened from KeyPress rather than KeyDown, so the swallowed
			// character cannot land in the text after the dialog closes.
			if(state==1) {
				state = 0;
				BtnRecent_Click(null,null);
			}
		}

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード 

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.ListViewGroup listViewGroup3 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
			System.Windows.Forms.ListViewGroup listViewGroup4 = new System.Windows.Forms.ListViewGroup("ListViewGroup", System.Windows.Forms.HorizontalAlignment.Left);
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TodoAndNotTodo));
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.listViewTodo = new System.Windows.Forms.ListView();
			this.Todo = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.BtnRecent = new System.Windows.Forms.Button();
			this.textFilter = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textFilterNum = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.BtnHelp = new System.Windows.Forms.Button();
			this.BtnSchedule = new System.Windows.Forms.Button();
			this.todotext = new System.Windows.Forms.TextBox();
			this.BtnCheck = new System.Windows.Forms.Button();
			this.BtnChkNew = new System.Windows.Forms.Button();
			this.todo2text = new System.Windows.Forms.TextBox();
			this.BtnAnalize = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lblEND = new System.Windows.Forms.Label();
			this.lblSum = new System.Windows.Forms.Label();
			this.lblStart = new System.Windows.Forms.Label();
			this.lblUP = new System.Windows.Forms.Label();
			this.lblUD = new System.Windows.Forms.Label();
			this.lblTU = new System.Windows.Forms.Label();
			this.lblTD = new System.Windows.Forms.Label();
			this.lblFinish = new System.Windows.Forms.Label();
			this.BtnTime = new System.Windows.Forms.Button();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader8});
			this.listView1.FullRowSelect = true;
			listViewGroup3.Header = "ListViewGroup";
			listViewGroup3.Name = "listViewGroup1";
			listViewGroup4.Header = "ListViewGroup";
			listViewGroup4.Name = "listViewGroup2";
			this.listView1.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup3,
            listViewGroup4});
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.listView1.Location = new System.Drawing.Point(1, 205);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(538, 148);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.Leave += new System.EventHandler(this.listView1_Leave);
			this.listView1.Enter += new System.EventHandler(this.listView1_Enter);
			this.listView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDown);
			this.listView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listView1_KeyPress);
			this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Todo/NotTodo";
			this.columnHeader1.Width = 241;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "チェック記録";
			this.columnHeader3.Width = 122;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "チェック記録";
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(43, 181);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(496, 19);
			this.textBox1.TabIndex = 2;
			this.textBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textBox1_KeyDown);
			this.textBox1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox1_KeyPress);
			this.textBox1.Enter += new System.EventHandler(this.textBox1_Enter);
			// 
			// listViewTodo
			// 
			this.listViewTodo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Todo,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7});
			this.listViewTodo.FullRowSelect = true;
			this.listViewTodo.ImeMode = System.Windows.Forms.ImeMode.Disable;
			this.listViewTodo.Location = new System.Drawing.Point(1, 18);
			this.listViewTodo.Name = "listViewTodo";
			this.listViewTodo.Size = new System.Drawing.Size(538, 134);
			this.listViewTodo.TabIndex = 13;
			this.listViewTodo.UseCompatibleStateImageBehavior = false;
			this.listViewTodo.View = System.Windows.Forms.View.Details;
			this.listViewTodo.SelectedIndexChanged += new System.EventHandler(this.listViewTodo_SelectedIndexChanged);
			this.listViewTodo.DoubleClick += new System.EventHandler(this.listViewTodo_DoubleClick);
			this.listViewTodo.Leave += new System.EventHandler(this.listViewTodo_Leave);
			this.listViewTodo.Enter += new System.EventHandler(this.listViewTodo_Enter);
			this.listViewTodo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.listViewTodo_KeyPress);
			this.listViewTodo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewTodo_KeyDown);
			// 
			// Todo
			// 
			this.Todo.Text = "Todo";
			this.Todo.Width = 168;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "優先度";
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "作業時間";
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "経過時間";
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "開始時間";
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "終了予定";
			// 
			// BtnRecent
			// 
			this.BtnRecent.Location = new System.Drawing.Point(411, 360);
			this.BtnRecent.Name = "BtnRecent";
			this.BtnRecent.Size = new System.Drawing.Size(61, 23);
			this.BtnRecent.TabIndex = 19;
			this.BtnRecent.Text = "履歴";
			this.BtnRecent.UseVisualStyleBackColor = true;
			this.BtnRecent.Click += new System.EventHandler(this.BtnRecent_Click);
			// 
			// textFilter
			// 
			this.textFilter.Location = new System.Drawing.Point(43, 156);
			this.textFilter.Name = "textFilter";
			this.textFilter.Size = new System.Drawing.Size(335, 19);
			this.textFilter.TabIndex = 5;
			this.textFilter.Text = "Filter";
			this.textFilter.TextChanged += new System.EventHandler(this.textFilter_TextChanged);
			this.textFilter.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textFilterNum_KeyDown);
			this.textFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textFilterNum_KeyPress);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(-1, 159);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 12);
			this.label1.TabIndex = 6;
			this.label1.Text = "フィルタ";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(384, 159);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(74, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "優先度フィルタ";
			// 
			// textFilterNum
			// 
			this.textFilterNum.Location = new System.Drawing.Point(464, 156);
			this.textFilterNum.Name = "textFilterNum";
			this.textFilterNum.Size = new System.Drawing.Size(75, 19);
			this.textFilterNum.TabIndex = 8;
			this.textFilterNum.TextChanged += new System.EventHandler(this.textFilter_TextChanged);
			this.textFilterNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textFilterNum_KeyDown);
			this.textFilterNum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textFilterNum_KeyPress);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(-1, 184);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(29, 12);
			this.label3.TabIndex = 9;
			this.label3.Text = "入力";
			// 
			// BtnHelp
			// 
			this.BtnHelp.Location = new System.Drawing.Point(276, 360);
			this.BtnHelp.Name = "BtnHelp";
			this.BtnHelp.Size = new System.Drawing.Size(61, 23);
			this.BtnHelp.TabIndex = 17;
			this.BtnHelp.Text = "ヘルプ";
			this.BtnHelp.UseVisualStyleBackColor = true;
			this.BtnHelp.Click += new System.EventHandler(this.BtnHelp_Click);
			// 
			// BtnSchedule
			// 
			this.BtnSchedule.Location = new System.Drawing.Point(343, 360);
			this.BtnSchedule.Name = "BtnSchedule";
			this.BtnSchedule.Size = new System.Drawing.Size(61, 23);
			this.BtnSchedule.TabIndex = 18;
			this.BtnSchedule.Text = "設定";
			this.BtnSchedule.UseVisualStyleBackColor = true;
			this.BtnSchedule.Click += new System.EventHandler(this.BtnSchedule_Click);
			// 
			// todotext
			// 
			this.todotext.Location = new System.Drawing.Point(1, 206);
			this.todotext.Multiline = true;
			this.todotext.Name = "todotext";
			this.todotext.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.todotext.Size = new System.Drawing.Size(10, 10);
			this.todotext.TabIndex = 12;
			this.todotext.Visible = false;
			this.todotext.Leave += new System.EventHandler(this.todotext_Leave);
			this.todotext.KeyDown += new System.Windows.Forms.KeyEventHandler(this.todotext_KeyDown);
			// 
			// BtnCheck
			// 
			this.BtnCheck.Location = new System.Drawing.Point(1, 360);
			this.BtnCheck.Name = "BtnCheck";
			this.BtnCheck.Size = new System.Drawing.Size(75, 23);
			this.BtnCheck.TabIndex = 14;
			this.BtnCheck.Text = "チェック更新";
			this.BtnCheck.UseVisualStyleBackColor = true;
			this.BtnCheck.Click += new System.EventHandler(this.BtnCheck_Click);
			// 
			// BtnChkNew
			// 
			this.BtnChkNew.Location = new System.Drawing.Point(82, 360);
			this.BtnChkNew.Name = "BtnChkNew";
			this.BtnChkNew.Size = new System.Drawing.Size(121, 23);
			this.BtnChkNew.TabIndex = 15;
			this.BtnChkNew.Text = "Todo/NotTodo追加";
			this.BtnChkNew.UseVisualStyleBackColor = true;
			this.BtnChkNew.Click += new System.EventHandler(this.BtnChkNew_Click);
			// 
			// todo2text
			// 
			this.todo2text.Location = new System.Drawing.Point(1, 18);
			this.todo2text.Multiline = true;
			this.todo2text.Name = "todo2text";
			this.todo2text.Size = new System.Drawing.Size(10, 10);
			this.todo2text.TabIndex = 15;
			this.todo2text.Visible = false;
			// 
			// BtnAnalize
			// 
			this.BtnAnalize.Location = new System.Drawing.Point(209, 360);
			this.BtnAnalize.Name = "BtnAnalize";
			this.BtnAnalize.Size = new System.Drawing.Size(61, 23);
			this.BtnAnalize.TabIndex = 16;
			this.BtnAnalize.Text = "分析";
			this.BtnAnalize.UseVisualStyleBackColor = true;
			this.BtnAnalize.Click += new System.EventHandler(this.BtnAnalize_Click);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(2, 1);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(35, 12);
			this.label4.TabIndex = 17;
			this.label4.Text = "時刻：";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lblEND
			// 
			this.lblEND.AutoSize = true;
			this.lblEND.Location = new System.Drawing.Point(122, 1);
			this.lblEND.Name = "lblEND";
			this.lblEND.Size = new System.Drawing.Size(59, 12);
			this.lblEND.TabIndex = 18;
			this.lblEND.Text = "終了予定：";
			this.lblEND.Click += new System.EventHandler(this.lblEND_Click);
			// 
			// lblSum
			// 
			this.lblSum.AutoSize = true;
			this.lblSum.Location = new System.Drawing.Point(213, 1);
			this.lblSum.Name = "lblSum";
			this.lblSum.Size = new System.Drawing.Size(71, 12);
			this.lblSum.TabIndex = 19;
			this.lblSum.Text = "全作業時間：";
			// 
			// lblStart
			// 
			this.lblStart.AutoSize = true;
			this.lblStart.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblStart.Location = new System.Drawing.Point(317, 1);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(29, 12);
			this.lblStart.TabIndex = 20;
			this.lblStart.Text = "開始";
			this.lblStart.Click += new System.EventHandler(this.lblStart_Click);
			// 
			// lblUP
			// 
			this.lblUP.AutoSize = true;
			this.lblUP.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblUP.Location = new System.Drawing.Point(352, 1);
			this.lblUP.Name = "lblUP";
			this.lblUP.Size = new System.Drawing.Size(35, 12);
			this.lblUP.TabIndex = 21;
			this.lblUP.Text = "優先+";
			this.lblUP.Click += new System.EventHandler(this.lblUP_Click);
			// 
			// lblUD
			// 
			this.lblUD.AutoSize = true;
			this.lblUD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblUD.Location = new System.Drawing.Point(393, 1);
			this.lblUD.Name = "lblUD";
			this.lblUD.Size = new System.Drawing.Size(35, 12);
			this.lblUD.TabIndex = 22;
			this.lblUD.Text = "優先-";
			this.lblUD.Click += new System.EventHandler(this.lblUD_Click);
			// 
			// lblTU
			// 
			this.lblTU.AutoSize = true;
			this.lblTU.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblTU.Location = new System.Drawing.Point(434, 1);
			this.lblTU.Name = "lblTU";
			this.lblTU.Size = new System.Drawing.Size(35, 12);
			this.lblTU.TabIndex = 23;
			this.lblTU.Text = "時間+";
			this.lblTU.Click += new System.EventHandler(this.lblTU_Click);
			// 
			// lblTD
			// 
			this.lblTD.AutoSize = true;
			this.lblTD.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblTD.Location = new System.Drawing.Point(476, 1);
			this.lblTD.Name = "lblTD";
			this.lblTD.Size = new System.Drawing.Size(35, 12);
			this.lblTD.TabIndex = 24;
			this.lblTD.Text = "時間-";
			this.lblTD.Click += new System.EventHandler(this.lblTD_Click);
			// 
			// lblFinish
			// 
			this.lblFinish.AutoSize = true;
			this.lblFinish.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
			this.lblFinish.Location = new System.Drawing.Point(517, 1);
			this.lblFinish.Name = "lblFinish";
			this.lblFinish.Size = new System.Drawing.Size(17, 12);
			this.lblFinish.TabIndex = 25;
			this.lblFinish.Text = "消";
			this.lblFinish.Click += new System.EventHandler(this.lblFinish_Click);
			// 
			// BtnTime
			// 
			this.BtnTime.Location = new System.Drawing.Point(478, 360);
			this.BtnTime.Name = "BtnTime";
			this.BtnTime.Size = new System.Drawing.Size(61, 23);
			this.BtnTime.TabIndex = 20;
			this.BtnTime.Text = "時間";
			this.BtnTime.UseVisualStyleBackColor = true;
			this.BtnTime.Visible = false;
			this.BtnTime.Click += new System.EventHandler(this.BtnTime_Click);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "TodoAndNotTodo";
			this.notifyIcon1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseUp);
			// 
			// TodoAndNotTodo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(551, 384);
			this.Controls.Add(this.BtnTime);
			this.Controls.Add(this.lblFinish);
			this.Controls.Add(this.lblTD);
			this.Controls.Add(this.lblTU);
			this.Controls.Add(this.lblUD);
			this.Controls.Add(this.lblUP);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.lblSum);
			this.Controls.Add(this.lblEND);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.BtnAnalize);
			this.Controls.Add(this.todo2text);
			this.Controls.Add(this.BtnChkNew);
			this.Controls.Add(this.BtnCheck);
			this.Controls.Add(this.todotext);
			this.Controls.Add(this.BtnSchedule);
			this.Controls.Add(this.BtnHelp);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textFilterNum);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.textFilter);
			this.Controls.Add(this.BtnRecent);
			this.Controls.Add(this.listViewTodo);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.listView1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TodoAndNotTodo";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "TodoAndNotTodo Ver 1.7";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.Activated += new System.EventHandler(this.TodoAndNotTodo_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Resize += new System.EventHandler(this.TodoAndNotTodo_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void textBox1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Plain Enter arrives here as '\r'.
			if(e.KeyChar=='\r'||e.KeyChar=='\n') {
				string str = textBox1.Text.Trim();
				if(str.Length==0) {
					return;
				}
				// Full-width spaces are turned into ASCII spaces, so the word trimming below also
				// sees them.
				str = str.Replace('　',' ');
				// A name already in ddt1 is neither added nor counted again; the box is still cut
				// back to its last word below.
				if(ddt1.get_0(str)==-1) {
					string[] str1 = {str,"","White"};
					ddt1.update(str1,"");

					if(ddt_Recent==null) {
						ddt_Recent = new datadetail(Util.GetDataPath("recent.txt"));
					}
					// recent.txt counts how often each name was entered, keyed by the name. The
					// file is loaded on first use only.
					int cnt = ddt_Recent.get_0(str);
					if(cnt==-1) {
						cnt=0;
					} else {
						// Field 1 of a recent record is the entry count.
						cnt = int.Parse(ddt_Recent.get_from_0_to_1(str,1));
					}
					cnt++;
					// Recent record: name, new count, and the unshifted date of this entry.
					string[] str_r = new string[]{str,cnt.ToString(),DateTime.Now.ToString("yyyyMMdd")};
					ddt_Recent.update(str_r,"");

					// ddt1.sort reorders the store, and sort() then redraws the list from that new
					// order.
					ddt1.sort();
					sort();
					// Ctrl+Enter (KeyChar '\n', or state 2 where it comes as '\r') starts the new task at
					// once, with the filter cleared for a moment so the row can be found, and then restored.
					if(e.KeyChar=='\n'||state==2) {
						state = 0;
						string oldFilter = textFilter.Text;
						if(oldFilter.Length>0) {
							textFilter.Text = "";
						}
						sort();
						for(int i=0;i<listViewTodo.Items.Count;i++) {
							if(listViewTodo.Items[i].Text==str) {
								listViewTodo.Items[i].Selected = true;
								listViewTodo.Items[i].Focused = true;
								lblStart_Click(null,null);
								break;
							}
						}
						if(oldFilter.Length>0) {
							textFilter.Text = oldFilter;
							sort();
						}
					}
				}

				// After entry only the last word is removed. For example, "a b c" leaves "a b "
				// with the caret after it, so related tasks can be typed in a row.
				int idx = str.LastIndexOf(' ');
				if(idx>0) {
					textBox1.Text = str.Substring(0,idx)+" ";
					textBox1.Select(idx+1,idx+1);
				} else {
					textBox1.Text = "";
				}
				
				e.Handled = true;
			}
			// Esc is swallowed here; textBox1_KeyDown does the actual Esc handling.
			if(e.KeyChar==27) {//esc

				e.Handled = true;
			}
			// _keyPress runs last, so it can still swallow a Ctrl key's character or open the
			// history.
			_keyPress(sender,e);
		}

		private void Form1_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// With chkClose set, closing only hides the window to the tray. A right-click on the
			// tray icon sets isclose, and a Windows shutdown also closes for real.
			if(!isclose&&e.CloseReason!=CloseReason.WindowsShutDown) {
				if(clsini.get("chkClose").Length>0) {
					this.Visible = false;
					notifyIcon1.Visible = true;
					e.Cancel = true;
					return;
				}
			}
			// With chkTime set, running timers are stopped on close, so their minutes are added to
			// field 5 before the save.
			if(clsini.get("chkTime").Length>0) {
				PreEnd();
			}
			if(todotext.Visible) {
				textBox1.Select();
			}
			DialogResult result;
			// A white BtnCheck means checks were changed but not recorded today.
			if(this.BtnCheck.BackColor==Color.White) {
				result = MessageBox.Show("チェックを更新しますか？","メッセージ",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				
				if(result==DialogResult.Yes) {
					//処理
					BtnCheck_Click(null,null);
				}
			}
			//終了処理
			clsini.set("formXX",this.Location.X);
			clsini.set("formYY",this.Location.Y);
			clsini.set("formX",this.Width);
			clsini.set("formY",this.Height);
			clsini.set("txtFilter",textFilter.Text);
			clsini.set("textFilterNum",textFilterNum.Text);
			clsini.set("TodoColumns0",listViewTodo.Columns[0].Width);
			clsini.set("TodoColumns1",listViewTodo.Columns[1].Width);
			clsini.set("TodoColumns2",listViewTodo.Columns[2].Width);
			clsini.set("TodoColumns3",listViewTodo.Columns[3].Width);
			clsini.set("TodoColumns4",listViewTodo.Columns[4].Width);
			clsini.set("TodoColumns5",listViewTodo.Columns[5].Width);
			clsini.set("TodoColumns_0",listView1.Columns[0].Width);
			clsini.set("TodoColumns_1",listView1.Columns[1].Width);
			clsini.set("lblEND",lblENDstr);

			//todo2_の保存 使われないデータはhistoryに保存して削除する
			string dtm;
			// Check records more than 31 days old are appended to history and removed. Keys are
			// yyyyMMdd, so comparing the strings orders them by date.
			int days = 31;
			for(int i=0;i<ddt_2.ary0.Count;i++) {
				string key = ddt_2.ary0[i].ToString();
				string dt2 = DateTime.Now.AddDays(-days).ToString("yyyyMMdd");
				if(key.CompareTo(dt2) < 0) {
					string[] aryy;
					ddt_2.get(key,out aryy,out dtm);
					Util.AppendFile(Util.GetHistoryPath("todo2_.txt"),aryy,dtm);
					// i is stepped back after each delete, so the key that moves into this index
					// is checked too. This holds as long as delete removes the key from ary0.
					ddt_2.delete(key);
					i--;
				}
			}

			// Everything is saved only here, on a real close.
			ddt1.save();
			ddt2.save();
			ddt_2.save();
			ddtS.save();
			ddtT.save();
			clsini.save();
			if(ddt_Recent!=null) {
				ddt_Recent.save();
			}
		}

		/// <summary>
		/// Restores the saved layout and draws both lists, and leaves the edit labels hidden until
		/// the task list has focus.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
			// Column 2 holds the checklist key and is hidden with width 0.
			listView1.Columns[2].Width = 0;
			listView1.Columns[1].Width  = listView1.Width - (listView1.Columns[0].Width)-5;
			textFilter.Text = clsini.get("txtFilter");
			textFilterNum.Text = clsini.get("textFilterNum");
			textBox1.Text = defaultStr;
			int w = clsini.getInt("formX",0);
			int h = clsini.getInt("formY",0);
			int x = clsini.getInt("formXX",0);
			int y = clsini.getInt("formYY",0);
			// Saved bounds are used only when width and height are positive and the corner is no
			// more than 9 pixels past the left or top edge; otherwise the designer position stays.
			if(w>0&&h>0&&x>-10&&y>-10) {
				this.SetBounds(x,y,w,h);
			}
			listViewTodo.Columns[0].Width = clsini.getInt("TodoColumns0",100);
			listViewTodo.Columns[1].Width = clsini.getInt("TodoColumns1",70);
			listViewTodo.Columns[2].Width = clsini.getInt("TodoColumns2",70);
			listViewTodo.Columns[3].Width = clsini.getInt("TodoColumns3",70);
			listViewTodo.Columns[4].Width = clsini.getInt("TodoColumns4",70);
			listViewTodo.Columns[5].Width = clsini.getInt("TodoColumns5",70);
			listView1.Columns[0].Width = clsini.getInt("TodoColumns_0",300);
			listView1.Columns[1].Width = clsini.getInt("TodoColumns_1",150);

			// The hidden memo boxes are sized to sit over the lists they belong to.
			todotext.Height = listView1.Height;
			todotext.Width = listView1.Width;
			todo2text.Height = listViewTodo.Height;
			todo2text.Width = listViewTodo.Width;

			// setcheck must run first, because setView2 reads ht_today and ht_2.
			setcheck();
			setView2();
			// This runs after setView2, since setting Checked there raises ItemChecked, and
			// setP(true) turns BtnCheck white. The colour is reset here: dark when checklist items
			// exist but the shifted day has no record yet.
			if(ddt2.ary0.Count>0) {
				if(ddt_2.get_0(DateTime.Now.AddHours(-3).ToString("yyyyMMdd"))==-1) {
					BtnCheck.BackColor = SystemColors.ControlDark;
				} else {
					BtnCheck.BackColor = SystemColors.Control;
				}
			} else {
				BtnCheck.BackColor = SystemColors.Control;
			}

			// setP(true) may have put a percentage in the title during setView2, so the title is
			// restored.
			this.Text = thistext;

			lblUP.Visible = false;
			lblUD.Visible = false;
			lblTD.Visible = false;
			lblTU.Visible = false;
			lblStart.Visible = false;
			lblFinish.Visible = false;
		}
		
		private void Form1_Shown(object sender, System.EventArgs e)
		{
			// Focus goes to the input box only when there is at least one task.
			if(ddt1.ary0.Count>0) {
				textBox1.Select();
			}
		}

		private void textBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Up and Down move focus into the task list or the checklist and select the first row
			// if none is selected.
			if(e.KeyCode==Keys.Up) {
				if(listViewTodo.Items.Count>0) {
					listViewTodo.Select();
					if(listViewTodo.SelectedIndices.Count==0) {
						listViewTodo.Items[0].Selected = true;
					}
				}
			} else if(e.KeyCode==Keys.Down) {
				if(listView1.Items.Count>0) {
					listView1.Select();
					if(listView1.SelectedIndices.Count==0) {
						listView1.Items[0].Selected = true;
					}
				}
			} else if(e.KeyCode==Keys.Escape) {
				textBox1.Text = textBox1.Text.Trim();
				int idx = textBox1.Text.LastIndexOf(' ');
				if(idx>0) {
					textBox1.Text = textBox1.Text.Substring(0,idx)+" ";
					textBox1.Select(idx+1,idx+1);
				} else {
					if(textBox1.Text.Length>0) {
						textBox1.Text = "";
					} else {
						if(textFilter.Text.Length>0) {
							textFilter.Text = "";
						} else {
							Close();
						}
					}
				}
			} else if(e.KeyCode==Keys.F3) {
				// F3 offers name and count pairs from recent.txt in FrmList, which receives
				// textBox1 by reference.
				if(ddt_Recent==null) {
					ddt_Recent = new datadetail(Util.GetDataPath("recent.txt"));
				}
				ArrayList ary = new ArrayList();
				for(int i=0;i<ddt_Recent.ary0.Count;i++) {
					string[] w = new string[2];
					string[] x = (string[])ddt_Recent.ary1[i];
					w[0] = x[0];
					w[1] = x[1];
					ary.Add(w);
				}
				FrmList frmL = new FrmList(textBox1.Text,ary,ref textBox1);
				frmL.ShowDialog();
				frmL.Dispose();
				textBox1.Select();
			}
			
			_keydown(sender,e);
		}

		private void listViewTodo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// F2 moves focus to the memo box with the caret at its end.
			if(e.KeyCode==Keys.F2) {
				if(listViewTodo.SelectedItems.Count>0) {
					todotext.Select();
					todotext.Select(todotext.Text.Length,0);
				}
			}
			if(e.KeyCode==Keys.Delete) {//deleteキーが押された場合
				// Delete finishes the selected task. Ctrl+Delete logs it, keeps it and opens the
				// detail dialog.
				finish(e.Modifiers==Keys.Control);
			} else if(e.KeyCode==Keys.Escape) {
				textBox1.Select();
			} else if(e.KeyCode==Keys.Space) {//スペースがおされた場合
				if(listViewTodo.SelectedItems.Count>0) {
					if(listViewTodo.SelectedItems[0].SubItems.Count>1) {
						string bg = "";
						// Space cycles the colour DarkGray, White, LightGray, back to DarkGray;
						// any other colour goes to DarkGray. Only White rows are chained by
						// timetime_calc_loop.
						if(listViewTodo.SelectedItems[0].BackColor==Color.DarkGray) {
							bg = "White";
						} else if(listViewTodo.SelectedItems[0].BackColor==Color.White) {
							bg = "LightGray";
						} else {
							bg = "DarkGray";
						}
						ddt1.set(listViewTodo.SelectedItems[0].Text,2,bg);
						setColor(listViewTodo.SelectedItems[0],bg);
						issort = true;
					}
				}
			} else if(e.KeyCode==Keys.S) {
				// Ctrl+S starts or stops the selected task, like clicking lblStart.
				if(e.Modifiers==Keys.Control) {
					lblStart_Click(null,null);
				}
			} else if(e.KeyCode==Keys.Right) {
				if(listViewTodo.SelectedItems.Count>0) {
					if(e.Control) {
						lblTU_Click(null,null);
					} else {
						lblUP_Click(null,null);
					}
				}
				issort = true;
			} else if(e.KeyCode==Keys.Left) {
				if(listViewTodo.SelectedItems.Count>0) {
					if(e.Control) {
						lblTD_Click(null,null);
					} else {
						lblUD_Click(null,null);
					}
					issort = true;
				}
			}
			
			_keydown(sender,e);
		}

		private void listViewTodo_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r' && listViewTodo.SelectedItems.Count>0) {
				Detail detailDialog = new Detail(ref listViewTodo,ref ddt1,ref ddtT,true);
				detailDialog.ShowDialog();
				detailDialog.Dispose();
				// sort() only redraws. ddt1 keeps its order, so wich still points to a row at the
				// same position.
				sort();

				listViewTodo.Select();
				// wich is the index selected before the dialog; the rebuilt list may have fewer rows
				// when the edited task no longer passes the filter.
				if(wich<listViewTodo.Items.Count) {
					listViewTodo.Items[wich].Selected = true;
					listViewTodo.Items[wich].Focused = true;
					listViewTodo.Items[wich].EnsureVisible();
				}
				e.Handled = true;
			}
			if(e.KeyChar==27) {//esc
				
				e.Handled = true;
			}
			_keyPress(sender,e);
		}

		private void textBox1_Enter(object sender, System.EventArgs e)
		{
			// Focus on the input box restores the title, hides the memo box, clears the
			// placeholder and applies any deferred sort.
			this.Text = thistext;
			if(todotext.Visible) {
				todotext.Visible = false;
			}
			if(textBox1.Text==defaultStr) {
				textBox1.Text = "";
			}
			if(issort) {
				ddt1.sort();
				sort();
				issort = false;
			}
			listView1.Refresh();
		}

		private void listViewTodo_DoubleClick(object sender, System.EventArgs e)
		{
			Detail detailDialog = new Detail(ref listViewTodo,ref ddt1,ref ddtT,true);
			detailDialog.ShowDialog();
			detailDialog.Dispose();
			sort();

			listViewTodo.Select();
			if(wich<listViewTodo.Items.Count) {
				listViewTodo.Items[wich].Selected = true;
				listViewTodo.Items[wich].Focused = true;
				listViewTodo.Items[wich].EnsureVisible();
			}
		}

		private void listView1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar=='\r') {
				// The last argument tells Detail2 whether a checklist row is selected.
				Detail2 detailDialog = new Detail2(ref listView1,ref ddt2,ref clsini,listView1.SelectedItems.Count>0);
				detailDialog.ShowDialog();
				detailDialog.Dispose();
				textBox1.Select();
				e.Handled = true;
			}
			if(e.KeyChar==27) {//esc

				e.Handled = true;
			}
			_keyPress(sender,e);
		}

		private void BtnRecent_Click(object sender, System.EventArgs e)
		{
			// The dialog gets the current input text and the shared stores, lists and settings by
			// reference.
			Recent recentDialog = new Recent(textBox1.Text,ref ddt1,ref ddt2,ref listViewTodo,ref listView1,ref clsini,ref textBox1);
			recentDialog.ShowDialog();
			recentDialog.Dispose();
			textBox1.Select();
		}
	
		/// <summary>
		/// Stops a running timer for key. The minutes counted by getdtdf since the start stamp are
		/// added to the stored elapsed field 5, and the start stamp in field 4 is cleared. A total
		/// of zero or less is stored as an empty string, not as "0".
		/// </summary>
		private int timeend(string key,string str)
		{
			// The stamp must be exactly yyyyMMddHHmm; ParseExact throws on anything else. The null
			// provider means the current culture.
			DateTime mE = DateTime.ParseExact(str,"yyyyMMddHHmm",null);
			TimeSpan fromtime = getdtdf(mE);
			int keika = 0;
			try {
				// An empty or non-numeric elapsed value counts as 0.
				keika = int.Parse(ddt1.get_from_0_to_1(key,5));
			} catch(Exception) {
			}
			// Only the Days, Hours and Minutes parts are used, so seconds are dropped. For
			// example, 1 day 2 h 5 min gives 1440 + 120 + 5 = 1565.
			keika += fromtime.Minutes+fromtime.Hours*60+fromtime.Days*60*24;
			ddt1.set(key,Const.start_4,"");
			if(keika>0) {
				ddt1.set(key,5,keika.ToString());
			} else {
				ddt1.set(key,5,"");
			}
			// The returned total lets lblStart_Click redraw the row without reading the store
			// again.
			return keika;
		}

		/// <summary>
		/// Span since dtm as computed by Util.getdtdf with the ddtT rows; timeend, timeXtime and
		/// finish all measure elapsed time through it.
		/// </summary>
		public TimeSpan getdtdf(DateTime dtm)
		{
			return Util.getdtdf(dtm,ddtT.ary1);
		}

		/// <summary>
		/// Fills the start and elapsed columns of one row. A stamp of 12 or more characters means
		/// the task is running: the start column shows HH:mm plus the ★ marker, and the elapsed
		/// time includes the minutes since the stamp. currentdate keeps that stamp for the timer.
		/// </summary>
		private void timeXtime(string datestr,string strKeikaJikan,ListViewItem li)
		{
			// A full 12-character stamp means the task is running.
			if(datestr.Length>11) {
				currentdate = datestr;
				DateTime newDate = DateTime.ParseExact(datestr,"yyyyMMddHHmm",null);
				// Characters 8 to 11 are HHmm, so a stamp ending in 0930 shows as 09:30.
				datestr = datestr.Substring(8,2)+":"+datestr.Substring(10,2);
				li.SubItems[4].Text = datestr+"★";

				int keika = 0;
				try {
					// An empty or non-numeric elapsed value counts as 0 minutes.
					keika = int.Parse(strKeikaJikan);
				} catch(Exception) {
				}
				TimeSpan fromtime = getdtdf(newDate);
				keika += fromtime.Minutes+fromtime.Hours*60+fromtime.Days*60*24;

				if(keika>0) {
					li.SubItems[3].Text = Util.getTimeStr(keika.ToString());
				} else {
					li.SubItems[3].Text = "";
				}
			} else {
				li.SubItems[4].Text = datestr;
				// Only the literal "0" is blanked; any other value, an empty one included, goes to
				// Util.getTimeStr.
				if(strKeikaJikan!="0") {
					li.SubItems[3].Text = Util.getTimeStr(strKeikaJikan);
				} else {
					li.SubItems[3].Text = "";
				}
			}
		}

		private string gettimeshow(string str,DateTime dtm)
		{
			// A time on day str shows as HH:mm, and any other day as MM/dd HH:mm, so projections
			// past midnight show their date.
			if(dtm.ToString("yyyyMMdd").Equals(str)) {
				return dtm.ToString("HH:mm");
			} else {
				return dtm.ToString("MM/dd HH:mm");
			}
		}

		/// <summary>
		/// Projects the moment that min minutes of work end. With no rows in ddtT this is plain
		/// clock time, e.g. 10:00 plus 90 becomes 11:30. Otherwise work only counts inside each
		/// weekday's matching row, and the remainder carries into following days.
		/// </summary>
		public DateTime getdtm(DateTime dtm,int min)
		{
			if(ddtT.ary0.Count==0) {//休日規制がない場合
				dtm = dtm.AddMinutes(min);
				return dtm;
			}
			//休日規制がある場合
			for(int ii=0;ii<1000;ii++) {
				foreach(string[] str in ddtT.ary1) {
					// The weekday name comes from the current culture and must equal str[3]
					// exactly. A weekday with no matching row gets no work time and is skipped.
					if(dtm.ToString("dddd").Equals(str[3])) {
						//当日の休日分を計算する
						int tuihi = int.Parse(str[6].Substring(0,2))*60+int.Parse(str[6].Substring(3,2));
						int idst = int.Parse(str[4].Substring(0,2))*60+int.Parse(str[4].Substring(3,2));
						int iddt = int.Parse(str[5].Substring(0,2))*60+int.Parse(str[5].Substring(3,2));
						// Before the day's start the time is moved forward to the start. Once the
						// day has begun, the minutes already gone since the start are taken off
						// the day's allowance. For example, a start of 09:00, 480 usable minutes
						// and a time of 10:30 leave 390.
						if(dtm.Hour*60+dtm.Minute<idst) {
							// The time moves to the start in two steps. With 07:40 and a start of
							// 09:00, adding hours gives 09:40 and adding minutes gives 09:00.
							dtm = dtm.AddHours(int.Parse(str[4].Substring(0,2))-dtm.Hour);
							dtm = dtm.AddMinutes(int.Parse(str[4].Substring(3,2))-dtm.Minute);
						} else {
							int k = dtm.Hour-int.Parse(str[4].Substring(0,2));
							int m = dtm.Minute-int.Parse(str[4].Substring(3,2));
							tuihi -= (k*60+m);
						}
						// Past the day's end, or with the day's working time used up, nothing is
						// booked today. The time is only moved to the next midnight, and the
						// weekday is matched again there.
						if(dtm.Hour*60+dtm.Minute<=iddt&&tuihi>=0) {
							// Work longer than the allowance uses all of it and carries the rest.
							// From 10:00 with 120 usable minutes and 200 of work, dtm becomes
							// 12:00 and 80 carry to the next day.
							if(min>tuihi) {
								dtm = dtm.AddMinutes(tuihi);
								min -= tuihi;
							} else {
								dtm = dtm.AddMinutes(min);
								// The for loop ends on ii and the foreach on break.
								ii = 1000;
								break;
							}
						}
					}
				}
				//日にちをめくる
				if(ii<1000) {
					// Moves to midnight of the next day; seconds are left as they were.
					dtm = dtm.AddDays(1);
					dtm = dtm.AddHours(-dtm.Hour);
					dtm = dtm.AddMinutes(-dtm.Minute);
				}
			}
			return dtm;
		}

		/// <summary>
		/// 時刻を計算
		/// </summary>
		private void timetime_calc_loop()
		{
			int startInt = -1;
			bool issta = false;
			DateTime timenow = DateTime.Now;
			string strnow = timenow.ToString("yyyyMMdd");
			int sumInt = 0;
			if(listViewTodo.Items.Count==0) {
				return;
			}
			// The first row whose start column ends with ★ is the running task, which anchors the
			// chain.
			for(int i=0;i<listViewTodo.Items.Count;i++) {
				if(listViewTodo.Items[i].SubItems[4].Text.EndsWith("★")) { 
					startInt = i;
					break;
				}
			}
			// With nothing running, row 0 anchors the chain whatever its colour.
			if(startInt==-1) {
				startInt = 0;
				issta = true;
			}
			if(startInt!=-1) {
				//日にちをストリングスで持つ
				string dtstr = ddt1.get_from_0_to_1(listViewTodo.Items[startInt].Text,Const.start_4);
				DateTime startdtm = DateTime.Now;
				// With nothing running, row 0 is shown as starting now, but its remaining time is
				// still chained from now.
				if(issta) {//実行中のものがない場合は現在時刻を開始値にする
					listViewTodo.Items[0].SubItems[4].Text = gettimeshow(strnow,startdtm);
				} else {
					if(dtstr.Length>0) {
						startdtm = DateTime.ParseExact(dtstr,"yyyyMMddHHmm",null);
					}
				}
				ListViewItem li = listViewTodo.Items[startInt];
				// The estimate and elapsed time are read back from the displayed text through
				// Util.getTimeInt.
				string jikan = li.SubItems[2].Text;
				string keika = li.SubItems[3].Text;
				// The anchor row counts toward the total whatever its colour; the other rows count
				// only when White.
				sumInt += Util.getTimeInt(jikan);
				int nokori = Util.getTimeInt(jikan)-Util.getTimeInt(keika);
				// When elapsed is over the estimate, the chain restarts from now with no remaining
				// time, so later rows are never projected into the past.
				if(nokori<0) {
					nokori = 0;
					startdtm = DateTime.Now;
				} else {
					// The time since the start stamp is added first. Then the remaining work is
					// projected from the present, not from the old stamp.
					TimeSpan dfdtm = DateTime.Now-startdtm;
					// Whole minutes since the start are added, so a start of 09:00 with the clock
					// at 09:47:30 gives 09:47.
					startdtm = startdtm.AddMinutes(dfdtm.Minutes+dfdtm.Hours*60+dfdtm.Days*60*24);
					startdtm = getdtm(startdtm,nokori);
				}
				// temp keeps the anchor's finish before later rows move startdtm on.
				DateTime temp = startdtm;
				for(int i=0;i<listViewTodo.Items.Count;i++) {
					li = listViewTodo.Items[i];
					if(startInt!=i) {
						jikan = li.SubItems[2].Text;
						keika = li.SubItems[3].Text;
						if(li.BackColor==Color.White) {
							sumInt += Util.getTimeInt(jikan);
							// Each White row starts where the one before ended. With no ddtT rows,
							// an anchor ending at 10:30 and a next row with a 45-minute estimate
							// and 15 minutes elapsed gives 10:30 to 11:00.
							listViewTodo.Items[i].SubItems[4].Text = gettimeshow(strnow,startdtm);
							nokori = Util.getTimeInt(jikan)-Util.getTimeInt(keika);
							if(nokori<0) {
								nokori = 0;
							}
							startdtm = getdtm(startdtm,nokori);
							listViewTodo.Items[i].SubItems[5].Text = gettimeshow(strnow,startdtm);
							// timenow ends as the finish of the last chained row and feeds lblEND.
							timenow = startdtm;
						} else {
							listViewTodo.Items[i].SubItems[4].Text = "";
						}
					} else {
						// The running row's finish is the value saved in temp before the other
						// rows were chained.
						timenow = startdtm;
						listViewTodo.Items[i].SubItems[5].Text = gettimeshow(strnow,temp);
					}
				}
				// A non-empty lblENDstr is a finish time pinned by clicking lblEND. It is shown in
				// red in place of the computed finish.
				if(lblENDstr.Length==0) {
					lblEND.ForeColor = Color.Black;
					lblEND.Text = "終了予定："+timenow.ToString("HH:mm");
				} else {
					lblEND.ForeColor = Color.Red;
					lblEND.Text = lblENDstr;
				}
				// lblSum shows the sum of the estimates, not of the elapsed times.
				lblSum.Text = "作業時間："+Util.getTimeStr(sumInt.ToString());
			}
		}	

		/// <summary>
		/// Rebuilds listViewTodo from ddt1 in ddt1's order and applies both filters. Each row gets
		/// six columns: name, priority, estimate, elapsed, start and finish. timetime_calc_loop
		/// depends on the column positions.
		/// </summary>
		private void sort()
		{
			listViewTodo.BeginUpdate();
			listViewTodo.Items.Clear();
			for(int i=0;i<ddt1.ary0.Count;i++) {
				// Field 0, the task name, is both the row text and the key used for later lookups.
				string key = ddt1.get_1(i,0);

				string textf = textFilter.Text;
				// The text filter decides first; the priority filter is checked only for rows that
				// pass it.
				bool isContinue = Util.istextfilter(key,textf);
				if(isContinue) {
					int tNum = 0;
					int iNum = 0;
					// An empty or non-numeric priority filter leaves tNum at 0. Any row with a
					// positive priority is then hidden, and only rows whose priority is empty or
					// at most 0 remain.
					try {
						tNum = int.Parse(textFilterNum.Text);
						iNum = int.Parse(ddt1.get_1(i,1));
					} catch(Exception) {
					}
					// With a numeric filter, higher priorities are hidden. A filter of 3 keeps
					// priorities 1 to 3 and rows with empty priority, and hides 4 to 9.
					if(tNum<iNum) {
						isContinue = false;
					}
				}
				if(isContinue) {
					listViewTodo.Items.Add(key);
					listViewTodo.Items[listViewTodo.Items.Count-1].SubItems.Add(ddt1.get_1(i,1));
					string bg = ddt1.get_1(i,2);
					setColor(listViewTodo.Items[listViewTodo.Items.Count-1],bg);
					string jikan = ddt1.get_1(i,Const.sagyo_3);
					listViewTodo.Items[listViewTodo.Items.Count-1].SubItems.Add(Util.getTimeStr(jikan));
					//経過時間
					listViewTodo.Items[listViewTodo.Items.Count-1].SubItems.Add("");
					//開始時刻
					listViewTodo.Items[listViewTodo.Items.Count-1].SubItems.Add("");
					//終了時刻
					listViewTodo.Items[listViewTodo.Items.Count-1].SubItems.Add("");
					// timeXtime fills columns 3 and 4 from the stamp and elapsed minutes;
					// timetime_calc_loop then fills columns 4 and 5 for the chained rows.
					timeXtime(ddt1.get_1(i,Const.start_4),ddt1.get_1(i,5),listViewTodo.Items[listViewTodo.Items.Count-1]);
				}
			}
			timetime_calc_loop();
			// setColor tints textBox1 for every row it colours, so the box is set back to white
			// after the loop.
			if(this.textBox1.BackColor!=Color.White) {
				textBox1.BackColor = Color.White;
			}
			listViewTodo.EndUpdate();
		}

		private void textFilter_TextChanged(object sender, System.EventArgs e)
		{
			// Both filter boxes share this handler. Comparing with the last applied values skips
			// rebuilds when neither box changed.
			if(beforeFilter!=textFilter.Text||beforeFilter2!=textFilterNum.Text) {
				beforeFilter = textFilter.Text;
				beforeFilter2 = textFilterNum.Text;
				sort();
			}
		}

		private void setColor(ListViewItem item,string color)
		{
			// An unknown colour name leaves the row's colours unchanged, but textBox1 still takes
			// the row's current background.
			if(color=="White") {
				item.BackColor = Color.White;
				item.SubItems[1].BackColor = Color.White;
			} else if(color=="LightGray") {
				item.BackColor = Color.LightGray;
				item.SubItems[1].BackColor = Color.LightGray;
			} else if(color=="DarkGray") {
				item.BackColor = Color.DarkGray;
				item.SubItems[1].BackColor = Color.DarkGray;
			}
			textBox1.BackColor = item.BackColor;
		}

		private void listView1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Right) {
				Detail2 detailDialog = new Detail2(ref listView1,ref ddt2,ref clsini,listView1.SelectedItems.Count>0);
				detailDialog.ShowDialog();
				detailDialog.Dispose();
				textBox1.Select();
			}
		}

		private void setView2()
		{
			listView1.Items.Clear();
			for(int i=0;i<ddt2.ary0.Count;i++) {
				string[] str2 = (string[])ddt2.ary1[i];
				// Columns are the text, the O/X history string, and the hidden key.
				listView1.Items.Add(str2[1]);
				if(ht_today.Contains(str2[0])) {
					// Setting Checked raises ItemChecked, whose setP(true) turns BtnCheck white.
					// Form1_Load and BtnCheck_Click set the colour back afterwards.
					listView1.Items[listView1.Items.Count-1].Checked = (bool)ht_today[str2[0]];
				}
				if(ht_2.Contains(str2[0])) {
					listView1.Items[listView1.Items.Count-1].SubItems.Add(ht_2[str2[0]].ToString());
				} else {
					listView1.Items[listView1.Items.Count-1].SubItems.Add("");
				}
				// The hidden key in column 2 is what Delete, BtnCheck_Click and the memo lookup
				// use.
				listView1.Items[listView1.Items.Count-1].SubItems.Add(str2[0]);
				if(str2[2]=="1") {
					listView1.Items[listView1.Items.Count-1].ForeColor = Color.Blue;
				} else {
					listView1.Items[listView1.Items.Count-1].ForeColor = Color.Red;
				}
			}
			// Each Checked above counted only the rows added so far: count once more over all of them.
			if(listView1.Items.Count>0) {
				percent = "";
				setP(false);
			}
		}

		private void listView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// After ddt2.up and a redraw, the moved row is selected again at its new index.
			if(e.KeyCode==Keys.Right) {//上に来る
				if(listView1.SelectedItems.Count>0) {
					if(listView1.SelectedItems[0].SubItems.Count>1) {
						int u = listView1.SelectedIndices[0];
						if(u>0) {
							ddt2.up(u);
							setView2();
							listView1.Focus();
							listView1.Items[u-1].Selected = true;
						}
					}
				}
			} else if(e.KeyCode==Keys.Left) {//下に来る
				if(listView1.SelectedItems.Count>0) {
					if(listView1.SelectedItems[0].SubItems.Count>1) {
						int d = listView1.SelectedIndices[0];
						if(d<listView1.Items.Count-1) {
							ddt2.down(d);
							setView2();
							listView1.Focus();
							listView1.Items[d+1].Selected = true;
						}
					}
				}
			}
			if(e.KeyCode==Keys.Delete) {//deleteキーが押された場合
				if(listView1.SelectedItems.Count>0) {
					// Util.IsSaveMessage asks first. On yes, the record is appended to history,
					// then removed from the store and from the list.
					if(Util.IsSaveMessage()) {
						string str;
						string[] ary;
						ddt2.get(listView1.SelectedItems[0].SubItems[2].Text,out ary,out str);
						Util.AppendFile(Util.GetHistoryPath("todo2.txt"),ary,str);
						ddt2.delete(listView1.SelectedItems[0].SubItems[2].Text);
						listView1.Items.Remove(listView1.SelectedItems[0]);
					}
				}
			} else if(e.KeyCode==Keys.Escape) {
				textBox1.Select();
			}

			_keydown(sender,e);
		}

		private void textFilterNum_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Up) {
				if(listViewTodo.Items.Count>0) {
					listViewTodo.Select();
					if(listViewTodo.SelectedIndices.Count==0) {
						listViewTodo.Items[0].Selected = true;
					}
				}
			} else if(e.KeyCode==Keys.Down) {
				if(listView1.Items.Count>0) {
					listView1.Select();
					if(listView1.SelectedIndices.Count==0) {
						listView1.Items[0].Selected = true;
					}
				}
			} else if(e.KeyCode==Keys.Enter) {
				textBox1.Select();
			
			} else if(e.KeyCode==Keys.Escape) {
				// Esc clears the sender box in stages like the input box does, but its last step
				// returns focus to textBox1 instead of closing.
				TextBox t = (TextBox)sender;
				t.Text = t.Text.Trim();
				int idx = t.Text.LastIndexOf(' ');
				if(idx>0) {
					t.Text = t.Text.Substring(0,idx)+" ";
					t.Select(idx+1,idx+1);
				} else {
					if(t.Text.Length>0) {
						t.Text = "";
					} else {
						textBox1.Select();
					}
				}
			}
			_keydown(sender,e);
		}

		private void textFilterNum_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter and Esc are swallowed in the filter boxes; the KeyDown handler does the actual
			// work.
			if(e.KeyChar=='\r') {
				e.Handled = true;
			}
			if(e.KeyChar==27) {//esc

				e.Handled = true;
			}
			_keyPress(sender,e);
		}

			
		private void TodoAndNotTodo_Activated(object sender, System.EventArgs e)
		{
			listView1.Refresh();
		}

		private void BtnHelp_Click(object sender, System.EventArgs e)
		{
			string appPath = Util.GetAppPath("TodoAndNotTodoHelp");
			string htmlPath = Path.Combine(appPath,"help.html");

			// Mono cannot start an .html itself: the desktop's opener hands it to the browser.
			if(Environment.OSVersion.Platform==PlatformID.Unix) {
				Process.Start("xdg-open","\""+htmlPath+"\"");
			} else {
				Process.Start(htmlPath);
			}
		}

		private void listViewTodo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				wich = listViewTodo.SelectedIndices[0];
				textBox1.BackColor = listViewTodo.SelectedItems[0].BackColor;
				textBox1.Text = listViewTodo.SelectedItems[0].Text;

				beforeInt = ddt1.get_0(listViewTodo.SelectedItems[0].Text);
				beforestr = ddt1.get_2(beforeInt);
				todotext.Text = beforestr;

				// The button caption follows the ★ marker: 停止 for a running task, 開始 otherwise.
				if(listViewTodo.SelectedItems[0].SubItems[4].Text.Contains("★")) {
					this.lblStart.Text = "停止";
				} else {
					this.lblStart.Text = "開始";
				}
			}
		}

		private void TodoAndNotTodo_Resize(object sender, System.EventArgs e)
		{
			// With chkMini set, minimizing hides the window and shows the tray icon.
			if(WindowState == System.Windows.Forms.FormWindowState.Minimized) {
				if(clsini.get("chkMini").Length>0) {
					notifyIcon1.Visible = true;
					this.Visible = false;
				}
			} else {
				int sa = 20;
				// Each list gets half the height less fixed space. A height of 500 gives hH = 250
				// - 55 - 10 = 185.
				int hH = this.Height/2-55-sa/2;
				listViewTodo.Width  = this.Width-20;
				listView1.Width  = this.Width-20;
				todotext.Width  = this.Width-20;
				todo2text.Width  = this.Width-20;
				textFilter.Width  = this.Width-230;
				textBox1.Width  = this.Width-62;
				label2.Left = this.Width-170;
				textFilterNum.Left  = this.Width-95;
				BtnTime.Left = this.Width-210;
				BtnRecent.Left = this.Width-80;
				BtnSchedule.Left = this.Width-145;
				listViewTodo.Height  = hH;
				listView1.Height  = hH;
				todotext.Height  = hH;
				todo2text.Height  = hH;
				textFilter.Top  = hH+4+sa;
				textFilterNum.Top  = hH+4+sa;
				label1.Top  = hH+6+sa;
				label2.Top  = hH+6+sa;
				label3.Top  = hH+30+sa;
				textBox1.Top  = hH+28+sa;
				listView1.Top  = hH+52+sa;
				todotext.Top  = hH+52+sa;
				BtnTime.Top  = hH+hH+58+sa;
				BtnRecent.Top  = hH+hH+58+sa;
				BtnSchedule.Top  = hH+hH+58+sa;
				BtnHelp.Top  = hH+hH+58+sa;
				BtnCheck.Top  = hH+hH+58+sa;
				BtnChkNew.Top  = hH+hH+58+sa;
				BtnAnalize.Top  = hH+hH+58+sa;
				
			}
		}

		private void BtnSchedule_Click(object sender, System.EventArgs e)
		{
			FrmSchedule frmS = new FrmSchedule(ref clsini,ref ddtT);
			frmS.ShowDialog();
			frmS.Dispose();
			textBox1.Select();
		}

		private void listViewTodo_Enter(object sender, System.EventArgs e)
		{
			// Focus on the task list shows the memo box and the edit labels; leaving hides only
			// the labels, and textBox1_Enter hides the memo box.
			todotext.Visible = true;
			lblUP.Visible = true;
			lblUD.Visible = true;
			lblTD.Visible = true;
			lblTU.Visible = true;
			lblStart.Visible = true;
			lblFinish.Visible = true;
		}

		private void listViewTodo_Leave(object sender, System.EventArgs e)
		{
			lblUP.Visible = false;
			lblUD.Visible = false;
			lblTD.Visible = false;
			lblTU.Visible = false;
			lblStart.Visible = false;
			lblFinish.Visible = false;
		}

		private void setcheck()
		{
			// Records are read oldest first and each mark is put in front, so O, O, X gives "XOO"
			// with the newest on the left. A key that is not yet in the table starts from null,
			// which adds nothing.
			ht_2.Clear();
			for(int i=0;i<ddt_2.ary0.Count;i++) {
				string[] str2 = (string[])ddt_2.ary1[i];
				// Each record is a date followed by entries of one flag character and a key, where
				// "0" means checked. The marks build a history string per key with the newest day
				// on the left, "O" for checked and "X" for not.
				for(int ii=0;ii<str2.Length-1;ii++) {
					string mark = "X";
					string key = str2[ii+1].Substring(1);
					if(str2[ii+1].StartsWith("0")) {
						mark = "O";
					}
					ht_2[key] = mark+ht_2[key];
				}
			}

			// Today's checkbox state is restored only when the last record is for the shifted
			// current day.
			if(ddt_2.ary0.Count>0) {
				string[] str2 = (string[])ddt_2.ary1[ddt_2.ary0.Count-1];
					// Only the last record is checked, so records must be stored in date order.
					if(str2[0]==DateTime.Now.AddHours(-3).ToString("yyyyMMdd")) {
					for(int ii=0;ii<str2.Length-1;ii++) {
						string key = str2[ii+1].Substring(1);
						ht_today[key] = str2[ii+1].StartsWith("0");
					}
				}
			}
		}

		private void BtnCheck_Click(object sender, System.EventArgs e)
		{
			// Slot 0 is the date and the rest are "0"/"1" plus the key for each row. A second
			// update on the same day replaces that day's record.
			string[] str2 = new string[listView1.Items.Count+1];
			// Two rows, the first checked with key a and the second not with key b, give the slots
			// date, "0a", "1b".
			for(int i=0;i<listView1.Items.Count;i++) {
				string key = listView1.Items[i].SubItems[2].Text;
				if(listView1.Items[i].Checked) {
					str2[i+1] = "0"+key;
				} else {
					str2[i+1] = "1"+key;
				}
			}
			string dateYMD = DateTime.Now.AddHours(-3).ToString("yyyyMMdd");
			str2[0] = dateYMD;
			ddt_2.update(dateYMD,str2,"");
			// setcheck and setView2 redraw the histories. setView2 turns BtnCheck white again, so
			// its colour is reset after it.
			setcheck();
			setView2();
			this.BtnCheck.BackColor = SystemColors.Control;
			this.Text = thistext;
		}

		private void BtnChkNew_Click(object sender, System.EventArgs e)
		{
			// Passes false as the selection flag, which the other callers set from whether a row
			// is selected.
			Detail2 detailDialog = new Detail2(ref listView1,ref ddt2,ref clsini,false);
			detailDialog.ShowDialog();
			detailDialog.Dispose();
			textBox1.Select();
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count>0) {
				// The memo is found through the hidden key in column 2.
				string key = listView1.SelectedItems[0].SubItems[2].Text;
				string str = ddt2.get_2(ddt2.get_0(key));
				todo2text.Text = str;
			}
		}

		private void listView1_Enter(object sender, System.EventArgs e)
		{
			todo2text.Visible = true;
			// setP(false) computes the percentage only when percent is empty, and the title then
			// shows it.
			setP(false);
			this.Text = percent;
		}

		private void listView1_Leave(object sender, System.EventArgs e)
		{
			todo2text.Visible = false;
		}

		private void BtnAnalize_Click(object sender, System.EventArgs e)
		{
			// Close runs Form1_FormClosing before the analyzer starts, so the stores are saved on
			// a real close; with chkClose set the window only hides and nothing is saved.
			Close();
			string appPath = Util.GetAppPath();
			string filePath = Path.Combine(appPath,"TodoAnalyze.exe");

			Process.Start(filePath);
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			label4.Text = "現在時刻："+DateTime.Now.ToString("HH:mm:ss");
			
			// The clock text is "現在時刻：HH:mm:ss", so characters 5 to 9 are HH:mm. The schedule is
			// recomputed once a minute, and only while a task runs.
			if(label4.Text.Substring(5,5)!=before) {
				// before is updated only while a task runs, so the first minute change after a
				// start triggers a refresh.
				if(currentdate.Length>0) {//現在表示中のリストを取得
					before = label4.Text.Substring(5,5);

					for(int i=0;i<listViewTodo.Items.Count;i++) {
						if(listViewTodo.Items[i].SubItems[4].Text.EndsWith("★")) {
							// The running row is redrawn from currentdate and the stored elapsed
							// minutes, then the chain is recomputed once.
							timeXtime(currentdate,ddt1.get_from_0_to_1(listViewTodo.Items[i].Text,5),listViewTodo.Items[i]);
							timetime_calc_loop();
							return;
						}	
					}
				}
			}
		}

		private void lblEND_Click(object sender, System.EventArgs e)
		{
			// The first click pins the shown finish time. The next click releases it, and the
			// finish is computed again.
			if(lblENDstr.Length==0) {
				lblENDstr = lblEND.Text;
			} else {
				lblENDstr = "";
				lblEND.Text = "";
			}
			// sort() redraws so lblEND shows either the pinned text or the computed finish.
			sort();
		}

		private void lblStart_Click(object sender, System.EventArgs e)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				//まず終了させる
				string dtm = ddt1.get_from_0_to_1(listViewTodo.SelectedItems[0].Text,Const.start_4);
				// A stamp in field 4 means the task is running, so this click stops it instead of
				// starting it.
				if(dtm.Length>0) {
					lblStart.Text = "開始";
					int keika = timeend(listViewTodo.SelectedItems[0].Text,dtm);
					// An empty stamp redraws the row as stopped, showing the new total returned by
					// timeend.
					timeXtime("",keika.ToString(),listViewTodo.SelectedItems[0]);
					timetime_calc_loop();
					return;
				}
				lblStart.Text = "停止";
				// PreEnd stops every other timer before the new stamp is set, so only one task
				// runs.
				PreEnd();

				// The start stamp uses the unshifted clock.
				dtm = DateTime.Now.ToString("yyyyMMddHHmm");
				ddt1.set(listViewTodo.SelectedItems[0].Text,Const.start_4,dtm);
				timeXtime(dtm,ddt1.get_from_0_to_1(listViewTodo.SelectedItems[0].Text,5),listViewTodo.SelectedItems[0]);
				timetime_calc_loop();
			}
		}

		private void lblUP_Click(object sender, System.EventArgs e)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				string yuusendo = listViewTodo.SelectedItems[0].SubItems[1].Text;
				try {
					int yuuint = int.Parse(yuusendo);
					yuuint++;
					// Priority is kept within 1 to 9. An empty or non-numeric value becomes 1.
					// Lowering to 0 or below stores empty.
					if(yuuint>9) {
						yuuint = 9;
					}
					yuusendo = yuuint.ToString().Trim();
				} catch {
					yuusendo = "1";
				}
				listViewTodo.SelectedItems[0].SubItems[1].Text = yuusendo;
				ddt1.set(listViewTodo.SelectedItems[0].Text,1,yuusendo);
				issort = true;
			}
		}

		private void lblUD_Click(object sender, System.EventArgs e)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				string yuusendo = listViewTodo.SelectedItems[0].SubItems[1].Text;
				try {
					int yuuint = int.Parse(yuusendo);
					yuuint--;
					// Lowering from 1 stores empty, so the row then passes any priority filter.
					if(yuuint<=0) {
						yuusendo = "";
					} else {
						yuusendo = yuuint.ToString().Trim();
					}
				} catch {
					yuusendo = "";
				}
				listViewTodo.SelectedItems[0].SubItems[1].Text = yuusendo;
				ddt1.set(listViewTodo.SelectedItems[0].Text,1,yuusendo);
			}
		}

		private void lblTU_Click(object sender, System.EventArgs e)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				string jik = listViewTodo.SelectedItems[0].SubItems[2].Text;
				// The estimate is read back from the displayed text, so a display that
				// Util.getTimeInt cannot read restarts the count from its result.
				int jikaninttemp = Util.getTimeInt(jik);
				// The estimate changes in 5-minute steps and never goes below 0.
				jikaninttemp += 5;
				listViewTodo.SelectedItems[0].SubItems[2].Text = Util.getTimeStr(jikaninttemp.ToString());
				ddt1.set(listViewTodo.SelectedItems[0].Text,Const.sagyo_3,jikaninttemp.ToString());
				issort = true;
			}
		}

		private void lblTD_Click(object sender, System.EventArgs e)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				string jik = listViewTodo.SelectedItems[0].SubItems[2].Text;
				int jikaninttemp = Util.getTimeInt(jik);
				jikaninttemp -= 5;
				if(jikaninttemp<0) {
					jikaninttemp = 0;
				}
				listViewTodo.SelectedItems[0].SubItems[2].Text = Util.getTimeStr(jikaninttemp.ToString());
				ddt1.set(listViewTodo.SelectedItems[0].Text,Const.sagyo_3,jikaninttemp.ToString());
			}
		}

		private void lblFinish_Click(object sender, System.EventArgs e)
		{
			finish(false);
		}
		
		private void finish(bool isctrl)
		{
			if(listViewTodo.SelectedItems.Count>0) {
				// sort() redraws once the task is deleted or edited.
				finish(listViewTodo.SelectedItems[0].Text,isctrl);
				sort();
			}
		}

		/// <summary>
		/// The record is always appended to history. With Ctrl the record stays and the detail
		/// dialog opens; without it the task is deleted.
		/// </summary>
		private void finish(string key,bool isctrl)
		{
			//待ったなしで終了させる
			string str;
			string[] ary;
			
			//時間の終了処理
			string dtm = ddt1.get_from_0_to_1(key,Const.start_4);
			// A running timer is stopped the same way timeend does it, so its minutes are in field
			// 5 before the record is logged.
			if(dtm.Length>0) {
				DateTime mE = DateTime.ParseExact(dtm,"yyyyMMddHHmm",null);
				TimeSpan fromtime = getdtdf(mE);
				int keika = 0;
				try {
					keika = int.Parse(ddt1.get_from_0_to_1(key,5));
				} catch(Exception) {
				}
				keika += fromtime.Minutes+fromtime.Hours*60+fromtime.Days*60*24;
				ddt1.set(key,Const.start_4,"");
				if(keika>0) {
					ddt1.set(key,5,keika.ToString());
				} else {
					ddt1.set(key,5,"");
				}
			}
			// The record is read after the timer is stopped, so the history copy includes the
			// final elapsed time.
			ddt1.get(key,out ary,out str);
			Util.AppendFile(Util.GetHistoryPath("todo.txt"),ary,str);
			if(isctrl) {
				// After Ctrl+Delete the task stays, and the detail dialog opens with false as its
				// last argument.
				Detail detailDialog = new Detail(ref listViewTodo,ref ddt1,ref ddtT,false);
				detailDialog.ShowDialog();
				detailDialog.Dispose();

				textBox1.Select();
			} else {
				ddt1.delete(key);
			}
		}

		private void setP(bool isset)
		{
			//todo2枠の達成率を設定する
			if(isset||percent.Length==0) {
				double count = listView1.Items.Count;
				double countCRL = 0;
				for(int i=0;i<count;i++) {
					if(listView1.Items[i].Checked) {
						countCRL++;
					}
				}
				// With no items the count is 0, the double division gives NaN, and the int cast of
				// NaN is not a meaningful percentage.
				int per = (int)(countCRL/count*100);
				percent = per.ToString()+"%";
				this.Text = per.ToString()+"%";
			}
			if(isset) {
				// A white BtnCheck marks changes not yet recorded, which the close handler asks
				// about.
				BtnCheck.BackColor = System.Drawing.Color.White;
			}
		}

		private void listView1_ItemChecked(object sender, System.Windows.Forms.ItemCheckedEventArgs e)
		{
			setP(true);
		}

		private void BtnTime_Click(object sender, System.EventArgs e)
		{
			// Hidden button that opens FrmTime on the checklist store.
			FrmTime frmT = new FrmTime(ref ddt2);
			frmT.ShowDialog();
			frmT.Dispose();
			textBox1.Select();
		}

		private void todotext_Leave(object sender, System.EventArgs e)
		{
			// beforeInt is the ddt1 index captured at selection. It is reset after saving, so a
			// later edit with no new selection is discarded.
			if(!beforestr.Equals(todotext.Text)) {
				DialogResult result = MessageBox.Show("内容を更新しますか？","メッセージ",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
				if(result==DialogResult.Yes) {
					//処理
					if(beforeInt!=-1) {
						// The edited memo goes straight into ary2 at the captured index. Declining
						// leaves the store unchanged, and the box keeps the edited text.
						ddt1.ary2[beforeInt] = todotext.Text;
						beforeInt=-1;
						ddt1.issave = true;
					}
				}
			}
		}

		private void todotext_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Escape) {
				listViewTodo.Select();
			}
		}

		private void notifyIcon1_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(e.Button==MouseButtons.Right) {//マウス右クリックだったら、
				// Right-click sets isclose, so Form1_FormClosing skips the hide-to-tray branch and
				// really closes. Any other button restores the window.
				isclose = true;
				notifyIcon1.Visible = false;
				Close();
			} else {
				this.Visible = true;
				WindowState = System.Windows.Forms.FormWindowState.Normal;
				notifyIcon1.Visible = false;
				this.Show();
			}
		}
	}
}
