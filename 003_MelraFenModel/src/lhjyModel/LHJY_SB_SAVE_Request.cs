/*
 * Builds the ROOT request for saving a joint-person declaration. It holds a flat set of header
 * strings describing the declaration, the payer and its authorities, the new and prior base
 * limits, totals and handling details, followed by repeated PZXXLIST elements, one per assessment
 * line to save. Every value is a string, so the caller formats numbers, months and dates before
 * assigning them. A null property is simply omitted from the XML.
 */
using System;
using System.Xml.Serialization;

namespace MelraFen.Model.lhjyModel
{
    /// <summary>
    /// 保存联合人员申报(第一步保存)入参对象
    /// </summary>
    [Serializable]
    [XmlRoot("ROOT")]
    public class LHJY_SB_SAVE_Request
    {
        
        /// <summary>
        /// The field names are copies of the element names, but several properties carry English
        /// names. The XmlElement attribute, not the property name, fixes what appears in the XML.
        /// </summary>
        private string sBLX;

        [XmlElement("SBLX")]
        public string DeclarationType
        {
            get { return sBLX; }
            set { sBLX = value; }
        }
        
        private string dJXH;
        /// <summary>
        /// DJXH uses the same element name as in UPDATE_LHJY_JFJS_Request, and both are plain
        /// strings with no format check.
        /// </summary>
        [XmlElement("DJXH")]
        public string RegistrationNo
        {
            get { return dJXH; }
            set { dJXH = value; }
        }
       
        private string nSRSBH;
        [XmlElement("NSRSBH")]
        public string TaxpayerId
        {
            get { return nSRSBH; }
            set { nSRSBH = value; }
        }
        
        private string nSRMC;
        [XmlElement("NSRMC")]
        public string NSRMC
        {
            get { return nSRMC; }
            set { nSRMC = value; }
        }
        
        private string sFZJLX_DM;
        [XmlElement("SFZJLX_DM")]
        public string SFZJLX_DM
        {
            get { return sFZJLX_DM; }
            set { sFZJLX_DM = value; }
        }
        
        /// <summary>
        /// SFZJLX_DM and SFZJHM go out as given; the document type code and number are not
        /// validated here.
        /// </summary>
        private string sFZJHM;
        [XmlElement("SFZJHM")]
        public string SFZJHM
        {
            get { return sFZJHM; }
            set { sFZJHM = value; }
        }
        
        /// <summary>
        /// The declaring and competent authorities each send a code and a name as separate
        /// elements, so setting only the code leaves the name element out of the XML.
        /// </summary>
        private string sBJBJG_DM;
        [XmlElement("SBJBJG_DM")]
        public string DeclaringAgencyCode
        {
            get { return sBJBJG_DM; }
            set { sBJBJG_DM = value; }
        }
        
        private string sBJBJG_MC;
        [XmlElement("SBJBJG_MC")]
        public string SBJBJG_MC
        {
            get { return sBJBJG_MC; }
            set { sBJBJG_MC = value; }
        }
        
        private string lHJYSBBH;
        [XmlElement("LHJYSBBH")]
        public string LHJYSBBH
        {
            get { return lHJYSBBH; }
            set { lHJYSBBH = value; }
        }
        
        private string sBHM;
        [XmlElement("SBHM")]
        public string DeclarationNumber
        {
            get { return sBHM; }
            set { sBHM = value; }
        }
        
        private string zGSWJG_DM;
        [XmlElement("ZGSWJG_DM")]
        public string ZGSWJG_DM
        {
            get { return zGSWJG_DM; }
            set { zGSWJG_DM = value; }
        }
        
        private string zGSWJG_MC;
        [XmlElement("ZGSWJG_MC")]
        public string ZGSWJG_MC
        {
            get { return zGSWJG_MC; }
            set { zGSWJG_MC = value; }
        }
        
        private string zGSWKS_DM;
        [XmlElement("ZGSWKS_DM")]
        public string TaxBureauDeptCode
        {
            get { return zGSWKS_DM; }
            set { zGSWKS_DM = value; }
        }
       
        private string tCQBM;
        [XmlElement("TCQBM")]
        public string PlanningRegionCode
        {
            get { return tCQBM; }
            set { tCQBM = value; }
        }
       
        /// <summary>
        /// The upper and lower pension base limits and the medical base lower limit are strings, so
        /// a caller comparing a base against them has to parse all of them. For example, a base of
        /// "4000" fits between "3500" and "18000" only after converting all three to numbers,
        /// because string comparison orders "4000" above "18000".
        /// </summary>
        private string yBRY_YLAOBXJS_SX;
        [XmlElement("YBRY_YLAOBXJS_SX")]
        public string RegularPensionBaseUpper
        {
            get { return yBRY_YLAOBXJS_SX; }
            set { yBRY_YLAOBXJS_SX = value; }
        }
        
        private string yBRY_YLAOBXJS_XX;
        [XmlElement("YBRY_YLAOBXJS_XX")]
        public string RegularPensionBaseLower
        {
            get { return yBRY_YLAOBXJS_XX; }
            set { yBRY_YLAOBXJS_XX = value; }
        }
       
        private string yBRY_YLBXJS_XX;
        [XmlElement("YBRY_YLBXJS_XX")]
        public string RegularMedicalBaseLower
        {
            get { return yBRY_YLBXJS_XX; }
            set { yBRY_YLBXJS_XX = value; }
        }
        private string yBRY_YLBXDE;
        [XmlElement("YBRY_YLBXDE")]
        public string RegularMedicalAmount
        {
            get { return yBRY_YLBXDE; }
            set { yBRY_YLBXDE = value; }
        }
       
        /// <summary>
        /// BTRY_BXJS_XX and BTRY_YLBXDE have no XmlElement attribute, so XmlSerializer uses the
        /// property name as the element name. Renaming these properties would change the XML, which
        /// is not true of the attributed ones.
        /// </summary>
        private string bTRY_BXJS_XX;
        public string BTRY_BXJS_XX
        {
            get { return bTRY_BXJS_XX; }
            set { bTRY_BXJS_XX = value; }
        }
        
        private string bTRY_YLBXDE;
        public string BTRY_YLBXDE
        {
            get { return bTRY_YLBXDE; }
            set { bTRY_YLBXDE = value; }
        }
        
        /// <summary>
        /// FEHJ is not derived from the PZXXLIST entries anywhere in this class; whatever the
        /// caller assigns is sent.
        /// </summary>
        private string fEHJ;
        [XmlElement("FEHJ")]
        public string FEHJ
        {
            get { return fEHJ; }
            set { fEHJ = value; }
        }
        
        private string jBR;
        [XmlElement("JBR")]
        public string Handler
        {
            get { return jBR; }
            set { jBR = value; }
        }
        
        /// <summary>
        /// XJRQ and TZYF are free-form strings, and this class does not fix the format they need.
        /// </summary>
        private string xJRQ;
        [XmlElement("XJRQ")]
        public string XJRQ
        {
            get { return xJRQ; }
            set { xJRQ = value; }
        }
        
        private string tZYF;
        [XmlElement("TZYF")]
        public string TZYF
        {
            get { return tZYF; }
            set { tZYF = value; }
        }
        /// <summary>
        /// The Y_ prefixed elements send the prior values of the matching limits, as the summary on
        /// Y_YBRY_YLBXJS_XX indicates, so one request carries old and new limits side by side.
        /// Filling only the new limits leaves the Y_ elements out.
        /// </summary>
        private string y_YBRY_YLAOBXJS_SX;
        [XmlElement("Y_YBRY_YLAOBXJS_SX")]
        public string PriorRegularPensionBaseUpper
        {
            get { return y_YBRY_YLAOBXJS_SX; }
            set { y_YBRY_YLAOBXJS_SX = value; }
        }


        private string y_YBRY_YLAOBXJS_XX;
        [XmlElement("Y_YBRY_YLAOBXJS_XX")]
        public string PriorRegularPensionBaseLower
        {
            get { return y_YBRY_YLAOBXJS_XX; }
            set { y_YBRY_YLAOBXJS_XX = value; }
        }
       
        /// <summary>
        /// 原予备荣医疗保险基数下限
        /// </summary>
        private string y_YBRY_YLBXJS_XX;
        [XmlElement("Y_YBRY_YLBXJS_XX")]
        public string PriorRegularMedicalBaseLower
        {
            get { return y_YBRY_YLBXJS_XX; }
            set { y_YBRY_YLBXJS_XX = value; }
        }
        
        /// <summary>
        /// Y_BTRY_BXJS_XX, like its current counterpart, has no XmlElement attribute and is written
        /// under its property name.
        /// </summary>
        private string y_BTRY_BXJS_XX;
        public string Y_BTRY_BXJS_XX
        {
            get { return y_BTRY_BXJS_XX; }
            set { y_BTRY_BXJS_XX = value; }
        }
        /// <summary>
        /// 需要保存联合人员信息的核定信息的集合
        /// </summary>
        private PZXXLIST[] _pZXXLIST;
        /// <summary>
        /// Entries are written as repeated PZXXLIST elements directly inside ROOT, one per array
        /// item and in array order. A null or empty array sends no assessment lines at all.
        /// </summary>
        [XmlElement("PZXXLIST")]
        public PZXXLIST[] PZXXLIST
        {
            get { return _pZXXLIST; }
            set { _pZXXLIST = value; }
        }
    }
    /// <summary>
    /// The XmlType name only affects the type name; in this root the element name comes from the
    /// XmlElement attribute on PZXXLIST.
    /// </summary>
    [XmlType("PZXXLIST")]
    public class PZXXLIST
    {
       
        /// <summary>
        /// 征收项目代码
        /// </summary>
        private string _zSXM_DM;
        /// <summary>
        /// Each entry sends a levy code together with its name for item, sub-item and detail. Codes
        /// and names are independent strings, so a name can be present without its code.
        /// </summary>
        [XmlElement("ZSXM_DM")]
        public string TaxItemCode
        {
            get { return _zSXM_DM; }
            set { _zSXM_DM = value; }
        }
       
        private string _zSXM_MC;
        [XmlElement("ZSXM_MC")]
        public string ZSXM_MC
        {
            get { return _zSXM_MC; }
            set { _zSXM_MC = value; }
        }
        
        private string _zSPM_DM;
        [XmlElement("ZSPM_DM")]
        public string TaxSubItemCode
        {
            get { return _zSPM_DM; }
            set { _zSPM_DM = value; }
        }
        
        private string _zSPM_MC;
        [XmlElement("ZSPM_MC")]
        public string ZSPM_MC
        {
            get { return _zSPM_MC; }
            set { _zSPM_MC = value; }
        }
       
        private string _zSZM_DM;
        [XmlElement("ZSZM_DM")]
        public string ZSZM_DM
        {
            get { return _zSZM_DM; }
            set { _zSZM_DM = value; }
        }
        
        private string _zSZM_MC;
        [XmlElement("ZSZM_MC")]
        public string ZSZM_MC
        {
            get { return _zSZM_MC; }
            set { _zSZM_MC = value; }
        }
     
        private string rYLB;
        [XmlElement("RYLB")]
        public string PersonnelCategory
        {
            get { return rYLB; }
            set { rYLB = value; }
        }
       
        private string cBRYTSLB_DM;
        [XmlElement("CBRYTSLB_DM")]
        public string InsuredSpecialCategoryCode
        {
            get { return cBRYTSLB_DM; }
            set { cBRYTSLB_DM = value; }
        }
       
        /// <summary>
        /// The month fields KSJFYF, TZJFYF, YBRY_ZCYF and YBRY_BJYF are plain strings, with no
        /// format or ordering check between them.
        /// </summary>
        private string kSJFYF;
        [XmlElement("KSJFYF")]
        public string StartPaymentMonth
        {
            get { return kSJFYF; }
            set { kSJFYF = value; }
        }
        
        private string tZJFYF;
        [XmlElement("TZJFYF")]
        public string AdjustPaymentMonth
        {
            get { return tZJFYF; }
            set { tZJFYF = value; }
        }
        
        private string yBRY_ZCYF;
        [XmlElement("YBRY_ZCYF")]
        public string RegularPaymentMonth
        {
            get { return yBRY_ZCYF; }
            set { yBRY_ZCYF = value; }
        }
        
        private string yBRY_BJYF;
        [XmlElement("YBRY_BJYF")]
        public string SupplementPaymentMonth
        {
            get { return yBRY_BJYF; }
            set { yBRY_BJYF = value; }
        }
        /// <summary>
        /// JFJS, JFBL and YJFE are sent as given, and this class does not multiply base by rate.
        /// With JFJS "4000" and JFBL "0.08", the caller must set YJFE to "320" itself if the three
        /// are to agree.
        /// </summary>
        private string jFJS;
        [XmlElement("JFJS")]
        public string JFJS
        {
            get { return jFJS; }
            set { jFJS = value; }
        }
        
        private string jFBL;
        [XmlElement("JFBL")]
        public string JFBL
        {
            get { return jFBL; }
            set { jFBL = value; }
        }
        
        private string yJFE;
        [XmlElement("YJFE")]
        public string YJFE
        {
            get { return yJFE; }
            set { yJFE = value; }
        }
        
        /// <summary>
        /// JFNY is the last element of an entry and, like the other months, is not validated.
        /// </summary>
        private string jFNY;
        [XmlElement("JFNY")]
        public string JFNY
        {
            get { return jFNY; }
            set { jFNY = value; }
        }
    }
}
