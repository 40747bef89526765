/*
 * Builds three sample reports, renders each to a PDF, and writes one QR code as an SVG file. The
 * reports are a holding comparison, a technology roadmap and a sheet of workplace QR labels. Files
 * go into the folder named by the first argument, or the current directory if there is none. The
 * local Write function joins that folder to a file name, runs the given save action, and only then
 * prints the path. A save that throws therefore stops the program before its path is printed.
 */
using Elladex.Reports;
using Elladex.Reports.Models;
using QuestPDF.Fluent;
using QuestPDF.Infrastructure;

// The licence is the caller's to declare; the library sets none.
QuestPDF.Settings.License = LicenseType.Community;

// With no arguments this is ".", so output lands in the working directory.
var folder = args.Length > 0 ? args[0] : ".";
// CreateDirectory does nothing if the folder already exists, and every later Write assumes the
// folder is there.
Directory.CreateDirectory(folder);

void Write(string name, Action<string> save)
{
    var path = Path.Combine(folder, name);
    save(path);
    Console.WriteLine(path);
}

// The farm's index drives its column flags below: 0 is the total, 1 the parent, 2 the current
// farm, and 7 is unavailable.
var farms = new[] { "Итого", "Агро-Юг", "Нива", "Колос", "Рассвет", "Заря", "Победа", "Восход" };
// The data covers a caption row with no cells, a full plan/fact/delta row, and a level-1 row with
// only two cells. For the full row, index 3 gives Plan "53" and Fact "51,5". The second table is
// empty.
var comparison = new HoldingComparisonReportData
{
    ReportTitle = "Сравнение хозяйств холдинга",
    Subtitle = "Сезон 2026 · все культуры",
    Columns = farms.Select((name, i) => new HoldingComparisonColumn(name,
        IsCurrent: i == 2, Available: i != 7, IsTotal: i == 0, IsParent: i == 1)).ToArray(),
    Tables =
    [
        new HoldingComparisonTable("Урожайность, ц/га",
        [
            new HoldingComparisonRow("Зерновые", 0, [], IsCaption: true),
            new HoldingComparisonRow("Пшеница озимая", 0,
                farms.Select((_, i) => new HoldingComparisonCell(Plan: $"{50 + i}", Fact: $"{48 + i},5", Delta: "-1,5")).ToArray()),
            new HoldingComparisonRow("в т. ч. сильная", 1,
                [new HoldingComparisonCell("52,1"), new HoldingComparisonCell("49,8")]),
        ], Composition: "Посевная площадь: 12 400 га"),
        new HoldingComparisonTable("Затраты, руб/га", []),
    ],
};
// CreateDocument only describes the document; GeneratePdf lays it out and writes the file at the
// given path.
Write("holding-comparison.pdf", path => comparison.CreateDocument().GeneratePdf(path));

// Summary sections hold lists of item lists, so one section can group several items on a line,
// like the two nutrients here.
var roadmap = new TechnologyRoadmapReportData
{
    ReportTitle = "Технологическая карта",
    CropName = "Пшеница озимая",
    PlanningYield = 55.5m,
    NutritionScheme = "Интенсивная",
    ProtectionScheme = "Базовая",
    Comment = "По предшественнику пар",
    Stages =
    [
        new TechnologyRoadmapReportStage("Подготовка почвы",
        [
            new TechnologyRoadmapReportRow(1, false, "Август", "Дискование", "БДМ-6", "К-744", [], "8 л", ""),
            new TechnologyRoadmapReportRow(2, true, "Август", "Прикатывание", "ККШ-6", "МТЗ-82", [], "3 л", "по необходимости"),
        ]),
        new TechnologyRoadmapReportStage("Посев",
        [
            new TechnologyRoadmapReportRow(3, false, "Сентябрь", "Посев с удобрением", "Amazone Cirrus", "John Deere 8R",
                ["Семена, 220 кг", "Аммофос, 100 кг"], "6 л", ""),
        ]),
    ],
    Summary =
    [
        new TechnologyRoadmapReportSummarySection("Удобрения", "100 кг",
        [
            [new TechnologyRoadmapReportSummaryItem("Аммофос", 100m, "кг")],
            [new TechnologyRoadmapReportSummaryItem("Азот д. в.", 12m, "кг"), new TechnologyRoadmapReportSummaryItem("Фосфор д. в.", 52m, "кг")],
        ]),
        new TechnologyRoadmapReportSummarySection("Топливо", "17 л",
            [[new TechnologyRoadmapReportSummaryItem("Дизельное топливо", 17m, "л")]]),
    ],
};
Write("technology-roadmap.pdf", path => roadmap.CreateDocument().GeneratePdf(path));

// The "000" format pads codes, so i = 1 gives "WP-001".
var labels = new WorkPlaceQrReportData
{
    ReportTitle = "QR-метки рабочих мест",
    Items = Enumerable.Range(1, 6)
        .Select(i => new WorkPlaceReportItemDto { Code = $"WP-{i:000}", Name = $"Рабочее место {i}" }).ToArray(),
};
Write("workplace-qr.pdf", path => labels.CreateDocument().GeneratePdf(path));
// The SVG encodes only the first label's code, "WP-001".
Write("workplace-qr.svg", path => File.WriteAllText(path, Utils.CreateSvgQr(labels.Items.First().Code)));
