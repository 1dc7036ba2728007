using Common;

namespace Server.DataAccess
{
    /// <summary>
    /// 固定工资单 (tb_FixedSalary, its lines tb_FixedSalaryDetail and receive notes tb_FixedSalaryReceiveNote).
    /// </summary>
    public class dalFixedSalary : dalBaseBusiness
    {
        public dalFixedSalary(Loginer loginer) : base(loginer)
        {
            _SummaryTableName = "tb_FixedSalary";
            _DetailTableNames = new string[] { "tb_FixedSalaryDetail", "tb_FixedSalaryReceiveNote" };
            _DocCode = "GZ";
        }
    }
}
