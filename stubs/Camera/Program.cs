// Stand-in for the 3D ToF camera (HE201) that 3DToFClient connects to over Ethernet or a serial
// port. One camera per process: it serves its protocol (Camera.cs) on 127.0.0.1:<port>, and with
// --tty also behind a serial port (a pty linked as /dev/ttyUSB<N>, stubs/Serial; the host then runs
// with LD_PRELOAD=build/libptyshim.so).
//
//   mono CameraStandIn.exe [<port>] [--tty /dev/ttyUSB<N>] [--version 1.2.0] [--sn SERIAL] [--addr N]
//                          [--date yyyy-MM-dd] [--bad-crc N] [--gpio-in N]
//
// --version  firmware version it reports (major.minor.rev); the multi-camera connect wants the
//            client's Major.Minor
// --tty      /dev/ttyUSB<N> or N
// --sn       serial number (factory info), default SN<port> (SN<N> with --tty alone)
// --addr     device address, default 1
// --date     firmware build date it reports, default today
// --bad-crc  send the Nth data frame with a wrong CRC (for the client's "wrong CRC is refused" test)
// --gpio-in  number of GPIO input pins it reports, default 1
using System;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Stubs;

namespace CameraStandIn
{
    static class Program
    {
        static int Main(string[] args)
        {
            Camera cam = new Camera();
            int port = -1;
            string ver = "1.2.0", sn = null, tty = null;
            DateTime date = DateTime.Today;
            for (int i = 0; i < args.Length; i++)
            {
                string v = i + 1 < args.Length ? args[i + 1] : "";
                switch (args[i])
                {
                    case "--tty": tty = v; i++; break;
                    case "--version": ver = v; i++; break;
                    case "--sn": sn = v; i++; break;
                    case "--addr": cam.addr = byte.Parse(v); i++; break;
                    case "--date": date = DateTime.ParseExact(v, "yyyy-MM-dd", CultureInfo.InvariantCulture); i++; break;
                    case "--bad-crc": cam.badCrcFrame = int.Parse(v); i++; break;
                    case "--gpio-in": cam.gpioIns = byte.Parse(v); i++; break;
                    default:
                        if (!int.TryParse(args[i], out port))
                        {
                            Console.Error.WriteLine("usage: CameraStandIn [<port>] [--tty /dev/ttyUSB<N>] [--version 1.2.0] [--sn SERIAL] [--addr N] [--date yyyy-MM-dd] [--bad-crc N] [--gpio-in N]");
                            return 2;
                        }
                        break;
                }
            }
            int usb = tty == null ? -1 : int.Parse(tty.Substring(tty.TrimEnd("0123456789".ToCharArray()).Length));
            if (sn == null) sn = "SN" + (port >= 0 ? port : usb);
            string[] parts = ver.Split('.');
            cam.version = new byte[] { (byte)(date.Year % 100), (byte)date.Month, (byte)date.Day,
                byte.Parse(parts[0]), byte.Parse(parts.Length > 1 ? parts[1] : "0"), byte.Parse(parts.Length > 2 ? parts[2] : "0") };
            cam.factoryInfo = Encoding.ASCII.GetBytes(sn + "\0");

            string where = "";
            if (tty != null)
            {
                PtyPort pty = new PtyPort(usb);
                Console.CancelKeyPress += (s, e) => pty.Dispose();
                // the pty stays open while the host closes and reopens the port: one link for good
                Link serial = new Link((b, o, c) => { int n; while ((n = pty.Read(b, o, c, 1000)) == 0) { } return n; }, pty.Write, 2);
                new Thread(() => cam.Serve(serial)) { IsBackground = true }.Start();
                where = " " + pty.PortName;
            }
            TcpListener listener = null;
            if (port >= 0)
            {
                listener = new TcpListener(IPAddress.Loopback, port);
                listener.Start();
                where = " 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + where;
            }
            Console.WriteLine("camera {0} (firmware {1}) on{2}", sn, ver, where);
            while (listener == null)
                Thread.Sleep(Timeout.Infinite);
            while (true)
            {
                // each host on its own thread, so a host that vanished without closing blocks no one
                TcpClient c = listener.AcceptTcpClient();
                c.NoDelay = true;
                NetworkStream ns = c.GetStream();
                new Thread(() => { cam.Serve(new Link(ns.Read, ns.Write, 4)); c.Close(); }) { IsBackground = true }.Start();
            }
        }
    }
}
