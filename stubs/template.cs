// Stands in for the host IDE's template engine: the base of the templates and the interfaces it renders them through.
using System;
using System.IO;

namespace Artech.TemplateEngine
{
	public interface ITemplateInterface
	{
		void RenderCode(TextWriter writer);
	}

	public interface ITemplateInfoInterface
	{
	}

	public interface IMainTemplateInterface
	{
	}

	public class Template
	{
		protected bool m_NewLinePending;
		private TextWriter m_Response;
		private int m_IndentLevel;

		public TextWriter Response
		{
			get
			{
				return m_Response;
			}
		}

		public int IndentLevel
		{
			get
			{
				return m_IndentLevel;
			}
			set
			{
				m_IndentLevel=value;
			}
		}

		public void Write(TextWriter writer, object value)
		{
			writer.Write(value);
		}

		public void SetProperty(string name, object value)
		{
			GetType().GetProperty(name).SetValue(this, value, null);
		}

		public void Render(TextWriter writer, ref bool newLinePending)
		{
			m_Response=writer;
			m_NewLinePending=newLinePending;
			((ITemplateInterface)this).RenderCode(writer);
			newLinePending=m_NewLinePending;
		}
	}
}
