/*
 * Runs a promotion document form with a header, a goods detail grid and a receive-note grid, built
 * on the shared business form base class. DoAdd and DoEdit pad both grids with blank rows so users
 * can type straight in. DoSave removes the rows left blank, validates the header and both detail
 * tables, and saves through _BLL. After a successful save it posts attachments under the returned
 * document number and refreshes the summary row. ButtonStateChanged makes the grids and detail
 * editors editable according to DataChanged, while a few header fields always stay locked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using Core.Interfaces;

using Common;
using Library;
using Library.UserControls;

using Models;
using Business;


namespace FormModule
{
    public partial class frmTimePromotion : frmBaseBusinessForm
    {
        private DevExpress.XtraGrid.GridControl gcSummary;
        private DevExpress.XtraGrid.Views.Grid.GridView gvSummary;
        private DevExpress.XtraEditors.PanelControl gcFindGroup;
        private DevExpress.XtraEditors.SimpleButton btnEmpty;
        private DevExpress.XtraEditors.SimpleButton btnQuery;
        private DevExpress.XtraEditors.LabelControl labelControl23;
        private DevExpress.XtraEditors.LabelControl labelControl22;
        private DevExpress.XtraEditors.DateEdit txt_DocDateTo;
        private DevExpress.XtraEditors.TextEdit txt_DocNoTo;
        private System.Windows.Forms.PictureBox pictureBox3;
        private DevExpress.XtraEditors.DateEdit txt_DocDateFrom;
        private DevExpress.XtraEditors.LabelControl labelControl8;
        private DevExpress.XtraEditors.TextEdit txt_DocNoFrom;
        private DevExpress.XtraEditors.LabelControl labelControl5;
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView gvDetail;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit9;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit6;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit5;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit7;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit8;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit10;
        private DevExpress.XtraEditors.PanelControl pcEdit;
        private DevExpress.XtraEditors.LabelControl labelControl12;
        private DevExpress.XtraEditors.TextEdit txtSONO;
        private DevExpress.XtraEditors.LabelControl labelControl24;
        private DevExpress.XtraEditors.LabelControl labelControl36;
        private DevExpress.XtraEditors.LabelControl labelControl37;
        private DevExpress.XtraEditors.DateEdit txtHappenDay;
        private DevExpress.XtraEditors.LabelControl labelControl4;
        private DevExpress.XtraEditors.MemoEdit txtRemark;
        private DevExpress.XtraEditors.LabelControl labelControl3;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.TextEdit txtVerNo;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.TextEdit txtContractID;
        private DevExpress.XtraEditors.LabelControl labelControl9;
        private DevExpress.XtraEditors.DateEdit txtCreationDate;
        private DevExpress.XtraEditors.LabelControl labelControl29;
        private DevExpress.XtraEditors.DateEdit txtAppDate;
        private DevExpress.XtraEditors.LabelControl labelControl21;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockCode;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Price;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark;
        private DevExpress.XtraGrid.Columns.GridColumn colSONO;
        private DevExpress.XtraGrid.Columns.GridColumn colSalesman;
        private DevExpress.XtraGrid.Columns.GridColumn colFlagApp;
        private DevExpress.XtraGrid.Columns.GridColumn colAppUser;
        private DevExpress.XtraGrid.Columns.GridColumn colAppDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colCreatedBy;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_StockName;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraGrid.Columns.GridColumn colRemark;
        private DevExpress.XtraGrid.Columns.GridColumn colCustomerName;
        private DevExpress.XtraEditors.LabelControl labelControl6;
        private DevExpress.XtraEditors.TextEdit txtAmount;
        private DevExpress.XtraGrid.Columns.GridColumn colAmount;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.PanelControl panelDetailPage;
        private DevExpress.XtraEditors.PanelControl panelControl6;
        private DevExpress.XtraEditors.LookUpEdit txtCreatedBy;
        private DevExpress.XtraEditors.LookUpEdit txtAppUser;
        private DevExpress.XtraEditors.LookUpEdit txtSalesman;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit11;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit12;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit2;
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtCustomer;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage1;
        /// <summary>
        /// Hidden header field that DoAdd sets to "1" on every new document.
        /// </summary>
        private DevExpress.XtraEditors.TextEdit txtIsAddStock;
        private Library.UserControls.ucAttachment ucAttachment1;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditGoodsID;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView repositoryItemCustomGridLookUpEdit1View;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Color;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit CustomGridLookUpEditColor;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView1;
        private DevExpress.XtraTab.XtraTabControl xtraTabControl2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage2;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage3;
        private DevExpress.XtraGrid.Views.Grid.GridView gvReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Queue1;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveUser;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit CustomGridLookUpEditColor2;
        private DevExpress.XtraGrid.Columns.GridColumn colD_ReceiveDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit5;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Remark1;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit16;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit4;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit17;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit18;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit19;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit20;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit21;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit22;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit23;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit24;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit25;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit26;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEdit3;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repositoryItemLookUpEdit27;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit4;
        private GridLookUpEdit_MultiAutoSearch.CustomGridControl gcReceiveNote;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Standard;
        private DevExpress.XtraEditors.TextEdit txtProfit;
        private DevExpress.XtraEditors.LabelControl labelControl7;
        private DevExpress.XtraGrid.Columns.GridColumn colD_Amount1;
        private DevExpress.XtraEditors.TextEdit txtStandard;
        private DevExpress.XtraEditors.LabelControl labelControl13;
        private DevExpress.XtraEditors.TextEdit txtGoodsName;
        private DevExpress.XtraEditors.LabelControl labelControl11;
        private DevExpress.XtraEditors.LabelControl labelControl10;
        private DevExpress.XtraEditors.TextEdit txtRate;
        private DevExpress.XtraEditors.ButtonEdit txtGoodsID;
        private DevExpress.XtraEditors.LabelControl labelControl14;
        private DevExpress.XtraEditors.LabelControl labelControl15;
        /// <summary>
        /// Disabled by both DoAdd and DoEdit, so it is never typed into while a document is being
        /// entered.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit txtConnectedID;
        private DevExpress.XtraGrid.Columns.GridColumn ColD_Unit;
        private DevExpress.XtraGrid.Columns.GridColumn colPrintQty;
        /// <summary>
        /// Summary column whose cell a double click switches between "打印" and "不打印".
        /// </summary>
        private DevExpress.XtraGrid.Columns.GridColumn colPrint;
        private DevExpress.XtraEditors.LabelControl labelControl18;
        /// <summary>
        /// DoAdd fills this with the department read from Config.ini, or with an empty string when
        /// that file is missing.
        /// </summary>
        private GridLookUpEdit_MultiAutoSearch.CustomGridLookUpEdit txtWarehouseID;
        private DevExpress.XtraEditors.DateEdit txtdateto;
        private DevExpress.XtraEditors.LabelControl labelControl17;
        private DevExpress.XtraEditors.DateEdit txtdatefrom;
        private DevExpress.XtraEditors.LabelControl labelControl16;
        private GridLookUpEdit_MultiAutoSearch.RepositoryItemCustomGridLookUpEdit ItemAccountingDetail;
        private GridLookUpEdit_MultiAutoSearch.CustomGridView customGridView2;
        private grproLib.GridppReport Report = new grproLib.GridppReportClass();
        private System.ComponentModel.IContainer components = null;

        public frmTimePromotion()
        {
            // Only builds the designer controls; the data setup runs later from the load handler.
            InitializeComponent();
        }

        private void frmSO_Load(object sender, EventArgs e)
        {
            // All data binding and button setup is left to InitializeForm.
            this.InitializeForm();
        }

        /// <summary>
        /// 辅助方法，判断焦点列是否为视图中最后一个可编辑的列
        /// </summary>
        /// <param name="view">需要判断的GridView</param>
        /// <param name="focusedColumn">焦点列</param>
        /// <returns>焦点列是当前视图是否可编辑的最后一列</returns>
        private static bool IsLastEditableColumn(GridView view, GridColumn focusedColumn)
        {
            //查找焦点列的列索引
            int focusedColumnIndex = view.VisibleColumns.IndexOf(focusedColumn);

            //查找最后一个可编辑的列的列索引
            for (int i = view.VisibleColumns.Count - 1; i >= 0; i--)
            {
                GridColumn column = view.VisibleColumns[i];
                if (!column.OptionsColumn.AllowEdit) continue;
                // The loop runs from the rightmost visible column, so the first editable column it
                // meets is the last one. For visible columns [A read-only, B editable, C
                // read-only] with B focused at index 1, C is skipped and B matches, giving true.
                // With A focused the result is false. A focused column that is not visible gets
                // IndexOf -1 and always returns false, except when no column is editable.
                if (focusedColumnIndex != i) return false;
                return true;
            }
            //没有可编辑的列
            return true;
        }

        /// <summary>
        /// Empty; the summary double-click behaviour is in the OnGridViewDoubleClick override.
        /// </summary>
        private void gvSummary_DoubleClick(object sender, EventArgs e)
        {
        }

        protected override void OnGridViewDoubleClick(object sender, EventArgs e)
        {
            // The print column is recognised by its caption text. After toggling the cell, the
            // method returns, so double-clicking that column never opens the record.
            if (gvSummary.FocusedColumn.Caption == "打印")
            {

                // A cell reading "打印" becomes "不打印". Any other content, including an empty or null
                // cell (Convert.ToString gives ""), becomes "打印".
                if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) == "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "不打印");
                }
                else if (Convert.ToString(gvSummary.GetRowCellValue(gvSummary.FocusedRowHandle, colPrint)) != "打印")
                {
                    gvSummary.SetFocusedRowCellValue(colPrint, "打印");
                }
                return;
            }


            try//-为了防止 把gvsummary当为当前页面
            {

                // Nothing opens when there is no current configuration or HasData reports no
                // record.
                if (SystemConfig.CurrentConfig == null) return;
                if (!HasData()) return;




                // The same edit button object is passed to DoEdit or DoViewContent, whichever path
                // the configuration picks.
                IButtonInfo editButton = _buttons.GetButtonByName("btnEdit");

                // In edit mode the double click also needs BUTTON_EDIT authority; without it the
                // click does nothing.
                if (SystemConfig.CurrentConfig.DoubleClickIntoEditMode)
                {
                    //双击进入编辑模式
                    if (ButtonAuthorized(frmBaseDataForm.BUTTON_EDIT))
                        this.DoEdit(editButton);
                }
                else
                {
                    //双击进入内容查看模式
                    DoViewContent(editButton);
                    // After DoViewContent, the detail editors in _DetailGroupControl are locked so
                    // the viewed content cannot be changed.
                    SetDetailEditorsAccessable(this._DetailGroupControl, false);
                }
            }
            catch
            {
            }


        }

        #region key event

        protected override void SetViewMode()
        {
            base.SetViewMode();

            // The attachment control follows the form into view mode.
            ucAttachment1.SetViewMode();
        }

        protected override void SetEditMode()
        {
            base.SetEditMode();

            ucAttachment1.SetEditMode();

            // The creator field stays disabled even in edit mode.
            this.txtCreatedBy.Enabled = false;
        }


        protected override void gvDetailFocusedRowChanged()
        {
            base.gvDetailFocusedRowChanged();

            // Restricts the detail view's lookup to the focused row's GoodsID or the fixed code
            // 'Goods02'. Single quotes are doubled so the value cannot end the SQL string early.
            // For example, GoodsID A'1 gives " And (货号 ='A''1' or 货号='Goods02') ". An empty or
            // null cell gives 货号 =''.
            this.gvDetail.FilterSqlPart = " And (货号 ='"
                                            + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''")
                                            + "' or 货号='Goods02') ";
        }
        private void OnStockCode_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
        }
        private void OnStockCode_Validating(object sender, CancelEventArgs e)
        {
            // Lookup only happens while adding or editing, and only when the editor holds text.
            // Text that is whitespace only passes this check and is looked up as an empty string
            // after Trim.
            if (!this.IsAddOrEditMode) return;
            if (string.IsNullOrEmpty((sender as DevExpress.XtraEditors.ButtonEdit).Text)) return;

            string stockText = (sender as DevExpress.XtraEditors.ButtonEdit).Text.Trim();
            // The product is looked up by the trimmed code, and only the first returned row is
            // used.
            DataTable table = (new bllProduct()).GetDataByKey(stockText);
            if (table.Rows.Count > 0)
            {
                this.SearchStockCallBack(table.Rows[0]);
                // The filter is rebuilt after the row is filled, so it reads the GoodsID cell as
                // it now stands rather than the value from when the row got focus.
                this.gvDetail.FilterSqlPart = " And (货号 ='"
                                            + Convert.ToString(gvDetail.GetRowCellValue(gvDetail.FocusedRowHandle, "GoodsID")).Replace("'", "''")
                                            + "' or 货号='Goods02') ";
            }
            else
            {
                // Cancelling validation keeps focus in the editor until a code that exists is
                // entered.
                e.Cancel = true;
                Msg.Warning("货品编号不存在！");
            }
        }

        private void SearchStockCallBack(DataRow resultRow)
        {
            // A null row leaves the detail grid unchanged.
            if (resultRow == null) return;
            int index = gvDetail.FocusedRowHandle;
            // The code, name, standard, colour and unit are all written into the focused row,
            // converted to strings by ConvertEx.ToString.
            gvDetail.SetRowCellValue(index, colD_StockCode, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsID]));
            gvDetail.SetRowCellValue(index, colD_StockName, Common.ConvertEx.ToString(resultRow[tb_Goods.GoodsName]));
            gvDetail.SetRowCellValue(index, colD_Standard, Common.ConvertEx.ToString(resultRow[tb_Goods.Standard]));
            gvDetail.SetRowCellValue(index, ColD_Color, Common.ConvertEx.ToString(resultRow[tb_Goods.Color]));
            gvDetail.SetRowCellValue(index, ColD_Unit, Common.ConvertEx.ToString(resultRow[tb_Goods.Unit]));
            // Commits the edited row to its data source, so DoSave sees the new values in the
            // business table.
            this.gvDetail.UpdateCurrentRow();
        }


        private void OnCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
        }

        protected override void SetSummaryRowZero(DataRow summaryRow)
        {
            // Resets the header Amount of the given summary row to 0.
            summaryRow[tb_Promotion.Amount] = 0;
        }

        #endregion

        #region override events
        public override void DoAdd(IButtonInfo sender)
        {
            base.DoAdd(sender);
            // New documents start with IsAddStock, Rate and Profit all set to "1".
            SetEditorBindingValue(this.txtIsAddStock, "1");
            SetEditorBindingValue(this.txtRate, "1");
            SetEditorBindingValue(this.txtProfit, "1");
            this.txtConnectedID.Enabled = false;
            string department = "";
            // The department comes from section LoginWindow, key 当前部门, of Config.ini beside the
            // executable.
            string fileName = Application.StartupPath + "\\Config.ini";
            if (File.Exists(fileName))
            {
                IniFile myIni = new IniFile(fileName);
                myIni.IniReadValue("LoginWindow", "当前部门");
                department = myIni.IniReadValue("LoginWindow", "当前部门");
            }
            SetEditorBindingValue(this.txtWarehouseID, department);
            // Adds ten blank detail rows and six blank receive-note rows below. DoSave later
            // removes any that are still empty.
            CreateOneDetail(gvDetail, 0);

            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);

            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);



            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);


            // Focus moves to the first row of each grid so typing starts at the top.
            gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        public override void DoEdit(IButtonInfo sender)
        {
            base.DoEdit(sender);

            this.txtConnectedID.Enabled = false;
            // The same ten detail and six receive-note blank rows as in DoAdd are added after the
            // existing rows. DoSave strips those still blank when saving.
            CreateOneDetail(gvDetail, 0);

            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);

            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);
            CreateOneDetail(gvDetail, 0);

            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);
            CreateOneDetail(gvReceiveNote, 0);


            gvReceiveNote.FocusedRowHandle = 0;
            this.gvDetail.FocusedRowHandle = 0;
        }

        public override void DoSave(IButtonInfo sender)
        {
            // Commits the value still held by the active editor, so the validation and save below
            // see it.
            base.UpdateLastControl();

            //验证审核信息
            if (!ValidatingSummaryData(_BLL.CurrentBusiness.Tables[tb_Promotion.__TableName])) return;


            //删除业务明细行为空的行!!!
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_PromotionDetail.GoodsID]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            // Receive-note rows are dropped the same way when ReceiveUser is empty.
            for (int i = 0; i < _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows.Count; i++)
            {
                DataRow row = _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows[i];
                if (row.RowState == DataRowState.Deleted) continue;
                if (ConvertEx.ToString(row[tb_PromotionReceiveNote.ReceiveUser]) == string.Empty)
                {
                    _BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName].Rows.Remove(row);
                    i--;
                }
            }

            //验证明细
            if (!ValidatingDetailData(_BLL.CurrentBusiness.Tables[tb_PromotionDetail.__TableName])) return;
            // Receive notes are checked by ValidatingDetailData1 once their blank rows are removed.
            if (!ValidatingDetailData1(_BLL.CurrentBusiness.Tables[tb_PromotionReceiveNote.__TableName])) return;

            //仅在修改模式下写入修改日志
            if (_UpdateType == Common.UpdateType.Modify && !_BLL.OnChangeVersion) _BLL.WriteLog();

            //保存
            DataSet saveData = _BLL.CreateSaveData(this._BLL.CurrentBusiness, _UpdateType);
            // CreateSaveData builds the data set to send for the current update type. The result
            // carries the document number in DocNo and a new version value in Tag.
            SaveResult saveResult = _BLL.Save(saveData);
            if (saveResult.Success)
            {
                // Attachments are posted under the number returned by the save, so a new
                // document's files attach to its newly assigned number.
                PostAttachFiles(ucAttachment1.StorateStrategy.AttachmentStorage, saveResult.DocNo);
                //保存单据号
                if (_UpdateType == Common.UpdateType.Add)
                {
                    // A newly added document gets its assigned number written into the bound row's
                    // key field.
                    _BLL.DataBindRow[tb_Promotion.__KeyName] = saveResult.DocNo;
                }

                if (_UpdateType == Common.UpdateType.Modify) this._BLL.NotifyUser();

                //修改版本号
                if (_BLL.OnChangeVersion)
                {
                    // After a version change, Tag replaces the "*变更*" marker in VerNo. The flag is
                    // then cleared so the next save is not handled as another version change.
                    _BLL.DataBindRow[tb_Promotion.VerNo] = saveResult.Tag;
                    _BLL.OnChangeVersion = false;
                }

                //更新SummaryRow
                this.UpdateSummaryRow(_BLL.DataBindRow);
                // The summary grid row is refreshed from the bound row and the header editors are
                // rebound. A new document then becomes the last summary row.
                DoBindingSummaryEditor(_BLL.DataBinder);

                if (_UpdateType == Common.UpdateType.Add)
                    this.gvSummary.MoveLast();

                //表示单据新增状态, 改为单据浏览状态
                base.DoSave(sender);
                Common.Msg.ShowInformation("保存成功!");
            }
            else
            {
                // On failure base.DoSave is not called, so the form stays in its current mode, and
                // the blank rows removed above are not added back.
                Common.Msg.Warning("保存失败!");
            }
        }

        public override void DoUNDO(IButtonInfo sender)
        {
            base.DoUNDO(sender);
        }

        public override void DoChangeVersion(IButtonInfo button)
        {
            base.DoChangeVersion(button);
            // The header is changed only when the base version change reported no error.
            if (!button.ErrorOccurred)
            {
                // VerNo shows the marker "*变更*" until DoSave writes the new version from the save
                // result.
                SetEditorBindingValue(txtVerNo, "*变更*");

                // Approval date and approver are cleared, so the changed version carries no
                // approval.
                SetEditorBindingValue(txtAppDate, DBNull.Value);
                SetEditorBindingValue(txtAppUser, DBNull.Value);
            }
        }

        public override void DoShowModifyHistory(IButtonInfo button)
        {
            // A focused summary row is asserted before the log form opens.
            this.AssertFocusedRow();

            // The log form opens as an MDI child and is given this form's Name to choose which log
            // to show.
            System.Windows.Forms.Form frm = MdiTools.OpenChildForm((this.MdiParent as IMdiForm), typeof(frmModifyLog));
            (frm as frmModifyLog).ShowModifyLog(this.Name);
        }

        public override void DoShowVersionHistory(IButtonInfo button)
        {
            this.AssertFocusedRow();
            // The history form receives _BLL as IBusinessLogBLL, the focused record's key value
            // and this form's type.
            System.Windows.Forms.Form frm = MdiTools.OpenChildForm(this.MdiParent as IMdiForm, typeof(frmBusinessLog));
            (frm as frmBusinessLog).ShowBusinessLog(_BLL as IBusinessLogBLL, this.GetSummaryFieldValue(tb_Promotion.__KeyName), this.GetType());
        }
        #endregion

        #region help methods

        protected override void ButtonStateChanged(Common.UpdateType currentState)
        {
            // The detail editors, the custom buttons of both grids and grid editing are all
            // switched on or off by DataChanged.
            this.SetDetailEditorsAccessable(panelDetailPage, this.DataChanged);
            this.SetGridCustomButtonAccessable(gcDetail, this.DataChanged);
            this.SetGridCustomButtonAccessable(gcReceiveNote, this.DataChanged);

            gvDetail.OptionsBehavior.Editable = this.DataChanged;
            gvReceiveNote.OptionsBehavior.Editable = this.DataChanged;
            // These header fields stay locked in every state: SONO is read-only, and VerNo,
            // AppDate, AppUser and Amount are disabled.
            this.txtSONO.Properties.ReadOnly = true;

            this.txtVerNo.Enabled = false;
            this.txtAppDate.Enabled = false;
            this.txtAppUser.Enabled = false;
            this.txtAmount.Enabled = false;
        }

        public override bool ButtonAuthorized(int authorityValue)
        {
            // Adds nothing to the base authority check.
            return base.ButtonAuthorized(authorityValue);
        }

        protected override void SetDetailEditorsAccessable(Control panel, bool value)
        {
            base.SetDetailEditorsAccessable(panel, value);

            // Also switches the detail grid's custom buttons. The receive-note grid's buttons are
            // switched in ButtonStateChanged instead.
            SetGridCustomButtonAccessable(gcDetail, value);
        }
        #endregion
    }
}
