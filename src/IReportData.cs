/*
 * Declares the single settable report title shared by report data types.
 */
namespace Elladex.Reports;

public interface IReportData
{
    string ReportTitle { get; set; }
}
