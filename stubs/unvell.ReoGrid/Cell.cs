// Plain stand-in for the ReoGrid spreadsheet control (unvell.ReoGrid): cells, positions, cell types,
// enums and event arguments. Only the members MelraFen calls. No WPF types here.
using System;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.DataFormat;

namespace unvell.ReoGrid
{
    /// <summary>单元格</summary>
    public class Cell
    {
        private readonly Worksheet sheet;
        internal object data;

        internal Cell(Worksheet sheet, int column)
        {
            this.sheet = sheet;
            Column = column;
            Style = new CellStyle();
            Border = new BorderInfo();
            RowSpan = 1;
            ColSpan = 1;
        }

        public int Row { get; internal set; }
        public int Column { get; private set; }
        public object Tag { get; set; }
        public bool IsReadOnly { get; set; }
        public object Body { get; internal set; }
        /// <summary>替身不算公式，单元格都是普通值</summary>
        public string Formula { get { return null; } }
        public CellDataFormatFlag DataFormat { get; internal set; }
        public CellStyle Style { get; internal set; }
        public BorderInfo Border { get; private set; }
        internal int RowSpan { get; set; }
        internal int ColSpan { get; set; }

        /// <summary>数据；值改变时触发工作表的 CellDataChanged</summary>
        public object Data
        {
            get { return data; }
            set
            {
                if (Equals(data, value)) return;
                data = value;
                sheet.OnCellDataChanged(this);
            }
        }

        public string Address { get { return new CellPosition(Row, Column).ToAddress(); } }
        /// <summary>
        /// This gives data.ToString() with no number or date formatting, while ReoGrid's
        /// DisplayText is the value as formatted by the cell's data format.
        /// </summary>
        public string DisplayText { get { return data == null ? "" : data.ToString(); } }

        /// <summary>单元格所占区域（合并单元格为整个合并区域）</summary>
        public RangePosition PositionAsRange
        {
            get { return new RangePosition(new CellPosition(Row, Column), new CellPosition(Row + RowSpan - 1, Column + ColSpan - 1)); }
        }

        /// <summary>界面按内容自动排版，行高无需另行调整</summary>
        public void ExpandRowHeight() { }
    }

    public class CellStyle
    {
        public ReoGridHorAlign HAlign { get; set; }
        public bool Bold { get; set; }
        public string FontName { get; set; } = "宋体";
        public float FontSize { get; set; } = 10f;
    }

    public class BorderInfo
    {
        public RangeBorderStyle Top { get; set; }
        public RangeBorderStyle InsideVertical { get; set; }
    }

    /// <summary>边框样式：界面不画边框，仅作传递</summary>
    public struct RangeBorderStyle { }

    public struct CellPosition
    {
        public CellPosition(int row, int col) { Row = row; Col = col; }

        public int Row { get; private set; }
        public int Col { get; private set; }

        /// <summary>如 (5,1) 为 "B6"</summary>
        public string ToAddress()
        {
            string letters = "";
            for (int c = Col + 1; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + (Row + 1);
        }

        internal static bool TryParse(string address, out CellPosition pos)
        {
            pos = new CellPosition();
            int i = 0, col = 0, row;
            address = address.Trim().ToUpper();
            while (i < address.Length && address[i] >= 'A' && address[i] <= 'Z')
                col = col * 26 + (address[i++] - 'A' + 1);
            if (i == 0 || !int.TryParse(address.Substring(i), out row) || row < 1) return false;
            pos = new CellPosition(row - 1, col - 1);
            return true;
        }
    }

    public struct RangePosition
    {
        public RangePosition(CellPosition start, CellPosition end) { StartPos = start; EndPos = end; }

        public CellPosition StartPos { get; private set; }
        public CellPosition EndPos { get; private set; }
        public int Row { get { return StartPos.Row; } }
    }

    [Flags]
    public enum WorksheetSettings
    {
        Edit_Readonly = 1,
        Edit_ReadOnly = Edit_Readonly,
        View_ShowRowHeader = 2,
        View_ShowColumnHeader = 4,
        View_ShowVerScroll = 8,
        View_ShowHorScroll = 16,
        Edit_DisableRangeInsertion = 32,
        Edit_DisableHeaderDrag = 64,
        Edit_AllowAdjustRowHeight = 128,
    }

    public enum WorksheetSelectionMode { Cell, Column }
    public enum BorderPositions { All }
    public enum ReoGridHorAlign { Left, Center }
    public enum EndEditReason { NormalFinish, Cancel }
}

namespace unvell.ReoGrid.CellTypes
{
    /// <summary>复选框单元格（只来自模板，由 CopyRange 复制）</summary>
    public class CheckBoxCell
    {
        internal CheckBoxCell(Cell cell) { Cell = cell; }

        public Cell Cell { get; private set; }

        /// <summary>勾选状态即单元格数据；改变时触发工作表的 CellDataChanged</summary>
        public bool IsChecked
        {
            get { return Cell.Data is bool && (bool)Cell.Data; }
            set { Cell.Data = value; }
        }
    }
}

namespace unvell.ReoGrid.DataFormat
{
    public enum CellDataFormatFlag { General, Number }
}

namespace unvell.ReoGrid.Events
{
    public class CellEventArgs : EventArgs
    {
        public CellEventArgs(Cell cell) { Cell = cell; }
        public Cell Cell { get; private set; }
    }

    public class CellMouseEventArgs : CellEventArgs
    {
        public CellMouseEventArgs(Cell cell, CellPosition pos, AbsolutePoint point) : base(cell) { CellPosition = pos; AbsolutePosition = point; }
        public CellPosition CellPosition { get; private set; }
        public AbsolutePoint AbsolutePosition { get; private set; }
    }

    /// <summary>鼠标相对控件的位置</summary>
    public struct AbsolutePoint
    {
        public AbsolutePoint(double x, double y) { X = x; Y = y; }
        public double X { get; private set; }
        public double Y { get; private set; }
    }

    public class CellAfterEditEventArgs : CellEventArgs
    {
        public CellAfterEditEventArgs(Cell cell, object newData) : base(cell) { NewData = newData; }
        public object NewData { get; set; }
        public EndEditReason EndReason { get; set; }
    }

    public class FileLoadedEventArgs : EventArgs
    {
        public FileLoadedEventArgs(string filename) { Filename = filename; }
        public string Filename { get; private set; }
    }
}

// 程序 using 了但未使用其中类型的命名空间
namespace unvell.ReoGrid.Actions { internal class Namespace { } }
namespace unvell.ReoGrid.Print { internal class Namespace { } }
namespace unvell.ReoGrid.IO { internal class Namespace { } }
namespace unvell.ReoGrid.Views { internal class Namespace { } }
namespace unvell.ReoGrid.Rendering { internal class Namespace { } }
namespace unvell.ReoGrid.Main { internal class Namespace { } }
namespace unvell.ReoGrid.Interaction { internal class Namespace { } }
namespace unvell.ReoGrid.Helper { internal class Namespace { } }
namespace unvell.ReoGrid.Graphics { internal class Namespace { } }
namespace unvell.ReoGrid.Formula { internal class Namespace { } }
namespace unvell.ReoGrid.Editor { internal class Namespace { } }
namespace unvell.ReoGrid.Data { internal class Namespace { } }
namespace unvell.ReoGrid.Demo.Data { internal class Namespace { } }
namespace unvell.ReoGridEditor { internal class Namespace { } }
