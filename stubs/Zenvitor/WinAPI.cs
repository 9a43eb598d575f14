// Stand-in for the maker's Windows API wrappers (Zenvitor.WinAPI) under Mono: the paint calls
// run Mono's own start and end of painting for the window, so the invalid area is cleared as
// BeginPaint and EndPaint clear it on Windows. SendMessage goes to the win32 stand-in library,
// which hands WM_COPYDATA back here in the process that holds the window.
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Zenvitor.WinAPI
{
    [StructLayout(LayoutKind.Sequential)]
    public struct RECT
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;

        public int Width { get { return Right - Left; } }
        public int Height { get { return Bottom - Top; } }
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct PAINTSTRUCT
    {
        public IntPtr hdc;
        public bool fErase;
        public RECT rcPaint;
        public bool fRestore;
        public bool fIncUpdate;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
        public byte[] rgbReserved;
    }

    public static class User32
    {
        private static readonly Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
        private static readonly MethodInfo paintStart = xplatUI?.GetMethod("PaintEventStart", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
        private static readonly MethodInfo paintEnd = xplatUI?.GetMethod("PaintEventEnd", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);

        /// <summary>
        /// The paint started by BeginPaint for each window, until EndPaint.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<IntPtr, object> painting = new System.Collections.Generic.Dictionary<IntPtr, object>();

        public static IntPtr BeginPaint(IntPtr hWnd, ref PAINTSTRUCT ps)
        {
            if (paintStart != null)
            {
                object[] args = { Message.Create(hWnd, 0x0F, IntPtr.Zero, IntPtr.Zero), hWnd, true };
                painting[hWnd] = paintStart.Invoke(null, args);
            }
            return IntPtr.Zero;
        }

        public static bool EndPaint(IntPtr hWnd, ref PAINTSTRUCT ps)
        {
            object paint;
            if (paintEnd != null && painting.TryGetValue(hWnd, out paint))
            {
                painting.Remove(hWnd);
                object[] args = { Message.Create(hWnd, 0x0F, IntPtr.Zero, IntPtr.Zero), hWnd, true, paint };
                paintEnd.Invoke(null, args);
            }
            return true;
        }

        public static bool ValidateRect(IntPtr hWnd, ref RECT rect)
        {
            return true;
        }

        /// <summary>
        /// Mono places a TrackBar's thumb while its theme draws the bar, so the bar is drawn once
        /// into a scratch bitmap before its ThumbPos is read.
        /// </summary>
        internal static void GetThumbRect(IntPtr hWnd, ref RECT rect)
        {
            if (Control.FromHandle(hWnd) is TrackBar bar && bar.Width > 0 && bar.Height > 0)
            {
                Assembly forms = typeof(Control).Assembly;
                object theme = forms.GetType("System.Windows.Forms.ThemeEngine").GetProperty("Current", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).GetValue(null);
                using (var bitmap = new System.Drawing.Bitmap(bar.Width, bar.Height))
                using (var graphics = System.Drawing.Graphics.FromImage(bitmap))
                {
                    theme.GetType().GetMethod("DrawTrackBar").Invoke(theme, new object[] { graphics, bar.ClientRectangle, bar });
                }
                var pos = (System.Drawing.Rectangle)typeof(TrackBar).GetProperty("ThumbPos", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(bar);
                rect.Left = pos.Left;
                rect.Top = pos.Top;
                rect.Right = pos.Right;
                rect.Bottom = pos.Bottom;
            }
        }
    }

    public static class Win32
    {
        public const int WM_COPYDATA = 0x004A;

        [StructLayout(LayoutKind.Sequential)]
        public struct CopyDataStruct
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, ref CopyDataStruct lParam);

        internal delegate void ThumbRectCallback(IntPtr hWnd, ref RECT rect);

        internal delegate void LayeredCallback(IntPtr hWnd, IntPtr image);

        internal delegate bool CopyDataCallback(IntPtr hWnd, IntPtr wParam, IntPtr copyData);

        [DllImport("user32.dll")]
        internal static extern void SetThumbRectCallback(ThumbRectCallback callback);

        [DllImport("user32.dll")]
        internal static extern void SetLayeredCallback(LayeredCallback callback);

        /// <summary>
        /// Listens for WM_COPYDATA sent to this process's windows from other processes; it returns
        /// after StopListening.
        /// </summary>
        [DllImport("user32.dll")]
        internal static extern void ListenForCopyData(CopyDataCallback callback);

        [DllImport("user32.dll")]
        internal static extern void StopListening();
    }

    /// <summary>
    /// Under Mono, hands the win32 stand-in the callbacks it needs as soon as this library loads.
    /// </summary>
    internal static class MonoCallbacks
    {
        private static readonly Win32.ThumbRectCallback thumbRect = User32.GetThumbRect;
        private static readonly Win32.LayeredCallback layered = ShowLayered;
        private static readonly Win32.CopyDataCallback copyData = DeliverCopyData;
        private static readonly MethodInfo sendMessage = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")?
            .GetMethod("SendMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), typeof(Control).Assembly.GetType("System.Windows.Forms.Msg"), typeof(IntPtr), typeof(IntPtr) }, null);

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Register()
        {
            if (Type.GetType("Mono.Runtime") != null && Environment.OSVersion.Platform == PlatformID.Unix)
            {
                Win32.SetThumbRectCallback(thumbRect);
                Win32.SetLayeredCallback(layered);
                new System.Threading.Thread(() => Win32.ListenForCopyData(copyData)) { IsBackground = true }.Start();
                // Mono waits at exit, or when it unloads this domain, for the listening thread,
                // which only returns once stopped.
                EventHandler stop = (sender, e) => Win32.StopListening();
                AppDomain.CurrentDomain.ProcessExit += stop;
                AppDomain.CurrentDomain.DomainUnload += stop;
            }
        }

        /// <summary>
        /// Sends WM_COPYDATA to the window through Mono's own message sending, on the window's
        /// thread; false when the window is not one of this process's.
        /// </summary>
        private static bool DeliverCopyData(IntPtr hWnd, IntPtr wParam, IntPtr copyData)
        {
            Control control = Control.FromHandle(hWnd);
            if (control == null)
            {
                return false;
            }
            object message = Enum.ToObject(sendMessage.GetParameters()[1].ParameterType, Win32.WM_COPYDATA);
            control.Invoke(new Action(() => sendMessage.Invoke(null, new object[] { hWnd, message, wParam, copyData })));
            return true;
        }

        /// <summary>
        /// A layered window cannot blend with the desktop here, so its bitmap becomes the
        /// window's background.
        /// </summary>
        private static void ShowLayered(IntPtr hWnd, IntPtr image)
        {
            if (Control.FromHandle(hWnd) is Form form)
            {
                System.Drawing.Image old = form.BackgroundImage;
                form.BackgroundImage = System.Drawing.Image.FromHbitmap(image);
                old?.Dispose();
            }
        }
    }
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Zenvitor.Tools.Helpers
{
    using System.Drawing;

    public static class StrFormat
    {
        public static readonly StringFormat BothCentered = new StringFormat
        {
            Alignment = StringAlignment.Center,
            LineAlignment = StringAlignment.Center
        };
    }
}
