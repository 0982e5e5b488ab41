/*
 * Shows only a Close button. As the form's cancel button it also answers Esc and closes the form
 * with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	/// <summary>
	/// 時間画面（BtnTime は非表示のため、今は閉じるだけ）
	/// </summary>
	public class FrmTime : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BtnClose;
		private datadetail ddt2;

		public FrmTime(ref datadetail ddt2)
		{
			InitializeComponent();
			this.ddt2 = ddt2;
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this.BtnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// BtnClose
			// 
			this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnClose.Location = new System.Drawing.Point(105, 40);
			this.BtnClose.Name = "BtnClose";
			this.BtnClose.Size = new System.Drawing.Size(75, 23);
			this.BtnClose.TabIndex = 0;
			this.BtnClose.Text = "閉じる";
			this.BtnClose.UseVisualStyleBackColor = true;
			// 
			// FrmTime
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.BtnClose;
			this.ClientSize = new System.Drawing.Size(284, 101);
			this.Controls.Add(this.BtnClose);
			this.Name = "FrmTime";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "時間";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
