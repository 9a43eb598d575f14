/*
 * A base user control for views: it accepts dropped files and passes each path to AddDropFile,
 * reports the file behind the selected row of a grid a subclass supplies, and raises events when
 * its convert-valid and converting flags change. On load it applies the current language,
 * subscribes to language changes (undone on dispose) and calls UpdateLayout on every resize. The
 * virtual hooks are empty here, so subclasses supply the real behaviour.
 */
using System.Windows.Forms;
using System;
using Zenvitor.CommUtilities;

namespace Zenvitor.DraveVo {
  public partial class BaseView : UserControl, IView {
    private bool convertValid;
    private bool isConverting;

    public BaseView() {
      InitializeComponent();
      //允许拖动
      AllowDrop = true;
    }

    #region Fields

    public bool ConvertValid {
      get { return convertValid; }
      protected set {
        if (convertValid == value) {
          return;
        }
        // The event fires only on a real change, on the caller's thread, unlike
        // IsConvertingChanged.
        convertValid = value;
        ConvertValidChanged(this);
      }
    }

    public bool IsConverting {
      get {
        return isConverting;
      }
      protected set {
        if (isConverting != value) {
          isConverting = value;
          // Routed through SafeInvokeCallback so handlers run on the UI thread.
          OnIsConvertingChanged();
        }
      }
    }

    /// <summary>
    /// Null by default, which makes GetSelectedFile return null unless a subclass overrides it.
    /// </summary>
    protected virtual DataGridView DgvList {
      get { return null; }
    }

    bool IView.Visible {
      get { return Visible; }
      set { Visible = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Empty default handlers let the setters raise these events without a null check.
    /// </summary>
    public event Action<IView> ConvertValidChanged = (c) => { };
    public event Action<IView> IsConvertingChanged = (c) => { };

    #region FromLoad

    protected override void OnLoad(EventArgs e) {
      base.OnLoad(e);
      // Applied once before subscribing, so texts are set even if the language never changes.
      OnLanguageChanged();
      LanguageHelper.LanguageChanged += OnLanguageChanged;
      SizeChanged += (c, m) => {
        UpdateLayout();
      };
    }

    #endregion

    #region Convert

    public virtual void StartConvert() { }

    #endregion

    #region Publics

    /// <summary>
    /// Takes the first selected row's Tag, else the first row's; null when there is no grid, no
    /// rows or a Tag that is not a BaseFile.
    /// </summary>
    public BaseFile GetSelectedFile() {
      var dgvList = DgvList;
      if (dgvList != null) {
        if (dgvList.SelectedRows.Count > 0) {
          //return the selected item
          return dgvList.SelectedRows[0].Tag as BaseFile;
        } else if (dgvList.Rows.Count > 0) {
          return dgvList.Rows[0].Tag as BaseFile;
        }
      }

      return null;
    }

    #endregion

    #region Operation

    protected override void OnDragEnter(DragEventArgs drgevent) {
      base.OnDragEnter(drgevent);
      // Only file-list drops are accepted.
      drgevent.Effect = drgevent.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.All : DragDropEffects.None;
    }

    protected override void OnDragDrop(DragEventArgs drgevent) {
      base.OnDragDrop(drgevent);
      var dragFiles = drgevent.Data.GetData(DataFormats.FileDrop, false) as string[];
      if (dragFiles == null) return;
      if (dragFiles.Length > 0) {
        //添加拖动的文件
        foreach (var item in dragFiles) {
          AddDropFile(item);
        }
      }
    }

    protected virtual void AddDropFile(string files) { }

    #endregion

    protected virtual void OnIsConvertingChanged() {
      this.SafeInvokeCallback(new MethodInvoker(() => {
        IsConvertingChanged(this);
      }));
    }

    protected virtual void UpdateLayout() { }

    protected virtual void OnLanguageChanged() { }

    #endregion
  }
}
