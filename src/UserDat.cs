using System.Collections.Generic;

namespace pact
{
    /// <summary>
    /// 文件上传后 下载期间的状态dat.msg
    /// </summary>
    public class UserDat
    {
        /// <summary>
        /// 用户的邮箱
        /// </summary>
        public string mail;//邮箱 账号
        public int fileNum;//已生成文件总数
        public int jifen;//积分
        public bool isOk;//是否完成工作
        public bool isFoce;//是否强制停止
        public string msg;//输出的结果 xls压缩包相对路径
        public double price;//公司的实际收入
        /// <summary>
        /// 下载
        /// </summary>
        public List<PriceDat> prices=new List<PriceDat>();
        /// <summary>
        /// 用户的
        /// </summary>
        public string tel;
    }
    /// <summary>
    /// One named price entry. UserDat.prices starts as an empty list, so adding to it needs no null
    /// check.
    /// </summary>
    public class PriceDat { public string name; public double price; }

}
