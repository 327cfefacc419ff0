namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>One part of a mark: the value of its parameter.</summary>
    public class NumberingPart<T>
    {
        public T Parameter { get; set; }
    }
}
