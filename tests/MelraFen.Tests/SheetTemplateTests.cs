/*
 * Loads the cancel-list template through its sheet class and fills it with two records. The test
 * then adds a row after the first record and checks that the new row copies that record's row.
 * Finally it deletes the selected new row and checks that the second record and the rows below
 * move back up.
 */
using MelraFen.Model;
using unvell.ReoGrid;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// cellfiles 模板经各自的表格类加载（新建工作表 → Load(模板) → 表格类 Load），与页面的做法相同
    /// </summary>
    public class SheetTemplateTests
    {
        /// <summary>
        /// Returns the worksheet rather than the sheet object, so each test holds both the
        /// worksheet and its own sheet instance for later calls.
        /// </summary>
        private static Worksheet LoadSheet(HTMultSheet htsheet)
        {
            Worksheet ws = new Worksheet();
            ws.Load(htsheet.GetFileName());
            htsheet.Load(ws);
            return ws;
        }

        /// <summary>
        /// The two records have distinct YZPZXH values, 10001 and 10002, so the test can tell which
        /// record sits in a row after rows shift.
        /// </summary>
        private static SBCX_01_Response_V1_0 CancelList()
        {
            return new SBCX_01_Response_V1_0
            {
                SBCXLIST = new[]
                {
                    new SBCX_01_SBCXLIST { YZPZXH = "10001", BBLX_MC = "城乡居民养老", SKSSQQ = "20240101", SKSSQZ = "20241231", YBTSE = "300", SBRQ = "20240305" },
                    new SBCX_01_SBCXLIST { YZPZXH = "10002", BBLX_MC = "城乡居民医疗", SKSSQQ = "20250101", SKSSQZ = "20251231", YBTSE = "380", SBRQ = "20240306" },
                }
            };
        }

        [Fact]
        public void AddedRowCopiesTheStartRowAndDeletingItRestoresTheSheet()
        {
            HTCancelMultSheet htsheet = new HTCancelMultSheet();
            Worksheet ws = LoadSheet(htsheet);
            htsheet.SetDataToSheet(ws, CancelList());

            // Adding after record index 0 puts the new row at row 4, between the first record at
            // row 3 and the second, which moves from row 4 to row 5.
            htsheet.AddRow(ws, 0);
            Cell added = ws.GetCell(4, 1);
            Assert.Equal("", added.Data);
            Assert.True(added.IsReadOnly);
            Assert.Equal(ws.GetRowHeight(3), ws.GetRowHeight(4));
            Assert.Equal("10002", ws[5, 0]);

            // DeleteRow acts on the current selection, so selecting column 0 of row 4 targets the
            // added row.
            ws.SelectionRange = new RangePosition(new CellPosition(4, 0), new CellPosition(4, 0));
            htsheet.DeleteRow(ws);
            // After deletion the second record is back at row 4, the reason heading follows at row
            // 5, and the row count returns to 8.
            Assert.Equal("10002", ws[4, 0]);
            Assert.Equal("申请作废理由", ws[5, 0]);
            Assert.Equal(8, ws.Rows);
        }
    }
}
