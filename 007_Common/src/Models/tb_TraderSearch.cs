namespace Models
{
    /// <summary>
    /// 货品供应商搜索: the goods rows a goods search returns carry the goods' supplier
    /// (tb_Goods.CustomerName).
    /// </summary>
    public class tb_TraderSearch
    {
        public const string CustomerName = "CustomerName";
    }
}
