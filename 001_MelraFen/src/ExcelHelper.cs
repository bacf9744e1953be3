/*
 * Moves table data between Excel files and DataTables with NPOI, and writes CSV. The readers open
 * the workbook through Open and render every cell through CellText, so numbers, dates and formulas
 * arrive as their displayed text; columns are named by ColumnName. The readers report failures
 * through error instead of throwing, while the two writers let exceptions propagate. DataTable row
 * indexes match the sheet's zero-based row numbers.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace MelraFen
{
    /// <summary>
    /// Excel导入导出（NPOI）。读取时单元格一律按显示文本取值，行号与Excel行号一致（从0起，含模板表头行）。
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// 打开工作簿；.xlsx之外按Excel 97-2003格式读取
        /// </summary>
        private static IWorkbook Open(string filePath)
        {
            // The stream is closed as soon as the workbook has been built, so the file is not held
            // open afterwards.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                return WorkbookFactory.Create(fs);
            }
        }

        /// <summary>
        /// 单元格显示文本，公式取计算结果，空单元格为空串
        /// </summary>
        private static string CellText(ICell cell, DataFormatter formatter, IFormulaEvaluator evaluator)
        {
            // The evaluator makes formula cells show their computed value rather than the formula
            // text. A missing cell gives an empty string, not null.
            return cell == null ? "" : formatter.FormatCellValue(cell, evaluator);
        }

        /// <summary>
        /// 列序号转Excel列名：0→A，25→Z，26→AA
        /// </summary>
        private static string ColumnName(int index)
        {
            string name = "";
            // This is bijective base-26: the index is shifted to 1-based, then each step takes
            // (n-1)%26 as the letter and (n-1)/26 as the rest. For example, 27 becomes n=28, which
            // gives 'B'; then n=1 gives 'A', so the result is "AB".
            for (index++; index > 0; index = (index - 1) / 26)
            {
                name = (char)('A' + (index - 1) % 26) + name;
            }
            return name;
        }

        /// <summary>
        /// 读取工作簿的全部sheet名称。文件打不开（如被Excel占用）时返回null，原因写入error
        /// </summary>
        public static ArrayList ExcelToDataSetSheetName(string filePath, out string error)
        {
            error = string.Empty;
            try
            {
                IWorkbook workbook = Open(filePath);
                ArrayList list = new ArrayList();
                // Names are added in workbook order, so list index i names the sheet at position
                // i.
                for (int i = 0; i < workbook.NumberOfSheets; i++)
                {
                    list.Add(workbook.GetSheetName(i));
                }
                return list;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 读取指定sheet为DataTable：列名为Excel列名（A、B、C…），每个Excel行一行（含表头行）。失败返回null，原因写入error
        /// </summary>
        public static DataTable ExcelToDataTableSheet(string filePath, string sheetName, out string error)
        {
            error = string.Empty;
            try
            {
                IWorkbook workbook = Open(filePath);
                ISheet sheet = workbook.GetSheet(sheetName);
                IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
                DataFormatter formatter = new DataFormatter();
                DataTable dt = new DataTable(sheetName);
                // LastRowNum is an inclusive last index. A missing row still adds an empty
                // DataRow, so DataTable indexes stay aligned with sheet rows.
                for (int r = 0; r <= sheet.LastRowNum; r++)
                {
                    IRow row = sheet.GetRow(r);
                    int cells = row == null ? 0 : row.LastCellNum;
                    // Columns grow as wider rows appear. Rows already added hold DBNull in the new
                    // columns, and later narrower rows leave their trailing columns DBNull.
                    while (dt.Columns.Count < cells)
                    {
                        dt.Columns.Add(ColumnName(dt.Columns.Count));
                    }
                    DataRow dr = dt.NewRow();
                    for (int c = 0; c < cells; c++)
                    {
                        dr[c] = CellText(row.GetCell(c), formatter, evaluator);
                    }
                    dt.Rows.Add(dr);
                }
                return dt;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// 把第一个sheet从startRow行起的前cellCount列按文本写入dt的同号行（行不够则添加，多出的删去；列不够则按Excel列名补足）。
        /// 读取失败时dt置为null，原因写入error
        /// </summary>
        public static void ExcelToCell(string filePath, int cellCount, int startRow, ref string error, ref DataTable dt)
        {
            try
            {
                IWorkbook workbook = Open(filePath);
                ISheet sheet = workbook.GetSheetAt(0);
                IFormulaEvaluator evaluator = workbook.GetCreationHelper().CreateFormulaEvaluator();
                DataFormatter formatter = new DataFormatter();
                // Columns are only ever added here, never removed, so a dt that is wider from an
                // earlier import keeps its extra columns.
                while (dt.Columns.Count < cellCount)
                {
                    dt.Columns.Add(ColumnName(dt.Columns.Count));
                }
                for (int r = startRow; r <= sheet.LastRowNum; r++)
                {
                    // Rows are padded up to r. With startRow 3 and an empty dt, rows 0 to 2 become
                    // blank rows and sheet row 3 lands in dt.Rows[3]. Existing rows above startRow
                    // are left untouched.
                    while (dt.Rows.Count <= r)
                    {
                        dt.Rows.Add(dt.NewRow());
                    }
                    IRow row = sheet.GetRow(r);
                    for (int c = 0; c < cellCount; c++)
                    {
                        // Only the first cellCount columns are overwritten, and the cells of a
                        // missing sheet row become empty strings.
                        dt.Rows[r][c] = CellText(row == null ? null : row.GetCell(c), formatter, evaluator);
                    }
                }
                // 上次导入留下的多余行去掉，dt行数与sheet一致
                while (dt.Rows.Count > sheet.LastRowNum + 1)
                {
                    dt.Rows.RemoveAt(dt.Rows.Count - 1);
                }
            }
            catch (Exception ex)
            {
                error = ex.Message;
                // dt is replaced with null on failure, so any rows already written are no longer
                // reachable through the caller's reference.
                dt = null;
            }
        }

        /// <summary>
        /// DataTable写入Excel文件（覆盖）。isColumnName为true时首行写列名；.xlsx按2007格式，其余按97-2003格式
        /// </summary>
        public static void TableToExcel(DataTable dt, string filePath, bool isColumnName)
        {
            // The format follows the extension alone: ".xlsx" in any letter case gives XSSF, and
            // every other name gives the binary HSSF format.
            IWorkbook workbook = filePath.EndsWith(".xlsx", StringComparison.OrdinalIgnoreCase) ? (IWorkbook)new XSSFWorkbook() : new HSSFWorkbook();
            ISheet sheet = workbook.CreateSheet(string.IsNullOrEmpty(dt.TableName) ? "Sheet1" : dt.TableName);
            int r = 0;
            if (isColumnName)
            {
                IRow header = sheet.CreateRow(r++);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    header.CreateCell(c).SetCellValue(dt.Columns[c].ColumnName);
                }
            }
            foreach (DataRow dr in dt.Rows)
            {
                IRow row = sheet.CreateRow(r++);
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    // Every value is written as a text cell via ToString, so numbers and dates
                    // lose their type and DBNull becomes an empty string.
                    row.CreateCell(c).SetCellValue(dr[c].ToString());
                }
            }
            // FileMode.Create truncates an existing file, and the workbook is written completely
            // before the stream is disposed.
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }
        }

        /// <summary>
        /// DataTable导出为CSV（系统默认编码，Excel直接打开）。isColumnName为true时首行写列名
        /// </summary>
        public static void OutputCSV(DataTable dt, string filePath, bool isColumnName)
        {
            StringBuilder sb = new StringBuilder();
            if (isColumnName)
            {
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    sb.Append(c > 0 ? "," : "").Append(CsvField(dt.Columns[c].ColumnName));
                }
                sb.AppendLine();
            }
            foreach (DataRow dr in dt.Rows)
            {
                for (int c = 0; c < dt.Columns.Count; c++)
                {
                    sb.Append(c > 0 ? "," : "").Append(CsvField(dr[c].ToString()));
                }
                sb.AppendLine();
            }
            // Encoding.Default follows the machine's code page, so the same file may read
            // differently on a machine with another setting.
            File.WriteAllText(filePath, sb.ToString(), Encoding.Default);
        }

        /// <summary>
        /// 含逗号、引号或换行的字段加引号，内部引号加倍
        /// </summary>
        private static string CsvField(string value)
        {
            // For example, a,b becomes "a,b" and say "hi" becomes "say ""hi""". Values without a
            // comma, quote or line break pass through unchanged.
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
