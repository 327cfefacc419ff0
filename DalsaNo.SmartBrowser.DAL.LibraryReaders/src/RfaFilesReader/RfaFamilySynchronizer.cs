/*
 * Brings a stored family library back in line with the files on disk. It loads the library through
 * a repository built from the library location and drops entries whose family file is gone,
 * deleting their thumbnails as it does. It then re-reads each remaining loadable family through
 * FamilyUtility and saves at intervals along the way. Last, it rebuilds system-family entries from
 * .rvt and .rte files and ends with a summary dialog or a report view. One in-memory list is
 * edited in place throughout, so the removal pass must finish before the indexed loop reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DalsaNo.Common.UI;
using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.CommonControls.UI.ReportService;
using DalsaNo.CommonControls.UI.ReportViews;
using DalsaNo.ElementExtentions;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.CommonFunctions;
using DalsaNo.Revit.SmartBrowser.LoggerUtilities;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Models.BrowserSettings;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.SmartBrowser.Mui;
using DalsaNo.Utilities;
using DalsaNo.Utilities.AppDomainUtils;
using DalsaNo.Utilities.WebUtils;

namespace DalsaNo.SmartBrowser.DAL.LibraryReaders.RfaFilesReader
{
    /// <summary>
    /// Reader whose Provide updates an existing library rather than building one; the repository
    /// factory, services and serialization fields it uses come from RfaFamilyReader.
    /// </summary>
    public class RfaFamilySynchronizer : RfaFamilyReader, IDisposable
    {
        #region Constructor
        /// <summary>
        /// Everything goes to the base reader; when reportService is left null, Provide shows a
        /// plain text summary dialog instead of a report view.
        /// </summary>
        public RfaFamilySynchronizer(DocumentContainer docH, IMessageDialogService messageService, IProgressDialogService progressService, Models.Interfaces.IFamiliesXmlLibraryRepositoryFactory repositoryFactory, LibraryManager libraryManager, IReportService reportService = null)
            : base(docH, messageService, progressService, repositoryFactory, libraryManager, reportService)
        {
        }
        #endregion

        #region Methods with business logic

        public override RfaReaderResult Provide(RfaReaderArgs args)
        {
            // Stays Failed when the library holds no families or an exception escapes; later steps
            // replace it with Success or Canceled.
            RfaReaderResult result = new RfaReaderResult(ReadStatus.Failed, null);
            FamilyUtility familyUtils = null;
            try
            {
                // The synchronization DWF flag is only ever switched on here, never cleared, and
                // any error while setting it is ignored.
                if (args?.Config?.Create3DDwf == true)
                {
                    try
                    {
                        args.Config.Create3DDwfOnSynchronization = args.Config.Create3DDwf;
                    }
                    catch
                    {
                    }
                }

                var dataSource = _repositoryFactory.Construct(args.LibLocation);
                var data = dataSource.Load();

                // A null or empty family list skips all work, and Failed is returned.
                if (!CollectionUtils.IsNullOrEmptyIList((data?.Family)))
                {
                    AssignHandlers();

                    #region Report Variables

                    List<SimpleReportItemViewModel> reportViewModel = new List<SimpleReportItemViewModel>();

                    #endregion

                    data.XmlInformation = args.XmlInfo;

                    int count, normalItemsCount;

                    count = data.Family.Count;
                    // Loadable entries counted before any removal; this fixed number is the
                    // denominator in progress text and the summary.
                    normalItemsCount = data.Family.Where(f=> !f.SystemFamily).Count();

                    int successfullyUpdatedCount = 0, readSystemFamiliesCount = 0;

                    familyUtils = new FamilyUtility(_docH.UiApp);
                    {
                        familyUtils.Count = count;
                        // RootFolder is the parent of the families directory, while RootPath is
                        // the directory itself.
                        familyUtils.RootFolder = Path.GetDirectoryName(args.FamiliesDir);
                        familyUtils.RootPath = args.FamiliesDir;
                        familyUtils.PngDwfxLocation = args.ExtraFilesDirectory;
                        familyUtils.ProgressService = _progressService;
                    }

                    _progressService.Show(SmartBrowserMui.GetString("messageReadingData"), true, new RevitOwnerWindowHandler());
                    _progressService.BringToFront();
                    _progressService.ProgressMargue();
                    _progressService.ShowCancelButton();

                    // Called with the count before removal; the main loop compares indexes against
                    // _whenToSerialize and _addToWhenToSerialize to decide when to save.
                    CorrectWhenToSerialize(count, args.LibLocation);

                    bool changeHasOccurred = false;
                    bool skipPermissionPrompts = false, permissionPromptCanceled = false;
                    #region List For Performance updates

                    // Directories already prompted about, so each unwritable folder triggers at
                    // most one dialog.
                    List<string> excludeFilesDirectories = new List<string>();
                    // Directories already found writable, so their permission check is not
                    // repeated.
                    List<string> tryWriteLocations = new List<string>();

                    #endregion

                    var notFoundFamilies = 0;

                    var notFoundFamiliesList = new List<oFamily>();

                    #region First check if something was removed

                    foreach (var family in data.Family)
                    {
                        if (family != null)
                        {
                            // Every non-null entry is reported as present, including those the
                            // next steps remove.
                            reportViewModel.Add(new SimpleReportItemViewModel(SmartBrowserMui.GetString("messageElementsinLibrary"), family.DisplayName, ""));

                            var familyPath = family.Path;

                            // In a web library, a URL path is mapped to the local copy in
                            // FamiliesDir named by the URL's last segment.
                            if (args.LibLocation.StorageType == LibraryStorageType.Web && familyPath.IsValidURL())
                            {
                                familyPath = InputOutputUtilities.GetFilePath(familyPath.LastPart(),
                                    args.FamiliesDir);
                            }

                            // System entries are checked here too; the Contains test keeps an
                            // entry from being listed twice.
                            if (!familyPath.FileExistsCaseSensitive() && !notFoundFamiliesList.Contains(family))
                                notFoundFamiliesList.Add(family);
                        }
                    }


                    var entriesRemain = true;

                    if (!CollectionUtils.IsNullOrEmptyIList(notFoundFamiliesList))
                    {
                        notFoundFamilies = notFoundFamiliesList.Count;

                        foreach (var notFoundFamily in notFoundFamiliesList)
                        {
                            if (args.Config.DeleteBackupsOnSynchronization)
                                FamilyUtility.DeleteBackupFiles(notFoundFamily.Path);

                            var pNGPath = notFoundFamily.PNGPath;
                            var dwfxPath = notFoundFamily.DWFXPath;

                            if (args.LibLocation.StorageType == LibraryStorageType.Web)
                            {
                                // For web libraries the thumbnail and DWFX are looked up by file
                                // name in the extra files directory instead of their stored URLs.
                                pNGPath = args.ExtraFilesDirectory + "\\" + pNGPath.LastPart();
                                dwfxPath = args.ExtraFilesDirectory + "\\" + dwfxPath.LastPart();
                            }

                            InputOutputUtilities.DeleteFile(pNGPath);
                            InputOutputUtilities.DeleteFile(dwfxPath);

                            // Removes every entry sharing the missing path, so duplicates of it
                            // vanish together.
                            data.Family.RemoveAll(a => a.Path == notFoundFamily.Path);

                            changeHasOccurred = true;

                            reportViewModel.Add(new SimpleReportItemViewModel(
                                        SmartBrowserMui.GetString("messageRemovedNonexistentFamiliesfromLibrary"),
                                        notFoundFamily.DisplayName, ""));
                        }

                        // Only when every original entry was missing does the method save now and
                        // stop early with Success.
                        if (notFoundFamilies == count)
                        {
                            dataSource.Save(data);
                            _progressService.Hide(true);
                            if (!args.LibrarySynchronizationStatus.HasFlag(LibraryStatus.SilentMode))
                                _messageService.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(),
                                    string.Format(SmartBrowserMui.GetString("messageRemovedElementsFromLibrary"),
                                        notFoundFamilies, count), MessageDialogResult.OK);
                            // Skips the update loop, the system-file pass and the summary.
                            entriesRemain = false;
                            result = new RfaReaderResult(ReadStatus.Success, null);
                        }


                        // Refreshed so the indexed loop stays within the shrunken list.
                        count = data.Family.Count;
                    }

                    #endregion

                    int currentItemIndex = 0;

                    if (entriesRemain)
                    {
                        // The index i doubles as the position checked against the save threshold.
                        for (int i = 0; i < count; i++)
                        {
                            if (data.Family[i] != null && !data.Family[i].SystemFamily)
                            {
                                currentItemIndex++;

                                var rfaPath = data.Family[i].Path;

                                if (args.LibLocation.StorageType == LibraryStorageType.Web && rfaPath.IsValidURL())
                                {
                                    rfaPath = InputOutputUtilities.GetFilePath(rfaPath.LastPart(),
                                        args.FamiliesDir);
                                }

                                var pngpath = data.Family[i].PNGPath;

                                if (!string.IsNullOrEmpty(pngpath) && args.LibLocation.StorageType == LibraryStorageType.Web && pngpath.IsValidURL())
                                {
                                    pngpath = args.ExtraFilesDirectory + "\\" + pngpath.LastPart();
                                }

                                if (!skipPermissionPrompts)
                                {
                                    // Permission is only checked when the entry's thumbnail is
                                    // absent, since only then may a new PNG or DWF need writing
                                    // next to the family.
                                    if (string.IsNullOrEmpty(pngpath) || (!string.IsNullOrEmpty(pngpath) && !pngpath.FileExistsCaseSensitive()))
                                    {
                                        string directory = Path.GetDirectoryName(rfaPath);

                                        if (!tryWriteLocations.Contains(directory))
                                        {
                                            // A directory already prompted about fails the first
                                            // test and lands in tryWriteLocations, so it is never
                                            // checked again.
                                            if (!excludeFilesDirectories.Contains(directory) && !directory.CheckWritePermissionsInFolder())
                                            {
                                                // Hidden so the dialog is not covered; re-shown
                                                // afterwards unless the user cancels.
                                                _progressService.Hide();
                                                var permissionAnswer = _messageService.ShowYesNoCancelDialog(
                                                    ConfigAppDomain.GetComponentDisplayName(),
                                                    string.Format(SmartBrowserMui.GetString("messageNoPermissionsForSave"),
                                                        directory)
                                                    + "\n" +
                                                    SmartBrowserMui.GetString("messagePNGDWFWillNotBeSaved") + "\n" +
                                                    SmartBrowserMui.GetString("messageSkipMessage"), MessageDialogResult.Yes);
                                                // Recorded whatever the answer. Yes turns off all
                                                // further prompts, and No just moves on.
                                                excludeFilesDirectories.Add(directory);
                                                if (permissionAnswer == MessageDialogResult.Yes)
                                                {
                                                    skipPermissionPrompts = true;
                                                }
                                                else if (permissionAnswer == MessageDialogResult.Cancel)
                                                {
                                                    _progressService.Hide(true);
                                                    permissionPromptCanceled = true;
                                                    // Leaves the for loop; permissionPromptCanceled
                                                    // later suppresses the final save and the summary,
                                                    // though the system-file pass still runs.
                                                    break;
                                                }
                                                _progressService.Show(false);
                                            }
                                            else
                                            {
                                                tryWriteLocations.Add(directory);
                                            }
                                        }
                                    }
                                }

                                _progressService.BringToFront();

                                // A family found neither locally nor by URL is skipped along with
                                // the cancel check, the save check and backup deletion for that
                                // entry.
                                if (!InputOutputUtilities.FileExistsCaseSensitive(rfaPath) && !URLUtils.FileExists(rfaPath))
                                {
                                    _progressService.SetComment(
                                        $"{SmartBrowserMui.GetString("messageReadingLoadableElements")} \n {currentItemIndex}/{normalItemsCount} {rfaPath}\nFile not found");
                                    continue;
                                }

                                _progressService.SetComment(
                                    $"{SmartBrowserMui.GetString("messageReadingLoadableElements")} \n {currentItemIndex}/{normalItemsCount} - {rfaPath}");

                                var tempupdated = false;
                                var fam = data.Family[i];
                                // UpdateFamily may hand back a different object through ref; it is
                                // written back only when it reports success and the object is
                                // non-null.
                                if (familyUtils.UpdateFamily(ref fam, args.XmlInfo.DateCreated,
                                        args.Config.Create3DDwfOnSynchronization,
                                        CheckIfThumbnailUpdateNeeded(fam, args), 
                                        args.Config.UpdateThumbnailsOnSynchronization)
                                    && fam != null)
                                {
                                    data.Family[i] = fam;
                                    successfullyUpdatedCount++;
                                    tempupdated = true;
                                    changeHasOccurred = true;
                                    reportViewModel.Add(new SimpleReportItemViewModel(
                                        SmartBrowserMui.GetString("messageModifiedFamiliesinLibrary"), fam.DisplayName, ""));
                                }

                                // Checked after each entry that was read. Breaking here still lets
                                // the system-file pass and final save run, and the Canceled result
                                // is kept because only Failed is turned into Success at the end.
                                if (_progressService.WasTerminatedByUser())
                                {
                                    _progressService.Hide(true);
                                    result = new RfaReaderResult(ReadStatus.Canceled, null);
                                    break;
                                }

                                // Progress is saved at the planned index (or the first entry reached
                                // past it) and only when this very entry changed; an unchanged entry
                                // there just moves the next save point forward.
                                if (i >= _whenToSerialize)
                                {
                                    #region try to serialize

                                    int currentAttempt = 0;
                                    bool serializationWasSuccessfull = false;
                                    string serializationErrorMessage = string.Empty;

                                    // Up to three save attempts, made only when this entry
                                    // changed; each failure keeps the last exception message for
                                    // the prompt.
                                    while (tempupdated && !serializationWasSuccessfull && currentAttempt < 3)
                                    {
                                        try
                                        {
                                            if (tempupdated && data != null && data.Family != null && data.Family.Count > 0)
                                            {
                                                dataSource.Save(data);
                                                tempupdated = false;
                                                serializationWasSuccessfull = true;
                                            }
                                        }
                                        catch (Exception exception)
                                        {
                                            serializationErrorMessage = exception.Message;
                                            currentAttempt++;
                                        }
                                    }

                                    // currentAttempt above 2 means all three attempts failed.
                                    if (tempupdated && currentAttempt > 2)
                                    {
                                        // Any answer other than Yes breaks out of the for loop,
                                        // leaving later entries unread. The system-file pass and
                                        // the final save still run.
                                        if (_messageService.ShowYesNoDialog(ConfigAppDomain.GetComponentDisplayName(),
                                                string.Format(SmartBrowserMui.GetString("messageSerializationError"),
                                                    serializationErrorMessage), MessageDialogResult.Yes)
                                            != MessageDialogResult.Yes)
                                        {
                                            tempupdated = false;

                                            break;
                                        }
                                    }

                                    // Example: with i at 25 and an increment of 10, the next save
                                    // is considered from index 35 on.
                                    _whenToSerialize = i + _addToWhenToSerialize;

                                    #endregion
                                }

                                // Backups are deleted for every loadable entry that reached this
                                // point, whether or not it changed.
                                if (args.Config.DeleteBackupsOnSynchronization)
                                    FamilyUtility.DeleteBackupFiles(data.Family[i].Path);
                            }
                        }

                        // Any exception in this pass ends it silently. System entries already
                        // added are kept and still saved below.
                        try
                        {
                            var rvtFiles = CommonFunctions.CollectFilesByPattern(args.LibLocation.FamiliesLocations,
                                "*.rvt");
                            rvtFiles.AddRange(
                                CommonFunctions.CollectFilesByPattern(args.LibLocation.FamiliesLocations,
                                    "*.rte"));

                            // First drops system entries whose source file is no longer among the
                            // collected .rvt and .rte files.
                            if (data.Family.RemoveAll(f => f.SystemFamily && !rvtFiles.Contains(f.FilePath)) > 0)
                                changeHasOccurred = true;

                            if (!CollectionUtils.IsNullOrEmptyIList(rvtFiles))
                            {
                                // Counts only files actually re-read, so the progress numerator
                                // can stay below rvtFiles.Count.
                                int currentIndex = 0;

                                foreach (var file in rvtFiles)
                                {
                                    // Uses the first entry read from this file. Both stored and
                                    // actual times are cut to the minute, so a file changed only
                                    // within the same minute is treated as unchanged.
                                    string fileDateModified = data.Family.Where(w => w.FilePath == file).Select(s => DateTime.Parse(s.DateModified).ToString("yyyy-MM-dd H:mm")).FirstOrDefault();

                                    if (!string.IsNullOrEmpty(fileDateModified))
                                    {
                                        if (InputOutputUtilities.GetLastWriteTime(file).ToString("yyyy-MM-dd H:mm").Equals(fileDateModified))
                                            continue;
                                    }

                                    // Old entries for the file are cleared before re-reading so
                                    // they are not duplicated.
                                    data.Family.RemoveAll(f => f.SystemFamily && f.FilePath == file);

                                    currentIndex++;

                                    _progressService.SetComment(
                                            $"{SmartBrowserMui.GetString("messageReadingSystemElements")} \n {currentIndex}/{rvtFiles.Count} - {file}");

                                    // An unset extra files directory becomes an empty string for
                                    // thumbnail output.
                                    string dirThumbs = args.ExtraFilesDirectory ?? "";
                                    var doNotRetry = false;
                                    // doNotRetry is filled by the call but not used afterwards.
                                    List<oFamily> info = familyUtils.ReadSystemFamilies(file, dirThumbs, ref doNotRetry);

                                    data.Family.AddRange(info);

                                    changeHasOccurred = true;

                                    readSystemFamiliesCount += info.Count();
                                }
                            }
                        }
                        catch (Exception)
                        {

                        }

                        // Saved only if something changed and the list is non-empty; a
                        // permission-dialog cancel discards all in-memory changes, but a progress
                        // cancel does not.
                        if (!permissionPromptCanceled && changeHasOccurred && !CollectionUtils.IsNullOrEmptyIList(data.Family))
                        {
                            dataSource.Save(data);
                        }

                        _progressService.Hide(true);

                        

                        if (!permissionPromptCanceled
                            && !args.LibrarySynchronizationStatus.HasFlag(LibraryStatus.SilentMode))
                        {
                            // Without a report service, a text summary is built from the counters.
                            // Otherwise the items collected in reportViewModel are shown.
                            if (this._reportService == null)
                            {
                                // Produces text such as "3/10" followed by the localized success
                                // message, where 10 counts only loadable entries read before
                                // removal; removed entries are given out of the count before
                                // removal.
                                string messageString = $"{successfullyUpdatedCount}/{normalItemsCount}{SmartBrowserMui.GetString("messageElementsWereUpdatedSuccessfully")}";

                                if (notFoundFamilies > 0)
                                {
                                    // familyUtils.Count still holds the count before removal, so
                                    // removed entries are reported against the original size.
                                    messageString += "\n" +
                                        string.Format(SmartBrowserMui.GetString("messageRemovedElementsFromLibrary"), 
                                        notFoundFamilies, familyUtils.Count);
                                }
                                    
                                // readSystemFamiliesCount counts entries produced, not files read.
                                if (readSystemFamiliesCount > 0)
                                {
                                    messageString += $"\n \n{readSystemFamiliesCount} {SmartBrowserMui.GetString("messageSystemElementsWereUpdatedSuccessfully")}";
                                }

                                _messageService.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(),
                                        messageString, MessageDialogResult.OK);
                            }
                            else
                            {
                                // Title and the description column header for the report view; the
                                // header falls back to "Family" text.
                                var labels = new Dictionary<string, string>();
                                labels.Add("Title", CurrentComponent.Component.DisplayName);
                                labels.Add("ItemDescriptionColumnName", SmartBrowserMui.GetString("columnHeaderParameterFamily", "Family"));

                                _reportService.ShowExportReportView(reportViewModel, labels);
                            }
                        }

                        // Turns the default Failed into Success but keeps Canceled from the
                        // progress dialog.
                        if (result.State == ReadStatus.Failed)
                            result = new RfaReaderResult(ReadStatus.Success, null);
                    }
                }
            }
            catch (Exception exception)
            {
                // The error is only logged; result keeps whatever state it had reached, usually
                // Failed.
                LoggingUtilities.WriteToLogFile(exception.ToString());
                _progressService.Hide(true);
            }
            finally
            {
                // Frees the thumbnail creator even on failure; familyUtils is null if the method
                // stopped before creating it.
                familyUtils?.DisposeThumCreator();
            }

            // Important to dispose it
            Dispose();

            // Dispose above runs on every path, including after a caught exception.
            return result;
        }

        /// <summary>
        /// Returns true when the thumbnail should be regenerated and its location settled, and
        /// defaults to true if checking throws.
        /// </summary>
        private bool CheckIfThumbnailUpdateNeeded(oFamily family, RfaReaderArgs args)
        {
            try
            {
                // True when the PNG is neither a local file nor a reachable URL. Also true when it
                // exists locally in a folder that is neither listed in ExtraFilesLocations nor
                // equal to ExtraFilesDirectory. A local PNG inside the extra files directory gives
                // false.
                return (!InputOutputUtilities.FileExistsCaseSensitive(family.PNGPath)
                        && !URLUtils.FileExists(family.PNGPath))
                       || ((InputOutputUtilities.FileExistsCaseSensitive(family.PNGPath))
                           && !(from x in args.LibLocation.ExtraFilesLocations
                                   where x == Path.GetDirectoryName(family.PNGPath)
                                   select x).Any()
                           && Path.GetDirectoryName(family.PNGPath) != args.ExtraFilesDirectory);
            }
            catch
            {
            }
            // Reached only when the check threw, for example on a null or malformed PNGPath.
            return true;
        }

        #endregion
    }
}
