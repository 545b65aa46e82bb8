/*
 * Byte FIFO over a fixed array. Writes append after the newest byte. ReadBuffer copies from the
 * oldest byte without removing anything, and Clear(n) later drops the bytes that have been used,
 * so a frame can be examined before its bytes are taken out.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 环形缓冲区：ReadBuffer 只读取不移除，Clear(n) 移除
    /// </summary>
    public class RingBufferManager
    {
        private byte[] buffer;
        private int head = 0;//最早数据的位置
        private int count = 0;

        public RingBufferManager(int capacity)
        {
            buffer = new byte[capacity];
        }

        public int GetDataCount()
        {
            return count;
        }

        public void WriteBuffer(byte[] src, int offset, int len)
        {
            // A write that does not fit throws before anything is copied, so no partial data is
            // added.
            if (count + len > buffer.Length)
                throw new InvalidOperationException("RingBuffer overflow");
            for (int i = 0; i < len; i++)
                buffer[(head + count + i) % buffer.Length] = src[offset + i];
            count += len;
        }

        /// <summary>
        /// 读取最早的 len 个字节，数据仍留在缓冲区；不足 len 个字节时抛出异常
        /// </summary>
        public void ReadBuffer(byte[] dst, int offset, int len)
        {
            if (len > count)
                throw new InvalidOperationException("RingBuffer underflow");
            for (int i = 0; i < len; i++)
                dst[offset + i] = buffer[(head + i) % buffer.Length];
        }

        /// <summary>
        /// 移除最早的 len 个字节
        /// </summary>
        public void Clear(int len)
        {
            // Asking to drop more bytes than are held simply empties the buffer.
            if (len > count)
                len = count;
            head = (head + len) % buffer.Length;
            count -= len;
        }

        public void Clear()
        {
            head = 0;
            count = 0;
        }
    }
}
