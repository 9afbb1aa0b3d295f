/*
 * Provides a form that builds a new playlist or edits an existing one in a two-column list of file
 * name and folder. The first constructor starts an empty list with an editable name and reports a
 * saved file to an IAddMainForm. The second loads an ASX, M3U or PDL file, locks the type and
 * name, and overwrites that file on save. Entries arrive one at a time through AddResult or the
 * loaders, each taking the next slot in a shared icon list. Saving writes XML or one path per
 * line. The Closing handler then uses the bSave, bExit and bChange flags to decide whether to
 * prompt or cancel.
 */
namespace MPlayListManager
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Xml;
	using System.IO;
	using System.Text;


	public class CreatePlaylist : System.Windows.Forms.Form, IAddResult
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.ToolBarButton toolBarButton1;
		private System.Windows.Forms.ToolBarButton toolBarButton2;
		private System.Windows.Forms.ToolBarButton toolBarButton3;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ToolBarButton toolBarButton6;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.ToolBarButton toolBarButton7;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Panel panel4;
		/// <summary>
		/// This becomes true once a save starts, and goes back to false on a name clash. While it
		/// is true, Closing does not prompt.
		/// </summary>
		private bool bSave=false;
		private System.Windows.Forms.ImageList image;
		/// <summary>
		/// Next icon slot. It grows by one with each icon added and never shrinks, so it always
		/// equals the image count, and existing ImageIndex values stay valid after deletes.
		/// </summary>
		private int index=0;
		private System.Windows.Forms.ImageList imageList2;
		/// <summary>
		/// Set from the auto-scale height. It selects 32x32 icons and imageList2 instead of 16x16
		/// icons and imageList1.
		/// </summary>
		private bool isVGA = false;
		/// <summary>
		/// Set only by the new-playlist constructor, and used only when bEdit is false.
		/// </summary>
		private IAddMainForm mainForm;
		private string fullFileName;
		/// <summary>
		/// True in edit mode. Saving then overwrites fullFileName and does no name check.
		/// </summary>
		private bool bEdit;
		/// <summary>
		/// Cleared by a save that finds the name taken. Closing reads it to cancel the close.
		/// </summary>
		private bool bExit;
		/// <summary>
		/// Set by add, delete and move. It only decides whether edit mode prompts on close.
		/// </summary>
		private bool bChange;
		private StreamWriter file;
		private StreamReader fileRead;
		
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreatePlaylist));
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.panel3 = new System.Windows.Forms.Panel();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.imageList2 = new System.Windows.Forms.ImageList();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolBar1
			// 
			this.toolBar1.Buttons.Add(this.toolBarButton1);
			this.toolBar1.Buttons.Add(this.toolBarButton2);
			this.toolBar1.Buttons.Add(this.toolBarButton3);
			this.toolBar1.Buttons.Add(this.toolBarButton6);
			this.toolBar1.Buttons.Add(this.toolBarButton4);
			this.toolBar1.Buttons.Add(this.toolBarButton5);
			this.toolBar1.Buttons.Add(this.toolBarButton7);
			this.toolBar1.ImageList = this.imageList1;
			this.toolBar1.Name = "toolBar1";
			this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
			// 
			// toolBarButton1
			// 
			this.toolBarButton1.ImageIndex = 5;
			this.toolBarButton1.Pushed = true;
			this.toolBarButton1.ToolTipText = "Menu";
			// 
			// toolBarButton2
			// 
			this.toolBarButton2.ImageIndex = 0;
			this.toolBarButton2.Pushed = true;
			this.toolBarButton2.ToolTipText = "Add";
			// 
			// toolBarButton3
			// 
			this.toolBarButton3.ImageIndex = 1;
			this.toolBarButton3.Pushed = true;
			this.toolBarButton3.ToolTipText = "Delete";
			// 
			// toolBarButton6
			// 
			this.toolBarButton6.ImageIndex = 2;
			this.toolBarButton6.Pushed = true;
			this.toolBarButton6.ToolTipText = "Save";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.ImageIndex = 3;
			this.toolBarButton4.Pushed = true;
			this.toolBarButton4.ToolTipText = "Move up";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.ImageIndex = 4;
			this.toolBarButton5.Pushed = true;
			this.toolBarButton5.ToolTipText = "Move down";
			// 
			// toolBarButton7
			// 
			this.toolBarButton7.Pushed = true;
			this.toolBarButton7.Visible = false;
			// 
			// imageList1
			// 
			this.imageList1.Images.Clear();
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource1")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource2")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource3")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource4")));
			this.imageList1.Images.Add((System.Drawing.Image)(resources.GetObject("resource5")));
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.Add(this.menuItem1);
			this.contextMenu1.MenuItems.Add(this.menuItem2);
			this.contextMenu1.MenuItems.Add(this.menuItem3);
			this.contextMenu1.MenuItems.Add(this.menuItem5);
			// 
			// menuItem1
			// 
			this.menuItem1.Text = "Add file";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Text = "Delete file";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Text = "Save";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Text = "Exit";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.textBox1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(240, 23);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(3, 3);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(234, 21);
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "MyPlaylist1";
			this.textBox1.LostFocus += new System.EventHandler(this.textBox1_LostFocus);
			this.textBox1.GotFocus += new System.EventHandler(this.textBox1_GotFocus);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.panel3);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 23);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(240, 245);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.listView1);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 28);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(240, 217);
			// 
			// listView1
			// 
			this.listView1.Columns.Add(this.columnHeader1);
			this.listView1.Columns.Add(this.columnHeader2);
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(240, 217);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "File Name";
			this.columnHeader1.Width = 100;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Path";
			this.columnHeader2.Width = 135;
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.comboBox1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(240, 28);
			// 
			// comboBox1
			// 
			this.comboBox1.Items.Add("Windows Media Metafile (.asx)");
			this.comboBox1.Items.Add("WinAmp Playlist (.m3u)");
			this.comboBox1.Items.Add("Pocket MVP (.mdl)");
			this.comboBox1.Location = new System.Drawing.Point(3, 3);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(234, 22);
			this.comboBox1.TabIndex = 1;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(32, 32);
			this.imageList2.Images.Clear();
			this.imageList2.Images.Add((System.Drawing.Image)(resources.GetObject("resource6")));
			this.imageList2.Images.Add((System.Drawing.Image)(resources.GetObject("resource7")));
			this.imageList2.Images.Add((System.Drawing.Image)(resources.GetObject("resource8")));
			this.imageList2.Images.Add((System.Drawing.Image)(resources.GetObject("resource9")));
			this.imageList2.Images.Add((System.Drawing.Image)(resources.GetObject("resource10")));
			this.imageList2.Images.Add((System.Drawing.Image)(resources.GetObject("resource11")));
			// 
			// CreatePlaylist
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolBar1);
			this.Name = "CreatePlaylist";
			this.Text = "CreatePlaylist";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.CreatePlaylist_Closing);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Constructor for a new playlist. mainForm is told the name of the saved file.
		/// </summary>
		public CreatePlaylist(IAddMainForm mainForm)
		{
			InitializeComponent();
			// A new playlist defaults to ASX, which is type index 0.
			comboBox1.SelectedIndex = 0;
			image = new ImageList();
			
			SizeF size = this.CurrentAutoScaleDimensions;
			// A scale height of 192 or 128 counts as high resolution. For example, 96 keeps 16x16
			// icons.
			if (size.Height == 192 || size.Height == 128)
				isVGA = true;
			
			if (isVGA)
			{
				image.ImageSize = new Size(32,32);
				toolBar1.ImageList = imageList2;
			}
			else
			{
				image.ImageSize=new Size(16,16);
				toolBar1.ImageList = imageList1;
			}
			// The list view's small icons come from this list, which AddResult and the loaders
			// fill.
			listView1.SmallImageList = image;
			this.mainForm = mainForm;
			textBox1.ReadOnly = false;
			bEdit = false;
		}

		public CreatePlaylist(string fullFileName)
		{
			InitializeComponent();
			image = new ImageList();

			SizeF size = this.CurrentAutoScaleDimensions;
			this.fullFileName = fullFileName;
			if (size.Height == 192 || size.Height == 128)
				isVGA = true;
			if (isVGA)
			{
				image.ImageSize = new Size(32,32);
				toolBar1.ImageList = imageList2;
			}
			else
			{
				image.ImageSize=new Size(16,16);
				toolBar1.ImageList = imageList1;
			}
			listView1.SmallImageList = image;
			this.fullFileName = fullFileName;
			// The extension is compared in lower case. ".m3u" selects type 1, ".asx" type 0 and
			// ".pdl" type 2, and each loads with its own reader. Any other extension loads
			// nothing.
			FileInfo fileData = new FileInfo(fullFileName);
			if (fileData.Extension.ToLower() == ".m3u")
			{
				comboBox1.SelectedIndex = 1;
				FillTableFromM3U(fullFileName);
			}
			if (fileData.Extension.ToLower() == ".asx")
			{
				comboBox1.SelectedIndex = 0;
				FillTable(fullFileName);
			}
			if (fileData.Extension.ToLower() == ".pdl")
			{
				comboBox1.SelectedIndex = 2;
				FillTableFromPDL(fullFileName);
			}

			// The type is locked and the name is read-only, because a save rewrites fullFileName
			// in place.
			comboBox1.Enabled = false;

			textBox1.ReadOnly = true;
			bEdit = true;
			bChange = false;
		}


		/// <summary>
		/// The path must end with a separator, since it is joined directly to the name, for example
		/// "\Music\" + "a.mp3". The icon takes slot index, and the counter then moves on.
		/// </summary>
		public void AddResult(string fileName, string path)
		{
			ListViewItem item = new ListViewItem(fileName);
			Icon fileIcon = CommonFunc.GetFileIcon(path+fileName);
			image.Images.Add(fileIcon);
			item.ImageIndex = index;
			index = index+1;
			fileIcon.Dispose();
			item.SubItems.Add(path);
			listView1.Items.Add(item);
			bChange = true;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// Opens the file picker modelessly, passing this form as its IAddResult target and a
			// filter of audio extensions.
			AddFile addfile = new AddFile(this,"*.wav|*.mp3|*.wma|*.mid|*.ogg|*.mp1|*mp2");
			addfile.Owner = this;
			addfile.Show();
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			/*
			0-Menu		1-Add		2-Delete	3-Save		4-up	5-down
			*/
			int buttonIndex = toolBar1.Buttons.IndexOf(e.Button);

			// The index is the button's position in the toolbar. Position 3 is toolBarButton6
			// (Save), 4 is move up and 5 is move down. The hidden sixth button has no case.
			switch (buttonIndex)
			{
				case 0:
					contextMenu1.Show(toolBar1,new Point(0,20));
					break;
				case 1:
					this.menuItem1_Click(this,null);
					break;
				case 2:
					// MultiSelect is off, so there is at most one selected index. Only one item is
					// removed inside the loop.
					ListView.SelectedIndexCollection io = listView1.SelectedIndices;
					foreach (int i in io)
					{
						ListViewItem item1 = listView1.Items[i];
						listView1.Items.Remove(item1);
						bChange = true;
					}
					break;
				case 3:
					this.menuItem3_Click(this,null);
					break;
				case 4:
					// Move up, for example item 3: it is removed, reinserted at 2, and the
					// selection follows it. Item 0 stays where it is.
					ListView.SelectedIndexCollection io1 = listView1.SelectedIndices;
					foreach (int i in io1)
					{
						if (i != 0)
						{
							listView1.BeginUpdate();
							ListViewItem item = listView1.Items[i];
							listView1.Items.Remove(item);
							listView1.Items.Insert(i-1,item);
							// After the insert, slot i holds the item that was above. That item is
							// deselected and the moved one is selected.
							listView1.Items[i].Selected = false;
							listView1.Items[i-1].Selected=true;
							listView1.EndUpdate();
							bChange = true;
						}
					}
					break;
				case 5:
					ListView.SelectedIndexCollection io2 = listView1.SelectedIndices;
					foreach (int i in io2)
					{
						// Move down mirrors move up. The last item cannot go lower.
						if (i != listView1.Items.Count-1)
						{
							listView1.BeginUpdate();
							ListViewItem item = listView1.Items[i];
							listView1.Items.Remove(item);
							listView1.Items.Insert(i+1,item);
							listView1.Items[i].Selected = false;
							listView1.Items[i+1].Selected=true;
							listView1.EndUpdate();
							bChange = true;
						}
					}
					break;
			}//end of switch
		}//end of toolBar1_ButtonClick

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			// Types 1 and 2 both go to CreateM3u, which picks the extension and encoding by the
			// same index. Without a valid selection, nothing is saved.
			switch (comboBox1.SelectedIndex)
			{
				case 0:
					CreateAsx();
					break;
				case 1:case 2:
					CreateM3u();
					break;
				default:
					return;
			}//end of switch
		}//end of menuItem3_Click

		private void CreateAsx()
		{
			XmlDocument xml = new XmlDocument();
			// Set before Close runs, so the Closing handler it triggers does not ask to save
			// again.
			bSave = true;
			//create main tag
			XmlElement asx = xml.CreateElement("ASX");
			XmlAttribute xmlAttr = xml.CreateAttribute("VERSION");
			xmlAttr.Value="3.0";
			asx.SetAttributeNode(xmlAttr);
			
			//create main param
			XmlElement param = xml.CreateElement("PARAM");
			XmlAttribute paramName = xml.CreateAttribute("NAME");
			paramName.Value="Encoding";
			XmlAttribute paramValue = xml.CreateAttribute("VALUE");
			paramValue.Value = "UTF-8";
			param.SetAttributeNode(paramName);
			param.SetAttributeNode(paramValue);
			asx.AppendChild(param);

			//Playlist creation
			for(int i=0 ;i< listView1.Items.Count; i++)
			{
				XmlNode entry = xml.CreateElement("ENTRY");
				XmlElement xmlElement = xml.CreateElement("REF");
				XmlAttribute titleAttr = xml.CreateAttribute("HREF");
				// HREF is the folder column plus the file name, for example "\Music\" + "a.mp3"
				// gives "\Music\a.mp3".
				titleAttr.Value = listView1.Items[i].SubItems[1].Text+listView1.Items[i].Text;
				xmlElement.SetAttributeNode(titleAttr);
				entry.AppendChild(xmlElement);
				asx.AppendChild(entry);
			}//end of for

			//save all to disk
			xml.AppendChild(asx);
			String apppath = CommonFunc.GetApplicationPath();
			if (!this.bEdit)
			{
				// A new file goes to the application folder, named after the text box plus ".asx".
				// If a file with that name exists, the form stays open and the flags are reset.
				if (File.Exists(apppath+"\\"+textBox1.Text+".asx"))
				{
					MessageBox.Show("The filename file already exists","Save");
					bExit = false;
					bSave = false;
					return;
				}
				xml.Save(apppath+"\\"+textBox1.Text+".asx");
				// The main form gets the new file's name and folder.
				this.mainForm.AddMainForm(textBox1.Text+".asx",apppath);
				bExit = true;
				this.Close();
			}
			else
			{
				bExit = true;
				xml.Save(fullFileName);
				this.Close();
			}
		}//end of CreateAsx

		private void CreateM3u()
		{
			bSave = true;
			// These defaults apply only if the index is neither 1 nor 2, which menuItem3_Click
			// never passes.
			string extFile = "m3u";
			Encoding encFormat = Encoding.ASCII;
			switch (comboBox1.SelectedIndex)
			{
				case 1:
					extFile = ".m3u";
					// UTF-8 without a byte-order mark, the encoding FillTableFromM3U reads.
					encFormat = new System.Text.UTF8Encoding(false);
					break;
				case 2:
					extFile = ".pdl";
					// UTF-16 little-endian without a byte-order mark, matching what
					// FillTableFromPDL reads.
					encFormat = new System.Text.UnicodeEncoding(false,false);
					break;
			}
			// Lines go to a file named "temp" in the application folder first. FileMode.Create
			// truncates any earlier temp file.
			file = new StreamWriter(new FileStream(CommonFunc.GetApplicationPath()+"\\"+"temp",FileMode.Create),encFormat);
			for(int i=0 ;i< listView1.Items.Count; i++)
			{
				// Each line holds one full path: folder plus file name.
				file.WriteLine(listView1.Items[i].SubItems[1].Text+listView1.Items[i].Text);
				file.Flush();
			}//end of for
			file.Close();
			if (!bEdit)
			{
				if (File.Exists(CommonFunc.GetApplicationPath()+"\\"+textBox1.Text+extFile))
				{
					MessageBox.Show("The filename file already exists","Save");
					bExit = false;
					bSave = false;
					return;
				}
				// The copy does not overwrite, which the check above ensures. The temp file is
				// then removed.
				File.Copy(CommonFunc.GetApplicationPath()+"\\"+"temp",CommonFunc.GetApplicationPath()+"\\"+textBox1.Text+extFile,false);
				File.Delete(CommonFunc.GetApplicationPath()+"\\"+"temp");
				this.mainForm.AddMainForm(textBox1.Text+extFile,CommonFunc.GetApplicationPath());
				bExit = true;
				this.Close();
			}
			else
			{
				bExit = true;
				// In edit mode the temp file is copied over the opened playlist, with overwrite
				// allowed.
				File.Copy(CommonFunc.GetApplicationPath()+"\\"+"temp",fullFileName,true);
				this.Close();
			}
		}//end of CreateM3u
		private void FillTableFromM3U(string file)
		{
			fileRead= new StreamReader(new FileStream( file, FileMode.Open, FileAccess.Read));
			string strLine;
			while(fileRead.Peek() >=0)
			{
				try
				{
					strLine =fileRead.ReadLine();
					// Only the first character is tested, so lines starting with '#' or a space
					// are skipped. An empty line makes IndexOf throw, and the catch skips it.
					if (strLine.IndexOf("#",0,1) == -1 && strLine.IndexOf(" ",0,1) == -1)
					{
						// "\Music\Rock\a.mp3" splits into "", "Music", "Rock", "a.mp3". That gives
						// the name "a.mp3" and the path "\Music\Rock\". A line with no backslash
						// leaves path null, and null + name is just the name.
						string[] enumStr = strLine.Split('\\');
						string fileName = enumStr[enumStr.Length-1];
						string path = null;
						for(int i =0 ; i <enumStr.Length-1;i++)
						{
							path += enumStr[i]+"\\";
						}
						ListViewItem item = new ListViewItem(fileName);
						Icon fileIcon = CommonFunc.GetFileIcon(path+fileName);
						image.Images.Add(fileIcon);
						item.ImageIndex = index;
						index = index+1;
						fileIcon.Dispose();
						item.SubItems.Add(path);
						listView1.Items.Add(item);
					}
				}
				catch (Exception e)
				{
				}
			}
			fileRead.Close();
			string[] str = file.Split('\\');
			// The name box shows the playlist's own file name, extension included.
			textBox1.Text = str[str.Length-1];

		}//end of fillTableFromM3U()

		/// <summary>
		/// Same parsing as FillTableFromM3U, but the reader uses UTF-16 little-endian without a
		/// byte-order mark, the encoding CreateM3u writes for type 2.
		/// </summary>
		private void FillTableFromPDL(string file)
		{
			Encoding enc = new UnicodeEncoding(false,false);
			fileRead= new StreamReader(new FileStream( file, FileMode.Open, FileAccess.Read),enc);
			string strLine;
			while(fileRead.Peek() >=0)
			{
				try
				{
					strLine =fileRead.ReadLine();
					if (strLine.IndexOf("#",0,1) == -1 && strLine.IndexOf(" ",0,1) == -1)
					{
						string[] enumStr = strLine.Split('\\');
						string fileName = enumStr[enumStr.Length-1];
						string path = null;
						for(int i =0 ; i <enumStr.Length-1;i++)
						{
							path += enumStr[i]+"\\";
						}
						ListViewItem item = new ListViewItem(fileName);
						Icon fileIcon = CommonFunc.GetFileIcon(path+fileName);
						image.Images.Add(fileIcon);
						item.ImageIndex = index;
						index = index+1;
						fileIcon.Dispose();
						item.SubItems.Add(path);
						listView1.Items.Add(item);
					}
				}
				catch (Exception e)
				{
				}
			}
			fileRead.Close();
			string[] str = file.Split('\\');
			textBox1.Text = str[str.Length-1];
		} //end of fillTableFromPDL()

		/// <summary>
		/// The removed item's icon stays in the image list, so the other items' icon indices do not
		/// shift.
		/// </summary>
		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			ListView.SelectedIndexCollection io = listView1.SelectedIndices;
			foreach (int i in io)
			{
				ListViewItem item = listView1.Items[i];
				listView1.Items.Remove(item);
				bChange = true;
			}
		}

		private void FillTable(string file)
		{
			XmlDocument xmlDoc = new XmlDocument();
			try
			{
				xmlDoc.Load(file);
			}
			catch (Exception e)
			{
				// If the XML cannot be loaded, the list stays empty and the name box keeps its
				// default text.
				return;
			}
			XmlNode rootNode = xmlDoc.DocumentElement;
			XmlNodeList fileList;
			// Only direct ENTRY children of the root are matched, and the match is case-sensitive.
			fileList = rootNode.SelectNodes("ENTRY");
			//if location contains large letters eg.  REF
			foreach(XmlNode node in fileList)
			{
				try
				{
					XmlNode att = node.SelectSingleNode("REF");
					// The first attribute of REF is taken as the link, whatever its name. A
					// missing REF gives a null node, which throws and falls through to the
					// lower-case attempt.
					XmlAttribute attr = att.Attributes[0];
					string link = attr.Value;

					string [] links = link.Split('\\');
					string fileName = links[links.Length-1];
					string path = null;
					for(int i =0 ; i <links.Length-1;i++)
					{
						path += links[i]+"\\";
					}
					ListViewItem item = new ListViewItem(fileName);
					Icon fileIcon = CommonFunc.GetFileIcon(path+fileName);
					image.Images.Add(fileIcon);
					item.ImageIndex = index;
					index = index+1;
					fileIcon.Dispose();
					item.SubItems.Add(path);
					listView1.Items.Add(item);
				}
				catch (Exception e)
				{
					try
					{
						//if location contains small letters eg.  ref
						XmlNode att = node.SelectSingleNode("ref");
						XmlAttribute attr = att.Attributes[0];
						string link = attr.Value;
						string [] links = link.Split('\\');
						string fileName = links[links.Length-1];
						string path = null;
						for(int i =0 ; i <links.Length-1;i++)
						{
							path += links[i]+"\\";
						}
						ListViewItem item = new ListViewItem(fileName);
						Icon fileIcon = CommonFunc.GetFileIcon(path+fileName);
						image.Images.Add(fileIcon);
						item.ImageIndex = index;
						index = index+1;
						fileIcon.Dispose();
						item.SubItems.Add(path);
						listView1.Items.Add(item);
					}
					catch (Exception e1)
					{
						
					}
				}
			}// end of all songs in playlist
			string[] str = file.Split('\\');
			textBox1.Text = str[str.Length-1];
		}//end of fillTable()

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			// Close raises the Closing handler, which may prompt to save or cancel the close.
			this.Close();
		}

		/// <summary>
		/// Disposes the main controls and then every icon image held in the list view's image list.
		/// </summary>
		private void DisposeAll()
		{
			textBox1.Dispose();
			listView1.Columns[0].Dispose();
			listView1.Columns[1].Dispose();
			listView1.Dispose();
			toolBarButton1.Dispose();
			toolBarButton2.Dispose();
			toolBarButton3.Dispose();
			toolBarButton4.Dispose();
			toolBarButton5.Dispose();
			toolBarButton6.Dispose();
			toolBar1.Dispose();
			for(int i=0; i<image.Images.Count;i++)
				image.Images[i].Dispose();
		}//end of DisposeAll()

		private void CreatePlaylist_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Set first, so only a save started here that hits a name clash can turn it false.
			bExit = true;
			if (!bSave)
			{
				// An empty list closes without a prompt.
				if (listView1.Items.Count > 0)
				{
					DialogResult res = DialogResult.No;
					// Edit mode asks only after changes. A new playlist asks whenever it has
					// items.
					if (bEdit && bChange)
					{
						res = MessageBox.Show("Save changed to the playlist before closing?","Save",
							MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					}
					if (!bEdit)
					{
						res = MessageBox.Show("Save changed to the playlist before closing?","Save",
							MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1);
					}
					// On Yes the save runs. If the name is taken, the close is cancelled and bSave
					// is cleared so a later close asks again.
					if (res == DialogResult.Yes)
					{
						this.menuItem3_Click(this,null);
						if (bExit == false)
						{
							e.Cancel = true;
							bSave = false;
							return;
						}
						// A save that went through has closed and disposed the form already.
						if (this.IsDisposed)
							return;
					}//if file user wants to save
				}//if items in list != null
			}//if not saved
			//make sure to dispose of controls
			Owner.Show();
			textBox1.Dispose();
			toolBarButton1.Dispose();
			toolBarButton2.Dispose();
			toolBarButton3.Dispose();
			toolBarButton4.Dispose();
			toolBarButton5.Dispose();
			toolBar1.Dispose();
			this.columnHeader1.Dispose();
			this.columnHeader2.Dispose();
			inputPanel1.Dispose();
		}

		/// <summary>
		/// The soft input panel is shown only while the name box has focus.
		/// </summary>
		private void textBox1_GotFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = true;
		}

		private void textBox1_LostFocus(object sender, System.EventArgs e)
		{
			inputPanel1.Enabled = false;
		}//end of textBox1_LostFocus
		
	}//end of class CreatePlaylist
}//end of namespace
