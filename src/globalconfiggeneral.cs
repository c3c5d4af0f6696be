/*
 * Keeps the general template settings in a process-wide static. Until FromXml runs, the config
 * wraps no node and every Template lookup gives an empty string. Afterwards, lookups read
 * attributes of settings/general/template, with a missing attribute also giving an empty string.
 */
using System;
using System.Xml;

namespace PuntoExe.Patterns.PXTools
{
	public class GlobalConfigGeneral
	{
		private static GlobalConfigGeneral m_Config= new GlobalConfigGeneral(null);
		private XmlNode m_Template;

		private GlobalConfigGeneral(XmlNode template)
		{
			m_Template=template;
		}

		public static GlobalConfigGeneral Config
		{
			get
			{
				return m_Config;
			}
		}

		public static void FromXml(XmlDocument doc)
		{
			// A document without that node gives null here, so lookups fall back to empty strings.
			m_Config= new GlobalConfigGeneral(doc.SelectSingleNode("settings/general/template"));
		}

		public string Template(string name)
		{
			return (m_Template==null ? "" : Global.AttributeValue(m_Template, name));
		}
	}

	public class Global
	{
		public static string NodeName(XmlNode node)
		{
			return AttributeValue(node, "name");
		}

		public static string AttributeValue(XmlNode node, string name)
		{
			// Attributes is null on non-element nodes, so the node must be an element.
			XmlAttribute att=node.Attributes[name];
			return (att==null ? "" : att.Value);
		}
	}
}
