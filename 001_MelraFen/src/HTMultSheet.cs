/*
 * Drives a ReoGrid worksheet that holds a variable block of data rows. The block runs from
 * _startAddRow up to the last row whose column 0 contains the _heji marker text, and SetEndAddRow
 * finds that row again whenever cells are edited, rows change or the file loads. Edit events check
 * date and number cells and call the Calc hook when data inside the block changes. AddRow and
 * DeleteRow grow or shrink the block, using the first data row as the template for formats,
 * read-only flags and named-range columns. SetJDMCS reads named ranges from the XML file given by
 * GetFileName into three address-to-name maps, which the Get*Values methods use to read the sheet.
 * HTCancelMultSheet fills the empty virtual hooks: it loads server records into rows, keeps each
 * record on its row's first cell and builds a request from the rows after permission checks.
 */
using MelraFen.Common;
using MelraFen.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.Events;

namespace MelraFen
{
    /// <summary>
    /// Row bounds are absolute zero-based indexes; _endAddRow is exclusive and equals the marker
    /// row itself, so the data rows are _startAddRow through _endAddRow - 1.
    /// </summary>
    public class HTMultSheet
    {
        //日期单元格
        protected string[] _dateCells;
        //开始插入行
        protected int _startAddRow;
        //结束插入行
        protected int _endAddRow;

        /// <summary>
        /// Marker text that identifies the row after the data block; SetHeJi sets it before every
        /// scan, so a subclass override takes effect.
        /// </summary>
        protected string _heji;

        /// <summary>
        /// Named ranges of type 1, keyed by cell address with the range name as value;
        /// GetFixedValues reads them as single cells.
        /// </summary>
        protected Dictionary<string, string> _dicJDMCFixed=new Dictionary<string,string>();
        /// <summary>
        /// Type 2: addresses on the first data row whose columns repeat in every block row, read by
        /// GetDynamicValues.
        /// </summary>
        protected Dictionary<string, string> _dicJDMCDynamic = new Dictionary<string, string>();
        /// <summary>
        /// Type 3: addresses of cells below the block that shift down as rows are added, read by
        /// GetMoveValues.
        /// </summary>
        protected Dictionary<string, string> _dicJDMCMove = new Dictionary<string, string>();

        private BackgroundWorker _bgWorker;

        /// <summary>
        /// True while AddRow runs, so the CellDataChanged events raised by inserting and pasting do
        /// not each trigger Calc; AddRow calls Calc once at the end.
        /// </summary>
        private bool isAdd=false;

        public string[] DateCells
        {
            get
            {
                return _dateCells;
            }
        }

        public int StartAddRow
        {
            get
            {
                return _startAddRow;
            }
            set
            {
                _startAddRow = value;
            }
        }

        public int EndAddRow
        {
            get
            {
                return _endAddRow;
            }
            set
            {
                _endAddRow = value;
            }

        }

        public BackgroundWorker BgWorker
        {
            get
            {
                return _bgWorker;
            }
            set
            {
                _bgWorker = value;
            }
        }

        /// <summary>
        /// Reads a cell as a number with the current culture and gives 0 when the cell is empty or
        /// its text does not parse; for example "12.5" gives 12.5 and "abc" gives 0.
        /// </summary>
        public double ChangeNumber(unvell.ReoGrid.Worksheet sheet, int row, int col)
        {
            if (sheet[row, col] != null)
            {
                double dmj = 0;
                if (double.TryParse(sheet[row, col].ToString(), out dmj))
                {
                    return dmj;
                }
            }
            return 0;
        }

        public virtual void SetControl(unvell.ReoGrid.Worksheet sheet)
        {
            // Both settings are disable flags, so passing false keeps header dragging and range
            // insertion enabled.
            sheet.SetSettings(WorksheetSettings.Edit_DisableHeaderDrag, false);
            sheet.SetSettings(WorksheetSettings.Edit_DisableRangeInsertion, false);

            sheet.CellDataChanged += sheet_CellDataChanged;
            sheet.AfterCellEdit += sheet_AfterCellEdit;

            // Named ranges are loaded from the GetFileName file on each call, and the ContainsKey
            // checks in SetJDMCS keep the first name seen for an address.
            SetJDMCS(sheet);
        }



        private void sheet_AfterCellEdit(object sender, unvell.ReoGrid.Events.CellAfterEditEventArgs e)
        {
            if (e.Cell != null)
            {
                unvell.ReoGrid.Worksheet sheet = sender as unvell.ReoGrid.Worksheet;
                // The end row is refreshed first because a subclass derives its date-cell list
                // from EndAddRow.
                SetEndAddRow(sheet);
                SetDateCells();
                //判断当前单元格是否是日期
                if (DateCells != null && DateCells.Contains(e.Cell.Address))
                {
                    //判断是否是正确的日期格式
                    DateTime dt = new DateTime();
                    if (!DateTime.TryParse(e.NewData.ToString(), out dt))
                    {
                        // Cancelling keeps the old value when the new text does not parse as a
                        // date with the current culture.
                        e.EndReason = EndEditReason.Cancel;
                    }
                }
                //判断是否是数字
                if (e.Cell.DataFormat == unvell.ReoGrid.DataFormat.CellDataFormatFlag.Number)
                {
                    // Number-formatted cells reject text that double.TryParse cannot read; this
                    // check and the date check above can both cancel the same edit.
                    double x = 0;
                    if (!double.TryParse(e.NewData.ToString(), out x))
                    {
                        e.EndReason = EndEditReason.Cancel;
                    }
                }
            }
        }

        private void sheet_CellDataChanged(object sender, CellEventArgs e)
        {
            unvell.ReoGrid.Worksheet sheet = sender as unvell.ReoGrid.Worksheet;
            // The end row is recomputed before the range check, since inserted or deleted rows
            // move the marker row.
            SetEndAddRow(sheet);
            if(e.Cell.Body is CheckBoxCell)
            {
                CheckBoxCell checkbox = e.Cell.Body as CheckBoxCell;
                // The checkbox hook runs for a checkbox in any row, including rows outside the
                // block, because it comes before the range filter below.
                CheckBox(sheet, checkbox);
            }

            if (e.Cell.Row < _startAddRow || e.Cell.Row >= _endAddRow)
            {
                return;
            }

            // Changes made while AddRow copies rows are ignored here; AddRow recalculates once it
            // is done.
            if (isAdd) return;

            // Calc runs only for changes to cells that carry no formula.
            if (string.IsNullOrEmpty(e.Cell.Formula))
            {
                Calc(sheet);

            }
        }

        /// <summary>
        /// Returns the block-relative indexes of rows whose column-0 checkbox is ticked; with
        /// _startAddRow 3 and rows 3 and 5 ticked, the result is [0, 2]. Each column-0 cell in the
        /// block is expected to hold a CheckBoxCell body, since the cast result is used without a
        /// null check.
        /// </summary>
        public virtual List<int> traversalRow(unvell.ReoGrid.Worksheet sheet)
        {
            SetEndAddRow(sheet);
            List<int> ls = new List<int>();
            for (int i = _startAddRow; i < _endAddRow; i++)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(new CellPosition(i, 0));
                CheckBoxCell checkbox = cell.Body as CheckBoxCell;
                if (checkbox.IsChecked)
                {
                    ls.Add(cell.Row - _startAddRow);
                }
            }

            return ls;
        }

        /// <summary>
        /// Gives the column-7 cell of the first ticked row, or null if none is ticked; unlike
        /// traversalRow it does not rescan, so it relies on the current _endAddRow.
        /// </summary>
        public Cell getNowCell(unvell.ReoGrid.Worksheet sheet)
        {
            Cell now = null;
            for (int i = _startAddRow; i < _endAddRow; i++)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(new CellPosition(i, 0));
                CheckBoxCell checkbox = cell.Body as CheckBoxCell;
                if (checkbox.IsChecked)
                {
                    now = sheet.GetCell(new CellPosition(i, 7));
                    break;
                }
            }
            return now;
        }

        public void SetStartAddRow(int start)
        {
            _startAddRow = start;
        }

        /// <summary>
        /// 数据行对应的参保登记：表格按登记顺序为每个险种（CBXZ）占一行，row 为数据行序号（从 0 起）。
        /// 只有一条登记时每行都属于它，超出末条登记的行也归末条
        /// </summary>
        protected static int RecordOfRow(MelraFen.Model.PeopleModel.CXJM.Response.CBXX[] cbxx, int row)
        {
            // Subtracts each record's CBXZ count until the row falls inside one; with counts [2,
            // 3], row 4 becomes 2 in record 1 and the result is 1, while row 1 gives 0. An empty
            // array also gives 0, since the loop bound is -1.
            int rec = 0;
            while (rec < cbxx.Length - 1 && row >= cbxx[rec].CBXZ.Length)
            {
                row -= cbxx[rec].CBXZ.Length;
                rec++;
            }
            return rec;
        }

        public virtual void SetHeJi()
        {
            // Default marker text; subclasses override SetHeJi to search for different text.
            _heji = "合计";
        }

        /// <summary>
        /// 插入行
        /// </summary>
        /// <param name="sheet"></param>
        public virtual void AddRow(unvell.ReoGrid.Worksheet sheet)
        {
            isAdd = true;
            // The selection row is made block-relative because the overload adds _startAddRow
            // back; with selection row 5 and start 3, addrow is 2 and the new row goes in at row
            // 6.
            int addrow = sheet.SelectionRange.Row - _startAddRow;
            AddRow(sheet, addrow);
            isAdd = false;
        }

        public virtual void AddRow(unvell.ReoGrid.Worksheet sheet, int addrow)
        {
            // addrow arrives relative to the block; the new row is inserted below it at addrow +
            // 1, so adding after the last data row pushes the marker row down by one.
            addrow += _startAddRow;
            isAdd = true;
            SetEndAddRow(sheet);
            if (addrow < _startAddRow || addrow >= _endAddRow)
            {
                return;
            }
            sheet.InsertRows(addrow + 1, 1);

            // The first data row is the template: its whole width is copied into the new row, so
            // formats and cell bodies carry over before InitRow resets the row.
            var copyRange = new unvell.ReoGrid.RangePosition(
            new CellPosition(_startAddRow, 0),
            new CellPosition(_startAddRow, sheet.Columns - 1));
            var pasteRange = new unvell.ReoGrid.RangePosition(
                new CellPosition(addrow + 1, 0),
                new CellPosition(addrow + 1, sheet.Columns - 1));

            //记录之前只读的单元格列号
            List<int> readOnlyCols = new List<int>();
            // Read-only flags of the template row are recorded and cleared before the copy, then
            // restored below on both the template and the new row, so the new row keeps the same
            // locked columns.
            for (int i = 0; i < sheet.Columns; i++)
            {
                Cell oldCell = sheet.GetCell(new CellPosition(_startAddRow, i));
                
                if (oldCell != null)
                {
                    if (oldCell.IsReadOnly)
                    {
                        readOnlyCols.Add(i);
                    }
                    oldCell.IsReadOnly = false;
                }
               
            }

            sheet.CopyRange(copyRange, pasteRange);

            for (int i = 0; i < readOnlyCols.Count; i++)
            {
                Cell oldCell = sheet.GetCell(new CellPosition(_startAddRow, readOnlyCols[i]));
                if (oldCell != null) oldCell.IsReadOnly = true;
                Cell newCell = sheet.GetCell(new CellPosition(addrow + 1, readOnlyCols[i]));
                if (newCell != null) newCell.IsReadOnly = true;
            }

            //插入行高度设置为删除行之前高度
            sheet.SetRowsHeight(addrow + 1, 1, sheet.GetRowHeight(StartAddRow));
            //设置边框
            sheet.SetRangeBorders(pasteRange, unvell.ReoGrid.BorderPositions.All, sheet.GetRangeBorders(copyRange, unvell.ReoGrid.BorderPositions.All, true).InsideVertical);
            //初始化行状态
            InitRow(sheet, addrow + 1);
            // After the template row's height and inside-vertical border are applied and InitRow
            // resets the row, the CopyFormal and Calc hooks run so a subclass can rebuild formulas
            // and results for the new row count.
            CopyFormal(sheet);
            Calc(sheet);
            isAdd = false;
        }

        public virtual void DeleteRow(unvell.ReoGrid.Worksheet sheet)
        {
            // Unlike AddRow, the selection row is used here as an absolute index.
            int deleterow = sheet.SelectionRange.Row;
            SetEndAddRow(sheet);
            if (deleterow < _startAddRow || deleterow >= _endAddRow)
            {
                return;
            }
            // When the block has only one data row, that row is cleared with InitRow instead of
            // deleted, so the template row remains; start 3 with end 4 is that case.
            if(deleterow == _startAddRow && _endAddRow-deleterow == 1)
            {
                InitRow(sheet, deleterow);
            }
            else
                sheet.DeleteRows(deleterow, 1);
            CopyFormal(sheet);
            Calc(sheet);
        }

        //设置结束添加行
        public virtual void SetEndAddRow(unvell.ReoGrid.Worksheet sheet)
        {
            SetHeJi();
            // Every row is scanned and the last row whose column 0 contains the marker wins; if no
            // row matches, _endAddRow keeps its previous value.
            for (int i = 0; i < sheet.RowCount; i++)
            {
                if (sheet[i, 0] != null)
                {
                    string str = sheet[i, 0].ToString();
                    if (str.Contains(_heji))
                    {
                        _endAddRow = i;
                    }
                }
            }
        }

        public virtual void SetJDMCS(unvell.ReoGrid.Worksheet sheet)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(GetFileName());
            System.Xml.XmlNodeList nodeList = doc.GetElementsByTagName("named-range");
            string key = "";
            string address = "";
            string type = "";
            // Each named-range element gives a name (only the text before the first comma is
            // kept), an address (only the first cell of a range such as A4:C4, so A4) and a type
            // from its inner text; types other than 1, 2 and 3 are skipped.
            foreach(System.Xml.XmlNode node in doc.GetElementsByTagName("named-range"))
            {
                key = node.Attributes["name"].InnerText;

                
                if (key.Contains(","))
                {
                    key = key.Split(',')[0];
                }

                address = node.Attributes["address"].InnerText;
                type = node.InnerText;
                if (address.Contains(":"))
                {
                    address = address.Split(':')[0];
                }
                if (type == "1")
                {
                    // ContainsKey keeps the first name seen for an address, so a repeated SetJDMCS
                    // call or a duplicate entry does not throw.
                    if (!_dicJDMCFixed.ContainsKey(address))
                        _dicJDMCFixed.Add(address, key);
                }
                else if (type == "2")
                {
                    if (!_dicJDMCDynamic.ContainsKey(address))
                        _dicJDMCDynamic.Add(address, key);
                }
                else if (type == "3")
                {
                    if (!_dicJDMCMove.ContainsKey(address))
                        _dicJDMCMove.Add(address, key);
                }
            }
        }

        public virtual Dictionary<string, object> GetFixedValues(unvell.ReoGrid.Worksheet sheet)
        {
            // The result maps each range name to the raw data of its cell; addresses with no cell
            // are left out.
            Dictionary<string, object> dynamicList = new Dictionary<string, object>();
            foreach (string key in _dicJDMCFixed.Keys)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(key);
                if (cell != null)
                {
                    dynamicList.Add(_dicJDMCFixed[key], cell.Data);
                }
            }
            return dynamicList;
        }

        public virtual List<Dictionary<string, object>> GetDynamicValues(unvell.ReoGrid.Worksheet sheet)
        {
            List<Dictionary<string, object>> dynamicList = new List<Dictionary<string, object>>();
            for (int i = _startAddRow; i < _endAddRow; i++)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                for (int j = 0; j < sheet.Columns; j++)
                {
                    //联合键
                    unvell.ReoGrid.Cell cell = sheet.GetCell(_startAddRow, j);
                    // Columns are chosen by the template row's address, so a dynamic named range
                    // has to sit on the first data row; row i then supplies the value from the
                    // same column.
                    if (cell != null && _dicJDMCDynamic.ContainsKey(cell.Address))
                    {
                        string key = _dicJDMCDynamic[cell.Address];
                        unvell.ReoGrid.Cell newCell = sheet.GetCell(i, j);
                        if (newCell != null)
                        {
                            if (!values.ContainsKey(key))
                            {
                                // When a cell carries a Tag, the value becomes the Tag and the
                                // data joined by "|", so Tag T with data 5 gives "T|5".
                                if(newCell.Tag!=null)
                                    values.Add(key, newCell.Tag + "|" + newCell.Data);
                                else
                                    values.Add(key, newCell.Data);
                            }
                        }
                    }
                }
                // Rows with no matching columns are left out, so the list can be shorter than the
                // block.
                if (values.Count > 0)
                {
                    dynamicList.Add(values);
                }
            }
            return dynamicList;
        }

        public virtual Dictionary<string, object> GetMoveValues(unvell.ReoGrid.Worksheet sheet)
        {
            Dictionary<string, object> dynamicList = new Dictionary<string, object>();
            foreach (string key in _dicJDMCMove.Keys)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(key);
                if (cell != null)
                {
                    // A type-3 address is placed for a one-row block and moves down by the number
                    // of extra data rows: with start 3, end 6 and B10 (row index 9), the offset is
                    // 2, so the value comes from B12. Unlike GetFixedValues, the result is keyed
                    // by address, not by range name.
                    int rowend=cell.Row+(_endAddRow -1- _startAddRow);
                    unvell.ReoGrid.Cell newcell = sheet.GetCell(rowend, cell.Column);
                    if (newcell != null)
                        dynamicList.Add(key, newcell.Data);
                }
            }

            return dynamicList;
        }

        public virtual string GetFileName()
        {
            return "";
        }
        public virtual void Load(unvell.ReoGrid.Worksheet sheet)
        {
            // Only the event is hooked here; scroll bars are hidden and the end row is found once
            // the sheet file has loaded.
            sheet.FileLoaded += sheet_FileLoaded;
        }

        private void sheet_FileLoaded(object sender, unvell.ReoGrid.Events.FileLoadedEventArgs e)
        {
            unvell.ReoGrid.Worksheet sheet = sender as unvell.ReoGrid.Worksheet;
            sheet.SetSettings(WorksheetSettings.View_ShowHorScroll, false);
            sheet.SetSettings(WorksheetSettings.View_ShowVerScroll, false);
            SetEndAddRow(sheet);
        }

        /// <summary>
        /// No date cells by default, so _dateCells stays null and sheet_AfterCellEdit skips the
        /// date check.
        /// </summary>
        public virtual void SetDateCells()
        {
        }

        public virtual void InitRow(unvell.ReoGrid.Worksheet sheet,int index)
        {
        }

        public virtual void CopyFormal(unvell.ReoGrid.Worksheet sheet)
        {
        }
        public virtual void Calc(unvell.ReoGrid.Worksheet sheet)
        {
        }
        public virtual void CheckBox(unvell.ReoGrid.Worksheet sheet, CheckBoxCell checkbox)
        {
        }

        public virtual object GetDataFromDB(QueryModel search)
        {
            return null;
        }

        /// <summary>
        /// 从服务器获取数据
        /// </summary>
        /// <returns></returns>
        public virtual UpLoadFiles GetDataFromWeb(QueryModel search)
        {
            return null;
        }

        /// <summary>
        /// 解析数据
        /// </summary>
        /// <param name="httpdata"></param>
        /// <returns></returns>
        public virtual object ReadData(QueryModel query, string httpdata)
        {
            return null;
        }

        /// <summary>
        /// 设置多行控件数据
        /// </summary>
        /// <param name="data"></param>
        public virtual void SetDataToSheet(unvell.ReoGrid.Worksheet sheet, object data)
        {
        }

        /// <summary>
        /// 获取申报表数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public virtual UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet,UpLoadFiles upload)
        {
            return upload;
        }

        public virtual UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload,int index)
        {
            return upload;
        }

        public virtual UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload, int index,DateTime dt)
        {
            return upload;
        }

        public virtual UpLoadFiles GetFileEncryption(UpLoadFiles upload)
        {
            string version = Assembly.GetExecutingAssembly().GetName().Version.ToString(); // 工程版本
            var s = version.Split('.');
            string Ver = string.Format("{0:00}.{1:00}.{2:00}{3:00}", Convert.ToInt32(s[0]), Convert.ToInt32(s[1]), Convert.ToInt32(s[2]), Convert.ToInt32(s[3]));

            // A missing key stops the packaging with Result false before any file is written.
            string key = CAHelper.getKey();
            if (string.IsNullOrEmpty(key))
            {
                upload.Result = false;
                upload.Error = "获取key失败";
                return upload;
            }
            string cerpath = AppDomain.CurrentDomain.BaseDirectory + "\\tjsw_zsnew.cer";
            string publicKey = EncryptHelper.GetCertFromCerFile(cerpath);
            // A non-empty Nsrsbh is left-padded with zeros to 22 characters, so "123" gains 19
            // leading zeros; an empty value is left as it is.
            if (!string.IsNullOrEmpty(upload.ControlFile.Nsrsbh))
                upload.ControlFile.Nsrsbh = upload.ControlFile.Nsrsbh.PadLeft(22, '0');
            string envelope = CAHelper.envelope(publicKey, key);
            if (string.IsNullOrEmpty(envelope))
            {
                upload.Result = false;
                upload.Error = "公钥加信封失败";
                return upload;
            }
            // The header text is Nsrsbh, the padded version, "||", the envelope and a closing
            // "||".
            string password = upload.ControlFile.Nsrsbh + Ver + "||" + envelope + "||";
            string zipfile = upload.Filename.Replace(".xml", ".zip");
            ArrayList files = new ArrayList();
            // Each item's XML gets a cert file written beside it, and CertFile becomes the XML
            // name with _CERT.cert, so a.xml gives a_CERT.cert; both paths go into the zip list.
            foreach (UpLoadFileItem item in upload.ControlFile.FileItems)
            {
                CAHelper.writeCertFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.XmlFile);
                item.CertFile = item.XmlFile.Replace(".xml", "_CERT.cert");
                files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.XmlFile);
                files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.CertFile);
            }

            // The control file is written after every item's CertFile is set, and then added to
            // the zip as CONTROL.xml.
            RequestXmlWriter.CreateControl(upload);

            files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + "CONTROL.xml");

            string errInfo = string.Empty;
            // A zip failure returns with Result false; no .dat file is produced.
            if (!ZipHelper.ZipFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName, files, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zipfile, ref errInfo))
            {
                upload.Result = false;
                upload.Error = "文件压缩失败";
                return upload;
            }

            string file = zipfile.Replace(".zip", ".dat");
            // The bytes returned by CAHelper.dsekey_byte_ca for the zip and key are also saved as
            // a _dec.xml file, so writeCertFile can produce a cert whose bytes go into the .dat.
            byte[] cerByteLen = CAHelper.dsekey_byte_ca(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zipfile, key);
            byte[] bytelen = Encoding.Default.GetBytes(password);

            string zippath = upload.Filename.Replace(".xml", "_dec.xml");
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zippath, FileMode.Create))
            {
                fs.Write(cerByteLen, 0, cerByteLen.Length);
            }
            string zippathCert = CAHelper.writeCertFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zippath);

            byte[] tcerByteLen = EncryptHelper.GetCertFromCerFileToByte(zippathCert);

            // The .dat file holds the header text in the system default encoding, the cert bytes,
            // a "||" separator and then the dsekey_byte_ca bytes; upload.Filename is then switched
            // to this .dat name.
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + file, FileMode.Create))
            {
                fs.Write(bytelen, 0, bytelen.Length);
                fs.Write(tcerByteLen, 0, tcerByteLen.Length);
                byte[] byteTzf = Encoding.Default.GetBytes("||");
                fs.Write(byteTzf, 0, byteTzf.Length);
                fs.Write(cerByteLen, 0, cerByteLen.Length);
            }

            upload.Filename = file;
            upload.Result = true;

            return upload;
        }

        public virtual UpLoadFiles GetXMLFile(UpLoadFiles upload)
        {
            string data=string.Empty;
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename, FileMode.Open))
            {
                // The whole file is read as UTF-8 and wrapped by RequestXmlWriter.CreateXML into
                // PostData.
                int fsLen = (int)fs.Length;
                byte[] heByte = new byte[fsLen];
                int r = fs.Read(heByte, 0, heByte.Length);
                data = Encoding.UTF8.GetString(heByte);
            }
            upload.Filename = upload.Filename;

            upload.PostData = RequestXmlWriter.CreateXML(upload, data);


            upload.Result = true;
            return upload;
        }

        /// <summary>
        /// 需要加密压缩 上传数据，
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>

        public virtual UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            // The base version sends nothing and returns upload unchanged.
            return upload;
        }


        public virtual void UploadResponse(UpLoadFiles upload)
        {
        }

        public virtual QueryModel SetRDXXZRRFromDB(unvell.ReoGrid.Worksheet sheet, QueryModel query)
        {
            return null;
        }

        public virtual void GetXGJSFromSheet(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload)
        {
        }

        public virtual void SendXGJSToWeb(UpLoadFiles upload)
        {
        }

        public virtual object GetSBDataFromSheet(unvell.ReoGrid.Worksheet sheet)
        {
            return null;
        }
    }

    /// <summary>
    /// Form for cancelling submitted declarations: data rows start at row index 3 and end at the
    /// row whose column 0 contains the 申请作废理由 text.
    /// </summary>
    public class HTCancelMultSheet : HTMultSheet
    {
        public HTCancelMultSheet()
        {
        }

        /// <summary>
        /// Selects the permission check in GetReportData: "lh-qx" checks one permission for every
        /// row, and "jm-qx" chooses the permission from each record's BBLX_MC.
        /// </summary>
        private string _tag;

        public string Tag
        {
            get
            {
                return _tag;
            }
            set
            {
                _tag = value;
            }
        }

        public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\申报表作废申请单.rgf";
        }

        public override void Load(unvell.ReoGrid.Worksheet sheet)
        {
            // SetControl loads the named ranges from the file named by GetFileName before the
            // start row is set; base.Load then hooks FileLoaded so the end row is found after the
            // sheet loads.
            SetControl(sheet);
            SetStartAddRow(3);
            base.Load(sheet);
        }

        public override void SetHeJi()
        {
            _heji = "申请作废理由";
        }

        public override void InitRow(unvell.ReoGrid.Worksheet sheet,int index)
        {
            // Clears columns 0 to 5 and the column-0 Tag that holds the row's record, so a reset
            // or inserted row carries no earlier record into GetDynamicValues.
            for (int i=0;i<=5;i++)
            {
                sheet[index, i] = "";
            }
            sheet.GetCell(index, 0).Tag = null;
            sheet.GetCell(index, 0).ExpandRowHeight();
        }

        public override void AddRow(unvell.ReoGrid.Worksheet sheet)
        {
            base.AddRow(sheet);
            // Applies the template row height again to the row after the selection, where the base
            // method inserted the new row.
            int nowrow = sheet.SelectionRange.Row;
            sheet.SetRowsHeight(nowrow+1, 1,  sheet.GetRowHeight(StartAddRow));
        }

        public override void AddRow(unvell.ReoGrid.Worksheet sheet,int addrow)
        {
            base.AddRow(sheet,addrow);
            // The same is done for the numbered overload, whose new row sits at _startAddRow +
            // addrow + 1.
            sheet.SetRowsHeight(_startAddRow+addrow+1, 1, sheet.GetRowHeight(StartAddRow));
        }


        public override void SetDateCells()
        {
            List<string> list = new List<string>();
            // The date cell is in column F one row below the marker row: EndAddRow is zero-based
            // and addresses are one-based, so EndAddRow 4 gives F6, row index 5.
            list.Add(string.Format("F{0}", EndAddRow + 2));
            _dateCells = list.ToArray();
        }

        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            // The request sends NSRSBH, SKSSQQ and SKSSQZ (dates as yyyyMMdd) under a ROOT node
            // through HttpCommon.SetReport and HttpHelper.
            UpLoadFiles upload = UpLoadFactory.CreateSBCX_01Model();

            XmlTreeNode XmlTreeNode = new XmlTreeNode("ROOT");

            XmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            XmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SKSSQQ", query.StartTime.ToString("yyyyMMdd")));
            XmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SKSSQZ", query.EndTime.ToString("yyyyMMdd")));

            HttpCommon.SetReport(upload,XmlTreeNode);

            using (HttpHelper http = new HttpHelper("获取撤销列表", upload))
            {
                http.GetFromServer();
            }
            return upload;
        }

        public override object ReadData(QueryModel query,string httpdata)
        {
            // Null or empty text gives null; any other text is deserialized into the response
            // model.
            if (!string.IsNullOrEmpty(httpdata))
            {
                SBCX_01_Response_V1_0 SBCXResponse = CommonFun.GetModelFromXML<SBCX_01_Response_V1_0>(httpdata);
                return SBCXResponse;
            }
            else return null;
        }

        public override void SetDataToSheet(unvell.ReoGrid.Worksheet sheet,object data)
        {
            SetDateCells();
            SBCX_01_Response_V1_0 SBCXResponse = data as SBCX_01_Response_V1_0;
            if (SBCXResponse != null)
            {
                if (SBCXResponse.SBCXLIST.Length > 0)
                {
                    for (int i = 0; i < SBCXResponse.SBCXLIST.Length; i++)
                    {
                        
                            // From the second record on, a row is inserted below the previous
                            // record's row, so record i lands at _startAddRow + i, while record 0
                            // uses the existing template row.
                            if(i>=1)
                                AddRow(sheet, i-1);

                            foreach(string key in _dicJDMCDynamic.Keys)
                            {
                                // Each dynamic address lies on the first data row; its upper-cased
                                // range name selects the record property, and the offset i selects
                                // the record's row. The raw value then passes through
                                // CommonFun.GetValueFromCode with that name.
                                string colname=_dicJDMCDynamic[key].ToUpper();
                                unvell.ReoGrid.Cell firstCell = sheet.GetCell(key);
                                unvell.ReoGrid.Cell cell = sheet.GetCell(new CellPosition(firstCell.Row + i, firstCell.Column));
                                if(cell!=null)
                                {
                                    cell.Data = SaveModelUtil.GetObjectValue(SBCXResponse.SBCXLIST[i], colname);
                                    if (cell.Data != null)
                                    {
                                        cell.Data = CommonFun.GetValueFromCode(colname, cell.Data.ToString());
                                    }
                                }
                            }

                            // The record itself is kept as the column-0 Tag; GetDynamicValues
                            // returns it under SBCXLIST and GetReportData reads it back.
                            unvell.ReoGrid.Cell tagCell = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                            if (tagCell != null)
                                tagCell.Tag = SBCXResponse.SBCXLIST[i];
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the base version, values are taken without the Tag prefix, the column-0 Tag is
        /// added under the key SBCXLIST, and every block row is returned even when empty, so the
        /// list follows row order.
        /// </summary>
        public override List<Dictionary<string, object>> GetDynamicValues(unvell.ReoGrid.Worksheet sheet)
        {
            List<Dictionary<string, object>> dynamicList = new List<Dictionary<string, object>>();
            for (int i = _startAddRow; i < _endAddRow; i++)
            {
                Dictionary<string, object> values = new Dictionary<string, object>();
                for (int j = 0; j < sheet.Columns; j++)
                {
                    //联合键
                    unvell.ReoGrid.Cell cell = sheet.GetCell(_startAddRow, j);
                    if (cell != null && _dicJDMCDynamic.ContainsKey(cell.Address))
                    {
                        string key = _dicJDMCDynamic[cell.Address];
                        unvell.ReoGrid.Cell newCell = sheet.GetCell(i, j);
                        if (newCell != null)
                        {
                            if (!values.ContainsKey(key))
                                values.Add(key, newCell.Data);
                        }
                    }
                    if (cell != null)
                    {
                        unvell.ReoGrid.Cell newCell = sheet.GetCell(i, j);
                        if(j==0 && newCell!=null && newCell.Tag!=null)
                        {
                            if(!values.ContainsKey("SBCXLIST"))
                                values.Add("SBCXLIST", newCell.Tag);
                        }
                    }
                }
                dynamicList.Add(values);
            }
            return dynamicList;
        }

        public override UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload)
        {
            SaveModel<SBCX_02_Request_V1_0, SBCX_02_SBCXLIST> model = new SaveModel<SBCX_02_Request_V1_0, SBCX_02_SBCXLIST>();
            // SetList builds the request list from the row dictionaries, and the loop pairs
            // dictionary i with Request.SBCXLIST[i], so both are expected to have the same order
            // and length.
            List<Dictionary<string, object>> dynamicList = GetDynamicValues(sheet);
            model.SetList(dynamicList, "SBCXLIST",false);//数据添加到model
            SBCX_02_Request_V1_0 Request = model.GetModel();
            for(int i=0;i< dynamicList.Count;i++)
            {
                Dictionary<string, object> ls = dynamicList[i];
                SBCX_02_SBCXLIST ModelItem = Request.SBCXLIST[i];
                if(ls.ContainsKey("SBCXLIST"))
                {
                    SBCX_01_SBCXLIST SBCXModel = ls["SBCXLIST"] as SBCX_01_SBCXLIST;
                    // The identifying fields come from the stored record, not from the sheet.
                    ModelItem.BBLX_DM = SBCXModel.BBLX_DM;
                    ModelItem.NSRSBH = SBCXModel.NSRSBH;
                    ModelItem.YZPZXH = SBCXModel.YZPZXH;
                    ModelItem.DJXH = SBCXModel.DJXH;
                    ModelItem.SJJG = SBCXModel.SJJG;

                    // The 年, 月 and 日 characters are removed from the period dates, leaving only
                    // the digits.
                    ModelItem.SKSSQQ = ModelItem.SKSSQQ.Replace("年", "").Replace("月", "").Replace("日", "");
                    ModelItem.SKSSQZ = ModelItem.SKSSQZ.Replace("年", "").Replace("月", "").Replace("日", "");

                    bool Check;
                    // The first row that fails its check sets Result false with a message and
                    // stops the loop, and a row that passes sets Result true. With any other Tag,
                    // Result keeps the value it came in with.
                    if (Tag == "lh-qx")
                    {
                        Check = CommonParam.CheckQX("LH_SBQX");
                        if (Check)
                        {
                            upload.Result = true;
                        }
                        else
                        {
                            upload.Result = false;
                            upload.Error = "缺少灵活就业人员-申报取消权限，请联系管理员添加权限";
                            break;
                        }
                    }
                    else if (Tag == "jm-qx")


                        if (SBCXModel.BBLX_MC.Contains("养老"))
                        {
                            // For jm-qx the permission depends on whether BBLX_MC contains 养老 or
                            // 医疗; a record matching neither is not checked.
                            Check = CommonParam.CheckQX("YL_SBQX");
                            if (Check)
                            {
                                upload.Result = true;
                            }
                            else
                            {
                                upload.Result = false;
                                upload.Error = "缺少城乡居民基本养老保险-申报取消权限，请联系管理员添加权限";
                                break;
                            }

                        }
                        else if (SBCXModel.BBLX_MC.Contains("医疗"))
                        {
                            Check = CommonParam.CheckQX("YB_SBQX");
                            if (Check)
                            {
                                upload.Result = true;
                            }
                            else
                            {
                                upload.Result = false;
                                upload.Error = "缺少城乡居民基本医疗保险-申报取消权限，请联系管理员添加权限";
                                break;
                            }
                        }
                }
            }
            // The request XML is written and the report is set up only when Result is true after
            // the checks.
            if (upload.Result)
            {
                CommonFun.CreateXMLFile(Request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                HttpCommon.SetReport(upload);
            }
            return upload;
        }

        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            using (HttpHelper http = new HttpHelper("申报撤销", upload))
            {
                // The callback is set before the request so HttpHelper can pass the response to
                // UploadResponse, which this class leaves empty; base.UpLoad then returns upload
                // unchanged.
                http.analysisInterfaceUpload = new HttpHelper.AnalysisInterfaceUpload(UploadResponse);

                http.GetFromServer();

            }
            return base.UpLoad(upload);
        }

        public override void UploadResponse(UpLoadFiles upload)
        {
        }
    }
}
