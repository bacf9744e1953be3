/*
 * Holds the state of one upload exchange in memory: where and under what name a ZIP is sent, what
 * was posted, what came back, and the identifiers of the filer and batch. UpLoadFiles owns an
 * UpLoadControlFile, which owns a list of UpLoadFileItem pairs, each naming an XML file and its
 * certificate file. Both constructors create their lists and the control file up front, so callers
 * can add entries at once. Apart from those constructors the classes have no logic; every property
 * is a plain read/write slot.
 */
using System;
using System.Collections.Generic;

namespace MelraFen.Model
{
    public class UpLoadFiles
    {
        /// <summary>
        /// Creating the list and the control file here means SbbdmList and ControlFile are non-null
        /// on a new object; assigning null through their setters later removes that guarantee.
        /// </summary>
        public UpLoadFiles()
        {
            _sbbdmList = new List<string>();
            _controlFile = new UpLoadControlFile();
        }

        private string _dirName;
        /// <summary>
        /// 传输目录
        /// </summary>
        public string DirName
        {
            get { return _dirName; }
            set { _dirName = value; }
        }

        private string _filename;
        /// <summary>
        /// ZIP文件名
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
        private string _responseFilename;
        /// <summary>
        /// 返回结果文件名
        /// </summary>
        public string ResponseFilename
        {
            get { return _responseFilename; }
            set { _responseFilename = value; }
        }

        /// <summary>
        /// Defaults to false, so an object that is never updated after an upload attempt reads as a
        /// failure.
        /// </summary>
        private bool _result;
        /// <summary>
        /// 上传是否成功
        /// </summary>
        public bool Result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// An int defaulting to 0; this class gives no meaning to any particular value.
        /// </summary>
        private int _gX_XZ;
        /// <summary>
        /// 服务器返回的是否需要更新版本
        /// </summary>
        public int GX_XZ
        {
            get { return _gX_XZ; }
            set { _gX_XZ = value; }
        }


        private string _error;
        /// <summary>
        /// 返回错误信息
        /// </summary>
        public string Error
        {
            get { return _error; }
            set { _error = value; }
        }

        private int _index_gx;
        /// <summary>
        /// 调用服务器环境索引（更新服务器用）
        /// </summary>
        public int Index_gx
        {
            get { return _index_gx; }
            set { _index_gx = value; }
        }

        private string _serviceId;

        public string ServiceId
        {
            get { return _serviceId; }
            set { _serviceId = value; }
        }

        private string _userId;

        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _nsrsbh;

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string Nsrsbh
        {
            get { return _nsrsbh; }
            set { _nsrsbh = value; }
        }
        private string _djxh;

        public string Djxh
        {
            get { return _djxh; }
            set { _djxh = value; }
        }
        private string _version;
        /// <summary>
        /// 版本信息
        /// </summary>
        public string Version
        {
            get { return _version; }
            set { _version = value; }
        }
        /// <summary>
        /// Sbbdm holds a single code and SbbdmList holds a list; the two are independent, so adding
        /// to the list does not change Sbbdm, nor the reverse.
        /// </summary>
        private string _sbbdm;
        /// <summary>
        /// 申报表代码
        /// </summary>
        public string Sbbdm
        {
            get { return _sbbdm; }
            set { _sbbdm = value; }
        }

        private List<string> _sbbdmList;
        /// <summary>
        /// 申报表代码列表
        /// </summary>
        public List<string> SbbdmList
        {
            get { return _sbbdmList; }
            set { _sbbdmList = value; }
        }
        private UpLoadControlFile _controlFile;
        /// <summary>
        /// 控制文件
        /// </summary>
        public UpLoadControlFile ControlFile
        {
            get { return _controlFile; }
            set { _controlFile = value; }
        }

        private string _postData;
        /// <summary>
        /// 上传数据文本
        /// </summary>
        public string PostData
        {
            get { return _postData; }
            set { _postData = value; }
        }

        private string _responseStr;
        /// <summary>
        /// 返回结果文本
        /// </summary>
        public string ResponseStr
        {
            get { return _responseStr; }
            set { _responseStr = value; }
        }

        /// <summary>
        /// Typed as object, so any value fits; a reader must cast it back to the type the writer
        /// stored, and a wrong cast throws InvalidCastException.
        /// </summary>
        private object _tag;
        /// <summary>
        /// 辅助用变量
        /// </summary>
        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        private string _sBJKYH;
        /// <summary>
        /// //税表接口批次号
        /// </summary>
        public string SBJKYH
        {
            get { return _sBJKYH; }
            set { _sBJKYH = value; }
        }

        /// <summary>
        /// Stored as a string, so a count such as 3 is kept as the text "3" and needs int.Parse
        /// before any arithmetic.
        /// </summary>
        private string _total;
        /// <summary>
        /// 上传排序数量
        /// </summary>
        public string Total
        {
            get { return _total; }
            set { _total = value; }
        }

          private int _pc_Number;
        /// <summary>
        /// 批次号数量
        /// </summary>
        public int Pc_Number
        {
            get { return _pc_Number; }
            set { _pc_Number = value; }
        }

        /// <summary>
        /// Not initialized, so until it is set it holds DateTime.MinValue.
        /// </summary>
        private DateTime _operTime;
        /// <summary>
        /// 操作时间
        /// </summary>
        public DateTime OperTime
        {
            get { return _operTime; }
            set { _operTime = value; }
        }

        private string _pZXH;
        /// <summary>
        /// 凭证序号
        /// </summary>
        public string PZXH
        {
            get { return _pZXH; }
            set { _pZXH = value; }
        }
    }

    public class UpLoadControlFile
    {
        public UpLoadControlFile()
        {
            _fileItems = new List<UpLoadFileItem>();
        }
        private string _filename;
        /// <summary>
        /// 控制文件名称
        /// </summary>
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }
        /// <summary>
        /// This Nsrsbh is separate from UpLoadFiles.Nsrsbh; setting one does not update the other,
        /// so both must be filled if both are read.
        /// </summary>
        private string _nsrsbh;
        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string Nsrsbh
        {
            get { return _nsrsbh; }
            set { _nsrsbh = value; }
        }
        private List<UpLoadFileItem> _fileItems;
        /// <summary>
        /// 控制文件内容
        /// </summary>
        public List<UpLoadFileItem> FileItems
        {
            get { return _fileItems; }
            set { _fileItems = value; }
        }

    }

    /// <summary>
    /// Pairs one XML file name with one certificate file name; both are plain strings, and nothing
    /// checks that the files exist.
    /// </summary>
    public class UpLoadFileItem
    {
        private string _xmlFile;
        /// <summary>
        /// XMLO文件名
        /// </summary>
        public string XmlFile
        {
            get { return _xmlFile; }
            set { _xmlFile = value; }
        }
        private string _certFile;
        /// <summary>
        /// CER文件名
        /// </summary>
        public string CertFile
        {
            get { return _certFile; }
            set { _certFile = value; }
        }
    }
}
