// Plain stand-in for the ReoGrid spreadsheet control (unvell.ReoGrid): the WPF control.
// Shows the current worksheet as a plain grid, one TextBox (or CheckBox) per cell, and a row of
// sheet tabs. No styles, borders or drawing beyond that.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using unvell.ReoGrid.CellTypes;

namespace unvell.ReoGrid
{
    /// <summary>
    /// 表格控件。Children[0] 为外层 Grid，其 Children[0] 为表头栏（程序会隐藏或改宽），
    /// 其后为单元格区域和工作表标签栏。
    /// </summary>
    public class ReoGridControl : Grid
    {
        private readonly List<Worksheet> sheets = new List<Worksheet>();
        private readonly Grid cellGrid = new Grid();
        private readonly StackPanel tabs = new StackPanel { Orientation = Orientation.Horizontal };
        private Worksheet current;
        private Cell focused;
        private bool pending;

        public event EventHandler CurrentWorksheetChanged;

        public ReoGridControl()
        {
            Grid outer = new Grid();
            outer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            outer.RowDefinitions.Add(new RowDefinition());
            outer.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            Grid header = new Grid();
            ScrollViewer scroll = new ScrollViewer { Content = cellGrid, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto };
            SetRow(scroll, 1);
            SetRow(tabs, 2);
            outer.Children.Add(header);
            outer.Children.Add(scroll);
            outer.Children.Add(tabs);
            Children.Add(outer);
            AddWorksheet(CreateWorksheet());
        }

        /// <summary>
        /// This value is stored but never read here, while ReoGrid uses it to show or hide the
        /// new-sheet button on the sheet tab bar.
        /// </summary>
        public bool SheetTabNewButtonVisible { get; set; }

        public Worksheet CurrentWorksheet
        {
            get { return current; }
            set
            {
                if (current == value) return;
                current = value;
                Refresh();
                if (CurrentWorksheetChanged != null) CurrentWorksheetChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>把模板读入当前工作表</summary>
        public string LoadFromFile
        {
            set { current.Load(value); }
        }

        public Worksheet CreateWorksheet()
        {
            return new Worksheet("Sheet" + (sheets.Count + 1), 20, 10);
        }

        public void AddWorksheet(Worksheet sheet)
        {
            sheets.Add(sheet);
            sheet.Changed += Refresh;
            if (current == null) CurrentWorksheet = sheet;
            else Refresh();
        }

        public Worksheet GetWorksheetByName(string name)
        {
            return sheets.Find(s => s.Name == name);
        }

        /// <summary>合并多次变化，空闲时重画一次</summary>
        private void Refresh()
        {
            if (pending) return;
            pending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(Draw));
        }

        /// <summary>
        /// Builds one plain TextBox or CheckBox per visible cell and ignores font name, size,
        /// borders and number formats, while ReoGrid paints cells itself with their full style.
        /// </summary>
        private void Draw()
        {
            pending = false;
            tabs.Children.Clear();
            foreach (Worksheet s in sheets)
            {
                Worksheet ws = s;
                Button tab = new Button { Content = ws.Name, FontWeight = ws == current ? FontWeights.Bold : FontWeights.Normal };
                tab.Click += (o, e) => CurrentWorksheet = ws;
                tabs.Children.Add(tab);
            }
            cellGrid.Children.Clear();
            cellGrid.RowDefinitions.Clear();
            cellGrid.ColumnDefinitions.Clear();
            Worksheet sheet = current;
            // 被合并单元格覆盖的位置不单独显示
            bool[,] covered = new bool[sheet.Rows, sheet.Columns];
            for (int r = 0; r < sheet.Rows; r++)
                for (int c = 0; c < sheet.Columns; c++)
                {
                    Cell m = sheet.GetCell(r, c);
                    for (int i = 0; i < m.RowSpan; i++)
                        for (int j = 0; j < m.ColSpan; j++)
                            if ((i > 0 || j > 0) && r + i < sheet.Rows && c + j < sheet.Columns) covered[r + i, c + j] = true;
                }
            for (int c = 0; c < sheet.Columns; c++)
                cellGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto, MinWidth = 60 });
            for (int r = 0; r < sheet.Rows; r++)
            {
                cellGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto, MinHeight = sheet.GetRowHeight(r) });
                for (int c = 0; c < sheet.Columns; c++)
                {
                    Cell cell = sheet.GetCell(r, c);
                    if (covered[r, c]) continue;
                    FrameworkElement box = cell.Body is CheckBoxCell ? CheckBoxOf(cell) : TextBoxOf(sheet, cell);
                    box.PreviewMouseUp += (o, e) =>
                    {
                        Point p = e.GetPosition(this);
                        sheet.OnCellMouseUp(cell, p.X, p.Y);
                    };
                    box.GotFocus += (o, e) => focused = cell;
                    // 重画后焦点回到原来的单元格
                    if (cell == focused) box.Loaded += (o, e) => box.Focus();
                    SetRow(box, r);
                    SetColumn(box, c);
                    SetRowSpan(box, cell.RowSpan);
                    SetColumnSpan(box, cell.ColSpan);
                    cellGrid.Children.Add(box);
                }
            }
        }

        private static FrameworkElement CheckBoxOf(Cell cell)
        {
            CheckBoxCell body = (CheckBoxCell)cell.Body;
            CheckBox box = new CheckBox { IsChecked = body.IsChecked, IsEnabled = !cell.IsReadOnly, HorizontalAlignment = HorizontalAlignment.Center };
            box.Click += (o, e) => body.IsChecked = box.IsChecked == true;
            return box;
        }

        private static FrameworkElement TextBoxOf(Worksheet sheet, Cell cell)
        {
            TextBox box = new TextBox
            {
                Text = cell.DisplayText,
                IsReadOnly = cell.IsReadOnly || sheet.HasSettings(WorksheetSettings.Edit_Readonly),
                TextWrapping = TextWrapping.Wrap,
                TextAlignment = cell.Style.HAlign == ReoGridHorAlign.Center ? TextAlignment.Center : TextAlignment.Left,
                FontWeight = cell.Style.Bold ? FontWeights.Bold : FontWeights.Normal,
            };
            box.LostFocus += (o, e) =>
            {
                if (box.IsReadOnly || box.Text == cell.DisplayText) return;
                if (!sheet.EndEdit(cell, box.Text)) box.Text = cell.DisplayText;
            };
            return box;
        }
    }
}
