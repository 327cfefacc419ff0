using System.Linq;

namespace DalsaNo.Utilities.XMLUtils
{
    /// <summary>
    /// Result of costs reading from XML file
    /// </summary>
    public enum ReadResult
    {
        /// <summary>
        /// Read from XML file succeeded
        /// </summary>
        Success,

        /// <summary>
        /// Read from XML file failed
        /// </summary>
        Failed
    }
}
