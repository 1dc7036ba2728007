// Stand-in for the DevExpress XtraTab controls (XtraTabControl, XtraTabPage), built on the WinForms
// TabControl: only the members the program's code uses.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraTab
{
    public class PageAppearance
    {
        public AppearanceObject PageClient { get; } = new AppearanceObject();
    }

    /// <summary>A tab page; PageVisible false takes it off its tab control until set true again.</summary>
    public class XtraTabPage : TabPage
    {
        private XtraTabControl _hiddenFrom;
        private int _hiddenAt;

        public XtraTabPage() { Appearance.PageClient.Changed += (s, e) => Appearance.PageClient.ApplyTo(this); }

        public PageAppearance Appearance { get; } = new PageAppearance();

        public bool PageVisible
        {
            get { return _hiddenFrom == null; }
            set
            {
                if (value == PageVisible) return;
                if (!value)
                {
                    _hiddenFrom = Parent as XtraTabControl;
                    if (_hiddenFrom == null) return;
                    _hiddenAt = _hiddenFrom.TabPages.IndexOf(this);
                    _hiddenFrom.TabPages.Remove(this);
                }
                else
                {
                    _hiddenFrom.TabPages.Insert(System.Math.Min(_hiddenAt, _hiddenFrom.TabPages.Count), this);
                    _hiddenFrom = null;
                }
            }
        }
    }

    /// <summary>A tab control of XtraTabPages.</summary>
    public class XtraTabControl : TabControl, ISupportInitialize
    {
        public XtraTabPage SelectedTabPage
        {
            get { return SelectedTab as XtraTabPage; }
            set { SelectedTab = value; }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
