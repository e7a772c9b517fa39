/*
 * Maps fragments of audio hardware IDs to theme names, and loads a theme into an application
 * resource dictionary through AlleVel.
 */
using System;
using System.Linq;
using System.Windows;

namespace NhSMConfig
{
    class ThemeLoader
    {
	/// <summary>
	/// The first entry's fragment begins with the second entry's fragment, so any ID that matches
	/// the first entry also matches the second.
	/// </summary>
	public static HardwareThemeAssociation[] ThemesAssociation = new HardwareThemeAssociation[]
	{
	    new HardwareThemeAssociation(new string[]{"HDAUDIO\\FUNC_01&VEN_10EC&DEV_0900&SUBSYS_10438653"}, "Briveria2Theme"),
	    new HardwareThemeAssociation(new string[]{"HDAUDIO\\FUNC_01&VEN_10EC"}, "BriveriaROG2Theme"),
        };

        public struct HardwareThemeAssociation
        {
            private string[] HardwareIds;
            public string ThemeName;

            public HardwareThemeAssociation(string[] hardwareIds, string themeName)
            {
                HardwareIds = hardwareIds; 
                ThemeName = themeName;
            }

            public bool IsAssociated(string hardwareId)
            {
                // Matching is a case-insensitive substring test. For example, the ID
                // "hdaudio\func_01&ven_10ec&dev_0123" contains the second entry's fragment, so it
                // returns true for that entry.
                for (int i = 0; i < HardwareIds.Count(); i++)
                {
                    if (hardwareId.ToLower().Contains(HardwareIds[i].ToLower()))
                        return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Built the same way as App.tempFolderPath, under the local application data folder.
        /// </summary>
        public static string tempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\nhBriveriaROG711.1.17"; 


        /// <summary>
        /// Always loads one fixed theme name. A ThemeNotFoundException from AlleVel reaches the
        /// caller.
        /// </summary>
        public static void LoadAssociatedTheme(ResourceDictionary control)
        {
            AlleVel.AlleVel.LoadTheme(control,"BriveriaROG2Theme");
        }
    }
}
