using System;
using System.Data;
using Common;
using Server.DataAccess;
using Core.Log;
using Core.Interfaces;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 采购计划: the documents kept in tb_PurchaseArrange (detail and receive-note lines); set up
    /// like bllBusiness on its own tables.
    /// </summary>
    public class bllPurchaseArrange : bllBaseBusiness, IBusinessLogBLL, IFuzzySearchSupportable
    {
        public bllPurchaseArrange(string CurrentFormName)
        {
            this._KeyFieldName = tb_PurchaseArrange.__KeyName;
            this._SummaryTableName = tb_PurchaseArrange.__TableName;

            _CurrentFormName = CurrentFormName;
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            return dac.GetBusinessLog(docNo, verNo);
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            DataSet ds = dac.GetBusinessByKey(keyValue);

            SetNumericDefaultValue(ds);

            if (resetCurrent) _CurrentBusiness = ds;

            return ds;
        }

        public override bool Delete(string keyValue)
        {
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            return dac.Delete(keyValue);
        }

        public override void NewBusiness()
        {
            DataTable dt = _CurrentBusiness.Tables[tb_PurchaseArrange.__TableName];
            DataRow newRow = dt.Rows.Add();

            newRow[tb_PurchaseArrange.HappenDay] = DateTime.Today;
            newRow[tb_PurchaseArrange.OrderID] = "*自动生成*";
            newRow[tb_PurchaseArrange.VerNo] = "01";
            newRow[tb_PurchaseArrange.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_PurchaseArrange.CreationDate] = DateTime.Now;
            newRow[tb_PurchaseArrange.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_PurchaseArrange.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_PurchaseArrange.OrderID]);
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            dac.ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_PurchaseArrange.OrderID]);
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            dac.UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_PurchaseArrange.__TableName);

            DataTable mainDT = ds.Tables[0];
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            DataTable itemDT = currentBusiness.Tables[tb_PurchaseArrangeDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);

            DataTable receiveNote = currentBusiness.Tables[tb_PurchaseArrangeReceiveNote.__TableName].Copy();

            ds.Tables.Add(itemDT);
            ds.Tables.Add(receiveNote);
            return ds;
        }

        public override SaveResult Save(DataSet saveData)
        {
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            return dac.Update(saveData, _CurrentFormName, base.OnChangeVersion);
        }

        /// <summary>
        /// 获得摘要表的记录集
        /// </summary>
        public DataTable GetSummaryByParam(string docNoFrom, string docNoTo, DateTime docDateFrom, DateTime docDateTo)
        {
            dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
            return dac.GetSummaryByParam(this._CurrentFormName, Globals.RemoveInjection(docNoFrom, 20), Globals.RemoveInjection(docNoTo, 20), docDateFrom, docDateTo);
        }

        public DataSet SearchBusinessLog(string docNo)
        {
            if (docNo != string.Empty)
            {
                dalPurchaseArrange dac = new dalPurchaseArrange(Loginer.CurrentUser);
                return dac.GetBusinessLogs(docNo);
            }
            return null;
        }

        /// <summary>
        /// 记录更改日志: the stored document against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            string docNO = DataBinder.Rows[0][tb_PurchaseArrange.OrderID].ToString();
            DataSet original = GetBusinessByKey(docNO, false);
            DataSet changes = CreateSaveData(CurrentBusiness, UpdateType.Modify);
            WriteLog(original, changes);
        }

        public override void WriteLog(DataTable original, DataTable changes)
        {
        }

        public override void WriteLog(DataSet original, DataSet changes)
        {
            try
            {
                string logGuid = System.Guid.NewGuid().ToString().Replace("-", "");

                SystemLog.WriteLog(logGuid, original.Tables[0], changes.Tables[0],
                   tb_PurchaseArrange.__TableName, tb_PurchaseArrange.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    tb_PurchaseArrangeDetail.__TableName, tb_PurchaseArrangeDetail.__KeyName, false);
            }
            catch
            {
                Msg.Warning("写入日志发生错误！");
            }
        }

        public string FuzzySearchName
        {
            get { return "搜索货品资料"; }
        }

        public DataTable FuzzySearch(string content)
        {
            dalProduct dac = new dalProduct(Loginer.CurrentUser);
            return dac.FuzzySearch(content);
        }
    }
}
