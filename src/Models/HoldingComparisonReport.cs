/*
 * Renders holding comparison data as a QuestPDF document of landscape A4 pages, with one page
 * group for each table section and column chunk. CreateDocument picks each section's columns and
 * has SplitColumns cut them into chunks that repeat the pinned total columns. Each chunk goes to
 * ComposeTable, which lays out header marks, caption rows and value rows. ComposeCell stacks a
 * cell's main value above its plan and deviation lines. Fonts are registered before the document
 * is built.
 */
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

namespace Elladex.Reports.Models;

public static class HoldingComparisonReport
{
    /// <summary>
    /// Maximum number of value columns on one page, counting the pinned total columns; the label
    /// column comes on top of this.
    /// </summary>
    private const int ValueColumnsPerPage = 6;

    public static Document CreateDocument(this HoldingComparisonReportData data)
    {
        // Runs before Document.Create so that the HoldingSans family named in the default text
        // style can be resolved.
        ReportFonts.EnsureRegistered();
        return Document.Create(document =>
        {
            // With no tables, a single placeholder section with no rows is rendered, so the
            // document still has a page carrying the empty-data message.
            foreach (var section in (data.Tables.Count == 0
                    ? new[] { new HoldingComparisonTable("Нет данных", Array.Empty<HoldingComparisonRow>()) }
                    : data.Tables))
            {
                // A section's own column list overrides the report-wide one, and row cells are
                // indexed against whichever list is chosen here.
                var columns = section.Columns ?? data.Columns;
                var chunks = SplitColumns(columns);
                for (var page = 0; page < chunks.Length; page++)
                {
                    var indices = chunks[page];
                    var title = section.SectionTitle is not null ? section.SectionTitle : section.Title;
                    // Three chunks give titles ending in "часть 1 из 3" through "часть 3 из 3"; a
                    // single chunk keeps the plain title.
                    if (chunks.Length > 1) title = $"{title} · часть {page + 1} из {chunks.Length}";
                    // Each chunk gets its own page definition, which QuestPDF can flow over
                    // several physical pages when rows overflow; the footer numbers those physical
                    // pages.
                    document.Page(pageDescriptor =>
                    {
                        pageDescriptor.Size(PageSizes.A4.Landscape());
                        pageDescriptor.Margin(9, Unit.Millimetre);
                        pageDescriptor.DefaultTextStyle(s => s.FontFamily(ReportFonts.HoldingSans).FontSize(8));
                        pageDescriptor.Header().PaddingBottom(6).Column(header =>
                        {
                            header.Item().Text(data.ReportTitle).FontSize(14).Bold();
                            header.Item().PaddingTop(3).Text(data.Subtitle).FontSize(7).FontColor(Colors.Grey.Darken2);
                            header.Item().PaddingTop(5).Text(title).FontSize(11).Bold();
                            // The section's plain title is repeated below the heading only when a
                            // different section title has replaced it.
                            if (section.SectionTitle is not null && section.SectionTitle != section.Title)
                                header.Item().PaddingTop(2).Text(section.Title).FontSize(9).SemiBold();
                            if (!string.IsNullOrWhiteSpace(section.Composition))
                                header.Item().PaddingTop(3).Text(section.Composition).FontSize(7).FontColor(Colors.Grey.Darken2);
                        });
                        pageDescriptor.Content().Column(content =>
                            content.Item().Element(c => ComposeTable(c, columns, section, indices)));
                        pageDescriptor.Footer().PaddingTop(4).AlignRight().Text(t =>
                        {
                            t.Span("Стр. ");
                            t.CurrentPageNumber();
                            t.Span(" из ");
                            t.TotalPages();
                        });
                    });
                }
            }
        });
    }

    /// <summary>
    /// Pins the total columns, or column 0 when none is marked, at the start of every chunk. The
    /// rest are spread in groups of ValueColumnsPerPage minus the pinned count, never fewer than
    /// one. Ten columns with only column 0 as total give [0,1,2,3,4,5] and [0,6,7,8,9]. No columns
    /// gives one empty chunk, and all-total columns give a single chunk of totals.
    /// </summary>
    private static int[][] SplitColumns(IReadOnlyList<HoldingComparisonColumn> columns)
    {
        var totals = Enumerable.Range(0, columns.Count).Where(i => columns[i].IsTotal).ToArray();
        if (totals.Length == 0 && columns.Count > 0) totals = [0];
        var chunks = Enumerable.Range(0, columns.Count).Except(totals)
            .Chunk(Math.Max(1, ValueColumnsPerPage - totals.Length))
            .Select(part => totals.Concat(part).ToArray())
            .ToArray();
        return chunks.Length == 0 ? [totals] : chunks;
    }

    private static void ComposeTable(IContainer container, IReadOnlyList<HoldingComparisonColumn> columns,
        HoldingComparisonTable section, int[] indices)
    {
        container.Table(table =>
        {
            table.ColumnsDefinition(definition =>
            {
                // With no value columns the label takes the full width; otherwise it is fixed at
                // 164 points and the value columns share the rest equally.
                if (indices.Length == 0) definition.RelativeColumn();
                else definition.ConstantColumn(164);
                foreach (var _ in indices) definition.RelativeColumn();
            });

            table.Header(header =>
            {
                header.Cell().Element(c => HeaderCell(c)).Text("Показатель").Bold();
                foreach (var i in indices)
                {
                    var column = columns[i];
                    header.Cell().Element(c => HeaderCell(c)).Column(name =>
                    {
                        name.Item().AlignRight().Text(column.Name).Bold();
                        // Marks are joined with " · ", so a current column that could not be
                        // fetched reads "Вы здесь · не удалось получить".
                        if (column.IsCurrent || column.IsParent || !column.Available)
                        {
                            var marks = new[]
                            {
                                column.IsCurrent ? "Вы здесь" : null,
                                column.IsParent ? "головная" : null,
                                !column.Available ? "не удалось получить" : null
                            }.Where(m => m is not null);
                            name.Item().PaddingTop(2).AlignRight().Text(string.Join(" · ", marks))
                                .FontSize(7).FontColor(Colors.Grey.Darken2);
                        }
                    });
                }
            });

            // Spans the label column plus this page's value columns.
            if (section.Rows.Count == 0)
                table.Cell().ColumnSpan((uint)(indices.Length + 1)).Padding(12)
                    .Text("Нет данных для выбранных фильтров");

            foreach (var row in section.Rows)
            {
                if (row.IsCaption)
                {
                    // EnsureSpace moves the caption to the next page when less than 45 points
                    // remain, so it does not sit alone at a page bottom; the indent is 9 points
                    // per level.
                    table.Cell().ColumnSpan((uint)(indices.Length + 1)).EnsureSpace(45).Background("#F3F3F3")
                        .PaddingVertical(4).PaddingHorizontal(6).PaddingLeft(row.Level * 9)
                        .Text(row.Label).SemiBold().FontSize(8);
                    continue;
                }

                // ShowEntire keeps each row cell from splitting across pages; level 0 rows get
                // more vertical padding and a semibold label.
                var text = table.Cell().ShowEntire().Element(c => BodyCell(c, row.Level == 0))
                    .PaddingLeft(row.Level * 9).Text(row.Label);
                if (row.Level == 0) text.SemiBold();
                foreach (var i in indices)
                {
                    // Cells are looked up by absolute column index, not by position on the page,
                    // so pinned totals show the same values in every chunk; a row with fewer cells
                    // shows a dash.
                    var cell = i < row.Cells.Count ? row.Cells[i] : new HoldingComparisonCell("—");
                    table.Cell().ShowEntire().Element(c => BodyCell(c, row.Level == 0)).AlignRight().Element(c => ComposeCell(c, cell));
                }
            }
        });
    }

    /// <summary>
    /// The main line falls back from Value to Fact to a dash. Plan and deviation lines get the
    /// "план" and "к плану" prefixes only when Fact is the main line. For example, Fact "120", Plan
    /// "100" and Delta "+20" render as "120", "план 100" and "к плану +20".
    /// </summary>
    private static void ComposeCell(IContainer container, HoldingComparisonCell cell)
    {
        container.Column(values =>
        {
            var primary = cell.Value ?? cell.Fact ?? "—";
            values.Item().AlignRight().Text(primary).FontSize(9).SemiBold().FontColor(Colors.Black);
            if (cell.Plan is not null)
            {
                var plan = cell.Value is null && cell.Fact is not null ? $"план {cell.Plan}" : cell.Plan;
                values.Item().AlignRight().Text(plan).FontSize(7).FontColor(Colors.Grey.Darken2);
            }
            if (cell.Delta is not null)
            {
                var deviation = cell.Value is null && cell.Fact is not null ? $"к плану {cell.Delta}" : cell.Delta;
                values.Item().AlignRight().Text(deviation).FontSize(7).FontColor(Colors.Grey.Darken2);
            }
        });
    }

    private static IContainer HeaderCell(IContainer container) => container
        .Background("#F3F3F3").BorderBottom(.7f).BorderColor(Colors.Grey.Darken1).PaddingVertical(5)
        .PaddingHorizontal(5);

    private static IContainer BodyCell(IContainer container, bool topLevel) => container
        .BorderBottom(.35f).BorderColor(Colors.Grey.Lighten2).PaddingVertical(topLevel ? 3.5f : 2.5f)
        .PaddingHorizontal(5);
}
