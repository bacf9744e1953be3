/*
 * Defines the XML shape of a reply that lists rows: a ROOT element holding any number of ROW
 * elements, each read into an HZ_ROW with eighteen string fields named after its properties.
 * Deserializing with XmlSerializer gives one HZ_ROW per ROW, in document order. Every value stays
 * raw text, and an absent child element leaves its property null.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.VirtualModel
{
    [Serializable]
    [XmlRoot(ElementName = "ROOT")]
    public class QUERY_XNHHZSBXX_Respnose_V1_0
    {
        private HZ_ROW[] _rOW;

        /// <summary>
        /// With no wrapper element, ROW entries sit directly under ROOT. The sibling MX_ROW reply
        /// uses the same element name ROW, and which class a ROW becomes depends only on the root
        /// type the serializer was created for.
        /// </summary>
        [XmlElement("ROW")]
        public HZ_ROW[] ROW
        {
            get { return _rOW; }
            set { _rOW = value; }
        }
    }
    /// <summary>
    /// HZ_ROW shares fourteen property names with MX_ROW; the four found only here are SBJBJG,
    /// DWBH, DBJG and DBR.
    /// </summary>
    [Serializable]
    public class HZ_ROW
    {
        private string _jFRSBH;

        public string JFRSBH
        {
            get { return _jFRSBH; }
            set { _jFRSBH = value; }
        }
        private string _xNHMC;

        public string XNHMC
        {
            get { return _xNHMC; }
            set { _xNHMC = value; }
        }
        private string _sBJBJG;

        public string SBJBJG
        {
            get { return _sBJBJG; }
            set { _sBJBJG = value; }
        }
        private string _dWBH;

        public string DWBH
        {
            get { return _dWBH; }
            set { _dWBH = value; }
        }
        private string _sBXZ;

        public string SBXZ
        {
            get { return _sBXZ; }
            set { _sBXZ = value; }
        }
        private string _zSXMMC;

        public string ZSXMMC
        {
            get { return _zSXMMC; }
            set { _zSXMMC = value; }
        }
        private string _zSPMMC;

        public string ZSPMMC
        {
            get { return _zSPMMC; }
            set { _zSPMMC = value; }
        }
        private string _zSZMMC;

        public string ZSZMMC
        {
            get { return _zSZMMC; }
            set { _zSZMMC = value; }
        }
        /// <summary>
        /// FKSSQQ and FKSSQZ are kept as text; no parsing or ordering check is done.
        /// </summary>
        private string _fKSSQQ;

        public string FKSSQQ
        {
            get { return _fKSSQQ; }
            set { _fKSSQQ = value; }
        }
        private string _fKSSQZ;

        public string FKSSQZ
        {
            get { return _fKSSQZ; }
            set { _fKSSQZ = value; }
        }
        /// <summary>
        /// BQYJFE, BZJE and SJJE are strings as well, so any numeric use needs parsing first.
        /// </summary>
        private string _bQYJFE;

        public string BQYJFE
        {
            get { return _bQYJFE; }
            set { _bQYJFE = value; }
        }
        private string _bZJE;

        public string BZJE
        {
            get { return _bZJE; }
            set { _bZJE = value; }
        }
        private string _sJJE;

        public string SJJE
        {
            get { return _sJJE; }
            set { _sJJE = value; }
        }
        private string _dBJG;

        public string DBJG
        {
            get { return _dBJG; }
            set { _dBJG = value; }
        }
        private string _dBR;

        public string DBR
        {
            get { return _dBR; }
            set { _dBR = value; }
        }
        private string _sLSWJG;

        public string SLSWJG
        {
            get { return _sLSWJG; }
            set { _sLSWJG = value; }
        }
        private string _sLR;

        public string SLR
        {
            get { return _sLR; }
            set { _sLR = value; }
        }
        private string _sLRQ;

        public string SLRQ
        {
            get { return _sLRQ; }
            set { _sLRQ = value; }
        }
    }
}
