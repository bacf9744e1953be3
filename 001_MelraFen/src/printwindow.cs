/*
 * Turns a ReoGrid worksheet into rows of the flow table tab1 so it can be printed from fpage1.
 * Each worksheet row becomes a TableRow. Each existing cell becomes either a disabled checkbox or
 * a paragraph carrying the cell's alignment, weight, font and a reduced size. Horizontally merged
 * ranges become column spans, and rows after top2 up to and including table get thin black
 * borders. Clicking the print text prints fpage1.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;
using MelraFen.Common;
using System.Windows.Controls.Primitives;

namespace MelraFen
{
    /// <summary>
    /// PrintWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintWindow : Window
    {
        private int _top2 = 0;
        private int _table = 0;
        public PrintWindow()
        {
            InitializeComponent();
        }

        public PrintWindow(Worksheet sheet, int top2, int table)
        {
            InitializeComponent();
            _top2 = top2;
            _table = table;

            for (int row = 0; row < sheet.Rows; row++)
            {
                TableRow tr = new TableRow();
                // col is advanced inside the loop body, by one or by a merged cell's span.
                for (int col = 0; col < sheet.Columns; )
                {
                    // Cells that do not exist produce no TableCell, so such a row ends up with
                    // fewer cells than the sheet has columns.
                    var cell = sheet.GetCell(row, col);
                    TableCell tc = null;
                    if (cell != null)
                    {
                        var rp = cell.PositionAsRange;
                        
                        var value = cell.DisplayText;
                        // Only the top-left cell has the (已申报) marker removed from its text.
                        if (row == 0 && col == 0)
                        {
                            if (value.Contains("(已申报)"))
                            {
                                value = value.Replace("(已申报)", "");
                            }
                        }
                        if (cell.Body is unvell.ReoGrid.CellTypes.CheckBoxCell)
                        {
                            var cb = cell.Body as unvell.ReoGrid.CellTypes.CheckBoxCell;
                            var initContainer = new System.Windows.Documents.BlockUIContainer();

                            var ctr = new CheckBox();
                            ctr.HorizontalAlignment =  HorizontalAlignment.Center;
                            ctr.IsEnabled = false;
                            // The cbPrint style must exist in reachable resources; FindResource
                            // throws when it does not.
                            ctr.Style = this.FindResource("cbPrint") as Style;
                            ctr.IsChecked = cb.IsChecked;
                            initContainer.Child =ctr;
                            tc = new TableCell(initContainer);
                        }
                        else
                        {
                            var paragraph = new Paragraph(new Run(value));
                            // Only centre and left alignment are carried over; other alignments
                            // keep the paragraph default.
                            if (cell.Style.HAlign == ReoGridHorAlign.Center)
                            {
                                paragraph.TextAlignment = TextAlignment.Center;

                            }
                            if (cell.Style.HAlign == ReoGridHorAlign.Left)
                            {
                                paragraph.TextAlignment = TextAlignment.Left;
                            }
                            if (cell.Style.Bold)
                            {
                                paragraph.FontWeight = FontWeights.Bold;
                            }

                            paragraph.FontFamily = new FontFamily(cell.Style.FontName);
                            // Fonts are scaled to 80%, so a size of 10 becomes 8.
                            paragraph.FontSize = cell.Style.FontSize * 0.8;
                            tc = new TableCell(paragraph);
                        }
                        // Example: top2 = 3 and table = 10 give borders to rows 4 through 10.
                        if (row > top2 && row <= table)
                        {
                            tc.BorderBrush = new SolidColorBrush(Color.FromArgb(0xff, 0x00, 0x00, 0x00));
                            var lastCell = null as Cell;
                            // The left neighbour is only checked from column 2 on. A checkbox cell
                            // drops its right border and the cell after it drops its left, so the
                            // pair reads as one bordered box.
                            if (col > 1)
                            {
                                lastCell = sheet.GetCell(row, col - 1);
                            }
                            if (lastCell != null && lastCell.Body is unvell.ReoGrid.CellTypes.CheckBoxCell)
                            {
                                tc.BorderThickness = new Thickness(0, 0.5, 0.5, 0.5);
                            }
                            else if (cell.Body is unvell.ReoGrid.CellTypes.CheckBoxCell)
                            {
                                tc.BorderThickness = new Thickness(0.5, 0.5, 0, 0.5);
                            }
                            else
                            {
                                tc.BorderThickness = new Thickness(0.5);
                            }
                        }
                        var border = cell.Border.Top;
                        tr.Cells.Add(tc);
                        // Example: a cell merged across columns 1 to 3 gets ColumnSpan 3 and col
                        // jumps from 1 to 4; a merge that is only vertical falls through to col++.
                        if(rp.StartPos.ToAddress() != rp.EndPos.ToAddress() && rp.EndPos.Col > rp.StartPos.Col)
                        {
                            tc.ColumnSpan = rp.EndPos.Col - rp.StartPos.Col+1;
                            col += tc.ColumnSpan;
                        }
                        else
                        {
                            col++;
                        }
                        
                    }
                    else
                    {
                        col++;
                    }
                }
                tab1.Rows.Add(tr);

            }
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            fpage1.Print();
        }
        private void TextBlock_MouseLeftButtonUp2(object sender, MouseButtonEventArgs e)
        {
            PrintDialog dialog = new PrintDialog();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
