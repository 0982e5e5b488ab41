using System.Windows.Forms;

namespace TodoAndNotTodo
{
    /// <summary>
    /// 定義定数
    /// </summary>
    public class Const
    {
        /// <summary>
        /// Fixed numeric settings shared across forms.
        /// </summary>
        public const int sagyo_3 = 3;
        public const int start_4 = 4;
    }
}
