/*
 * Exposes the model's pattern settings document and a static slot for its settings/workWith node.
 * The slot stays null until FromXml runs, and is null again if the document lacks that node.
 */
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace PuntoExe.Patterns.PXWorkWith
{
	public class PXWorkWithSettings
	{
		private XmlDocument m_Document;

		public static PXWorkWithSettings Get(KBModel model)
		{
			PXWorkWithSettings settings= new PXWorkWithSettings();
			settings.m_Document=model.PatternSettings;
			return settings;
		}

		public XmlDocument ToXmlDocument()
		{
			return m_Document;
		}
	}

	public class GlobalWorkWithConfig
	{
		private static XmlNode m_Config;

		public static XmlNode Config
		{
			get
			{
				return m_Config;
			}
		}

		public static void FromXml(XmlDocument doc)
		{
			m_Config=doc.SelectSingleNode("settings/workWith");
		}
	}
}
