/*
 * Keeps add-in settings in the current application domain's named data slots, so any code loaded
 * into the same domain reads the same values by key. Every setter goes through SetValue and every
 * getter through GetValue, which wrap AppDomain.SetData and GetData, discard exceptions and return
 * a per-call default when a key is absent or null. InitAppDomain seeds the localization, help URL
 * and product keys and clears the active function. The product checks then compare the stored
 * subproduct values against fixed tokens. Values go in as strings and come back through ToString.
 */
using System;

namespace DalsaNo.Utilities.AppDomainUtils
{
    public class ConfigAppDomain
    {
        /// <summary>
        /// These key names are mutable public statics, not constants, so assigning a new string to
        /// one redirects every later read and write through the methods that use it, while values
        /// stored under the old key stay where they are.
        /// </summary>
        public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";
        public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";
        public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";

        //--------------------------------------------------
        //-------- LIBRARY DATA PATH ---------------
        //--------------------------------------------------
        /// <summary>
        /// Retrieves the full component library file path from the current application domain.
        /// </summary>
        /// <returns>
        /// Returns the stored file path, or an empty string if it is not set.
        /// </returns>
        public static string GetComponentLibaryPathToMetricOrImperial()
        {
            // Reads the LibraryPathFull key, which is separate from the LibraryPath key written by
            // SetComponentLibaryPath, so setting that path does not change this result; an absent
            // key gives an empty string.
            return GetValue("PelreLiaRevitBidExtentionsD80.LibraryPathFull", "").ToString();
        }

        //--------------------------------------------------
        //-------- LIBRARY DATA PATH ---------------
        //--------------------------------------------------
        public static void SetComponentLibaryPath(string path)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsD80.LibraryPath", path);
            }
            catch { }
        }

        public static string GetComponentLibaryPath()
        {
            return GetValue("PelreLiaRevitBidExtentionsD80.LibraryPath", "").ToString();
        }

        //--------------------------------------------------
        //-------- LIBRARY DATA PATH ---------------
        //--------------------------------------------------

        public static void SetComponentLibaryPathDomain(string path)
        {
            try
            {
                // The domain library path has its own key, independent of the component library
                // path above, so the two can hold different folders at the same time.
                SetValue("DalsaNo.Domain.LibraryPath", path);
            }
            catch { }
        }

        public static string GetComponentLibaryPathDomain()
        {
            try
            {
                object data = GetValue("DalsaNo.Domain.LibraryPath", "");
                // GetValue returns its default rather than null for a missing key, so the null
                // branch matters only if a stored object's ToString returns null.
                return data == null ? "" : data.ToString();
            }
            catch { }
            return "";
        }

        //--------------------------------------------------
        //-------- DATA FOLDER PATH ---------------
        //--------------------------------------------------


        public static string GetComponentDataFolderPathDomain()
        {
            try
            {
                // As with the domain library path, an absent key, a stored null or any failure all
                // yield an empty string.
                object data = GetValue("Ac.Domain.DataFolderPath", "");
                return data == null ? "" : data.ToString();
            }
            catch { }
            return "";
        }

        //--------------------------------------------------
        //-------- Functions ---------------
        //--------------------------------------------------

        public static void SetValue(string code, string value)
        {
            try
            {
                // SetData stores the value in the current application domain, where every assembly
                // loaded into it can read it until the key is overwritten; failures are discarded,
                // so a caller gets no sign that a write did not happen.
                AppDomain.CurrentDomain.SetData(code, value);
            }
            catch { }
        }

        public static string GetValue(string code, string defaultValue)
        {


            try
            {
                // GetData returns object, and non-string values are converted with ToString, so
                // whatever type was stored under the key is read back as text.
                var result = AppDomain.CurrentDomain.GetData(code);
                // A stored null and a missing key both fall back to defaultValue, so callers cannot
                // tell "set to null" from "never set".
                if (result != null)
                {
                    return result.ToString();
                }
                else
                {
                    return defaultValue;
                }
            }
            catch { }

            // Reached only when GetData throws; the exception is discarded and the caller's
            // default is returned.
            return defaultValue;
        }

        public static bool IsSmartDocumentation()
        {
            // The == comparison is ordinal and case-sensitive, so a stored "documentation" does
            // not match; either subproduct key holding exactly DOCUMENTATION is enough for true.
            if (GetValue("ApplicationData_SubProductD80", "") == "DOCUMENTATION")
                return true;
            if (GetValue("ApplicationData_SubProductD80CLT", "") == "DOCUMENTATION")
                return true;
            return false;
        }

        public static bool IsWoodFramingClt()
        {
            // Only the main subproduct key is consulted here, not the CLT variant that
            // IsSmartDocumentation also checks; the value must be exactly CLT or OAK.
            if (GetValue("ApplicationData_SubProductD80", "") == "CLT" || GetValue("ApplicationData_SubProductD80", "") == "OAK")
                return true;

            return false;
        }

        public static bool IsWoodFramingCltOrSmartDocumentation()
        {
            // The documentation check runs only when the wood-framing check is false; the result
            // is true if either holds.
            if (IsWoodFramingClt())
                return true;
            if (IsSmartDocumentation())
                return true;
            return false;
        }

        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductD80, string ApplicationData_SubProductD80, string HelpURL)
        {
            try
            {

                // Seeds the keys read back by GetHelpUrl, IsSmartDocumentation and
                // IsWoodFramingClt; ActiveFunction is reset last, so each initialization starts
                // with no active function recorded.
                SetValue("PelreLiaRevitBidExtentionsD80.LocalizationLanguage", LocalizationLanguage);
                SetValue("PelreLiaRevitBidExtentionsD80.HelpURL", HelpURL);
                SetValue("ApplicationData_ProductD80", ApplicationData_ProductD80);
                SetValue("ApplicationData_SubProductD80", ApplicationData_SubProductD80);
                // SetValue swallows its own errors, so this is the one step whose exception can
                // reach the catch; if it throws, the ActiveFunction reset after it is skipped and
                // nothing is reported.
                DalsaNo.ProgressBar.Progress.HideCancelButton();
                SetValue("PelreLiaRevitBidExtentionsD80.ActiveFunction", "");

            }
            catch (Exception)
            {
            }
        }

        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductD80, string ApplicationData_SubProductD80, string HelpURL, string ComponentDisplayName)
        {
            // Runs the four-value initialization first and then stores the display name, which is
            // written even when the initialization swallowed an error.
            InitAppDomain(LocalizationLanguage, ApplicationData_ProductD80, ApplicationData_SubProductD80, HelpURL);
            SetComponentDisplayName(ComponentDisplayName);
        }

        public static void SetComponentDisplayName(string ComponentDisplayName)
        {
            SetValue("PelreLiaRevitBidExtentionsD80.ComponentDisplayName", ComponentDisplayName);
        }

        public static void SetComponentName(string componentName)
        {
            SetValue("PelreLiaRevitBidExtentionsD80.ComponentName", componentName);
        }

        public static string GetComponentDisplayName()
        {
            return GetValue("PelreLiaRevitBidExtentionsD80.ComponentDisplayName", "").ToString();
        }

        public static void SetActiveFunction(string value)
        {
            SetValue("PelreLiaRevitBidExtentionsD80.ActiveFunction", value);
        }

        public static string GetActiveFunction()
        {
            return GetValue("PelreLiaRevitBidExtentionsD80.ActiveFunction", "").ToString();
        }

        public static string GetComponentName()
        {
            // Unlike most getters here, an unset component name falls back to a fixed non-empty
            // name rather than an empty string.
            return GetValue("PelreLiaRevitBidExtentionsD80.ComponentName", "tools4revit").ToString();
        }

        public static void SetDisplayVersion(string displayVersion)
        {
            SetValue("PelreLiaRevitBidExtentionsD80.DisplayVersion", displayVersion);
        }

        public static string GetDisplayVersion()
        {
            return GetValue("PelreLiaRevitBidExtentionsD80.DisplayVersion", "").ToString();
        }

        public static void SetComponentProgramDataForlder(string programDataFolder)
        {
            SetValue("PelreLiaRevitBidExtentionsD80.ProgramDataForlder", programDataFolder);
        }

        public static string GetComponentProgramDataForlder()
        {
            return GetValue("PelreLiaRevitBidExtentionsD80.ProgramDataForlder", "").ToString();
        }

        public static void ShowHelp()
        {
            try
            {
                string url = GetHelpUrl();
                // Any exception from reading the URL or opening the link is discarded, so a failed
                // help request is silent.
                if (url != null)
                {
                    Ac.Gui.Controls.HttpLinkLauncher.OpenLink(url);
                }
            }
            catch (Exception)
            {
            }
        }

        public static string GetHelpUrl(string defaultValue = "")
        {
            // The caller's default is returned when no help URL has been stored, for example
            // before InitAppDomain runs.
            return GetValue("PelreLiaRevitBidExtentionsD80.HelpURL", defaultValue);
        }



        public static void SetComponentLibraryUnitType(string unitType)
        {
            try
            {
                SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);
            }
            catch { }
        }

        public static string GetComponentLibraryUnitType()
        {
            try
            {
                return GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
            }
            catch { }
            return "";
        }



        public static string GetHelpAdress(Ac.Products.Component component)
        {
            try
            {
                // The value of the AppGuid parameter selects the help URL; a null component throws
                // inside the try and ends in the empty-string return.
                var appGuid = component.Parameters.Find(x => x.Key == "AppGuid");
                if (appGuid != null && !string.IsNullOrWhiteSpace(appGuid.Value))
                {
                    // Help URLs are stored per application under the AppGuid value plus a HelpUrl
                    // suffix, so an AppGuid of abc gives the key abcHelpUrl.
                    string key = appGuid.Value + "HelpUrl";
                    string value = GetValue(key, "");
                    // A stored blank or whitespace-only URL counts as missing, so string.Empty is
                    // returned instead of the blank value.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        return value;
                    }
                }
            }
            catch { }
            return string.Empty;
        }

        public static void SetDesiredLanguage(string twoLetterIsoLanguage)
        {
            // Null, empty or whitespace input is stored as en, so this setter never leaves a blank
            // language in the key.
            if (string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
            {
                twoLetterIsoLanguage = "en";
            }
            SetValue(DesiredLanguageDomainKey, twoLetterIsoLanguage);
        }

        public static string GetDesiredLanguage(string defaultValue = "en")
        {
            // The default applies only when the key was never set or holds null; a blank value
            // written directly through SetValue is returned as it is.
            return GetValue(DesiredLanguageDomainKey, defaultValue);
        }

        public static string GetDockVendorDomainValue(string defaultValue)
        {
            return GetValue(SmartDockVendorDomainKey, defaultValue);
        }
        public static string GetPanelNameBySmartDock()
        {
            // Falls back to a fixed panel name when no vendor panel name has been stored.
            return GetValue(SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
        }


        public static void SetProductBrand(string productBrand)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsD80.ProductBrand", productBrand);
            }
            catch
            {

            }
        }
        public static string GetProductBrand()
        {
            try
            {
                // An unset brand reads as the literal None rather than as an empty string.
                return GetValue("PelreLiaRevitBidExtentionsD80.ProductBrand", "None");
            }
            catch
            {

            }
            return "None";
        }
    }


}
