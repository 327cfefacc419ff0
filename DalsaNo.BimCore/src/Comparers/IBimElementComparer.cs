/*
 * Compares BIM elements by UID alone; two nulls are equal, and a null element hashes like UID
 * "-1".
 */
using DalsaNo.BimCore.Models.BimElement;
using System.Collections.Generic;

namespace DalsaNo.BimCore.Comparers
{
  public class IBimElementComparer : IEqualityComparer<IBimElement>
  {
    public bool Equals(IBimElement x, IBimElement y)
    {
      return x?.UID == y?.UID;
    }

    public int GetHashCode(IBimElement obj)
    {
      return (obj?.UID ?? "-1").GetHashCode();
    }
  }
}
