namespace Core.Interfaces
{
    /// <summary>
    /// A document button of a data form (新增, 修改, 保存, 审核, ...). The form's DoXxx methods
    /// receive the button that was pressed.
    /// </summary>
    public interface IButtonInfo
    {
        /// <summary>Name the form looks the button up by, e.g. "btnEdit".</summary>
        string Name { get; }
        /// <summary>Text shown on the button.</summary>
        string Caption { get; }
        /// <summary>The authority value the button needs (frmBaseDataForm.BUTTON_*).</summary>
        int ButtonType { get; }
        bool Enable { get; set; }
        /// <summary>Set by an action that failed, so the overriding form skips its own part.</summary>
        bool ErrorOccurred { get; set; }
    }
}
