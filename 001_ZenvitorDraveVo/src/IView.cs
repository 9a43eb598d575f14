using System;
using System.Windows.Forms;

namespace Zenvitor.DraveVo
{
    /// <summary>
    /// A view that MainForm shows in its content panel.
    /// </summary>
    public interface IView
    {
        DockStyle Dock { set; }

        bool Visible { get; set; }

        bool ConvertValid { get; }

        event Action<IView> IsConvertingChanged;

        event Action<IView> ConvertValidChanged;
    }
}
