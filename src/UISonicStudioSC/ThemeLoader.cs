/*
 * Loads BriveriaROGTheme into the given dictionary; if that throws, it logs the message to the
 * console and loads BriveriaStrixTheme, whose failure reaches the caller.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using NhSMTheme;

namespace UISonicStudioSC
{
    class ThemeLoader
    {
        public static void LoadAssociatedTheme(ResourceDictionary control)
        {
            try
            {
                ThemeManager.LoadTheme(control, "BriveriaROGTheme");
            }
            catch(Exception e)
            {
                Console.WriteLine(e.Message);
                ThemeManager.LoadTheme(control, "BriveriaStrixTheme");
            }
        }
    }
}
