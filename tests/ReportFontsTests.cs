/*
 * Checks that each report embeds a single font family: LiberationSans for the roadmap, Roboto for
 * the holding comparison.
 */
using Elladex.Reports.Models;

namespace Elladex.Reports.Tests;

public class ReportFontsTests
{
    private static string[] FontNames(QuestPDF.Fluent.Document document)
    {
        using var pdf = Pdf.Read(document);
        // Embedded subsets are named with a six letter tag: "ABCDEF+Roboto-Bold".
        return pdf.GetPages().SelectMany(page => page.Letters)
            .Select(letter => letter.FontName.Split('+').Last().Split('-')[0]).Distinct().ToArray();
    }

    [Fact]
    public void ReportsRenderWithTheEmbeddedFonts()
    {
        var roadmap = new TechnologyRoadmapReportData { ReportTitle = "Карта", CropName = "Ячмень" };
        var holding = new HoldingComparisonReportData { ReportTitle = "Сравнение" };

        Assert.Equal(["LiberationSans"], FontNames(roadmap.CreateDocument()));
        Assert.Equal(["Roboto"], FontNames(holding.CreateDocument()));
    }
}
