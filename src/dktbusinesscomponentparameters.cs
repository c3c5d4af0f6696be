/*
 * Gathers what a grid's business-component code needs from one grid XML node. The transaction is
 * looked up in the instance's model by the grid's transaction name, while the parameter list and
 * the template helper both read this same node, which LayoutNode also exposes.
 */
using System;
using System.Xml;
using PuntoExe.Patterns.PXTools.Helper;
using Artech.Genexus.Common.Objects;

namespace PuntoExe.Patterns.PXWorkWith.Helpers
{
	public class DktBusinessComponentParameters
	{
		private Transaction m_Transaction;
		private ParameterList m_ParameterList;
		private XmlNode m_LayoutNode;
		private TemplateHelper m_TemplateHelper;

		public DktBusinessComponentParameters(PXWorkWithInstance instance, UGridElement grid, XmlNode gridNode)
		{
			// A null from Get leaves the field null, but an object that is not a Transaction makes
			// this cast throw InvalidCastException.
			m_Transaction=(Transaction)instance.Instance.Model.Get(grid.TransactionName);
			m_ParameterList= new ParameterList(gridNode);
			m_LayoutNode=gridNode;
			m_TemplateHelper= new TemplateHelper(gridNode);
		}

		public Transaction Transaction
		{
			get
			{
				return m_Transaction;
			}
		}

		public ParameterList ParameterList
		{
			get
			{
				return m_ParameterList;
			}
		}

		public XmlNode LayoutNode
		{
			get
			{
				return m_LayoutNode;
			}
		}

		public TemplateHelper TemplateHelper
		{
			get
			{
				return m_TemplateHelper;
			}
		}
	}

	public class ParameterList
	{
		private XmlNode m_Node;

		public ParameterList(XmlNode node)
		{
			m_Node=node;
		}

		public XmlNodeList ListNodes()
		{
			// The path is relative to the grid node, so only its own parameters/parameter children
			// match; when there are none, the result is an empty list.
			return m_Node.SelectNodes("parameters/parameter");
		}
	}
}
