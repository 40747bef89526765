/*
 * Checks the text of single-page roadmaps: the header line, stage and row cells, the summary and
 * the footer date. A second test checks that blank schemes, a missing comment and an empty summary
 * leave no trace.
 */
using Elladex.Reports.Models;

namespace Elladex.Reports.Tests;

public class TechnologyRoadmapReportTests
{
    [Fact]
    public void ShowsHeaderStagesWorkRowsSummaryAndFooter()
    {
        var data = new TechnologyRoadmapReportData
        {
            ReportTitle = "Технологическая карта",
            CropName = "Пшеница озимая",
            PlanningYield = 45.678m,
            NutritionScheme = "Интенсивная",
            GeneratedAt = new DateTime(2026, 3, 7),
            Stages =
            [
                new TechnologyRoadmapReportStage("Подготовка почвы",
                    [new TechnologyRoadmapReportRow(1, false, "Август", "Дискование", "БДМ-6", "К-744", ["Семена", "Аммофос"], "8 л", "сухо")]),
                new TechnologyRoadmapReportStage("Посев", []),
            ],
            Summary =
            [
                new TechnologyRoadmapReportSummarySection("Удобрения", "100 кг",
                    [[new TechnologyRoadmapReportSummaryItem("Аммофос", 100.5m, "кг")]]),
            ],
        };

        var page = Assert.Single(Pdf.Pages(data.CreateDocument()));

        Assert.Contains("Технологическая карта", page);
        // The yield 45.678 prints as "45,68", rounded to two decimals with a comma separator.
        Assert.Contains("Культура: Пшеница озимая     Плановая урожайность: 45,68 ц/га     Схема питания: Интенсивная", page);
        // The sixth row argument prints before the fifth ("К-744" before "БДМ-6"). The empty stage
        // "Посев" still prints its heading.
        Assert.Contains("Подготовка почвы1АвгустДискованиеК-744БДМ-6СеменаАммофос8 лсухоПосев", page);
        Assert.Contains("Сводные данные по техкарте (на 1 га)Удобрения100 кгАммофос100,5 кг", page);
        // The GeneratedAt date prints as day.month.year.
        Assert.Contains("Сформировано 07.03.2026", page);
    }

    [Fact]
    public void LeavesOutBlankSchemesCommentAndEmptySummary()
    {
        var data = new TechnologyRoadmapReportData
        {
            ReportTitle = "Карта", CropName = "Ячмень", PlanningYield = 40m, NutritionScheme = " ",
        };

        var page = Assert.Single(Pdf.Pages(data.CreateDocument()));

        // 40m prints as "40" with no decimals. The table header "№" follows at once, so no scheme
        // text is written.
        Assert.Contains("Культура: Ячмень     Плановая урожайность: 40 ц/га№", page);
        Assert.DoesNotContain("Схема", page);
        Assert.DoesNotContain("Комментарий:", page);
        Assert.DoesNotContain("Сводные данные", page);
    }
}
