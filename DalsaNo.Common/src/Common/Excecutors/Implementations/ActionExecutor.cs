using System;
using System.Collections.Concurrent;
using Autodesk.Revit.UI;
using DalsaNo.Common.Excecutors.Interfaces;

namespace DalsaNo.Common.Excecutors.Implementations
{
    /// <summary>
    /// Runs tasks from the add-in's windows where the host's API may be called: each task is queued
    /// and the host runs the queue through an external event. Made at start, since the host creates
    /// external events only then.
    /// </summary>
    public class ActionExecutor : IExecutor<Action>, IExecutor<Action<UIApplication>>, IExternalEventHandler
    {
        private readonly ConcurrentQueue<Action<UIApplication>> _tasks = new ConcurrentQueue<Action<UIApplication>>();
        private readonly ExternalEvent _event;

        public ActionExecutor(UIControlledApplication application)
        {
            _event = ExternalEvent.Create(this);
        }

        public void Execute(Action task) => Execute(app => task());

        public void Execute(Action<UIApplication> task)
        {
            _tasks.Enqueue(task);
            _event.Raise();
        }

        void IExternalEventHandler.Execute(UIApplication app)
        {
            while (_tasks.TryDequeue(out var task))
                task(app);
        }

        public string GetName() => nameof(ActionExecutor);
    }
}
