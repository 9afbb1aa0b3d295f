/*
 * A callback through which a playlist editor reports a newly saved playlist's file name and
 * folder.
 */
namespace MPlayListManager
{
	public interface IAddMainForm
	{
		void AddMainForm(string fileName,string path);
	}
}
