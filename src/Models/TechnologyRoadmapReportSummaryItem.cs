/*
 * Immutable summary entry made of a label, a decimal value and a unit.
 */
namespace Elladex.Reports.Models;

public sealed record TechnologyRoadmapReportSummaryItem(
    string Label,
    decimal Value,
    string Unit);
