/*
 * Holds the result of a hit test on the hex view: a hit type, a column, a row and x/y coordinates.
 * Code in the same assembly fills the internal fields, and other callers read them through
 * get-only properties.
 */
namespace PC_CCDP.function.hex
{
    /// <summary>
    /// HitTest情报
    /// </summary>
    public sealed class HitTestInfo
    {
        internal HitTestType type;
        internal int col;
        internal int row;
        internal int x;
        internal int y;

        /// <summary>
        /// X坐标
        /// </summary>
        public int X { get { return x; } }

        /// <summary>
        /// Y坐标
        /// </summary>
        public int Y { get { return y; } }

        /// <summary>
        /// 输出信息
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Doubled braces print literal braces, and x and y are left out, giving e.g. "{type:
            // …, col: 3, row: 0}".
            return string.Format("{{type: {0}, col: {1}, row: {2}}}", type, col, row);
        }

        /// <summary>
        /// 列ID
        /// </summary>
        public int ColumnIndex
        {
            get
            {
                return col;
            }
        }

        /// <summary>
        /// 行ID
        /// </summary>
        public int RowIndex
        {
            get
            {
                return row;
            }
        }
    }
}
