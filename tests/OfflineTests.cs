/*
 * Tests of the parts of the client that need no server. They cover round trips through LZO text
 * compression and byte-to-text encoding, the validation messages of NewPas and Tel绑定验证, and
 * reading UserConfig from str0 under OSEnvironment.RunPath.
 */
using System.IO;
using System.Xml.Serialization;
using CoreSYS;
using Xunit;

// ClientOp and the UserConfig file beside the tests are shared, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pact.Tests
{
    /// <summary>
    /// 不需要服务器的部分
    /// </summary>
    public class OfflineTests
    {
        [Fact]
        public void LZO_text_comes_back()
        {
            // Non-ASCII text checks that the UTF-8 characters survive compression.
            string text = "{\"mail\":\"用户@邮箱.cn\",\"fileName\":\"报表.xlsx\"}";
            Assert.Equal(text, LZO.Out(LZO.CompressText(text)));
        }

        [Fact]
        public void ByteToText_keeps_odd_and_even_counts()
        {
            // Three bytes and four bytes test both parities. 0x00, 0x80 and 0xFF cover the ends of
            // the byte range.
            byte[] odd = { 0x41, 0x42, 0x43 };
            byte[] even = { 0xFF, 0x00, 0x01, 0x80 };
            Assert.Equal(odd, LZO.TextToByte(LZO.ByteToText(odd)));
            Assert.Equal(even, LZO.TextToByte(LZO.ByteToText(even)));
        }

        [Fact]
        public void NewPas_rules()
        {
            // The arguments are mail, old password and new password. An empty mail or a null old
            // password gives the same message, and six characters is the shortest password
            // accepted.
            Assert.Equal("邮箱为空", new NewPas("", "", "").ValidateNewPassword());
            Assert.Equal("邮箱为空", new NewPas("a@b.cn", null, "123456").ValidateNewPassword());
            Assert.Equal("之前登录的密码不特香", new NewPas("a@b.cn", "12345", "123456").ValidateNewPassword());
            Assert.Equal("邮箱不特香的邮箱地址", new NewPas("ab.cn", "123456", "123456").ValidateNewPassword());
            Assert.Equal("新密码必须大于6位", new NewPas("a@b.cn", "123456", "12345").ValidateNewPassword());
            Assert.Equal("", new NewPas("a@b.cn", "123456", "123456").ValidateNewPassword());
        }

        [Fact]
        public void Tel_rules()
        {
            // The checks run in this order: empty or null, non-digit, negative, then length other
            // than 11.
            Assert.Equal("不能为空", new Tel绑定验证 { Phone = "" }.验证());
            Assert.Equal("不能为空", new Tel绑定验证().验证());
            Assert.Equal("格式不是数字", new Tel绑定验证 { Phone = "138a" }.验证());
            Assert.Equal("请输入有效的数字", new Tel绑定验证 { Phone = "-13800138000" }.验证());
            Assert.Equal("数字长度不是11位", new Tel绑定验证 { Phone = "1380013800" }.验证());
            Assert.Equal("", new Tel绑定验证 { Phone = "13800138000" }.验证());
        }

        [Fact]
        public void UserConfig_reads_its_file_or_starts_new()
        {
            string path = OSEnvironment.RunPath + "str0";
            using (FileStream file = File.Create(path))
                new XmlSerializer(typeof(UserConfig)).Serialize(file, new UserConfig { mail = "a@b.cn", tel = "13800138000", AutoOut = true });
            UserConfig conf = UserConfig.Read();
            Assert.Equal("a@b.cn", conf.mail);
            Assert.Equal("13800138000", conf.tel);
            Assert.True(conf.AutoOut);
            File.Delete(path);
            // Once the file is deleted, Read gives a new config whose mail is null.
            Assert.Null(UserConfig.Read().mail);
        }
    }
}
