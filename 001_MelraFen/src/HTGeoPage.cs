/*
 * Base class for a page that shows one or more ReoGrid worksheets, each backed by an HTMultSheet
 * object. It holds the grid control, the owning window, a background worker and a DatePickerCell
 * that subclasses attach to their worksheets. Almost every public method asks GetHTMultSheet for
 * the sheet object that matches the current worksheet's name and forwards the call to it, usually
 * along with that worksheet. A subclass must set up these objects in Init, so RgControl has to be
 * assigned and Init called before any forwarding method is used.
 */
using System;
using System.Collections.Generic;
using unvell.ReoGrid;
using System.Windows;
using System.ComponentModel;
using MelraFen.Model;

namespace MelraFen
{
    public class HTGeoPage
    {
        /// <summary>
        /// Subclasses store the name they give their main worksheet here, and SelectSheet looks
        /// that worksheet up by this name.
        /// </summary>
        public string _sheetName;
        private DatePickerCell _datePickerCell;
        private Window _mainWindow;
        private ReoGridControl rgControl;
        private BackgroundWorker _bgWorker;

        public HTGeoPage()
        {
            // The DatePickerCell is built in the constructor with a reference to this page, so it
            // already exists when a subclass's Init subscribes its handler to worksheet events.
            this.DatePickerCell = new DatePickerCell(this);
        }

        public DatePickerCell DatePickerCell
        {
            get { return _datePickerCell; }
            set { _datePickerCell = value; }
        }

        public Window MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        public ReoGridControl RgControl
        {
            get { return rgControl; }
            set { rgControl = value; }
        }

        public BackgroundWorker BgWorker
        {
            get { return _bgWorker; }
            set { _bgWorker = value; }
        }

        /// <summary>
        /// This hands the worker to the sheet object for the current worksheet and does not change
        /// the page's own BgWorker property.
        /// </summary>
        public virtual void SetBgWorker(BackgroundWorker bg)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.BgWorker = bg;
        }

        public virtual void AddRow()
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.AddRow(RgControl.CurrentWorksheet);
        }

        public virtual void AddRow(int addrow)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.AddRow(RgControl.CurrentWorksheet, addrow);
        }

        public virtual void DeleteRow()
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.DeleteRow(RgControl.CurrentWorksheet);
        }

        public virtual void Reload()
        {
            // Reloads the template file of the sheet object mapped to the current worksheet into
            // that worksheet, replacing its contents.
            String fileName = GetHTMultSheet(RgControl.CurrentWorksheet.Name).GetFileName();
            RgControl.CurrentWorksheet.Load(fileName);
        }

        /// <summary>
        /// The base version returns null, and every forwarding method here dereferences the result,
        /// so a subclass must override this before any of them is called.
        /// </summary>
        public virtual HTMultSheet GetHTMultSheet(string name)
        {
            return null;
        }

        public virtual void Init()
        {
        }

        public virtual void Print(Window ower)
        {
        }

        public virtual void Encryption()
        {
        }

        public virtual void UpLoad()
        {
        }

        /// <summary>
        /// These three overloads differ only in the extra index and date they pass on to the sheet
        /// object's GetReportData.
        /// </summary>
        public virtual UpLoadFiles GetReportData(UpLoadFiles upload)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetReportData(RgControl.CurrentWorksheet, upload);
        }
        public virtual UpLoadFiles GetReportData(UpLoadFiles upload,int index)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetReportData(RgControl.CurrentWorksheet,upload,index);
        }
        public virtual UpLoadFiles GetReportData(UpLoadFiles upload, int index,DateTime dt)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetReportData(RgControl.CurrentWorksheet, upload, index,dt);
        }
        /// <summary>
        /// Unlike the report overloads, the encryption, XML and upload calls pass only the upload
        /// object and not the worksheet.
        /// </summary>
        public virtual UpLoadFiles GetFileEncryption(UpLoadFiles upload)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetFileEncryption(upload);
        }

        public virtual UpLoadFiles GetXMLFile(UpLoadFiles upload)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetXMLFile(upload);
        }

        public virtual List<int> traversalRow()
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.traversalRow(RgControl.CurrentWorksheet);
        }

        public virtual Cell GetNowCell()
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.getNowCell(RgControl.CurrentWorksheet);
        }
        public virtual UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.UpLoad(upload);
        }

        public virtual void AddSearchSheet()
        {
        }

        public virtual void SelectSheet()
        {
            // Uses the rgControl field directly, and if no worksheet has the name in _sheetName,
            // the current worksheet stays as it was.
            Worksheet worksheet = rgControl.GetWorksheetByName(_sheetName);
            if (worksheet != null) rgControl.CurrentWorksheet = worksheet;
        }

        /// <summary>
        /// Passes the query to the sheet object together with the current worksheet and returns
        /// whatever query object that sheet gives back.
        /// </summary>
        public virtual QueryModel SetRDXXZRRFromDB(QueryModel query)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.SetRDXXZRRFromDB(RgControl.CurrentWorksheet, query);
        }
        public virtual Object GetDataFromDB(QueryModel search)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetDataFromDB(search);
        }
        public virtual UpLoadFiles GetDataFromWeb(QueryModel search)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetDataFromWeb(search);
        }
        public virtual Object ReadData(QueryModel query, String httpdata)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.ReadData(query, httpdata);
        }
        public virtual void SetDataToSheet(Object data)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.SetDataToSheet(RgControl.CurrentWorksheet, data);
        }
        public virtual void GetXGJSFromSheet(UpLoadFiles upload)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.GetXGJSFromSheet(RgControl.CurrentWorksheet, upload);
        }
        public virtual void SendXGJSToWeb(UpLoadFiles upload)
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            sht.SendXGJSToWeb(upload);
        }

        /// <summary>
        /// Reads the data from the current worksheet through its mapped sheet object and returns it
        /// as a plain object, which the caller has to cast.
        /// </summary>
        public virtual Object GetSBDataFromSheet()
        {
            HTMultSheet sht = GetHTMultSheet(RgControl.CurrentWorksheet.Name);
            return sht.GetSBDataFromSheet(RgControl.CurrentWorksheet);
        }
    }
}
