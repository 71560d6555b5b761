/*
 * Lets XmlSerializer store a Dictionary, which it cannot serialize alone, and ReadXml must consume
 * elements in exactly the order WriteXml writes them.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

/// <summary>
/// Writes each pair as &lt;item&gt;&lt;key&gt;...&lt;/key&gt;&lt;value&gt;...&lt;/value&gt;&lt;/item&gt; inside the element the
/// caller opened; ReadXml reads that element (the first in the reader) back into the dictionary.
/// </summary>
public class SerializableDictionary<TKey, TValue> : Dictionary<TKey, TValue>, IXmlSerializable
{
	private static readonly XmlSerializer keySerializer = new XmlSerializer(typeof(TKey));
	private static readonly XmlSerializer valueSerializer = new XmlSerializer(typeof(TValue));

	public XmlSchema GetSchema() { return null; }

	public void ReadXml(XmlReader reader)
	{
		reader.MoveToContent();
		// IsEmptyElement has to be read before ReadStartElement moves past the start tag; a
		// self-closing wrapper has no end tag, so returning early skips the final ReadEndElement.
		bool empty = reader.IsEmptyElement;
		reader.ReadStartElement();
		if (empty)
		{
			return;
		}
		// At the wrapper's end tag MoveToContent returns EndElement, which ends the loop.
		while (reader.MoveToContent() == XmlNodeType.Element)
		{
			reader.ReadStartElement("item");
			reader.ReadStartElement("key");
			TKey key = (TKey)keySerializer.Deserialize(reader);
			reader.ReadEndElement();
			reader.ReadStartElement("value");
			TValue value = (TValue)valueSerializer.Deserialize(reader);
			reader.ReadEndElement();
			reader.ReadEndElement();
			// Add throws on a duplicate key, so repeated keys in the XML fail the read.
			Add(key, value);
		}
		reader.ReadEndElement();
	}

	public void WriteXml(XmlWriter writer)
	{
		foreach (KeyValuePair<TKey, TValue> pair in this)
		{
			writer.WriteStartElement("item");
			writer.WriteStartElement("key");
			keySerializer.Serialize(writer, pair.Key);
			writer.WriteEndElement();
			writer.WriteStartElement("value");
			valueSerializer.Serialize(writer, pair.Value);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
