/*
 * Maps a template name, compared case-sensitively, to a new instance of the matching template
 * class, and returns null for any other name.
 */
using System;
using Artech.Helper;

namespace Artech.TemplateEngine
{
	[Serializable]
	public class TemplatesClassesFactory
	{
		private TemplatesClassesFactory()
		{
		}

		public static Template GetTemplateInstance(string templateName)
		{
			if( templateName=="UpdateGridRowsProcedureSource")
			{
				return new UpdateGridRowsProcedureSource();
			}
			if( templateName=="ReferenceBlock")
			{
				return new ReferenceBlock();
			}
			return null; //Invalid Name
		}
	}
}
