/*
 * Starts the main window, unless ShowPrevProcess returns true, in which case it exits at once.
 */
using System;
using System.Windows.Forms;

namespace TodoAndNotTodo
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			if(TodoAndNotTodo.ShowPrevProcess()) {
				return;
			}
			Application.Run(new TodoAndNotTodo());
		}
	}
}
