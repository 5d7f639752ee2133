/*
 * Deletes the .lock files in one subfolder of the data folder whose entire text equals a given
 * session ID, leaving other sessions' locks alone.
 */
using System.IO;

namespace M4
{
    public class LockAdapter
    {
        private readonly string _folderName;

        public LockAdapter(string folderName) => _folderName = folderName;

        public bool TryClearSessionLocks(string sessionID)
        {
            var folder = Path.Combine(M4App.DataFolder, _folderName);
            try
            {
                if (Directory.Exists(folder))
                    foreach (var file in Directory.GetFiles(folder, "*.lock"))
                        if (File.ReadAllText(file) == sessionID)
                            File.Delete(file);
                return true;
            }
            catch (IOException)
            {
                // An I/O failure partway through reports false, and locks already deleted stay
                // deleted.
                return false;
            }
        }
    }
}
