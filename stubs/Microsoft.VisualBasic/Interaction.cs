// Replaces Microsoft.VisualBasic.Interaction of the Visual Basic runtime, which Debian's Mono
// does not ship: MsgBox shows a real WinForms message box. CreateObject stands in for the COM
// registry, which Mono lacks: the ProgID "Library.Class" names the type Library.Class of the
// assembly Library beside the program.
using System;
using System.Reflection;
using System.Windows.Forms;

namespace Microsoft.VisualBasic
{
	public enum MsgBoxStyle
	{
		OkOnly = 0
	}

	// The values are those of DialogResult.
	public enum MsgBoxResult
	{
		Ok = 1
	}

	public static class Interaction
	{
		public static MsgBoxResult MsgBox(object Prompt, MsgBoxStyle Buttons, object Title)
		{
			string title = Title == null ? Application.ProductName : Title.ToString();
			return (MsgBoxResult) MessageBox.Show(Convert.ToString(Prompt), title);
		}

		public static object CreateObject(string ProgId, string ServerName)
		{
			string library = ProgId.Substring(0, ProgId.IndexOf('.'));
			return Activator.CreateInstance(Assembly.Load(library).GetType(ProgId, true));
		}
	}
}
