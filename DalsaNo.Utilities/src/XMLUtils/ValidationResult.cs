namespace DalsaNo.Utilities.XMLUtils
{
    /// <summary>
    /// Validation reasult for costlist XML file
    /// </summary>
    public enum ValidationResult
    {
        /// <summary>
        /// Validation of XML file was successful
        /// </summary>
        Success,

        /// <summary>
        /// Validation of XML file failed
        /// </summary>
        Failed
    }
}
