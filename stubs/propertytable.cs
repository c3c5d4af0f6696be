// Stands in for the host IDE's property table, which holds a template's inputs by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Artech.Helper
{
	public class PropertySpec
	{
		public string Name;
		public Type Type;
		public string Category;
		public string Description;

		public PropertySpec(string name, Type type, string category, string description)
		{
			Name=name;
			Type=type;
			Category=category;
			Description=description;
		}
	}

	public class PropertyTable
	{
		private List<PropertySpec> m_Properties= new List<PropertySpec>();
		private Hashtable m_Values= new Hashtable();

		public List<PropertySpec> Properties
		{
			get
			{
				return m_Properties;
			}
		}

		public object this[string name]
		{
			get
			{
				return m_Values[name];
			}
			set
			{
				m_Values[name]=value;
			}
		}
	}
}
