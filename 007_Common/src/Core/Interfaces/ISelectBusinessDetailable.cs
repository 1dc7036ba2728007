/*
 * Lets a picker list documents matching text in a date range, and then one document's lines, for
 * the named calling form.
 */
using System;
using System.Data;

namespace Core.Interfaces
{
    /// <summary>
    /// 从其它单据选取明细 (frmSelectGoods, frmSelectBusinessDetail)
    /// </summary>
    public interface ISelectBusinessDetailable
    {
        DataTable SelectBusiness(string content, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName);
        DataTable SelectBusinessDetail(string OrderID, DateTime txtdatefrom, DateTime txtdateto, string CurrentBusinessFormName);
    }
}
