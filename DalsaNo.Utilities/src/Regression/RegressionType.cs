namespace DalsaNo.Utilities.Regression
{
    /// <summary>
    /// Represents regression variants
    /// </summary>
    public enum RegressionType
    {
        /// <summary>
        /// Represents linear regression y=a+bx
        /// </summary>
        Linear = 0,

        /// <summary>
        /// Represents logarithmic regression y=a+b*ln(x)
        /// </summary>
        Logarithmic,

        /// <summary>
        /// Represents power regression y=a*x^b
        /// </summary>
        Power
    }
}
