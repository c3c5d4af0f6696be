/*
 * Reads hand-written code for standard events from a node's events/event children, matching the
 * enum's name to the name attribute exactly. For example, BeforeSave with end selects
 * events/event[@name='BeforeSave']/end and returns its text, or an empty string when no node is
 * found.
 */
using System;
using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	public enum StandardEvent
	{
		Start,
		Load,
		Validate,
		BeforeDelete,
		BeforeSave,
		BeforeCreate
	}

	public class TemplateHelper
	{
		private XmlNode m_Node;

		public TemplateHelper(XmlNode node)
		{
			m_Node=node;
		}

		public string GetObjectStandardEventStartCode(StandardEvent ev)
		{
			return GetObjectStandardEventCode(ev, "start");
		}

		public string GetObjectStandardEventEndCode(StandardEvent ev)
		{
			return GetObjectStandardEventCode(ev, "end");
		}

		private string GetObjectStandardEventCode(StandardEvent ev, string place)
		{
			XmlNode node=m_Node.SelectSingleNode("events/event[@name='" + ev.ToString() + "']/" + place);
			return (node==null ? "" : node.InnerText);
		}
	}
}
