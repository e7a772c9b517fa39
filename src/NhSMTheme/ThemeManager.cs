/*
 * Loads a named theme by merging the XAML at Themes/<name>/Theme.xaml from the assembly holding
 * ThemeManager into a WPF resource dictionary. LoadTheme builds that relative path, and
 * LoadResources turns it into a pack URI and merges it. Any failure on the way is rethrown as a
 * ThemeNotFoundException.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Reflection;
using System.Windows.Controls;

namespace NhSMTheme
{
    static class ThemeManager
    {
        public static bool LoadTheme(ResourceDictionary resources, string themeName)
        {
            try
            {
                LoadResources(resources, "Themes/" + themeName + "/Theme.xaml");
                return true;
            }
            catch
            {
                throw new ThemeNotFoundException("Theme " + themeName + " not found");
            }
        }
        static void LoadResources(ResourceDictionary resources, string xamlResourceFile)
        {
            string appName = typeof(ThemeManager).Assembly.GetName().Name; // Include file name to form a full path to Assembly

            // e.g. "pack://application:,,,/testPresenterFramework;component/Themes/Default/Theme.xaml
            string resourceUri = "pack://application:,,,/" + appName + ";component/" + xamlResourceFile; 
            ResourceDictionary newTheme = new ResourceDictionary();
            Uri uri = new Uri(resourceUri);
            newTheme.Source = uri;
            // Merging adds rather than replaces, so each successful call stacks another
            // dictionary; for a key defined twice, the dictionary merged last wins.
            resources.MergedDictionaries.Add(newTheme);
        }


    }
}
