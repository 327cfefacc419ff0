using System;

namespace DalsaNo.SmartBrowser.Models
{
    /// <summary>Where a library keeps its family files: on a disk or behind web addresses.</summary>
    public enum LibraryStorageType
    {
        Local,
        Web
    }

    [Flags]
    public enum LibraryStatus
    {
        None = 0,
        /// <summary>Synchronize without messages or report.</summary>
        SilentMode = 1
    }
}
