/*
 * Maps a file name to a full local file path.
 */
namespace X_ArabicMusnad
{
    public interface IFileHelper
    {
        string GetLocalFilePath(string filename);
    }
}
