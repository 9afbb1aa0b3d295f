namespace MPlayListManager.Tests
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Drives the forms as a user would: menus, toolbar buttons and message boxes.
	/// </summary>
	public static class Ui
	{
		public static readonly string AppPath = CommonFunc.GetApplicationPath();

		public static object Field(object form, string name)
		{
			return form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		public static void Click(object form, string menuItem)
		{
			((MenuItem)Field(form, menuItem)).PerformClick();
		}

		/// <summary>
		/// Clicks a CreatePlaylist toolbar button: 1 Add, 2 Delete, 3 Save, 4 Up, 5 Down.
		/// </summary>
		public static void Toolbar(CreatePlaylist form, int button)
		{
			ToolBar toolBar = (ToolBar)Field(form, "toolBar1");
			form.GetType().GetMethod("toolBar1_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] { toolBar, new ToolBarButtonClickEventArgs(toolBar.Buttons[button]) });
		}

		public static ListView List(Form form)
		{
			return (ListView)Field(form, "listView1");
		}

		/// <summary>
		/// The rows as "name|folder".
		/// </summary>
		public static string[] Rows(Form form)
		{
			List<string> rows = new List<string>();
			foreach (ListViewItem item in List(form).Items)
				rows.Add(item.SubItems.Count > 1 ? item.Text + "|" + item.SubItems[1].Text : item.Text);
			return rows.ToArray();
		}

		public static void Select(Form form, params int[] rows)
		{
			foreach (int row in rows)
				List(form).Items[row].Selected = true;
		}

		/// <summary>
		/// The form that a menu click opened, owned by owner.
		/// </summary>
		public static T Opened<T>(Form owner, string menuItem) where T : Form
		{
			Click(owner, menuItem);
			Form[] owned = owner.OwnedForms;
			return (T)owned[owned.Length - 1];
		}

		public static Form1 Main()
		{
			Form1 main = new Form1();
			main.Show();
			return main;
		}

		/// <summary>
		/// Runs action, answering each message box it shows; returns their texts.
		/// </summary>
		public static List<string> Answer(DialogResult answer, Action action)
		{
			List<string> texts = new List<string>();
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				Form[] forms = new Form[Application.OpenForms.Count];
				((System.Collections.ICollection)Application.OpenForms).CopyTo(forms, 0);
				foreach (Form form in forms)
				{
					if (form.GetType().Name == "MessageBoxForm" && form.Visible && form.DialogResult == DialogResult.None)
					{
						texts.Add((string)form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
						form.DialogResult = answer;
					}
				}
			};
			timer.Start();
			try
			{
				action();
			}
			finally
			{
				timer.Dispose();
			}
			return texts;
		}

		/// <summary>
		/// A playlist name of the test's own in the program's folder.
		/// </summary>
		public static string NewName()
		{
			return "t" + Guid.NewGuid().ToString("N").Substring(0, 8);
		}

		public static void Delete(string name)
		{
			foreach (string ext in new[] { ".asx", ".m3u", ".pdl" })
				File.Delete(AppPath + name + ext);
		}
	}
}
