/*
 * Checks that CreateSvgQr returns XML whose root is svg, and that different codes give different
 * output.
 */
using System.Xml.Linq;

namespace Elladex.Reports.Tests;

public class UtilsTests
{
    [Fact]
    public void CreateSvgQrGivesAWholeSvgDocumentThatDependsOnTheText()
    {
        var first = Utils.CreateSvgQr("WP-001");

        Assert.Equal("svg", XDocument.Parse(first).Root!.Name.LocalName);
        Assert.NotEqual(first, Utils.CreateSvgQr("WP-002"));
    }
}
