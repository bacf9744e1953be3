/*
 * Defines XML shapes for lists of SBCXLIST records under a ROOT element, used with XmlSerializer.
 * Each root class holds an array of record objects, and each record is a set of string properties
 * whose names are the element names. Nothing is parsed: dates and amounts stay as text both ways.
 * The two record classes differ in which elements they carry.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model
{
    /// <summary>
    /// <ROOT>
    /// <SBCXLIST>
    /// <YZPZXH></YZPZXH>
    /// <NSRSBH></NSRSBH>
    /// <SKSSQQ>2013-05-01</SKSSQQ>
    /// <SKSSQZ>2013-05-31</SKSSQZ>
    /// <BBLX_DM>SB_01</BBLX_DM>
    /// <BBLX_MC>正常申报</BBLX_MC>
    /// <YBTSE>0</YBTSE>
    /// <SBRQ>2013-05-28</SBRQ>
    /// <DJXH></DJXH>
    /// <SJJG></SJJG>
    /// </SBCXLIST>
    /// </ROOT>
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class SBCX_01_Response_V1_0
    {
        /// <summary>
        /// A null array writes no SBCXLIST elements at all under ROOT.
        /// </summary>
        SBCX_01_SBCXLIST[] _sBCXLIST;

        /// <summary>
        /// XmlElement on an array writes each item as its own SBCXLIST element directly under ROOT,
        /// with no wrapping list element, matching the sample in the summary.
        /// </summary>
        [XmlElement("SBCXLIST")]
        public SBCX_01_SBCXLIST[] SBCXLIST
        {
            get { return _sBCXLIST; }
            set { _sBCXLIST = value; }
        }

    }

    /// <summary>
    /// <SBCXLIST>
    /// <YZPZXH></YZPZXH>
    /// <NSRSBH></NSRSBH>
    /// <SKSSQQ>2013-05-01</SKSSQQ>
    /// <SKSSQZ>2013-05-31</SKSSQZ>
    /// <BBLX_DM>SB_01</BBLX_DM>
    /// <BBLX_MC>正常申报</BBLX_MC>
    /// <YBTSE>0</YBTSE>
    /// <SBRQ>2013-05-28</SBRQ>
    /// <DJXH></DJXH>
    /// <SJJG></SJJG>
    /// </SBCXLIST>
    /// </summary>
    [Serializable]
    public class SBCX_01_SBCXLIST
    {
        /// <summary>
        /// None of these properties has an attribute, so XmlSerializer uses the property names,
        /// such as YZPZXH, as element names; renaming one changes the XML it reads and writes.
        /// </summary>
        string _yZPZXH;
        string _nSRSBH;
        string _sKSSQQ;
        string _sKSSQZ;
        string _bBLX_DM;
        string _bBLX_MC;
        /// <summary>
        /// YBTSE is kept as a string, so a value like "0" is passed through without numeric parsing
        /// and any formatting in it is preserved.
        /// </summary>
        string _yBTSE;
        string _sBRQ;
        string _dJXH;
        string _sJJG;


        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }

        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }

        public string SKSSQQ
        {
            get { return _sKSSQQ; }
            set { _sKSSQQ = value; }
        }

        public string SKSSQZ
        {
            get { return _sKSSQZ; }
            set { _sKSSQZ = value; }
        }

        public string BBLX_DM
        {
            get { return _bBLX_DM; }
            set { _bBLX_DM = value; }
        }

        public string BBLX_MC
        {
            get { return _bBLX_MC; }
            set { _bBLX_MC = value; }
        }

        public string YBTSE
        {
            get { return _yBTSE; }
            set { _yBTSE = value; }
        }

        public string SBRQ
        {
            get { return _sBRQ; }
            set { _sBRQ = value; }
        }

        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }

        public string SJJG
        {
            get { return _sJJG; }
            set { _sJJG = value; }
        }

    }


    /// <summary>
    /// <ROOT>
    /// <SBCXLIST>
    /// <YZPZXH></YZPZXH>
    /// <NSRSBH></NSRSBH>
    /// <SKSSQQ>2009-12-01</SKSSQQ>
    /// <SKSSQZ>2009-12-31</SKSSQZ>
    /// <BBLX_DM>SB_01</BBLX_DM>
    /// <BBLX_MC>正常申报</BBLX_MC>
    /// <YBTSE>0</YBTSE>
    /// <SBRQ>2010-01-20</SBRQ>
    /// <DJXH></DJXH>
    /// <SJJG></SJJG>
    /// </SBCXLIST>
    /// </ROOT>
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class SBCX_02_Request_V1_0
    {
        /// <summary>
        /// This root is shaped like the response above, but its items use SBCX_02_SBCXLIST, which
        /// has fewer properties.
        /// </summary>
        SBCX_02_SBCXLIST[] _sBCXLIST;

        /// <summary>
        /// Items are again written as repeated SBCXLIST elements directly under ROOT, in array
        /// order.
        /// </summary>
        [XmlElement("SBCXLIST")]
        public SBCX_02_SBCXLIST[] SBCXLIST
        {
            get { return _sBCXLIST; }
            set { _sBCXLIST = value; }
        }

    }

    /// <summary>
    /// <SBCXLIST>
    /// <YZPZXH></YZPZXH>
    /// <NSRSBH></NSRSBH>
    /// <SKSSQQ>2009-12-01</SKSSQQ>
    /// <SKSSQZ>2009-12-31</SKSSQZ>
    /// <BBLX_DM>SB_01</BBLX_DM>
    /// <BBLX_MC>正常申报</BBLX_MC>
    /// <YBTSE>0</YBTSE>
    /// <SBRQ>2010-01-20</SBRQ>
    /// <DJXH></DJXH>
    /// <SJJG></SJJG>
    /// </SBCXLIST>
    /// </summary>
    public class SBCX_02_SBCXLIST
    {
        /// <summary>
        /// This record has no BBLX_MC, YBTSE or SBRQ properties, so when reading XML like the
        /// sample above, XmlSerializer skips those elements. XmlSerializer does not require the
        /// Serializable attribute, which this class lacks.
        /// </summary>
        string _yZPZXH;
        string _nSRSBH;
        string _sKSSQQ;
        string _sKSSQZ;
        string _bBLX_DM;
        string _dJXH;
        string _sJJG;

        public string YZPZXH
        {
            get { return _yZPZXH; }
            set { _yZPZXH = value; }
        }

        public string NSRSBH
        {
            get { return _nSRSBH; }
            set { _nSRSBH = value; }
        }

        public string SKSSQQ
        {
            get { return _sKSSQQ; }
            set { _sKSSQQ = value; }
        }

        public string SKSSQZ
        {
            get { return _sKSSQZ; }
            set { _sKSSQZ = value; }
        }

        public string BBLX_DM
        {
            get { return _bBLX_DM; }
            set { _bBLX_DM = value; }
        }

        public string DJXH
        {
            get { return _dJXH; }
            set { _dJXH = value; }
        }

        public string SJJG
        {
            get { return _sJJG; }
            set { _sJJG = value; }
        }

    }
}
