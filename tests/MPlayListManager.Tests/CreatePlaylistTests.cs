namespace MPlayListManager.Tests
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using System.Windows.Forms;
	using System.Xml;
	using Xunit;

	/// <summary>
	/// CreatePlaylist, opened from Form1 as the program opens it.
	/// </summary>
	public class CreatePlaylistTests : IDisposable
	{
		private readonly string name = Ui.NewName();
		private readonly Form1 main = Ui.Main();

		public void Dispose()
		{
			Ui.Delete(name);
			main.Dispose();
		}

		/// <summary>
		/// A new playlist named name, with the given rows in "\Music\".
		/// </summary>
		private CreatePlaylist NewPlaylist(params string[] files)
		{
			CreatePlaylist playlist = Ui.Opened<CreatePlaylist>(main, "menuItem1");
			((TextBox)Ui.Field(playlist, "textBox1")).Text = name;
			foreach (string file in files)
				playlist.AddResult(file, "\\Music\\");
			return playlist;
		}

		/// <summary>
		/// Opens name+ext from the main window's row, as Edit playlist does.
		/// </summary>
		private CreatePlaylist Edit(string ext)
		{
			main.AddMainForm(name + ext, Ui.AppPath);
			Ui.Select(main, Ui.Rows(main).Length - 1);
			return Ui.Opened<CreatePlaylist>(main, "menuItem2");
		}

		private static string[] Names(Form playlist)
		{
			return Array.ConvertAll(Ui.Rows(playlist), row => row.Split('|')[0]);
		}

		[Fact]
		public void AddResultShowsTheRowWithNameAndFolder()
		{
			CreatePlaylist playlist = NewPlaylist();
			playlist.AddResult("a.mp3", "\\Storage Card\\Music\\");
			Assert.Equal(new[] { "a.mp3|\\Storage Card\\Music\\" }, Ui.Rows(playlist));
			Ui.Answer(DialogResult.No, playlist.Close);
		}

		[Theory]
		[InlineData(0, ".asx")]
		[InlineData(1, ".m3u")]
		[InlineData(2, ".pdl")]
		public void SaveWritesTheChosenFormatAndTheMainWindowListsIt(int format, string ext)
		{
			CreatePlaylist playlist = NewPlaylist("a.mp3", "\u00e9.wma");
			((ComboBox)Ui.Field(playlist, "comboBox1")).SelectedIndex = format;
			Ui.Toolbar(playlist, 3);

			Assert.True(playlist.IsDisposed);
			Assert.Contains(name + ext + "|" + Ui.AppPath, Ui.Rows(main));
			byte[] saved = File.ReadAllBytes(Ui.AppPath + name + ext);
			string lines = "\\Music\\a.mp3" + Environment.NewLine + "\\Music\\\u00e9.wma" + Environment.NewLine;
			if (format == 1)
				Assert.Equal(new UTF8Encoding(false).GetBytes(lines), saved);
			if (format == 2)
				Assert.Equal(new UnicodeEncoding(false, false).GetBytes(lines), saved);
			if (format == 0)
			{
				XmlDocument xml = new XmlDocument();
				xml.Load(Ui.AppPath + name + ext);
				Assert.Equal("3.0", xml.DocumentElement.GetAttribute("VERSION"));
				Assert.Equal("Encoding", ((XmlElement)xml.SelectSingleNode("/ASX/PARAM")).GetAttribute("NAME"));
				XmlNodeList refs = xml.SelectNodes("/ASX/ENTRY/REF/@HREF");
				Assert.Equal(new[] { "\\Music\\a.mp3", "\\Music\\\u00e9.wma" }, new[] { refs[0].Value, refs[1].Value });
			}
		}

		[Theory]
		[InlineData(0, ".asx")]
		[InlineData(1, ".m3u")]
		public void SaveRefusesAnExistingNameAndTheFormStaysOpen(int format, string ext)
		{
			File.WriteAllText(Ui.AppPath + name + ext, "old");
			CreatePlaylist playlist = NewPlaylist("a.mp3");
			((ComboBox)Ui.Field(playlist, "comboBox1")).SelectedIndex = format;

			Assert.Equal(new[] { "The filename file already exists" },
				Ui.Answer(DialogResult.OK, () => Ui.Click(playlist, "menuItem3")));
			Assert.False(playlist.IsDisposed);
			Assert.Equal("old", File.ReadAllText(Ui.AppPath + name + ext));
			Assert.DoesNotContain(name + ext + "|" + Ui.AppPath, Ui.Rows(main));
			Assert.Equal(new[] { "Save changed to the playlist before closing?" }, Ui.Answer(DialogResult.No, playlist.Close));
		}

		[Theory]
		[InlineData(".asx")]
		[InlineData(".m3u")]
		[InlineData(".pdl")]
		public void EditReadsTheFileAndSaveOverwritesItInItsFormat(string ext)
		{
			string file = Ui.AppPath + name + ext;
			if (ext == ".asx")
				File.WriteAllText(file, "<ASX VERSION=\"3.0\"><ENTRY><REF HREF=\"\\Music\\a.mp3\"/></ENTRY>"
					+ "<ENTRY><ref href=\"\\Music\\b.wma\"/></ENTRY><ENTRY><REF HREF=\"\\Music\\c.ogg\"/></ENTRY></ASX>");
			if (ext == ".m3u")
				File.WriteAllText(file, "#EXTM3U\n\\Music\\a.mp3\n\n \\Music\\x.mp3\n\\Music\\b.wma\n\\Music\\c.ogg\n", Encoding.ASCII);
			if (ext == ".pdl")
				File.WriteAllText(file, "\\Music\\a.mp3\r\n\\Music\\b.wma\r\n\\Music\\c.ogg\r\n", new UnicodeEncoding(false, false));

			CreatePlaylist playlist = Edit(ext);
			Assert.Equal(new[] { "a.mp3|\\Music\\", "b.wma|\\Music\\", "c.ogg|\\Music\\" }, Ui.Rows(playlist));
			TextBox textBox = (TextBox)Ui.Field(playlist, "textBox1");
			Assert.Equal(name + ext, textBox.Text);
			Assert.True(textBox.ReadOnly);
			Assert.False(((ComboBox)Ui.Field(playlist, "comboBox1")).Enabled);

			Ui.Select(playlist, 0);
			Ui.Toolbar(playlist, 2);
			Ui.Toolbar(playlist, 3);
			Assert.True(playlist.IsDisposed);
			Assert.Equal(new[] { "b.wma", "c.ogg" }, Names(Edit(ext)));
		}

		[Fact]
		public void DeleteAndMoveTheSelectedRow()
		{
			CreatePlaylist playlist = NewPlaylist("a", "b", "c", "d");
			Ui.Select(playlist, 1);
			Ui.Toolbar(playlist, 4);
			Assert.Equal(new[] { "b", "a", "c", "d" }, Names(playlist));
			Ui.Toolbar(playlist, 4);
			Assert.Equal(new[] { "b", "a", "c", "d" }, Names(playlist));

			Ui.Select(playlist, 2);
			Ui.Toolbar(playlist, 5);
			Assert.Equal(new[] { "b", "a", "d", "c" }, Names(playlist));
			Ui.Toolbar(playlist, 5);
			Assert.Equal(new[] { "b", "a", "d", "c" }, Names(playlist));

			Ui.Click(playlist, "menuItem2");
			Assert.Equal(new[] { "b", "a", "d" }, Names(playlist));
			Ui.Select(playlist, 0);
			Ui.Toolbar(playlist, 2);
			Assert.Equal(new[] { "a", "d" }, Names(playlist));
			Ui.Answer(DialogResult.No, playlist.Close);
		}

		[Fact]
		public void DeleteAndMoveDownTakeExactlyTheSelectedRows()
		{
			CreatePlaylist playlist = NewPlaylist("a", "b", "c", "d");
			ListView list = Ui.List(playlist);
			Ui.Select(playlist, 1, 2);
			int selected = list.SelectedItems.Count;
			Ui.Toolbar(playlist, 2);
			Assert.Equal(4 - selected, list.Items.Count);
			foreach (ListViewItem item in list.Items)
				Assert.False(item.Selected);

			Ui.Select(playlist, 0, 1);
			ListViewItem[] moved = new ListViewItem[list.SelectedItems.Count];
			list.SelectedItems.CopyTo(moved, 0);
			int[] before = Array.ConvertAll(moved, item => item.Index);
			Ui.Toolbar(playlist, 5);
			for (int i = 0; i < moved.Length; i++)
				Assert.Equal(before[i] + 1, moved[i].Index);
			Ui.Answer(DialogResult.No, playlist.Close);
		}

		[Fact]
		public void CloseOfANewListAsksAndYesSavesNoDoesNot()
		{
			CreatePlaylist empty = NewPlaylist();
			Assert.Empty(Ui.Answer(DialogResult.Yes, empty.Close));
			Assert.True(empty.IsDisposed);

			CreatePlaylist playlist = NewPlaylist("a.mp3");
			main.Hide();
			Assert.Equal(new[] { "Save changed to the playlist before closing?" }, Ui.Answer(DialogResult.No, playlist.Close));
			Assert.True(playlist.IsDisposed);
			Assert.True(main.Visible);
			Assert.False(File.Exists(Ui.AppPath + name + ".asx"));

			playlist = NewPlaylist("a.mp3");
			Ui.Answer(DialogResult.Yes, playlist.Close);
			Assert.True(playlist.IsDisposed);
			Assert.False(main.IsDisposed);
			Assert.True(File.Exists(Ui.AppPath + name + ".asx"));
			Assert.Contains(name + ".asx|" + Ui.AppPath, Ui.Rows(main));
		}

		[Fact]
		public void CloseWithYesAndARefusedSaveKeepsTheFormOpen()
		{
			File.WriteAllText(Ui.AppPath + name + ".asx", "old");
			CreatePlaylist playlist = NewPlaylist("a.mp3");
			Assert.Equal(2, Ui.Answer(DialogResult.Yes, playlist.Close).Count);
			Assert.False(playlist.IsDisposed);
			Assert.True(playlist.Visible);
			Ui.Answer(DialogResult.No, playlist.Close);
			Assert.True(playlist.IsDisposed);
		}

		[Fact]
		public void CloseOfAnEditedListAsksOnlyAfterAChange()
		{
			File.WriteAllText(Ui.AppPath + name + ".m3u", "\\Music\\a.mp3\n");
			CreatePlaylist playlist = Edit(".m3u");
			Assert.Empty(Ui.Answer(DialogResult.Yes, () => Ui.Click(playlist, "menuItem5")));
			Assert.True(playlist.IsDisposed);

			playlist = Edit(".m3u");
			playlist.AddResult("b.mp3", "\\Music\\");
			Assert.Single(Ui.Answer(DialogResult.Yes, playlist.Close));
			Assert.Equal(new[] { "a.mp3", "b.mp3" }, Names(Edit(".m3u")));
		}

		[Fact]
		public void InputPanelIsEnabledWhileTheNameBoxHasFocus()
		{
			CreatePlaylist playlist = NewPlaylist();
			TextBox textBox = (TextBox)Ui.Field(playlist, "textBox1");
			Microsoft.WindowsCE.Forms.InputPanel inputPanel = (Microsoft.WindowsCE.Forms.InputPanel)Ui.Field(playlist, "inputPanel1");
			MethodInfo raise = typeof(Control).GetMethod("OnGotFocus", BindingFlags.NonPublic | BindingFlags.Instance);
			raise.Invoke(textBox, new object[] { EventArgs.Empty });
			Assert.True(inputPanel.Enabled);
			typeof(Control).GetMethod("OnLostFocus", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(textBox, new object[] { EventArgs.Empty });
			Assert.False(inputPanel.Enabled);
			playlist.Close();
		}
	}
}
