// Stands in for the host IDE's pattern objects: an instance with its document, and an element of it by path.
using System;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace Artech.Packages.Patterns.Objects
{
	public class PatternInstance: KBObject
	{
		private KBObjectPart m_PatternPart;

		public PatternInstance(KBModel model, XmlNode node): base(model, node)
		{
			m_PatternPart= new KBObjectPart(node);
		}

		public KBObjectPart PatternPart
		{
			get
			{
				return m_PatternPart;
			}
		}
	}

	public class PatternInstanceElement
	{
		private string m_InternalPath;

		public PatternInstanceElement(string internalPath)
		{
			m_InternalPath=internalPath;
		}

		public string InternalPath
		{
			get
			{
				return m_InternalPath;
			}
		}
	}
}
