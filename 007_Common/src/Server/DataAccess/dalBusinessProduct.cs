using System;
using System.Data;
using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 商品资料 / 材料资料 records (tb_BusinessProduct with its goods lines and supplier lines);
    /// a saved record is also the goods (tb_Goods) of its code.
    /// </summary>
    public class dalBusinessProduct : dalBaseBusiness
    {
        public dalBusinessProduct(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_BusinessProduct";
            _DetailTableNames = new string[] { "tb_BusinessProductDetail", "tb_BusinessProductReceiveNote" };
            _DocCode = "SP";
        }

        /// <summary>
        /// The records of that kind (成品档案 / 材料档案) whose number or goods code contains docNo
        /// (all for an empty one), dated (HappenDay) in the range.
        /// </summary>
        public DataTable GetSummaryByParam(string docNo, string category, DateTime docDateFrom, DateTime docDateTo)
        {
            return DataProvider.GetTable("SELECT * FROM tb_BusinessProduct WHERE IsGoodsOrMaterial=@p0 AND (@p1='' OR OrderID LIKE @p2 OR GoodsID LIKE @p2)"
                + " AND substr(HappenDay,1,10) BETWEEN @p3 AND @p4 ORDER BY OrderID",
                category, docNo, "%" + docNo + "%", docDateFrom.ToString("yyyy-MM-dd"), docDateTo.ToString("yyyy-MM-dd"));
        }

        /// <summary>
        /// Writes the saved record's goods (tb_Goods): added under its code, or updated when the goods
        /// of that code is of the record's kind (成品档案 / 材料档案).
        /// </summary>
        public void SaveGoods(string docNo)
        {
            DataProvider.ExecuteNonQuery("INSERT INTO tb_Goods (GoodsID, GoodsName, Standard, Color, Unit, Barcode, SellPrice, IsGoodsOrMaterial)"
                + " SELECT GoodsID, GoodsName, Standard, ColorID, Unit, Barcode, SellPrice, IsGoodsOrMaterial FROM tb_BusinessProduct WHERE OrderID=@p0"
                + " ON CONFLICT(GoodsID) DO UPDATE SET GoodsName=excluded.GoodsName, Standard=excluded.Standard, Color=excluded.Color, Unit=excluded.Unit,"
                + " Barcode=excluded.Barcode, SellPrice=excluded.SellPrice, IsGoodsOrMaterial=excluded.IsGoodsOrMaterial"
                + " WHERE tb_Goods.IsGoodsOrMaterial=excluded.IsGoodsOrMaterial", docNo);
        }

        /// <summary>
        /// Deletes the goods (tb_Goods) of the record's code and kind.
        /// </summary>
        public void DeleteGoods(string docNo)
        {
            DataProvider.ExecuteNonQuery("DELETE FROM tb_Goods WHERE (GoodsID, IsGoodsOrMaterial) IN (SELECT GoodsID, IsGoodsOrMaterial FROM tb_BusinessProduct WHERE OrderID=@p0)", docNo);
        }
    }
}
