/*
 * Small helpers that rebuild a date with a new time of day and read a whole stream into bytes or a
 * Base64 string. ConvertirStreamAString uses GetImageStreamAsBytes and turns any exception into an
 * empty string.
 */
using System;

using Xamarin.Forms;
using System.IO;
namespace RenvoBex.Services
{
    public class Cls_Tools
    {
        /// <summary>
        /// Keeps the date part and Kind of the input; a component out of range, such as hours = 24,
        /// makes the DateTime constructor throw ArgumentOutOfRangeException.
        /// </summary>
        public DateTime ChangeTime(DateTime dateTime, int hours, int minutes, int seconds, int milliseconds)
        {
            return new DateTime(
                 dateTime.Year,
                 dateTime.Month,
                 dateTime.Day,
                 hours,
                 minutes,
                 seconds,
                 milliseconds,
                 dateTime.Kind);
        }

        public byte[] GetImageStreamAsBytes(Stream input)
        {
            // Reads in 16 KB chunks from the stream's current position until Read returns 0; the
            // input stream is neither rewound nor disposed here.
            var buffer = new byte[16 * 1024];
            using (MemoryStream ms = new MemoryStream())
            {
                int read;
                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }
                return ms.ToArray();
            }
        }

        public string ConvertirStreamAString(Stream image)
        {
            try
            {
                // Base64 turns every 3 bytes into 4 characters, so a 3-byte image becomes a
                // 4-character string.
                return Convert.ToBase64String(GetImageStreamAsBytes(image));
            }
            catch (Exception)
            {
                return "";

            }

        }
    }
}
