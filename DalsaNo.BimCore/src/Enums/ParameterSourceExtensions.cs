/*
 * Classifies ParameterSource values and turns them into display captions. IsShared, IsCustom and
 * CorrespondsToElementSource are plain comparisons or switches over the enum, so callers can group
 * or match sources without repeating member lists. GetDescription asks Ac.Mui.Localization for a
 * caption by key, passing an English caption as the second argument. NotDefined and the built-in
 * and element sources (BuiltInInstance, BuiltInType, ElementInstance) fall outside every shared,
 * calculated and captioned case, so they count as not shared and not calculated, and show as
 * Unknown. A new enum member has to be added to each method by hand.
 */
using Ac;

using System;
using System.Text;

namespace DalsaNo.BimCore.Enums
{
  public static class ParameterSourceExtensions
  {
    public static bool IsShared(this ParameterSource source)
    {
      // True for the nine *Shared members across the instance, type, family, host and calculated
      // groups; plain Calculated is not shared.
      return source == ParameterSource.TypeShared ||
             source == ParameterSource.InstanceShared ||
      source == ParameterSource.HostTypeShared ||
     source == ParameterSource.HostFamilyShared ||
     source == ParameterSource.HostInstanceShared ||
      source == ParameterSource.FamilyShared ||
     source == ParameterSource.CalculatedInstanceShared ||
     source == ParameterSource.CalculatedTypeShared ||
     source == ParameterSource.CalculatedFamilyShared;
    }


    /// <summary>
    /// Returns true when parameter is Calculated
    /// </summary>
    /// <param name="source"></param>
    /// <returns></returns>
    public static bool IsCustom(this ParameterSource source)
    {
      bool isCustom = false;

      // isCustom starts false, so every member not listed among the calculated cases, including
      // the built-in sources that reach default, returns false.
      switch (source)
      {
        case ParameterSource.Calculated:
        case ParameterSource.CalculatedInstance:
        case ParameterSource.CalculatedType:
        case ParameterSource.CalculatedFamily:
        case ParameterSource.CalculatedInstanceShared:
        case ParameterSource.CalculatedTypeShared:
        case ParameterSource.CalculatedFamilyShared:
          // Plain Calculated and all six Calculated* variants count as custom; for example
          // CalculatedTypeShared gives true while TypeShared gives false.
          isCustom = true;
          break;
        case ParameterSource.NotDefined:
        case ParameterSource.Instance:
        case ParameterSource.InstanceShared:
        case ParameterSource.Type:
        case ParameterSource.TypeShared:
        case ParameterSource.Family:
        case ParameterSource.FamilyShared:
        case ParameterSource.HostInstance:
        case ParameterSource.HostInstanceShared:
        case ParameterSource.HostType:
        case ParameterSource.HostTypeShared:
        case ParameterSource.HostFamily:
        case ParameterSource.HostFamilyShared:
        default:
          break;
      }

      return isCustom;
    }

    /// <summary>
    /// Returns true when parameter is calculated corresponding to another source element
    /// </summary>
    /// <param name="calculated"></param>
    /// <param name="other"></param>
    /// <returns></returns>
    public static bool CorrespondsToElementSource(this ParameterSource calculated, ParameterSource other)
    {
      // Only the six typed Calculated* members have a counterpart, and the match is exact:
      // CalculatedType pairs with Type but not with TypeShared or HostType.
      switch (calculated)
      {
        case ParameterSource.CalculatedInstance:
        return other == ParameterSource.Instance;
        case ParameterSource.CalculatedType:
        return other == ParameterSource.Type;
        case ParameterSource.CalculatedFamily:
        return other == ParameterSource.Family;
        case ParameterSource.CalculatedInstanceShared:
        return other == ParameterSource.InstanceShared;
        case ParameterSource.CalculatedTypeShared:
        return other == ParameterSource.TypeShared;
        case ParameterSource.CalculatedFamilyShared:
        return other == ParameterSource.FamilyShared;
      }

      // Plain Calculated, NotDefined and every non-calculated source fall through to false,
      // whatever other is.
      return false;
    }

    public static string GetDescription(this ParameterSource source)
    {
      // Each case asks for a localized caption under its own key; calculated variants use the
      // element caption plus a trailing asterisk, so CalculatedFamily shows as Family*.
      switch (source)
      {
        case ParameterSource.Instance:
          return Ac.Mui.Localization.GetString("globalCaptionInstance", "Instance");
        case ParameterSource.InstanceShared:
          return Ac.Mui.Localization.GetString("globalCaptionInstanceShared", "Instance Shared");
        case ParameterSource.Type:
          return Ac.Mui.Localization.GetString("globalCaptionType", "Type");
        case ParameterSource.TypeShared:
          return Ac.Mui.Localization.GetString("globalCaptionTypeShared", "Type Shared");
        case ParameterSource.Family:
          return Ac.Mui.Localization.GetString("globalCaptionFamily", "Family");
        case ParameterSource.FamilyShared:
          return Ac.Mui.Localization.GetString("globalCaptionFamilyShared", "Family Shared");
        case ParameterSource.HostInstance:
          return Ac.Mui.Localization.GetString("globalCaptionHostInstance", "Host Instance");
        case ParameterSource.HostInstanceShared:
          return Ac.Mui.Localization.GetString("globalCaptionHostInstanceShared", "Host Instance Shared");
        case ParameterSource.HostType:
          return Ac.Mui.Localization.GetString("globalCaptionHostType", "Host Type");
        case ParameterSource.HostTypeShared:
          return Ac.Mui.Localization.GetString("globalCaptionHostTypeShared", "Host Type Shared");
        case ParameterSource.HostFamily:
          return Ac.Mui.Localization.GetString("globalCaptionHostFamily", "Host Family");
        case ParameterSource.HostFamilyShared:
          return Ac.Mui.Localization.GetString("globalCaptionHostFamilyShared", "Host Family Shared");
        case ParameterSource.Calculated:
          return Ac.Mui.Localization.GetString("globalCaptionCalculated", "Calculated");
        case ParameterSource.CalculatedInstance:
          return Ac.Mui.Localization.GetString("globalCaptionCalculatedInstance", "Instance*");
        case ParameterSource.CalculatedInstanceShared:
          return Ac.Mui.Localization.GetString("globalCaptionCalculatedInstanceShared", "Instance Shared*");
        case ParameterSource.CalculatedType:
          return Ac.Mui.Localization.GetString("globalCaptionCalculatedType", "Type*");
        case ParameterSource.CalculatedTypeShared:
          return Ac.Mui.Localization.GetString("globalCaptionCalculatedTypeShared", "Type Shared*");
        case ParameterSource.CalculatedFamily:
          return Ac.Mui.Localization.GetString("globalCaptionCalculatedFamily", "Family*");
        case ParameterSource.CalculatedFamilyShared:
          return Ac.Mui.Localization.GetString("globalCaptionCalculatedFamilyShared", "Family Shared*");
        // NotDefined, BuiltInInstance, BuiltInType and ElementInstance have no case and all show
        // as Unknown.
        default:
          return Ac.Mui.Localization.GetString("globalCaptionUnknown", "Unknown");
      }
    }
  }
}
