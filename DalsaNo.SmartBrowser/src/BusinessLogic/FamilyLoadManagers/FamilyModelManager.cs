/*
 * Loads library families into the Revit document held by the container and requests placement of a
 * resulting type. Each public entry point first checks that the family file exists locally or at a
 * URL. System families then go either to drafting-view copying or to the system element loader.
 * Other families get a whole-family load, and some paths fall back to loading single types from a
 * downloaded copy of the file. Each load runs in its own transaction, temporary downloads are
 * deleted afterwards, and errors are mostly logged or shown through the dialog service rather than
 * rethrown. A callback given at construction runs after a whole family loads.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.UI;

using DalsaNo.CommonControls.UI.DialogService;
using DalsaNo.ElementExtentions;
using DalsaNo.ElementUtils.ExtensionMethods;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.Applications;
using DalsaNo.Revit.SmartBrowser.LoggerUtilities;
using DalsaNo.SmartBrowser.DAL.FamilyManagers;
using DalsaNo.SmartBrowser.Models.FamilyLibrary;
using DalsaNo.Utilities;
using DalsaNo.Utilities.AppDomainUtils;
using DalsaNo.Utilities.WebUtils;

using System;
using System.Collections.Generic;
using System.Linq;

namespace DalsaNo.SmartBrowser.BusinessLogic.FamilyLoadManagers
{
    /// <summary>
    /// A class to handle Family Loading Manager object
    /// </summary>
    public class FamilyModelManager : IFamilyManager
    {
        /// <summary>
        /// Supplies the document, active UI document and application that the loads and placement
        /// requests work on.
        /// </summary>
        private DocumentContainer _docH;
        /// <summary>
        /// Called with the active UI document and the loaded family after a whole-family load
        /// returns a family object; the shorter constructor passes a no-op.
        /// </summary>
        private Action<UIDocument, Family> _onFamilyLoaded;
        /// <summary>
        /// Shows validation failures and unhandled errors to the user.
        /// </summary>
        private IMessageDialogService _messenger;
        /// <summary>
        /// Initialize a new family manager object
        /// </summary>
        /// <param name="docH"></param>
        /// <param name="messenger"></param>
        public FamilyModelManager(DocumentContainer docH, IMessageDialogService messenger) :
            this(docH, messenger, (d, f) => { })
        {
        }
        /// <summary>
        /// Initialize a new family manager object
        /// </summary>
        /// <param name="docH"></param>
        /// <param name="messenger"></param>
        /// <param name="onFamilyLoaded"></param>
        public FamilyModelManager(DocumentContainer docH, IMessageDialogService messenger, Action<UIDocument, Family> onFamilyLoaded)
        {
            _docH = docH;
            _messenger = messenger;
            _onFamilyLoaded = onFamilyLoaded;
        }
        /// <summary>
        /// Logic to handle a single family and it's only type loading
        /// </summary>
        /// <param name="family"></param>
        public void Load(oFamily family)
        {
            // A missing file shows a message and ends the call. The whole-family load here keeps
            // its default showMessage of true, so a failure is reported in a dialog and no
            // per-type fallback follows.
            if (ValidateFamily(family))
            {
                if (family.SystemFamily)
                {
                    // The category text "Views" selects copying of drafting views; every other
                    // system family goes through the system element loader.
                    if (family.Category == "Views")
                        LoadSystemView(family);
                    else
                        LoadSystemElement(family);
                }
                else
                {
                    LoadFamily(family);
                }
            }
        }

        /// <summary>
        /// Logic to handle several families loading.
        /// </summary>
        /// <param name="families"></param>
        public void Load(IEnumerable<oFamily> families)
        {
            // Any exception stops the remaining families and is shown as a single dialog.
            try
            {
                // Distinct removes repeats as judged by the model's equality, so a family listed
                // twice is loaded once.
                foreach (var family in families.Distinct())
                {
                    if (ValidateFamily(family))
                    {
                        if (family.SystemFamily)
                        {
                            if (family.Category == "Views")
                                LoadSystemView(family);
                            else
                                LoadSystemElement(family);
                        }
                        else if (!LoadFamily(family, false))
                        {
                            // Reached only when the whole-family load returned false. Each listed
                            // type is then loaded on its own without requesting placement, and
                            // failures of the family load were written to the log instead of
                            // shown.
                            foreach (var type in family.Types)
                                LoadFamilyType(family, type, false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(), ex.Message, MessageDialogResult.UnhandledError);
            }
        }

        /// <summary>
        /// Logic to handle families types loading.
        /// </summary>
        /// <param name="loadFamiliesArgs"></param>
        public void Load(LoadFamiliesArgs loadFamiliesArgs)
        {
            try
            {
                Family loadedFamily;
                // If any listed family is a system family, the whole request goes to the
                // multi-family load and the per-type steps below are skipped.
                if (loadFamiliesArgs.Families.Any(f => f.SystemFamily))
                {
                    Load(loadFamiliesArgs.Families);
                    return;
                }

                // One transaction covers all families, and the Where clause runs inside it because
                // its whole-family load changes the document.
                using (var trans = new Transaction(_docH.Doc))
                {
                    trans.Start("main");
                    try
                    {
                        // Keeps valid families that are either already in the document or whose
                        // whole-family load returned false; families loaded whole by that call
                        // need no per-type step. ToList runs every one of these checks and loads
                        // before any type is handled.
                        loadFamiliesArgs.Families.Distinct().Where(w => ValidateFamily(w) &&
                            (ElementUtils.CollectorUtils.IsFamilyLoaded(_docH.Doc, w.FamilyName) ||
                            !FamilyLoaderUtilities.LoadOverwriteCloudFamily(_docH.Doc, w.Path, out loadedFamily))).ToList().ForEach(f =>
                            {
                                // The local path starts equal to the remote one.
                                // DownloadFamilyFiles may replace it and fill in an .rft path, and
                                // the comparison after the type loads uses that to tell whether
                                // temporary copies were made.
                                var remoteRfaPath = f?.Path;

                                var localRfaPath = remoteRfaPath;
                                var localRftPath = string.Empty;
                                FamilyUtility.DownloadFamilyFiles(remoteRfaPath, ref localRfaPath, ref localRftPath);
                                // Names of the types this family already has in the document; only
                                // listed types not in this set are loaded, so existing types are
                                // left as they are.
                                var familySymbolNames = ElementUtils.CollectorUtils.GetFamilySymbols(_docH.Doc, f.FamilyName).Select(s => s.Name);
                                try
                                {
                                    // A failing type stops the remaining types of this family; the
                                    // exception is logged so other families still run.
                                    f.Types.Where(w => !familySymbolNames.Contains(w.Name)).ToList().ForEach(t =>
                                    {
                                        FamilySymbol loadedTypeSymbol = null;
                                        // Each missing type is loaded from the local copy with
                                        // options that overwrite parameter values.
                                        ElementUtils.DocumentUtils.LoadFamilySymbol(_docH.Doc, localRfaPath, t.Name,
                                            new FamilyLoaderOptions.GeneralFamilyLoadOptions().SetOverwriteParameterValues(true), ref loadedTypeSymbol);
                                    });
                                }
                                catch (Exception ex)
                                {
                                    LoggingUtilities.WriteToLogFile(ex.Message);
                                }

                                // A changed path means a download took place, so both temporary
                                // files are removed.
                                if (localRfaPath != remoteRfaPath)
                                {
                                    InputOutputUtilities.DeleteFile(localRfaPath);
                                    InputOutputUtilities.DeleteFile(localRftPath);
                                }
                            });
                    }
                    catch (Exception ex)
                    {
                        // After RollBack nothing is left to commit below; placement still follows.
                        trans.RollBack();
                        LoggingUtilities.WriteToLogFile(ex.Message);
                    }

                    // Commits only while the transaction is still open, that is when no rollback
                    // happened above.
                    if (trans.GetStatus() == TransactionStatus.Started)
                        trans.Commit();
                }

                // With one family the requested type is placed; otherwise the first type of the
                // first family is. Example: families A (types A1, A2) and B (type B1) place A1.
                var activeType = loadFamiliesArgs.Families.Count() == 1 ? loadFamiliesArgs.Type :
                    loadFamiliesArgs.Families.FirstOrDefault().Types.FirstOrDefault();
                // The symbol is looked up by type name in the active UI document; when there is no
                // match the call ends without placement.
                var currentFamSymbol = ElementUtils.CollectorUtils.GetFamilySymbolBySymbolNameFamilyNameAndCategory(
                    _docH.ActiveUiDocument.Document, activeType?.Name);

                if (currentFamSymbol == null)
                    return;

                currentFamSymbol.PostRequestForElementTypePlacement(_docH.ActiveUiDocument);

            }
            catch (Exception ex)
            {
                _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(), ex.Message, MessageDialogResult.UnhandledError);
            }
        }

        /// <summary>
        /// Loads all the types of selected families.
        /// </summary>
        /// <param name="typesArgs">A list of oFamilyType to be loaded to the document.</param>
        public void LoadFamiliesOrTypes(List<LoadTypesArgs> typesArgs)
        {
            try
            {
                foreach (var typePair in typesArgs)
                {
                    if (ValidateFamily(typePair.Family))
                    {
                        // The whole-family load is tried first, and only when it returns false are
                        // the pair's listed types loaded one by one.
                        if (!LoadFamily(typePair.Family, false))
                            foreach (var type in typePair.Types)
                            {
                                // Placement is allowed only for the last type of the last pair.
                                // Example: pairs with types [a, b] and [c] give allowPlace true
                                // only for c. IndexOf finds the first equal item, so a repeated
                                // entry is judged by its first position.
                                bool allowPlace = typesArgs.IndexOf(typePair) == typesArgs.Count - 1
                                    && typePair.Types.IndexOf(type) == typePair.Types.Count - 1;
                                LoadFamilyType(typePair.Family, type, allowPlace);
                            }
                    }
                }
            }
            catch (Exception ex)
            {
                _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(), ex.Message, MessageDialogResult.UnhandledError);
            }
        }

        /// <summary>
        /// Load a family type
        /// </summary>
        /// <param name="family"></param>
        /// <param name="familyType"></param>
        public void LoadType(oFamily family, oType familyType)
        {
            // Needs an existing file and a non-blank type name. A system family ignores the type
            // and loads as a whole, while any other family loads just this type and requests its
            // placement.
            if (ValidateFamily(family) && ValidateFamilyType(familyType))
            {
                if (family.SystemFamily)
                {
                    if (family.Category == "Views")
                        LoadSystemView(family);
                    else
                        LoadSystemElement(family);
                }
                else
                {
                    LoadFamilyType(family, familyType);
                }
            }
        }

        /// <summary>
        /// Loads selected types of a family.
        /// </summary>
        /// <param name="family">A oFamily model that the types  to be loaded.</param>
        /// <param name="types">A list of oFamilyType to be loaded to the document.</param>
        public void LoadTypes(oFamily family, List<oType> types)
        {
            if (ValidateFamily(family))
            {
                foreach (var type in types)
                {
                    if (family.SystemFamily)
                    {
                        // A system family is loaded once, however many of its types are chosen.
                        if (family.Category == "Views")
                            LoadSystemView(family);
                        else
                            LoadSystemElement(family);
                        break;
                    }
                    else
                    {
                        // Placement is requested only for the last type in the list.
                        LoadFamilyType(family, type, types.IndexOf(type) == types.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Loads all the types of selected families.
        /// </summary>
        /// <param name="typesArgs">A list of oFamilyType to be loaded to the document.</param>
        public void LoadTypes(List<LoadTypesArgs> typesArgs)
        {
            try
            {
                foreach (var typePair in typesArgs)
                {
                    // Unlike LoadFamiliesOrTypes, no whole-family load is tried here; each type
                    // goes straight to the single-type loader.
                    if (ValidateFamily(typePair.Family))
                    {
                        foreach (var type in typePair.Types)
                        {
                            if (typePair.Family.SystemFamily)
                            {
                                // A system family is loaded once, however many of its types are listed.
                                if (typePair.Family.Category == "Views")
                                    LoadSystemView(typePair.Family);
                                else
                                    LoadSystemElement(typePair.Family);
                                break;
                            }
                            else
                            {
                                // Only the final type of the final pair requests placement.
                                bool allowPlace = typesArgs.IndexOf(typePair) == typesArgs.Count - 1
                                        && typePair.Types.IndexOf(type) == typePair.Types.Count - 1;
                                LoadFamilyType(typePair.Family, type, allowPlace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(), ex.Message, MessageDialogResult.UnhandledError);
            }
        }

        /// <summary>
        /// Load a family in it's original file format from cloud or local path.
        /// </summary>
        /// <param name="family"></param>
        public void Open(oFamily family)
        {
            // Opens the family file as its own document and activates it, rather than loading it
            // into the current project.
            if (ValidateFamily(family))
            {
                ElementUtils.DocumentUtils.OpenAndActivateDocument(_docH.UiApp, family.Path);
            }
        }

        #region Private Methods

        /// <summary>
        /// Returns the loader's bool result, which callers use to decide whether to fall back to
        /// per-type loading. showMessage chooses between a dialog and the log file for failures.
        /// </summary>
        private bool LoadFamily(oFamily family, bool showMessage = true)
        {
            bool loaded = false;
            Family loadedFamily;
            using (Transaction trans = new Transaction(_docH.Doc))
            {
                trans.Start("main");
                try
                {
                    loaded = FamilyLoaderUtilities.LoadOverwriteCloudFamily(_docH.Doc, family.Path, out loadedFamily);
                }
                catch (Exception ex)
                {
                    // After a throw the transaction is rolled back and false is returned, since
                    // loaded has not been set yet.
                    trans.RollBack();
                    if (showMessage)
                    {
                        _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(), string.Format(
                    Mui.SmartBrowserMui.GetString("messageFailedToLoadFamily", "Failed to load family: {0}."), family.FamilyName), MessageDialogResult.UnhandledError);
                    }
                    else
                    {
                        LoggingUtilities.WriteToLogFile(ex.Message);
                    }
                    return loaded;
                }
                // The commit happens whatever the loader returned; a missing family object is
                // dealt with after the transaction ends.
                trans.Commit();
            }
            // No family object after the commit is reported with a message suggesting the family
            // may already be loaded. The loader's bool is still returned as it was.
            if (loadedFamily == null)
            {
                string message = "Failed to load family: " + family.FamilyName + ".\nFamily might be already loaded.";
                if (showMessage)
                {
                    // This failure uses the apply-to-all dialog, unlike the other messages in this
                    // class.
                    _messenger.ShowOkApplyToAllDialog(ConfigAppDomain.GetComponentDisplayName(), message, MessageDialogResult.UnhandledError);
                }
                else
                {
                    LoggingUtilities.WriteToLogFile(message);
                }
                return loaded;
            }

            // The callback runs only when a family object came back from the loader.
            _onFamilyLoaded.Invoke(_docH.ActiveUiDocument, loadedFamily);
            return loaded;
        }

        /// <summary>
        /// Loads one named type from a downloaded copy of the family file and commits only when
        /// that load succeeds. Otherwise it looks for an existing symbol with the same type and
        /// family names, so placement can still be requested. Errors are swallowed, and temporary
        /// files are removed at the end.
        /// </summary>
        private void LoadFamilyType(oFamily family, oType familyType, bool allowPlace = true)
        {
            FamilySymbol loadedTypeSymbol = null;

            // The transaction is disposed by hand further down rather than through a using block,
            // because its status is read after the try blocks to decide on logging.
            Transaction trans = new Transaction(_docH.Doc);
            trans.Start(ConfigAppDomain.GetComponentDisplayName());

            var remoteRfaPath = family?.Path;
            var localRfaPath = remoteRfaPath;
            var localRftPath = string.Empty;

            try
            {
                var loaded = false;

                // The download sits inside the try, so a failure there leads to the rollback in
                // the catch below.
                FamilyUtility.DownloadFamilyFiles(remoteRfaPath, ref localRfaPath, ref localRftPath);

                // A commit needs both a successful symbol load and a transaction still in the
                // Started state.
                if (ElementUtils.DocumentUtils.LoadFamilySymbol(_docH.Doc, localRfaPath, familyType.Name,
                    new FamilyLoaderOptions.SBFamilyLoadOptionsOvewrite(), ref loadedTypeSymbol)
                    && trans != null && trans.GetStatus() == TransactionStatus.Started)
                {
                    trans.Commit();
                    loaded = true;
                }

                // When nothing was committed, an existing symbol whose trimmed type name and
                // trimmed family name both match is taken. Example: the type " 600x600 " of family
                // Door matches a symbol named 600x600 whose family is Door.
                if (!loaded)
                {
                    try
                    {
                        var fec = new FilteredElementCollector(_docH.Doc);
                        fec = fec.OfClass(typeof(FamilySymbol));

                        //The IEnumerable will not be updated after such changes like transaction start, commit & rollback
                        //So we should convert IEnum to a List
                        var sameNameElements = fec.Where(element => element.Name.Trim().Equals(familyType.Name.Trim())).ToList();

                        if (sameNameElements != null)
                            foreach (var e in sameNameElements)
                            {
                                FamilySymbol symbol = e as FamilySymbol;
                                if (symbol != null && symbol.Family.Name.Trim().Equals(family.FamilyName.Trim()))
                                {
                                    loadedTypeSymbol = symbol;
                                    loaded = true;
                                    break;
                                }

                            }

                        if (fec != null)
                            fec.Dispose();
                    }
                    catch
                    {
                    }
                }

                // A transaction still open at this point did not commit, so its changes are
                // undone.
                if (trans != null && trans.GetStatus() == TransactionStatus.Started)
                    trans.RollBack();
            }
            catch
            {
                if (trans != null && trans.GetStatus() == TransactionStatus.Started)
                    trans.RollBack();
            }

            // An entry is logged only when the startup flag is set and the transaction committed.
            if (StartUp.OnFamilyLoadWriteToLog && trans != null && trans.GetStatus() == TransactionStatus.Committed)
                LoggingUtilities.WriteEntryOfLoadedFamily(family.FamilyName + Environment.NewLine);
            try
            {
                if (trans != null)
                    trans.Dispose();
            }
            catch
            {
            }

            // Placement is requested for either a newly loaded symbol or a matching existing one,
            // when allowed and a UI document is active. A failed request shows a message instead
            // of throwing.
            if (allowPlace && loadedTypeSymbol != null)
            {
                if (_docH?.ActiveUiDocument != null)
                {
                    try
                    {
                        _docH.ActiveUiDocument.PostRequestForElementTypePlacement(loadedTypeSymbol);
                    }
                    catch
                    {
                        _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(),
                            Mui.SmartBrowserMui.GetString("messageElementCannotBePlacedByMouse", ""), MessageDialogResult.UnhandledError);
                    }
                }
            }

            try
            {
                // Temporary copies are removed only when the download changed the local path;
                // delete errors are ignored.
                if (localRfaPath != remoteRfaPath)
                {
                    InputOutputUtilities.DeleteFile(localRfaPath);
                    InputOutputUtilities.DeleteFile(localRftPath);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Looks for an element type of the listed classes whose name equals the family name. Only
        /// if none exists does it load one from the family file in a transaction, then it requests
        /// placement of the first id found.
        /// </summary>
        private void LoadSystemElement(oFamily family)
        {
            // These classes are used both to search the document and by the loader when nothing is
            // found.
            var systemTypes = new List<Type>() {
                typeof(WallType),
                typeof(FloorType),
                typeof(RoofType),
                typeof(CeilingType),
                typeof(StairsType),
                typeof(RailingType),
                typeof(ViewDrafting)
            };

            ElementMulticlassFilter filter = new ElementMulticlassFilter(systemTypes);
            // The document is read through the application's active UI document here, not through
            // the container's Doc used by the other loads.
            var doc = _docH.UiApp.ActiveUIDocument.Document;
            ICollection<ElementId> typeIds;

            typeIds =
                                   new FilteredElementCollector(doc)
                                   .WherePasses(filter)
                                   .Where(x => x.Name == family.FamilyName)
                                   .Select(x => x.Id).ToList();

            // An existing type is reused without loading. A failed load is rolled back silently
            // and typeIds keeps its empty value.
            if (typeIds == null || typeIds.Count == 0)
            {
                using (Transaction t = new Transaction(doc))
                {
                    t.Start("Load system element");
                    try
                    {
                        typeIds = ElementUtils.DocumentUtils
                                .LoadSystemElement(_docH.UiApp, systemTypes, family.Path, family.FamilyName);
                        t.Commit();
                    }
                    catch
                    {
                        t.RollBack();
                    }
                }
            }


            // The as cast yields null for an element that is not an ElementType, and then no
            // placement is requested.
            var type = doc.GetElement(typeIds.FirstOrDefault()) as ElementType;

            if (type != null)
                _docH.ActiveUiDocument.PostRequestForElementTypePlacement(type);
        }

        private void LoadSystemView(oFamily family)
        {
            // Opens the source project in the background; the views with the family's name are
            // collected and copied, then the file is closed without saving, also when that fails.
            Document document = _docH.UiApp.Application.OpenDocumentFile(family.Path);
            List<Type> viewTypes = new List<Type>
            {
                typeof(ViewDrafting)
            };

            // The query is deferred, so it runs during duplication while the source document is
            // still open.
            IEnumerable<ViewDrafting> draftingViews = from x in new FilteredElementCollector(document).WherePasses(new ElementMulticlassFilter(viewTypes)).Cast<ViewDrafting>()
                                               where x.Name == family.FamilyName
                                               select x;

            try
            {
                ElementUtils.CopyUtils.CopyElementUtils.DuplicateDraftingViews(document, draftingViews, _docH.Doc);
            }
            finally
            {
                document.Close(saveModified: false);
            }
        }

        /// <summary>
        /// A path passes if it exists as a local file or at a URL; otherwise the user is told and
        /// the caller skips the family. Each public entry point calls this before loading anything.
        /// </summary>
        private bool ValidateFamily(oFamily model)
        {
            if (!InputOutputUtilities.FileExists(model.Path) && !DalsaNo.Utilities.WebUtils.URLUtils.FileExists(model.Path))
            {
                _messenger.ShowOkDialog(ConfigAppDomain.GetComponentDisplayName(),
                    Mui.SmartBrowserMui.GetString("messageFileDoesntExistAnymore", "Family file doesn't exist anymore."), MessageDialogResult.UnhandledError);

                return false;
            }
            return true;
        }

        /// <summary>
        /// A null model or a name that is empty or only whitespace fails.
        /// </summary>
        private bool ValidateFamilyType(oType model)
        {
            return !string.IsNullOrWhiteSpace(model?.Name);
        }

        #endregion

    }
}
