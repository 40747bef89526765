/*
 * Holds the input for a technology roadmap report: the crop, its planning yield, stages of rows,
 * summary sections and optional nutrition, protection and comment texts.
 */
namespace Elladex.Reports.Models;

public sealed class TechnologyRoadmapReportData : BaseReportData
{
    public string CropName { get; set; } = string.Empty;

    public decimal PlanningYield { get; set; }

    public IReadOnlyList<TechnologyRoadmapReportStage> Stages { get; set; } = Array.Empty<TechnologyRoadmapReportStage>();

    public IReadOnlyList<TechnologyRoadmapReportSummarySection> Summary { get; set; } = Array.Empty<TechnologyRoadmapReportSummarySection>();

    public string? NutritionScheme { get; set; }

    public string? ProtectionScheme { get; set; }

    public string? Comment { get; set; }

    /// <summary>
    /// Defaults to the local clock time when the object is constructed, unless it is set
    /// explicitly.
    /// </summary>
    public DateTime GeneratedAt { get; set; } = DateTime.Now;
}

public sealed record TechnologyRoadmapReportStage(
    string Name,
    IReadOnlyList<TechnologyRoadmapReportRow> Rows);
