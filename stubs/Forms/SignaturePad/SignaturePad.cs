// Stand-in for SignaturePad.Forms (the signature capture control): the points the phone or a test draws, rendered to a PNG.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat { Png, Jpeg }

    public class SignaturePadView : View
    {
        /// <summary>
        /// StrokeColor and CaptionText are only stored: the image ignores StrokeColor and nothing
        /// draws the caption, unlike the real control.
        /// </summary>
        public Color StrokeColor { get; set; }
        public string CaptionText { get; set; }

        /// <summary>The stroke the user drew, point after point.</summary>
        public IEnumerable<Point> Points { get; set; } = new Point[0];
        public bool IsBlank => !Points.Any();

        /// <summary>null when blank (as the real control), else the stroke drawn black on transparent, cropped to its bounds (always PNG).</summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format)
        {
            if (IsBlank) return Task.FromResult<Stream>(null);
            var p = Points.ToList();
            int x0 = (int)p.Min(q => q.X), y0 = (int)p.Min(q => q.Y);
            int w = (int)p.Max(q => q.X) - x0 + 1, h = (int)p.Max(q => q.Y) - y0 + 1;
            var rows = new byte[h * (1 + w * 4)];   // each row: filter byte 0, then RGBA pixels
            for (int i = 0; i < p.Count; i++)
            {
                var a = p[Math.Max(i - 1, 0)]; var b = p[i];
                int steps = (int)Math.Max(Math.Abs(b.X - a.X), Math.Abs(b.Y - a.Y)) + 1;
                for (int s = 0; s <= steps; s++)
                {
                    int x = (int)Math.Round(a.X + (b.X - a.X) * s / steps) - x0, y = (int)Math.Round(a.Y + (b.Y - a.Y) * s / steps) - y0;
                    rows[y * (1 + w * 4) + 1 + x * 4 + 3] = 255;   // opaque black
                }
            }
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            Chunk(png, "IHDR", Be(w).Concat(Be(h)).Concat(new byte[] { 8, 6, 0, 0, 0 }).ToArray());
            var z = new MemoryStream();
            z.Write(new byte[] { 0x78, 0x01 }, 0, 2);
            using (var d = new DeflateStream(z, CompressionLevel.Optimal, true)) d.Write(rows, 0, rows.Length);
            uint s1 = 1, s2 = 0;
            foreach (byte c in rows) { s1 = (s1 + c) % 65521; s2 = (s2 + s1) % 65521; }
            z.Write(Be((int)(s2 << 16 | s1)), 0, 4);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            png.Position = 0;
            return Task.FromResult<Stream>(png);
        }

        static byte[] Be(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };

        static void Chunk(Stream s, string type, byte[] data)
        {
            var body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte c in body)
            {
                crc ^= c;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            s.Write(Be(data.Length), 0, 4);
            s.Write(body, 0, body.Length);
            s.Write(Be((int)~crc), 0, 4);
        }
    }
}
