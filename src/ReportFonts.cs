using QuestPDF.Drawing;
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Elladex.Reports;

/// <summary>
/// If you embed fonts, call this once before rendering reports:
/// ReportFonts.EnsureRegistered();
/// </summary>
public static class ReportFonts
{
    public const string Sans = "Liberation Sans";

    public const string HoldingSans = "Roboto";

    /// <summary>
    /// Lazy runs Register at most once, even under concurrent calls. If Register throws, that
    /// exception is cached and rethrown on every later call.
    /// </summary>
    private static readonly Lazy<bool> _registered = new(Register);
    public static void EnsureRegistered() => _ = _registered.Value;

    private static bool Register()
    {
        // Fonts embedded as assembly resources (*.ttf)
        Assembly asm = typeof(ReportFonts).Assembly;
        // Matches the extension in any case. Resources with other extensions are skipped.
        foreach (string name in asm.GetManifestResourceNames()
                                   .Where(n => n.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase)))
        {
            using Stream stream = asm.GetManifestResourceStream(name)!;
            FontManager.RegisterFontFromStream(stream);
        }
        // The result only gives Lazy a value to hold.
        return true;
    }
}
