// Stand-in for the host's API (Autodesk.Revit.UI): an event an add-in raises to run its handler
// where the host's API may be called. The stand-in host is idle at once, so Raise runs the handler
// on the running application before it returns.
namespace Autodesk.Revit.UI
{
    public enum ExternalEventRequest { Accepted, Pending, Denied, TimedOut }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    public class ExternalEvent
    {
        private readonly IExternalEventHandler _handler;

        private ExternalEvent(IExternalEventHandler handler) { _handler = handler; }

        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);

        public ExternalEventRequest Raise()
        {
            if (UIApplication.Running == null)
                return ExternalEventRequest.Denied;
            _handler.Execute(UIApplication.Running);
            return ExternalEventRequest.Accepted;
        }
    }
}
