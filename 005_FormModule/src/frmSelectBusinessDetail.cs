/*
 * Lets the user search saved documents through an ISelectBusinessDetailable, view one document's
 * lines and pass chosen lines back. Execute shows the dialog modally. DoSearch fills the top grid,
 * and each change of its current row makes ShowDetail reload the lower grid with a tick column
 * from frmSelectGoods.BindTickable. On OK the static OrderID, CustomerID and ContractID are set
 * from the current document before the callback runs, so the callback can read them. They are
 * shared by every instance and keep their old values when the dialog is cancelled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Common;
using Core.Interfaces;
using DevExpress.XtraEditors;

namespace FormModule
{
    /// <summary>
    /// 选择往来单明细: lists the saved documents of the kind chosen (sys_BusinessTables) whose number
    /// contains the text typed, dated in the range, through the business object passed in; the
    /// lines of the current document ticked (or all its lines) go to the callback, and its
    /// customer and contract stay in CustomerID and ContractID.
    /// </summary>
    public class frmSelectBusinessDetail : Form
    {
        private readonly ISelectBusinessDetailable _BLL;
        private readonly ComboBox txtKind = new ComboBox();
        private readonly TextBox txtContent = new TextBox();
        private readonly DateTimePicker txtDateFrom = new DateTimePicker();
        private readonly DateTimePicker txtDateTo = new DateTimePicker();
        private readonly Button btnSearch = new Button();
        private readonly Button btnOK = new Button();
        private readonly DataGridView gcBusiness = new DataGridView();
        private readonly DataGridView gcDetail = new DataGridView();
        /// <summary>
        /// Both tables are replaced on each search or row change, and _Detail is null while no
        /// document is current.
        /// </summary>
        private DataTable _Business;
        private DataTable _Detail;

        /// <summary>The number of the document picked last.</summary>
        public static string OrderID;
        /// <summary>The customer of the document picked last.</summary>
        public static string CustomerID;
        /// <summary>The contract of the document picked last.</summary>
        public static string ContractID;

        public frmSelectBusinessDetail(ISelectBusinessDetailable bll, string caption)
        {
            _BLL = bll;
            Text = "选择单据明细 - " + caption;
            Size = new System.Drawing.Size(900, 560);
            StartPosition = FormStartPosition.CenterParent;
            Panel top = new Panel { Dock = DockStyle.Top, Height = 30 };
            txtKind.SetBounds(4, 4, 130, 22);
            txtKind.DropDownStyle = ComboBoxStyle.DropDownList;
            // The cached table is copied so deleting rows here leaves the shared cache intact.
            // Only kinds whose TableName is tb_Business survive, and AcceptChanges drops the
            // deleted rows so the combo lists just those.
            DataTable kinds = DataDictCache.Cache.BusinessTables.Copy();
            foreach (DataRow row in kinds.Select("TableName<>'tb_Business'")) row.Delete();
            kinds.AcceptChanges();
            txtKind.DisplayMember = "BusinessName";
            // SelectedValue is therefore the FormName, which both queries receive as their kind
            // argument.
            txtKind.ValueMember = "FormName";
            txtKind.DataSource = kinds;
            txtContent.SetBounds(140, 4, 130, 22);
            txtDateFrom.SetBounds(276, 4, 120, 22);
            txtDateFrom.Format = DateTimePickerFormat.Short;
            txtDateFrom.Value = DateTime.Today.AddMonths(-3);
            txtDateTo.SetBounds(400, 4, 120, 22);
            txtDateTo.Format = DateTimePickerFormat.Short;
            txtDateTo.Value = DateTime.Today;
            btnSearch.SetBounds(526, 3, 75, 24);
            btnSearch.Text = "查询";
            btnSearch.Click += delegate { DoSearch(); };
            btnOK.SetBounds(606, 3, 75, 24);
            btnOK.Text = "确定";
            // OK only closes the dialog; Execute reads the current document and its lines after
            // ShowDialog returns.
            btnOK.Click += delegate { DialogResult = DialogResult.OK; };
            top.Controls.AddRange(new Control[] { txtKind, txtContent, txtDateFrom, txtDateTo, btnSearch, btnOK });
            foreach (DataGridView grid in new DataGridView[] { gcBusiness, gcDetail })
            {
                grid.AllowUserToAddRows = false;
                grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            }
            gcBusiness.Dock = DockStyle.Top;
            gcBusiness.Height = 200;
            gcBusiness.ReadOnly = true;
            // Moving the current row reloads the lines, which discards any ticks made on the
            // previous document.
            gcBusiness.SelectionChanged += delegate { ShowDetail(); };
            gcDetail.Dock = DockStyle.Fill;
            // Docking is applied from the last control added, so top takes the upper edge,
            // gcBusiness sits under it and gcDetail fills the rest.
            Controls.Add(gcDetail);
            Controls.Add(gcBusiness);
            Controls.Add(top);
            AcceptButton = btnSearch;
        }

        /// <summary>Lists the documents of the kind chosen.</summary>
        private void DoSearch()
        {
            _Business = _BLL.SelectBusiness(txtContent.Text.Trim(), txtDateFrom.Value, txtDateTo.Value, ConvertEx.ToString(txtKind.SelectedValue));
            gcBusiness.DataSource = _Business;
            // Called again after rebinding so the lines match the row that is current afterwards,
            // or are cleared when the search gave no rows.
            ShowDetail();
        }

        private DataRow CurrentBusiness
        {
            get
            {
                // Null when the grid has no current row, such as before the first search or after
                // an empty one.
                if (gcBusiness.CurrentRow == null || gcBusiness.CurrentRow.DataBoundItem == null) return null;
                return ((DataRowView)gcBusiness.CurrentRow.DataBoundItem).Row;
            }
        }

        /// <summary>Lists the lines of the current document, none ticked.</summary>
        private void ShowDetail()
        {
            DataRow business = CurrentBusiness;
            if (business == null) { gcDetail.DataSource = null; _Detail = null; return; }
            // The date range and kind are read from the controls again here, so changing them
            // after a search affects the lines without relisting the documents.
            _Detail = _BLL.SelectBusinessDetail(ConvertEx.ToString(business["OrderID"]), txtDateFrom.Value, txtDateTo.Value, ConvertEx.ToString(txtKind.SelectedValue));
            frmSelectGoods.BindTickable(gcDetail, _Detail);
        }

        /// <summary>The ticked lines of the current document; with none ticked, all its lines.</summary>
        public DataTable SelectedRows
        {
            get
            {
                if (_Detail == null) return null;
                DataTable result = frmSelectGoods.Ticked(gcDetail, _Detail);
                // Ticked returns a copy of _Detail's schema that keeps the tick column. With
                // nothing ticked every line is imported, so OK with no ticks takes the whole
                // document.
                if (result.Rows.Count == 0)
                    foreach (DataRow row in _Detail.Rows) result.ImportRow(row);
                return result;
            }
        }

        /// <summary>Opens the dialog; the lines picked go to callBack.</summary>
        public static void Execute(ButtonEdit editor, ISelectBusinessDetailable bll, BusinessDetailCallBack callBack, string caption)
        {
            using (frmSelectBusinessDetail form = new frmSelectBusinessDetail(bll, caption))
            {
                // Cancelling returns without touching the static fields or calling the callback.
                if (form.ShowDialog() != DialogResult.OK) return;
                DataRow business = form.CurrentBusiness;
                // With no current document all three fields become null, and the callback still
                // runs, normally receiving null from SelectedRows.
                OrderID = business == null ? null : ConvertEx.ToString(business["OrderID"]);
                CustomerID = business == null ? null : ConvertEx.ToString(business["CustomerID"]);
                ContractID = business == null ? null : ConvertEx.ToString(business["ContractID"]);
                callBack(form.SelectedRows);
            }
        }
    }
}
