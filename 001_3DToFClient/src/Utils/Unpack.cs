/*
 * Reads reply frames. setData loads a received buffer, verifyPacket checks the framing and the
 * CRC, and the get methods then read fields in order from a moving position. setData and
 * verifyPacket both put that position back at byte 0, the first header byte.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 解包类，应答帧格式：F5 5F | 长度(u16, 低字节在前) | 设备地址 | RID | 数据 | CRC16(低字节在前) | 5F F5
    /// 长度 = 数据长度 + 6，CRC16 校验设备地址至数据末尾
    /// </summary>
    public class Unpack
    {
        private byte[] data = new byte[0];
        private int length = 0;
        private int pos = 0;
        private InterfaceCRC crcObj;

        public void setCRCObject(InterfaceCRC obj)
        {
            crcObj = obj;
        }

        /// <summary>
        /// 设置待解析数据，读位置回到开头
        /// </summary>
        public void setData(byte[] buf, int len)
        {
            data = buf;
            length = len;
            pos = 0;
        }

        /// <summary>
        /// 校验包头、包长、CRC 及包尾，读位置回到开头
        /// </summary>
        public bool verifyPacket()
        {
            pos = 0;
            // 10 bytes is a frame with no data; the buffer may be longer than len, but not
            // shorter.
            if (length < 10 || data.Length < length)
                return false;
            if (data[0] != 0xf5 || data[1] != 0x5f || data[length - 2] != 0x5f || data[length - 1] != 0xf5)
                return false;
            int packet_length = data[2] | (data[3] << 8);
            // The length field leaves out the two header bytes and the two length bytes: with 3
            // data bytes the frame is 13 bytes long and the field holds 9.
            if (packet_length + 4 != length)
                return false;
            UInt16 crc = (UInt16)(data[length - 4] | (data[length - 3] << 8));
            // The CRC covers length-8 bytes starting at index 4, which are the address, the RID
            // and the data; that is 5 bytes in the 3-byte example.
            return crc == crcObj.crc16Calc(data, 4, length - 8);
        }

        public byte getU8()
        {
            return data[pos++];
        }

        /// <summary>
        /// 低字节在前
        /// </summary>
        public UInt16 getU16()
        {
            UInt16 value = (UInt16)(data[pos] | (data[pos + 1] << 8));
            pos += 2;
            return value;
        }

        public byte[] getArray(uint len)
        {
            byte[] array = new byte[len];
            Array.Copy(data, pos, array, 0, len);
            pos += (int)len;
            return array;
        }

        public void clear()
        {
            data = new byte[0];
            length = 0;
            pos = 0;
        }
    }
}
