/*
 * Generates the source of a procedure that saves a collection of grid rows through a business
 * component, wrapped in a Part element with the source in a CDATA section. RenderCode loads the
 * pattern instance and the modes element that Element names, loads the model's settings into the
 * global config objects, and builds business-component parameters from the grid element above that
 * mode. It then writes a loop that deletes, updates or inserts each row by its mode and collects
 * error messages per row. The procedure commits only if every row saved, and an embedded
 * ReferenceBlock supplies the optional header.
 */
using System;
using System.Xml;
using PuntoExe.Patterns.PXWorkWith;
using PuntoExe.Patterns.PXWorkWith.Helpers;
using PuntoExe.Patterns.PXTools;
using PuntoExe.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Genexus.Common.Parts;

namespace Artech.TemplateEngine
{
	[Serializable]
	public class UpdateGridRowsProcedureSource: Template, ITemplateInterface, ITemplateInfoInterface, IMainTemplateInterface
	{
		/// <summary>
		/// Static like the other descriptors, so their setters affect all instances.
		/// </summary>
		private static string myDirectoryName = "P:\\Patterns\\Vendor\\5.0\\for XEv2\\DktCompiler\\PXWorkWith\\";
		public static string myLanguageString = "C#";
		public static string myDescription = "";
		public static string myTargetLanguage="GX";
		/// <summary>
		/// Holds the header template that CompileReferenceBlock creates each time RenderCode runs.
		/// </summary>
		protected Template m_ReferenceBlock;
		protected Artech.Helper.PropertyTable m_Properties= CreatePropertiesTable();
		public UpdateGridRowsProcedureSource()
		{
		}
		/// <summary>
		/// Always returns true, whatever the properties hold.
		/// </summary>
		public virtual bool IsMainTemplate
		{
			get
			{
				return true;
			}
		}
		public virtual string DirectoryName
		{
			get
			{
				return myDirectoryName;
			}
			set
			{
				myDirectoryName=value;
			}

		}
		public virtual string LanguageString
		{
			get
			{
				return myLanguageString;
			}
			set
			{
				myLanguageString=value;
			}

		}
		public virtual string Description
		{
			get
			{
				return myDescription;
			}
			set
			{
				myDescription=value;
			}

		}
		public virtual string TargetLanguage
		{
			get
			{
				return myTargetLanguage;
			}
			set
			{
				myTargetLanguage=value;
			}

		}


		public virtual Artech.Helper.PropertyTable PropertiesObject
		{
			get
			{
				return m_Properties;
			}
			set
			{
				m_Properties=value ;
			}

		}



		[System.ComponentModel.Description("")]
		public virtual Artech.Architecture.Common.Objects.KBObject Object
		{
			get
			{
				return (Artech.Architecture.Common.Objects.KBObject)m_Properties["Object"] ;
			}
			set
			{
				m_Properties["Object"]=value ;
			}

		}
		[System.ComponentModel.Description("")]
		public virtual Artech.Architecture.Common.Objects.KBObjectPart Part
		{
			get
			{
				return (Artech.Architecture.Common.Objects.KBObjectPart)m_Properties["Part"] ;
			}
			set
			{
				m_Properties["Part"]=value ;
			}

		}
		/// <summary>
		/// Instance and Element must be set before RenderCode runs, because it dereferences both
		/// directly.
		/// </summary>
		[System.ComponentModel.Description("")]
		public virtual Artech.Packages.Patterns.Objects.PatternInstance Instance
		{
			get
			{
				return (Artech.Packages.Patterns.Objects.PatternInstance)m_Properties["Instance"] ;
			}
			set
			{
				m_Properties["Instance"]=value ;
			}

		}
		[System.ComponentModel.Description("")]
		public virtual Artech.Packages.Patterns.Objects.PatternInstanceElement Element
		{
			get
			{
				return (Artech.Packages.Patterns.Objects.PatternInstanceElement)m_Properties["Element"] ;
			}
			set
			{
				m_Properties["Element"]=value ;
			}

		}


		public virtual void CreateEmptyPropertiesTable()
		{
			this.m_Properties= CreatePropertiesTable();
		}



		/// <summary>
		/// Creates a fresh header block on each call, so settings from an earlier render don't
		/// carry over.
		/// </summary>
		private void  CompileReferenceBlock()
		{
			m_ReferenceBlock =new ReferenceBlock();
		}
	



		public virtual void RenderCode(System.IO.TextWriter  writer)
		{
			PXWorkWithInstance kInstance = PXWorkWithInstance.Load(Instance);
			// Resolves the modes element that Element points at, then its node in the pattern
			// part's XML through Element.InternalPath.
			ModesElement kMode = kInstance.GetElement<ModesElement>(Element);
			XmlDocument pDoc = Instance.PatternPart.ToXmlDocument();
			XmlNode BasicNode = pDoc.SelectSingleNode(Element.InternalPath);
			PXWorkWithSettings pxWorkWithSettings = PXWorkWithSettings.Get(Instance.Model);
			// The settings are loaded into the global config objects before the reference block
			// renders, because ReferenceBlock.RenderCode reads GlobalConfigGeneral to decide
			// whether to write its header.
			GlobalWorkWithConfig.FromXml(pxWorkWithSettings.ToXmlDocument());
			GlobalConfigGeneral.FromXml(pxWorkWithSettings.ToXmlDocument());
			// Assumes the mode element's parent is a UGridElement, so any other parent makes the
			// cast throw InvalidCastException. The XML parent of the element's node is passed
			// along with it.
			DktBusinessComponentParameters DktBCParams = new DktBusinessComponentParameters(kInstance, (UGridElement)kMode.Parent, BasicNode.ParentNode);
			// Builds the argument list for Load from the transaction's primary key, using each
			// key's ReadOnly grid field. For keys CustomerId and OrderId the result is
			// "&GridRow.CustomerIdReadOnly,&GridRow.OrderIdReadOnly". A comma is added only once
			// the list is non-empty, and with no key attributes the list stays empty.
			string cPKList="";
			foreach(TransactionAttribute att in DktBCParams.Transaction.Structure.Root.PrimaryKey)
			{
				cPKList=cPKList + (cPKList==string.Empty?"":",") + "&GridRow." + att.Name + "ReadOnly";
			}
			
			// The part type and the CDATA opening come first, so the whole generated procedure,
			// header included, sits inside the Source element.
			Write(writer, "<Part type=\"");
			Write(writer, Artech.Genexus.Common.PartType.Procedure);
			Write(writer, "\">\r\n");
			Write(writer, "<Source><![CDATA[");
			this.CompileReferenceBlock();
			if (m_ReferenceBlock!=null)
			{
				// Passes the current indent and the pattern instance by property name, and
				// PatternInstance is the key that ReferenceBlock registers in its property table.
				this.m_ReferenceBlock.SetProperty("IndentLevel" ,IndentLevel);
				this.m_ReferenceBlock.SetProperty("PatternInstance" ,Instance);
				m_ReferenceBlock.Render(Response, ref m_NewLinePending);
			}
			// The generated code starts with &SaveOk true and sorts the rows by NewLotId then
			// NewLotOrd before processing them in that order.
			Write(writer, "&SaveOk = True\r\n&GridRows.Sort(\"NewLotId,NewLotOrd\")\r\n");
			// The Start and Load events emit only the helper's start and end code, with nothing
			// generated between them.
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.Start));
			Write(writer, "\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.Start));
			Write(writer, "\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.Load));
			Write(writer, "\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.Load));
			Write(writer, "\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.Validate));
			Write(writer, "\r\n");
			// Each row gets a new business component, and the Delete and Update cases first load
			// the existing record by the key list built above.
			Write(writer, "For &GridRow In &GridRows\r\n");
			Write(writer, "\t&BusinessComponent = new()\r\n");
			Write(writer, "\tDo Case\r\n");
		    Write(writer, "\t\tCase &GridRow.Mode = TrnMode.Delete\r\n");
			Write(writer, "\t\t\t&BusinessComponent.Load(");
			Write(writer, cPKList);
			Write(writer, ")\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.BeforeDelete));
			Write(writer, "\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.BeforeDelete));
			Write(writer, "\r\n");
			Write(writer, "\t\t\t");
			Write(writer, "&BusinessComponent.Delete()\r\n");
			Write(writer, "\t\tCase &GridRow.Mode = TrnMode.Update\r\n");
			Write(writer, "\t\t\t&BusinessComponent.Load(");
			Write(writer, cPKList);
			Write(writer, ")\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.BeforeSave));
			Write(writer, "\r\n");
			// For updates, parameter nodes whose name starts with & are skipped, and only those
			// marked instanced="true" (any case) are copied from the row.
			foreach(XmlNode pNode in DktBCParams.ParameterList.ListNodes())
			{
				if (!Global.NodeName(pNode).StartsWith("&"))
				{
					if (Global.AttributeValue(pNode, "instanced").ToLower() == "true")
					{
						string cAttName = Global.NodeName(pNode);
						// Primary key attributes, compared case-insensitively, are left out of
						// update assignments, since the key already served to load the record.
						bool lIsPK =false;
						foreach(TransactionAttribute att in DktBCParams.Transaction.Structure.Root.PrimaryKey)
						{
							if (att.Name.ToLower() == cAttName.ToLower())
							{
								lIsPK=true;
								break;
							}
						}
						if (!lIsPK)
						{ 
							Write(writer, "\t\t\t");
							Write(writer, "&BusinessComponent.");
							Write(writer, cAttName);
							Write(writer, " ");
							Write(writer, "= &GridRow.");
							Write(writer, cAttName);
							Write(writer, "\r\n");
						}
					}
				}
			}
			// Filter attributes are taken only as direct children of filter/attributes, and only
			// when assignInBusinessComponent is "true".
			foreach(XmlNode node in DktBCParams.LayoutNode.SelectNodes("filter/attributes/attribute"))
			{
				if (Global.AttributeValue(node, "assignInBusinessComponent").ToLower() == "true")
				{
					string cAttName = Global.NodeName(node);
					bool lIsPK =false;
					foreach(TransactionAttribute att in DktBCParams.Transaction.Structure.Root.PrimaryKey)
					{
						if (att.Name.ToLower() == cAttName.ToLower())
						{
							lIsPK=true;
							break;
						}
					}
					if (!lIsPK)
					{ 
						Write(writer, "\t\t\t");
						Write(writer, "&BusinessComponent.");
						Write(writer, cAttName);
						Write(writer, " ");
						Write(writer, "= &GridRow.");
						Write(writer, cAttName);
						Write(writer, "\r\n");
					}
				}
			}
			// Each layout attribute whose readOnly value is "false" is copied, and any other value
			// leaves it out.
			foreach(XmlNode node in DktBCParams.LayoutNode.SelectNodes("attributes/attribute"))
			{
				if (Global.AttributeValue(node, "readOnly").ToLower() == "false")
				{
					string cAttName = Global.NodeName(node);
					bool lIsPK =false;
					foreach(TransactionAttribute att in DktBCParams.Transaction.Structure.Root.PrimaryKey)
					{
						if (att.Name.ToLower() == cAttName.ToLower())
						{
							lIsPK=true;
							break;
						}
					}
					if (!lIsPK)
					{ 
						Write(writer, "\t\t\t");
						Write(writer, "&BusinessComponent.");
						Write(writer, cAttName);
						Write(writer, " ");
						Write(writer, "= &GridRow.");
						Write(writer, cAttName);
						Write(writer, "\r\n");
					}
				}
			}
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.BeforeSave));
			Write(writer, "\r\n");
			Write(writer, "\t\t\t");
			Write(writer, "&BusinessComponent.Save()\r\n");
			// Insert builds a new component and assigns from the same three sources as Update, but
			// without skipping primary key attributes, so key values come from the row itself.
			Write(writer, "\t\tCase &GridRow.Mode = TrnMode.Insert\r\n");
			Write(writer, "\t\t\t&BusinessComponent = new()\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventStartCode(StandardEvent.BeforeCreate));
			Write(writer, "\r\n");
			foreach(XmlNode pNode in DktBCParams.ParameterList.ListNodes())
			{
				if (!Global.NodeName(pNode).StartsWith("&"))
				{
					if (Global.AttributeValue(pNode, "instanced").ToLower() == "true")
					{
						Write(writer, "\t\t\t");
						Write(writer, "&BusinessComponent.");
						Write(writer, Global.NodeName(pNode));
						Write(writer, " ");
						Write(writer, "= &GridRow.");
						Write(writer, Global.NodeName(pNode));
						Write(writer, "\r\n");
					}
				}
			}
			// Unlike the update branch, this XPath matches attribute elements at any depth under
			// filter.
			foreach(XmlNode node in DktBCParams.LayoutNode.SelectNodes("filter//attribute"))
			{
				if (Global.AttributeValue(node, "assignInBusinessComponent").ToLower() == "true")
				{
					Write(writer, "\t\t\t");
					Write(writer, "&BusinessComponent.");
					Write(writer, Global.NodeName(node));
					Write(writer, " ");
					Write(writer, "= &GridRow.");
					Write(writer, Global.NodeName(node));
					Write(writer, "\r\n");
				}
			}
			foreach(XmlNode node in DktBCParams.LayoutNode.SelectNodes("attributes/attribute"))
			{
				if (Global.AttributeValue(node, "readOnly").ToLower() == "false")
				{
					Write(writer, "\t\t\t");
					Write(writer, "&BusinessComponent.");
					Write(writer, Global.NodeName(node));
					Write(writer, " ");
					Write(writer, "= &GridRow.");
					Write(writer, Global.NodeName(node));
					Write(writer, "\r\n");
				}
			}
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.BeforeCreate));
			Write(writer, "\r\n");
			Write(writer, "\t\t\t");
			Write(writer, "&BusinessComponent.Save()\r\n");
			Write(writer, "\tEndCase\r\n");
			// After each row, the generated code clears the row's message, appends every
			// error-type message followed by a space, and sets &SaveOk false if the component
			// failed.
			Write(writer, "\t&GridRow.ErrorMessage = \"\"\r\n");
			Write(writer, "\tIf &BusinessComponent.Fail()\r\n");
			Write(writer, "\t\tFor &Message In &BusinessComponent.GetMessages()\r\n");
			Write(writer, "\t\t\tIf &Message.Type = MessageTypes.Error\r\n");
			Write(writer, "\t   \t\t\t&GridRow.ErrorMessage += &Message.Description + ' '\r\n");
			Write(writer, "\t\t\tEndIf\r\n");
			Write(writer, "\t\tEndFor\r\n");
			Write(writer, "\t\t&SaveOk = False\r\n");
			Write(writer, "\tEndIf\r\n");
			Write(writer, "EndFor\r\n");
			Write(writer, DktBCParams.TemplateHelper.GetObjectStandardEventEndCode(StandardEvent.Validate));
			Write(writer, "\r\n");
			// One failed row rolls back the whole batch, and otherwise all rows are committed
			// together.
			Write(writer, "If &SaveOk \r\n");
			Write(writer, "\tCommit\r\n");
			Write(writer, "Else\r\n");
			Write(writer, "\tRollback\r\n");
			Write(writer, "EndIf\r\n");
			// Closes the CDATA section, the Source element and the Part element opened at the
			// start, then adds two blank lines.
			Write(writer, "]]>\r\n");
			Write(writer, "\t</Source>\r\n");
			Write(writer, "</Part>\r\n");
			Write(writer, "\r\n\r\n");
		}


	    public virtual void DisposeDomain()
		{
		}




		/// <summary>
		/// Registers the four properties by name, and these keys must match the ones read by the
		/// Object, Part, Instance and Element accessors.
		/// </summary>
		private static Artech.Helper.PropertyTable CreatePropertiesTable()
		{
		 	Artech.Helper.PropertyTable pt= new Artech.Helper.PropertyTable();
			Artech.Helper.PropertySpec prop= new Artech.Helper.PropertySpec("Object" ,typeof(Artech.Architecture.Common.Objects.KBObject)," "," ");
			pt.Properties.Add(prop);
			prop= new Artech.Helper.PropertySpec("Part" ,typeof(Artech.Architecture.Common.Objects.KBObjectPart)," "," ");
			pt.Properties.Add(prop);
			prop= new Artech.Helper.PropertySpec("Instance" ,typeof(Artech.Packages.Patterns.Objects.PatternInstance)," "," ");
			pt.Properties.Add(prop);
			prop= new Artech.Helper.PropertySpec("Element" ,typeof(Artech.Packages.Patterns.Objects.PatternInstanceElement)," "," ");
			pt.Properties.Add(prop);
			return pt;
		}

	}
}
