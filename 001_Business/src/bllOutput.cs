using Common;
using Server.DataAccess;
using Models;

namespace Business
{
    /// <summary>
    /// 计件产量单 (tb_Output, lines tb_OutputDetail, receive notes tb_OutputReceiveNote): bllBusiness on its own tables.
    /// </summary>
    public class bllOutput : bllBusiness
    {
        public bllOutput(string CurrentFormName)
            : base(CurrentFormName, tb_Output.__TableName, tb_OutputDetail.__TableName, tb_OutputReceiveNote.__TableName)
        {
        }

        protected override dalBaseBusiness Dal
        {
            get { return new dalOutput(Loginer.CurrentUser); }
        }
    }
}
