namespace MPlayListManager
{
	using System;
	using System.Windows.Forms;

	static class Program
	{
		/// <summary> 
		/// The main entry point for the application.
		/// </summary>
		[MTAThread]
		static void Main()
		{
			// Form1 is the main window; the application ends when it closes.
			Application.Run(new Form1());
		}
	}
}
