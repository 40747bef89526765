/*
 * Holds a holding comparison report as plain data: a subtitle, a report-wide column list, and
 * tables of rows whose cells hold strings. A table may also carry its own columns, composition
 * text and section title.
 */
using System;
using System.Collections.Generic;

namespace Elladex.Reports.Models;

public sealed class HoldingComparisonReportData : BaseReportData
{
    public string Subtitle { get; set; } = string.Empty;
    /// <summary>
    /// Both lists default to empty arrays, so callers can enumerate them without checking for null
    /// unless null is assigned.
    /// </summary>
    public IReadOnlyList<HoldingComparisonColumn> Columns { get; set; } = Array.Empty<HoldingComparisonColumn>();
    public IReadOnlyList<HoldingComparisonTable> Tables { get; set; } = Array.Empty<HoldingComparisonTable>();
}

public sealed record HoldingComparisonColumn(
    string Name,
    bool IsCurrent = false,
    bool Available = true,
    bool IsTotal = false,
    bool IsParent = false);

public sealed record HoldingComparisonTable(
    string Title,
    IReadOnlyList<HoldingComparisonRow> Rows,
    string? Composition = null,
    IReadOnlyList<HoldingComparisonColumn>? Columns = null,
    string? SectionTitle = null);

public sealed record HoldingComparisonRow(
    string Label,
    int Level,
    IReadOnlyList<HoldingComparisonCell> Cells,
    bool IsCaption = false);

/// <summary>
/// Every part is optional, so a cell may carry a single value, plan, fact and delta strings, or
/// nothing.
/// </summary>
public sealed record HoldingComparisonCell(
    string? Value = null,
    string? Plan = null,
    string? Fact = null,
    string? Delta = null);
