// Replacement for Mono's Mono.Xml.SecurityParser (the small XML parser that ships with the Mono
// runtime), built on System.Xml: it gives the same System.Security.SecurityElement tree of tags,
// attributes, text and children.
using System.Security;
using System.Text;
using System.Xml;

namespace Mono.Xml
{
    public class SecurityParser
    {
        private SecurityElement m_Root;

        public void LoadXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            m_Root = ToSecurityElement(document.DocumentElement);
        }

        public SecurityElement ToXml()
        {
            return m_Root;
        }

        // Like Mono's parser, attribute values and text are stored escaped; SecurityElement
        // unescapes them when read.
        private static SecurityElement ToSecurityElement(XmlElement element)
        {
            SecurityElement result = new SecurityElement(element.Name);
            foreach (XmlAttribute attribute in element.Attributes)
            {
                result.AddAttribute(attribute.Name, SecurityElement.Escape(attribute.Value));
            }
            StringBuilder text = new StringBuilder();
            foreach (XmlNode child in element.ChildNodes)
            {
                if (child is XmlElement childElement)
                {
                    result.AddChild(ToSecurityElement(childElement));
                }
                else if (child is XmlText || child is XmlCDataSection)
                {
                    text.Append(child.Value);
                }
            }
            if (text.Length > 0)
            {
                result.Text = SecurityElement.Escape(text.ToString());
            }
            return result;
        }
    }
}
