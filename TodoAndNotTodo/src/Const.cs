using System.Windows.Forms;

namespace TodoAndNotTodo
{
    /// <summary>
    /// 定義定数
    /// </summary>
    public class Const
    {
        /// <summary>
        /// Field indexes of a task in data/todo.txt: the estimate in minutes and the start stamp.
        /// </summary>
        public const int sagyo_3 = 3;
        public const int start_4 = 4;
    }
}
