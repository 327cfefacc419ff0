using DalsaNo.Common.ValueProviders.Interfaces;
using DalsaNo.ElementExtentions;

namespace DalsaNo.BimCore.Data
{
    /// <summary>Gives the elements and categories a window starts with; null when the user cancels.</summary>
    public interface IInitialManageBimDataProvider : IValueProvider<DocumentContainer, ElementsAndCategories>
    {
    }
}
