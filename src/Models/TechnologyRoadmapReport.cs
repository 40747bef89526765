/*
 * Builds a landscape A4 PDF of a crop technology map with QuestPDF. CreateDocument lays out one
 * page flow: a header with the title and crop details, a table of stages and their work rows, an
 * optional block of summary cards, and a footer with the generation date and page count. The
 * private Compose methods each fill one container from the same data object. Cell and FormatNumber
 * give table cells and decimal values one shared look.
 */
using System.Globalization;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace Elladex.Reports.Models;

public static class TechnologyRoadmapReport
{
    /// <summary>
    /// Palette: InkColor for the title and header rules, StageColor for stage bands and card heads,
    /// RuleColor for row and card borders, GridColor for vertical cell lines and group separators.
    /// </summary>
    private const string InkColor = "#000000";
    private const string StageColor = "#EFEFEF";
    private const string RuleColor = "#8C8C8C";
    private const string GridColor = "#DADADA";

    public static Document CreateDocument(this TechnologyRoadmapReportData data)
    {
        // Fonts are registered before composing because the default text style names
        // ReportFonts.Sans.
        ReportFonts.EnsureRegistered();
        return Document.Create(document =>
        {
            document.Page(page =>
            {
                page.Size(PageSizes.A4.Landscape());
                page.Margin(12, Unit.Millimetre);
                page.DefaultTextStyle(x => x.FontFamily(ReportFonts.Sans).FontSize(9));

                page.Content().Column(col =>
                {
                    col.Item().Element(c => ComposeHeader(c, data));

                    col.Item().PaddingTop(4, Unit.Millimetre)
                        .Element(c => ComposeTable(c, data));

                    // With no summary sections the summary block and its heading are left out
                    // entirely.
                    if (data.Summary.Count > 0)
                    {
                        // ShowEntire keeps the summary cards together, so the block moves to the
                        // next page rather than splitting across two.
                        col.Item().PaddingTop(6, Unit.Millimetre).ShowEntire()
                            .Element(c => ComposeSummary(c, data));
                    }
                });

                page.Footer().Row(row =>
                {
                    row.RelativeItem().Text($"Сформировано {data.GeneratedAt:dd.MM.yyyy}").FontSize(8)
                        .FontColor(Colors.Grey.Darken1);
                    row.RelativeItem().AlignRight().Text(t =>
                    {
                        t.DefaultTextStyle(s => s.FontSize(8).FontColor(Colors.Grey.Darken1));
                        t.Span("Стр. "); t.CurrentPageNumber(); t.Span(" из "); t.TotalPages();
                    });
                });
            });
        });
    }

    private static void ComposeHeader(IContainer container, TechnologyRoadmapReportData data)
    {
        container.Column(col =>
        {
            col.Item().Text(data.ReportTitle).FontSize(15).Bold().FontColor(InkColor);
            col.Item().PaddingTop(2, Unit.Millimetre).Text(text =>
            {
                // Info skips blank values, so missing details leave no empty label in the line.
                Info(text, "Культура", data.CropName);
                Info(text, "Плановая урожайность", FormatNumber(data.PlanningYield) + " ц/га");
                Info(text, "Схема питания", data.NutritionScheme);
                Info(text, "Схема защиты", data.ProtectionScheme);
            });
            if (!string.IsNullOrWhiteSpace(data.Comment))
            {
                col.Item().PaddingTop(1, Unit.Millimetre).Text("Комментарий: " + data.Comment);
            }
        });
    }

    private static void Info(TextDescriptor text, string title, string value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return;
        }

        // The label is semibold, and five trailing spaces separate this pair from the next one on
        // the same wrapped line.
        text.Span(title + ": ").SemiBold();
        text.Span(value + "     ");
    }

    private static void ComposeTable(IContainer container, TechnologyRoadmapReportData data)
    {
        container.Table(table =>
        {
            table.ColumnsDefinition(def =>
            {
                // Eight columns, matching the eight header titles and the eight cells each row
                // emits. Fixed widths are in points, and the relative columns share the rest in a
                // 3 : 2.2 : 2.2 : 4 : 2.2 ratio.
                def.ConstantColumn(22);
                def.ConstantColumn(58);
                def.RelativeColumn(3);
                def.RelativeColumn(2.2f);
                def.RelativeColumn(2.2f);
                def.RelativeColumn(4f);
                def.ConstantColumn(52);
                def.RelativeColumn(2.2f);
            });

            table.Header(header =>
            {
                // Table header cells repeat at the top of each page the table spans.
                foreach (var title in new[] { "№", "Месяц", "Работа", "Техника", "Агрегат", "ТМЦ (норма на 1 га)", "Топливо", "Комментарий" })
                {
                    header.Cell().BorderTop(1.2f).BorderBottom(1.2f).BorderColor(InkColor)
                        .PaddingVertical(3).PaddingHorizontal(3).AlignCenter()
                        .Text(title).Bold();
                }
            });

            foreach (var stage in data.Stages)
            {
                // Each stage opens with a shaded band spanning all eight columns, so the next row
                // starts at the first column again.
                table.Cell().ColumnSpan(8).Background(StageColor).BorderBottom(0.5f).BorderColor(RuleColor)
                    .Padding(3).Text(stage.Name).Bold();

                foreach (var row in stage.Rows)
                {
                    // The cells below must stay in column order and number exactly eight. A
                    // missing or extra cell shifts every later row.
                    Cell(table).AlignCenter()
                        .Text(row.Number.ToString(CultureInfo.InvariantCulture));

                    Cell(table).Text(row.Month);

                    // Child rows are indented by 8 points and set in italics under their parent
                    // work.
                    Cell(table).PaddingLeft(row.IsChild ? 8 : 0)
                        .Text(row.Work).Italic(row.IsChild);

                    Cell(table).Text(row.Technique);

                    Cell(table).Text(row.Machinery);

                    Cell(table).Column(c =>
                    {
                        // Each material line stacks on its own line in one cell. An empty list
                        // still yields the cell, so the row keeps its shape.
                        foreach (var line in row.Materials)
                        {
                            c.Item().Text(line);
                        }
                    });

                    Cell(table).Text(row.Fuel);

                    Cell(table).Text(row.Comment);
                }
            }
        });
    }

    private static void ComposeSummary(IContainer container, TechnologyRoadmapReportData data)
    {
        container.Column(col =>
        {
            col.Item().Text("Сводные данные по техкарте (на 1 га)").FontSize(11).Bold()
                .FontColor(InkColor);

            col.Item().PaddingTop(2, Unit.Millimetre).Row(row =>
            {
                row.Spacing(4, Unit.Millimetre);
                // Each summary section becomes a bordered card of equal width, placed side by side
                // with 4 mm gaps.
                foreach (var section in data.Summary)
                {
                    row.RelativeItem().Border(0.5f).BorderColor(RuleColor)
                        .Column(card =>
                        {
                            card.Item().Background(StageColor).Padding(3).Row(head =>
                            {
                                head.RelativeItem().Text(section.Title).Bold();
                                head.AutoItem().Text(section.Total).FontSize(8);
                            });

                            for (var i = 0; i < section.Groups.Count; i++)
                            {
                                var group = section.Groups[i];
                                // The first group sits right under the card head. Each later group
                                // gets a thin top line to separate it.
                                card.Item().Element(c => i == 0 ? c : c.BorderTop(0.5f).BorderColor(GridColor)).Padding(3)
                                    .Column(items =>
                                    {
                                        foreach (var item in group)
                                        {
                                            items.Item().Row(line =>
                                            {
                                                line.RelativeItem().Text(item.Label);
                                                line.AutoItem().PaddingLeft(4).Text(FormatNumber(item.Value) + " " + item.Unit);
                                            });
                                        }
                                    });
                            }
                        });
                }
            });
        });
    }

    /// <summary>
    /// Every data cell gets a RuleColor bottom line plus lighter GridColor side lines in a nested
    /// container, so the two colors don't override each other, then 3 points of padding.
    /// </summary>
    private static IContainer Cell(TableDescriptor table) => table.Cell()
        .BorderBottom(0.5f).BorderColor(RuleColor)
        .Element(c => c.BorderVertical(0.25f).BorderColor(GridColor))
        .Padding(3);

    /// <summary>
    /// Keeps at most two decimals and uses a comma separator with no grouping. For example, 12.5
    /// becomes "12,5", 40 becomes "40", and 1234.5 becomes "1234,5".
    /// </summary>
    private static string FormatNumber(decimal value) =>
        value.ToString("0.##", CultureInfo.InvariantCulture).Replace('.', ',');
}
