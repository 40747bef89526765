/*
 * Renders holding comparison reports and checks the extracted page text. The tests cover splitting
 * wide tables across pages with the total column repeated, placeholders for missing tables or
 * rows, plan and fact cell layout, and header markers. The text from Pdf.Pages has no separators
 * between pieces, so expected strings run words together.
 */
using Elladex.Reports.Models;

namespace Elladex.Reports.Tests;

public class HoldingComparisonReportTests
{
    /// <summary>
    /// The report title is always "Сравнение"; only the columns and tables vary.
    /// </summary>
    private static HoldingComparisonReportData Report(IReadOnlyList<HoldingComparisonColumn> columns,
        params HoldingComparisonTable[] tables) =>
        new() { ReportTitle = "Сравнение", Columns = columns, Tables = tables };

    [Fact]
    public void TenColumnsWithATotalSplitIntoTwoPagesThatBothShowTheTotal()
    {
        var columns = Enumerable.Range(0, 10)
            .Select(i => new HoldingComparisonColumn(i == 0 ? "Итого" : $"Хозяйство {i}", IsTotal: i == 0)).ToArray();
        // The cell text "{i}0,5" makes column 9 show "90,5", which ties that value to the second
        // page.
        var row = new HoldingComparisonRow("Урожайность", 0,
            columns.Select((_, i) => new HoldingComparisonCell($"{i}0,5")).ToArray());

        var pages = Pdf.Pages(Report(columns, new HoldingComparisonTable("Пшеница", [row])).CreateDocument());

        // Ten columns need two parts, and each part's title carries "часть N из 2".
        Assert.Equal(2, pages.Length);
        Assert.Contains("Пшеница · часть 1 из 2", pages[0]);
        Assert.Contains("Пшеница · часть 2 из 2", pages[1]);
        // The total column is repeated on every part. Farms 1–5 fall on the first page and 6–9 on
        // the second.
        Assert.All(pages, page => Assert.Contains("Итого", page));
        Assert.Contains("Хозяйство 5", pages[0]);
        Assert.DoesNotContain("Хозяйство 6", pages[0]);
        Assert.Contains("Хозяйство 9", pages[1]);
        Assert.Contains("90,5", pages[1]);
    }

    [Fact]
    public void MissingTablesAndRowsShowPlaceholders()
    {
        var columns = new[] { new HoldingComparisonColumn("Итого") };

        var noTables = Pdf.Pages(Report(columns).CreateDocument());
        var noRows = Pdf.Pages(Report(columns, new HoldingComparisonTable("Затраты", [])).CreateDocument());

        // With no tables, "Нет данных" sits between the title and the header cell "Показатель".
        Assert.Contains("СравнениеНет данныхПоказатель", Assert.Single(noTables));
        Assert.Contains("Нет данных для выбранных фильтров", Assert.Single(noRows));
    }

    [Fact]
    public void CellsPrefixPlanOnlyBehindAFactAndFillMissingCellsWithADash()
    {
        var columns = new[] { new HoldingComparisonColumn("A"), new HoldingComparisonColumn("B") };
        var table = new HoldingComparisonTable("Урожайность",
        [
            new HoldingComparisonRow("Факт", 0,
                [new HoldingComparisonCell(Plan: "50", Fact: "48", Delta: "-2"), new HoldingComparisonCell("71", Plan: "73")]),
            new HoldingComparisonRow("Неполная", 1, [new HoldingComparisonCell("12")]),
        ]);

        var page = Assert.Single(Pdf.Pages(Report(columns, table).CreateDocument()));

        // The full cell renders its fact first, then "план" and the plan, then "к плану" and the
        // delta.
        Assert.Contains("48план 50к плану -2", page);
        // The second cell has a plan but no Fact, so its plan follows "71" bare, without the
        // "план" label.
        Assert.Contains("7173", page);
        Assert.DoesNotContain("план 73", page);
        // This row has one cell for two columns, so the second column is filled with "—".
        Assert.Contains("Неполная12—", page);
    }

    [Fact]
    public void ATablesOwnColumnsMarkCurrentParentAndUnavailable()
    {
        var columns = new[]
        {
            new HoldingComparisonColumn("Нива", IsCurrent: true, IsParent: true),
            new HoldingComparisonColumn("Колос", Available: false),
            new HoldingComparisonColumn("Заря"),
        };

        var table = new HoldingComparisonTable("Затраты", [], Columns: columns);

        // The report-level columns are empty, so any headers shown must come from the table's own
        // Columns.
        var page = Assert.Single(Pdf.Pages(Report([], table).CreateDocument()));

        Assert.Contains("НиваВы здесь · головная", page);
        Assert.Contains("Колосне удалось получить", page);
        // A plain column in a table with no rows shows "Нет данных" under its name.
        Assert.Contains("ЗаряНет данных", page);
    }
}
