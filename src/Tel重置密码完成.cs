namespace pact
{
    /// <summary>
    /// Reset completion payload. This type does no validation of its fields.
    /// </summary>
    public class Tel重置密码完成
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        public string mail;
        /// <summary>
        /// 新密码
        /// </summary>
        public string newpas;
        /// <summary>
        /// 验证码
        /// </summary>
        public string VerifyCode;
    }
}
