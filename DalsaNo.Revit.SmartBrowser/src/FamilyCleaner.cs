/*
 * Purges unused content from a Revit family document according to a PurgeSettingsXML and, when the
 * family came from a file path, writes the result back over that file. CleanFamily first resolves
 * the document. It then runs three purging helpers, each of which recurses into editable nested
 * families through EditFamily and loads the purged copies back with overwrite options. Next it
 * gathers the fill patterns, subcategory ids and nested subcategory names that elements still use.
 * Inside one outer transaction it deletes the fill patterns and subcategories not found there,
 * each in its own subtransaction. When DeleteUnusedItems is off the keep-collections stay empty,
 * so every candidate of an enabled kind is targeted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using DalsaNo.ElementUtils;
using DalsaNo.ProgressBar;
using DalsaNo.Utilities;
using DalsaNo.Utilities.Extensions;
using DalsaNo.Revit.SmartBrowser.XMLDataClases;

// ReSharper disable SuggestVarOrType_BuiltInTypes
// ReSharper disable SuggestVarOrType_Elsewhere
// ReSharper disable SuggestVarOrType_SimpleTypes
// ReSharper disable LocalVariableHidesMember

namespace DalsaNo.Revit.SmartBrowser
{
    /// <summary>
    /// Holds no fields, so all data passes through parameters and one instance can clean several
    /// families in turn.
    /// </summary>
    public class FamilyCleaner
    {
        /// <summary>
        /// familyDocument may be null. In that case the family is opened from familyPath, or the
        /// active document is used when familyPath is empty. deleteBackupFiles is read only when
        /// familyPath is given, to choose between deleting and renaming the original file.
        /// </summary>
        public void CleanFamily(UIApplication uiApp, Document familyDocument, string familyPath, PurgeSettingsXML cleanSettings, bool deleteBackupFiles)
        {
            
            Document document = familyDocument;
            try
            {
                if (document == null)
                {
                    if (!string.IsNullOrEmpty(familyPath))
                        document = uiApp.Application.OpenDocumentFile(familyPath);
                    else
                        document = uiApp.ActiveUIDocument.Document;
                }
            }
            catch
            {
                // Any failure while opening the file ends the call silently, before any message or
                // progress window appears.
                return;
            }




            if (!document.IsFamilyDocument)
            {
                System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("message002"), DalsaNo.Utilities.AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                // Only a document opened here from familyPath is closed; a passed-in or active
                // document stays open.
                if (familyDocument == null && !string.IsNullOrEmpty(familyPath))
                    document.Close(false);
                return;
            }

            try
            {
                // Checks the opened document's own path. The read-only flag is cleared so that the
                // later File.Delete or File.Move of the source file does not fail on a read-only
                // file.
                if (!string.IsNullOrEmpty(familyPath) && InputOutputUtilities.FileExists(document.PathName))
                {
                    FileInfo fileInfo = new(document.PathName);
                    if (fileInfo.IsReadOnly)
                    {
                        try
                        {
                            fileInfo.IsReadOnly = false;
                        }
                        catch
                        {
                            // If the flag cannot be cleared, the document is closed, even a
                            // passed-in one, and nothing is purged.
                            document.Close(false);
                            return;
                        }
                    }

                }
            }
            catch {
            }

            

            // Created here but started only later; the catch block checks its status so that a
            // rollback happens only when it was actually started.
            Transaction transactionWithFamily = new(document);
            

            try
            {

                Progress.Show(Ac.Mui.Localization.GetString("messageBoxCaptionSmartBrowser"), true);
                Progress.ProgressMargue();
                Progress.SetComment(Ac.Mui.Localization.GetString("messagePurgeProgress"));


                #region Nested Families



                // Runs when either kind of symbol is to be purged. The helper decides per symbol
                // which kind it may delete, and it also deletes filled region types.
                if (cleanSettings.AnnotationSymbols || cleanSettings.NestedFamilies)
                    CleanNestedFamilies(document, cleanSettings);

                #endregion

                #region Line Patterns From Categories And Subcategories

                if (cleanSettings.LinePatterns)
                    CollectAndDeleteUnusedLinePatternsFromCategoriesAndSubcategories(document, cleanSettings);

                #endregion

                #region Materials

                if (cleanSettings.Materials)
                    CollectAndDeleteUnusedMaterialsAndAssets(document, cleanSettings);

                #endregion

                // Keep-collections. fillPatterns maps ids to elements for fill patterns and
                // materials referenced by elements here. categoryElements maps subcategory ids in
                // this document to names. categoryElementsFromInst holds subcategory names found
                // inside nested families, because ids there belong to another document.
                Dictionary<long, Element> fillPatterns = new();
                Dictionary<long, string> categoryElements = new();
                HashSet<string> categoryElementsFromInst = new();

                if (cleanSettings.DeleteUnusedItems)
                {

                    try
                    {
                        UsedElementsIdsExtraction(cleanSettings, document, fillPatterns, categoryElements, categoryElementsFromInst);
                    }
                    catch
                    {
                        // If extraction fails part way, all three are reset to empty, so with
                        // DeleteUnusedItems on the fill pattern and subcategory loops then keep
                        // nothing.
                        fillPatterns = new();
                        categoryElements = new();
                        categoryElementsFromInst = new();
                    }
                }

                // The outer transaction starts only after the three helpers and the extraction of
                // used items run, because they open their own transactions or call EditFamily,
                // which a transaction already running here would block.
                transactionWithFamily.Start(DalsaNo.Utilities.AppDomainUtils.ConfigAppDomain.GetComponentDisplayName());

                #region Fill Patterns

                if (cleanSettings.FillPatterns)
                {
                    // Each pattern is deleted in its own subtransaction, so one failed deletion
                    // rolls back only itself while the outer transaction continues.
                    List<Element> listFillPatterns = new FilteredElementCollector(document).OfClass(typeof(FillPatternElement)).ToElements().ToList();

                    foreach (Element fillPat in listFillPatterns)
                    {

                        SubTransaction sta = new SubTransaction(document);
                        sta.Start();
                        Boolean deleteElem = true;
                        try
                        {
                            // Without DeleteUnusedItems every fill pattern is a deletion target,
                            // whatever references it.
                            if (cleanSettings.DeleteUnusedItems)
                                if (fillPatterns.ContainsKey(fillPat.Id.IntOrLong()))
                                    deleteElem = false;

                            if (deleteElem)
                                DocumentUtils.DeleteElement(document, fillPat.Id);
                            sta.Commit();
                        }
                        catch
                        {
                            // A failure in DeleteElement or Commit can leave the subtransaction
                            // started; rolling it back keeps the outer transaction usable for the
                            // next pattern.
                            if (sta.GetStatus() == TransactionStatus.Started)
                                sta.RollBack();
                        }
                    }

                }

                #endregion Fill Patterns

                #region Subcategories

                if (cleanSettings.SubCategories)
                {
                    foreach (Category oCat in document.Settings.Categories)
                    {
                        foreach (Category oSubCat in oCat.SubCategories)
                        {
                            bool deleteCat = true;
                            SubTransaction sta = new SubTransaction(document);
                            sta.Start();
                            try
                            {
                                // A subcategory is kept when an element here references its id, or
                                // when some nested family uses a subcategory with the same name.
                                if (cleanSettings.DeleteUnusedItems)
                                    if (categoryElements.ContainsKey(oSubCat.Id.IntOrLong()) || categoryElementsFromInst.Contains(oSubCat.Name))
                                        deleteCat = false;

                                if (deleteCat)
                                    DocumentUtils.DeleteElement(document, oSubCat.Id);
                                sta.Commit();
                            }
                            catch
                            {
                                if (sta.GetStatus() == TransactionStatus.Started)
                                    sta.RollBack();
                            }
                        }
                    }
                }


                #endregion


     

                // Hidden before Commit, so a commit failure reaches the catch with the window
                // already hidden; the catch hides it only if it is still shown.
                Progress.Hide();
                transactionWithFamily.Commit();

                // With no familyPath the purged document is committed but left open and unsaved.
                if (!string.IsNullOrEmpty(familyPath))
                {
                    // The purged copy is written beside the source, for example Door.rfa becomes
                    // Door_sa.rfa. The document is then closed so the files can be moved. The
                    // source is either deleted or renamed to Door (1).rfa (or the next free number),
                    // and the copy is moved back to Door.rfa.
                    string pathWithoutExtension = Path.Combine(Path.GetDirectoryName(familyPath), Path.GetFileNameWithoutExtension(familyPath));
                    document.SaveAs(pathWithoutExtension + "_sa" + Path.GetExtension(familyPath));



                    string purgedCopyPath = document.PathName;
                    document.Close(false);

                    if (deleteBackupFiles)
                        File.Delete(familyPath);
                    else
                    {
                        // backupNumber is incremented before use, so the first name tried ends in
                        // (1); if Door (1).rfa and Door (2).rfa exist, the loop settles on Door
                        // (3).rfa.
                        string backupPath;
                        int backupNumber = 0;
                        do
                            backupPath = $"{pathWithoutExtension} ({++backupNumber}){Path.GetExtension(familyPath)}";
                        while (File.Exists(backupPath));
                        File.Move(familyPath, backupPath);
                    }


                    // purgedCopyPath holds the _sa path captured before Close.
                    File.Move(purgedCopyPath, familyPath);
                }
            }

            catch (Exception ex)
            {
                // Reached by failures in the purge steps as well as in SaveAs and the file moves.
                if (Progress.IsShown)
                    Progress.Hide(true);
                System.Windows.Forms.MessageBox.Show(Ac.Mui.Localization.GetString("messageCleanFamilyFail") + ex.Message, DalsaNo.Utilities.AppDomainUtils.ConfigAppDomain.GetComponentDisplayName(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);

                // Rolls back only when the failure came after Start and before Commit.
                if (transactionWithFamily.GetStatus() == TransactionStatus.Started)
                    transactionWithFamily.RollBack();
                // IsValidObject skips the close when the document was already closed after SaveAs.
                if (familyDocument == null && !string.IsNullOrEmpty(familyPath) && document.IsValidObject)
                    document.Close(false);
            }
        }

        /// <summary>
        /// Purges filled region types, unused family symbols and emptied families in one document.
        /// When PurgeInsideNestedFamilies is set it first recurses through editable nested
        /// families. Returns the ids reported by Delete, including those collected from nested
        /// documents.
        /// </summary>
        private List<ElementId> CleanNestedFamilies(
    Document FamilyDocument, PurgeSettingsXML cleanSettings)
        {

            List<Element> allLoadedFRT = new FilteredElementCollector(FamilyDocument).WhereElementIsElementType().OfClass(typeof(FilledRegionType)).ToList();

            List<Element> allFilledRegion = new();

            // Filled regions are collected only with DeleteUnusedItems; otherwise the list stays
            // empty and the filled region types are judged as if none were placed.
            if (cleanSettings.DeleteUnusedItems)
                allFilledRegion = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().OfClass(typeof(FilledRegion)).ToList();





            List<FamilyInstance> nestedFamilyInstances = new();
            if (cleanSettings.PurgeInsideNestedFamilies)
                nestedFamilyInstances = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

            // Used for the candidate check and, at the end, to see whether a family still has
            // symbols left.
            List<FamilySymbol> allLoadedFamilies
                = new FilteredElementCollector(FamilyDocument).WhereElementIsElementType().Where(x => x is FamilySymbol).Select(x => x as FamilySymbol).ToList();




            IList<FamilyInstance> allSymbolinstances = new List<FamilyInstance>();

            // Left empty when DeleteUnusedItems is off, which makes every symbol a candidate.
            if (cleanSettings.DeleteUnusedItems)
                allSymbolinstances = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().Where(x => x is FamilyInstance).Select(x => x as FamilyInstance).ToList();




            List<ElementId> deletedId = new();
            List<FamilySymbol> famToDelete = new();
            List<Element> frtToDelete = new();

            // One transaction covers all deletions in this document and is committed on both
            // return paths; it is paused around each nested edit.
            Transaction t = new Transaction(FamilyDocument, "Delete unused families");
            t.Start();

            #region Recursive for Nested families

            foreach (FamilyInstance fi in nestedFamilyInstances)
            {
                Family f = fi.Symbol.Family;
                if (f.IsEditable)
                {
                    // EditFamily cannot be called while this document has an open transaction, so
                    // the transaction is committed first and restarted afterwards. A nested family
                    // placed several times is edited and purged once for each instance, and loaded
                    // back into this document each time.
                    t.Commit();

                    Document nestedFamilyDoc = FamilyDocument.EditFamily(f);

                    // Ids deleted in the nested document are merged into this list even though
                    // they belong to that document.
                    List<ElementId> nestedId = CleanNestedFamilies(nestedFamilyDoc, cleanSettings);
                    deletedId.AddRange(nestedId);
                    // The purged nested family replaces the loaded one through the overwrite load
                    // options, and its document is then closed unsaved.
                    nestedFamilyDoc.LoadFamily(FamilyDocument, new FamilyLoaderOptions.SBFamilyLoadOptionsOvewrite());
                    nestedFamilyDoc.Close(false);


                    t.Start();
                }
            }
            #endregion





            // A type is kept when some filled region uses it. When there are no filled regions at
            // all, the last type in the list is kept too: with three types and no regions, the
            // first two are marked and the third stays. If regions exist but none use a type, that
            // type is marked even when it is last.
            for (int i = 0; i < allLoadedFRT.Count; i++)
            {

                int count = allFilledRegion.Any(x => x.GetTypeId().IntOrLong().Equals(allLoadedFRT[i].Id.IntOrLong()))
                    ? 0
                    : allFilledRegion.Count == 0 && i == allLoadedFRT.Count - 1 ? 0 : 1;

                if (count == 1)
                    frtToDelete.Add(allLoadedFRT[i]);


            }

            for (int i = 0; i < allLoadedFamilies.Count; i++)
            {
                int count = allSymbolinstances.Any(x => x.Symbol.Id.IntOrLong().Equals(allLoadedFamilies[i].Id.IntOrLong()))
                    ? 0
                    : 1;



                if (count == 1)
                {
                    // With AnnotationSymbols off, unused annotation symbols are kept; with
                    // NestedFamilies off, unused symbols of every other category type are kept.
                    // Unused symbols with no category pass both checks and are added.
                    if (!cleanSettings.AnnotationSymbols)
                        if (allLoadedFamilies[i].Category != null)
                            if (allLoadedFamilies[i].Category.CategoryType == CategoryType.Annotation)
                                continue;

                    if (!cleanSettings.NestedFamilies)
                        if (allLoadedFamilies[i].Category != null)
                            if (allLoadedFamilies[i].Category.CategoryType != CategoryType.Annotation)
                                continue;


                    famToDelete.Add(allLoadedFamilies[i]);
                }
            }

            // Filled region types are deleted before the early return, so they go even when no
            // symbol is deleted.
            for (int i = 0; i < frtToDelete.Count; i++)
                deletedId.AddRange(FamilyDocument.Delete(frtToDelete[i].Id));

            if (famToDelete.Count == 0)
            {
                t.Commit();
                return deletedId;
            }

            #region CategoryRestriction
            // Keep symbols whose category is referenced by a family type parameter

            List<BuiltInCategory> restrictedCategoryQueue = new();
            // For each family parameter of FamilyType kind storing an ElementId, the value in the
            // first family type is read and the category of the element it points to is recorded.
            // Other family types are not read.
            FamilyManager familyMan = FamilyDocument.FamilyManager;
            foreach (FamilyParameter famParam in familyMan.GetParameters())
                if (famParam.Definition.ParameterType == ParameterType.FamilyType && famParam.StorageType == StorageType.ElementId)
                {
                    FamilyTypeSetIterator familyTypeItor = familyMan.Types.ForwardIterator();
                    familyTypeItor.Reset();
                    // Reset followed by one MoveNext positions the iterator on the first family
                    // type.
                    familyTypeItor.MoveNext();
                    ElementId eleId = (familyTypeItor.Current as FamilyType).AsElementId(famParam);
                    // A missing element or category maps to INVALID and is not recorded.
                    BuiltInCategory matchCategory = (BuiltInCategory)(FamilyDocument.GetElement(eleId)?.Category?.Id.IntOrLong() ?? (long)BuiltInCategory.INVALID);
                    if (matchCategory != BuiltInCategory.INVALID && !restrictedCategoryQueue.Contains(matchCategory))
                        restrictedCategoryQueue.Add(matchCategory);
                    familyTypeItor.Dispose();
                }
            // Every candidate symbol in a recorded category is dropped from the deletion list, so
            // symbols of categories referenced by family type parameters remain loaded.
            foreach (BuiltInCategory catToIgnore in restrictedCategoryQueue)
            {
                FamilySymbol conflictSymbol = famToDelete.FirstOrDefault(x => x.Category?.Id.IntOrLong() == (long)catToIgnore);
                while (conflictSymbol != null)
                {
                    famToDelete.Remove(conflictSymbol);
                    conflictSymbol = famToDelete.FirstOrDefault(x => x.Category?.Id.IntOrLong() == (long)catToIgnore);
                }
            }

            #endregion CategoryRestriction

            // Distinct owner families of the deleted symbols, compared by id.
            List<Family> managedFams = new();



            for (int i = 0; i < famToDelete.Count; i++)
            {
                if (!managedFams.Any(x => x.Id.IntOrLong() == famToDelete[i].Family.Id.IntOrLong()))
                    managedFams.Add(famToDelete[i].Family);

                // Removing the symbol from allLoadedFamilies lets the next loop see which symbols
                // each family still has.
                allLoadedFamilies.Remove(famToDelete[i]);

                deletedId.AddRange(FamilyDocument.Delete(famToDelete[i].Id));
            }

            // A family is deleted when none of its symbols remain and it has a category that is
            // not an annotation one. Annotation families and families with no category stay even
            // when they have no symbols left.
            foreach (Family famAsymbol in managedFams)
            {
                bool contains = false;

                foreach (FamilySymbol sym in allLoadedFamilies)
                {
                    if (sym.Family.Id.IntOrLong() == famAsymbol.Id.IntOrLong())
                    {
                        if (!famToDelete.Contains(sym))
                        {
                            contains = true;
                            break;
                        }
                    }
                }

                if (contains == false && famAsymbol.FamilyCategory != null)
                {
                    if (famAsymbol.FamilyCategory.CategoryType != CategoryType.Annotation)
                    {
                        deletedId.AddRange(FamilyDocument.Delete(famAsymbol.Id));
                    }
                }
            }
            t.Commit();
            return deletedId;



        }

        /// <summary>
        /// Fills the three keep-collections passed in by CleanFamily from every non-type element.
        /// For each element it first records subcategory use through UsedSubcategoriesExtraction.
        /// It then adds the fill pattern source, fill pattern and material ids, each only once and
        /// only when the id resolves to an element. A failure on one element is swallowed so the
        /// scan moves on.
        /// </summary>
        static void UsedElementsIdsExtraction(PurgeSettingsXML cleanSettings, Document FamilyDocument, Dictionary<long, Element> fillPatterns, Dictionary<long, string> categoryElements, HashSet<string> categoryElementsFromInst)
        {
            List<Element> allElements = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().ToElements().ToList();
            foreach (Element ele in allElements)
            {
                if (ele != null)
                {

                    try
                    {
                        UsedSubcategoriesExtraction(cleanSettings, FamilyDocument, categoryElements, categoryElementsFromInst, ele);

                        Element elemType = null;

                        try
                        {
                            // Failing to get the type is treated as having no type.
                            elemType = ele.GetObjectType();
                        }
                        catch
                        {
                            elemType = null;
                        }



                        Parameter fillPatTarget = ele.GetParameter(BuiltInParameter.FILL_PATTERN_ID_PARAM);
                        Parameter fillPatSource = ele.GetParameter(BuiltInParameter.FILL_PATTERN_SOURCE_ID_PARAM);
                        Parameter matParameter = ele.GetParameter(BuiltInParameter.MATERIAL_ID_PARAM);

                        // When the element lacks a fill pattern source parameter, all three
                        // parameters are read from its type instead, replacing any fill pattern or
                        // material value found on the element itself.
                        if (fillPatSource == null)
                        {
                            try
                            {
                                if (!(elemType is null))
                                {

                                    fillPatSource = elemType.GetParameter(BuiltInParameter.FILL_PATTERN_SOURCE_ID_PARAM);
                                    fillPatTarget = elemType.GetParameter(BuiltInParameter.FILL_PATTERN_ID_PARAM);
                                    matParameter = elemType.GetParameter(BuiltInParameter.MATERIAL_ID_PARAM);
                                }
                            }
                            catch
                            {

                            }

                        }


                        if (fillPatSource != null)
                        {
                            try
                            {
                                ElementId pat1 = fillPatSource.AsElementId();
                                if (pat1 != null)
                                {
                                    Element patt = CollectorUtils.GetElement(FamilyDocument, pat1);
                                    if (patt != null)
                                        if (!fillPatterns.ContainsKey(pat1.IntOrLong()))
                                            fillPatterns.Add(pat1.IntOrLong(), patt);
                                }
                            }
                            catch
                            {
                            }
                        }

                        if (fillPatTarget != null)
                        {
                            try
                            {
                                ElementId pat2 = fillPatTarget.AsElementId();
                                if (pat2 != null)
                                {
                                    Element patt = CollectorUtils.GetElement(FamilyDocument, pat2);
                                    if (patt != null)
                                        if (!fillPatterns.ContainsKey(pat2.IntOrLong()))
                                            fillPatterns.Add(pat2.IntOrLong(), patt);
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Material ids land in the same dictionary as fill patterns; element ids
                        // are unique in a document, so they never match a fill pattern id and do
                        // not change which fill patterns are kept.
                        if (matParameter != null)
                        {
                            try
                            {
                                ElementId pat3 = matParameter.AsElementId();
                                if (pat3 != null)
                                {
                                    Element patt = CollectorUtils.GetElement(FamilyDocument, pat3);
                                    if (patt != null)
                                        if (!fillPatterns.ContainsKey(pat3.IntOrLong()))
                                            fillPatterns.Add(pat3.IntOrLong(), patt);

                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    { }


                }
            }

        }

        /// <summary>
        /// Purges materials and their assets in one document, after recursing through editable
        /// nested families when PurgeInsideNestedFamilies is set. The caller has no transaction
        /// open here, which EditFamily requires. Each material deletion has its own transaction,
        /// and the asset cleanup shares one.
        /// </summary>
        static void CollectAndDeleteUnusedMaterialsAndAssets(
  Document FamilyDocument, PurgeSettingsXML cleanSettings)
        {

            // Ids of assets referenced by the materials that remain, filled only after the
            // material deletions.
            List<long> materialsAssetsId = new();

            List<FamilyInstance> nestedFamilyInstances = new();
            if (cleanSettings.PurgeInsideNestedFamilies)
                nestedFamilyInstances = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

            foreach (FamilyInstance fi in nestedFamilyInstances)
            {
                Family f = fi.Symbol.Family;
                if (f.IsEditable)
                {
                    Document nestedFamilyDoc = FamilyDocument.EditFamily(f);
                    CollectAndDeleteUnusedMaterialsAndAssets(nestedFamilyDoc, cleanSettings);
                    nestedFamilyDoc.LoadFamily(FamilyDocument, new FamilyLoaderOptions.SBFamilyLoadOptionsOvewrite());
                    nestedFamilyDoc.Close(false);
                }
            }



            // Materials used by elements, keyed by id. Filled only with DeleteUnusedItems;
            // otherwise it stays empty and every material is a deletion target.
            Dictionary<long, Material> materialsLocation = new();

            if (cleanSettings.DeleteUnusedItems)

                foreach (Element elem in new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().ToElements().ToList())
                {
                    if (elem != null)
                    {
                        // A null or empty result is skipped.
                        List<Material> materialsInit = elem.GetMaterials();
                        if (materialsInit != null && materialsInit.Count > 0)
                        {
                            try
                            {


                                foreach (Material mat in materialsInit)
                                {
                                    if (mat == null)
                                        continue;

                                    if (mat.Id != null)
                                        if (!materialsLocation.ContainsKey(mat.Id.IntOrLong()))
                                        {
                                            materialsLocation.Add(mat.Id.IntOrLong(), mat);
                                        }
                                }


                            }
                            catch
                            {
                            }


                        }




                        // A material reached through MATERIAL_ID_PARAM is kept even if the cast
                        // yields null, because only the key is checked later.
                        Parameter matParameter = elem.GetParameter(BuiltInParameter.MATERIAL_ID_PARAM);
                        if (matParameter != null)
                        {
                            try
                            {
                                ElementId mat1 = matParameter.AsElementId();
                                if (mat1 != null)
                                {
                                    Element patt = CollectorUtils.GetElement(FamilyDocument, mat1);
                                    if (patt != null)
                                        if (!materialsLocation.ContainsKey(mat1.IntOrLong()))
                                            materialsLocation.Add(mat1.IntOrLong(), patt as Material);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                }

            List<Element> allMaterials = new FilteredElementCollector(FamilyDocument).OfCategory(BuiltInCategory.OST_Materials).OfClass(typeof(Material)).ToList();

            foreach (Material mat in allMaterials)
            {
                if (mat != null)
                    if (mat.Id != null)
                    {
                        // One transaction per material, so a failed deletion rolls back only that
                        // material and the loop continues.
                        Transaction t1 = new Transaction(FamilyDocument, "Delete unused Materials");
                        t1.Start();
                        bool deleteElem = true;
                        if (materialsLocation.ContainsKey(mat.Id.IntOrLong()))
                            deleteElem = false;

                        try
                        {
                            if (deleteElem)
                                DocumentUtils.DeleteElement(FamilyDocument, mat.Id);
                            t1.Commit();
                        }
                        catch
                        {
                            if (t1.GetStatus() == TransactionStatus.Started)
                                t1.RollBack();
                        }

                    }
            }


            // The asset cleanup runs after the material deletions, so only materials that survived
            // protect their assets.
            Transaction t2 = new Transaction(FamilyDocument, "Delete unused Material Assets");
            t2.Start();
            List<ElementId> materialsAssets =
                new FilteredElementCollector(FamilyDocument).OfClass(typeof(AppearanceAssetElement)).ToElementIds().ToList();


            // Property set elements are added so that structural and thermal assets are purged
            // along with appearance assets.
            materialsAssets.AddRange(new FilteredElementCollector(FamilyDocument).OfClass(typeof(PropertySetElement)).ToElementIds());
            // An asset survives only if a material still in the document points to it: one found
            // on an element, one kept through MATERIAL_ID_PARAM, or one that could not be deleted.
            // With DeleteUnusedItems off, every material goes, and with it every appearance asset
            // and property set element.
            foreach (Material mat in new FilteredElementCollector(FamilyDocument).OfClass(typeof(Material)).Cast<Material>())
                materialsAssetsId.AddRange(new[] { mat.AppearanceAssetId, mat.StructuralAssetId, mat.ThermalAssetId }.Select(d => d.IntOrLong()));
            for (int i = 0; i < materialsAssets.Count; i++)
                if (!materialsAssetsId.Contains(materialsAssets[i].IntOrLong()))
                    DocumentUtils.DeleteElement(FamilyDocument, materialsAssets[i]);

            t2.Commit();
        }

        /// <summary>
        /// Purges line patterns in one document after recursing through editable nested families
        /// when PurgeInsideNestedFamilies is set. Each line pattern deletion has its own
        /// transaction, so a pattern that cannot be deleted is rolled back alone. With
        /// DeleteUnusedItems off nothing is kept and every line pattern is targeted.
        /// </summary>
        static void CollectAndDeleteUnusedLinePatternsFromCategoriesAndSubcategories(Document FamilyDocument, PurgeSettingsXML cleanSettings)
        {

            List<FamilyInstance> nestedFamilyInstances = new();
            if (cleanSettings.PurgeInsideNestedFamilies)
                nestedFamilyInstances = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

            foreach (FamilyInstance fi in nestedFamilyInstances)
            {

                Family f = fi.Symbol.Family;
                if (f.IsEditable)
                {
                    Document instFamDoc = FamilyDocument.EditFamily(f);
                    CollectAndDeleteUnusedLinePatternsFromCategoriesAndSubcategories(instFamDoc, cleanSettings);
                    instFamDoc.LoadFamily(FamilyDocument, new FamilyLoaderOptions.SBFamilyLoadOptionsOvewrite());
                    instFamDoc.Close(false);
                }
            }



            // Line patterns to keep, keyed by id.
            Dictionary<long, Element> categoryElements = new();

            if (cleanSettings.DeleteUnusedItems)
            {

                // Only these four categories and their subcategories protect line patterns;
                // catMasterSource is looked up by the name of the owner family's category.
                Category catCurves = FamilyDocument.Settings.Categories.get_Item(BuiltInCategory.OST_Lines);
                Category catLinks = FamilyDocument.Settings.Categories.get_Item(BuiltInCategory.OST_RvtLinks);
                Category catDeviceCenterLine = FamilyDocument.Settings.Categories.get_Item(BuiltInCategory.OST_CurveBasedDeviceCenterLine);
                Category catMasterSource = FamilyDocument.Settings.Categories.get_Item(FamilyDocument.OwnerFamily.FamilyCategory.Name);


                List<Category> famCategories = new();

                // Adds only categories that resolved, so missing ones are skipped.
                Action<Category> a = x =>
                {
                    if (x != null)
                        famCategories.Add(x);
                };

                a(catCurves);
                a(catLinks);
                a(catDeviceCenterLine);
                a(catMasterSource);

                foreach (Category cat in famCategories)
                {


                    // Categories and subcategories hidden in the UI protect nothing, and only the
                    // projection line pattern is read, not the cut one.
                    if (cat.IsVisibleInUI)
                    {
                        ElementId gStyleLinePatternId = cat.GetLinePatternId(GraphicsStyleType.Projection);
                        Element gStyleLinePattern = FamilyDocument.GetElement(gStyleLinePatternId);
                        if (gStyleLinePattern != null)
                            if (!categoryElements.ContainsKey(gStyleLinePattern.Id.IntOrLong()))
                                categoryElements.Add(gStyleLinePattern.Id.IntOrLong(), gStyleLinePattern);


                        foreach (Category subcat in cat.SubCategories)
                        {
                            if (subcat.IsVisibleInUI)
                            {
                                gStyleLinePatternId = subcat.GetLinePatternId(GraphicsStyleType.Projection);
                                gStyleLinePattern = FamilyDocument.GetElement(gStyleLinePatternId);
                                if (gStyleLinePattern != null)
                                    if (!categoryElements.ContainsKey(gStyleLinePattern.Id.IntOrLong()))
                                        categoryElements.Add(gStyleLinePattern.Id.IntOrLong(), gStyleLinePattern);
                            }


                        }
                    }
                }
            }


            // Finds the first level whose type has a line pattern that resolves to an element, and
            // removes that pattern's id from the keep set. That pattern is then targeted for
            // deletion even if a category above uses it.
            IList<Element> refLevels = new FilteredElementCollector(FamilyDocument).WhereElementIsNotElementType().OfClass(typeof(Level)).ToElements();
            long elemID = 0;
            foreach (Element elem in refLevels)
            {
                ElementId typeId = elem.GetTypeId();
                Element elemType = FamilyDocument.GetElement(typeId);
                if (elemType is not null)
                {
                    ElementId levelLinePatternId = elemType.get_Parameter(BuiltInParameter.LEVEL_DEF_LINE_PATTERN).AsElementId();
                    Element levelLinePattern = FamilyDocument.GetElement(levelLinePatternId);

                    if (levelLinePattern is not null)
                    {
                        elemID = levelLinePattern.Id.IntOrLong();
                        break;
                    }
                }
            }
            categoryElements.Remove(elemID);



            List<Element> lps = new FilteredElementCollector(FamilyDocument).OfClass(typeof(LinePatternElement)).ToElements().ToList();




            foreach (Element lp in lps)
            {
                Transaction t1 = new Transaction(FamilyDocument, "Delete unused Line Patterns");
                t1.Start();
                bool deleteElem = true;
                try
                {
                    if (categoryElements.ContainsKey(lp.Id.IntOrLong()))
                        deleteElem = false;


                    if (deleteElem)
                        DocumentUtils.DeleteElement(FamilyDocument, lp.Id);
                    t1.Commit();
                }
                catch
                {
                    if (t1.GetStatus() == TransactionStatus.Started)
                        t1.RollBack();
                }
            }



        }

        /// <summary>
        /// Records subcategory use for one element and does nothing unless both SubCategories and
        /// DeleteUnusedItems are set. For an instance of an editable family it opens that family
        /// with EditFamily and adds the names of the subcategories its elements use. Names are
        /// stored because ids from that document do not match ids here. It then adds the element's
        /// own subcategory id with its name, and each part swallows its own failures.
        /// </summary>
        static void UsedSubcategoriesExtraction(
            PurgeSettingsXML cleanSettings, Document FamilyDocument, Dictionary<long, string> categoryElements, HashSet<string> categoryElementsFromInst, Element e)
        {
            try
            {


                if (e is FamilyInstance && cleanSettings.SubCategories && cleanSettings.DeleteUnusedItems)
                {
                    Family f = (e as FamilyInstance).Symbol.Family;
                    if (f.IsEditable)
                    {
                        // EditFamily runs once per instance, so a family placed several times is
                        // opened once for each placement.
                        Document instFamDoc = FamilyDocument.EditFamily(f);

                        FilteredElementCollector fc = new(instFamDoc);
                        foreach (Element fcEle in fc.WhereElementIsNotElementType().ToElements())
                        {
                            if (fcEle != null)
                            {
                                try
                                {
                                    Parameter subcategoryParam = fcEle.GetParameter(BuiltInParameter.FAMILY_ELEM_SUBCATEGORY);
                                    if (subcategoryParam != null)
                                    {
                                        if (subcategoryParam.StorageType == StorageType.ElementId)
                                        {
                                            ElementId subcategoryId = subcategoryParam.AsElementId();
                                            if (subcategoryId != null)
                                            {
                                                Element subcategory = CollectorUtils.GetElement(instFamDoc, subcategoryId);
                                                if (subcategory != null)
                                                    if (!categoryElementsFromInst.Contains(subcategory.Name))
                                                        categoryElementsFromInst.Add(subcategory.Name);
                                            }
                                        }
                                    }

                                }
                                catch
                                {
                                }
                            }
                        }

                        // Closed without saving, since only names were read.
                        instFamDoc.Close(false);
                    }
                }
            }
            catch
            {
            }


            try
            {
                if (cleanSettings.SubCategories && cleanSettings.DeleteUnusedItems)
                {
                    Parameter subcategoryParam = e.GetParameter(BuiltInParameter.FAMILY_ELEM_SUBCATEGORY);
                    if (subcategoryParam != null)
                    {
                        if (subcategoryParam.StorageType == StorageType.ElementId)
                        {
                            ElementId subcat = subcategoryParam.AsElementId();
                            if (subcat != null)
                            {
                                // Skips the lookup when the id is already recorded, so each
                                // subcategory is resolved only once across all elements.
                                if (!categoryElements.ContainsKey(subcat.IntOrLong()))
                                {
                                    Element category = CollectorUtils.GetElement(FamilyDocument, subcat);
                                    if (category != null)
                                        if (!categoryElements.ContainsKey(subcat.IntOrLong()))
                                            categoryElements.Add(subcat.IntOrLong(), category.Name);
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

    }
}
