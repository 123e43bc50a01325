// Stand-in for SignaturePad.Forms (the signature capture control): a pad that is blank until the phone or a test signs it.
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SignaturePad.Forms
{
    public enum SignatureImageFormat { Png, Jpeg }

    public class SignaturePadView : View
    {
        public Color StrokeColor { get; set; }
        public float StrokeWidth { get; set; } = 2;
        public string CaptionText { get; set; }
        public string ClearText { get; set; }
        public string PromptText { get; set; }

        /// <summary>True until signed; stub-only setter (false = the user has drawn a signature).</summary>
        public bool IsBlank { get; set; } = true;

        /// <summary>null when blank (as the real control), else a small image of the signature.</summary>
        public Task<Stream> GetImageStreamAsync(SignatureImageFormat format)
            => Task.FromResult<Stream>(IsBlank ? null : new MemoryStream(Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==")));

        public void Clear() => IsBlank = true;
    }
}
