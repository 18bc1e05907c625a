/*
 * Validates the phone number for binding, returning an empty string when valid or a message for
 * the first failed check.
 */
using CoreSYS;

namespace pact
{
    /// <summary>
    /// 手机验证
    /// </summary>
    public class Tel绑定验证
    {
        public string mail;
        public string pasmd5;
        public string Phone;
        /// <summary>
        /// 验证
        /// </summary>
        public string 验证()
        {
            if (Phone == "") return "不能为空";
            if (Phone == null) return "不能为空";
            long tels = 0;
            if (!long.TryParse(Phone, out tels)) return "格式不是数字";
            // Zero and negatives stop here, before the length check.
            if (tels <= 0) return "请输入有效的数字";
            // Length is of the original string, so "13800138000" passes.
            if (Phone.Length != 11) return "数字长度不是11位";
            return "";
        }
    }
}
