/*
 * Encodes text as a QR code at medium error correction and returns it as SVG markup.
 */
using Barcoder.Qr;
using Barcoder.Renderer.Svg;
using System.IO;

namespace Elladex.Reports;

public static class Utils
{
    public static string CreateSvgQr(string textToEncode, SvgRendererOptions? options = null)
    {
        var qr = QrEncoder.Encode(textToEncode, ErrorCorrectionLevel.M);
        var renderer = new SvgRenderer(options);

        using var stream = new MemoryStream();

        renderer.Render(qr, stream);

        // Rewind after rendering, or the reader would start at the end and return an empty string.
        stream.Position = 0;

        using StreamReader sr = new(stream);

        return sr.ReadToEnd();
    }
}
