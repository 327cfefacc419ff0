/*
 * Holds the outcome of renumbering one family: the family model, one result per type and a
 * message. IsValid is true only when the type list exists and every entry succeeded; an empty list
 * counts as valid.
 */
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using System.Collections.Generic;
using System.Linq;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering
{
    public class FamilyNumberingResult
    {
        public oFamily Family { get; set; }
        public List<TypeNumberingResult> RenumberedTypes { get; set; } = new List<TypeNumberingResult>();
        public bool IsValid()
        {
            if (RenumberedTypes == null)
                return false;
            return RenumberedTypes.All(x => x.Success);
        }
        public string RenumberingMessage { get; set; }
    }
}
