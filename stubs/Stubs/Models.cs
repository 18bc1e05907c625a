// Stand-in for the server's LWFileServer.Models, which is not to be had: the reply to an xls
// output request.
namespace LWFileServer.Models
{
    /// <summary>
    /// 输出请求的结果
    /// </summary>
    public class xlsout
    {
        public bool isOk;//是否完成工作
        public string msg;//输出的结果
    }
}
