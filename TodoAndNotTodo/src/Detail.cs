/*
 * Edits one task row of ddt1, found by the name selected in the list. The constructor fills the
 * fields from the row. When a start stamp is set, it adds the minutes since then to the elapsed
 * time shown. BtnOK_Click checks the name, pads the row and writes it back under the old key.
 */
using System;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	/// <summary>
	/// Todo詳細の編集画面
	/// </summary>
	public class Detail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtPriority;
		private System.Windows.Forms.TextBox txtSagyo;
		private System.Windows.Forms.TextBox txtKeika;
		private System.Windows.Forms.Label lblStartTime;
		private System.Windows.Forms.TextBox txtMemo;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Button BtnCancel;
		private datadetail ddt1;
		private string key;
		private int running = 0;	//実行中の経過分（表示には足し、保存時には引く）

		/// <summary>
		/// Edits the task selected in listViewTodo. iskeika is false after Ctrl+Delete, when the
		/// elapsed time has just gone to history: it is then offered cleared.
		/// </summary>
		public Detail(ref ListView listViewTodo,ref datadetail ddt1,ref datadetail ddtT,bool iskeika)
		{
			InitializeComponent();
			this.ddt1 = ddt1;
			// Needs a selected item; with none, SelectedItems[0] throws.
			key = listViewTodo.SelectedItems[0].Text;
			int i = ddt1.get_0(key);
			txtName.Text = key;
			txtPriority.Text = ddt1.get_1(i,1);
			txtSagyo.Text = Util.getTimeStr(ddt1.get_1(i,Const.sagyo_3));
			string start = ddt1.get_1(i,Const.start_4);
			// A full stamp yyyyMMddHHmm has 12 characters; anything shorter, such as an empty
			// field, leaves running at 0.
			if(start.Length>11) {
				DateTime dtm = DateTime.ParseExact(start,"yyyyMMddHHmm",null);
				lblStartTime.Text = dtm.ToString("yyyy/MM/dd HH:mm");
				TimeSpan fromtime = Util.getdtdf(dtm,ddtT.ary1);
				// Whole minutes only, seconds dropped: 1 day, 2 h, 5 min gives 5 + 120 + 1440 =
				// 1565.
				running = fromtime.Minutes+fromtime.Hours*60+fromtime.Days*60*24;
			}
			if(iskeika) {
				int keika = 0;
				// An empty or unparsable field 5 counts as 0 elapsed minutes.
				try {
					keika = int.Parse(ddt1.get_1(i,5));
				} catch(Exception) {
				}
				txtKeika.Text = Util.getTimeStr((keika+running).ToString());
			}
			txtMemo.Text = ddt1.get_2(i);
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtPriority = new System.Windows.Forms.TextBox();
			this.txtSagyo = new System.Windows.Forms.TextBox();
			this.txtKeika = new System.Windows.Forms.TextBox();
			this.lblStartTime = new System.Windows.Forms.Label();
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
			this.label1.Text = "件名";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(70, 9);
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(300, 19);
			this.txtName.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(8, 37);
			this.label2.Name = "label2";
			this.label2.Text = "優先度";
			// 
			// txtPriority
			// 
			this.txtPriority.Location = new System.Drawing.Point(70, 34);
			this.txtPriority.Name = "txtPriority";
			this.txtPriority.Size = new System.Drawing.Size(50, 19);
			this.txtPriority.TabIndex = 1;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(8, 62);
			this.label3.Name = "label3";
			this.label3.Text = "作業時間";
			// 
			// txtSagyo
			// 
			this.txtSagyo.Location = new System.Drawing.Point(70, 59);
			this.txtSagyo.Name = "txtSagyo";
			this.txtSagyo.Size = new System.Drawing.Size(50, 19);
			this.txtSagyo.TabIndex = 2;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(140, 62);
			this.label4.Name = "label4";
			this.label4.Text = "経過時間";
			// 
			// txtKeika
			// 
			this.txtKeika.Location = new System.Drawing.Point(200, 59);
			this.txtKeika.Name = "txtKeika";
			this.txtKeika.Size = new System.Drawing.Size(50, 19);
			this.txtKeika.TabIndex = 3;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(140, 37);
			this.label5.Name = "label5";
			this.label5.Text = "開始時間";
			// 
			// lblStartTime
			// 
			this.lblStartTime.AutoSize = true;
			this.lblStartTime.Location = new System.Drawing.Point(200, 37);
			this.lblStartTime.Name = "lblStartTime";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(8, 87);
			this.label6.Name = "label6";
			this.label6.Text = "メモ";
			// 
			// txtMemo
			// 
			this.txtMemo.AcceptsReturn = true;
			this.txtMemo.Location = new System.Drawing.Point(70, 84);
			this.txtMemo.Multiline = true;
			this.txtMemo.Name = "txtMemo";
			this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMemo.Size = new System.Drawing.Size(300, 120);
			this.txtMemo.TabIndex = 4;
			// 
			// BtnOK
			// 
			this.BtnOK.Location = new System.Drawing.Point(214, 212);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 5;
			this.BtnOK.Text = "OK";
			this.BtnOK.UseVisualStyleBackColor = true;
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(295, 212);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 6;
			this.BtnCancel.Text = "キャンセル";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// Detail
			// 
			this.AcceptButton = this.BtnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new System.Drawing.Size(380, 244);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtPriority);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtSagyo);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtKeika);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblStartTime);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.txtMemo);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.Name = "Detail";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "詳細";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Writes the task back in place. An empty name, or one another task has, is refused like
		/// a duplicate in the input box. The estimate and elapsed time are HH:mm here and minutes
		/// in the file; the running part of the elapsed time stays with the start stamp.
		/// </summary>
		private void BtnOK_Click(object sender, System.EventArgs e)
		{
			string name = txtName.Text.Trim();
			// Keeping the same name is allowed. On refusal, focus returns to the name and the
			// dialog stays open.
			if(name.Length==0||(name!=key&&ddt1.get_0(name)!=-1)) {
				txtName.Select();
				return;
			}
			string[] row;
			string memo;
			ddt1.get(key,out row,out memo);
			// Pads the row to at least 6 fields so index 5 exists; fields beyond those written
			// here are kept.
			string[] row2 = new string[Math.Max(row.Length,6)];
			for(int i=0;i<row2.Length;i++) {
				row2[i] = i<row.Length ? row[i] : "";
			}
			row2[0] = name;
			row2[1] = txtPriority.Text.Trim();
			row2[Const.sagyo_3] = Util.getTimeInt(txtSagyo.Text).ToString();
			// Only the stored part is written: 90 minutes shown with 60 running stores 30, and 0
			// or less stores an empty field.
			int keika = Util.getTimeInt(txtKeika.Text)-running;
			row2[5] = keika>0 ? keika.ToString() : "";
			ddt1.update(key,row2,txtMemo.Text);
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
