using System.Runtime.Serialization;
using System.Text;
using System.Xml;

namespace Evvetia.Serializer
{
    public static class XSerializer
    {
        /// <summary>
        /// The object as indented XML, written by DataContractSerializer as WCF sends it; null for null.
        /// </summary>
        public static string SerializeAsXml(object obj)
        {
            if (obj == null)
            {
                return null;
            }
            var text = new StringBuilder();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                new DataContractSerializer(obj.GetType()).WriteObject(writer, obj);
            }
            return text.ToString();
        }
    }
}
