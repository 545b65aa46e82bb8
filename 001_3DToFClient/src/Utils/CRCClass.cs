/*
 * Computes checksums bit by bit, without lookup tables. The two-argument overloads start at index
 * 0. The CRC-16 is the one that Pack and Unpack call through InterfaceCRC.
 */
using System;

namespace Utils
{
    /// <summary>
    /// CRC16: CRC-16/CCITT-FALSE（多项式 0x1021，初值 0xFFFF，不反转，结果不异或）
    /// CRC32: CRC-32（多项式 0x04C11DB7 反转，初值及结果异或 0xFFFFFFFF）
    /// </summary>
    public class CRCClass : InterfaceCRC
    {
        public ushort crc16Calc(byte[] d_buff, int pos, int len)
        {
            ushort crc = 0xffff;
            for (int i = pos; i < pos + len; i++)
            {
                // MSB-first: each byte enters the high byte and bits shift out at the top; the
                // bytes of "123456789" give 0x29B1.
                crc ^= (ushort)(d_buff[i] << 8);
                for (int j = 0; j < 8; j++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        public ushort crc16Calc(byte[] d_buff, int len)
        {
            return crc16Calc(d_buff, 0, len);
        }

        public UInt32 crc32Calc(byte[] d_buff, int pos, int len)
        {
            UInt32 crc = 0xffffffff;
            for (int i = pos; i < pos + len; i++)
            {
                // LSB-first with the reflected polynomial, so each byte enters at the low end; the
                // bytes of "123456789" give 0xCBF43926.
                crc ^= d_buff[i];
                for (int j = 0; j < 8; j++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xedb88320 : crc >> 1;
            }
            return crc ^ 0xffffffff;
        }

        public UInt32 crc32Calc(byte[] d_buff, int len)
        {
            return crc32Calc(d_buff, 0, len);
        }

        /// <summary>
        /// 64位CRC放不进接口规定的 UInt32，没有调用者，不提供
        /// </summary>
        public UInt32 crc64Calc(byte[] d_buff, int pos, int len)
        {
            throw new NotSupportedException("crc64Calc");
        }

        public UInt32 crc64Calc(byte[] d_buff, int len)
        {
            return crc64Calc(d_buff, 0, len);
        }
    }
}
