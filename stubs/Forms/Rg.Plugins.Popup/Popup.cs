// Stand-in for Rg.Plugins.Popup (popup pages over the current page): a popup stack that makes pages appear synchronously.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Interfaces.Animations;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Enums
{
    public enum MoveAnimationOptions { None, Center, Left, Right, Top, Bottom }
}

namespace Rg.Plugins.Popup.Interfaces.Animations
{
    public interface IPopupAnimation { }
}

namespace Rg.Plugins.Popup.Animations
{
    public class ScaleAnimation : IPopupAnimation
    {
        public uint DurationIn { get; set; } = 200;
        public uint DurationOut { get; set; } = 200;
        public Easing EasingIn { get; set; } = Easing.Linear;
        public Easing EasingOut { get; set; } = Easing.Linear;
        public bool HasBackgroundAnimation { get; set; } = true;
        public MoveAnimationOptions PositionIn { get; set; }
        public MoveAnimationOptions PositionOut { get; set; }
        public double ScaleIn { get; set; } = 0.8;
        public double ScaleOut { get; set; } = 0.8;
    }
}

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public IPopupAnimation Animation { get; set; }
    }
}

namespace Rg.Plugins.Popup.Contracts
{
    public interface IPopupNavigation
    {
        IReadOnlyList<PopupPage> PopupStack { get; }
        Task PushAsync(PopupPage page, bool animate = true);
        Task PopAsync(bool animate = true);
        Task PopAllAsync(bool animate = true);
        Task RemovePageAsync(PopupPage page, bool animate = true);
    }
}

namespace Rg.Plugins.Popup.Services
{
    public static class PopupNavigation
    {
        sealed class Navigator : IPopupNavigation
        {
            internal readonly List<PopupPage> Stack = new List<PopupPage>();
            public IReadOnlyList<PopupPage> PopupStack => Stack.ToList();

            /// <summary>Shows the popup over the current page; its OnAppearing has run when this returns.</summary>
            public Task PushAsync(PopupPage page, bool animate = true)
            {
                Stack.Add(page);
                page.SendAppearing();
                return Task.CompletedTask;
            }

            /// <summary>
            /// Every member ignores animate and plays no Animation, and each call has finished by
            /// the time its task is returned, unlike the library, which animates popups when
            /// animate is true.
            /// </summary>
            public Task PopAsync(bool animate = true) => Stack.Count == 0 ? Task.CompletedTask : RemovePageAsync(Stack[Stack.Count - 1]);

            public Task PopAllAsync(bool animate = true)
            {
                while (Stack.Count > 0) PopAsync();
                return Task.CompletedTask;
            }

            public Task RemovePageAsync(PopupPage page, bool animate = true)
            {
                if (Stack.Remove(page)) page.SendDisappearing();
                return Task.CompletedTask;
            }
        }

        static readonly Navigator Nav = new Navigator();
        public static IPopupNavigation Instance => Nav;
        internal static void Reset() => Nav.Stack.Clear();
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    /// <summary>Placeholder so the imported namespace exists.</summary>
    public static class NavigationExtension { }
}
