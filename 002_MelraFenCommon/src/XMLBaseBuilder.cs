/*
 * Loads an XML file, rewrites its declared encoding and the attributes of its first taxML element,
 * and writes the result back to the same path. Save drives every builder in a fixed order:
 * SetEncoding, then SetAttribute, then the write. Each subclass first calls the base SetAttribute.
 * It then adds an xsi:schemaLocation that names one request schema file, and rewrites the
 * serialized text type="" into an xsi:type that names one request type. XMLVirtualBuilder also
 * declares UTF-8, adds an xmlmc attribute and writes without a byte-order mark.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace MelraFen.Common
{
    public class XMLBaseBuilder
    {
        /// <summary>
        /// This is the parsed document that every step shares. SetAttribute overrides may replace
        /// its whole content by assigning InnerXml.
        /// </summary>
        protected XmlDocument _doc;
        /// <summary>
        /// Save reuses this source path as the destination, so saving overwrites the input file.
        /// </summary>
        protected string _path;

        public XMLBaseBuilder(string path)
        {
            _doc = new XmlDocument();
            _path = path;

            // Load throws on a missing or malformed file, so a builder exists only for a document
            // that parsed.
            _doc.Load(path);
        }

        /// <summary>
        /// Precondition: the first child node must be an XML declaration and the second must be an
        /// element; otherwise the cast or the Attributes access throws NullReferenceException. This
        /// runs before SetAttribute. When the second node is the taxML root, clearing it afterwards
        /// would erase the attributes just added.
        /// </summary>
        public virtual void SetEncoding()
        {
            (_doc.ChildNodes[0] as XmlDeclaration).Encoding = "GBK";
            _doc.ChildNodes[1].Attributes.RemoveAll();
        }

        /// <summary>
        /// Attributes are appended to the first taxML element in document order. If there is none,
        /// the list indexer returns null and the Attributes access throws.
        /// </summary>
        public virtual void SetAttribute()
        {
            // Its value stays empty. Each subclass later finds the text type="" in the serialized
            // document and replaces it with a full xsi:type value, so this placeholder must exist
            // before that rewrite.
            XmlAttribute xmlns = _doc.CreateAttribute("xsi", "type", "");
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns);

            XmlAttribute xmlbh = _doc.CreateAttribute("xmlbh");
            xmlbh.Value = "String";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlbh);

            XmlAttribute bbh = _doc.CreateAttribute("bbh");
            bbh.Value = "String";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(bbh);

            XmlAttribute xmlns1 = _doc.CreateAttribute("xmlns");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            // This declares the xsi prefix that the subclasses' schemaLocation and xsi:type
            // attributes use.
            XmlAttribute xmlns2 = _doc.CreateAttribute("xmlns:xsi");
            xmlns2.Value = "http://www.w3.org/2001/XMLSchema-instance";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns2);
        }

        /// <summary>
        /// XmlDocument.Save with a file path writes using the encoding named in the declaration,
        /// which SetEncoding has just set.
        /// </summary>
        public virtual void Save()
        {
            SetEncoding();
            SetAttribute();
            _doc.Save(_path);
        }
    }

    /// <summary>
    /// Each builder pairs one schema file with one request type name, and the sibling classes below
    /// follow the same pattern.
    /// </summary>
    public class XMLBCSFXYXXBuilder : XMLBaseBuilder
    {
        public XMLBCSFXYXXBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            // It is created in the XML Schema instance namespace so it takes the xsi prefix
            // declared by the base class. The value is a namespace URI and a schema file name
            // separated by a space, as schemaLocation requires.
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFZS_ZS_00039_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            // Assigning InnerXml reparses the whole serialized document, so this runs last; node
            // references taken earlier no longer belong to _doc. Replace acts on every occurrence
            // of the text type="".
            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"HXZGZS00039Request\"");
        }
    }

    public class XMLCXSFXYXXBuilder : XMLBaseBuilder
    {
        public XMLCXSFXYXXBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFZS_ZS_00996_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"HXZGZS00996Request\"");
        }
    }

    public class XMLDJXXPLCXBuillder : XMLBaseBuilder
    {
        public XMLDJXXPLCXBuillder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFGL_DJ_00105_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"SbfCxjmPlDjxxCxRequest\"");
        }
    }

    public class XMLFreeBuilder : XMLBaseBuilder
    {
        public XMLFreeBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFGL_SB_00110_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"SbfLhjyryRcSbYzxxBcRequest\"");
        }
    }

    public class XMLGXSFXYXXBuilder : XMLBaseBuilder
    {
        public XMLGXSFXYXXBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFZS_ZS_00193_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"HXZGZS00193Request\"");
        }
    }

    public class XMLPersonalBuilder : XMLBaseBuilder
    {
        public XMLPersonalBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFGL_SB_00118_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"SbfCxjmRcSbYzxxBcRequest\"");
        }
    }

    public class XMLQXSFXYXXBuilder : XMLBaseBuilder
    {
        public XMLQXSFXYXXBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFZS_ZS_00042_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"HXZGZS00042Request\"");
        }
    }

    /// <summary>
    /// It differs from the other builders in its UTF-8 declaration, an extra xmlmc attribute, a
    /// schemaLocation attribute built from a single qualified name, text rewrites after parsing,
    /// and a write without a byte-order mark.
    /// </summary>
    public class XMLVirtualBuilder : XMLBaseBuilder
    {
        public XMLVirtualBuilder(string path)
            : base(path)
        {
        }

        /// <summary>
        /// The preconditions are the same as the base version. Only the declared encoding differs,
        /// and it matches the UTF-8 writer used by Save.
        /// </summary>
        public override void SetEncoding()
        {
            (_doc.ChildNodes[0] as XmlDeclaration).Encoding = "UTF-8";
            _doc.ChildNodes[1].Attributes.RemoveAll();
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlmc = _doc.CreateAttribute("xmlmc");
            xmlmc.Value = "String";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlmc);

            // Unlike the other builders, this attribute is created from the single string
            // xsi:schemaLocation rather than from a prefix plus a namespace URI.
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi:schemaLocation");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFGL_SB_00117_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            // Three text rewrites follow, and each assignment to InnerXml reparses the document
            // before the next one runs.
            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"SbfCxjmxnhRcSbYzxxBcRequest\"");
            _doc.InnerXml = _doc.InnerXml.Replace("schemaLocation", "xsi:schemaLocation");
            // In the serialized text, a space before a self-closing slash is removed, so <a />
            // becomes <a/>.
            _doc.InnerXml = _doc.InnerXml.Replace(" />", "/>");
        }

        public override void Save()
        {
            SetEncoding();
            SetAttribute();
            // UTF8Encoding(false) emits no byte-order mark, and append set to false truncates the
            // existing file at _path.
            System.IO.StreamWriter sw = new System.IO.StreamWriter(_path, false, new UTF8Encoding(false));
            _doc.Save(sw);
            sw.Close();
        }
    }

    public class XMLXNHDJXXCXBuilder : XMLBaseBuilder
    {
        public XMLXNHDJXXCXBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFGL_DJ_00104_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"HxDjGsSbf00004Request\"");
        }
    }

    public class XMLZFSFXYXXBuilder : XMLBaseBuilder
    {
        public XMLZFSFXYXXBuilder(string path)
            : base(path)
        {
        }

        public override void SetAttribute()
        {
            base.SetAttribute();
            XmlAttribute xmlns1 = _doc.CreateAttribute("xsi", "schemaLocation", "http://www.w3.org/2001/XMLSchema-instance");
            xmlns1.Value = "http://www.chinatax.gov.cn/dataspec/ TaxMLBw_SBFZS_ZS_00040_Request_V1.0.xsd";
            _doc.GetElementsByTagName("taxML")[0].Attributes.Append(xmlns1);

            _doc.InnerXml = _doc.InnerXml.Replace("type=\"\"", "xsi:type=\"HXZGZS00040Request\"");
        }
    }
}
