/*
 * Abstract base that gives every report data type a title, empty by default.
 */
namespace Elladex.Reports;

public abstract class BaseReportData : IReportData
{
    public string ReportTitle { get; set; } = string.Empty;
}
