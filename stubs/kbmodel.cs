// Stands in for the host IDE's knowledge base: a model opened from an XML file of settings, transactions and pattern instances.
using System;
using System.Collections;
using System.Xml;
using Artech.Genexus.Common.Objects;
using Artech.Packages.Patterns.Objects;

namespace Artech.Architecture.Common.Objects
{
	public class KBObject
	{
		private KBModel m_Model;
		private string m_Name;

		public KBObject(KBModel model, XmlNode node)
		{
			m_Model=model;
			m_Name=node.Attributes["name"].Value;
		}

		public KBModel Model
		{
			get
			{
				return m_Model;
			}
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
		}
	}

	public class KBObjectPart
	{
		private string m_Xml;

		public KBObjectPart(XmlNode node)
		{
			m_Xml=node.OuterXml;
		}

		public XmlDocument ToXmlDocument()
		{
			XmlDocument doc= new XmlDocument();
			doc.LoadXml(m_Xml);
			return doc;
		}
	}

	public class KBModel
	{
		private Hashtable m_Objects= new Hashtable();
		private XmlDocument m_PatternSettings= new XmlDocument();

		public static KBModel Open(string fileName)
		{
			XmlDocument doc= new XmlDocument();
			doc.Load(fileName);
			KBModel model= new KBModel();
			model.m_PatternSettings.LoadXml(doc.SelectSingleNode("kb/settings").OuterXml);
			foreach(XmlNode node in doc.SelectNodes("kb/transaction"))
			{
				model.Add(new Transaction(model, node));
			}
			foreach(XmlNode node in doc.SelectNodes("kb/instance"))
			{
				model.Add(new PatternInstance(model, node));
			}
			return model;
		}

		private void Add(KBObject obj)
		{
			m_Objects[obj.Name]=obj;
		}

		public KBObject Get(string name)
		{
			return (KBObject)m_Objects[name];
		}

		public XmlDocument PatternSettings
		{
			get
			{
				return m_PatternSettings;
			}
		}
	}
}
