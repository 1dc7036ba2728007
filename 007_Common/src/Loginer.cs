namespace Common
{
    /// <summary>
    /// 当前登录用户
    /// </summary>
    public class Loginer
    {
        /// <summary>
        /// The signed-in user, set by DataProvider.Start from the account App.config names.
        /// </summary>
        public static Loginer CurrentUser;

        public string Account;
        public string AccountName;
    }
}
