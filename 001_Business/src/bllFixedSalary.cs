using Common;
using Server.DataAccess;
using Models;

namespace Business
{
    /// <summary>
    /// 固定工资单 (tb_FixedSalary, lines tb_FixedSalaryDetail, receive notes tb_FixedSalaryReceiveNote): bllBusiness on its own tables.
    /// </summary>
    public class bllFixedSalary : bllBusiness
    {
        public bllFixedSalary(string CurrentFormName)
            : base(CurrentFormName, tb_FixedSalary.__TableName, tb_FixedSalaryDetail.__TableName, tb_FixedSalaryReceiveNote.__TableName)
        {
        }

        protected override dalBaseBusiness Dal
        {
            get { return new dalFixedSalary(Loginer.CurrentUser); }
        }
    }
}
