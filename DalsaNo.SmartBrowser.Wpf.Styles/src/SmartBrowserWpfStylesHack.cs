/*
 * Load constructs an instance, and that instance's constructor calls PreloadHack.Load.
 */
using DalsaNo.Wpf.Hack;

namespace DalsaNo.SmartBrowser.Wpf.Styles
{
	/// <summary>
	/// Preloads the styles.
	/// </summary>
	public class SmartBrowserWpfStylesHack
	{
		public SmartBrowserWpfStylesHack()
		{
			PreloadHack.Load();
		}

		public static void Load()
		{
			// The instance is discarded; only the constructor's call matters.
			new SmartBrowserWpfStylesHack();
		}

	}
}
