using System;
using System.Threading;

namespace Utils
{
    /// <summary>
    /// 通讯接口的抽象类
    /// </summary>
    abstract public class AbstractTransportClass
    {
        /// <summary>
        /// 传输事件类型。收到的数据都以 Transport_Event_DataRecvd 通知；Opened/Closed 不在
        /// connect/disconnect 中发出（订阅者收到后会再调用 connect/disconnect）。
        /// </summary>
        public enum TransportEventType
        {
            Transport_Event_DataRecvd,
            Transport_Event_Opened,
            Transport_Event_Closed,
        }

        /// <summary>
        /// 传输事件参数：arg 的前 count 个字节为收到的数据
        /// </summary>
        public class TransportEventArgs : EventArgs
        {
            public TransportEventType e_type;
            public byte[] arg;
            public int count;

            public TransportEventArgs(TransportEventType type, byte[] data, int len)
            {
                e_type = type;
                arg = data;
                count = len;
            }
        }

        public delegate void TransportEventHandler_Delegate(object sender, TransportEventArgs e);

        /// <summary>
        /// 在接收线程上发出
        /// </summary>
        public event TransportEventHandler_Delegate TransportEvent;

        /// <summary>
        /// 接收FIFO：接收线程写入，read 取出；超过上限时丢弃最旧的数据。
        /// </summary>
        private const int FIFO_MAX = 16 * 1024 * 1024;
        private byte[] inFIFO = new byte[64 * 1024];
        private int fifoStart = 0;
        private int fifoCount = 0;
        private readonly object fifoLock = new object();

        /// <summary>
        /// 清空接收FIFO
        /// </summary>
        public void clearInFIFO()
        {
            lock (fifoLock)
            {
                fifoStart = 0;
                fifoCount = 0;
            }
        }

        /// <summary>
        /// 子类的接收线程收到数据后调用：放入FIFO并通知订阅者
        /// </summary>
        protected void dataReceived(byte[] data, int count)
        {
            lock (fifoLock)
            {
                if (fifoCount + count > FIFO_MAX)
                {
                    int drop = Math.Min(fifoCount, fifoCount + count - FIFO_MAX);
                    fifoStart += drop;
                    fifoCount -= drop;
                }
                if (fifoStart + fifoCount + count > inFIFO.Length)
                {
                    byte[] buf = inFIFO;
                    if (fifoCount + count > inFIFO.Length)
                        buf = new byte[Math.Max(inFIFO.Length * 2, fifoCount + count)];
                    Buffer.BlockCopy(inFIFO, fifoStart, buf, 0, fifoCount);
                    inFIFO = buf;
                    fifoStart = 0;
                }
                Buffer.BlockCopy(data, 0, inFIFO, fifoStart + fifoCount, count);
                fifoCount += count;
                Monitor.PulseAll(fifoLock);
            }
            TransportEventHandler_Delegate handler = TransportEvent;
            if (handler != null)
            {
                byte[] arg = new byte[count];
                Buffer.BlockCopy(data, 0, arg, 0, count);
                handler(this, new TransportEventArgs(TransportEventType.Transport_Event_DataRecvd, arg, count));
            }
        }

        /// <summary>
        /// 从FIFO取 length 个字节；timeOut 毫秒内不够则不取，返回0（timeOut 为 Timeout.Infinite 时一直等）
        /// </summary>
        protected int readFIFO(byte[] buffer, int offset, int length, int timeOut)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeOut < 0 ? 0 : timeOut);
            lock (fifoLock)
            {
                while (fifoCount < length)
                {
                    int left = (int)(end - DateTime.Now).TotalMilliseconds;
                    if (timeOut >= 0 && left <= 0)
                        return 0;
                    Monitor.Wait(fifoLock, timeOut < 0 ? Timeout.Infinite : left);
                }
                Buffer.BlockCopy(inFIFO, fifoStart, buffer, offset, length);
                fifoStart += length;
                fifoCount -= length;
                return length;
            }
        }

        /// <summary>
        /// 建立连接
        /// </summary>
        /// <returns></returns>
        abstract public bool connect();
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <returns></returns>
        abstract public bool disconnect();
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        abstract public int write(byte[] buffer, int offset, int length);
        /// <summary>
        /// 接收数据（阻塞）
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        abstract public int read(byte[] buffer, int offset, int length);

        /// <summary>
        /// 接收数据(带超时)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        abstract public int read(byte[] buffer, int offset, int length, int timeOut);

        /// <summary>
        /// Takes an untyped object; every caller shown passes a serial_port_conf_t.
        /// UpdateFirmwareTool calls it before connect to switch between the application and
        /// bootloader settings kept in SharedObjects.
        /// </summary>
        abstract public int setTransportPara(object para);
    }
}
