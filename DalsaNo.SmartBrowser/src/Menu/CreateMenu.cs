using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI;
using Prism.Events;

using DalsaNo.CommonControls.UI;
using DalsaNo.CommonControls.UI.Progress;
using DalsaNo.Common.Excecutors.Implementations;
using DalsaNo.Common.UI.RevitMenuItems;
using DalsaNo.Repository.Repositories;
using DalsaNo.Revit.Extentions.AppVerCheckUtils;
using DalsaNo.Revit.SmartBrowser;
using DalsaNo.Revit.SmartBrowser.LoggerUtilities;
using DalsaNo.SmartBrowser.BusinessLogic.SmartBrowserViewProviders;
using DalsaNo.SmartBrowser.Commands;
using DalsaNo.SmartBrowser.Common;
using DalsaNo.SmartBrowser.Models;
using DalsaNo.SmartBrowser.Mui;
using DalsaNo.SmartBrowser.Properties;
using DalsaNo.SmartBrowser.UI;
using DalsaNo.SmartBrowser.UI.ViewModels.Browser;
using DalsaNo.SmartBrowser.UI.ViewModels.Events;
using DalsaNo.SmartBrowser.UI.Views.FamiliesBrowses;
using DalsaNo.TreeListViewControl;
using DalsaNo.Utilities;
using DalsaNo.Wpf.Extensions;
using Sp.Agent;

namespace DalsaNo.SmartBrowser.Menu
{
    class CreateMenu
    {
        private static string _title = "Smart Family Browser";
        public static bool InitializedFromRevitStartUp = false;
        static IEventAggregator eventAggregator = new EventAggregator();

        public static void Create(UIControlledApplication application)
        {

            if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager)
            {
                _title = "Family Browser";
            }

            #region PL-5587
            // PL-5587 Hard crash if user have DWF model opened and opend Smart Browser             
            DwfxViewerUtils.DWFViewerFormShutDown();
            #endregion

            Core.SetAppInfoAndLocalization(application);

            if (RegisterDockablePane(application))
            {
                #region Create menu
                bool updateRequired = InitializedFromRevitStartUp && CheckForUpdate();

                string assemblyPath = Assembly.GetExecutingAssembly().Location;
                Ac.Revit.Menu.Panel panel = new Ac.Revit.Menu.Panel(CurrentComponent.Component.Definition.Id, CurrentComponent.Component.DisplayName);
                //No settings for component
                if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserFree)
                {
                    Ac.Revit.Menu.MenuCreator.Create(application, panel);
                }
                else
                {
                    Ac.Revit.Menu.MenuCreator.Create(application, panel, CurrentPackage.Package.Parameters.GetValue("RibbonTabName"), CurrentComponent.Component.Parameters.GetValue("RibbonTabName"));
                }

                PushButtonData dataPushButton = new PushButtonData(typeof(cSmartBrowserVisibilityToggle).FullName, _title, assemblyPath, typeof(cSmartBrowserVisibilityToggle).FullName);
                dataPushButton.LongDescription = SmartBrowserMui.GetString("labelAboutText");
                dataPushButton.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, cEHelpWeb.GetHelpURL()));
                SetBitmapForPushData(dataPushButton, Resources.SB_32x32, Resources.SB_32x32, updateRequired);

                RibbonButton createdRibbonButton = panel.CreatedPanel.AddItem(dataPushButton) as RibbonButton;
                string dockableButtonText = Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager ? "Family\nBrowser" : "Smart Family\nBrowser";

                cSmartBrowserVisibilityToggle.SetEvent(eventAggregator);
                cSmartBrowserVisibilityToggle.SmartBrowserToggleButton =
                    new DockablePaneToggleButton(cSmartBrowserVisibilityToggle.SmartBrowserDockablePaneId, createdRibbonButton,
                    Resources.SB_32x32, dockableButtonText, Resources.SB_Hiden_32x32, dockableButtonText, ToggleStatus.HiddenFloatable);
                cSmartBrowserVisibilityToggle.SmartBrowserToggleButton.RegisterEvents(application);
                if (updateRequired)
                {
                    PushButtonData dataUpdate = new PushButtonData(typeof(cUpdate).FullName, SmartBrowserMui.GetString("commandUpdate"), assemblyPath, typeof(cUpdate).FullName);
                    dataUpdate.ToolTip = SmartBrowserMui.GetString("commandUpdateTooltip");
                    SetBitmapForPushData(dataUpdate, Resources.RecommendedUpdate32, Resources.RecommendedUpdate32, false);
                    panel.CreatedPanel.AddItem(dataUpdate);
                }
                #region Project family browser
                if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPro ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserSimple ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPower ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserDemo ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager)
                {
                    PushButtonData dataProjectBrowser = new PushButtonData(typeof(cProjectBrowser).FullName, SmartBrowserMui.GetString("commandProjectFamilyBrowser"), assemblyPath, typeof(cProjectBrowser).FullName);
                    dataProjectBrowser.ToolTip = SmartBrowserMui.GetString("commandProjectFamilyBrowserTooltip");
                    dataProjectBrowser.LongDescription = SmartBrowserMui.GetString("commandProjectFamilyBrowserTooltipLong");
                    dataProjectBrowser.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, cEHelpWeb.GetHelpURL()));

                    SetBitmapForPushData(dataProjectBrowser, Resources.SB_Project_32x32, Resources.SB_Project_32x32, false);

                    panel.CreatedPanel.AddSeparator();
                    panel.CreatedPanel.AddItem(dataProjectBrowser);

                    if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserSimple ||
                        Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPower)
                    {
                        PushButtonData dataUpdateFamiliesFromLibrary = new PushButtonData(typeof(cUpdateFamiliesFromLibrary).FullName,
                            SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibrarySplit", SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibrary")), assemblyPath, typeof(cUpdateFamiliesFromLibrary).FullName);
                        dataUpdateFamiliesFromLibrary.ToolTip = SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibraryTooltip");
                        dataUpdateFamiliesFromLibrary.LongDescription = SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibraryTooltipLong");
                        SetBitmapForPushData(dataUpdateFamiliesFromLibrary, Resources.UpdateFamiliesin_Project32, Resources.UpdateFamiliesin_Project32, false);

                        panel.CreatedPanel.AddSeparator();
                        panel.CreatedPanel.AddItem(dataUpdateFamiliesFromLibrary);
                    }
                }
                #endregion
                #region Modify Families & Update families
                if (
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPro ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager
                )
                {
                    panel.CreatedPanel.AddSeparator();
                    Ac.Revit.Menu.Command modifyFamilies = new Ac.Revit.Menu.Command(typeof(cModifyFamilies).FullName, SmartBrowserMui.GetString("CommandModifyFamilies"), assemblyPath, typeof(cModifyFamilies).FullName, Resources.ModifyFamilies16);
                    modifyFamilies.ToolTip = SmartBrowserMui.GetString("CommandModifyFamiliesTooltip");
                    Ac.Revit.Menu.Command openAndModifyFamilies = new Ac.Revit.Menu.Command(typeof(cOpenAndModifyFamilies).FullName, SmartBrowserMui.GetString("CommandOpenAndModifyFamilies"), assemblyPath, typeof(cOpenAndModifyFamilies).FullName, Resources.Browser16);
                    openAndModifyFamilies.ToolTip = SmartBrowserMui.GetString("CommandOpenAndModifyFamiliesTooltip");
                    Ac.Revit.Menu.Command updateFamiliesFromLibrary = new Ac.Revit.Menu.Command(typeof(cUpdateFamiliesFromLibrary).FullName,
                        SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibrary"), assemblyPath, typeof(cUpdateFamiliesFromLibrary).FullName, Resources.UpdateFamiliesin_Project16);
                    updateFamiliesFromLibrary.ToolTip = SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibraryTooltip");
                    updateFamiliesFromLibrary.LongDescription = SmartBrowserMui.GetString("CommandUpdateFamiliesFromLibraryTooltipLong");

                    panel.CreatedPanel.AddStackedItems(
                        GetDataFromCreatedMenuItem(modifyFamilies),
                        GetDataFromCreatedMenuItem(openAndModifyFamilies),
                        GetDataFromCreatedMenuItem(updateFamiliesFromLibrary));
                }
                #endregion

                #region Slide
                panel.CreatedPanel.AddSlideOut();
                #endregion

                #region Update Project && Family
                if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPro ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserDemo ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager
                )
                {
                    Ac.Revit.Menu.Command upgradeFamilies = new Ac.Revit.Menu.Command(typeof(cUpgradeFamilies).FullName, SmartBrowserMui.GetString("CommandUpgradeFamilies"),
                        assemblyPath, typeof(cUpgradeFamilies).FullName);
                    upgradeFamilies.ToolTip = SmartBrowserMui.GetString("CommandUpgradeFamiliesTooltip");
                    upgradeFamilies.LongDescription = SmartBrowserMui.GetString("CommandUpgradeFamiliesTooltipLong");
                    Ac.Revit.Menu.Command upgradeProjects = new Ac.Revit.Menu.Command(typeof(cUpgradeProjects).FullName, SmartBrowserMui.GetString("CommandUpgradeProjects"),
                        assemblyPath, typeof(cUpgradeProjects).FullName);
                    upgradeProjects.ToolTip = SmartBrowserMui.GetString("CommandUpgradeProjectsTooltip");
                    upgradeProjects.LongDescription = SmartBrowserMui.GetString("CommandUpgradeProjectsTooltipLong");

                    panel.CreatedPanel.AddStackedItems(
                        GetDataFromCreatedMenuItem(upgradeFamilies),
                        GetDataFromCreatedMenuItem(upgradeProjects));
                    panel.CreatedPanel.AddSeparator();
                }
                #endregion

                #region Family Subcategory                
                if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPro ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserSimple ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPower ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager
                )
                {
                    Ac.Revit.Menu.Command subcategoriesDataLoadConfiguration = new Ac.Revit.Menu.Command(typeof(cSubCategoriesDataLoadConfiguration).FullName,
                        SmartBrowserMui.GetString("commandSubCategoriesDataLoadConfiguration"), assemblyPath, typeof(cSubCategoriesDataLoadConfiguration).FullName);
                    subcategoriesDataLoadConfiguration.ToolTip = SmartBrowserMui.GetString("commandSubCategoriesDataLoadConfigurationTooltip");
                    Ac.Revit.Menu.Command createSubCategory = new Ac.Revit.Menu.Command(typeof(cCreateSubCategory).FullName,
                        SmartBrowserMui.GetString("commandCreateSubCategory"), assemblyPath, typeof(cCreateSubCategory).FullName);
                    createSubCategory.ToolTip = SmartBrowserMui.GetString("commandCreateSubCategoryTooltip");

                    panel.CreatedPanel.AddStackedItems(
                        GetDataFromCreatedMenuItem(subcategoriesDataLoadConfiguration),
                        GetDataFromCreatedMenuItem(createSubCategory));
                    panel.CreatedPanel.AddSeparator();
                }
                #endregion

                #region Unit Conversion
                if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPro ||
                    Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager
                )
                {
                    Ac.Revit.Menu.Command createSharedParameters = new Ac.Revit.Menu.Command(typeof(cCreateSharedParameters).FullName,
                        SmartBrowserMui.GetString("commandCreateSharedParameters"), assemblyPath, typeof(cCreateSharedParameters).FullName, (Bitmap)null);
                    createSharedParameters.ToolTip = SmartBrowserMui.GetString("commandCreateSharedParametersTooltip");

                    Ac.Revit.Menu.Command transferUnits = new Ac.Revit.Menu.Command(typeof(cTransferUnits).FullName,
                        SmartBrowserMui.GetString("CommandTransferUnits"), assemblyPath, typeof(cTransferUnits).FullName);
                    transferUnits.ToolTip = SmartBrowserMui.GetString("CommandTransferUnitsTooltip");
                    transferUnits.LongDescription = SmartBrowserMui.GetString("CommandTransferUnitsTooltipLong");

                    panel.CreatedPanel.AddStackedItems(
                        GetDataFromCreatedMenuItem(createSharedParameters),
                        GetDataFromCreatedMenuItem(transferUnits));
                    panel.CreatedPanel.AddSeparator();
                }
                #endregion

                List<string> buttonsToRemove = new List<string>();
                if (!CollectionUtils.IsNullOrEmptyIList(buttonsToRemove))
                {
                    IList<RibbonItem> createdItems = panel.CreatedPanel.GetItems();
                    if (createdItems != null && createdItems.Count > 0)
                    {
                        foreach (RibbonItem item in createdItems)
                        {
                            if (item != null && buttonsToRemove.Any(x => x == item.Name))
                            {
                                item.Visible = false;
                            }
                        }
                    }
                }
                #endregion
            }
        }

        private static bool RegisterDockablePane(UIControlledApplication application)
        {
            try
            {
#if !PF14
                WpfStylesHack wpfStylesHack = new WpfStylesHack();
#endif
                TreeListViewControlHack tlvHack = new TreeListViewControlHack();
                SmartBrowserUIHack smartBrowserUIHack = new SmartBrowserUIHack();

                string dockablePaneName = SmartBrowserMui.GetString("labelSmartBrowserFree", "Smart Browser Free");
                Guid dockablePaneId = new Guid("{3EB084D6-E6BF-4FD8-B1BA-0D828D0B36AE}");

                if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPro)
                {
                    dockablePaneName = SmartBrowserMui.GetString("labelSmartBrowserPro", "BIM Manager") + " - " + _title;
                    dockablePaneId = new Guid("{6261D91F-86C8-4C29-89AE-13FB2B23ABF8}");
                }
                else if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserPower)
                {
                    dockablePaneName = SmartBrowserMui.GetString("labelSmartBrowserPower", "Team Leader") + " - " + _title;
                    dockablePaneId = new Guid("{F67A59EB-E598-4793-A73C-3EF4DD3062CF}");
                }
                else if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserSimple)
                {
                    dockablePaneName = SmartBrowserMui.GetString("labelSmartBrowserSimple", "Team Member") + " - " + _title;
                    dockablePaneId = new Guid("{9B04A1CA-A411-42FE-832A-B0EE189FBED2}");
                }
                else if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserDemo)
                {
                    dockablePaneName = SmartBrowserMui.GetString("labelSmartBrowserDistributor", "Distributor") + " - " + _title;
                    dockablePaneId = new Guid("{9B959331-DF62-4EE4-966C-B3657937D63C}");
                }
                else if (Core.SmartBrowserVersion == SmartBrowserType.SmartBrowserManager)
                {
                    dockablePaneName = SmartBrowserMui.GetString("labelSmartBrowserLibraryManager", "Library Manager") + " - " + _title;
                    dockablePaneId = new Guid("{5045d5c8-dc02-49cd-9382-13b8db1ba45b}");
                }

                cSmartBrowserVisibilityToggle.SmartBrowserDockPaneId = dockablePaneId;
                cSmartBrowserVisibilityToggle.SmartBrowserDockablePaneId = new DockablePaneId(cSmartBrowserVisibilityToggle.SmartBrowserDockPaneId);
                SmartBrowserMainView panel = new SmartBrowserMainView(new SmartBrowserMainViewModelProvider(Core.SmartBrowserVersion, new ActionExecutor(application),eventAggregator));

                application.RegisterDockablePane(cSmartBrowserVisibilityToggle.SmartBrowserDockablePaneId, dockablePaneName, panel);
                application.DockableFrameVisibilityChanged += (sender, e) =>
                {
                    if (e.PaneId == cSmartBrowserVisibilityToggle.SmartBrowserDockablePaneId && e.DockableFrameShown == false)
                    {
                        eventAggregator.GetEvent<SmartBrowserHideEvent>().Publish();
                    }
                };
                application.DockableFrameFocusChanged += (sender, e) =>
                {
                    if (e.PaneId != cSmartBrowserVisibilityToggle.SmartBrowserDockablePaneId)
                    {
                        eventAggregator.GetEvent<SmartBrowserHideEvent>().Publish();
                    }
                };
                return true;
            }
            catch (Exception ex)
            {
                LoggingUtilities.WriteToLogFile(ex.Message);
            }
            return false;
        }

        #region Old methods
        private static void GetSmartBrowserImage(ref System.Drawing.Bitmap sbImg, ref System.Drawing.Bitmap sbImgL)
        {
            try
            {
                string directoryName = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string componentImageFileName = CurrentComponent.Component.Parameters.GetValue("ImageFileName");
                if (componentImageFileName != null)
                {
                    string componentImageFilePath = Path.Combine(directoryName, componentImageFileName);
                    if (InputOutputUtilities.FileExists(componentImageFilePath))
                    {
                        sbImg = new Bitmap(componentImageFilePath);
                        sbImgL = new Bitmap(componentImageFilePath);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        private static bool CheckForUpdate()
        {
            bool result = false;
            try
            {
                string appShortName = CurrentComponent.Component.Parameters.GetValue("AppShortName");
                if (!String.IsNullOrWhiteSpace(appShortName))
                {
                    string updateUrl = string.Empty;
                    result = VersionCheck.IsUpdateRequiredForCurrentBuild(appShortName, ref updateUrl,
                        CurrentPackage.Package.Definition.Id, CurrentPackage.Package.VersionMinor, CurrentPackage.Package.Definition.VersionMajor, CurrentPackage.Package.VersionBuild);
                    cUpdate.UpdateUrl = updateUrl;
                }
            }
            catch
            {
            }
            return result;
        }

        private static void SetBitmapForPushData(Autodesk.Revit.UI.PushButtonData mainButton, Bitmap image, Bitmap imageLarge, bool update)
        {
            mainButton.Image = ImageUtils.BitmapToImageSource(image);
            mainButton.LargeImage = ImageUtils.BitmapToImageSource(imageLarge);
            if (update)
            {
                try
                {
                    Image largeImage = imageLarge;
                    ImageUtils.AddUpdateImage(ref largeImage, Resources.RecommendedUpdate32);
                    mainButton.LargeImage = ImageUtils.BitmapToImageSource(new Bitmap(largeImage));
                }
                catch
                {
                }
            }

        }

        private static PushButtonData GetDataFromCreatedMenuItem(Ac.Revit.Menu.Command command)
        {
            PushButtonData data = new PushButtonData(command.Name, command.Text, command.AssemblyPath, command.ClassName);
            data.ToolTip = command.ToolTip;
            if (command.CreatedButton != null)
            {
                data.Image = command.CreatedButton.Image;
                data.LargeImage = command.CreatedButton.LargeImage;
                data.ToolTipImage = command.CreatedButton.ToolTipImage;
                data.LongDescription = command.CreatedButton.LongDescription;
            }
            else
            {
                data.Image = ImageUtils.BitmapToImageSource(command.LargeImage);
                data.LargeImage = ImageUtils.BitmapToImageSource(command.LargeImage);
                data.ToolTipImage = ImageUtils.BitmapToImageSource(command.ToolTipImage);
                data.LongDescription = command.LongDescription;
            }
            data.SetContextualHelp(new ContextualHelp(ContextualHelpType.Url, cEHelpWeb.GetHelpURL()));
            return data;
        }
    }
}
