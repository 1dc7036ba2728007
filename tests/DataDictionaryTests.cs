/*
 * Exercises the dictionary forms built on frmBaseDataDictionary, each test opening its form
 * through FormHarness on a fresh database. Records are driven through the form's own DoAdd,
 * DoEdit, DoSave, DoUNDO and DoDelete, using the document buttons the harness looks up. Results
 * are read back from the summary grid, the captured message-box texts, or the table queried
 * through DataProvider. One test loops over the nine form types and calls the generic SavesIn for
 * each by reflection, since a type known only at run time cannot be a compile-time generic
 * argument.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using FormModule;
using Library;
using Server.DataAccess;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Jobs D2-D10: the nine 基础资料 dictionary forms on their shared base (frmBaseDataDictionary).
    /// </summary>
    [Collection("Database")]
    public class DataDictionaryTests
    {
        /// <summary>
        /// Looks the editor up by its control name among the direct children of the pcEdit panel.
        /// </summary>
        private static TextEdit Editor(FormHarness<frmCustomer> h, string name)
        {
            return (TextEdit)h.Field<PanelControl>("pcEdit").Controls[name];
        }

        /// <summary>
        /// Fills only the code and the name. DoAdd comes first so the typed values go into a new
        /// record rather than the focused one.
        /// </summary>
        private static void Add(FormHarness<frmCustomer> h, string code, string name)
        {
            h.Form.DoAdd(h.Button("btnAdd"));
            Editor(h, "txtCustomerID").EditValue = code;
            Editor(h, "txtCustomerName").EditValue = name;
            h.Form.DoSave(h.Button("btnSave"));
        }

        [Fact]
        public void BaseAddsEditsDeletesAndRefusesAnEmptyOrUsedCode()
        {
            using (var h = new FormHarness<frmCustomer>())
            {
                GridView list = h.Field<GridView>("gvSummary");
                Add(h, "C001", "华新贸易");
                Add(h, "C002", "东方纺织");
                // Two saves give two grid rows, and focus stays on the record saved last.
                Assert.Equal(2, list.RowCount);
                Assert.Equal("C002", list.GetRowCellValue(list.FocusedRowHandle, "CustomerID"));

                // Reusing C001 is refused with a message, and the form stays in its changed state,
                // so the same pending record can next be given a blank code.
                Add(h, "C001", "重复");
                Assert.Contains("编号C001已经存在!", h.Messages);
                Assert.True(h.Form.DataChanged);
                // A code of one space is reported as empty, as the captured message shows.
                Editor(h, "txtCustomerID").EditValue = " ";
                h.Form.DoSave(h.Button("btnSave"));
                Assert.Contains("编号不能为空!", h.Messages);
                // Undo drops the pending record, leaving only the two saved rows.
                h.Form.DoUNDO(h.Button("btnUNDO"));
                Assert.Equal(2, list.RowCount);

                // Row 1 is C002, because the deleted row 0 below turns out to be C001.
                list.FocusedRowHandle = 1;
                h.Form.DoEdit(h.Button("btnEdit"));
                // In edit mode the code editor is disabled, so an existing record keeps its key.
                Assert.False(Editor(h, "txtCustomerID").Enabled);
                Editor(h, "txtContact").EditValue = "李明";
                Editor(h, "txtAddress").EditValue = "杭州市西湖路9号";
                h.Form.DoSave(h.Button("btnSave"));

                list.FocusedRowHandle = 0;
                // With Answer set to Yes, the harness answers the delete question with Yes instead
                // of just closing the box.
                h.Answer = System.Windows.Forms.DialogResult.Yes;
                h.Form.DoDelete(h.Button("btnDelete"));
                // Single asserts that exactly one row is left in the table, and the checks below
                // show it carries the edits saved above.
                DataRow left = DataProvider.GetTable("SELECT * FROM tb_Customer").Rows.Cast<DataRow>().Single();
                Assert.Equal("C002", left["CustomerID"]);
                Assert.Equal("李明", left["Contact"]);
                Assert.Equal("杭州市西湖路9号", left["Address"]);
                Assert.Equal(1, list.RowCount);
            }
        }

        [Fact]
        public void EachFormSavesARecordInItsOwnTable()
        {
            // Pairs each dictionary form type with the table its save should write to.
            var tables = new[]
            {
                Tuple.Create(typeof(frmCustomer), "tb_Customer"), Tuple.Create(typeof(frmTrader), "tb_Trader"),
                Tuple.Create(typeof(frmBranch), "tb_Branch"), Tuple.Create(typeof(frmUnit), "tb_Unit"),
                Tuple.Create(typeof(frmType), "tb_Type"), Tuple.Create(typeof(frmBrand), "tb_Brand"),
                Tuple.Create(typeof(frmPerson), "tb_Person"), Tuple.Create(typeof(frmAccounting), "tb_Accounting"),
                Tuple.Create(typeof(frmCommonDataDict), "tb_CommonDataDict"),
            };
            // SavesIn is generic over the form type, so each Type is bound with MakeGenericMethod
            // and invoked. A failed assertion inside comes back wrapped in a
            // TargetInvocationException.
            foreach (var t in tables)
                typeof(DataDictionaryTests).GetMethod("SavesIn", BindingFlags.NonPublic | BindingFlags.Static).MakeGenericMethod(t.Item1).Invoke(null, new object[] { t.Item2 });
        }

        [Fact]
        public void AUnitSavedIsListedAndOneDeletedIsNotOnAProductFormOpenedAfterwards()
        {
            // The product form open before has read the unit list while it was empty.
            using (var h = new FormHarness<frmBusinessProduct>())
            using (var units = new frmUnit())
            {
                // frmUnit is shown outside the harness, yet the harness still answers its message
                // boxes, because its timer scans every form in Application.OpenForms.
                units.Show();
                // The unit form's actions take null for the button, and its editors are found by a
                // recursive Controls.Find, taking the first match.
                units.DoAdd(null);
                units.Controls.Find("txtUnitID", true)[0].Text = "U01";
                units.Controls.Find("txtUnitName", true)[0].Text = "箱";
                units.DoSave(null);
                // Each check creates a new product form, so it reads the unit list as it stands
                // after the save or the delete.
                Assert.Equal("箱", UnitShownOnANewProductForm("U01"));
                h.Answer = System.Windows.Forms.DialogResult.Yes;
                units.DoDelete(null);
                // NotEqual only rules out the unit name; it leaves open what the lookup shows for
                // an unknown code.
                Assert.NotEqual("箱", UnitShownOnANewProductForm("U01"));
            }
        }

        /// <summary>
        /// Sets the lookup's EditValue to the code and returns its display text, which is the unit
        /// name when the lookup's list holds that code.
        /// </summary>
        private static string UnitShownOnANewProductForm(string code)
        {
            using (var product = new frmBusinessProduct())
            {
                product.Show();
                var unit = (LookUpEdit)product.Controls.Find("TxtUnit", true)[0];
                unit.EditValue = code;
                return unit.Text;
            }
        }

        /// <summary>Fills each text editor of a new record (the code K01) and saves: the table holds what was typed.</summary>
        private static void SavesIn<T>(string table) where T : frmBaseDataDictionary, new()
        {
            using (var h = new FormHarness<T>())
            {
                h.Form.DoAdd(h.Button("btnAdd"));
                // The first TextEdit in the panel's control order is taken as the code editor and
                // gets K01. Every other editor gets a value built from its Tag, which also names
                // its column.
                var editors = h.Field<PanelControl>("pcEdit").Controls.OfType<TextEdit>().ToList();
                foreach (TextEdit editor in editors) editor.EditValue = editor == editors[0] ? "K01" : "值" + editor.Tag;
                h.Form.DoSave(h.Button("btnSave"));
                DataRow row = DataProvider.GetTable("SELECT * FROM " + table).Rows.Cast<DataRow>().Single();
                // Compares every editor's value, the code included, with the column named by that
                // editor's Tag.
                foreach (TextEdit editor in editors) Assert.Equal(editor.EditValue, row[(string)editor.Tag]);
                // No message box may have come up during the add and the save.
                Assert.Empty(h.Messages);
            }
        }
    }
}
