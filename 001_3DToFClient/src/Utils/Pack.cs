/*
 * Builds packets in a fixed-size buffer. Insert calls append at a write position, and getPacket
 * copies out exactly the bytes written so far, then resets the position for the next packet.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 组包类，数据依次写入缓冲区，getPacket 取出后缓冲区重新开始
    /// </summary>
    public class Pack : AbstractPackClass
    {
        private byte[] buffer;
        private int pos = 0;
        private InterfaceCRC crcObj;

        public Pack(int capacity)
        {
            buffer = new byte[capacity];
        }

        public void setCRCObj(InterfaceCRC obj)
        {
            crcObj = obj;
        }

        public override void insertU8(byte data)
        {
            // Writing past the capacity given to the constructor throws IndexOutOfRangeException.
            buffer[pos++] = data;
        }

        public override void insertU16(UInt16 data)
        {
            // Little-endian: 0x1234 is stored as 34 and then 12.
            buffer[pos++] = (byte)(data & 0xff);
            buffer[pos++] = (byte)(data >> 8);
        }

        public override void insertArray(byte[] data, int len)
        {
            insertArray(data, 0, len);
        }

        public override void insertArray(byte[] data, int pos, int len)
        {
            Array.Copy(data, pos, buffer, this.pos, len);
            this.pos += len;
        }

        public override byte[] getPacket()
        {
            byte[] packet = new byte[pos];
            Array.Copy(buffer, packet, pos);
            // Because the position is reset here, the same object can build the next packet
            // without a call to Clear.
            pos = 0;
            return packet;
        }

        public override void Clear()
        {
            pos = 0;
        }

        public override UInt16 crc16Calc(byte[] data, int pos, int len)
        {
            // setCRCObj must have been called first; otherwise crcObj is null and this throws.
            return crcObj.crc16Calc(data, pos, len);
        }
    }
}
