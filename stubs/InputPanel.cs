// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the soft keyboard that Windows CE supplied.
// There is no soft keyboard here: it only keeps whether it is enabled.
namespace Microsoft.WindowsCE.Forms
{
	using System;

	/// <summary>
	/// The device's soft input panel; Enabled shows or hides it.
	/// </summary>
	public class InputPanel : System.ComponentModel.Component
	{
		private bool enabled;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	}//end of InputPanel
}
