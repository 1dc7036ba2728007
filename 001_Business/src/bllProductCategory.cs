/*
 * Data-dictionary business objects built on bllBaseDataDict. Two of them only configure the base
 * and create their data layer, while bllNullObjectDataDict returns fixed results and touches no
 * data layer.
 */
using System.Data;
using Common;
using Server.DataAccess;
using Core.Log;
using Core.BLL_Base;
using Models;

namespace Business
{
    /// <summary>
    /// 货品类别资料管理的业务逻辑对象
    /// </summary>
    public class bllProductCategory : bllBaseDataDict
    {
        /// <summary>
        /// 构造函数，初始化Key段名称、摘要表名等参数。
        /// </summary>
        public bllProductCategory()
        {
            _KeyFieldName = tb_GoodsCategory.__KeyName;
            _SummaryTableName = tb_GoodsCategory.__TableName;
            _WriteDataLog = true;

            // The data-layer object is made once, so it stays tied to the user who was logged in
            // at construction.
            _DAL = new dalProductCategory(Loginer.CurrentUser);
        }
    }

    /// <summary>
    /// 空的数据字典业务逻辑对象
    /// </summary>
    public class bllNullObjectDataDict : bllBaseDataDict
    {
        public override DataTable GetSummaryData(bool resetCurrent)
        {
            // Each call returns a new table with no columns, so callers get zero rows rather than
            // null.
            return new DataTable();
        }

        public override DataTable GetDataByKey(string keyValue)
        {
            return new DataTable();
        }

        public override void CreateDataBinder(DataRow sourceRow)
        {
        }

        public override bool Update(UpdateType updateType)
        {
            // Update and Delete report success without doing anything, and CheckNoExists below
            // always answers false.
            return true;
        }

        public override bool Delete(string keyValue)
        {
            return true;
        }

        public override bool CheckNoExists(string keyValue)
        {
            return false;
        }
    }


    /// <summary>
    /// 付款方式资料管理的业务逻辑对象
    /// </summary>
    public class bllPayType : bllBaseDataDict
    {
        public bllPayType()
        {
            _KeyFieldName = tb_PayType.__KeyName;
            _SummaryTableName = tb_PayType.__TableName;
            _WriteDataLog = true;

            _DAL = new dalPayType(Loginer.CurrentUser);
        }
    }

}
