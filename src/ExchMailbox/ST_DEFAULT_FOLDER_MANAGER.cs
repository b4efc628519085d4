using System;

namespace ExchMailbox
{
    /// <summary>
    /// The default folder manager that each mailbox session keeps.
    /// </summary>
    public class ST_DEFAULT_FOLDER_MANAGER : IDisposable
    {
        public void ReleaseAllData()
        {
        }

        public void Dispose()
        {
            ReleaseAllData();
        }
    }
}
