using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
	public XmlSchema GetSchema() { return null; }
	public void ReadXml(XmlReader reader) { throw new System.NotImplementedException(); }
	public void WriteXml(XmlWriter writer) { throw new System.NotImplementedException(); }
}
