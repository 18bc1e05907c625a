/*
 * Holds a password-change request and checks it, returning an empty string when valid or a message
 * for the first failed check.
 */
using CoreSYS;

namespace pact
{
    public class NewPas
    {
        /// <summary>
        /// 邮箱
        /// </summary>
        public string mail;
        /// <summary>
        /// 之前登录的密码做验证
        /// </summary>
        public string pasmd5;
        public string newPas;
        public NewPas(string mail, string pasmd5, string newPas)
        {
            this.mail = mail;
            this.pasmd5 = pasmd5;
            this.newPas = newPas;
        }
        public string ValidateNewPassword()
        {
            // All three fields are tested for emptiness before any length is read, and the same
            // message comes back whichever one fails.
            if (Z.TextisVoid(mail) || Z.TextisVoid(pasmd5) || Z.TextisVoid(newPas)) return "邮箱为空";
            if (pasmd5.Length < 6) return "之前登录的密码不特香";
            if (!Z.isEmail(mail)) return "邮箱不特香的邮箱地址";
            if (newPas.Length < 6) return "新密码必须大于6位";
            return "";
        }
    }
}
