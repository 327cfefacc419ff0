/*
 * Prism pub/sub event that carries a selection payload of type T.
 */
using DalsaNo.BimCore.Models.BimElement;

using Prism.Events;
using DalsaNo.BimCore.Models.Parameters;

namespace DalsaNo.BimCore.Events
{
  public class SelectionChangedEvent<T> : PubSubEvent<T>
  {
  }
}
