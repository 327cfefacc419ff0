using System;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.CommonControls.UI.ReportService;
using DalsaNo.ElementExtentions;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.Interfaces;

namespace DalsaNo.SmartBrowser.DAL.LibraryReaders.RfaFilesReader
{
    /// <summary>
    /// Base of the readers that fill a library from its family files. While a reader runs, the
    /// host's dialogs are dismissed, so that opening many files needs no answers.
    /// </summary>
    public abstract class RfaFamilyReader : IDisposable
    {
        protected readonly DocumentContainer _docH;
        protected readonly IMessageDialogService _messageService;
        protected readonly IProgressDialogService _progressService;
        protected readonly IFamiliesXmlLibraryRepositoryFactory _repositoryFactory;
        protected readonly LibraryManager _libraryManager;
        protected readonly IReportService _reportService;

        /// <summary>The index of the entry after which the library is saved next, and the step to the one after.</summary>
        protected int _whenToSerialize;
        protected int _addToWhenToSerialize;

        private bool _handlersAssigned;

        protected RfaFamilyReader(DocumentContainer docH, IMessageDialogService messageService, IProgressDialogService progressService,
            IFamiliesXmlLibraryRepositoryFactory repositoryFactory, LibraryManager libraryManager, IReportService reportService = null)
        {
            _docH = docH;
            _messageService = messageService;
            _progressService = progressService;
            _repositoryFactory = repositoryFactory;
            _libraryManager = libraryManager;
            _reportService = reportService;
        }

        public abstract RfaReaderResult Provide(RfaReaderArgs args);

        protected void AssignHandlers()
        {
            if (_handlersAssigned || _docH?.UiApp == null)
                return;
            _docH.UiApp.DialogBoxShowing += OnDialogBoxShowing;
            _handlersAssigned = true;
        }

        /// <summary>A library is saved about every tenth of the way, and at least every 10 entries.</summary>
        protected void CorrectWhenToSerialize(int count, LibraryLocation libLocation)
        {
            _addToWhenToSerialize = Math.Max(1, Math.Min(10, count / 10));
            _whenToSerialize = _addToWhenToSerialize - 1;
        }

        private static void OnDialogBoxShowing(object sender, DialogBoxShowingEventArgs e) => e.OverrideResult((int)TaskDialogResult.Ok);

        public void Dispose()
        {
            if (!_handlersAssigned)
                return;
            _docH.UiApp.DialogBoxShowing -= OnDialogBoxShowing;
            _handlersAssigned = false;
        }
    }
}
