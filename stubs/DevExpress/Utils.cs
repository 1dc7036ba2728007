// Stand-in for DevExpress.Utils and DevExpress.Data (appearance, format and summary settings of the
// DevExpress controls): only the members the program's code uses.
using System;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }

    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>How a value is shown.</summary>
    public class FormatInfo
    {
        public FormatType FormatType { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
    }

    /// <summary>Colors and font of a control or row; the owner applies them on Changed.</summary>
    public class AppearanceObject
    {
        private Color _backColor = Color.Empty, _foreColor = Color.Empty;
        private Font _font;
        public event EventHandler Changed;
        public AppearanceOptions Options { get; } = new AppearanceOptions();

        public Color BackColor { get { return _backColor; } set { _backColor = value; Options.UseBackColor = true; Changed?.Invoke(this, EventArgs.Empty); } }
        public Color ForeColor { get { return _foreColor; } set { _foreColor = value; Options.UseForeColor = true; Changed?.Invoke(this, EventArgs.Empty); } }
        public Font Font { get { return _font; } set { _font = value; Options.UseFont = true; Changed?.Invoke(this, EventArgs.Empty); } }

        /// <summary>Sets the used colors and font on a control.</summary>
        internal void ApplyTo(System.Windows.Forms.Control control)
        {
            if (Options.UseBackColor && !_backColor.IsEmpty) control.BackColor = _backColor;
            if (Options.UseForeColor && !_foreColor.IsEmpty) control.ForeColor = _foreColor;
            if (Options.UseFont && _font != null) control.Font = _font;
        }
    }
}

namespace DevExpress.Data
{
    public enum SummaryItemType { None, Sum, Count }
}
