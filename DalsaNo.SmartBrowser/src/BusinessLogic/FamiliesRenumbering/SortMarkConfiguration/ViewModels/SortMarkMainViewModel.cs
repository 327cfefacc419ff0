/*
 * Edits a sort-mark configuration for one category. The constructor stores the document,
 * repository, category, mark parameter, candidate parameter lists, mark-parameter provider and
 * type filters, creates the commands and subscribes to repository events. Each
 * RepositoryChangedEvent passes a configuration to BindActiveConfig, which rebuilds the grouping,
 * numbering, sorting and sort-mark selectors and the three-slot filter view model from it. Save,
 * save-as and rename requests are answered by writing the UI state back into that same
 * configuration object and publishing it on the matching typed event. ViewLoaded awaits
 * Repository.Init under a busy status. OK saves and closes the view with true, and Cancel closes
 * it with false.
 */
using DalsaNo.CommonControls.DTO;
using DalsaNo.CommonControls.Filtering.Implementations.Persistance;
using DalsaNo.CommonControls.UI;
using DalsaNo.CommonControls.UI.GetValueViews;
using DalsaNo.CommonControls.UI.ItemsSelection;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.Events;
using DalsaNo.CommonControls.UI.RepositoriesUI.RepositoryManager.ViewModels;
using DalsaNo.Common.Filtering.Interfaces;
using DalsaNo.Common.Model;
using DalsaNo.ElementExtentions;
using DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Models;
using DalsaNo.SmartBrowser.DAL.LibraryReaders.LibraryControllers;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.Utilities;
using DalsaNo.Wpf.Extensions.Base;
using Prism.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.ViewModels
{
    /// <summary>
    /// _uiErrors, SetProperty, CloseView and the overridden ViewLoaded are used here but not
    /// declared here; they come from ViewModelBaseWithUIValidation.
    /// </summary>
    public class SortMarkMainViewModel : ViewModelBaseWithUIValidation
    {
        #region fields

        /// <summary>
        /// Set to Busy for the duration of ViewLoaded and back to None afterwards.
        /// </summary>
        UiState _uiStatus;
        private DocumentContainer _docH;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Holds the configuration from the last bind. GetCurrentSBSortMarkConfiguration mutates
        /// and returns this same instance, so every published save, save-as or rename carries the
        /// one shared object.
        /// </summary>
        private SBSortMarkConfiguration _currentConfig;

        private List<DisplayModel<ParameterData>> _sortMarkTextParameters;
        /// <summary>
        /// Candidate parameters for the grouping, numbering and sorting selectors. Each selector
        /// gets its own ToList copy. The same list is also searched to restore ValueGetterSetter on
        /// loaded parameters.
        /// </summary>
        private List<DisplayModel<ParameterData>> _availableParameters;
        /// <summary>
        /// Candidate parts for the sort-mark selector, copied with ToList on each bind.
        /// </summary>
        private List<DisplayModel<NumberingPart<ParameterData>>> _sortMarkAvailableParameters;
        private RepositoryManager<SBSortMarkConfiguration> _repository;
        private DisplayModel<ParameterData> _markParameter;
        private ListSortDirection _sortDirection;
        private DisplayModel<CategoryNameAndId> _category;
        private ListViewItemSelectionViewModel<ParameterData> _groupingSelectionVm;
        private ListViewItemSelectionViewModel<ParameterData> _numberingSelectionVm;
        private ListViewItemSelectionViewModel<ParameterData> _sortingSelectionVm;
        private ListViewItemSelectionViewModel<NumberingPart<ParameterData>> _sortMarkSelectionVM;
        /// <summary>
        /// Called by ChangeMarkParameterCommand. It may be null; the call site uses ?. so a null
        /// provider leaves the mark parameter unchanged.
        /// </summary>
        private ISimpleListSelectionProvider<ParameterData> _sortMarkParameterProvider;
        private FilteringBy3ViewModel<oType, ParameterData, object> _filteringVm;
        /// <summary>
        /// A new FilteringBy3ViewModel is constructed from these filters on every bind.
        /// </summary>
        private List<IFilterBy<oType, ParameterData, object>> _availableTypeFilters;

        #endregion

        #region properties

        /// <summary>
        /// Ui Status
        /// </summary>
        public UiState UiStatus
        {
            get { return _uiStatus; }
            set { SetProperty(ref _uiStatus, value); }
        }
        public DocumentContainer DocH
        {
            get { return _docH; }
            set { SetProperty(ref _docH, value); }
        }
        public SBSortMarkConfiguration CurrentConfig
        {
            get { return _currentConfig; }
            // Assigns without raising a change notification, unlike most other properties here.
            set { _currentConfig = value; }
        }
        public RepositoryManager<SBSortMarkConfiguration> Repository
        {
            get { return _repository; }
            set { SetProperty(ref _repository, value); }
        }
        public DisplayModel<ParameterData> MarkParameter
        {
            get { return _markParameter; }
            set { SetProperty(ref _markParameter, value); }
        }
        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
            set { SetProperty(ref _sortDirection, value); }
        }
        public DisplayModel<CategoryNameAndId> Category
        {
            get { return _category; }
            set { SetProperty(ref _category, value); }
        }

        #region commands
        public ICommand ChangeMarkParameterCommand { get; private set; }
        public ICommand OkCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        #endregion commands

        public ListViewItemSelectionViewModel<ParameterData> GroupingSelectionVM
        {
            get { return _groupingSelectionVm; }
            set { SetProperty(ref _groupingSelectionVm, value); }
        }
        public ListViewItemSelectionViewModel<ParameterData> NumberingSelectionVM
        {
            get { return _numberingSelectionVm; }
            set { SetProperty(ref _numberingSelectionVm, value); }
        }
        public ListViewItemSelectionViewModel<ParameterData> SortingSelectionVM
        {
            get { return _sortingSelectionVm; }
            set { SetProperty(ref _sortingSelectionVm, value); }
        }
        public ListViewItemSelectionViewModel<NumberingPart<ParameterData>> SortMarkSelectionVM
        {
            get { return _sortMarkSelectionVM; }
            set { SetProperty(ref _sortMarkSelectionVM, value); }
        }
        public FilteringBy3ViewModel<oType, ParameterData, object> FilteringVM
        {
            get { return _filteringVm; }
            // Raises the notification on every assignment, even when the same instance is set
            // again.
            set { _filteringVm = value; this.OnPropertyChanged(nameof(FilteringVM)); }
        }
        #endregion properties

        #region ctors

        public SortMarkMainViewModel(DocumentContainer docH,
            RepositoryManager<SBSortMarkConfiguration> repository,
            IEventAggregator eventAggregator,
            CategoryNameAndId categoryNameAndId,
            ParameterData sortMarkParameter,
            List<DisplayModel<ParameterData>> parameters,
            List<DisplayModel<NumberingPart<ParameterData>>> sortMarkAvailableParameters,
            ISimpleListSelectionProvider<ParameterData> sortMarkParameterProvider,
            List<IFilterBy<oType, ParameterData, object>> availableTypeFilters)
        {
            this.DocH = docH;
            this.Repository = repository;
            this._eventAggregator = eventAggregator;
            // categoryNameAndId and sortMarkParameter are dereferenced, so both must be non-null.
            // The category is keyed by its Id as a string, and the parameter by its GUID with
            // NameSource as display text.
            this.Category = new DisplayModel<CategoryNameAndId>(categoryNameAndId.Id.ToString(), categoryNameAndId.Name, categoryNameAndId);
            this.MarkParameter = new DisplayModel<ParameterData>(sortMarkParameter.ParameterGUID, sortMarkParameter.NameSource, sortMarkParameter);
            this._availableParameters = parameters;
            this._sortMarkAvailableParameters = sortMarkAvailableParameters;
            this._sortMarkParameterProvider = sortMarkParameterProvider;
            _availableTypeFilters = availableTypeFilters;

            // Commands are created before the event subscriptions, so handlers triggered by events
            // run on an instance whose commands already exist.
            this.Initialize();

            this.SubscribeEvents();
        }

        #endregion ctors

        #region methods

        private void Initialize()
        {
            ChangeMarkParameterCommand = new RelayCommand(ExecuteChangeMarkParameterCommand);
            OkCommand = new RelayCommandWithRS(ExecuteOkCommand, CanExecuteOkCommand);
            CancelCommand = new RelayCommandWithRS(ExecuteCloseCommand);
        }

        /// <summary>
        /// Subscribe Events.
        /// </summary>
        private void SubscribeEvents()
        {
            // The payload is the configuration that becomes active; BindActiveConfig loads it into
            // the selectors.
            _eventAggregator.GetEvent<RepositoryChangedEvent<SBSortMarkConfiguration>>().Subscribe(BindActiveConfig);
            // The save, save-as and rename "invoked" events carry no data. Each handler replies by
            // publishing the current configuration on the typed counterpart event.
            _eventAggregator.GetEvent<RepositorySaveInvokedEvent>().Subscribe(SaveConfig);
            _eventAggregator.GetEvent<RepositorySaveAsInvokedEvent>().Subscribe(SaveAsConfig);
            this._eventAggregator.GetEvent<RepositoryRenameInvokedEvent>().Subscribe(RenameConfig);
        }

        private void SaveConfig()
        {
            // Also reached from ExecuteOkCommand, so OK follows the same save path as an external
            // save request.
            this._eventAggregator.GetEvent<RepositorySaveEvent<SBSortMarkConfiguration>>().Publish(this.GetCurrentSBSortMarkConfiguration());
        }
        private void SaveAsConfig()
        {
            this._eventAggregator.GetEvent<RepositorySaveAsEvent<SBSortMarkConfiguration>>().Publish(this.GetCurrentSBSortMarkConfiguration());
        }
        private void RenameConfig()
        {
            this._eventAggregator.GetEvent<RepositoryRenameEvent<SBSortMarkConfiguration>>().Publish(this.GetCurrentSBSortMarkConfiguration());
        }

        /// <summary>
        /// Bind an DalsaNo.SmartBrowser.BusinessLogic.FamiliesRenumbering.SortMarkConfiguration.Models.SBSortMarkConfiguration object to ViewModel.
        /// </summary>
        /// <param name="config">The configuration.</param>
        private void BindActiveConfig(SBSortMarkConfiguration config)
        {
            // Stored first, so a later save writes the UI state back into this exact object.
            this._currentConfig = config;

            // config must not be null, because it is dereferenced here. When it has no
            // MarkParameter, the previous one stays, either from the constructor or from an
            // earlier bind.
            if (config.MarkParameter != null)
                this.MarkParameter = new DisplayModel<ParameterData>(config.MarkParameter.ParameterGUID, config.MarkParameter.NameSource, config.MarkParameter);
            this.SortDirection = config.SortDirection;

            // Restores value accessors on the parameters in each list before they are wrapped for
            // display. Lists that are null or empty are skipped.
            AssignValueGettersAndSetters(config?.ParamsGroupBy);
            AssignValueGettersAndSetters(config?.ParamsNumberBy);
            AssignValueGettersAndSetters(config?.ParamsSortBy);
            AssignValueGettersAndSetters(config?.SortMarkParts);

            //all available parameters in view
            List<DisplayModel<ParameterData>> availableItems = _availableParameters.ToList();

            //selected items to group by
            IEnumerable<DisplayModel<ParameterData>> selectedItems = config?.ParamsGroupBy?.Select(x => new DisplayModel<ParameterData>(x.ParameterGUID, x.NameSource, x));
            // A config with no grouping list yields an empty selection rather than null.
            selectedItems ??= new List<DisplayModel<ParameterData>>();

            // Each selector receives a fresh copy of the candidates plus a new list of the
            // selected items. The visibility argument is Hidden for grouping and numbering and
            // Visible for sorting and sort-mark parts.
            GroupingSelectionVM = new ListViewItemSelectionViewModel<ParameterData>(availableItems, new List<DisplayModel<ParameterData>>(selectedItems), true, null, Visibility.Hidden);

            //------------

            availableItems = _availableParameters.ToList();
            selectedItems = config?.ParamsNumberBy?.Select(x => new DisplayModel<ParameterData>(x.ParameterGUID, x.NameSource, x));
            selectedItems ??= new List<DisplayModel<ParameterData>>();

            NumberingSelectionVM = new ListViewItemSelectionViewModel<ParameterData>(availableItems, new List<DisplayModel<ParameterData>>(selectedItems), true, null, Visibility.Hidden);

            //------------

            availableItems = _availableParameters.ToList();
            selectedItems = config?.ParamsSortBy?.Select(x => new DisplayModel<ParameterData>(x.ParameterGUID, x.NameSource, x));
            selectedItems ??= new List<DisplayModel<ParameterData>>();

            SortingSelectionVM = new ListViewItemSelectionViewModel<ParameterData>(availableItems, new List<DisplayModel<ParameterData>>(selectedItems), true, null, Visibility.Visible);

            //------------

            List<DisplayModel<NumberingPart<ParameterData>>> selectedParts = config?.SortMarkParts == null ? new List<DisplayModel<NumberingPart<ParameterData>>>() :
                                                            config?.SortMarkParts.Select(x => new DisplayModel<NumberingPart<ParameterData>>(x.Parameter.ParameterGUID, x.Parameter.NameSource, x)).ToList();

            // Selected parts are keyed by their Parameter's GUID and NameSource, so every stored
            // part must have a non-null Parameter.
            SortMarkSelectionVM = new ListViewItemSelectionViewModel<NumberingPart<ParameterData>>(_sortMarkAvailableParameters.ToList(), selectedParts, true, null, Visibility.Visible);

            //filters
            var filterVM = FilteringBy3ViewModel<oType, ParameterData, object>.ConstructFilteringViewModel(_availableTypeFilters);
            PersitedFilterWithBooleanOperationManager<oType, ParameterData>
                .SetValuesByConfig(filterVM.Filter1, config.FilterRules?.Filters?[0]);
            PersitedFilterWithBooleanOperationManager<oType, ParameterData>
                .SetValuesByConfig(filterVM.Filter2, config.FilterRules?.Filters?[1]);
            PersitedFilterWithBooleanOperationManager<oType, ParameterData>
                .SetValuesByConfig(filterVM.Filter3, config.FilterRules?.Filters?[2]);
            // Assigned only after all three slots are set, so the view receives a fully populated
            // filter model.
            this.FilteringVM = filterVM;
        }

        /// <summary>
        /// For each loaded parameter, finds the first available parameter it Equals and copies that
        /// parameter's ValueGetterSetter. If there is no match, or the match has a null accessor,
        /// the loaded parameter keeps what it had. Any exception is swallowed, so binding continues
        /// with whatever was already assigned.
        /// </summary>
        void AssignValueGettersAndSetters(List<ParameterData> deserializedParams)
        {
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(deserializedParams))
                {
                    foreach (var p in deserializedParams)
                    {
                        // Example: with available [A, B] and a loaded p equal to B, d is B, and p
                        // takes B's accessor when that accessor is non-null.
                        var d = _availableParameters.Find(x => p.Equals(x.Value));
                        if (d != null && d.Value.ValueGetterSetter != null)
                            p.ValueGetterSetter = d.Value.ValueGetterSetter;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same lookup as the overload above, but it matches and updates the Parameter inside each
        /// numbering part.
        /// </summary>
        void AssignValueGettersAndSetters(List<NumberingPart<ParameterData>> deserializedParams)
        {
            try
            {
                if (!CollectionUtils.IsNullOrEmptyIList(deserializedParams))
                {
                    foreach (var p in deserializedParams)
                    {
                        var d = _availableParameters.Find(x => p.Parameter.Equals(x.Value));
                        if (d != null && d.Value.ValueGetterSetter != null)
                            p.Parameter.ValueGetterSetter = d.Value.ValueGetterSetter;
                    }
                }
            }
            catch { }
        }

        private void OkCommand_CanExecuteChanged(object sender, EventArgs e)
        {
            this.CanExecuteOkCommand(null);
        }

        /// <summary>
        /// Initialize and assign all requiered data.
        /// </summary>
        public override async void ViewLoaded()
        {
            // Marked busy before awaiting, and returns to None only after Repository.Init
            // completes.
            UiStatus = UiState.Busy;

            await LoadSettings();

            UiStatus = UiState.None;
        }

        private async Task LoadSettings()
        {
            await Repository.Init();
        }

        /// <summary>
        /// Determines whether the specified OK command parameter can be executed.
        /// </summary>
        /// <param name="obj">The OK command parameter.</param>
        /// <returns>
        /// <c>true</c> if the specified OK command parameter can be executed; otherwise, <c>false</c>.
        /// </returns>
        private bool CanExecuteOkCommand(object obj)
        {
            // OK is enabled only when there are no UI validation errors and at least one sort-mark
            // part is selected. Before the first bind SortMarkSelectionVM is null, and null is
            // passed to the emptiness check.
            return !_uiErrors.Any() && !CollectionUtils.IsNullOrEmptyIList(SortMarkSelectionVM?.SelectedItems);
        }

        private void ExecuteOkCommand(object obj)
        {
            // The save is published before the view closes, with true as the result.
            this.SaveConfig();
            this.CloseView(true);
        }

        /// <summary>
        /// Copies the UI state into _currentConfig in place. Steps run in order inside a try. If
        /// one throws, for example because a selector is still null, the remaining steps are
        /// skipped, the earlier writes stay, and the partly updated object is still returned.
        /// </summary>
        public SBSortMarkConfiguration GetCurrentSBSortMarkConfiguration()
        {
            try
            {
                _currentConfig.MarkParameter = this.MarkParameter.Value;
                _currentConfig.SortDirection = this.SortDirection;

                // New lists are built so the configuration does not share collections with the
                // selectors.
                _currentConfig.ParamsGroupBy = new List<ParameterData>(GroupingSelectionVM.SelectedItems.Select(x => x.Value));
                _currentConfig.ParamsNumberBy = new List<ParameterData>(NumberingSelectionVM.SelectedItems.Select(x => x.Value));
                _currentConfig.ParamsSortBy = new List<ParameterData>(SortingSelectionVM.SelectedItems.Select(x => x.Value));

                _currentConfig.SortMarkParts = new List<NumberingPart<ParameterData>>(SortMarkSelectionVM.SelectedItems.Select(x => x.Value));

                // Writes into the existing FilterRules.Filters by index, so that collection must
                // already exist and have three slots.
                _currentConfig.FilterRules.Filters[0] = PersitedFilterWithBooleanOperationManager<oType, ParameterData>.Convert(this.FilteringVM.Filter1);
                _currentConfig.FilterRules.Filters[1] = PersitedFilterWithBooleanOperationManager<oType, ParameterData>.Convert(this.FilteringVM.Filter2);
                _currentConfig.FilterRules.Filters[2] = PersitedFilterWithBooleanOperationManager<oType, ParameterData>.Convert(this.FilteringVM.Filter3);
            }
            catch { }

            return _currentConfig;
        }

        private void ExecuteChangeMarkParameterCommand(object obj)
        {
            // A null result from the provider, or a missing provider, leaves the mark parameter
            // unchanged.
            ParameterData p = _sortMarkParameterProvider?.Provide();
            // An equal parameter is not reassigned, so no change notification is raised for the
            // same value.
            if (p != null && !p.Equals(MarkParameter.Value))
                this.MarkParameter = new DisplayModel<ParameterData>(p.ParameterGUID, p.NameSource, p);
        }
        private void ExecuteCloseCommand(object obj)
        {
            // Closes with false and publishes nothing, so the configuration is not written back.
            this.CloseView(false);
        }

        #endregion methods
    }
}
