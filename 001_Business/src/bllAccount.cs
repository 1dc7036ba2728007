using System;
using System.Data;
using Common;
using Server.DataAccess;
using Models;

namespace Business
{
    /// <summary>
    /// 往来账BLL: statements and accounts kept in tb_Account (lines in tb_AccountDetail, receive
    /// notes in tb_AccountReceiveNote), one kind per form (frmPurchaseAccount, frmSalesAccount,
    /// frmCapitalBusinessAccount, frmCashBusinessAccount, frmOtherBusinessAccount,
    /// frmOutlayBusinessAccount). Their lines are picked from the documents in tb_Business.
    /// </summary>
    public class bllAccount : bllBusiness
    {
        public bllAccount(string CurrentFormName)
            : base(CurrentFormName, tb_Account.__TableName, tb_AccountDetail.__TableName, tb_AccountReceiveNote.__TableName)
        {
        }

        protected override dalBaseBusiness Dal
        {
            get { return new dalAccount(Loginer.CurrentUser); }
        }

        /// <summary>
        /// The documents (tb_Business) of that kind to pick lines from.
        /// </summary>
        public override DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return new dalBusiness(Loginer.CurrentUser).SelectBusiness(Globals.RemoveInjection(content, 20), txtdatefrom, txtdateto, CurrentBusinessFormName);
        }

        /// <summary>
        /// The document's lines with what this form's accounts have not yet settled of them.
        /// </summary>
        public override DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName)
        {
            return new dalAccount(Loginer.CurrentUser).SelectOpenDetail(OrderID, txtdatefrom, txtdateto, CurrentBusinessFormName, _CurrentFormName);
        }
    }
}
