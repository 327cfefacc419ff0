namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>An element and the number calculated for it.</summary>
    public class ElementAndCalculatedNumber<T>
    {
    }

    /// <summary>The numbers a renumbering calculated.</summary>
    public class ElementRenumbererResult<T>
    {
    }

    /// <summary>Whether a type's mark was written.</summary>
    public class TypeNumberingResult
    {
        public bool Success { get; set; }
    }

    /// <summary>The marks written, per family.</summary>
    public class NumberingResult
    {
    }
}
