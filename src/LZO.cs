/*
 * Wraps one shared LZO compressor for raw bytes and for UTF-8 text carried as Base64, and also
 * packs byte arrays into strings at two bytes per char. CompressText encodes the text as UTF-8,
 * compresses it, then Base64-encodes the result, and Out(string) undoes those steps in reverse
 * order. ByteToText writes a leading '1' or '0' flag for odd or even length before the packed
 * chars. TextToByte reads that flag to drop the padding byte from the last char.
 */
using System;
using System.Text;
using System.Collections.Generic;
using Simplicit.Net.Lzo;

namespace pact
{
    public class LZO
    {
        /// <summary>
        /// Every static method here goes through this single instance.
        /// </summary>
        public static LZOCompressor Compressor = new LZOCompressor();
        /// <summary>
        /// 压缩
        /// </summary>
        public static byte[] Compress2(byte[] byts)
        {
            return Compressor.Compress(byts);
        }
        /// <summary>
        /// 解压
        /// </summary>
        public static byte[] Out(byte[] byts)
        {
            return Compressor.Decompress(byts);
        }
        /// <summary>
        /// 压缩
        /// </summary>
        public static string CompressText(string txt)
        {
            string r;
            var byts = Encoding.GetEncoding("utf-8").GetBytes(txt);
            byte[] x = Compress2(byts);
            r = Convert.ToBase64String(x);
            return r;
        }
        /// <summary>
        /// 解压
        /// </summary>
        public static string Out(string txt)
        {
            byte[] t = Convert.FromBase64String(txt);
            byte[] x = Out(t);
            string r;
            r = Encoding.GetEncoding("utf-8").GetString(x);
            return r;
        }
        /// <summary>
        /// 转字节 高低位 每位占字节
        /// </summary>
        private static byte[] charToByte(char c)
        {
            byte[] b = new byte[2];
            // High byte first, so 'A' (0x0041) becomes {0x00, 0x41}.
            b[0] = (byte)((c & 0xFF00) >> 8);
            b[1] = (byte)(c & 0xFF);
            return b;
        }
        /// <summary>
        /// 转中文 高低位 每位占字节
        /// </summary>
        private static char byteToChar(byte[] b)
        {
            // Inverse of charToByte: {0x12, 0x34} gives char 0x1234.
            char c = (char)(((b[0] & 0xFF) << 8) | (b[1] & 0xFF));
            return c;
        }
        /// <summary>
        /// 字节转文本
        /// </summary>
        public static string ByteToText(byte[] c)
        {
            var ts = new List<char>();
            // The flag lets TextToByte tell a real trailing zero from padding; bytes {1,2,3} give
            // "1" + 0x0102 + 0x0300.
            if (c.Length % 2 == 1)
                ts.Add('1');
            else
                ts.Add('0');
            for (int i = 0; i < c.Length; i += 2)
            {
                byte[] temp;
                // An odd final byte is paired with a zero low byte.
                if (i + 1 >= c.Length)
                    temp = new byte[2] { c[i], 0 };
                else
                    temp = new byte[2] { c[i], c[i + 1] };
                var t = byteToChar(temp);
                ts.Add(t);
            }
            return new string(ts.ToArray());
        }
        /// <summary>
        /// 文本转字节
        /// </summary>
        public static List<byte> TextToByte(string txt)
        {
            // The text must hold at least the flag char, or indexing throws; a lone flag yields an
            // empty list.
            char cADD = txt[0];
            var t = new List<byte>();
            for (int i = 1; i < txt.Length; i++)
            {
                byte[] b = charToByte(txt[i]);
                // Only the last char can carry padding, so every earlier char contributes both
                // bytes.
                if (i != txt.Length - 1)
                    t.AddRange(b);
                else
                {
                    // With flag '1' only the high byte is kept, so "1" + 0x0102 + 0x0300 returns
                    // 1, 2, 3.
                    if (cADD == '0')
                        t.AddRange(b);
                    else
                        t.Add(b[0]);
                }
            }
            return t;
        }
        public static string bitTOtxt(byte[] byts)
        {
            return Convert.ToBase64String(byts);
        }
        public static byte[] txtTObit(string txt)
        {
            return Convert.FromBase64String(txt);
        }
    }
}
