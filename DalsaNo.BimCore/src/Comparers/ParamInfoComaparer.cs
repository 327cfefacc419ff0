/*
 * Treats two ParamInfo objects as equal when their own hash codes match; two nulls are equal,
 * while hashing expects a non-null argument.
 */
using DalsaNo.BimCore.Models.Parameters;
using System.Collections.Generic;

namespace DalsaNo.BimCore.Comparers
{

  public class ParamInfoComaparer : IEqualityComparer<ParamInfo>
  {
    public bool Equals(ParamInfo x, ParamInfo y)
    {
      return x?.GetHashCode() == y?.GetHashCode();
    }

    public int GetHashCode(ParamInfo obj)
    {
      return obj.GetHashCode();
    }
  }
}
