namespace MPlayListManager
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using System.IO;


	/// <summary>
	/// File picker. It browses folders from the root, lists the subfolders and the files that
	/// match the filter, and hands each checked file to IAddResult.
	/// </summary>
	public class AddFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private IAddResult iaddres;
		/// <summary>
		/// Search patterns from the filter, e.g. "*.mp3".
		/// </summary>
		private string[] patterns;
		/// <summary>
		/// The folder shown, with backslashes and a trailing backslash, e.g. "\Music\".
		/// </summary>
		private string folder = "\\";

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.label1 = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem1);
			this.mainMenu1.MenuItems.Add(this.menuItem2);
			this.mainMenu1.MenuItems.Add(this.menuItem3);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Add";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Up";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Cancel";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(240, 20);
			// 
			// listView1
			// 
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Location = new System.Drawing.Point(0, 20);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(240, 248);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 235;
			// 
			// AddFile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.label1);
			this.Menu = this.mainMenu1;
			this.Name = "AddFile";
			this.Text = "Add file";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// filter holds search patterns joined by '|'. Each checked file goes to iaddres.
		/// </summary>
		public AddFile(IAddResult iaddres, string filter)
		{
			InitializeComponent();
			this.iaddres = iaddres;
			patterns = filter.Split('|');
			FillList();
		}

		/// <summary>
		/// Lists the subfolders of folder, then its files that match any pattern. A folder row
		/// keeps its full path in Tag.
		/// </summary>
		private void FillList()
		{
			label1.Text = folder;
			listView1.BeginUpdate();
			listView1.Items.Clear();
			DirectoryInfo dir = new DirectoryInfo(folder);
			ArrayList names = new ArrayList();
			foreach (DirectoryInfo subFolder in dir.GetDirectories())
				names.Add(subFolder.Name);
			names.Sort();
			foreach (string name in names)
			{
				ListViewItem item = new ListViewItem(name);
				item.Tag = folder+name+"\\";
				listView1.Items.Add(item);
			}
			names.Clear();
			foreach (string pattern in patterns)
			{
				foreach (FileInfo fileData in dir.GetFiles(pattern))
				{
					if (!names.Contains(fileData.Name))
						names.Add(fileData.Name);
				}
			}
			names.Sort();
			foreach (string name in names)
				listView1.Items.Add(new ListViewItem(name));
			listView1.EndUpdate();
		}//end of FillList

		/// <summary>
		/// Opens the activated folder. A file row does nothing.
		/// </summary>
		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count == 0 || listView1.SelectedItems[0].Tag == null)
				return;
			folder = (string)listView1.SelectedItems[0].Tag;
			FillList();
		}

		/// <summary>
		/// Hands each checked file to iaddres in list order, then closes.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			foreach (ListViewItem item in listView1.Items)
			{
				if (item.Checked && item.Tag == null)
					iaddres.AddResult(item.Text, folder);
			}
			this.Close();
		}

		/// <summary>
		/// Goes to the parent folder. The root has none.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if (folder == "\\")
				return;
			folder = folder.Substring(0, folder.LastIndexOf('\\', folder.Length-2)+1);
			FillList();
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}//end of menuItem3_Click

	}//end of class AddFile
}//end of namespace
