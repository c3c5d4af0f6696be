/*
 * Renders an optional comment header that names a pattern instance and the time of generation, as
 * a template that other templates embed. Its settings live in a property table whose single entry,
 * PatternInstance, is read back by the PatternInstance property, and callers set it by name before
 * rendering. RenderCode writes nothing unless the general configuration's
 * GenerateInstanceReference setting equals "true" in any letter case.
 */
using System;
using PuntoExe.Patterns.PXWorkWith;
using PuntoExe.Patterns.PXTools;
using PuntoExe.Patterns.PXTools.Helper;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Objects;
using Artech.Udm.Framework;

namespace Artech.TemplateEngine
{
	[Serializable]
	public class ReferenceBlock: Template, ITemplateInterface, ITemplateInfoInterface
	{
		/// <summary>
		/// These four descriptors are static, so a setter on any instance changes the value seen by
		/// every instance of the class.
		/// </summary>
		private static string myDirectoryName = "P:\\Patterns\\Vendor\\5.0\\for XEv2\\DktCompiler\\PXWorkWith\\";
		public static string myLanguageString = "C#";
		public static string myDescription = "Security Block for Objects";
		public static string myTargetLanguage="GX";
		/// <summary>
		/// Each instance starts with its own table built by CreatePropertiesTable, and
		/// CreateEmptyPropertiesTable swaps in a fresh, unset one.
		/// </summary>
		protected Artech.Helper.PropertyTable m_Properties= CreatePropertiesTable();
		public ReferenceBlock()
		{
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
		public virtual Artech.Packages.Patterns.Objects.PatternInstance PatternInstance
		{
			get
			{
				// Reads the entry by key and casts it, so the key must match the name registered
				// in CreatePropertiesTable.
				return (Artech.Packages.Patterns.Objects.PatternInstance)m_Properties["PatternInstance"] ;
			}
			set
			{
				m_Properties["PatternInstance"]=value ;
			}

		}


		public virtual void CreateEmptyPropertiesTable()
		{
			this.m_Properties= CreatePropertiesTable();
		}




		public virtual void RenderCode(System.IO.TextWriter  writer)
		{
			if (GlobalConfigGeneral.Config.Template("GenerateInstanceReference").ToLower()=="true")
			{
				
				// The timestamp uses the current culture's default format, so its text depends on
				// the machine's settings.
				string cDateTime = System.DateTime.Now.ToString();
				
				// With no instance set, the header still renders, with an empty name.
				string cInstanceName = (PatternInstance == null ? "" :  PatternInstance.Name);
				
				
				Write(writer, "\t");
				Write(writer, "/*\r\n");
				Write(writer, "\t\tInstance....: ");
				Write(writer, cInstanceName);
				Write(writer, "\r\n");
				Write(writer, "\t\t");
				Write(writer, "Generated on: ");
				Write(writer, cDateTime);
				Write(writer, "\r\n");
				Write(writer, "\t\t");
				Write(writer, "Pattern.....: PX Work With\r\n");
				Write(writer, "\t\tBy..........: PXTools (Example Vendor)\r\n");
				Write(writer, "\t\tReference...: www.vendor.example\r\n");
				Write(writer, "\t*/\r\n");
			}
		}


	    public virtual void DisposeDomain()
		{
		}




		private static Artech.Helper.PropertyTable CreatePropertiesTable()
		{
		 	Artech.Helper.PropertyTable pt= new Artech.Helper.PropertyTable();
			Artech.Helper.PropertySpec prop= new Artech.Helper.PropertySpec("PatternInstance" ,typeof(Artech.Packages.Patterns.Objects.PatternInstance)," "," ");
			pt.Properties.Add(prop);
			return pt;
		}

	}
}
