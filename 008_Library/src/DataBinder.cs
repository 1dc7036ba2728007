using System.Data;
using System.Windows.Forms;
namespace Library
{
    /// <summary>
    /// Binds editors to a field of the first row of a table (a document's header).
    /// </summary>
    public static class DataBinder
    {
        /// <summary>Binds the editor's EditValue to field; an empty text is stored as DBNull.</summary>
        public static void BindingTextEdit(Control edit, DataTable dataSource, string field)
        {
            edit.DataBindings.Clear();
            Binding binding = new Binding("EditValue", dataSource, field, true, DataSourceUpdateMode.OnPropertyChanged);
            binding.NullValue = "";
            binding.Parse += delegate(object sender, ConvertEventArgs e)
            {
                if (e.Value == null || e.Value as string == "") e.Value = System.DBNull.Value;
            };
            edit.DataBindings.Add(binding);
        }

        /// <summary>Binds a check editor's EditValue to field.</summary>
        public static void BindingCheckEdit(Control edit, DataTable dataSource, string field)
        {
            edit.DataBindings.Clear();
            edit.DataBindings.Add(new Binding("EditValue", dataSource, field, true, DataSourceUpdateMode.OnPropertyChanged));
        }
    }
}
