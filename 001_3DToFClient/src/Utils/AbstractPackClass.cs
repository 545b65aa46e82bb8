/*
 * Contract for packet builders: single bytes, little-endian words and array slices are appended in
 * order, getPacket returns the finished packet and starts a new one, and Clear drops whatever has
 * been built.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 组包类的抽象类
    /// </summary>
    public abstract class AbstractPackClass
    {
        public abstract void insertU8(byte data);
        /// <summary>
        /// 低字节在前
        /// </summary>
        public abstract void insertU16(UInt16 data);
        public abstract void insertArray(byte[] data, int len);
        public abstract void insertArray(byte[] data, int pos, int len);
        /// <summary>
        /// 取出已组好的数据包，并开始下一个包
        /// </summary>
        public abstract byte[] getPacket();
        public abstract void Clear();
        public abstract UInt16 crc16Calc(byte[] data, int pos, int len);
    }
}
