/*
 * Supplies the 计件产量 form's data side and its edit and save flow on top of the shared document
 * form. InitializeForm creates bllOutput, and the binding methods tie the summary editors and the
 * detail, attachment and receive-note grids to _BLL.CurrentBusiness. DoEdit pads the detail grid
 * with blank lines. DoSave writes the footer totals into the header, removes lines left blank,
 * validates, logs a modification and saves, then writes the returned number and version back into
 * the summary row. DoChangeVersion marks the version as changing until that save.
 */
using System.Data;
using System.Windows.Forms;
using Business;
using Common;
using Core.Interfaces;
using DevExpress.XtraGrid.Views.Grid;
using Library;
using DevExpress.XtraEditors;
using Models;

namespace FormModule
{
    /// <summary>
    /// The parts of 计件产量 its code calls but does not define, written after Procedure.
    /// </summary>
    public partial class Output
    {
        /// <summary>
        /// The form's business object (计件产量 documents in tb_Output), its summary list and its detail panel, then the
        /// common preparation.
        /// </summary>
        protected override void InitializeForm()
        {
            // Built with this form's Name, which limits summary lists and saves to this form's
            // kind of document.
            _BLL = new bllOutput(this.Name);
            _SummaryView = gvSummary;
            _DetailGroupControl = panelDetailPage;
            base.InitializeForm();
        }

        protected override void ButtonStateChanged(UpdateType currentState)
        {
            //明细资料页上的控件默认状态处理为不可用并且是非必须填写的
            SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            //明细页上GIRD中的自定义按钮的状态处理
            SetGridCustomButtonAccessable(gcDetail, this.DataChanged);
            // The receive-note grid follows the same rule as the detail grid: its buttons and
            // cells are usable only while the document is being changed.
            SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);

            //明细资料中的表格是否可以编辑
            gvDetail.OptionsBehavior.Editable = this.DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;

            // Number, version, approval and both amounts are never typed. The number and version
            // come back from Save, the approval from approve or undo, and the amounts from the
            // grid footers in DoSave.
            this.txtSONO.Properties.ReadOnly = true;
            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtReceiveNoteAmount.Enabled = false;
            this.txtDetailAmount.Enabled = false;
        }

        /// <summary>
        /// 绑定单头表的编辑控件的数据源
        /// </summary>
        protected override void DoBindingSummaryEditor(DataTable dataSource)
        {
            // With no summary table, the editors keep whatever binding they had.
            if (dataSource == null)
                return;

            DataBinder.BindingTextEdit(txtSONO, dataSource, tb_Output.OrderID);
            DataBinder.BindingTextEdit(txtVerNo, dataSource, tb_Output.VerNo);
            DataBinder.BindingTextEdit(txtSalesman, dataSource, tb_Output.Salesman);
            // Qty is bound so that DoSave can write the footer quantity total into the summary row
            // through this editor.
            DataBinder.BindingTextEdit(txtQty, dataSource, tb_Output.Qty);
            DataBinder.BindingTextEdit(txtGoodsID, dataSource, tb_Output.GoodsID);
            DataBinder.BindingTextEdit(txtGoodsName, dataSource, tb_Output.GoodsName);
            DataBinder.BindingTextEdit(txtStandard, dataSource, tb_Output.Standard);
            DataBinder.BindingTextEdit(txtDetailAmount, dataSource, tb_Output.DetailAmount);
            DataBinder.BindingTextEdit(txtReceiveNoteAmount, dataSource, tb_Output.ReceiveNoteAmount);
            DataBinder.BindingTextEdit(txtRemark, dataSource, tb_Output.Remark);
            DataBinder.BindingTextEdit(txtCreatedBy, dataSource, tb_Output.CreatedBy);
            DataBinder.BindingTextEdit(txtCreationDate, dataSource, tb_Output.CreationDate);
            DataBinder.BindingTextEdit(txtAppUser, dataSource, tb_Output.AppUser);
            DataBinder.BindingTextEdit(txtAppDate, dataSource, tb_Output.AppDate);
            DataBinder.BindingTextEdit(txtIsAddStock, dataSource, tb_Output.IsAddStock);
        }

        protected override void CreateOneDetail(GridView gridView, int buttonIndex)
        {
            // Button 0 appends and button 1 inserts before the focused line. An empty grid has no
            // focused line, so it is forced to append. With any other button index the row is
            // built but never added.
            if (buttonIndex == 0)
                this.gvDetail.MoveLast();

            //缺省为在最后插入一行
            if (gridView.RowCount == 0)
                buttonIndex = 0;

            if (gridView == gvDetail)
            {
                DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName].NewRow();
                // The sort value comes from the grid's Queue column and is set before the row
                // joins the table, so the line is ordered from the start.
                string tempValue = new Library.GenerateSortID().Generate(gvDetail, colD_Queue);
                insertRow[tb_OutputDetail.Queue] = tempValue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName].Rows.Add(insertRow);
                    // The grid is refreshed so the appended row exists before focus moves to
                    // RowCount - 1; with 3 lines, for example, the new one is handle 3.
                    gcDetail.RefreshDataSource();
                    this.gvDetail.FocusedRowHandle = this.gvDetail.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    //在当前活动行前插入一行
                    _BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName].Rows.InsertAt(insertRow, this.gvDetail.FocusedRowHandle);
                    this.gvDetail.FocusedRowHandle = this.gvDetail.FocusedRowHandle - 1;
                }
                // Focus starts on the first visible column, so typing can begin at once.
                this.gvDetail.FocusedColumn = this.gvDetail.VisibleColumns[0];
            }
            if (gridView == gvReceiveNote)
            {
                DataRow insertRow = _BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName].NewRow();
                // The receive-note grid keeps its own Queue column, colD_Queue1, so its lines are
                // ordered apart from the detail lines.
                string tempValue = new Library.GenerateSortID().Generate(gvReceiveNote, colD_Queue1);
                insertRow[tb_OutputReceiveNote.Queue] = tempValue;
                if (buttonIndex == 0)
                {
                    _BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName].Rows.Add(insertRow);
                    gcReceiveNote.RefreshDataSource();
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.RowCount - 1;
                }
                else if (buttonIndex == 1)
                {
                    _BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName].Rows.InsertAt(insertRow, this.gvReceiveNote.FocusedRowHandle);
                    this.gvReceiveNote.FocusedRowHandle = this.gvReceiveNote.FocusedRowHandle - 1;
                }
                this.gvReceiveNote.FocusedColumn = this.gvReceiveNote.VisibleColumns[0];
            }
        }

        /// <summary>
        /// 查询表头数据
        /// </summary>
        protected override bool DoSearchSummary()
        {
            // Searches by number range and date range from the search fields.
            DataTable dtSearchResult = (_BLL as bllOutput).GetSummaryByParam(this.txt_DocNoFrom.Text, this.txt_DocNoTo.Text, this.txt_DocDateFrom.DateTime, this.txt_DocDateTo.DateTime);
            DoBindingSummaryGrid(dtSearchResult);
            ShowSummaryPage(true);
            // Returns true only when at least one row was found, though the summary page is shown
            // either way.
            return (dtSearchResult != null && dtSearchResult.Rows.Count > 0);
        }

        protected override void DoBindingDetailGrid(DataSet dataSource)
        {
            // The data source is cleared first, so the grid lets go of the previous document's
            // table before the new one is set.
            this.gcDetail.DataSource = null;
            this.gcDetail.DataSource = dataSource.Tables[tb_OutputDetail.__TableName];

            // The attachment list travels in the same dataset under tb_AttachFile's name, and
            // DoSave later posts it under the saved number.
            DataTable attachments = dataSource.Tables[tb_AttachFile.__TableName];
            ucAttachment1.StorateStrategy.AttachmentStorage = attachments;
            ucAttachment1.DoBindDataSource();

            this.gcReceiveNote.DataSource = null;
            this.gcReceiveNote.DataSource = dataSource.Tables[tb_OutputReceiveNote.__TableName];
        }

        /// <summary>
        /// 验证明细表的各字段的合法性
        /// </summary>
        private bool ValidatingDetailData(DataTable detail)
        {
            //记录检查的行数
            int inspectedRowsCount = 0;

            // Only live rows are counted, and a DataTable's default view hides deleted rows, so
            // the count equals the grid row handle: with rows [filled, deleted, blank], the check
            // stops at handle 1.
            foreach (DataRow r in detail.Rows)
            {
                //已删除的行不需验证
                if (r.RowState == DataRowState.Deleted)
                    continue;
                if (ConvertEx.ToString(r[tb_OutputDetail.WorkersID]) == string.Empty)
                {
                    this.gcDetail.Focus();
                    // Stops at the first line without an employee, focuses its employee cell and
                    // warns; an empty table passes.
                    this.gvDetail.FocusedRowHandle = inspectedRowsCount;
                    this.gvDetail.FocusedColumn = this.colD_WorkersID;
                    Msg.Warning("员工编号不能为空!");
                    return false;
                }
                inspectedRowsCount++;
            }
            return true;
        }

        /// <summary>
        /// Same blank-line padding as DoAdd, on top of the lines already loaded.
        /// </summary>
        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);
            // If the base edit left the form unchanged (DataChanged false), no lines are added.
            if (!this.DataChanged) return;

            // Clicks the navigator's first custom button, then appends ten blank lines through
            // CreateOneDetail. DoSave drops every line whose employee is still empty, so unused
            // padding is never saved.
            NavigatorButtonBase newRowButton = gvDetail.GridControl.EmbeddedNavigator.Buttons.CustomButtons[0];
            gvDetail.GridControl.EmbeddedNavigator.Buttons.DoClick(newRowButton);
            for (int i = 0; i < 10; i++)
                CreateOneDetail(gvDetail, 0);
            // Focus goes back to the first line, the top of the lines already loaded.
            gvDetail.FocusedRowHandle = 0;
        }

        /// <summary>
        /// Written after Procedure.DoSave: the header totals (quantity and amount of the lines, the
        /// receive notes' amount) from the grid footers, blank lines dropped, then the save.
        /// </summary>
        public override void DoSave(IButtonInfo sender)
        {
            // Commits the value still held in the active editor, so the footers and bindings read
            // below include it.
            UpdateLastControl();
            // The header totals come from the footer summaries: quantity and amount of the detail
            // lines, and amount of the receive notes.
            SetEditorBindingValue(txtQty, ConvertEx.ToDecimal(colD_Qty.SummaryItem.SummaryValue));
            SetEditorBindingValue(txtDetailAmount, ConvertEx.ToDecimal(colD_Amount.SummaryItem.SummaryValue));
            SetEditorBindingValue(txtReceiveNoteAmount, ConvertEx.ToDecimal(colD_Amount1.SummaryItem.SummaryValue));

            // The summary is checked before any line is removed, so a failed check leaves the
            // grids as they were.
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Output.__TableName])) return;

            DataRow row = null;
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName].Rows.Count; i++)
            {
                row = _BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                    continue;
                //员工编号为空的行不保存
                if (ConvertEx.ToString(row[tb_OutputDetail.WorkersID]) == string.Empty)
                {
                    // After Remove, the next row slides into index i, so i is stepped back to
                    // recheck that index. With rows [blank, filled], the blank at 0 goes, i
                    // becomes -1, and the loop's i++ checks the filled row, now at 0.
                    _BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName].Rows.Count; i++)
            {
                row = _BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted)
                    continue;
                // Receive notes without a receiving user are dropped the same way.
                if (ConvertEx.ToString(row[tb_OutputReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_OutputDetail.__TableName])) return;
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_OutputReceiveNote.__TableName])) return;
            // The change log is written before the save, while the stored copy still has the old
            // values; a version change skips it.
            if (_UpdateType == UpdateType.Modify && !_BLL.OnChangeVersion)
                _BLL.WriteLog();

            // The save data is built after the blank lines are gone, so only filled lines reach
            // the data access.
            DataSet dsChanges = _BLL.CreateSaveData(_BLL.CurrentBusiness, this._UpdateType);
            SaveResult result = _BLL.Save(dsChanges);

            // On failure only a warning is shown, and the document stays in the form as edited,
            // with its blank lines already removed.
            if (result.Success)
            {
                // Attachments are posted under the number the save returned, which for a new
                // document replaces the placeholder.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, result.DocNo);
                // For an added document, the summary row's key gets the real number in place of
                // *自动生成*.
                if (_UpdateType == UpdateType.Add)
                    _BLL.DataBindRow[tb_Output.__KeyName] = result.DocNo;
                if (_UpdateType == UpdateType.Modify)
                    _BLL.NotifyUser();
                // A version change takes its new version from result.Tag, replacing the *变更*
                // marker, and the flag is cleared so the next save is an ordinary one.
                if (_BLL.OnChangeVersion)
                {
                    _BLL.DataBindRow[tb_Output.VerNo] = result.Tag;
                    _BLL.OnChangeVersion = false;
                }
                // The summary grid row and the editors are refreshed from the saved row; a new
                // document is the last summary row, so the list moves there.
                this.UpdateSummaryRow(_BLL.DataBindRow);
                this.DoBindingSummaryEditor(_BLL.DataBinder);
                if (_UpdateType == UpdateType.Add)
                    gvSummary.MoveLast();
                base.DoSave(sender);
                Msg.ShowInformation("保存成功!");
            }
            else
                Msg.Warning("保存失败!");
        }

        /// <summary>
        /// Only when the base call succeeded: the version number shows a marker until save, and the
        /// approval is cleared.
        /// </summary>
        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // When the base call reports an error, nothing here changes.
            if (!button.ErrorOccurred)
            {
                // The marker stays in the version box until DoSave writes the saved version from
                // result.Tag.
                SetEditorBindingValue(txtVerNo, "*变更*");
                // The approval date and user are cleared in the editors, so the changed version
                // shows as unapproved.
                SetEditorBindingValue(txtAppDate, System.DBNull.Value);
                SetEditorBindingValue(txtAppUser, System.DBNull.Value);
            }
        }
    }
}
