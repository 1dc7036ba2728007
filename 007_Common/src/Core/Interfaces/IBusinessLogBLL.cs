using System.Data;

namespace Core.Interfaces
{
    /// <summary>
    /// 单据版本历史: the versions archived at each version change, read by frmBusinessLog.
    /// </summary>
    public interface IBusinessLogBLL
    {
        DataSet SearchBusinessLog(string docNo);
        DataSet GetBusinessLog(string docNo, string verNo);
    }
}
