// Plain stand-in for the ReoGrid spreadsheet control (unvell.ReoGrid): the worksheet data model.
// Only the members MelraFen calls. No WPF types here, so sheet logic also runs under Mono.
using System;
using System.Collections.Generic;
using System.Xml;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.DataFormat;
using unvell.ReoGrid.Events;

namespace unvell.ReoGrid
{
    /// <summary>
    /// 工作表：行列单元格、行高、设置与事件。模板文件格式（纯 XML）：
    /// &lt;sheet rows="R" cols="C"&gt;
    ///   &lt;row index="0" height="30" readonly="1"/&gt;
    ///   &lt;cell address="A1" colspan="2" rowspan="1" readonly="1" checkbox="1" format="number" align="center" bold="1"&gt;文本&lt;/cell&gt;
    ///   &lt;named-range name="NSRSBH,纳税人识别号" address="B2"&gt;1&lt;/named-range&gt;
    /// &lt;/sheet&gt;
    /// named-range 由程序自己的 SetJDMCS 读取，这里不用。
    /// </summary>
    public class Worksheet
    {
        private List<Cell[]> cells = new List<Cell[]>();
        private List<ushort> heights = new List<ushort>();
        private int cols;
        private WorksheetSettings settings;

        public const ushort DefaultRowHeight = 20;

        public Worksheet() : this("Sheet1", 20, 10) { }

        internal Worksheet(string name, int rows, int columns)
        {
            Name = name;
            Resize(rows, columns);
        }

        public string Name { get; set; }
        public int Rows { get { return cells.Count; } }
        public int RowCount { get { return cells.Count; } }
        public int Columns { get { return cols; } }
        public int ColumnCount { get { return cols; } }
        public RangePosition SelectionRange { get; set; }
        public WorksheetSelectionMode SelectionMode { get; set; }

        /// <summary>最后一个有内容的行</summary>
        public int MaxContentRow
        {
            get
            {
                for (int r = cells.Count - 1; r >= 0; r--)
                    foreach (Cell c in cells[r])
                        if (c.Data != null && c.Data.ToString() != "") return r;
                return 0;
            }
        }

        public event EventHandler<CellMouseEventArgs> CellMouseUp;
        public event EventHandler<CellEventArgs> CellDataChanged;
        public event EventHandler<CellAfterEditEventArgs> AfterCellEdit;
        public event EventHandler<FileLoadedEventArgs> FileLoaded;

        /// <summary>数据、行列变化后通知界面重画</summary>
        internal event Action Changed;

        public object this[int row, int col]
        {
            get { Cell c = GetCell(row, col); return c == null ? null : c.Data; }
            set { cells[row][col].Data = value; }
        }

        public Cell GetCell(int row, int col)
        {
            if (row < 0 || col < 0 || row >= cells.Count || col >= cols) return null;
            return cells[row][col];
        }

        public Cell GetCell(CellPosition pos) { return GetCell(pos.Row, pos.Col); }

        public Cell GetCell(string address)
        {
            CellPosition pos;
            return CellPosition.TryParse(address, out pos) ? GetCell(pos) : null;
        }

        public object GetCellData(int row, int col) { return this[row, col]; }
        public void SetCellData(int row, int col, object data) { this[row, col] = data; }
        public void SetCellData(CellPosition pos, object data) { this[pos.Row, pos.Col] = data; }

        public bool HasSettings(WorksheetSettings s) { return (settings & s) == s; }

        public void SetSettings(WorksheetSettings s, bool value)
        {
            settings = value ? settings | s : settings & ~s;
            OnChanged();
        }

        public ushort GetRowHeight(int row) { return heights[row]; }

        public void SetRowsHeight(int row, int count, ushort height)
        {
            for (int r = row; r < row + count && r < heights.Count; r++) heights[r] = height;
            OnChanged();
        }

        public void InsertRows(int row, int count)
        {
            for (int i = 0; i < count; i++)
            {
                cells.Insert(row, NewRow());
                heights.Insert(row, DefaultRowHeight);
            }
            Renumber();
        }

        public void DeleteRows(int row, int count)
        {
            cells.RemoveRange(row, count);
            heights.RemoveRange(row, count);
            Renumber();
        }

        /// <summary>复制单元格内容、类型、格式、只读与合并（不复制 Tag）</summary>
        public void CopyRange(RangePosition from, RangePosition to)
        {
            for (int r = 0; r <= from.EndPos.Row - from.StartPos.Row; r++)
                for (int c = 0; c <= from.EndPos.Col - from.StartPos.Col; c++)
                {
                    Cell s = GetCell(from.StartPos.Row + r, from.StartPos.Col + c);
                    Cell d = GetCell(to.StartPos.Row + r, to.StartPos.Col + c);
                    if (s == null || d == null) continue;
                    d.Body = s.Body is CheckBoxCell ? new CheckBoxCell(d) : null;
                    d.IsReadOnly = s.IsReadOnly;
                    d.DataFormat = s.DataFormat;
                    d.Style = new CellStyle { HAlign = s.Style.HAlign, Bold = s.Style.Bold, FontName = s.Style.FontName, FontSize = s.Style.FontSize };
                    d.RowSpan = s.RowSpan;
                    d.ColSpan = s.ColSpan;
                    d.Data = s.Data;
                }
            OnChanged();
        }

        /// <summary>
        /// This always returns an empty BorderInfo, while ReoGrid reports the borders actually set
        /// on the range.
        /// </summary>
        public BorderInfo GetRangeBorders(RangePosition range, BorderPositions pos, bool same) { return new BorderInfo(); }
        /// <summary>
        /// This empty body drops the style, while ReoGrid draws the given borders on the range.
        /// </summary>
        public void SetRangeBorders(RangePosition range, BorderPositions pos, RangeBorderStyle style) { }

        /// <summary>读入模板，保留工作表名称、事件和设置，然后触发 FileLoaded</summary>
        public void Load(string path)
        {
            // Reads only the plain XML layout described on the class, not ReoGrid's own file
            // formats or Excel workbooks.
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            XmlElement root = doc.DocumentElement;
            cells.Clear();
            heights.Clear();
            Resize(int.Parse(root.GetAttribute("rows")), int.Parse(root.GetAttribute("cols")));
            foreach (XmlElement e in root.GetElementsByTagName("row"))
            {
                int r = int.Parse(e.GetAttribute("index"));
                if (e.HasAttribute("height")) heights[r] = ushort.Parse(e.GetAttribute("height"));
                if (e.GetAttribute("readonly") == "1")
                    foreach (Cell c in cells[r]) c.IsReadOnly = true;
            }
            foreach (XmlElement e in root.GetElementsByTagName("cell"))
            {
                Cell c = GetCell(e.GetAttribute("address"));
                if (e.HasAttribute("readonly")) c.IsReadOnly = e.GetAttribute("readonly") == "1";
                if (e.GetAttribute("checkbox") == "1") c.Body = new CheckBoxCell(c);
                if (e.GetAttribute("format") == "number") c.DataFormat = CellDataFormatFlag.Number;
                if (e.GetAttribute("align") == "center") c.Style.HAlign = ReoGridHorAlign.Center;
                c.Style.Bold = e.GetAttribute("bold") == "1";
                if (e.HasAttribute("colspan")) c.ColSpan = int.Parse(e.GetAttribute("colspan"));
                if (e.HasAttribute("rowspan")) c.RowSpan = int.Parse(e.GetAttribute("rowspan"));
                c.data = c.Body != null ? (object)false : e.InnerText == "" ? null : e.InnerText;
            }
            OnChanged();
            if (FileLoaded != null) FileLoaded(this, new FileLoadedEventArgs(path));
        }

        private void Resize(int rows, int columns)
        {
            cols = columns;
            for (int r = 0; r < rows; r++)
            {
                cells.Add(NewRow());
                heights.Add(DefaultRowHeight);
            }
            Renumber();
        }

        private Cell[] NewRow()
        {
            Cell[] row = new Cell[cols];
            for (int c = 0; c < cols; c++) row[c] = new Cell(this, c);
            return row;
        }

        private void Renumber()
        {
            for (int r = 0; r < cells.Count; r++)
                foreach (Cell c in cells[r]) c.Row = r;
            OnChanged();
        }

        internal void OnChanged() { if (Changed != null) Changed(); }

        internal void OnCellDataChanged(Cell cell)
        {
            OnChanged();
            if (CellDataChanged != null) CellDataChanged(this, new CellEventArgs(cell));
        }

        /// <summary>界面点击单元格：选中并触发 CellMouseUp</summary>
        internal void OnCellMouseUp(Cell cell, double x, double y)
        {
            SelectionRange = cell.PositionAsRange;
            if (CellMouseUp != null) CellMouseUp(this, new CellMouseEventArgs(cell, new CellPosition(cell.Row, cell.Column), new AbsolutePoint(x, y)));
        }

        /// <summary>界面结束编辑：触发 AfterCellEdit，未取消则写入数据；返回是否写入</summary>
        internal bool EndEdit(Cell cell, object newData)
        {
            CellAfterEditEventArgs e = new CellAfterEditEventArgs(cell, newData);
            if (AfterCellEdit != null) AfterCellEdit(this, e);
            if (e.EndReason == EndEditReason.Cancel) return false;
            cell.Data = e.NewData;
            return true;
        }
    }
}
