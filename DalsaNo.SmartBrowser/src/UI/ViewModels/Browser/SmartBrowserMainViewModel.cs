using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.Common.Excecutors.Interfaces;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.CommonControls.UI.ReportService;
using DalsaNo.ElementExtentions;
using DalsaNo.SmartBrowser.BusinessLogic.FamilyLoadManagers;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.DAL.FamilyManagers;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.Repositories;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.RfaFilesReader;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.Utilities.AppDomainUtils;
using DalsaNo.Wpf.Extensions.Base;

namespace DalsaNo.SmartBrowser.UI.ViewModels.Browser
{
    /// <summary>
    /// The browser pane: the current library's families, loaded into the active project, or opened,
    /// and the library synchronized, where the host's API may be called (through the executor).
    /// </summary>
    public class SmartBrowserMainViewModel : ViewModelBase
    {
        private readonly IExecutor<Action<UIApplication>> _executor;
        private readonly IMessageDialogService _messenger;
        private List<oFamily> _families = new List<oFamily>();
        private oFamily _selectedFamily;

        public SmartBrowserMainViewModel(SmartBrowserType version, IExecutor<Action<UIApplication>> executor, IMessageDialogService messenger)
        {
            Version = version;
            _executor = executor;
            _messenger = messenger;
            LoadFamilyCommand = new RelayCommandWithRS(_ => Run(m => m.Load(SelectedFamily)), _ => SelectedFamily != null);
            LoadTypesCommand = new RelayCommandWithRS(types => Run(m => m.LoadTypes(SelectedFamily, ((IList)types).Cast<oType>().ToList())),
                types => SelectedFamily != null && types is IList list && list.Count > 0);
            OpenFamilyCommand = new RelayCommandWithRS(_ => Run(m => m.Open(SelectedFamily)), _ => SelectedFamily != null && !SelectedFamily.SystemFamily);
            RefreshCommand = new RelayCommand(_ => Refresh());
            SynchronizeCommand = new RelayCommand(_ => Synchronize());
        }

        public SmartBrowserType Version { get; }

        public List<oFamily> Families
        {
            get { return _families; }
            private set { SetProperty(ref _families, value); }
        }

        public oFamily SelectedFamily
        {
            get { return _selectedFamily; }
            set { SetProperty(ref _selectedFamily, value); }
        }

        public ICommand LoadFamilyCommand { get; }
        /// <summary>Loads the selected types (the command's parameter) of the selected family.</summary>
        public ICommand LoadTypesCommand { get; }
        public ICommand OpenFamilyCommand { get; }
        public ICommand RefreshCommand { get; }
        public ICommand SynchronizeCommand { get; }

        public override void ViewLoaded() => Refresh();

        /// <summary>Reads the families of the current library (none when there is no library).</summary>
        public void Refresh()
        {
            Families = new FamiliesXmlLibraryRepository(ConfigAppDomain.GetComponentLibaryPath()).Load()?.Family ?? new List<oFamily>();
        }

        /// <summary>
        /// Brings the current library in line with the family files in its folder, where its previews
        /// are kept too, then reads it again.
        /// </summary>
        public void Synchronize()
        {
            string library = ConfigAppDomain.GetComponentLibaryPath();
            string folder = Path.GetDirectoryName(library);
            _executor.Execute(app =>
            {
                new RfaFamilySynchronizer(new DocumentContainer(app), _messenger, new ProgressDialogService(), new FamiliesXmlLibraryRepositoryFactory(),
                    new LibraryManager(), new ReportService()).Provide(new RfaReaderArgs
                {
                    LibLocation = new LibraryLocation { LibraryFile = library, FamiliesLocations = { folder }, ExtraFilesLocations = { folder } },
                    Config = new LibraryConfig(),
                    FamiliesDir = folder,
                    ExtraFilesDirectory = folder,
                    XmlInfo = new FamiliesXmlLibraryRepository(library).Load()?.XmlInformation
                });
                Refresh();
            });
        }

        /// <summary>A whole family loaded is offered for placement with its first type.</summary>
        private void Run(Action<IFamilyManager> load)
        {
            _executor.Execute(app => load(new FamilyModelManager(new DocumentContainer(app), _messenger, (uiDoc, family) =>
            {
                var symbol = family.GetFamilySymbolIds().Select(family.Document.GetElement).OfType<FamilySymbol>().FirstOrDefault();
                if (symbol != null)
                    uiDoc.PostRequestForElementTypePlacement(symbol);
            })));
        }
    }
}
