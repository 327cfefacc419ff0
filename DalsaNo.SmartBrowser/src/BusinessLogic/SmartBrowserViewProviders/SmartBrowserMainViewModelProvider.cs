using System;
using Autodesk.Revit.UI;
using DalsaNo.Common.Excecutors.Interfaces;
using DalsaNo.CommonControls.UI.DialogService.RevitTaskDialog;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.UI.ViewModels.Browser;
using Prism.Events;

namespace DalsaNo.SmartBrowser.BusinessLogic.SmartBrowserViewProviders
{
    /// <summary>Makes the browser pane's view model for the edition.</summary>
    public class SmartBrowserMainViewModelProvider
    {
        private readonly SmartBrowserType _version;
        private readonly IExecutor<Action<UIApplication>> _executor;

        public SmartBrowserMainViewModelProvider(SmartBrowserType version, IExecutor<Action<UIApplication>> executor, IEventAggregator eventAggregator)
        {
            _version = version;
            _executor = executor;
        }

        public SmartBrowserMainViewModel Provide() => new SmartBrowserMainViewModel(_version, _executor, new Dialog());
    }
}
