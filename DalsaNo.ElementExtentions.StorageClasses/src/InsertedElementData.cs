/*
 * Records pairs of a Revit element and an element inserted for it, and removes a pair by the
 * inserted element's unique id.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace DalsaNo.ElementExtentions.StorageClasses
{
    public class InsertedElementData
    {
        public List<InsertedElementDataItem> Items;
        public InsertedElementData()
        {
            Items = new List<InsertedElementDataItem>();
        }
        public InsertedElementDataItem AddItem(Element RelatedElement, Element InsertedElement)
        {
            InsertedElementDataItem item = new InsertedElementDataItem();
            item.RelatedElement = RelatedElement;
            item.InsertedElement = InsertedElement;
            // Uses the other overload, which recreates Items if it was set to null.
            AddItem(item);
            return item;
        }
        public void AddItem(InsertedElementDataItem item)
        {
            if (Items == null)
            {
                Items = new List<InsertedElementDataItem>();
            }
            Items.Add(item);
        }
        public void Delete(Element Inserted)
        {
            if(Items != null)
            {
                foreach (var item in this.Items)
                {
                    // Compares UniqueId, so another Element object for the same model element
                    // still matches.
                    if(item.InsertedElement.UniqueId == Inserted.UniqueId)
                    {
                        Items.Remove(item);
                        // Returning at once stops the foreach before it resumes over the changed
                        // list, which would throw; only the first match is removed.
                        return;
                    }
                }
            }
        }
    }
}
