/*
 * Checks that five labels fit on one page. The report title goes only into the PDF metadata, and
 * the page's visible text is just the item names in order, with no codes or title.
 */
using Elladex.Reports.Models;

namespace Elladex.Reports.Tests;

public class WorkPlaceQrReportTests
{
    [Fact]
    public void PrintsOneNamedLabelPerItemUnderTheReportTitle()
    {
        var data = new WorkPlaceQrReportData
        {
            ReportTitle = "QR-метки рабочих мест",
            Items = Enumerable.Range(1, 5)
                .Select(i => new WorkPlaceReportItemDto { Code = $"WP-{i}", Name = $"Место {i}" }).ToArray(),
        };

        using var pdf = Pdf.Read(data.CreateDocument());

        Assert.Equal("QR-метки рабочих мест", pdf.Information.Title);
        var page = Assert.Single(pdf.GetPages());
        Assert.Equal("Место 1Место 2Место 3Место 4Место 5", page.Text);
    }
}
