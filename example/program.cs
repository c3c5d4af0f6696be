/*
 * Opens the knowledge-base file named first, then renders the procedure-source template for the
 * pattern instance named second and the element at the path given third, writing to standard
 * output.
 */
using System;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;

namespace Example
{
	public class Program
	{
		// Does the host's part: example KBFILE INSTANCE ELEMENTPATH
		public static void Main(string[] args)
		{
			KBModel model= KBModel.Open(args[0]);
			Template template= TemplatesClassesFactory.GetTemplateInstance("UpdateGridRowsProcedureSource");
			template.SetProperty("Instance", model.Get(args[1]));
			template.SetProperty("Element", new PatternInstanceElement(args[2]));
			bool newLinePending=false;
			template.Render(Console.Out, ref newLinePending);
		}
	}
}
