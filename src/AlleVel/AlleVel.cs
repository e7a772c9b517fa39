/*
 * Loads a named theme from XAML compiled into this assembly and merges it into a caller's resource
 * dictionary, turning any load failure into ThemeNotFoundException.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows.Automation.Peers;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace AlleVel
{
    internal static class AlleVel
    {
        public static bool LoadTheme(ResourceDictionary resources, string themeName)
        {
            try
            {
                LoadResources(resources, "AlleVel/" + themeName + "/Theme.xaml");
                return true;
            }
            catch
            {
                // Every exception becomes ThemeNotFoundException and the original is not kept as
                // its inner exception, so LoadTheme either returns true or throws.
                throw new ThemeNotFoundException("Theme " + themeName + " not found");
            }
        }
        
        private static void LoadResources(ResourceDictionary resources, string xamlResourceFile)
        {
            ResourceDictionary resourceDictionary = new ResourceDictionary();

            // Resolved against this class's own assembly, so themes must be built into it. For
            // theme "X" the path ends in ";component/AlleVel/X/Theme.xaml".
            string assemblyName = typeof(AlleVel).Assembly.GetName().Name;

            var path = "pack://application:,,,/" + assemblyName + ";component/" + xamlResourceFile;
            var uri = new Uri(path);
            // Assigning Source loads the dictionary at once, so a missing theme file throws here,
            // before anything is merged.
            resourceDictionary.Source = uri;

            // Because it is merged last, its keys override same-named keys in dictionaries merged
            // earlier.
            resources.MergedDictionaries.Add(resourceDictionary);
        }
    }
}
