/*
 * Builds XML request documents with XmlDocument, each declared as GBK, saves them to disk, and for
 * two of them returns the serialized text. CreateXMLCommon writes an arbitrary XmlTreeNode tree
 * through the recursive CreateElement. CreateXML wraps a content string in a fixed tiripPackage
 * envelope of identity, compression and crypt control, router parameters and a CDATA payload.
 * CreateControl writes a SCHEMA control file listing the upload's file items and report codes.
 * Both request builders read UpLoadFiles properties and save under the application base directory
 * plus upload.DirName. CreateXML also renames upload.Filename from .dat to .xml on the caller's
 * object.
 */
using System;
using System.Linq;
using System.Xml;
using MelraFen.Model;

namespace MelraFen.Common
{
    public class RequestXmlWriter
    {

        /// <summary>
        /// Writes the XmlTreeNode tree to filename with the root element named after xmlTreeNode.Name.
        /// The root's own Value is never written; only descendants carry text. Save with a path
        /// uses the GBK encoding declared here.
        /// </summary>
        public static void CreateXMLCommon(XmlTreeNode xmlTreeNode, string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateXmlDeclaration("1.0", "GBK", null);
            doc.AppendChild(node);
            XmlElement root = doc.CreateElement(xmlTreeNode.Name);
            doc.AppendChild(root);

            // ChildrenNode must not be null. An empty list yields a root element with no content.
            if (xmlTreeNode.ChildrenNode.Count > 0)
            {
                foreach (var item in xmlTreeNode.ChildrenNode)
                {
                    root.AppendChild(CreateElement(doc, item));
                }
            }

            // Save with a path overwrites an existing file of the same name.
            doc.Save(filename);


        }

        /// <summary>
        /// Recursive, so the depth follows the XmlTreeNode tree. Children are appended before the
        /// text. Setting InnerText replaces all child nodes, so a node with both children and a
        /// non-empty Value ends up with text only.
        /// </summary>
        private static XmlElement CreateElement(XmlDocument doc,XmlTreeNode xmlTreeNode)
        {
            // Name must be a valid XML name, or CreateElement throws an XmlException.
            XmlElement root = doc.CreateElement(xmlTreeNode.Name);
            if (xmlTreeNode.ChildrenNode.Count > 0)
            {
                foreach (var item in xmlTreeNode.ChildrenNode)
                {
                    root.AppendChild(CreateElement(doc,item));
                }
            }
            // A null or empty Value leaves a childless node as an empty element, written as <name
            // />.
            if (!string.IsNullOrEmpty(xmlTreeNode.Value))
            {
                root.InnerText = xmlTreeNode.Value;
            }
            return root;
        }



        /// <summary>
        /// 创建请求的XML文件
        /// </summary>
        /// <returns>生成的XML内容</returns>
        public static string CreateXML(UpLoadFiles upload, string content)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateXmlDeclaration("1.0", "GBK", null);
            doc.AppendChild(node);
            XmlElement root = doc.CreateElement("tiripPackage");
            doc.AppendChild(root);

            XmlElement identity = doc.CreateElement("identity");
            XmlElement contentControl = doc.CreateElement("contentControl");
            XmlElement routerSession = doc.CreateElement("routerSession");
            XmlElement businessContent = doc.CreateElement("businessContent");
            // Elements serialize in append order, so the four sections appear as identity,
            // contentControl, routerSession, businessContent.
            root.AppendChild(identity);
            root.AppendChild(contentControl);
            root.AppendChild(routerSession);
            root.AppendChild(businessContent);

            XmlElement serviceId = doc.CreateElement("serviceId");
            serviceId.InnerText = upload.ServiceId;
            XmlElement channelId = doc.CreateElement("channelId");
            channelId.InnerText = "dzsbfxt";
            XmlElement password = doc.CreateElement("password");
            password.InnerText = "";
            identity.AppendChild(serviceId);
            identity.AppendChild(channelId);
            identity.AppendChild(password);

            XmlElement CAFlg = doc.CreateElement("CAFlg");
            CAFlg.InnerText = "CA";
            XmlElement CertPublicKey = doc.CreateElement("CertPublicKey");
            // Both certificate texts are read from the shared CommonParam.CAParam at call time, so
            // it has to be populated before this method runs.
            CertPublicKey.InnerText = CommonParam.CAParam.PubCert;
            XmlElement CAType = doc.CreateElement("CAType");
            CAType.InnerText = "CFCA";
            XmlElement SignPublicKey = doc.CreateElement("SignPublicKey");
            SignPublicKey.InnerText = CommonParam.CAParam.Cert;
            identity.AppendChild(CAFlg);
            identity.AppendChild(CertPublicKey);
            identity.AppendChild(CAType);
            identity.AppendChild(SignPublicKey);

            // The two control entries, numbered 1 and 2, list zip with Zlib and then crypt with
            // CA, in that order.
            XmlElement control1 = doc.CreateElement("control");
            XmlElement control2 = doc.CreateElement("control");
            contentControl.AppendChild(control1);
            contentControl.AppendChild(control2);

            XmlElement id1 = doc.CreateElement("id");
            id1.InnerText = "1";
            XmlElement type1 = doc.CreateElement("type");
            type1.InnerText = "zip";
            XmlElement impl1 = doc.CreateElement("impl");
            impl1.InnerText = "Zlib";
            control1.AppendChild(id1);
            control1.AppendChild(type1);
            control1.AppendChild(impl1);

            XmlElement id2 = doc.CreateElement("id");
            id2.InnerText = "2";
            XmlElement type2 = doc.CreateElement("type");
            type2.InnerText = "crypt";
            XmlElement impl2 = doc.CreateElement("impl");
            impl2.InnerText = "CA";
            control2.AppendChild(id2);
            control2.AppendChild(type2);
            control2.AppendChild(impl2);

            XmlElement paramlist1 = doc.CreateElement("paramList");
            XmlElement paramlist2 = doc.CreateElement("paramList");
            XmlElement paramlist3 = doc.CreateElement("paramList");
            routerSession.AppendChild(paramlist1);
            routerSession.AppendChild(paramlist2);
            routerSession.AppendChild(paramlist3);
            XmlElement name1 = doc.CreateElement("name");
            name1.InnerText = "SENDER";
            XmlElement value1 = doc.CreateElement("value");
            value1.InnerText = upload.UserId;
            paramlist1.AppendChild(name1);
            paramlist1.AppendChild(value1);

            XmlElement name2 = doc.CreateElement("name");
            name2.InnerText = "CREATETIME";
            XmlElement value2 = doc.CreateElement("value");
            // The time is captured once, so CREATETIME and BWID share one instant. CREATETIME has
            // 14 digits, while BWID is UserId plus 17 digits that include milliseconds. Two calls
            // for the same user within one millisecond would therefore produce the same BWID.
            DateTime now = DateTime.Now;
            value2.InnerText = now.ToString("yyyyMMddHHmmss");
            paramlist2.AppendChild(name2);
            paramlist2.AppendChild(value2);

            XmlElement name3 = doc.CreateElement("name");
            name3.InnerText = "BWID";
            XmlElement value3 = doc.CreateElement("value");
            value3.InnerText = upload.UserId + now.ToString("yyyyMMddHHmmssfff");
            paramlist3.AppendChild(name3);
            paramlist3.AppendChild(value3);

            XmlElement subPackage = doc.CreateElement("subPackage");
            businessContent.AppendChild(subPackage);
            XmlElement sid = doc.CreateElement("id");
            sid.InnerText = "0";
            subPackage.AppendChild(sid);
            XmlElement xmlContent = doc.CreateElement("content");
            // The payload goes into a CDATA section, so markup inside content is written as-is
            // rather than escaped.
            XmlCDataSection cdata = doc.CreateCDataSection(content);
            subPackage.AppendChild(xmlContent);
            xmlContent.AppendChild(cdata);
            XmlElement paramList = doc.CreateElement("paramList");
            subPackage.AppendChild(paramList);
            XmlElement subName = doc.CreateElement("name");
            subName.InnerText = "FILENAME";
            XmlElement subValue = doc.CreateElement("value");
            // FILENAME records the name before the rename below. An upload "a.dat" is listed as
            // a.dat but saved as a.xml.
            subValue.InnerText = upload.Filename;
            paramList.AppendChild(subName);
            paramList.AppendChild(subValue);

            if (upload.Filename.Contains(".dat"))
            {
                // Replace changes every ".dat" anywhere in the name, so "x.dat.bak" becomes
                // "x.xml.bak". The changed name stays on the caller's upload object.
                upload.Filename = upload.Filename.Replace(".dat", ".xml");
            }
            // The path is plain concatenation, so DirName needs its own trailing separator and the
            // directory must already exist, or Save throws.
            doc.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            // The returned string keeps the declaration naming GBK, but it is an in-memory .NET
            // string; turning it into GBK bytes is left to the caller.
            return doc.OuterXml;
        }


        public static string CreateControl(UpLoadFiles upload)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode node = doc.CreateXmlDeclaration("1.0", "GBK", null);
            doc.AppendChild(node);
            // The root gets five sections in fixed order, and HEAD_AFFIX and BODY_AFFIX stay
            // empty.
            XmlElement root = doc.CreateElement("SCHEMA");
            doc.AppendChild(root);

            var HEAD = doc.CreateElement("HEAD");
            var HEAD_AFFIX = doc.CreateElement("HEAD_AFFIX");
            var BODY = doc.CreateElement("BODY");
            var BB = doc.CreateElement("BB");
            var BODY_AFFIX = doc.CreateElement("BODY_AFFIX");
            root.AppendChild(HEAD);
            root.AppendChild(HEAD_AFFIX);
            root.AppendChild(BODY);
            root.AppendChild(BB);
            root.AppendChild(BODY_AFFIX);

            var NSRSBH = doc.CreateElement("NSRSBH");
            // NSRSBH comes from ControlFile.Nsrsbh, while TYSHXYDM below takes upload.Nsrsbh, so
            // the two values can differ.
            NSRSBH.InnerText = upload.ControlFile.Nsrsbh;
            var CSRQ = doc.CreateElement("CSRQ");
            // CSRQ holds only the current local date, in yyyyMMdd form.
            CSRQ.InnerText = DateTime.Now.ToString("yyyyMMdd");
            var SFCSB = doc.CreateElement("SFCSB");
            SFCSB.InnerText = "N";
            var VIPDJ = doc.CreateElement("VIPDJ");
            VIPDJ.InnerText = "0";
            var VERSION = doc.CreateElement("VERSION");
            VERSION.InnerText = upload.Version;
            var LYBZ = doc.CreateElement("LYBZ");
            LYBZ.InnerText = "2";
            var YBJCSYBZ = doc.CreateElement("YBJCSYBZ");
            YBJCSYBZ.InnerText = "N";
            var NSRDZDAH = doc.CreateElement("NSRDZDAH");
            NSRDZDAH.InnerText = upload.Djxh;
            var TYSHXYDM = doc.CreateElement("TYSHXYDM");
            TYSHXYDM.InnerText = upload.Nsrsbh;
            var OLDNSRSBH = doc.CreateElement("OLDNSRSBH");
            OLDNSRSBH.InnerText = upload.UserId;
            // GPID, SQID and CASB are appended without text and serialize as empty elements.
            var GPID = doc.CreateElement("GPID");
            var SQID = doc.CreateElement("SQID");
            var CASB = doc.CreateElement("CASB");
            var DLBSB = doc.CreateElement("DLBSB");
            DLBSB.InnerText = "Y";
            HEAD.AppendChild(NSRSBH);
            HEAD.AppendChild(CSRQ);
            HEAD.AppendChild(SFCSB);
            HEAD.AppendChild(VIPDJ);
            HEAD.AppendChild(VERSION);
            HEAD.AppendChild(LYBZ);
            HEAD.AppendChild(YBJCSYBZ);
            HEAD.AppendChild(NSRDZDAH);
            HEAD.AppendChild(TYSHXYDM);
            HEAD.AppendChild(OLDNSRSBH);
            HEAD.AppendChild(GPID);
            HEAD.AppendChild(SQID);
            HEAD.AppendChild(CASB);
            HEAD.AppendChild(DLBSB);

            var SBZL = doc.CreateElement("SBZL");
            BODY.AppendChild(SBZL);
            var SBZLDM = doc.CreateElement("SBZLDM");
            SBZLDM.InnerText = upload.Sbbdm;
            var VERSION2 = doc.CreateElement("VERSION");
            VERSION2.InnerText = upload.Version;
            var GDSBZ = doc.CreateElement("GDSBZ");
            GDSBZ.InnerText = "Y";
            var SBFILE = doc.CreateElement("SBFILE");
            // COUNT is taken from the same FileItems list enumerated below, so two items give
            // COUNT="2" and two ITEM elements.
            SBFILE.SetAttribute("COUNT", upload.ControlFile.FileItems.Count.ToString());
            SBZL.AppendChild(SBZLDM);
            SBZL.AppendChild(VERSION2);
            SBZL.AppendChild(GDSBZ);
            SBZL.AppendChild(SBFILE);
            foreach (var item in upload.ControlFile.FileItems)
            {
                var ITEM = doc.CreateElement("ITEM");
                var FILENAME = doc.CreateElement("FILENAME");
                FILENAME.InnerText = item.XmlFile;
                var CERTNAME = doc.CreateElement("CERTNAME");
                CERTNAME.InnerText = item.CertFile;
                ITEM.AppendChild(FILENAME);
                ITEM.AppendChild(CERTNAME);
                SBFILE.AppendChild(ITEM);
            }

            // BB repeats Sbbdm in its own SBZL and then adds one SBB per SbbdmList entry, each
            // carrying upload.Version. An empty list leaves this SBZL holding only SBZLDM.
            var SBZL2 = doc.CreateElement("SBZL");
            BB.AppendChild(SBZL2);
            var SBZLDM2 = doc.CreateElement("SBZLDM");
            SBZLDM2.InnerText = upload.Sbbdm;
            SBZL2.AppendChild(SBZLDM2);
            foreach (var item in upload.SbbdmList)
            {
                var SBB = doc.CreateElement("SBB");
                SBZL2.AppendChild(SBB);
                var BBDM = doc.CreateElement("BBDM");
                BBDM.InnerText = item;
                var VERSION3 = doc.CreateElement("VERSION");
                VERSION3.InnerText = upload.Version;
                SBB.AppendChild(BBDM);
                SBB.AppendChild(VERSION3);
            }
            // The file is always named CONTROL.xml, so calls that use the same DirName overwrite
            // one another.
            doc.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + "CONTROL.xml");
            return doc.OuterXml;

        }

    }
}
