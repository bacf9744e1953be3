/*
 * Drives a ReoGrid template for assessment notices with an open-ended block of editable rows
 * starting at row 3. AddRow acts on the selected row, copies the first data row's content, borders
 * and height into a new row below it, and then blanks that row's values. SetEndAddRow is re-run on
 * each AddRow so that any row from the start row to the last sheet row counts as insertable.
 */
using MelraFen.Model;
using System;
using System.Linq;
using unvell.ReoGrid;

namespace MelraFen
{
    public class HTSpecialMultSheet : HTMultSheet
    {
        public override string GetFileName()
        {
           return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\" + "社会保险费核定通知单（适用特殊缴费）.rgf";
        }

        public override void Load(Worksheet sheet)
        {
            this.SetControl(sheet);
            this.SetStartAddRow(3);
        }

        /// <summary>
        /// 增加一行
        /// </summary>
        /// <param name="sheet"></param>
        public override void AddRow(Worksheet sheet)
        {
            int curRow = sheet.SelectionRange.Row;
            SetEndAddRow(sheet);
            // With StartAddRow 3 and a 10-row sheet, only selections on rows 3 to 9 insert; a
            // selection in the heading rows does nothing.
            if (curRow < StartAddRow || curRow >= EndAddRow)
                return;
            sheet.InsertRows(curRow + 1, 1);
            RangePosition SourceRange = new RangePosition(new CellPosition(StartAddRow, 0), new CellPosition(StartAddRow, sheet.Columns - 1));
            RangePosition ToRange = new RangePosition(new CellPosition(curRow+1, 0), new CellPosition(curRow+1, sheet.Columns - 1));
            sheet.CopyRange(SourceRange, ToRange);
            // The inside-vertical border style read from the source row is applied to every border
            // of the new row.
            sheet.SetRangeBorders(ToRange, BorderPositions.All, sheet.GetRangeBorders(SourceRange, BorderPositions.All, true).InsideVertical);
            InitRow(sheet, curRow + 1);
            sheet.SetRowsHeight(curRow + 1, 1, sheet.GetRowHeight(StartAddRow));
        }

        /// <summary>
        /// 设置末尾可添加行的位置。
        /// </summary>
        public override void SetEndAddRow(Worksheet sheet)
        {
            EndAddRow = sheet.Rows;
        }

        /// <summary>
        /// 初始化行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="index"></param>
        public override void InitRow(Worksheet sheet, int index)
        {
            // Columns 0 to 26 (27 cells) are reset to empty strings; copied content in any later
            // column stays.
            for (int i = 0; i <= 26; i++)
            {
                sheet[index, i] = "";
            }
        }
    }
}
