using System;
using System.Drawing;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	/// <summary>
	/// Todo/NotTodo の追加・編集画面
	/// </summary>
	public class Detail2 : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtText;
		private System.Windows.Forms.RadioButton rdoTodo;
		private System.Windows.Forms.RadioButton rdoNotTodo;
		private System.Windows.Forms.TextBox txtMemo;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Button BtnCancel;
		private ListView listView1;
		private datadetail ddt2;
		private ListViewItem item = null;	//編集中の行（新規はnull）

		/// <summary>
		/// isedit true edits the item selected in listView1, false adds a new one. The main
		/// window does not rebuild listView1 afterwards, so OK lays the row out here.
		/// </summary>
		public Detail2(ref ListView listView1,ref datadetail ddt2,ref ini clsini,bool isedit)
		{
			InitializeComponent();
			this.listView1 = listView1;
			this.ddt2 = ddt2;
			if(isedit) {
				// Editing needs a selected row; with none selected, SelectedItems[0] throws.
				item = listView1.SelectedItems[0];
				string[] row;
				string memo;
				ddt2.get(item.SubItems[2].Text,out row,out memo);
				txtText.Text = row[1];
				rdoNotTodo.Checked = row[2]!="1";
				txtMemo.Text = memo;
			}
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtText = new System.Windows.Forms.TextBox();
			this.rdoTodo = new System.Windows.Forms.RadioButton();
			this.rdoNotTodo = new System.Windows.Forms.RadioButton();
			this.txtMemo = new System.Windows.Forms.TextBox();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Text = "内容";
			// 
			// txtText
			// 
			this.txtText.Location = new System.Drawing.Point(50, 9);
			this.txtText.Name = "txtText";
			this.txtText.Size = new System.Drawing.Size(320, 19);
			this.txtText.TabIndex = 0;
			// 
			// rdoTodo
			// 
			this.rdoTodo.Checked = true;
			this.rdoTodo.ForeColor = System.Drawing.Color.Blue;
			this.rdoTodo.Location = new System.Drawing.Point(50, 34);
			this.rdoTodo.Name = "rdoTodo";
			this.rdoTodo.Size = new System.Drawing.Size(70, 16);
			this.rdoTodo.TabIndex = 1;
			this.rdoTodo.TabStop = true;
			this.rdoTodo.Text = "Todo";
			// 
			// rdoNotTodo
			// 
			this.rdoNotTodo.ForeColor = System.Drawing.Color.Red;
			this.rdoNotTodo.Location = new System.Drawing.Point(130, 34);
			this.rdoNotTodo.Name = "rdoNotTodo";
			this.rdoNotTodo.Size = new System.Drawing.Size(90, 16);
			this.rdoNotTodo.TabIndex = 2;
			this.rdoNotTodo.Text = "NotTodo";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 62);
			this.label2.Name = "label2";
			this.label2.Text = "メモ";
			// 
			// txtMemo
			// 
			this.txtMemo.AcceptsReturn = true;
			this.txtMemo.Location = new System.Drawing.Point(50, 59);
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMemo.Size = new System.Drawing.Size(320, 120);
			this.txtMemo.TabIndex = 3;
			// 
			// BtnOK
			// 
			this.BtnOK.Location = new System.Drawing.Point(214, 187);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 4;
			this.BtnOK.Text = "OK";
			this.BtnOK.UseVisualStyleBackColor = true;
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(295, 187);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 5;
			this.BtnCancel.Text = "キャンセル";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// Detail2
			// 
			this.AcceptButton = this.BtnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new System.Drawing.Size(380, 219);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtText);
			this.Controls.Add(this.rdoTodo);
			this.Controls.Add(this.rdoNotTodo);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtMemo);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.Name = "Detail2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Todo/NotTodo";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// An empty text is refused. A new item is keyed by the time as yyyyMMddHHmmss and gets a
		/// row laid out as setView2 does: text, check marks, key, blue for Todo, red for NotTodo.
		/// </summary>
		private void BtnOK_Click(object sender, System.EventArgs e)
		{
			string text = txtText.Text.Trim();
			if(text.Length==0) {
				txtText.Select();
				return;
			}
			string key;
			if(item==null) {
				// Fourteen digits, to the second, so new keys sort in the order they were created.
				key = DateTime.Now.ToString("yyyyMMddHHmmss");
				item = listView1.Items.Add(text);
				item.SubItems.Add("");
				item.SubItems.Add(key);
			} else {
				key = item.SubItems[2].Text;
				item.Text = text;
			}
			// Uses the same layout the constructor reads back: [1] is the text and [2] is "1" or
			// "0".
			string[] row = {key,text,rdoTodo.Checked ? "1" : "0"};
			ddt2.update(key,row,txtMemo.Text);
			item.ForeColor = rdoTodo.Checked ? Color.Blue : Color.Red;
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
