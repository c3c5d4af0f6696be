// Stands in for the host IDE's object model: part types, and transactions with their primary key.
using System;
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.Genexus.Common
{
	public class PartType
	{
		public static readonly Guid Procedure= new Guid("5c1d7d2e-8b3a-4f61-9e0a-2f4b6c8d1a37");
	}
}

namespace Artech.Genexus.Common.Objects
{
	public class Transaction: KBObject
	{
		private TransactionStructure m_Structure= new TransactionStructure();

		public Transaction(KBModel model, XmlNode node): base(model, node)
		{
			foreach(XmlNode att in node.SelectNodes("attribute[@key='true']"))
			{
				m_Structure.Root.PrimaryKey.Add(new TransactionAttribute(att.Attributes["name"].Value));
			}
		}

		public TransactionStructure Structure
		{
			get
			{
				return m_Structure;
			}
		}
	}

	public class TransactionAttribute
	{
		private string m_Name;

		public TransactionAttribute(string name)
		{
			m_Name=name;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
		}
	}
}

namespace Artech.Genexus.Common.Parts
{
	public class TransactionStructure
	{
		private TransactionLevel m_Root= new TransactionLevel();

		public TransactionLevel Root
		{
			get
			{
				return m_Root;
			}
		}
	}

	public class TransactionLevel
	{
		private List<TransactionAttribute> m_PrimaryKey= new List<TransactionAttribute>();

		public List<TransactionAttribute> PrimaryKey
		{
			get
			{
				return m_PrimaryKey;
			}
		}
	}
}

namespace Artech.Udm.Framework
{
}
