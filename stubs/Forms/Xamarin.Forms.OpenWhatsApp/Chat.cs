// Stand-in for Xamarin.Forms.OpenWhatsApp (opens a WhatsApp chat): records the number and text and tells the phone to show them.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.OpenWhatsApp
{
    public static class Chat
    {
        /// <summary>Stub-only: every chat opened, as "number: text".</summary>
        public static List<string> Opened { get; } = new List<string>();
        /// <summary>Stub-only: raised with (number, text) when a chat is opened.</summary>
        public static event Action<string, string> Shown;

        public static void Open(string number, string message)
        {
            Opened.Add(number + ": " + message);
            Shown?.Invoke(number, message);
        }
    }
}
