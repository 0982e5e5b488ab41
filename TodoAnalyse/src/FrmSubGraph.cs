/*
 * Lets the user pick which items a graph plots, and their colours, from a checklist, storing every
 * choice in the IniSettings object and asking the FrmGraph to redraw. The constructor rebuilds the
 * list from the "graph", "graph1" and "graph2" settings, and each check or selection rewrites
 * "graph" and "graph_select" before calling show_Img. Sets of keys are kept as strings with each
 * key wrapped in spaces, so a test such as " A " cannot match part of another key. Colour choices
 * are written back as two matching lists of keys and ARGB values.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace TodoAnalyse
{
    public partial class FrmSubGraph : Form
    {
        /// <summary>
        /// Maps each list item's displayed text back to its key, so duplicate display texts
        /// collapse to the last key added.
        /// </summary>
        private Hashtable ht_table = new Hashtable();
        private ArrayList ary_Detail_Key = new ArrayList();

        /// <summary>
        /// Key to ARGB colour, held either as a numeric string or as an int; ToString handles both.
        /// </summary>
        private Hashtable htcolor = new Hashtable();
        private FrmGraph fg;
        private datadetail ddt2;
        private datadetail ddtH2;

        private IniSettings ini;

        public FrmSubGraph(FrmGraph fg, datadetail ddt2,datadetail ddtH2, IniSettings ini, ArrayList aryKey)
        {
            InitializeComponent();
            this.fg = fg;
            this.ddt2 = ddt2;
            this.ddtH2 = ddtH2;
            this.ini = ini;

            string ss = this.ini.get("subgraph");
            checkBox1.Checked = ss.Equals("1");

            string _g = ini.get("graph");
            
            string _g1 = ini.get("graph1");
            string _g2 = ini.get("graph2");
            // Splitting on a single space leaves empty entries between adjacent keys, e.g. " a  b
            // " gives "", "a", "", "", "b", "", so keys and colours pair up only by matching
            // positions.
            string[] ary1 = _g1.Split(" ".ToCharArray());
            string[] ary2 = _g2.Split(" ".ToCharArray());
            for (int ix = 0; ix < ary1.Length; ix++)
            {
                if ( ary1[ix].Length > 0 )
                    if (ary2[ix].Length > 0)
                        htcolor[ary1[ix]] = ary2[ix];
            }

            ary_Detail_Key = aryKey;

            listView1.CheckBoxes = true;
            //頭項目の詳細
            foreach (String k in ary_Detail_Key)
            {
                // The display text comes from ddt2 first, then falls back to column 2 of the first
                // ddtH2 row whose column 1 equals the key; keys with no text get no list item.
                string s = ddt2.get_from_0_to_1(k, 1);
                if (s.Trim().Length == 0)
                {
                    ArrayList rows=ddtH2.Rows;
                    foreach (string[] v in rows)
                    {
                        if (v[1].Equals(k))
                        {
                            s = v[2];
                            break;
                        }
                    }
                }
                if (s.Trim().Length == 0) continue;
                ht_table[s] = k;
                ListViewItem item = new ListViewItem(s);

                if (_g.Contains(" " + k + " "))
                    item.Checked = true;
                if (_g1.Contains(" " + k + " "))
                    item.ForeColor = Color.FromArgb(int.Parse(htcolor[k].ToString()));
                listView1.Items.Add(item);
            }
            {
                //割合
                ListViewItem item = new ListViewItem("○率");
                if (_g.Contains(" ○率 "))
                    item.Checked = true;
                // The two fixed items fall back to red or blue when no usable colour was saved,
                // and that default is kept in htcolor.
                if (_g1.Contains(" ○率 "))
                {
                    try
                    {
                        item.ForeColor = Color.FromArgb(int.Parse(htcolor["○率"].ToString()));
                    }
                    catch
                    {
                        htcolor["○率"] = Color.Red.ToArgb();
                        item.ForeColor = Color.FromArgb(int.Parse(htcolor["○率"].ToString()));
                    }
                }
                ht_table["○率"] = "○率";
                listView1.Items.Add(item);
                //カウント
                ListViewItem item1 = new ListViewItem("カウント");
                if (_g.Contains(" カウント "))
                    item1.Checked = true;
                if (_g1.Contains(" カウント "))
                {
                    try
                    {
                        item1.ForeColor = Color.FromArgb(int.Parse(htcolor["カウント"].ToString()));
                    }
                    catch
                    {
                        htcolor["カウント"] = Color.Blue.ToArgb();
                        item1.ForeColor = Color.FromArgb(int.Parse(htcolor["カウント"].ToString()));
                    }
                }
                ht_table["カウント"] = "カウント";
                listView1.Items.Add(item1);
            }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            button2.Enabled = listView1.SelectedItems.Count == 1;
            if (listView1.SelectedIndices.Count > 0)
                _show();
        }

        private void _show()
        {
            // Builds the plotted-key string from checked items plus the selected item, e.g.
            // checked A and B with C selected gives " A  B  C ".
            string work_graph = "";
            string work_select = "";
            //選択項目の登録
            for (int ix = 0; ix < listView1.Items.Count; ix++)
            {
                if (listView1.Items[ix].Checked)
                    work_graph += " " + ht_table[listView1.Items[ix].Text] + " ";
            }
            if (listView1.SelectedItems.Count > 0)
            {
                work_select = " " + ht_table[listView1.SelectedItems[0].Text] + " ";
                // A selected item that is already checked is not added twice.
                if (work_graph.Contains(work_select) == false)
                    work_graph += work_select;
            }
            ini.set("graph", work_graph);
            ini.set("graph_select", work_select);
            fg.show_Img(true);
        }
        
        private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            _show();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            colorDialog1.FullOpen = true;

            if (colorDialog1.ShowDialog() == DialogResult.OK)
            {
                listView1.SelectedItems[0].ForeColor = colorDialog1.Color;
                // Stores the colour under the item's key rather than its display text.
                htcolor[ht_table[listView1.SelectedItems[0].Text]] = colorDialog1.Color.ToArgb().ToString();

                string graph = "";
                string value = "";
                
                // Both strings come from one pass over htcolor, so their entries stay in the same
                // order and the constructor can pair them by position.
                foreach (String k in htcolor.Keys)
                {
                    graph += " " + k + " ";
                    value += " " + htcolor[k] + " ";
                }
                ini.set("graph1", graph);
                ini.set("graph2", value);
                // Stays disabled until the selection changes again.
                button2.Enabled = false;
                _show();
            }
        }

        private void FrmSubGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Position and size are saved here and restored by FrmSubGraph_Load.
            ini.set("form3XX", this.Location.X);
            ini.set("form3YY", this.Location.Y);

            ini.set("form3X", this.Width);
            ini.set("form3Y", this.Height);
            ini.set("subgraph", checkBox1.Checked ? 1 : 0);
        }

        private void FrmSubGraph_Load(object sender, EventArgs e)
        {
            int x = ini.getInt("form3X", 0);
            int y = ini.getInt("form3Y", 0);
            int xx = ini.getInt("form3XX", 0);
            int yy = ini.getInt("form3YY", 0);

            // A saved size of zero means nothing was stored, so the designer bounds stay;
            // positions slightly off-screen are still accepted.
            if (x > 0 && y > 0 && xx > -10 && yy > -10)
            {
                this.SetBounds(
                    xx,
                    yy,
                    x,
                    y);
            }
        }

        
    }
}
