/*
 * Checks that a base-change request object is written to XML under its wire element names. The
 * test builds the request with one nested HDXX entry and writes it with CommonFun.CreateXMLFile
 * followed by SetXmlFile to a fresh temp file. It then decodes the file as GBK, checks the element
 * tree, and reads the same XML back into a model through GetModelFromXML.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using MelraFen.Common;
using MelraFen.Model.FreeModel.Request;
using Xunit;

namespace MelraFen.Tests
{
    public class ModelNamesTests
    {
        /// <summary>
        /// The base-change request as HTFreeMultSheet.GetXGJSFromSheet writes it: CreateXMLFile, then
        /// SetXmlFile, then the file read back as GBK. The members are written under their wire names.
        /// </summary>
        [Fact]
        public void BaseChangeRequestIsWrittenUnderTheWireNames()
        {
            UPDATE_LHJY_JFJS_Request request = new UPDATE_LHJY_JFJS_Request();
            request.DJXH = "10013700000000001";
            request.ZGSWJG_DM = "13700000000";
            request.LHJY_HDXX = new LHJY_HDXX();
            request.LHJY_HDXX.HDXX = new[] { new HDXX { SBJBJG_DM = "137000", ZSPM_DM = "102110100", JFJSQR_JE = "4000" } };
            // A new GUID name keeps repeated runs from sharing one file. The file is deleted as
            // soon as its bytes have been read.
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            Assert.True(CommonFun.CreateXMLFile(request, file));
            CommonFun.SetXmlFile(file);
            string xml = Encoding.GetEncoding("GBK").GetString(File.ReadAllBytes(file));
            File.Delete(file);

            // Elements are looked up by their bare names, so the assertions hold only if every
            // member was written under exactly that name with no namespace.
            XElement root = XDocument.Parse(xml).Root;
            Assert.Equal("ROOT", root.Name.LocalName);
            Assert.Equal("10013700000000001", (string)root.Element("DJXH"));
            Assert.Equal("13700000000", (string)root.Element("ZGSWJG_DM"));
            XElement hdxx = root.Element("LHJY_HDXX").Elements("HDXX").Single();
            Assert.Equal("137000", (string)hdxx.Element("SBJBJG_DM"));
            Assert.Equal("4000", (string)hdxx.Element("JFJSQR_JE"));

            // Reading the same text back shows the names map both ways, down to the array element
            // two levels deep.
            UPDATE_LHJY_JFJS_Request back = CommonFun.GetModelFromXML<UPDATE_LHJY_JFJS_Request>(xml);
            Assert.Equal("13700000000", back.ZGSWJG_DM);
            Assert.Equal("102110100", back.LHJY_HDXX.HDXX[0].ZSPM_DM);
        }
    }
}
