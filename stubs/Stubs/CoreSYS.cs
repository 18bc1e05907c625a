// Stand-in for CoreSYS, the maker's base library, which is not to be had: only the members that
// pact calls, doing their work with .NET and Newtonsoft.Json.
using System;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace CoreSYS
{
    /// <summary>
    /// 字符串的包装
    /// </summary>
    public class S
    {
        private readonly string text;

        private S(string text)
        {
            this.text = text;
        }

        public static explicit operator S(string text)
        {
            return text == null ? null : new S(text);
        }

        public static explicit operator string(S s)
        {
            return s == null ? null : s.text;
        }
    }

    /// <summary>
    /// Json 读写
    /// </summary>
    public static class JsonOp
    {
        public static string ToText(object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// Answers default(T) when the text is not JSON of that type.
        /// </summary>
        public static T ToObj<T>(string text)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(text);
            }
            catch (Exception)
            {
                return default(T);
            }
        }
    }

    public static class Z
    {
        public static bool TextisVoid(string text)
        {
            return string.IsNullOrEmpty(text);
        }

        public static bool isEmail(string text)
        {
            return text != null && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }

    /// <summary>
    /// Xml 保存的配置
    /// </summary>
    public class XmlBase
    {
        public delegate object VoidFun();

        /// <summary>
        /// Reads the file at path as type; with no readable file, answers what fun makes.
        /// </summary>
        public static object Read(string path, Type type, VoidFun fun)
        {
            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    return new XmlSerializer(type).Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return fun();
            }
        }
    }

    public static class XmlIO<T>
    {
        public static new Type GetType()
        {
            return typeof(T);
        }
    }

    public static class OSEnvironment
    {
        /// <summary>
        /// 程序所在目录，以分隔符结尾
        /// </summary>
        public static string RunPath
        {
            get { return AppContext.BaseDirectory; }
        }

        /// <summary>
        /// 程序所在目录，不带结尾的分隔符
        /// </summary>
        public static string RunPath_Dir()
        {
            return Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        }

        public static string GetDir(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public static string GetDirName(string path)
        {
            return Path.GetFileName(path);
        }

        /// <summary>
        /// 文件名，不带扩展名
        /// </summary>
        public static string GetDirNameNoKZM(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        public static bool CreateDirectory(string path)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }

    public static class ZipOp
    {
        /// <summary>
        /// Answers "" when the zip is written, else the error's message.
        /// </summary>
        public static string ZipFiles(string zip, string[] files)
        {
            try
            {
                using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                {
                    foreach (string file in files)
                        archive.CreateEntryFromFile(file, Path.GetFileName(file));
                }
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }

    public delegate bool UpDate(string text);

    /// <summary>
    /// Runs fun with text on a thread of its own at the given priority. The two numbers are taken
    /// and not used by this stand-in.
    /// </summary>
    public class ThreadOp
    {
        private readonly Thread thread;

        public ThreadOp(string text, UpDate fun, int wait, int count, ThreadPriority priority)
        {
            thread = new Thread(delegate () { fun(text); });
            thread.Priority = priority;
        }

        public void Start()
        {
            thread.Start();
        }
    }
}
