/*
 * Represents a code rule as an attribute holding a CQLinq query string, five report flags and an
 * optional tagged code element id, and converts it to and from a small XML fragment. The
 * constructor and FromXml both pass the query through EnsureCompatibilityWithCQL1_0, so a stored
 * query never keeps IsCalling or IsCalledBy. ToXml escapes the query with
 * GetQueryStringXmlFormatted and writes it inside a CQLQuery element whose attributes carry the
 * flags. FromXml reads those attributes back and restores the query with ExtractQueryFromInnerXml.
 * Equals and GetHashCode look at the query and the flags only.
 */
namespace ObveVio.Attributes {
    using System;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Text;

    /// <summary>
    /// AllowMultiple lets several rules be attached to one target, and AttributeTargets.All allows
    /// any kind of target.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple=true)]
    public sealed class CodeRuleAttribute : Attribute {

        private string m_CodeRuleString;
        /// <summary>
        /// Active, DisplayListInReport and DisplayStatInReport start true and the other two flags
        /// start false; FromXml relies on these defaults for any attribute missing from the XML.
        /// </summary>
        private bool m_Active=true;
        private bool m_DisplayListInReport=true;
        private bool m_DisplayStatInReport=true;
        private bool m_DisplaySelectionViewInReport;
        private bool m_IsCriticalRule;
        /// <summary>
        /// Null means no element is tagged, and GetXml then writes no TaggedCodeElementId
        /// attribute.
        /// </summary>
        private int? m_TaggedCodeNodeId = null;

        /// <summary>
        /// TAG_QUERY names the XML element and the other constants name its attributes; FromXml
        /// matches these names case-sensitively.
        /// </summary>
        internal const string TAG_QUERY = "CQLQuery";
        const string TAG_ACTIVE = "Active";
        const string TAG_DISPLAY_LIST = "DisplayList";
        const string TAG_DISPLAY_STAT = "DisplayStat";
        const string TAG_DISPLAY_SELECTION_VIEW = "DisplaySelectionView";
        const string TAG_IS_CRITICAL_RULE = "IsCriticalRule";
        const string TAG_TAGGED_CODE_ELEMENT_ID = "TaggedCodeElementId";

        public CodeRuleAttribute(string codeRuleString) {
            // The query is rewritten for compatibility at once, so CodeRuleString never returns
            // IsCalling or IsCalledBy; a null argument throws NullReferenceException inside that
            // rewrite.
            this.m_CodeRuleString = EnsureCompatibilityWithCQL1_0(codeRuleString);
        }

        #region Properties

        /// <summary>
        ///Gets the string that corresponds to the CQLinq Query/Rule.
        /// </summary>
        public string CodeRuleString {
            get { return this.m_CodeRuleString; }
        }

        /// <summary>
        ///Indicates if the code rule is active, default is true
        /// </summary>
        public bool Active {
            get { return this.m_Active; }
            set { this.m_Active = value; }
        }

        public bool DisplayListInReport {
            get { return this.m_DisplayListInReport; }
            set { this.m_DisplayListInReport = value; }
        }

        public bool DisplayStatInReport {
            get { return this.m_DisplayStatInReport; }
            set { this.m_DisplayStatInReport = value; }
        }

        /// <summary>
        ///Indicates if the result of the query should be displayed in an associated selection view.
        /// </summary>
        public bool DisplaySelectionViewInReport {
            get { return this.m_DisplaySelectionViewInReport; }
            set { this.m_DisplaySelectionViewInReport = value; }
        }

        /// <summary>
        ///Indicates if this rule should be considered as critical one 
        /// </summary>
        public bool IsCriticalRule {
            get { return this.m_IsCriticalRule; }
            set { this.m_IsCriticalRule = value; }
        }

        /// <summary>
        /// Gets and Sets the id of the code element that will be tagged.
        /// </summary>
        internal int? TaggedCodeNodeID {
            get { return this.m_TaggedCodeNodeId; }
            set { this.m_TaggedCodeNodeId = value; }
        }

        #endregion


        #region Xml Serialization

        /// <summary>
        /// Serializes the current query and flags, with the escaped query as the element text;
        /// FromXml reverses the result.
        /// </summary>
        internal string ToXml() {

            string queryStringFormattedForXml = GetQueryStringXmlFormatted(m_CodeRuleString);
            return GetXml(queryStringFormattedForXml);
        }
        
        internal static string GetQueryStringXmlFormatted(string str) {
            // Ampersands are escaped first so the "&" inside the "&lt;" and "&gt;" added
            // afterwards is not escaped again. A CRLF becomes the four literal characters
            // backslash r backslash n, so "a<b" + CRLF + "c" is written as "a&lt;b\r\nc". A lone
            // CR or LF is left as it is.
            return str.Replace("&", "&amp;").Replace("\r\n", @"\r\n").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        string GetXml(string codeRuleString) {
            StringBuilder result = new StringBuilder();

            // Each attribute is followed by a space, a CRLF and a space. bool.ToString writes True
            // or False, which Boolean.Parse in FromXml accepts, so a default rule gives
            // Active="True", DisplayList="True", DisplayStat="True", DisplaySelectionView="False",
            // IsCriticalRule="False".
            result.Append("<").Append(TAG_QUERY).Append(" " + "\r\n" + " ");
            result.Append(TAG_ACTIVE).Append("=\"").Append(this.m_Active.ToString()).Append("\" " + "\r\n" + " ");
            result.Append(TAG_DISPLAY_LIST).Append("=\"").Append(this.m_DisplayListInReport.ToString()).Append("\" " + "\r\n" + " ");
            result.Append(TAG_DISPLAY_STAT).Append("=\"").Append(this.m_DisplayStatInReport.ToString()).Append("\" " + "\r\n" + " ");
            result.Append(TAG_DISPLAY_SELECTION_VIEW).Append("=\"").Append(this.m_DisplaySelectionViewInReport.ToString()).Append("\" " + "\r\n" + " ");
            result.Append(TAG_IS_CRITICAL_RULE).Append("=\"").Append(this.m_IsCriticalRule.ToString()).Append("\" " + "\r\n" + " ");
            if (this.m_TaggedCodeNodeId.HasValue) {
                result.Append(TAG_TAGGED_CODE_ELEMENT_ID).Append("=\"").Append(this.m_TaggedCodeNodeId.Value.ToString()).Append("\" " + "\r\n" + " ");
            }
            // The query text is appended as given, so callers must pass it already escaped, as
            // ToXml does.
            result.Append(">").Append(codeRuleString)
                  .Append("</").Append(TAG_QUERY).Append(">" + "\r\n");
            return result.ToString();
        }

        /// <summary>
        /// Returns null when the root is not a CQLQuery element. Otherwise it returns a new rule
        /// whose flags are parsed from the attributes over the constructor defaults; attributes
        /// with other names are ignored.
        /// </summary>
        internal static CodeRuleAttribute FromXml(string xmlString) {
            CodeRuleAttribute result = new CodeRuleAttribute(string.Empty);

            StringReader stringReader = new StringReader(xmlString);
            XmlTextReader xmlTextReader = new XmlTextReader(stringReader);
            // DTDs are refused, and with no resolver no external resource is fetched while
            // reading.
            xmlTextReader.DtdProcessing = DtdProcessing.Prohibit;
            xmlTextReader.XmlResolver = null;
            // MoveToContent skips any XML declaration, comments and whitespace, so the check below
            // sees the first element.
            xmlTextReader.MoveToContent();

            //se place sur le noeud "Query"
            if (xmlTextReader.NodeType != XmlNodeType.Element || xmlTextReader.Name != TAG_QUERY) {
                return null;
            }
            if (xmlTextReader.MoveToFirstAttribute()) {
                do {
                    switch (xmlTextReader.Name) {
                        case TAG_ACTIVE:
                            // Boolean.Parse accepts only true or false, in any case and with
                            // surrounding whitespace, and throws FormatException for any other
                            // value; int.Parse below likewise throws on an id that is not an
                            // integer.
                            result.m_Active = Boolean.Parse(xmlTextReader.Value);
                            break;
                        case TAG_DISPLAY_LIST:
                            result.m_DisplayListInReport = Boolean.Parse(xmlTextReader.Value);
                            break;
                        case TAG_DISPLAY_STAT:
                            result.m_DisplayStatInReport = Boolean.Parse(xmlTextReader.Value);
                            break;
                        case TAG_DISPLAY_SELECTION_VIEW:
                            result.m_DisplaySelectionViewInReport = Boolean.Parse(xmlTextReader.Value);
                            break;
                        case TAG_IS_CRITICAL_RULE:
                            result.m_IsCriticalRule = Boolean.Parse(xmlTextReader.Value);
                            break;
                        case TAG_TAGGED_CODE_ELEMENT_ID:
                            result.m_TaggedCodeNodeId = int.Parse(xmlTextReader.Value);
                            break;
                        default:
                            //Does nothing : forwards into others elements
                            break;
                    }
                } while (xmlTextReader.MoveToNextAttribute());
                // ReadElementContentAsString must start from the element node, so the reader is
                // moved back up from the attributes.
                xmlTextReader.MoveToElement(); //Remonte (des attributes) au noeud "Query"
            }
            // The reader already resolves entities, so element text written as a&lt;b\r\nc arrives
            // as a<b followed by the literal backslash sequence, and ExtractQueryFromInnerXml then
            // turns that sequence into CRLF.
            result.m_CodeRuleString = ExtractQueryFromInnerXml(xmlTextReader.ReadElementContentAsString());

            return result;
        }

        /// <summary>
        /// Besides undoing the escaping, this turns each leftover literal backslash-r or
        /// backslash-n into CRLF and each tab into one space, then applies the compatibility
        /// rewrite.
        /// </summary>
        internal static string ExtractQueryFromInnerXml(string innerXml) {
            // Replaces all the repalceable carracters onces the envelopping tag has been removed
            string queryFromInnerXml = innerXml.Replace(@"\r\n", "\r\n").Replace(@"\r", "\r\n").Replace(@"\n", "\r\n")
                                .Replace("&amp;", "&").Replace("&gt;", ">").Replace("&lt;", "<").Replace("\t", " ");

            return EnsureCompatibilityWithCQL1_0(queryFromInnerXml);
        }

        /// <summary>
        /// Every occurrence is replaced, even inside a longer identifier, so MyIsCallingX becomes
        /// MyIsUsingX; IsCalledBy does not contain IsCalling, so the two replacements do not
        /// interfere.
        /// </summary>
        private static string EnsureCompatibilityWithCQL1_0(string query) {

            // Stills keep the compatibility older the time when we didn't accept isCalling
            if (query.Contains("IsCalling")) {
                query = query.Replace("IsCalling", "IsUsing");
            }
            if (query.Contains("IsCalledBy")) {
                query = query.Replace("IsCalledBy", "IsUsedBy");
            }
            return query;
        }
        #endregion

        #region Implicits operators

        /// <summary>
        /// Adds one of two constants per flag to the hash of the query; only fields that Equals
        /// compares take part, so equal rules hash alike.
        /// </summary>
        public override int GetHashCode() {
            return (m_CodeRuleString.GetHashCode()
                + (m_Active ? 123 : 321)
                + (m_DisplayListInReport ? 1234 : 4321)
                + (m_DisplaySelectionViewInReport ? 12345 : 54321)
                + (m_DisplayStatInReport ? 123456 : 654321)
                + (m_IsCriticalRule ? 1234567 : 7654321)
                );
        }

        /// <summary>
        /// Two rules are equal when the query string and all five flags match; TaggedCodeNodeID
        /// takes no part.
        /// </summary>
        public override bool Equals(object obj) {
            CodeRuleAttribute o = obj as CodeRuleAttribute;
            if (o == null) {
                return false;
            }
            if (m_CodeRuleString != o.m_CodeRuleString) {
                return false;
            }
            if (m_Active != o.m_Active) {
                return false;
            }
            if (m_DisplayListInReport != o.m_DisplayListInReport) {
                return false;
            }
            if (m_DisplaySelectionViewInReport != o.m_DisplaySelectionViewInReport) {
                return false;
            }
            if (m_DisplayStatInReport != o.m_DisplayStatInReport) {
                return false;
            }
            if (m_IsCriticalRule != o.m_IsCriticalRule) {
                return false;
            }


            return true;
        }
        #endregion
    }
}
