/*
 * Wraps System.IO.Ports.SerialPort as an AbstractTransportClass. Settings are staged in para by
 * portConfig or setTransportPara and applied only by connect. connect keeps an open port whose
 * settings match; otherwise it closes and reopens it. A background thread named after the
 * transport reads the port in a loop and passes each chunk to dataReceived. read calls are served
 * through readFIFO, not from the port directly, and disconnect stops and joins that thread before
 * closing the port.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace Utils
{
    /// <summary>
    /// 串口通讯（USB虚拟串口、RS232/RS485）。
    /// 升级程序用 setTransportPara(serial_port_conf_t) 配置，客户端用 portConfig 配置，新参数在下次 connect 时生效。
    /// 接收由自己的线程完成（Mono 在 Linux 上不发 SerialPort.DataReceived）。
    /// </summary>
    public class UARTTransportClass : AbstractTransportClass
    {
        private string name;
        private serial_port_conf_t para;
        /// <summary>
        /// The settings the current port was opened with; connect compares them with para to decide
        /// whether to reopen.
        /// </summary>
        private serial_port_conf_t openPara;
        private SerialPort port = null;
        private Thread recvThread = null;
        /// <summary>
        /// volatile, so the receive thread sees the false that disconnect writes from another
        /// thread.
        /// </summary>
        private volatile bool running = false;

        public UARTTransportClass(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// 配置串口参数
        /// </summary>
        public void portConfig(string portName, int baudRate, Parity parity, StopBits stopBit, int dataBits)
        {
            para.portName = portName;
            para.baundRate = baudRate;
            para.parity = parity;
            para.stopBit = stopBit;
            para.dataBits = dataBits;
        }

        /// <summary>
        /// para 为 serial_port_conf_t；0:成功，-1:类型不对
        /// </summary>
        public override int setTransportPara(object para)
        {
            // Any other type returns -1 and leaves the staged settings unchanged.
            if (!(para is serial_port_conf_t))
                return -1;
            this.para = (serial_port_conf_t)para;
            return 0;
        }

        /// <summary>
        /// 打开串口并清空旧数据；已用同样参数打开时直接成功，参数变了则重新打开
        /// </summary>
        public override bool connect()
        {
            try
            {
                // With the same settings and an open port, only pending received data is dropped;
                // there is no reopen.
                if (port != null && port.IsOpen && openPara.Equals(para))
                {
                    clearInFIFO();
                    return true;
                }
                // Closes any earlier port and stops its thread before opening with the staged
                // settings.
                disconnect();
                openPara = para;
                port = new SerialPort(para.portName, para.baundRate, para.parity, para.dataBits, para.stopBit);
                // The 50 ms read timeout wakes the receive loop regularly, so it notices when
                // running turns false.
                port.ReadTimeout = 50;
                port.Open();
                // Bytes left in the driver and in the FIFO from before this open are dropped, so
                // reads see only new data.
                port.DiscardInBuffer();
                clearInFIFO();
                running = true;
                recvThread = new Thread(receiveThread);
                // A background thread, so an open port does not keep the process alive.
                recvThread.IsBackground = true;
                recvThread.Name = name;
                recvThread.Start();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("UART connect {0}: {1}", para.portName, e.Message);
                // port is nulled on failure, so write returns -1 until a later connect succeeds.
                port = null;
                return false;
            }
        }

        public override bool disconnect()
        {
            running = false;
            // The receive thread must not join itself. The join waits at most 1000 ms, about
            // twenty read timeouts.
            if (recvThread != null && recvThread != Thread.CurrentThread)
                recvThread.Join(1000);
            recvThread = null;
            try
            {
                if (port != null)
                    port.Close();
            }
            catch (Exception)
            {
            }
            port = null;
            return true;
        }

        public override int write(byte[] buffer, int offset, int length)
        {
            try
            {
                if (port == null || !port.IsOpen)
                    return -1;
                port.Write(buffer, offset, length);
                // The full length is reported once SerialPort.Write returns.
                return length;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public override int read(byte[] buffer, int offset, int length)
        {
            return readFIFO(buffer, offset, length, Timeout.Infinite);
        }

        public override int read(byte[] buffer, int offset, int length, int timeOut)
        {
            return readFIFO(buffer, offset, length, timeOut);
        }

        /// <summary>
        /// 接收线程：读到的数据放入FIFO并发出 Transport_Event_DataRecvd
        /// </summary>
        private void receiveThread()
        {
            // A local copy, so the loop keeps using its own port after disconnect nulls the field.
            SerialPort sp = port;
            byte[] buf = new byte[65536];
            while (running)
            {
                int n;
                try
                {
                    n = sp.Read(buf, 0, buf.Length);
                }
                catch (TimeoutException)
                {
                    // A timeout only means no data arrived within 50 ms; the loop goes back to
                    // check running.
                    continue;
                }
                catch (Exception)
                {
                    // Any other error, such as the port being closed, ends the thread.
                    break;
                }
                try
                {
                    if (n > 0)
                        dataReceived(buf, n);
                }
                catch (Exception e)
                {
                    // An exception from dataReceived is logged and does not stop reception.
                    Console.WriteLine(e);
                }
            }
        }
    }
}
