/*
 * Titled summary section whose total is text and whose items are grouped as nested lists.
 */
using System.Collections.Generic;

namespace Elladex.Reports.Models;

public sealed record TechnologyRoadmapReportSummarySection(
    string Title,
    string Total,
    IReadOnlyList<IReadOnlyList<TechnologyRoadmapReportSummaryItem>> Groups);
