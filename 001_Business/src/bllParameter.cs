using System.Data;
using Common;
using Server.DataAccess;
using Core.BLL_Base;

namespace Business
{
    /// <summary>
    /// 系统参数 (tb_Parameter), set up like bllProductCategory.
    /// </summary>
    public class bllParameter : bllBaseDataDict
    {
        public bllParameter()
        {
            _KeyFieldName = "ParameterName";
            _SummaryTableName = "tb_Parameter";
            _WriteDataLog = true;

            _DAL = new dalParameter(Loginer.CurrentUser);
        }

        /// <summary>
        /// The parameter's row (ParameterName, ParameterValue); exact false matches names that
        /// contain the text.
        /// </summary>
        public DataTable SearchBy(string parameterName, bool exact)
        {
            DataTable dt = _SummaryTable ?? GetSummaryData(false);
            DataTable result = dt.Clone();
            foreach (DataRow row in dt.Rows)
            {
                string name = ConvertEx.ToString(row["ParameterName"]);
                if (exact ? name == parameterName : name.Contains(parameterName)) result.ImportRow(row);
            }
            return result;
        }
    }
}
