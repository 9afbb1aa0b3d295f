namespace MPlayListManager.Tests
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;
	using Xunit;

	/// <summary>
	/// AddFile, the picker that CreatePlaylist's Add opens.
	/// </summary>
	public class AddFileTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), Ui.NewName());

		public AddFileTests()
		{
			Directory.CreateDirectory(Path.Combine(folder, "sub"));
			foreach (string file in new[] { "a.mp3", "b.wav", "c.ogg", "notes.txt" })
				File.WriteAllText(Path.Combine(folder, file), "");
		}

		public void Dispose()
		{
			Directory.Delete(folder, true);
		}

		/// <summary>
		/// Opens the picker from CreatePlaylist's Add button and browses from the root to folder.
		/// </summary>
		private AddFile OpenAtFolder(CreatePlaylist playlist)
		{
			Ui.Toolbar(playlist, 1);
			AddFile picker = (AddFile)playlist.OwnedForms[0];
			foreach (string part in folder.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int row = Array.IndexOf(Ui.Rows(picker), part);
				Ui.Select(picker, row);
				typeof(ListView).GetMethod("OnItemActivate", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(Ui.List(picker), new object[] { EventArgs.Empty });
			}
			return picker;
		}

		[Fact]
		public void CheckedFilesBecomeRowsWithTheirFolder()
		{
			Form1 main = Ui.Main();
			CreatePlaylist playlist = Ui.Opened<CreatePlaylist>(main, "menuItem1");
			AddFile picker = OpenAtFolder(playlist);
			Assert.Equal(new[] { "sub", "a.mp3", "b.wav", "c.ogg" }, Ui.Rows(picker));

			Ui.List(picker).Items[1].Checked = true;
			Ui.List(picker).Items[3].Checked = true;
			Ui.Click(picker, "menuItem1");

			string path = folder.Replace('/', '\\') + "\\";
			Assert.Equal(new[] { "a.mp3|" + path, "c.ogg|" + path }, Ui.Rows(playlist));
			Assert.True(picker.IsDisposed);
			Ui.Answer(DialogResult.No, playlist.Close);
			main.Close();
		}

		[Fact]
		public void UpGoesToTheParentAndCancelAddsNothing()
		{
			Form1 main = Ui.Main();
			CreatePlaylist playlist = Ui.Opened<CreatePlaylist>(main, "menuItem1");
			AddFile picker = OpenAtFolder(playlist);
			Ui.Click(picker, "menuItem2");
			Assert.Contains(Path.GetFileName(folder), Ui.Rows(picker));
			Ui.List(picker).Items[0].Checked = true;
			Ui.Click(picker, "menuItem3");

			Assert.True(picker.IsDisposed);
			Assert.Empty(Ui.Rows(playlist));
			playlist.Close();
			main.Close();
		}
	}
}
