/*
 * Describes an upload request: the file list, an Excel template as bytes, code, type, version,
 * file name, and the user's mail and pasmd5. The parameterised constructor copies its arguments
 * but derives fileName from xls via OSEnvironment.GetDirName, and leaves excelTem unset.
 * GetFileByte reads a whole file into a byte array.
 */
using System.Collections.Generic;
using System.IO;
using CoreSYS;

namespace pact
{
    /// <summary>
    /// 上传程序
    /// </summary>
    public class xlsin
    {
        /// <summary>
        /// 文件
        /// </summary>
        public List<string> FileList;
        /// <summary>
        /// excel 当std文件
        /// </summary>
        public byte[] excelTem;
        /// <summary>
        /// 版权号
        /// </summary>
        public string code;
        /// <summary>
        /// 文件后缀符
        /// </summary>
        public string type;
        /// <summary>
        /// 版本
        /// </summary>
        public string version;
        /// <summary>
        /// 文件名 xlsx
        /// </summary>
        public string fileName;
        /// <summary>
        /// 用户
        /// </summary>
        public string mail;
        /// <summary>
        /// 登录密码（验证）
        /// </summary>
        public string pasmd5;
        /// <summary>
        /// 读取excel所有内容
        /// </summary>
        private byte[] GetFileByte(string path)
        {
            // FileShare.ReadWrite lets the file be opened even while another handle has it open
            // for writing.
            using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 8))
            {
                // The array is sized from the stream length taken before reading.
                byte[] array = new byte[(int)fileStream.Length];
                fileStream.Read(array, 0, (int)fileStream.Length);
                fileStream.Close();
                return array;
            }
        }
        /// <summary>
        /// Leaves every field at its default for the caller to fill.
        /// </summary>
        public xlsin()
        {

        }
        public xlsin(string xls, List<string> files, string mail, string pasmd5, string code, string type,string version)
        {
            this.code = code;
            this.type = type;
            FileList = files;
            // fileName is not xls itself but the value GetDirName returns for it.
            fileName = OSEnvironment.GetDirName(xls);
            this.mail = mail;
            this.pasmd5 = pasmd5;
            this.version = version;
        }
    }
}
