namespace DalsaNo.BimCore.Enums
{

  /// <summary>
  /// Represents the source of parameter for families.
  /// Possible sources, not counting the possibility that the parameter can come from Revit itself:
  /// • Instance – belongs strictly to the instance of family(instance parameter of the family)
  /// • Instance Shared - the same as Instance, but its value can be also adjusted using the shared params 
  /// • Type – same as instance, but value can be set for each type of family in project (type parameter of the family)
  /// • Type Shared - the same as Type, but its value can be also adjusted using the shared params 
  /// • Family – can be set once for each family in project
  /// • Family Shared – the same as Family, but its value is also adjustable using the shared parameters 
  /// • Host Instance - instance parameter of the parent family (it is host for this family)
  /// • Host Instance Shared – the same as Host Instance, but its value is also adjustable using the shared parameters 
  /// • Host Type – type parameter of the parent element (host) 
  /// • Host Type Shared – the same as Host Type, but its value is also adjustable using the shared parameters 
  /// • Host Family – Family parameter of the parent element (host)
  /// • Host Family Shared – the same as Host Family, but its value is also adjustable using the shared parameters
  /// • Calculated – a new type of parameter, most similar to Host Parameter as they take values from the host of the family
  /// 
  /// </summary>
  public enum ParameterSource
  {
    /// <summary>
    /// Default value zero, used when no source is known.
    /// </summary>
    NotDefined,
    /// <summary>
    /// Calculated members come before the plain sources; the extension methods switch on names, not
    /// on these values.
    /// </summary>
    Calculated,
    CalculatedInstance,
    CalculatedType,
    CalculatedFamily,
    CalculatedInstanceShared,
    CalculatedTypeShared,
    CalculatedFamilyShared,


    /// <summary>
    /// Each plain source is followed by its shared variant; IsShared and CorrespondsToElementSource
    /// pair members by name.
    /// </summary>
    Instance,
    InstanceShared,
    Type,
    TypeShared,
    Family,
    FamilyShared,

    HostInstance,
    HostInstanceShared,
    HostType,
    HostTypeShared,
    HostFamily,
    HostFamilyShared,

    /// <summary>
    /// Built-in parameters of the host, of the element's type or instance, and an instance's own
    /// value read from the element.
    /// </summary>
    BuiltInInstance,
    BuiltInType,
    ElementInstance,
  }

  /// <summary>
  /// Grouping of parameters as common or selected by the user.
  /// </summary>
  public enum ParameterCustomGroup
  {
    Common,
    SelectedParameters,
  }

}
