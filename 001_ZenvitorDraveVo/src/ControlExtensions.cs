using System.Drawing;
using System.Windows.Forms;
using log4net;

namespace Zenvitor.DraveVo {
  public static class ControlExtensions {
    readonly static ILog log = LogManager.GetLogger(typeof(ControlExtensions));

    /// <summary>
    /// Blocks until the UI thread has run the callback. Any exception is swallowed, and a disposed
    /// control skips the callback.
    /// </summary>
    public static void SafeInvokeCallback(this Control ctrl, MethodInvoker callback) {
      if (ctrl.IsDisposed) {
        return;
      }
      try {
        if (ctrl.InvokeRequired) {
          ctrl.Invoke(callback);
        } else {
          callback();
        }
      } catch { }
    }

    public static void SafeBeginInvokeCallback(this Control ctrl, MethodInvoker callback) {
      if (ctrl.IsDisposed) {
        return;
      }
      try {
        if (ctrl.InvokeRequired) {
          // Returns at once. Exceptions from the posted callback surface on the UI thread, not
          // here.
          ctrl.BeginInvoke(callback);
        } else {
          callback();
        }
      } catch { }
    }

    /// <summary>
    /// Gets the bounds of the control on the screen.
    /// </summary>
    /// <param name="ctrl"></param>
    public static Rectangle GetBoundsOnScreen(this Control ctrl) {
      // A control with no parent is a top-level window, whose Bounds are in screen coordinates. A
      // child uses its Location in the parent's client coordinates.
      if (ctrl.Parent == null) {
        return ctrl.Bounds;
      } else {
        return new Rectangle(ctrl.Parent.PointToScreen(ctrl.Location), ctrl.Size);
      }
    }
  }
}
