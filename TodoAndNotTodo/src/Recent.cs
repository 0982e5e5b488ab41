using System;
using System.Collections;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	/// <summary>
	/// 終了したTodoの履歴（History/todo.txt）
	/// </summary>
	public class Recent : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtFilter;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.TextBox txtMemo;
		private System.Windows.Forms.Button BtnInput;
		private System.Windows.Forms.Button BtnClose;
		private System.Windows.Forms.TextBox textBox1;
		private ArrayList ary0;
		private ArrayList ary1;
		private ArrayList ary2;

		public Recent(string text,ref datadetail ddt1,ref datadetail ddt2,ref ListView listViewTodo,ref ListView listView1,ref ini clsini,ref TextBox textBox1)
		{
			InitializeComponent();
			this.textBox1 = textBox1;
			// A record is the finish time, then the task as it stood in todo.txt, so the name is
			// field 1 and the elapsed minutes field 6.
			Util.readFile(Util.GetHistoryPath("todo.txt"),out ary0,out ary1,out ary2);
			txtFilter.Text = text;
			setView();
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.txtFilter = new System.Windows.Forms.TextBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.txtMemo = new System.Windows.Forms.TextBox();
			this.BtnInput = new System.Windows.Forms.Button();
			this.BtnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(2, 9);
			this.label1.Name = "label1";
			this.label1.Text = "フィルタ";
			// 
			// txtFilter
			// 
			this.txtFilter.Location = new System.Drawing.Point(50, 6);
			this.txtFilter.Name = "txtFilter";
			this.txtFilter.Size = new System.Drawing.Size(488, 19);
			this.txtFilter.TabIndex = 0;
			this.txtFilter.TextChanged += new System.EventHandler(this.txtFilter_TextChanged);
			// 
			// listView1
			// 
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
			this.listView1.FullRowSelect = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(2, 31);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(536, 200);
			this.listView1.TabIndex = 1;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			this.listView1.DoubleClick += new System.EventHandler(this.BtnInput_Click);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "終了日時";
			this.columnHeader1.Width = 150;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Todo";
			this.columnHeader2.Width = 300;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "経過時間";
			// 
			// txtMemo
			// 
			this.txtMemo.Location = new System.Drawing.Point(2, 237);
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.ReadOnly = true;
			this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMemo.Size = new System.Drawing.Size(536, 90);
			this.txtMemo.TabIndex = 2;
			// 
			// BtnInput
			// 
			this.BtnInput.Location = new System.Drawing.Point(382, 333);
			this.BtnInput.Name = "BtnInput";
			this.BtnInput.Size = new System.Drawing.Size(75, 23);
			this.BtnInput.TabIndex = 3;
			this.BtnInput.Text = "入力";
			this.BtnInput.UseVisualStyleBackColor = true;
			this.BtnInput.Click += new System.EventHandler(this.BtnInput_Click);
			// 
			// BtnClose
			// 
			this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnClose.Location = new System.Drawing.Point(463, 333);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(75, 23);
			this.BtnClose.TabIndex = 4;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.UseVisualStyleBackColor = true;
			// 
			// Recent
			// 
			this.AcceptButton = this.BtnInput;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnClose;
			this.ClientSize = new System.Drawing.Size(540, 362);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtFilter);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.txtMemo);
			this.Controls.Add(this.BtnInput);
			this.Controls.Add(this.BtnClose);
			this.Name = "Recent";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "履歴";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Lists the finished tasks whose name passes the filter, newest first, and selects the
		/// first row.
		/// </summary>
		private void setView()
		{
			listView1.BeginUpdate();
			listView1.Items.Clear();
			// Walks backwards so the last record in the file appears at the top.
			for(int i=ary1.Count-1;i>=0;i--) {
				string[] strs = (string[])ary1[i];
				// Records with one field are skipped; a record without field 6 shows an empty
				// elapsed time.
				if(strs.Length>1&&Util.istextfilter(strs[1],txtFilter.Text)) {
					string dt = Util.getDataStr(strs[0]);
					// The shown text is the date plus the weekday in parentheses; getDataStr2
					// later turns it back into the key.
					ListViewItem li = listView1.Items.Add(dt+"("+Util.getWeek(dt)+")");
					li.SubItems.Add(strs[1]);
					li.SubItems.Add(strs.Length>6 ? Util.getTimeStr(strs[6]) : "");
				}
			}
			if(listView1.Items.Count>0) {
				// Selecting raises SelectedIndexChanged, which fills the memo, so only an empty
				// list clears it here.
				listView1.Items[0].Selected = true;
			} else {
				txtMemo.Text = "";
			}
			listView1.EndUpdate();
		}

		private void txtFilter_TextChanged(object sender, System.EventArgs e)
		{
			setView();
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count>0) {
				// Finds the key in ary0 and uses its index to read the memo from ary2.
				int i = ary0.IndexOf(Util.getDataStr2(listView1.SelectedItems[0].Text));
				txtMemo.Text = (string)ary2[i];
			}
		}

		private void BtnInput_Click(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count>0) {
				textBox1.Text = listView1.SelectedItems[0].SubItems[1].Text;
				Close();
			}
		}
	}
}
