/*
 * Writes a small knowledge-base file for each test and renders templates from it. The tests check
 * the full procedure text, the switch for the reference block, the template factory, and the
 * failure when modes is not under a grid.
 */
using System;
using System.IO;
using Xunit;
using PuntoExe.Patterns.PXWorkWith;
using PuntoExe.Patterns.PXTools;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;

// The templates read settings from static config.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Templates.Tests
{
	public class TemplateTests
	{
		/// <summary>
		/// Every file holds transaction Lot, keyed on LotId and LotOrd with LotQty as a non-key
		/// attribute, plus instance WorkWithLot wrapping the given XML. The template argument goes
		/// inside settings/general.
		/// </summary>
		private static KBModel Open(string template, string instance)
		{
			string fileName=Path.GetTempFileName();
			File.WriteAllText(fileName, "<kb><settings><general>" + template + "</general><workWith/></settings>"
				+ "<transaction name=\"Lot\"><attribute name=\"LotId\" key=\"true\"/><attribute name=\"LotOrd\" key=\"true\"/><attribute name=\"LotQty\"/></transaction>"
				+ "<instance name=\"WorkWithLot\">" + instance + "</instance></kb>");
			return KBModel.Open(fileName);
		}

		private static string Render(Template template)
		{
			StringWriter writer= new StringWriter();
			// Rendering starts with no newline pending; the flag handed back through ref is not
			// checked.
			bool newLinePending=false;
			template.Render(writer, ref newLinePending);
			return writer.ToString();
		}

		private static string RenderProcedure(KBModel model, string path)
		{
			Template template=TemplatesClassesFactory.GetTemplateInstance("UpdateGridRowsProcedureSource");
			template.SetProperty("Instance", model.Get("WorkWithLot"));
			template.SetProperty("Element", new PatternInstanceElement(path));
			return Render(template);
		}

		[Fact]
		public void ProcedureSavesGridRowsThroughTheBusinessComponent()
		{
			// The grid has instanced parameters LotId and &Mode and a plain parameter LotWh, a
			// filter attribute LotDate assigned in the business component, editable LotOrd and
			// LotQty, read-only LotNote, and BeforeSave start and end code.
			KBModel model=Open("<template GenerateInstanceReference=\"true\"/>", "<grid transaction=\"Lot\">"
				+ "<parameters><parameter name=\"LotId\" instanced=\"true\"/><parameter name=\"&amp;Mode\" instanced=\"true\"/><parameter name=\"LotWh\"/></parameters>"
				+ "<filter><attributes><attribute name=\"LotDate\" assignInBusinessComponent=\"true\"/></attributes></filter>"
				+ "<attributes><attribute name=\"LotOrd\" readOnly=\"false\"/><attribute name=\"LotQty\" readOnly=\"false\"/><attribute name=\"LotNote\" readOnly=\"true\"/></attributes>"
				+ "<events><event name=\"BeforeSave\"><start>SaveStart</start><end>SaveEnd</end></event></events>"
				+ "<modes/></grid>");
			string source=RenderProcedure(model, "instance/grid/modes");
			// The text is cut at the first TrnMode.Update and TrnMode.Insert. If Insert came
			// before Update, the length would be negative and Substring would throw
			// ArgumentOutOfRangeException.
			string update=source.Substring(source.IndexOf("TrnMode.Update"), source.IndexOf("TrnMode.Insert") - source.IndexOf("TrnMode.Update"));
			string insert=source.Substring(source.IndexOf("TrnMode.Insert"));

			// Concatenation formats the Guid in its default hyphenated form.
			Assert.StartsWith("<Part type=\"" + Artech.Genexus.Common.PartType.Procedure + "\">\r\n<Source><![CDATA[\t/*\r\n\t\tInstance....: WorkWithLot\r\n", source);
			// In the update branch, the row is loaded by both key columns through their ReadOnly
			// variants and wrapped in the SaveStart and SaveEnd code. Only LotDate and LotQty are
			// assigned: the key LotOrd and the read-only LotNote are not.
			Assert.Contains("\t\t\t&BusinessComponent.Load(&GridRow.LotIdReadOnly,&GridRow.LotOrdReadOnly)\r\nSaveStart\r\n"
				+ "\t\t\t&BusinessComponent.LotDate = &GridRow.LotDate\r\n\t\t\t&BusinessComponent.LotQty = &GridRow.LotQty\r\nSaveEnd\r\n", update);
			// In the insert branch, the expected run assigns LotId, LotDate, LotOrd and LotQty,
			// then an empty line, with no line for &Mode or LotWh in between.
			Assert.Contains("\t\t\t&BusinessComponent.LotId = &GridRow.LotId\r\n\t\t\t&BusinessComponent.LotDate = &GridRow.LotDate\r\n"
				+ "\t\t\t&BusinessComponent.LotOrd = &GridRow.LotOrd\r\n\t\t\t&BusinessComponent.LotQty = &GridRow.LotQty\r\n\r\n", insert);
			Assert.EndsWith("If &SaveOk \r\n\tCommit\r\nElse\r\n\tRollback\r\nEndIf\r\n]]>\r\n\t</Source>\r\n</Part>\r\n\r\n\r\n", source);
		}

		/// <summary>
		/// The cases expect TRUE to turn the block on regardless of letter case, while yes or no
		/// template element at all gives no output.
		/// </summary>
		[Theory]
		[InlineData("<template GenerateInstanceReference=\"TRUE\"/>", true)]
		[InlineData("<template GenerateInstanceReference=\"yes\"/>", false)]
		[InlineData("", false)]
		public void ReferenceBlockFollowsTheTemplateSetting(string template, bool expected)
		{
			KBModel model=Open(template, "");
			// This must happen before rendering. With an empty template argument the node is
			// absent, so every setting reads as empty.
			GlobalConfigGeneral.FromXml(PXWorkWithSettings.Get(model).ToXmlDocument());
			Template block=TemplatesClassesFactory.GetTemplateInstance("ReferenceBlock");
			block.SetProperty("PatternInstance", null);
			string source=Render(block);

			// Taken together, an enabled block must start with the header, and a disabled one must
			// be exactly empty.
			Assert.Equal(expected, source.StartsWith("\t/*\r\n\t\tInstance....: \r\n\t\tGenerated on: "));
			Assert.Equal(expected, source.Length > 0);
		}

		[Fact]
		public void FactoryGivesEachTemplateByItsName()
		{
			KBModel model=Open("", "");
			Template block=TemplatesClassesFactory.GetTemplateInstance("ReferenceBlock");
			block.SetProperty("PatternInstance", model.Get("WorkWithLot"));

			Assert.IsType<UpdateGridRowsProcedureSource>(TemplatesClassesFactory.GetTemplateInstance("UpdateGridRowsProcedureSource"));
			// The value set through SetProperty is expected to be held in PropertiesObject under
			// the same name.
			Assert.Same(model.Get("WorkWithLot"), ((ReferenceBlock)block).PropertiesObject["PatternInstance"]);
			((ReferenceBlock)block).CreateEmptyPropertiesTable();
			// After the table is recreated, the earlier value must be gone, so the typed property
			// reads null.
			Assert.Null(((ReferenceBlock)block).PatternInstance);
			// An unknown template name is expected to give null rather than throw.
			Assert.Null(TemplatesClassesFactory.GetTemplateInstance("UpdateGridRows"));
		}

		[Fact]
		public void ModesNotUnderAGridThrows()
		{
			KBModel model=Open("", "<grid transaction=\"Lot\"/><modes/>");

			// Here modes sits directly under instance, so its Parent wrapper is a plain element
			// rather than a grid, and rendering must fail with InvalidCastException.
			Assert.Throws<InvalidCastException>(() => RenderProcedure(model, "instance/modes"));
		}
	}
}
