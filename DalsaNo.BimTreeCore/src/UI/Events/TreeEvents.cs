/*
 * Prism event types with no members of their own. Each class is a separate subscription channel,
 * and only TreeNodeAfterCheckedEvent carries no payload.
 */
using Prism.Events;

namespace DalsaNo.BimTreeCore.UI.Events
{
    public class DataGridSelectionChangedEvent<T> : PubSubEvent<T>
    {
        
    }
    public class TreeNodeSelectedEvent<T> : PubSubEvent<T>
    {

    }
    public class TreeNodeExpandedEvent<T> : PubSubEvent<T>
    {

    }
    public class TreeNodeCheckedEvent<T> : PubSubEvent<T>
    {

    }
    public class TreeNodeAfterCheckedEvent : PubSubEvent
    {

    }
    
    public class SelectedParametersChanged<T> : PubSubEvent<T>
    {

    }
}
