using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	/// <summary>
	/// 設定画面：起動時のTodo、タスクトレイ、勤務時間（ddtt.txt）
	/// </summary>
	public class FrmSchedule : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox chkTome;
		private System.Windows.Forms.TextBox txtTome;
		private System.Windows.Forms.CheckBox chkClose;
		private System.Windows.Forms.CheckBox chkMini;
		private System.Windows.Forms.CheckBox chkTime;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Seven entries, index 0 for Sunday; InitializeComponent fills them, so it must run before
		/// the constructor reads them.
		/// </summary>
		private System.Windows.Forms.CheckBox[] chkDay = new System.Windows.Forms.CheckBox[7];
		private System.Windows.Forms.TextBox[] txtFrom = new System.Windows.Forms.TextBox[7];
		private System.Windows.Forms.TextBox[] txtTo = new System.Windows.Forms.TextBox[7];
		private System.Windows.Forms.TextBox[] txtWork = new System.Windows.Forms.TextBox[7];
		private System.Windows.Forms.Label lblErr;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.Button BtnCancel;
		private ini clsini;
		private datadetail ddtT;

		public FrmSchedule(ref ini clsini,ref datadetail ddtT)
		{
			InitializeComponent();
			this.clsini = clsini;
			this.ddtT = ddtT;
			chkTome.Checked = clsini.get("chkTome").Length>0;
			txtTome.Text = clsini.get("txtTome");
			chkClose.Checked = clsini.get("chkClose").Length>0;
			chkMini.Checked = clsini.get("chkMini").Length>0;
			chkTime.Checked = clsini.get("chkTime").Length>0;
			for(int i=0;i<7;i++) {
				foreach(string[] str in ddtT.ary1) {
					// Rows match by the shown day name in str[3], so a row whose name differs from
					// the current culture's name is not loaded.
					if(chkDay[i].Text.Equals(str[3])) {
						chkDay[i].Checked = true;
						txtFrom[i].Text = str[4];
						txtTo[i].Text = str[5];
						txtWork[i].Text = str[6];
					}
				}
			}
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this.chkTome = new System.Windows.Forms.CheckBox();
			this.txtTome = new System.Windows.Forms.TextBox();
			this.chkClose = new System.Windows.Forms.CheckBox();
			this.chkMini = new System.Windows.Forms.CheckBox();
			this.chkTime = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.lblErr = new System.Windows.Forms.Label();
			this.BtnOK = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// chkTome
			// 
			this.chkTome.AutoSize = true;
			this.chkTome.Location = new System.Drawing.Point(10, 10);
			this.chkTome.Name = "chkTome";
			this.chkTome.TabIndex = 0;
			this.chkTome.Text = "起動時に開始するTodo";
			// 
			// txtTome
			// 
			this.txtTome.Location = new System.Drawing.Point(170, 8);
			this.txtTome.Name = "txtTome";
			this.txtTome.Size = new System.Drawing.Size(200, 19);
			this.txtTome.TabIndex = 1;
			// 
			// chkClose
			// 
			this.chkClose.AutoSize = true;
			this.chkClose.Location = new System.Drawing.Point(10, 34);
			this.chkClose.Name = "chkClose";
			this.chkClose.TabIndex = 2;
			this.chkClose.Text = "閉じるとタスクトレイに入れる";
			// 
			// chkMini
			// 
			this.chkMini.AutoSize = true;
			this.chkMini.Location = new System.Drawing.Point(10, 56);
			this.chkMini.Name = "chkMini";
			this.chkMini.TabIndex = 3;
			this.chkMini.Text = "最小化するとタスクトレイに入れる";
			// 
			// chkTime
			// 
			this.chkTime.AutoSize = true;
			this.chkTime.Location = new System.Drawing.Point(10, 78);
			this.chkTime.Name = "chkTime";
			this.chkTime.TabIndex = 4;
			this.chkTime.Text = "終了時に実行中の時間計測を止める";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Location = new System.Drawing.Point(10, 102);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 218);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "勤務時間（勤務する曜日にチェック、時刻はHH:mm）";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(120, 18);
			this.label1.Name = "label1";
			this.label1.Text = "開始";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(190, 18);
			this.label2.Name = "label2";
			this.label2.Text = "終了";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(260, 18);
			this.label3.Name = "label3";
			this.label3.Text = "作業時間";
			// 
			// chkDay, txtFrom, txtTo, txtWork: one row a weekday from Sunday. The name is made
			// from a date of that weekday, so it matches ToString("dddd") in any culture.
			// 
			for(int i=0;i<7;i++) {
				this.chkDay[i] = new System.Windows.Forms.CheckBox();
				this.chkDay[i].AutoSize = true;
				this.chkDay[i].Location = new System.Drawing.Point(10, 38+i*25);
				this.chkDay[i].Text = new DateTime(2023,1,1).AddDays(i).ToString("dddd");
				this.txtFrom[i] = new System.Windows.Forms.TextBox();
				this.txtFrom[i].Location = new System.Drawing.Point(120, 36+i*25);
				this.txtFrom[i].Size = new System.Drawing.Size(50, 19);
				this.txtFrom[i].Text = "09:00";
				this.txtTo[i] = new System.Windows.Forms.TextBox();
				this.txtTo[i].Location = new System.Drawing.Point(190, 36+i*25);
				this.txtTo[i].Size = new System.Drawing.Size(50, 19);
				this.txtTo[i].Text = "18:00";
				this.txtWork[i] = new System.Windows.Forms.TextBox();
				this.txtWork[i].Location = new System.Drawing.Point(260, 36+i*25);
				this.txtWork[i].Size = new System.Drawing.Size(50, 19);
				this.txtWork[i].Text = "08:00";
				this.groupBox1.Controls.Add(this.chkDay[i]);
				this.groupBox1.Controls.Add(this.txtFrom[i]);
				this.groupBox1.Controls.Add(this.txtTo[i]);
				this.groupBox1.Controls.Add(this.txtWork[i]);
			}
			// 
			// lblErr
			// 
			this.lblErr.AutoSize = true;
			this.lblErr.ForeColor = System.Drawing.Color.Red;
			this.lblErr.Location = new System.Drawing.Point(10, 330);
			this.lblErr.Name = "lblErr";
			// 
			// BtnOK
			// 
			this.BtnOK.Location = new System.Drawing.Point(214, 350);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 6;
			this.BtnOK.Text = "OK";
			this.BtnOK.UseVisualStyleBackColor = true;
			this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(295, 350);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 7;
			this.BtnCancel.Text = "キャンセル";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// FrmSchedule
			// 
			this.AcceptButton = this.BtnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnCancel;
			this.ClientSize = new System.Drawing.Size(380, 382);
			this.Controls.Add(this.chkTome);
			this.Controls.Add(this.txtTome);
			this.Controls.Add(this.chkClose);
			this.Controls.Add(this.chkMini);
			this.Controls.Add(this.chkTime);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.lblErr);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.BtnCancel);
			this.Name = "FrmSchedule";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "設定";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// A worked day needs all three times as HH:mm, since getdtm and Util.getdtdf cut them by
		/// position, and a Todo to start needs a name. ddtT gets one row a worked day: [0] the
		/// weekday number, [3] its name, [4] from, [5] to, [6] working time.
		/// </summary>
		private void BtnOK_Click(object sender, System.EventArgs e)
		{
			DateTime dt;
			for(int i=0;i<7;i++) {
				if(chkDay[i].Checked) {
					foreach(TextBox t in new TextBox[]{txtFrom[i],txtTo[i],txtWork[i]}) {
						// Strict HH:mm in the invariant culture: "09:00" passes, "9:00" and
						// "24:00" fail. The first failing box gets the focus.
						if(!DateTime.TryParseExact(t.Text,"HH:mm",CultureInfo.InvariantCulture,DateTimeStyles.None,out dt)) {
							lblErr.Text = "時刻はHH:mmで入力して下さい。";
							t.Select();
							return;
						}
					}
				}
			}
			if(chkTome.Checked&&txtTome.Text.Trim().Length==0) {
				lblErr.Text = "起動時に開始するTodoを入力して下さい。";
				txtTome.Select();
				return;
			}
			clsini.set("chkTome",chkTome.Checked ? "1" : "");
			clsini.set("txtTome",txtTome.Text.Trim());
			clsini.set("chkClose",chkClose.Checked ? "1" : "");
			clsini.set("chkMini",chkMini.Checked ? "1" : "");
			clsini.set("chkTime",chkTime.Checked ? "1" : "");
			// Always deletes the first key until the list is empty. This depends on delete
			// removing the key from ary0; otherwise the loop never ends.
			while(ddtT.ary0.Count>0) {
				ddtT.delete((string)ddtT.ary0[0]);
			}
			for(int i=0;i<7;i++) {
				if(chkDay[i].Checked) {
					// Fields 1 and 2 stay empty; [0] holds the index from 0 to 6.
					string[] str = {i.ToString(),"","",chkDay[i].Text,txtFrom[i].Text,txtTo[i].Text,txtWork[i].Text};
					ddtT.update(str,"");
				}
			}
			this.DialogResult = DialogResult.OK;
			Close();
		}
	}
}
