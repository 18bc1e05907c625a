namespace pact
{
    /// <summary>
    /// 绑定手机验证完成（自动接受到的验证信息）
    /// </summary>
    public class Tel绑定完成
    {
        /// <summary>
        /// mail and pasmd5 identify the account that Phone is bound to.
        /// </summary>
        public string mail;
        public string pasmd5;
        /// <summary>
        /// 即将绑定的手机号
        /// </summary>
        public string Phone;
        /// <summary>
        /// 绑定的验证码
        /// </summary>
        public string VerifyCode;
    }
}
