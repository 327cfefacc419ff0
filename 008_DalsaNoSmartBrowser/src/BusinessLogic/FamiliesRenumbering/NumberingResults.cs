using System.Collections.Generic;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    /// <summary>An element and the number calculated for it.</summary>
    public class ElementAndCalculatedNumber<T>
    {
        public T Element { get; set; }
        public string Number { get; set; }
    }

    /// <summary>The numbers a renumbering calculated.</summary>
    public class ElementRenumbererResult<T>
    {
        public List<T> Results { get; set; } = new List<T>();
    }

    /// <summary>Whether a type's mark was written.</summary>
    public class TypeNumberingResult
    {
        public bool Success { get; set; }
    }

    /// <summary>The marks written, per family.</summary>
    public class NumberingResult
    {
        public List<FamilyNumberingResult> Families { get; set; } = new List<FamilyNumberingResult>();
    }
}
