using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Core.Interfaces;
namespace Library
{
    /// <summary>
    /// A document button shown on a data form's button strip; pressing it runs its action with
    /// the button as argument.
    /// </summary>
    public class ButtonInfo : IButtonInfo
    {
        private readonly ToolStripButton _item;

        public ButtonInfo(string name, string caption, int buttonType, Action<IButtonInfo> action)
        {
            Name = name;
            Caption = caption;
            ButtonType = buttonType;
            Action = action;
            _item = new ToolStripButton(caption) { Name = name };
        }

        public string Name { get; private set; }
        public string Caption { get; private set; }
        public int ButtonType { get; private set; }
        public bool ErrorOccurred { get; set; }
        public Action<IButtonInfo> Action { get; private set; }
        public ToolStripButton Item { get { return _item; } }

        public bool Enable
        {
            get { return _item.Enabled; }
            set { _item.Enabled = value; }
        }
    }

    /// <summary>The document buttons of a form.</summary>
    public class ButtonInfoCollection : List<IButtonInfo>
    {
        /// <summary>The button of that name, or null.</summary>
        public IButtonInfo GetButtonByName(string name)
        {
            return Find(b => b.Name == name);
        }
    }
}
