/*
 * Builds the UpLoadFiles descriptors that name each remote service call. Each factory returns a
 * new object holding a service ID, the current user's ID from CommonParam.UserInfo, a relative
 * temp subdirectory ending in a backslash, and request and response XML file names. Those names
 * carry the user ID and the local day as yyyyMMdd. Most factories also copy CommonParam.version
 * and set Result to true, and one method fills in an object the caller already owns. Nothing is
 * cached here: every value is read from CommonParam and the clock at call time, so
 * CommonParam.UserInfo must be set before any method runs.
 */
using System;
using MelraFen.Model;

namespace MelraFen.Common
{
    /// <summary>
    /// Holds only static members and keeps no state, so an instance adds nothing. Names follow one
    /// pattern: with user ID 42, a request name is its prefix plus "_42_", the eight-digit day
    /// stamp and ".xml". DateTime.Now is read once per name, so a call made exactly as the day
    /// rolls over can stamp the request and response with different days. The stamp is formatted
    /// with the current culture's calendar. Because the stamp has only day precision, repeated
    /// calls for one service and user on one day give identical names.
    /// </summary>
    public class UpLoadFactory
    {
        /// <summary>  
        /// // 登陆数据  
        /// </summary>  
        public static UpLoadFiles CreateLoginModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LOGIN",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\user\",
                Filename = string.Format("sbfLoginRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfLoginResponse_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }


        /// <summary>  
        /// //人员开户  
        /// </summary>  
        public static UpLoadFiles CreateZHGL_01Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "ZHGL_01",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\user\",
                Version = CommonParam.version,
                Filename = string.Format("zhgl01Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("zhgl01Response_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }

        public static UpLoadFiles CreateZHGL_02Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "ZHGL_02",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\user\",
                Version = CommonParam.version,
                Filename = string.Format("zhgl02Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("zhgl02Response_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }


        public static UpLoadFiles CreateQUERY_SBF_USERModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_SBF_USER",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\user\",
                Version = CommonParam.version,
                Filename = string.Format("querySbfUserRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("querySbfUserResponse_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        public static UpLoadFiles CreateQUERY_SBF_DJXXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_SBF_DJXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\common\",
                Version = CommonParam.version,
                Filename = string.Format("querySbfDjxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("querySbfDjxxResponse_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// QUERY_LHJY_JCSJ descriptor. temp\LHJY\ is shared by four services here, and each has its
        /// own prefix so their same-day files differ.
        /// </summary>
        public static UpLoadFiles CreateQUERY_LHJY_JCSJModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_LHJY_JCSJ",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJY\",
                Version = CommonParam.version,
                Filename = string.Format("queryLhjyJcsjRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryLhjyJcsjResponse_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// UPDATE_LHJY_JFJS descriptor in temp\LHJY\, with updateLhjyJfjs request and response
        /// prefixes.
        /// </summary>
        public static UpLoadFiles CreateUPDATE_LHJY_JFJSModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "UPDATE_LHJY_JFJS",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJY\",
                Version = CommonParam.version,
                Filename = string.Format("updateLhjyJfjsRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("updateLhjyJfjsResponse_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }

        /// <summary>
        /// QUERY_LHJYJFJSXX descriptor in temp\LHJY\. The request prefix starts with capital
        /// "Query" while the response starts with lowercase "query" and ends in "Respnose". For
        /// user 42: QueryLhjyJfjsxxRequest_42_&lt;day&gt;.xml and
        /// queryLhjyJfjsxxRespnose_42_&lt;day&gt;.xml.
        /// </summary>
        public static UpLoadFiles CreateQUERY_LHJYJFJSXXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_LHJYJFJSXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJY\",
                Version = CommonParam.version,
                Filename = string.Format("QueryLhjyJfjsxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryLhjyJfjsxxRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// QUERY_LHJYSBMX descriptor, built like the one above: capital "Query" on the request, and
        /// lowercase "query" with a "Respnose" suffix on the response.
        /// </summary>
        public static UpLoadFiles CreateQUERY_LHJYSBMXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_LHJYSBMX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJY\",
                Version = CommonParam.version,
                Filename = string.Format("QueryLhjySbmxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryLhjySbmxRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// QUERY_CXJMSBMX descriptor in temp\CXJM\. Its response name has no Response suffix at
        /// all: for user 42 it is queryCxjmsbmx_42_&lt;day&gt;.xml.
        /// </summary>
        public static UpLoadFiles CreateQUERY_CXJMSBMXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_CXJMSBMX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\CXJM\",
                Version = CommonParam.version,
                Filename = string.Format("QueryCxjmsbmxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryCxjmsbmx_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// SBF_CXJM_YJFKPZCX_FY descriptor in temp\SB\. Its request and response names are exactly
        /// those of the _ALL factory that follows.
        /// </summary>
        public static UpLoadFiles CreateSBF_CXJM_YJFKPZCX_FYModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_CXJM_YJFKPZCX_FY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbfCxjmYjfkpzcxFyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfCxjmYjfkpzcxFyRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Differs from the previous factory only in ServiceId. Directory and both file names
        /// match, so for the same user and day the two services produce the same request and
        /// response paths.
        /// </summary>
        public static UpLoadFiles CreateSBF_CXJM_YJFKPZCX_FY_ALLModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_CXJM_YJFKPZCX_FY_ALL",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbfCxjmYjfkpzcxFyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfCxjmYjfkpzcxFyRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// QUERY_XNHHZSBXX descriptor in temp\XNH\. As with QUERY_CXJMSBMX, the response has no
        /// suffix: queryXnhHzsbxx_42_&lt;day&gt;.xml for user 42.
        /// </summary>
        public static UpLoadFiles CreateQUERY_XNHHZSBXXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_XNHHZSBXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\XNH\",
                Version = CommonParam.version,
                Filename = string.Format("QueryXnhHzsbxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryXnhHzsbxx_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Sends QUERY_XNHMXSBXX_FY; the method puts FY after Model. The response prefix runs
        /// straight into the user ID with no separator: for user 42 it is
        /// queryXnhMxsbxxFy42_&lt;day&gt;.xml, while the request keeps the underscore.
        /// </summary>
        public static UpLoadFiles CreateQUERY_XNHMXSBXXModelFY()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_XNHMXSBXX_FY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\XNH\",
                Version = CommonParam.version,
                Filename = string.Format("QueryXnhMxsbxxFyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryXnhMxsbxxFy{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Non-paged QUERY_XNHMXSBXX descriptor. Its response prefix is queryXnhmXsbxx, with mixed
        /// case and no suffix, so it never equals the FY variant's response name.
        /// </summary>
        public static UpLoadFiles CreateQUERY_XNHMXSBXXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_XNHMXSBXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\XNH\",
                Version = CommonParam.version,
                Filename = string.Format("QueryXnhMxsbxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryXnhmXsbxx_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// QUERY_XNPLCXJM_DJXX descriptor in temp\XNH\, with QueryXnplDjxx request and
        /// queryXnplDjxxRespnose response prefixes.
        /// </summary>
        public static UpLoadFiles CreateQUERY_XNPLCXJM_DJXXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_XNPLCXJM_DJXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\XNH\",
                Version = CommonParam.version,
                Filename = string.Format("QueryXnplDjxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryXnplDjxxRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// SBFGL_DJ_00104 descriptor in temp\XNH\. Here the file prefixes repeat the service ID
        /// verbatim: SBFGL_DJ_00104Request_42_&lt;day&gt;.xml for user 42.
        /// </summary>
        public static UpLoadFiles CreateSBFGL_DJ_00104Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBFGL_DJ_00104",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\XNH\",
                Version = CommonParam.version,
                Filename = string.Format("SBFGL_DJ_00104Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("SBFGL_DJ_00104Response_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Mirrors the 00104 factory in temp\XNH\. Only the numeric part of the service ID and of
        /// the file prefixes changes.
        /// </summary>
        public static UpLoadFiles CreateSBFGL_DJ_00105Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBFGL_DJ_00105",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\XNH\",
                Version = CommonParam.version,
                Filename = string.Format("SBFGL_DJ_00105Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("SBFGL_DJ_00105Response_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// SBF_CXJM_YJFKPZBC descriptor in temp\SB\, with sbfCxjmYjfkpzbc prefixes and a "Respnose"
        /// response suffix.
        /// </summary>
        public static UpLoadFiles CreateSBF_CXJM_YJFKPZBCModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_CXJM_YJFKPZBC",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbfCxjmYjfkpzbcRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfCxjmYjfkpzbcRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// SBF_SBBC descriptor in temp\SB\. For user 42 the names are
        /// sbfSbbcRequest_42_&lt;day&gt;.xml and sbfSbbcRespnose_42_&lt;day&gt;.xml.
        /// </summary>
        public static UpLoadFiles CreateSBF_SBBCModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_SBBC",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbfSbbcRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfSbbcRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Has no Create prefix but behaves like the other factories, sending SBF_XNH_SBJGCX from
        /// temp\SB\. Its response prefix has no separator before the ID:
        /// sbfXnhSbjgcxRespnose42_&lt;day&gt;.xml for user 42.
        /// </summary>
        public static UpLoadFiles SBF_XNH_SBJGCXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_XNH_SBJGCX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbfXnhSbjgcxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfXnhSbjgcxRespnose{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Unlike the factories, this fills in a descriptor the caller passes and returns nothing.
        /// The caller must set Nsrsbh first, because both file names are keyed on Nsrsbh rather
        /// than the user ID. Only the seven listed properties are overwritten; any others on the
        /// object keep their values. A null upload throws NullReferenceException on the first
        /// assignment.
        /// </summary>
        public static void SetSBF_SCJYModel(UpLoadFiles upload)
        {
            upload.Result = true;
            // Request name is "SB", then Nsrsbh, a hyphen and the day, with no Request word. With
            // Nsrsbh "A1" this gives SBA1-<day>.xml. If Nsrsbh is null, string.Format renders it
            // as empty, giving SB-<day>.xml.
            upload.Filename = string.Format("SB{0}-{1}.xml", upload.Nsrsbh, DateTime.Now.ToString("yyyyMMdd"));
            // Response name uses underscores, not the hyphen of the request: with Nsrsbh "A1" it
            // is sbfScjyRespnose_A1_<day>.xml.
            upload.ResponseFilename = string.Format("sbfScjyRespnose_{0}_{1}.xml", upload.Nsrsbh, DateTime.Now.ToString("yyyyMMdd"));
            upload.DirName = @"temp\SB\";
            upload.ServiceId = "SBF_SCJY";
            // UserId still comes from CommonParam, so UserInfo must be set even though neither
            // file name uses it.
            upload.UserId = CommonParam.UserInfo.ID;
            // Version is a fixed literal here instead of CommonParam.version, so changing the
            // global version leaves this service unaffected. It also replaces any Version the
            // caller had already set.
            upload.Version = "HTSBFSB_1000001_1000001";
        }
        /// <summary>
        /// SBCX_01 descriptor in temp\SB\, with sbcx01Request and sbcx01Respnose names.
        /// </summary>
        public static UpLoadFiles CreateSBCX_01Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBCX_01",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbcx01Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbcx01Respnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// Same as SBCX_01 apart from the service ID and the sbcx02 prefixes.
        /// </summary>
        public static UpLoadFiles CreateSBCX_02Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBCX_02",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("sbcx02Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbcx02Respnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// SBF_JK_01 descriptor in temp\JK\. It is the only factory for that folder that sets
        /// Result to true.
        /// </summary>
        public static UpLoadFiles CreateSBF_JK_01Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_JK_01",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\JK\",
                Version = CommonParam.version,
                Filename = string.Format("sbfjk01Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfjk01Respnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// SBF_JK_02 descriptor. Result is not assigned, so it keeps UpLoadFiles' default instead
        /// of the true that SBF_JK_01 sets. A caller that tests Result sees a different starting
        /// value for the two services.
        /// </summary>
        public static UpLoadFiles CreateSBF_JK_02Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                ServiceId = "SBF_JK_02",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\JK\",
                Version = CommonParam.version,
                Filename = string.Format("sbfjk02Request_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfjk02Respnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }

        /// <summary>
        /// SBF_JK_EWMBW descriptor in temp\JK\, also leaving Result at its default. The request
        /// prefix starts with capital "Sbf" and the response with lowercase "sbf".
        /// </summary>
        public static UpLoadFiles CreateSBF_JK_EWMBWModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                ServiceId = "SBF_JK_EWMBW",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\JK\",
                Version = CommonParam.version,
                Filename = string.Format("SbfJkEwmbwRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfJkEwmbwRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// SBF_JK_JKJG descriptor; Result is left at its default. The file prefixes are SbfJkjg and
        /// sbfJkjg, without the "_JK_" split of the service ID.
        /// </summary>
        public static UpLoadFiles CreateSBF_JK_JKJGModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                ServiceId = "SBF_JK_JKJG",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\JK\",
                Version = CommonParam.version,
                Filename = string.Format("SbfJkjgRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfJkjgRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// SBF_JK_YHDJKPZ descriptor in temp\JK\, again without setting Result.
        /// </summary>
        public static UpLoadFiles CreateSBF_JK_YHDJKPZModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                ServiceId = "SBF_JK_YHDJKPZ",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\JK\",
                Version = CommonParam.version,
                Filename = string.Format("sbfjkYhdjkpzRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfjkYhdjkpzRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// Sends SBF_XNH_SLJGCX from temp\CXJM\ and leaves Result at its default. The response
        /// prefix has no separator before the ID: sbfXnhSljgcxRespnose42_&lt;day&gt;.xml for user
        /// 42.
        /// </summary>
        public static UpLoadFiles CreateSBF_XNH_SLJGCX()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                ServiceId = "SBF_XNH_SLJGCX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\CXJM\",
                Version = CommonParam.version,
                Filename = string.Format("sbfXnhSljgcxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfXnhSljgcxRespnose{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// Sends SBF_JK_YHDJKPZ_DY, with Dy in the method and file prefixes. Like the other
        /// temp\JK\ factories after SBF_JK_01, it does not set Result.
        /// </summary>
        public static UpLoadFiles CreateSBF_JK_YHDJKPZDyModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                ServiceId = "SBF_JK_YHDJKPZ_DY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\JK\",
                Version = CommonParam.version,
                Filename = string.Format("sbfjkYhdjkpzDyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfjkYhdjkpzDyRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// QUERY_SBF_XTCS descriptor; it shares temp\common\ with QUERY_SBF_DJXX and sets Result to
        /// true.
        /// </summary>
        public static UpLoadFiles CreateQUERY_SBF_XTCSModel() {
            UpLoadFiles model = new UpLoadFiles() {
                Result = true,
                ServiceId = "QUERY_SBF_XTCS",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\common\",
                Version = CommonParam.version,
                Filename = string.Format("querySbfXtcsRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("querySbfXtcsRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }

        /// <summary>
        /// SBF_SFXY_SERVICE descriptor in temp\SFXY\. Its file prefixes are sbfjkSfxy, not
        /// sbfSfxyService.
        /// </summary>
        public static UpLoadFiles CreateSBF_SFXY_SERVICEModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_SFXY_SERVICE",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SFXY\",
                Version = CommonParam.version,
                Filename = string.Format("sbfjkSfxyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfjkSfxyRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>  
        /// 功能：查询省份协议接口service类的模型  
        /// </summary>  
        public static UpLoadFiles CreateSBF_SFXY_QUERYModel()
        {
            // SBF_SFXY_QUERY descriptor. It shares temp\SFXY\ with SBF_SFXY_SERVICE, but the
            // sbfSfxyQuery prefixes keep its names distinct.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_SFXY_QUERY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SFXY\",
                Version = CommonParam.version,
                Filename = string.Format("sbfSfxyQueryRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfSfxyQueryRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// Sends SBF_JK_SCYLEWMBW but writes under temp\SB\, not the temp\JK\ folder of the other
        /// SBF_JK services, and it sets Result to true.
        /// </summary>
        public static UpLoadFiles CreateSbf_Jk_ScylewmbwModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_JK_SCYLEWMBW",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("SbfJkScylewmbwRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("SbfJkScylewmbwRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }

        /// <summary>
        /// QUERY_CXJM_LSB_FY descriptor, the first of four using temp\LSB\.
        /// </summary>
        public static UpLoadFiles CreateQUERY_CXJM_LSB_FYModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_CXJM_LSB_FY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LSB\",
                Version = CommonParam.version,
                Filename = string.Format("queryCxjmLsbFyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryCxjmLsbFyRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// SDBS_CXJM_LSB descriptor in temp\LSB\, with sdbsCxjmLsb prefixes.
        /// </summary>
        public static UpLoadFiles CreateSDBS_CXJM_LSBModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SDBS_CXJM_LSB",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LSB\",
                Version = CommonParam.version,
                Filename = string.Format("sdbsCxjmLsbRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sdbsCxjmLsbRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// QUERY_CXJM_LDH_LSB_FY descriptor. The added Ldh in its prefixes keeps it apart from
        /// QUERY_CXJM_LSB_FY in the same folder.
        /// </summary>
        public static UpLoadFiles CreateQUERY_CXJM_LDH_LSB_FYModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_CXJM_LDH_LSB_FY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LSB\",
                Version = CommonParam.version,
                Filename = string.Format("queryCxjmLdhLsbFyRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryCxjmLdhLsbFyRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// SDBS_CXJM_LDH_LSB descriptor in temp\LSB\, the Ldh counterpart of SDBS_CXJM_LSB.
        /// </summary>
        public static UpLoadFiles CreateSDBS_CXJM_LDH_LSBModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SDBS_CXJM_LDH_LSB",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LSB\",
                Version = CommonParam.version,
                Filename = string.Format("sdbsCxjmLdhLsbRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sdbsCxjmLdhLsbRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>
        /// QUERY_LDH_XNPLCXJM_DJXX descriptor in temp\LDH\. Its prefixes add Ldh to those of
        /// QUERY_XNPLCXJM_DJXX, so the two never share names.
        /// </summary>
        public static UpLoadFiles CreateQUERY_LDH_XNPLCXJM_DJXXModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_LDH_XNPLCXJM_DJXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LDH\",
                Version = CommonParam.version,
                Filename = string.Format("QueryLdhXnplDjxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryLdhXnplDjxxRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// The _WJ variant of the previous factory. It differs only by the WJ service suffix and
        /// the Wj in both file prefixes.
        /// </summary>
        public static UpLoadFiles CreateQUERY_LDH_XNPLCXJM_DJXX_WJModel()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_LDH_XNPLCXJM_DJXX_WJ",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LDH\",
                Version = CommonParam.version,
                Filename = string.Format("QueryLdhXnplDjxxWjRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("queryLdhXnplDjxxWjRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;

        }
        /// <summary>
        /// SBF_XNH_JFJG_QUERY descriptor in temp\SB\. The method name keeps an underscore before
        /// Model, and both prefixes start with capital "Sbf".
        /// </summary>
        public static UpLoadFiles CreateSBF_XNH_JFJG_QUERY_Model()
        {
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_XNH_JFJG_QUERY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\SB\",
                Version = CommonParam.version,
                Filename = string.Format("SbfXnhJfjgQueryRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("SbfXnhJfjgQueryRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>  
        /// 功能：失败原因查询  
        /// </summary>  
        public static UpLoadFiles CreateSBF_LDH_SB_YCL()
        {
            // SBF_LDH_SB_YCL descriptor in temp\LDH\, with sbfLdhSbYcl request and response
            // prefixes.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LDH_SB_YCL",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LDH\",
                Version = CommonParam.version,
                Filename = string.Format("sbfLdhSbYclRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfLdhSbYclRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        /// <summary>  
        /// 功能：备份  
        /// </summary>  
        public static UpLoadFiles CreateSBF_LDH_SBBC()
        {
            // SBF_LDH_SBBC descriptor in temp\LDH\. Its sbfLdhSbbc prefixes differ from SBF_SBBC's
            // sbfSbbc, so the two stay apart even though they use different folders anyway.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LDH_SBBC",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LDH\",
                Version = CommonParam.version,
                Filename = string.Format("sbfLdhSbbcRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfLdhSbbcRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateSBF_LDH_RETURN()
        {
            // Despite the method name, this sends SBF_LDH_SBDEL_PLRY, and its file prefixes follow
            // that ID (sbfLdhSbdelPlry), not the method name.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LDH_SBDEL_PLRY",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LDH\",
                Version = CommonParam.version,
                Filename = string.Format("sbfLdhSbdelPlryRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfLdhSbdelPlryRespnose_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateQUERY_SBF_LHJY_DJXX()
        {
            // QUERY_SBF_LHJY_DJXX descriptor in temp\LHJYSB\, a different folder from temp\LHJY\.
            // The response has no separator before the ID: querySbfLhjyDjxxRespnose42_<day>.xml.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_SBF_LHJY_DJXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJYSB\",
                Version = CommonParam.version,
                Filename = string.Format("querySbfLhjyDjxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("querySbfLhjyDjxxRespnose{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateSBF_LHJY_YJFKPZBC()
        {
            // SBF_LHJY_YJFKPZBC descriptor. From here on the response suffix is spelled
            // "Response", still with no underscore before the ID:
            // sbfLhjyYjfkpzbcResponse42_<day>.xml.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LHJY_YJFKPZBC",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJYSB\",
                Version = CommonParam.version,
                Filename = string.Format("sbfLhjyYjfkpzbcRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfLhjyYjfkpzbcResponse{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateSBF_LHJY_YJFKPZ_HZXXCX()
        {
            // SBF_LHJY_YJFKPZ_HZXXCX descriptor in temp\LHJYSB\. Both prefixes start with capital
            // "Sbf".
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LHJY_YJFKPZ_HZXXCX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJYSB\",
                Version = CommonParam.version,
                Filename = string.Format("SbfLhjyYjfkpzHzxxcxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("SbfLhjyYjfkpzHzxxcxResponse{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateSBF_LHJY_YJFKPZ_MXXXCX()
        {
            // Twin of the HZXXCX factory. Only the service ID and the Mxxxcx part of the prefixes
            // differ, so both can run on one day in temp\LHJYSB\.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_LHJY_YJFKPZ_MXXXCX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\LHJYSB\",
                Version = CommonParam.version,
                Filename = string.Format("SbfLhjyYjfkpzMxxxcxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("SbfLhjyYjfkpzMxxxcxResponse{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateQUERY_SBF_TSJF_CXJMYL_DJXX()
        {
            // QUERY_SBF_TSJF_CXJMYL_DJXX descriptor, the first of four in temp\TSJF\. Its response
            // name has "Respnose" joined directly to the ID.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_SBF_TSJF_CXJMYL_DJXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\TSJF\",
                Version = CommonParam.version,
                Filename = string.Format("querySbfTsjfCxjmylDjxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("querySbfTsjfCxjmylDjxxRespnose{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateSBF_TSJF_CXJMYL_YJFKPZBC()
        {
            // SBF_TSJF_CXJMYL_YJFKPZBC descriptor in temp\TSJF\. The response uses "Response" with
            // no separator before the ID.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_TSJF_CXJMYL_YJFKPZBC",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\TSJF\",
                Version = CommonParam.version,
                Filename = string.Format("sbfTsjfCxjmylYjfkpzbcRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfTsjfCxjmylYjfkpzbcResponse{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateQUERY_SBF_TSJF_LHJYYB_DJXX()
        {
            // QUERY_SBF_TSJF_LHJYYB_DJXX descriptor. It is built like the CXJMYL query, with
            // Lhjyyb in place of Cxjmyl in both prefixes.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "QUERY_SBF_TSJF_LHJYYB_DJXX",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\TSJF\",
                Version = CommonParam.version,
                Filename = string.Format("querySbfTsjfLhjyybDjxxRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("querySbfTsjfLhjyybDjxxRespnose{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }
        public static UpLoadFiles CreateSBF_TSJF_LHJYYB_YJFKPZBC()
        {
            // SBF_TSJF_LHJYYB_YJFKPZBC descriptor in temp\TSJF\, the Lhjyyb counterpart of the
            // CXJMYL YJFKPZBC factory.
            UpLoadFiles model = new UpLoadFiles()
            {
                Result = true,
                ServiceId = "SBF_TSJF_LHJYYB_YJFKPZBC",
                UserId = CommonParam.UserInfo.ID,
                DirName = @"temp\TSJF\",
                Version = CommonParam.version,
                Filename = string.Format("sbfTsjfLhjyybYjfkpzbcRequest_{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd")),
                ResponseFilename = string.Format("sbfTsjfLhjyybYjfkpzbcResponse{0}_{1}.xml", CommonParam.UserInfo.ID, DateTime.Now.ToString("yyyyMMdd"))
            };

            return model;
        }

    }

}
