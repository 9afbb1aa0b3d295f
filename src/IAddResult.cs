/*
 * A callback through which a chosen file's name and folder are handed to a playlist form.
 */
namespace MPlayListManager
{
	public interface IAddResult
	{
		void AddResult(string fileName, string path);
	}
}
