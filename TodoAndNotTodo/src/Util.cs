/*
 * Static helpers for a Windows Forms app. They build folder paths next to the running assembly,
 * read and write a Shift_JIS record file, convert timestamp and minute strings, match a text
 * filter and total scheduled working minutes. In the record format, each record is a field line
 * with every field followed by two tabs, then a body line ending in two tabs, each line closed by
 * CRLF. writeFile and AppendFile produce this format and readFile splits it back. AppendFile puts
 * a yyyyMMddHHmmss stamp first, which readFile returns in ary0 and getDataStr reformats.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Reflection;

namespace TodoAndNotTodo
{
	public class Util
	{
        public static string GetDataPath(string str)
		{
			return Path.Combine(GetAppPath("data"), str);
		}
		public static string GetHistoryPath(string str)
		{
			return Path.Combine(GetAppPath("History"),str);
		}
		public static string GetOldPath(string str)
		{
			return Path.Combine(GetAppPath("Old"), str);
		}
		/// <summary>
		/// Creates the subfolder if it is missing, so GetDataPath, GetHistoryPath and GetOldPath
		/// always return a path inside an existing folder.
		/// </summary>
		public static string GetAppPath(string str)
		{
			string basepath=GetAppPath();
			string p=Path.Combine(basepath,str);
			if(!Directory.Exists(p)){
				Directory.CreateDirectory(p);
			}
			return p;
		}

		public static string GetAppPath()
		{
			return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
		}

		public static bool IsSaveMessage()
		{
			// True only when Yes is clicked; any other way of closing the box gives false.
			return (MessageBox.Show("選択した行を削除しますか？", "警告", MessageBoxButtons.YesNo) == DialogResult.Yes);
		}

		public static void readFile(string filename,
			out ArrayList ary0,out ArrayList ary1,out ArrayList ary2)
		{
			// Passing true allows a single retry if the first read yields no text.
			readFile(filename,out ary0,out ary1,out ary2,true);
		}
		public static void readFile(string filename,
			out ArrayList ary0,out ArrayList ary1,out ArrayList ary2,bool isfirst)
		{
			ary0 = new ArrayList();
			ary1 = new ArrayList();
			ary2 = new ArrayList();
			int filesize=0;
			if (File.Exists(filename)){
				using (StreamReader sr1 = new StreamReader(filename, System.Text.Encoding.GetEncoding("Shift_Jis"))){
					string sr2=sr1.ReadToEnd();
					filesize=sr2.Length;
					// Splitting on the tab-tab-CRLF that ends every line gives field lines at even
					// indexes and bodies at odd ones. The writer's last field tab pair is consumed
					// here, so "a\t\tb\t\t\r\n" leaves "a\t\tb", which splits into {a, b}.
					string[] sr3 = sr2.Split(new string[1]{"\t\t\r\n"}, StringSplitOptions.None);
					for(int i=0;i<sr3.Length;i++){
						if(i%2==0){
							string[] sr4 = sr3[i].Split(new string[1]{"\t\t"}, StringSplitOptions.None);
							// The empty piece after the final separator ends reading, and so does
							// a record whose first field is empty.
							if(sr4[0].Length==0){
								break;
							}
							ary0.Add(sr4[0]);
							ary1.Add(sr4);
						}
						else{
							ary2.Add(sr3[i]);
						}
					}
					// Pads a missing body so ary1 and ary2 stay index-aligned, as writeFile
					// expects.
					if(ary1.Count!=ary2.Count){
						ary2.Add("");
					}
				}
				FileInfo finfo=new FileInfo(filename);
				long filesize2=finfo.Length;
				// The file has bytes but decoding produced no text. The user is warned and the
				// file is read once more with isfirst false, so there are at most two attempts.
				if(filesize2>0 && filesize==0){
					if(isfirst){
						MessageBox.Show(filename+"の読み込みに失敗しました");
						readFile(filename,out ary0,out ary1,out ary2,false);
					}
				}
			}
		}
		public static void writeFile(string filename,
			ArrayList ary1,ArrayList ary2)
		{
			string data="";
			for(int i=0;i<ary1.Count;i++){
				// Each ary1 item must be a string[], and ary2 needs at least as many items as
				// ary1.
				string[] strary=(string[])ary1[i];
				for(int j=0;j<strary.Length;j++){
					data=data+strary[j]+"\t\t";
				}
				data+="\r\n";
				data=data+ary2[i]+"\t\t";
				data+="\r\n";
			}
			StreamWriter sw1 = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding("Shift_Jis"));
			sw1.Write(data);
			sw1.Close();
		}

		public static void AppendFile(string filename,string[] strs,string data)
		{
			string data2=System.DateTime.Now.ToString("yyyyMMddHHmmss");
			data2+="\t\t";
			for(int j=0;j<strs.Length;j++){
				data2=data2+strs[j]+"\t\t";
			}
			data2+="\r\n";
			data2=data2+data+"\t\t";
			data2+="\r\n";
			StreamWriter sw1 = new StreamWriter(filename, true, System.Text.Encoding.GetEncoding("Shift_Jis"));
			sw1.Write(data2);
			sw1.Close();
		}

		public static string getDataStr(string str)
		{
			// Needs at least 14 characters; a shorter string throws ArgumentOutOfRangeException.
			return str.Substring(0,4)+"/"+str.Substring(4,2)+"/"+str.Substring(6,2)+" "+
				str.Substring(8,2)+":"+str.Substring(10,2)+":"+str.Substring(12,2);

		}

		public static string getWeek(string str)
		{
			DateTime dtm=DateTime.ParseExact(str,"yyyy/MM/dd HH:mm:ss",null);
			// DayOfWeek counts from Sunday as 0, which indexes one character of the seven.
			string week="日月火水木金土".Substring((int)dtm.DayOfWeek,1);
			return week;
		}

		public static string getDataStr2(string str)
		{
			// Picks digits at fixed positions of "yyyy/MM/dd HH:mm:ss", reversing getDataStr.
			return str.Substring(0,4)+str.Substring(5,2)+str.Substring(8,2)+str.Substring(11,2)+str.Substring(14,2)+str.Substring(17,2);
		}

		/// <summary>
		/// Turns "yyyyMMdd" into "yyyy/MM/dd".
		/// </summary>
		public static string getDataStr3(string str)
		{
			return str.Substring(0,4)+"/"+str.Substring(4,2)+"/"+str.Substring(6,2);
		}

		/// <summary>
		/// Returns the length of str and how often c stands in it, e.g. "0110" and '0' give {4,2}.
		/// </summary>
		public static int[] getint(string str,char c)
		{
			int cnt=0;
			foreach(char ch in str){
				if(ch==c){
					cnt++;
				}
			}
			return new int[]{str.Length,cnt};
		}

		public static string getTimeStr(string str)
		{
			if(str==null || str.Length==0 || str=="0"){
				return "";
			}
			int tmp=0;
			try{
				tmp=int.Parse(str);
			}catch{}
			// For example, "125" gives 2 and 5, so "02:05". Text that cannot be parsed leaves tmp
			// at 0 and gives "00:00".
			int tmp2=tmp/60;
			int tmp3=tmp%60;
			return tmp2.ToString("00")+":"+tmp3.ToString("00");
		}

		public static int getTimeInt(string str)
		{
			try{
				string[] strs=str.Split(":".ToCharArray());
				// "02:05" gives 2*60+5 = 125. A missing colon or non-numeric part falls through to
				// 0.
				return int.Parse(strs[0])*60+int.Parse(strs[1]);
			}catch{}
			return 0;
		}

		public static bool istextfilter(string str,string str2)
		{
			// Terms are space-separated and compared case-insensitively. A term starting with ^
			// rejects on a match, and every other term must occur. An empty filter passes. For
			// example, "Buy milk" passes "milk ^egg" but fails "milk tea".
			bool rt=true;
			string[] strs=str2.Split(" ".ToCharArray());
			for(int i=0;i<strs.Length;i++){
				if(strs[i].Length>0){
					if(strs[i].StartsWith("^")){
						if(str.ToLower().IndexOf(strs[i].Substring(1).ToLower())>=0){
							rt=false;
							break;
						}
					}else{
						if(str.ToLower().IndexOf(strs[i].ToLower())>=0){
							rt=true;
						}
						else{
							rt=false;
							break;
						}
					}
				}
			}
			return rt;
		}

		public static TimeSpan getdtdf(DateTime dtm,ArrayList ary1)
		{
			// Counts minutes from dtm to now inside schedule rows. Column 3 is a day name matched
			// against the culture's "dddd", and columns 4 and 5 are "HH:mm" start and end. For
			// example, with 09:00-18:00 rows for two days, a dtm of 17:00 on the first day and now
			// at 10:00 on the second day, the total is 60 + 60 = 120.
			TimeSpan rt;
			int mineta=0;
			if(ary1.Count==0){
				return DateTime.Now-dtm;
			}else{
				for(int j=0;j<100;j++){
					foreach(string[] strary in ary1){
						// Once dtm passes now, later days add nothing, so all loops stop.
						if(System.DateTime.Now<dtm){
							j=1000;
							break;
						}
						if(dtm.ToString("dddd").Equals(strary[3])){
							int ytime=int.Parse(strary[6].Substring(0,2));
							int ytime2=int.Parse(strary[6].Substring(3,2));
							int from=int.Parse(strary[4].Substring(0,2));
							int from2=int.Parse(strary[4].Substring(3,2));
							int from3=from*60+from2;
							int to=int.Parse(strary[5].Substring(0,2));
							int to2=int.Parse(strary[5].Substring(3,2));
							int to3=to*60+to2;
							// A time before the window is moved up to its start.
							if(dtm.Hour*60+dtm.Minute<from3){
								dtm=dtm.AddHours(from-dtm.Hour);
								dtm=dtm.AddMinutes(from2-dtm.Minute);
							}
							if(dtm.ToString("yyyyMMdd").Equals(DateTime.Now.ToString("yyyyMMdd"))){
								int nowtime=System.DateTime.Now.Hour*60+System.DateTime.Now.Minute;
								// Today inside the window counts only up to now; today before the
								// window counts nothing further.
								if(nowtime<=to3 && nowtime>=from3){
									mineta+=((System.DateTime.Now.Hour-dtm.Hour)*60+
										(System.DateTime.Now.Minute-dtm.Minute));
									j=1000;
									break;
								}else if(nowtime<from3){
									j=1000;
									break;
								}
							}
							if(dtm.Hour*60+dtm.Minute<to3){
								mineta+=((to-dtm.Hour)*60+to2-dtm.Minute);
							}
						}
					}
					// j below 100 means no stop was hit, so the count moves to midnight of the
					// next day, for at most 100 days.
					if(j<100){
						dtm=dtm.AddDays(1);
						dtm=dtm.AddHours(-dtm.Hour);
						dtm=dtm.AddMinutes(-dtm.Minute);
					}
				}
				if(mineta<0){
					mineta=0;
				}
				rt=new TimeSpan(0,mineta,0);
			}
			return rt;
		}
	}

}
