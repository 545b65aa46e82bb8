/*
 * Contract for CRC checksums over byte arrays; each width has an overload taking a start offset
 * and length, and one taking only a length.
 */
using System;

namespace Utils
{
    public interface InterfaceCRC
    {
        ushort crc16Calc(byte[] d_buff, int pos, int len);
        ushort crc16Calc(byte[] d_buff, int len);
        UInt32 crc32Calc(byte[] d_buff, int pos, int len);
        UInt32 crc32Calc(byte[] d_buff, int len);
        UInt32 crc64Calc(byte[] d_buff, int pos, int len);
        UInt32 crc64Calc(byte[] d_buff, int len);
    }
}
