// Stand-in for the Telerik UI library (theme plumbing), written from the project's callers alone:
// theme components register the themes they read from their own assembly's embedded resources.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;

namespace Telerik.WinControls
{
    public class RadThemeComponentBase : Component
    {
    }

    public enum ThemeStorageType { Resource }

    /// <summary>A registered theme: its name and the settings read from its resources.</summary>
    public class Theme
    {
        public string Name { get; internal set; }
        public Dictionary<string, string> Settings { get; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Reads a theme resource (&lt;Theme Name="..."&gt;&lt;Setting Name="..." Value="..."/&gt;...&lt;/Theme&gt;)
    /// from the calling assembly's manifest and registers it under its name; resources of the same
    /// theme add their settings to it. A missing or unreadable resource registers nothing.
    /// </summary>
    public static class ThemeResolutionService
    {
        private static readonly Dictionary<string, Theme> themes = new Dictionary<string, Theme>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool LoadPackageResource(string resourcePath)
        {
            return Register(Assembly.GetCallingAssembly(), resourcePath);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RegisterThemeFromStorage(ThemeStorageType storageType, string themeLocation)
        {
            Register(Assembly.GetCallingAssembly(), themeLocation);
        }

        public static Theme GetTheme(string themeName)
        {
            lock (themes)
            {
                Theme theme;
                return themes.TryGetValue(themeName, out theme) ? theme : null;
            }
        }

        private static bool Register(Assembly assembly, string name)
        {
            try
            {
                using (Stream stream = assembly.GetManifestResourceStream(name))
                {
                    if (stream == null)
                        return false;
                    XmlDocument doc = new XmlDocument();
                    doc.Load(stream);
                    string themeName = doc.DocumentElement.GetAttribute("Name");
                    if (themeName == "")
                        return false;
                    lock (themes)
                    {
                        Theme theme;
                        if (!themes.TryGetValue(themeName, out theme))
                            themes[themeName] = theme = new Theme { Name = themeName };
                        foreach (XmlElement setting in doc.DocumentElement.SelectNodes("Setting"))
                            theme.Settings[setting.GetAttribute("Name")] = setting.GetAttribute("Value");
                    }
                    return true;
                }
            }
            catch (XmlException)
            {
                return false;
            }
        }
    }
}

namespace Telerik.WinControls.Themes
{
    // Theme components the forms place but the project does not ship; they load no resources.
    public class VistaTheme : RadThemeComponentBase { }
    public class AquaTheme : RadThemeComponentBase { }
    public class BreezeTheme : RadThemeComponentBase { }
    public class DesertTheme : RadThemeComponentBase { }
}
