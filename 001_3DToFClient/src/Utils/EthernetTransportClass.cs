/*
 * Carries bytes over TCP. connect opens the socket with a 3-second limit and starts a background
 * thread that reads the stream and hands each chunk to dataReceived. read then takes bytes from
 * the inherited FIFO, while write goes straight to the socket. An address set through configServer
 * or setTransportPara only takes effect on the next connect. disconnect closes the socket, which
 * also ends the receive thread.
 */
using System;
using System.Net.Sockets;
using System.Threading;

namespace Utils
{
    /// <summary>
    /// 网口通讯：TCP 客户端，连接到相机的 ip:port。
    /// 接收线程把数据放入FIFO并发出 Transport_Event_DataRecvd（见 AbstractTransportClass）。
    /// </summary>
    public class EthernetTransportClass : AbstractTransportClass
    {
        private string ip;
        private int port;
        private TcpClient client = null;
        private NetworkStream stream = null;
        private Thread recvThread = null;

        /// <summary>
        /// 设置服务器（相机）地址，下次 connect 时生效
        /// </summary>
        public void configServer(string ip, int port)
        {
            this.ip = ip;
            this.port = port;
        }

        /// <summary>
        /// ethernet_conf_t 的 ip/port
        /// </summary>
        public override int setTransportPara(object para)
        {
            // Any other parameter type is refused with -1 and leaves the address unchanged.
            if (!(para is ethernet_conf_t))
                return -1;
            configServer(((ethernet_conf_t)para).ip, ((ethernet_conf_t)para).port);
            return 0;
        }

        public override bool connect()
        {
            try
            {
                // A live connection is reused; only input still waiting in the FIFO is dropped.
                if (client != null && client.Connected)
                {
                    clearInFIFO();
                    return true;
                }
                client = new TcpClient();
                IAsyncResult ar = client.BeginConnect(ip, port, null, null);
                // BeginConnect with a bounded wait gives a 3000 ms connect timeout, which a plain
                // blocking Connect call does not offer.
                if (!ar.AsyncWaitHandle.WaitOne(3000))
                {
                    client.Close();
                    client = null;
                    return false;
                }
                // EndConnect throws if the connection was refused; the catch below then closes the
                // client and returns false.
                client.EndConnect(ar);
                // Turns off Nagle buffering, so short command packets are sent at once.
                client.NoDelay = true;
                stream = client.GetStream();
                clearInFIFO();
                recvThread = new Thread(receiveThread);
                recvThread.IsBackground = true;
                // The stream is passed in rather than read from the field, so the thread keeps its
                // own socket even after disconnect sets the field to null.
                recvThread.Start(stream);
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("Ethernet connect {0}:{1}: {2}", ip, port, e.Message);
                if (client != null)
                    client.Close();
                client = null;
                return false;
            }
        }

        public override bool disconnect()
        {
            try
            {
                // Closing the client also closes its stream, so the pending Read in receiveThread
                // fails or returns 0 and the thread ends.
                if (client != null)
                    client.Close();
            }
            catch (Exception)
            {
            }
            client = null;
            stream = null;
            return true;
        }

        public override int write(byte[] buffer, int offset, int length)
        {
            try
            {
                if (stream == null)
                    return -1;
                stream.Write(buffer, offset, length);
                // Reports the full length on success, because NetworkStream.Write either sends
                // everything or throws; it returns -1 when there is no connection or the write
                // fails.
                return length;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        public override int read(byte[] buffer, int offset, int length)
        {
            // Passes Timeout.Infinite, which is -1, as the wait time to readFIFO.
            return readFIFO(buffer, offset, length, Timeout.Infinite);
        }

        public override int read(byte[] buffer, int offset, int length, int timeOut)
        {
            return readFIFO(buffer, offset, length, timeOut);
        }

        /// <summary>
        /// 接收线程，连接关闭时结束
        /// </summary>
        private void receiveThread(object s)
        {
            NetworkStream ns = (NetworkStream)s;
            // One 64 KiB buffer is reused for every read, so only the first n bytes handed over on
            // each call are new data.
            byte[] buf = new byte[65536];
            while (true)
            {
                int n;
                try
                {
                    n = ns.Read(buf, 0, buf.Length);
                }
                catch (Exception)
                {
                    break;
                }
                // Read returns 0 once the remote end has closed the connection.
                if (n <= 0)
                    break;
                try
                {
                    // A failing data handler is only logged, so one bad chunk does not stop
                    // reception.
                    dataReceived(buf, n);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                }
            }
        }
    }
}
