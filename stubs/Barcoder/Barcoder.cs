// Stand-in for the Barcoder and Barcoder.Renderer.Svg packages, which no registry here serves.
// It holds only what src/Utils.cs calls; the QR encoding and its SVG are handed on to QRCoder.
using System.IO;
using System.Text;
using QRCoder;

namespace Barcoder.Qr
{
    public enum ErrorCorrectionLevel { L, M, Q, H }

    public static class QrEncoder
    {
        public static QRCodeData Encode(string content, ErrorCorrectionLevel level) =>
            QRCodeGenerator.GenerateQrCode(content, (QRCodeGenerator.ECCLevel)level);
    }
}

namespace Barcoder.Renderer.Svg
{
    public sealed class SvgRendererOptions
    {
    }

    public sealed class SvgRenderer
    {
        public SvgRenderer(SvgRendererOptions? options = null)
        {
        }

        /// <summary>
        /// Writes one SVG unit a module; the stream is left open for the caller to read back.
        /// </summary>
        public void Render(QRCodeData barcode, Stream outputStream)
        {
            using var svg = new SvgQRCode(barcode);
            outputStream.Write(Encoding.UTF8.GetBytes(svg.GetGraphic(1)));
        }
    }
}
