/*
 * Common contract for drive parameter caches: load from the drive, save back, download a file, and
 * query one parameter.
 */
using System.Windows.Forms;

namespace MotorDB
{
    public interface IMotorDB
    {
        bool IsLoaded { get;}
        DOWNLOAD_RESULT LoadFromDevice(NetworkModule.ICommand cmd);
        DOWNLOAD_RESULT SaveToDevice(NetworkModule.ICommand cmd);
        DOWNLOAD_RESULT DownloadFromFile(NetworkModule.ICommand cmd, string file);
        bool TryGetParameter(out int result, ushort index, NetworkModule.ICommand cmd = null, bool update = false);
    }
}
