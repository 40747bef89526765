/*
 * Immutable report row holding a number, child flag, text columns and a list of materials.
 */
using System.Collections.Generic;

namespace Elladex.Reports.Models;

public sealed record TechnologyRoadmapReportRow(
    int Number,
    bool IsChild,
    string Month,
    string Work,
    string Machinery,
    string Technique,
    IReadOnlyList<string> Materials,
    string Fuel,
    string Comment);
