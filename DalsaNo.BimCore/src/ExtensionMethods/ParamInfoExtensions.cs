/*
 * Extension predicates over parameter descriptors: tests based on source (instance, type,
 * family-wide) that read only ParameterSource, a visibility test that reads the Revit definition,
 * and a lookup from a built-in parameter to the Revit API enum type of its values.
 * IsVisibleInstance combines two of these tests, and GetBuiltInParameterEnumType wraps
 * IsEnumerable for callers that only want the type.
 */
using DalsaNo.BimCore.Enums;
using DalsaNo.BimCore.Models.Parameters;

namespace DalsaNo.BimCore.ExtensionMethods
{
  public static class ParamInfoExtensions
  {
    public static bool IsFamilyCommonParameter(this IParamInfo pI)
    {
      try
      {
        // True for the eight type and family sources, own or host, shared or not; null input and
        // instance, calculated or built-in sources give false.
        if (pI != null)
        {
          if (pI.Source == ParameterSource.Type
            || pI.Source == ParameterSource.TypeShared
            || pI.Source == ParameterSource.Family
            || pI.Source == ParameterSource.FamilyShared
            || pI.Source == ParameterSource.HostType
            || pI.Source == ParameterSource.HostTypeShared
            || pI.Source == ParameterSource.HostFamily
            || pI.Source == ParameterSource.HostFamilyShared)
            return true;
        }
      }
      catch { }

      return false;
    }


    /// <summary>
    /// Tests whether specified built in parameter uses an enumerable type
    /// </summary>
    /// <param name="bip"></param>
    /// <param name="enumType"></param>
    /// <returns></returns>
    public static bool IsEnumerable(this Autodesk.Revit.DB.BuiltInParameter bip, out System.Type enumType)
    {
      // Starts null, so a value with no case gives a null type and false.
      enumType = null;

      // Each case maps one raw BuiltInParameter value to the Revit enum type of its values; twelve
      // values are listed, and any other falls through with enumType still null.
      switch (bip)
      {
        case (Autodesk.Revit.DB.BuiltInParameter)(-1001006):
        {
          enumType = typeof(Autodesk.Revit.DB.WallFunction);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1152361):
        {
          enumType = typeof(Autodesk.Revit.DB.Structure.YZJustificationOption);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1152362):
        {
          enumType = typeof(Autodesk.Revit.DB.Structure.YJustification);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1152364):
        {
          enumType = typeof(Autodesk.Revit.DB.Structure.ZJustification);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1005163):
        {
          enumType = typeof(Autodesk.Revit.DB.ViewDiscipline);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1001503):
        {
          enumType = typeof(Autodesk.Revit.DB.StickSymbolLocation);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1001381):
        {
          enumType = typeof(Autodesk.Revit.DB.Structure.StructuralInstanceUsage);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1001119):
        {
          enumType = typeof(Autodesk.Revit.DB.Structure.StructuralWallUsage);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1001122):
        {
          enumType = typeof(Autodesk.Revit.DB.WallLocationLine);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1017002):
        {
          enumType = typeof(Autodesk.Revit.DB.Structure.RebarStyle);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1114106):
        {
          enumType = typeof(Autodesk.Revit.DB.Fabrication.FabricationPartJustification);
          break;
        }
        case (Autodesk.Revit.DB.BuiltInParameter)(-1114105):
        {
          enumType = typeof(Autodesk.Revit.DB.Architecture.StairsNumberSystemReferenceOption);
          break;
        }
      }

      return enumType != null;
    }

    /// <summary>
    /// Gets System.Type of built in parameter or null
    /// </summary>
    /// <param name="bip"></param>
    /// <returns></returns>
    public static System.Type GetBuiltInParameterEnumType(this Autodesk.Revit.DB.BuiltInParameter bip)
    {
      // The bool result is discarded; the out value alone carries the answer, null when there is
      // no mapping.
      bip.IsEnumerable(out var type);
      return type;
    }

    /// <summary>
    /// Gets whether the parameter's source is instance
    /// Note: Rebar parameters are by default instances
    /// </summary>
    /// <returns></returns>
    public static bool IsInstance(this ParamInfo pi)
    {
      // Only the four own-instance sources count; HostInstance, BuiltInInstance and
      // ElementInstance give false.
      return pi.Source == ParameterSource.CalculatedInstance
      || pi.Source == ParameterSource.CalculatedInstanceShared
      || pi.Source == ParameterSource.Instance
      || pi.Source == ParameterSource.InstanceShared;
    }

    public static bool IsVisible(this ParamInfo pi)
    {
      try
      {
        // Only an InternalDefinition carries Visible; a null P or any other kind of definition
        // counts as visible.
        return (pi.P?.Definition as Autodesk.Revit.DB.InternalDefinition)?.Visible ?? true;
      }
      catch (System.Exception)
      {
        // ignored because SharedParameterElement can throw an exception when the shared param id is deleted but Instance params can still have guids!
      }

      // Reached only when reading the definition threw, so a failure also counts as visible.
      return true;
    }

    public static bool IsType(this ParamInfo pi)
    {
      // Narrower than IsFamilyCommonParameter: family, host and calculated type sources give false
      // here.
      return pi.Source == ParameterSource.Type || pi.Source == ParameterSource.TypeShared;
    }

    public static bool IsVisibleInstance(this ParamInfo pi)
    {
      // && skips IsVisible for sources that are not instances, so their definitions are never
      // read.
      return pi.IsInstance() && pi.IsVisible();
    }
  }
}
