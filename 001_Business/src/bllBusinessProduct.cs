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
    /// 商品资料 / 材料资料 (tb_BusinessProduct with its goods lines tb_BusinessProductDetail and
    /// supplier lines tb_BusinessProductReceiveNote), one form each; written after bllBusiness.
    /// A saved record is also the goods of its code (tb_Goods).
    /// </summary>
    public class bllBusinessProduct : bllBaseBusiness, IBusinessLogBLL, ISelectBusinessDetailable
    {
        public bllBusinessProduct(string CurrentFormName)
        {
            this._KeyFieldName = tb_BusinessProduct.__KeyName;
            this._SummaryTableName = tb_BusinessProduct.__TableName;

            _CurrentFormName = CurrentFormName;
        }

        public override DataSet GetBusinessLog(string docNo, string verNo)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            return dac.GetBusinessLog(docNo, verNo);
        }

        public override DataSet GetBusinessByKey(string keyValue, bool resetCurrent)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            DataSet ds = dac.GetBusinessByKey(keyValue);

            SetNumericDefaultValue(ds);

            if (resetCurrent) _CurrentBusiness = ds;

            return ds;
        }

        /// <summary>
        /// Deletes the record and its goods.
        /// </summary>
        public override bool Delete(string keyValue)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            dac.DeleteGoods(keyValue);
            return dac.Delete(keyValue);
        }

        public override void NewBusiness()
        {
            DataTable dt = _CurrentBusiness.Tables[tb_BusinessProduct.__TableName];
            DataRow newRow = dt.Rows.Add();

            newRow[tb_BusinessProduct.HappenDay] = DateTime.Today;
            newRow[tb_BusinessProduct.OrderID] = "*自动生成*";
            newRow[tb_BusinessProduct.VerNo] = "01";
            newRow[tb_BusinessProduct.CreatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_BusinessProduct.CreationDate] = DateTime.Now;
            newRow[tb_BusinessProduct.LastUpdatedBy] = Loginer.CurrentUser.Account;
            newRow[tb_BusinessProduct.LastUpdateDate] = DateTime.Now;
        }

        public override void ApprovalBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DateTime.Now;
            summaryRow["AppUser"] = Loginer.CurrentUser.Account;
            summaryRow["FlagApp"] = "Y";

            string OrderID = ConvertEx.ToString(summaryRow[tb_BusinessProduct.OrderID]);
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            dac.ApprovalBusiness(OrderID, "Y", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override void UNDOBusiness(DataRow summaryRow)
        {
            summaryRow["AppDate"] = DBNull.Value;
            summaryRow["AppUser"] = DBNull.Value;
            summaryRow["FlagApp"] = "N";

            string OrderID = ConvertEx.ToString(summaryRow[tb_BusinessProduct.OrderID]);
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            dac.UNDOBusiness(OrderID, "N", Loginer.CurrentUser.Account, DateTime.Now);
        }

        public override DataSet CreateSaveData(DataSet currentBusiness, UpdateType currentType)
        {
            UpdateSummaryRowState(this.DataBindRow, currentType);

            DataSet ds = this.DoCreateTempData(currentBusiness, tb_BusinessProduct.__TableName);

            DataTable mainDT = ds.Tables[0];
            mainDT.Rows[0]["LastUpdateDate"] = DateTime.Now;
            mainDT.Rows[0]["LastUpdatedBy"] = Loginer.CurrentUser.Account;

            DataTable itemDT = currentBusiness.Tables[tb_BusinessProductDetail.__TableName].Copy();
            this.UpdateDetailCommonValue(itemDT);

            DataTable receiveNote = currentBusiness.Tables[tb_BusinessProductReceiveNote.__TableName].Copy();
            this.UpdateDetailCommonValue(receiveNote);

            ds.Tables.Add(itemDT);
            ds.Tables.Add(receiveNote);
            return ds;
        }

        /// <summary>
        /// Saves the record, then its goods.
        /// </summary>
        public override SaveResult Save(DataSet saveData)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            SaveResult result = dac.Update(saveData, _CurrentFormName, base.OnChangeVersion);
            if (result.Success) dac.SaveGoods(result.DocNo);
            return result;
        }

        /// <summary>
        /// 获得摘要表的记录集: records of that kind (成品档案 / 材料档案) by number or goods code and date.
        /// </summary>
        public DataTable GetSummaryByParam(string docNo, string category, DateTime docDateFrom, DateTime docDateTo)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            return dac.GetSummaryByParam(Globals.RemoveInjection(docNo, 20), category, docDateFrom, docDateTo);
        }

        public DataSet SearchBusinessLog(string docNo)
        {
            if (docNo != string.Empty)
            {
                dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
                return dac.GetBusinessLogs(docNo);
            }
            return null;
        }

        /// <summary>
        /// 记录更改日志: the stored record against the changes about to be saved.
        /// </summary>
        public override void WriteLog()
        {
            string docNO = DataBinder.Rows[0][tb_BusinessProduct.OrderID].ToString();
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
                   tb_BusinessProduct.__TableName, tb_BusinessProduct.__KeyName, true);
                SystemLog.WriteLog(logGuid, original.Tables[1], changes.Tables[1],
                    tb_BusinessProductDetail.__TableName, tb_BusinessProductDetail.__KeyName, false);
            }
            catch
            {
                Msg.Warning("写入日志发生错误！");
            }
        }

        public DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            return dac.SelectBusiness(content, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        public DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            dalBusinessProduct dac = new dalBusinessProduct(Loginer.CurrentUser);
            return dac.SelectBusinessDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName);
        }
    }
}
