/*
 * A form that frmFuzzySearch can query by free text and get matching rows from.
 */
using System.Data;

namespace Core.Interfaces
{
    /// <summary>
    /// 模糊查询 (frmFuzzySearch)
    /// </summary>
    public interface IFuzzySearchSupportable
    {
        string FuzzySearchName { get; }
        DataTable FuzzySearch(string content);
    }
}
