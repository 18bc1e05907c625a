// Stand-in for Simplicit.Net.Lzo, which is not to be had: LZO itself comes from IronCompress,
// and the original length goes before the packed bytes so that Decompress can size its output.
using System;
using IronCompress;

namespace Simplicit.Net.Lzo
{
    public class LZOCompressor
    {
        private readonly Iron iron = new Iron();

        public byte[] Compress(byte[] src)
        {
            using (IronCompressResult packed = iron.Compress(Codec.LZO, src))
            {
                byte[] r = new byte[4 + packed.Length];
                BitConverter.TryWriteBytes(r.AsSpan(0, 4), src.Length);
                packed.AsSpan().CopyTo(r.AsSpan(4));
                return r;
            }
        }

        public byte[] Decompress(byte[] src)
        {
            int length = BitConverter.ToInt32(src, 0);
            using (IronCompressResult plain = iron.Decompress(Codec.LZO, src.AsSpan(4), length))
            {
                return plain.AsSpan().ToArray();
            }
        }
    }
}
