using System.Runtime.CompilerServices;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;
using UglyToad.PdfPig;

namespace Elladex.Reports.Tests;

/// <summary>
/// Generates a report as a caller would and reads the PDF back.
/// </summary>
internal static class Pdf
{
    [ModuleInitializer]
    internal static void DeclareLicenceAndUseOnlyEmbeddedFonts()
    {
        QuestPDF.Settings.License = LicenseType.Community;
        QuestPDF.Settings.UseSystemFonts = false;
    }

    public static PdfDocument Read(Document document) => PdfDocument.Open(document.GeneratePdf());

    /// <summary>
    /// The text of each page.
    /// </summary>
    public static string[] Pages(Document document)
    {
        using var pdf = Read(document);
        return pdf.GetPages().Select(page => page.Text).ToArray();
    }
}
