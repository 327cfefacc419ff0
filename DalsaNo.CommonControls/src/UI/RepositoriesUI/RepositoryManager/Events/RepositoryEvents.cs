using Prism.Events;

namespace DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events
{
    /// <summary>The repository manager made this configuration the current one.</summary>
    public class RepositoryChangedEvent<T> : PubSubEvent<T> { }

    /// <summary>The user asked to save, save as or rename: the owner answers with its configuration.</summary>
    public class RepositorySaveInvokedEvent : PubSubEvent { }
    public class RepositorySaveAsInvokedEvent : PubSubEvent { }
    public class RepositoryRenameInvokedEvent : PubSubEvent { }

    /// <summary>The owner's configuration, to be saved, saved as a new one, or renamed.</summary>
    public class RepositorySaveEvent<T> : PubSubEvent<T> { }
    public class RepositorySaveAsEvent<T> : PubSubEvent<T> { }
    public class RepositoryRenameEvent<T> : PubSubEvent<T> { }
}
