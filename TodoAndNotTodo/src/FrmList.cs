/*
 * Popup that lists the history names passing the filter, highest count first. Enter or a
 * double-click copies the chosen name into the caller's text box, puts the caret at the end and
 * closes. Escape closes without changing anything.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	/// <summary>
	/// 入力履歴の一覧（入力欄でF3）
	/// </summary>
	public class FrmList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.TextBox textBox1;

		/// <summary>
		/// ary holds string[]{name, count} from recent.txt. Names that pass the filter text are
		/// listed, the most entered first; equal counts keep their file order.
		/// </summary>
		public FrmList(string text,ArrayList ary,ref TextBox textBox1)
		{
			InitializeComponent();
			this.textBox1 = textBox1;

			ArrayList list = new ArrayList();
			foreach(string[] w in ary) {
				if(Util.istextfilter(w[0],text)) {
					int i = 0;
					// Insertion sort that moves past every entry with an equal or higher count.
					// For counts 3a, 5, 3b it builds [3a], then [5,3a], then [5,3a,3b]. A count
					// that is not a number makes int.Parse throw.
					while(i<list.Count && int.Parse(((string[])list[i])[1])>=int.Parse(w[1])) {
						i++;
					}
					list.Insert(i,w);
				}
			}
			foreach(string[] w in list) {
				listBox1.Items.Add(w[0]);
			}
			if(listBox1.Items.Count>0) {
				listBox1.SelectedIndex = 0;
			}
		}

		#region Windows フォーム デザイナで生成されたコード 

		private void InitializeComponent()
		{
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Name = "listBox1";
			this.listBox1.TabIndex = 0;
			this.listBox1.DoubleClick += new System.EventHandler(this.listBox1_DoubleClick);
			this.listBox1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listBox1_KeyDown);
			// 
			// FrmList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(300, 240);
			this.Controls.Add(this.listBox1);
			this.Name = "FrmList";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "入力履歴（Enterで入力、Escで閉じる）";
			this.ResumeLayout(false);

		}
		#endregion

		private void listBox1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode==Keys.Enter) {
				listBox1_DoubleClick(sender,e);
				// Marks Enter as handled so it does not go on to the list box.
				e.Handled = true;
			} else if(e.KeyCode==Keys.Escape) {
				Close();
			}
		}

		private void listBox1_DoubleClick(object sender, System.EventArgs e)
		{
			if(listBox1.SelectedItem!=null) {
				textBox1.Text = listBox1.SelectedItem.ToString();
				// Length with zero width puts the caret after the text with nothing selected.
				textBox1.Select(textBox1.Text.Length,0);
				Close();
			}
		}
	}
}
