/*
 * Prints a sheet of bordered QR labels, four per row on a borderless A4 portrait page. Each item
 * yields one label with its Code drawn as an SVG QR code and its Name below it. The table flows
 * onto further pages as items continue. The report title is also stored as the PDF title metadata.
 */
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace Elladex.Reports.Models;

public sealed class WorkPlaceQrReportData : BaseReportData
{
    /// <summary>
    /// Defaults to an empty array, so a freshly created instance never has null Items.
    /// </summary>
    public IReadOnlyCollection<WorkPlaceReportItemDto> Items { get; set; } =
        Array.Empty<WorkPlaceReportItemDto>();
}

public class WorkPlaceReportItemDto
{
    /// <summary>
    /// Code is the value encoded in the QR image, and Name is the caption printed under it.
    /// </summary>
    public string Code { get; set; }
    public string Name { get; set; }
}

public static class WorkPlaceQrReport
{
    private const float LabelBorderWidth = 0.5f;

    public static Document CreateDocument(this WorkPlaceQrReportData data)
    {
        ReportFonts.EnsureRegistered();
        return Document.Create(document =>
        {
            document.Page(page =>
            {
                page.Margin(0);
                page.Size(PageSizes.A4.Portrait());
                page.DefaultTextStyle(x => x.FontFamily(ReportFonts.Sans).FontSize(9));

                page.Content().Table(table =>
                {
                    const float labelHeight = 55;
                    // Four labels of 52.3 mm take 209.2 mm, just inside the 210 mm A4 width at
                    // zero margin. Five 55 mm rows (275 mm) fit in the 297 mm height, giving 20
                    // labels a page.
                    const float labelWidth = 52.3f;
                    const float qrCodeSize = 45;

                    // compose table definition
                    table.ColumnsDefinition(def =>
                    {
                        def.RelativeColumn();
                        def.RelativeColumn();
                        def.RelativeColumn();
                        def.RelativeColumn();
                    });

                    // add data
                    foreach (var qrCodeItem in data.Items)
                    {
                        // The fixed height and width keep each label the same size whatever its
                        // text length.
                        table.Cell()
                            .Height(labelHeight, Unit.Millimetre)
                            .Width(labelWidth, Unit.Millimetre)
                            .Container()
                            .Border(LabelBorderWidth)
                            .PaddingTop(1, Unit.Millimetre)
                            .PaddingHorizontal(1, Unit.Millimetre)
                            .Column(innerCol =>
                            {
                                innerCol.Item().AlignCenter()
                                    .AlignTop()
                                    .Height(qrCodeSize, Unit.Millimetre)
                                    .Svg(Utils.CreateSvgQr(qrCodeItem.Code));
                                // Long names are cut to two lines ending in "..." so the caption
                                // stays within the label height.
                                innerCol.Item().AlignCenter().Text(qrCodeItem.Name).Bold().ClampLines(2,
                                    "...");
                            });
                    }
                });
            });
        }).WithMetadata(new DocumentMetadata
        {
            Title = data.ReportTitle,
        });
    }
}
