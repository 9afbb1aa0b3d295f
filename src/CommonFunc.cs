/*
 * Gets shell icons for files through the device's coredll library and returns them as managed Icon
 * copies, freeing the native handle each time. It also gives the folder of the running assembly
 * with a trailing backslash. The playlist form calls GetFileIcon for each entry it shows and
 * GetApplicationPath to build the paths it saves to.
 */
namespace MPlayListManager
{
	using System;
	using System.Drawing;
	using System.Runtime.InteropServices;


	public class CommonFunc
	{
		const uint SHGFI_SmallIcon= 0x000000001; 
		const uint SHGFI_LargeIcon = 0x000000000;
		/// <summary>
		/// These flag values are OR-ed together into the uFlags argument of SHGetFileInfo.
		/// </summary>
		const uint SHGFI_Icon = 0x000000100;     
		const uint SHGFI_DisplayName = 0x000000200;
		const uint SHGFI_Typename = 0x000000400; 
		const uint SHGFI_SysIconIndex = 0x000004000;
		const uint SHGFI_UseFileAttributes = 0x000000010; 
	
		[DllImport("coredll.dll")]
		private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, 
			ref SHFILEINFO psfi, uint cbfileInfo, uint uFlags);

		[DllImport("coredll.dll")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		/// <summary>
		/// The layout must match the native structure, because its marshalled size is passed as
		/// cbfileInfo. The two strings are fixed-length inline buffers of 260 and 80 characters.
		/// </summary>
		private struct SHFILEINFO
		{
			public IntPtr hIcon;
			public IntPtr iIcon;
			public uint dwAttributes;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst = 260)]
			public string szDisplayName;
			[MarshalAs(UnmanagedType.ByValTStr,SizeConst = 80)]
			public string szTypeName;
		};

		public static Icon GetFileIcon(string fullFileName)
		{
			SHFILEINFO shFileInfo= new SHFILEINFO();
			
			// Asks the shell for the small icon handle in hIcon. The returned Icon is a copy, so the
			// shell's handle is destroyed here and the caller disposes the copy.
			SHGetFileInfo(fullFileName, 0, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo),
				SHGFI_Icon | SHGFI_SmallIcon);
			

			Icon icon = (Icon)Icon.FromHandle(shFileInfo.hIcon).Clone();
			DestroyIcon(shFileInfo.hIcon);
			return icon;
		
		}//end of GetFileIcon

		/// <summary>
		/// Same steps as GetFileIcon, but the small-icon flag is left out. The large flag's value
		/// is zero, so the shell returns its default large size.
		/// </summary>
		public static Icon GetLargeFileIcon(string fullFileName)
		{
			SHFILEINFO shFileInfo = new SHFILEINFO();
		
			SHGetFileInfo(fullFileName, 0, ref shFileInfo, (uint)Marshal.SizeOf(shFileInfo),
				SHGFI_Icon );

			Icon icon = (Icon)Icon.FromHandle(shFileInfo.hIcon).Clone();
			DestroyIcon(shFileInfo.hIcon);
			return icon;
		}

		public static string GetApplicationPath()
		{
			// The first module's fully qualified name is the assembly file. GetDirectoryName drops
			// the file name and keeps its folder.
			String path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName);
			// A backslash is added only when it is missing, so "\Program Files\App" becomes
			// "\Program Files\App\".
			if (path[path.Length-1] != '\\') 
				path = path + '\\';
			return path;
		}


	}//end of CommonFunc
}
