/*
 * Pairs a pattern instance with an XML copy of its pattern part and wraps nodes of that copy in
 * element objects. GetElement selects the node at an element's internal path, and Create picks the
 * wrapper by node name: grid gives UGridElement, modes gives ModesElement, anything else gives the
 * base class. Parent goes up one XML level through the same factory, so a modes node under a grid
 * yields a UGridElement parent.
 */
using System;
using System.Xml;
using PuntoExe.Patterns.PXTools;
using Artech.Packages.Patterns.Objects;

namespace PuntoExe.Patterns.PXWorkWith
{
	public class PXWorkWithInstance
	{
		private PatternInstance m_Instance;
		private XmlDocument m_Document;

		public static PXWorkWithInstance Load(PatternInstance instance)
		{
			PXWorkWithInstance kInstance= new PXWorkWithInstance();
			kInstance.m_Instance=instance;
			kInstance.m_Document=instance.PatternPart.ToXmlDocument();
			return kInstance;
		}

		public PatternInstance Instance
		{
			get
			{
				return m_Instance;
			}
		}

		public T GetElement<T>(PatternInstanceElement element) where T: PXWorkWithElement
		{
			// A path that matches nothing passes null to Create, which then throws on node.Name. A
			// wrapper that is not a T makes the cast throw InvalidCastException.
			return (T)PXWorkWithElement.Create(m_Document.SelectSingleNode(element.InternalPath));
		}
	}

	public class PXWorkWithElement
	{
		protected XmlNode m_Node;

		public PXWorkWithElement(XmlNode node)
		{
			m_Node=node;
		}

		public PXWorkWithElement Parent
		{
			get
			{
				return Create(m_Node.ParentNode);
			}
		}

		internal static PXWorkWithElement Create(XmlNode node)
		{
			if (node.Name=="grid")
			{
				return new UGridElement(node);
			}
			if (node.Name=="modes")
			{
				return new ModesElement(node);
			}
			return new PXWorkWithElement(node);
		}
	}

	public class ModesElement: PXWorkWithElement
	{
		public ModesElement(XmlNode node): base(node)
		{
		}
	}

	public class UGridElement: PXWorkWithElement
	{
		public UGridElement(XmlNode node): base(node)
		{
		}

		public string TransactionName
		{
			get
			{
				return Global.AttributeValue(m_Node, "transaction");
			}
		}
	}
}
