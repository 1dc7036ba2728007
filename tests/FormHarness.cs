using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Core.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using Server.DataAccess;

// Mono's WinForms and libgdiplus are not thread-safe: test classes that show forms (FrmEmailTests
// beside the "Database" collection) crashed or hung now and then when xunit ran them in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// A fresh database in a temporary folder and one form of type T shown on it; message boxes
    /// are closed as they come up and their captions and texts kept in Messages.
    /// </summary>
    public class FormHarness<T> : IDisposable where T : Form, new()
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly Timer closer = new Timer { Interval = 50 };
        public readonly List<string> Messages = new List<string>();
        public T Form;
        /// <summary>When set, the answer given to the message boxes (Yes to a question) instead of closing them.</summary>
        public DialogResult Answer = DialogResult.None;

        public FormHarness(params string[] seedSql)
        {
            Directory.CreateDirectory(dir);
            DataProvider.Start(Path.Combine(dir, "erp.db"), "admin");
            foreach (string sql in seedSql) DataProvider.ExecuteNonQuery(sql, DateTime.Today);
            // The dictionaries cached from the database before this one are dropped.
            ((System.Collections.IDictionary)typeof(Common.DataDictCache).GetField("_tables", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Common.DataDictCache.Cache)).Clear();
            closer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                    if (f.Modal && f.GetType().Name.Contains("MessageBox"))
                    {
                        Messages.Add(f.Text);
                        foreach (Control c in f.Controls) Messages.Add(c.Text);
                        // Mono's message box paints its text rather than showing it in a control.
                        FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text != null) Messages.Add((string)text.GetValue(f));
                        if (Answer == DialogResult.None) f.Close(); else f.DialogResult = Answer;
                        break;
                    }
            };
            closer.Start();
            Form = new T();
            Form.Show();
        }

        public void Dispose()
        {
            closer.Dispose();
            Form.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>The document button of that name (btnAdd, btnSave, ...).</summary>
        public IButtonInfo Button(string name)
        {
            var buttons = (ButtonInfoCollection)typeof(frmBaseDataForm).GetField("_buttons", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);
            return buttons.GetButtonByName(name);
        }

        /// <summary>A control or other field of the form, by its name.</summary>
        public X Field<X>(string name)
        {
            for (Type t = typeof(T); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (f != null) return (X)f.GetValue(Form);
            }
            throw new MissingFieldException(typeof(T).Name, name);
        }

        /// <summary>Calls a method of the form (a handler such as OnStockCode_Validating) by its name.</summary>
        public object Call(string method, params object[] args)
        {
            for (Type t = typeof(T); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m != null) return m.Invoke(Form, args);
            }
            throw new MissingMethodException(typeof(T).Name, method);
        }

        /// <summary>
        /// Types code into line row of gvDetail as its cell does: the cell's Validating handler
        /// runs on it. True when the code is accepted.
        /// </summary>
        public bool Type(int row, string code, string handler = "OnStockCode_Validating")
        {
            Field<GridView>("gvDetail").FocusedRowHandle = row;
            CancelEventArgs e = new CancelEventArgs();
            Call(handler, new ButtonEdit { Text = code }, e);
            return !e.Cancel;
        }

        /// <summary>
        /// Double-clicks line row's cell of field in gvDetail, as a user does, and picks row pick of
        /// the dialog that its button opens.
        /// </summary>
        public void Pick(int row, string field, int pick)
        {
            GridView lines = Field<GridView>("gvDetail");
            DataGridView grid = lines.GridControl.Controls.OfType<DataGridView>().Single();
            lines.FocusedRowHandle = row;
            bool picked = false;
            using (Timer picker = new Timer { Interval = 50 })
            {
                picker.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms)
                        if (f.Modal && !f.GetType().Name.Contains("MessageBox"))
                        {
                            DataGridView list = f.Controls.OfType<DataGridView>().Single();
                            list.CurrentCell = list.Rows[pick].Cells[0];
                            DoubleClick(list, 0, pick);
                            picked = true;
                            break;
                        }
                };
                picker.Start();
                DoubleClick(grid, grid.Columns.Cast<DataGridViewColumn>().Single(c => c.DataPropertyName == field).Index, row);
                for (DateTime end = DateTime.Now.AddSeconds(10); !picked && DateTime.Now < end; ) Application.DoEvents();
            }
            Xunit.Assert.True(picked);
        }

        private static void DoubleClick(DataGridView grid, int column, int row)
        {
            typeof(DataGridView).GetMethod("OnCellDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { new DataGridViewCellEventArgs(column, row) });
        }

        /// <summary>Writes values into line row of gvDetail: a field's name, then its value.</summary>
        public void Set(int row, params object[] fieldValues)
        {
            GridView lines = Field<GridView>("gvDetail");
            lines.FocusedRowHandle = row;
            for (int i = 0; i < fieldValues.Length; i += 2)
                lines.SetRowCellValue(row, lines.Columns[(string)fieldValues[i]], fieldValues[i + 1]);
        }

        /// <summary>Types a goods code into line row, then, when it is accepted, the values (Set).</summary>
        public bool EnterLine(int row, string goodsID, params object[] fieldValues)
        {
            if (!Type(row, goodsID)) return false;
            Set(row, fieldValues);
            return true;
        }
    }

    public static class FormHarness
    {
        /// <summary>Stock on hand of a finished goods in a warehouse, from the saved documents.</summary>
        public static decimal Stock(string goodsID, string warehouseID = "01")
        {
            return Convert.ToDecimal(new dalProduct(Common.Loginer.CurrentUser).SearchBy("成品档案", goodsID, warehouseID).Rows[0]["stknum"]);
        }
    }
}
