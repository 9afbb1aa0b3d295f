namespace MPlayListManager.Tests
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using Xunit;

	/// <summary>
	/// Form1, the main window that Program.Main runs.
	/// </summary>
	public class MainWindowTests : IDisposable
	{
		private readonly string name = Ui.NewName();

		public void Dispose()
		{
			Ui.Delete(name);
			File.Delete(Ui.AppPath + name + ".txt");
		}

		[Fact]
		public void StartListsThePlaylistsInTheProgramFolder()
		{
			foreach (string ext in new[] { ".asx", ".m3u", ".pdl", ".txt" })
				File.WriteAllText(Ui.AppPath + name + ext, "");
			Form1 main = Ui.Main();

			Assert.Contains(name + ".asx|" + Ui.AppPath, Ui.Rows(main));
			Assert.Contains(name + ".m3u|" + Ui.AppPath, Ui.Rows(main));
			Assert.Contains(name + ".pdl|" + Ui.AppPath, Ui.Rows(main));
			Assert.DoesNotContain(name + ".txt|" + Ui.AppPath, Ui.Rows(main));
			main.Close();
		}

		[Fact]
		public void NewPlaylistSavedIsListedAndEditOpensIt()
		{
			Form1 main = Ui.Main();
			CreatePlaylist playlist = Ui.Opened<CreatePlaylist>(main, "menuItem1");
			Assert.Equal("MyPlaylist1", ((TextBox)Ui.Field(playlist, "textBox1")).Text);
			Assert.Empty(Ui.Rows(playlist));
			((TextBox)Ui.Field(playlist, "textBox1")).Text = name;
			playlist.AddResult("a.mp3", "\\Music\\");
			Ui.Click(playlist, "menuItem3");

			Assert.True(playlist.IsDisposed);
			Assert.Equal(name + ".asx|" + Ui.AppPath, Ui.Rows(main)[Ui.Rows(main).Length - 1]);
			Ui.Select(main, Ui.Rows(main).Length - 1);
			CreatePlaylist edit = Ui.Opened<CreatePlaylist>(main, "menuItem2");
			Assert.Equal(new[] { "a.mp3|\\Music\\" }, Ui.Rows(edit));
			edit.Close();
			main.Close();
		}

		[Fact]
		public void EditWithNoRowSelectedOpensNothingAndExitCloses()
		{
			Form1 main = Ui.Main();
			Ui.Click(main, "menuItem2");
			Assert.Empty(main.OwnedForms);
			Ui.Click(main, "menuItem3");
			Assert.True(main.IsDisposed);
		}
	}
}
