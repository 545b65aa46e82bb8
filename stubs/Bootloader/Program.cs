// Stand-in for the camera behind its USB virtual COM port, as the firmware updater (002_UpdateFW) sees it.
// Until it receives COMMAND_APP_ENTER_BL (application-protocol command 0xB4 with argument
// EXECUTE_BL_FLAG) it is the application firmware and does not answer the bootloader's sync; then it is
// the bootloader, speaking the protocol written at the top of UARTBootLoaderClass, until Go.
// Flash: two application areas; the boot flag (0xB1 area 1, 0xB2 area 2) says which one runs, erase and
// writes go to the other one.
// Usage: mono BootloaderStandIn.exe [--port N] [--boot 1|2] [--in-bootloader] [--refuse-writes]
//          serves /dev/ttyUSB<N> (default 9) until Ctrl-C, which also removes the link (a killed stand-in
//          leaves it; the next start replaces it); the updater needs LD_PRELOAD=build/libptyshim.so
//        mono BootloaderStandIn.exe --make-hyp FILE [frameSize frameCount]
//          writes a .hyp firmware file (layout: FirmwareFileClass) with computed images, to update with.
using System;
using System.IO;
using System.Text;
using System.Threading;
using UpdateFW;
using UpdateFW.Utils;

namespace Stubs
{
    public class BootloaderDevice
    {
        public const int AreaSize = 1024 * 1024;
        /// <summary>Flash address of area 1; area 2 follows it (reported by GetBootArgs only).</summary>
        public const uint AreaBase = 0x08020000;
        public readonly byte[][] Area = { new byte[AreaSize], new byte[AreaSize] };
        public byte BootFlag = (byte)UpdateFirmwareTool.BOOT_APP1_FLAG;
        public volatile bool InBootloader = false;
        public bool RefuseWrites = false;
        /// <summary>XOR of the bytes written since the last erase.</summary>
        public byte CheckSum = 0;
        /// <summary>End of the data written since the last erase.</summary>
        public int Written = 0;
        public byte[] Version;

        private readonly PtyPort port;
        private readonly byte[] inBuf = new byte[1 << 17];
        private int inLen = 0;
        private volatile bool stop = false;
        private Thread thread;

        public BootloaderDevice(PtyPort port)
        {
            this.port = port;
            DateTime t = File.GetLastWriteTime(typeof(BootloaderDevice).Assembly.Location);
            Version v = typeof(BootloaderDevice).Assembly.GetName().Version;
            Version = new byte[] { (byte)(t.Year % 100), (byte)t.Month, (byte)t.Day, (byte)v.Major, (byte)v.Minor, (byte)v.Build };
        }

        /// <summary>Index into Area of the area that does not boot: the one erase and writes go to.</summary>
        public int Inactive { get { return BootFlag == UpdateFirmwareTool.BOOT_APP1_FLAG ? 1 : 0; } }

        public void Start()
        {
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            stop = true;
            thread.Join();
        }

        private void Serve()
        {
            byte[] b = new byte[1];
            while (!stop)
            {
                if (!Receive(b, 1, 200))
                    continue;
                if (InBootloader)
                    Bootloader(b[0]);
                else
                    Application(b[0]);
            }
        }

        /// <summary>Application protocol: F5 0A | L | cmd | args | crc16 (CCITT-FALSE over cmd+args, low byte first).</summary>
        private void Application(byte first)
        {
            byte[] h = new byte[2];
            if (first != 0xF5 || !Receive(h, 2, 100) || h[0] != 0x0A || h[1] < 3)
                return;
            byte[] body = new byte[h[1]];
            if (!Receive(body, body.Length, 100))
                return;
            ushort crc = Crc16(body, body.Length - 2);
            if (body[body.Length - 2] != (byte)crc || body[body.Length - 1] != (byte)(crc >> 8))
                return;
            if (body[0] == 0xB4 && body.Length > 3 && body[1] == UpdateFirmwareTool.EXECUTE_BL_FLAG)
            {
                InBootloader = true;
                Log("application: enter bootloader");
            }
        }

        private void Bootloader(byte cmd)
        {
            if (cmd == UARTBootLoaderClass.BL_SYNC)
            {
                Send(UpdateFirmwareTool.BL_ACK);
                return;
            }
            byte[] c = new byte[1];
            if (!Receive(c, 1, 100) || c[0] != (byte)(cmd ^ 0xFF))
            {
                Send(UpdateFirmwareTool.BL_NACK);
                return;
            }
            switch (cmd)
            {
                case UARTBootLoaderClass.CMD_GET_VERSION:
                    Send(UpdateFirmwareTool.BL_ACK);
                    Reply(Version);
                    break;
                case UARTBootLoaderClass.CMD_GET_ID:
                    Send(UpdateFirmwareTool.BL_ACK);
                    Reply(Encoding.ASCII.GetBytes(port.PortName));
                    break;
                case UARTBootLoaderClass.CMD_GET_BOOT_ARGS:
                    Send(UpdateFirmwareTool.BL_ACK);
                    byte[] args = new byte[17];
                    args[0] = BootFlag;
                    for (int i = 0; i < 2; i++)
                    {
                        BitConverter.GetBytes(AreaBase + (uint)(i * AreaSize)).CopyTo(args, 1 + 8 * i);
                        BitConverter.GetBytes((uint)AreaSize).CopyTo(args, 5 + 8 * i);
                    }
                    Reply(args);
                    break;
                case UARTBootLoaderClass.CMD_GET_APP_CHECKSUM:
                    Send(UpdateFirmwareTool.BL_ACK);
                    Reply(new byte[] { CheckSum });
                    break;
                case UARTBootLoaderClass.CMD_EXT_ERASE:
                    Send(UpdateFirmwareTool.BL_ACK);
                    for (int i = 0; i < AreaSize; i++)
                        Area[Inactive][i] = 0xFF;
                    CheckSum = 0;
                    Written = 0;
                    Log("bootloader: erase area " + (Inactive + 1));
                    Send(UpdateFirmwareTool.EXEC_SUCCEED);
                    break;
                case UARTBootLoaderClass.CMD_WRITE:
                    Send(UpdateFirmwareTool.BL_ACK);
                    Write();
                    break;
                case UARTBootLoaderClass.CMD_CHANGE_BOOT_ARGS:
                    Send(UpdateFirmwareTool.BL_ACK);
                    BootFlag = (byte)(Inactive == 1 ? UpdateFirmwareTool.BOOT_APP2_FLAG : UpdateFirmwareTool.BOOT_APP1_FLAG);
                    Log("bootloader: boot flag " + BootFlag.ToString("X2") + ", area " + (2 - Inactive) + " holds " + Written
                        + " bytes, crc32 " + FirmwareFileClass.crc32(0, Area[1 - Inactive], 0, Written).ToString("X8"));
                    Send(UpdateFirmwareTool.EXEC_SUCCEED);
                    break;
                case UARTBootLoaderClass.CMD_GO:
                    Send(UpdateFirmwareTool.BL_ACK);
                    Send(UpdateFirmwareTool.EXEC_SUCCEED);
                    InBootloader = false;
                    Log("bootloader: go, application in area " + (BootFlag == UpdateFirmwareTool.BOOT_APP1_FLAG ? 1 : 2));
                    break;
                default:
                    Send(UpdateFirmwareTool.BL_NACK);
                    break;
            }
        }

        /// <summary>Write: addr u32, len u16, data[len], xor; then EXEC_SUCCEED, or EXEC_FAIL when refused.</summary>
        private void Write()
        {
            byte[] head = new byte[6];
            if (!Receive(head, 6, 500))
                return;
            uint addr = BitConverter.ToUInt32(head, 0);
            int len = BitConverter.ToUInt16(head, 4);
            byte[] data = new byte[len + 1];
            if (!Receive(data, data.Length, 500))
                return;
            if ((Xor(head, 6) ^ Xor(data, data.Length)) != 0)
            {
                Send(UpdateFirmwareTool.BL_NACK);
                return;
            }
            Send(UpdateFirmwareTool.BL_ACK);
            if (RefuseWrites || addr + len > AreaSize)
            {
                Log("bootloader: write refused at " + addr);
                Send(UpdateFirmwareTool.EXEC_FAIL);
                return;
            }
            Buffer.BlockCopy(data, 0, Area[Inactive], (int)addr, len);
            CheckSum ^= Xor(data, len);
            Written = Math.Max(Written, (int)addr + len);
            Send(UpdateFirmwareTool.EXEC_SUCCEED);
        }

        private void Reply(byte[] data)
        {
            byte[] b = new byte[data.Length + 2];
            b[0] = (byte)data.Length;
            data.CopyTo(b, 1);
            b[b.Length - 1] = Xor(data, data.Length);
            port.Write(b, 0, b.Length);
        }

        private void Send(int b)
        {
            port.Write(new byte[] { (byte)b }, 0, 1);
        }

        /// <summary>Takes n bytes within timeoutMs; on timeout drops what came and returns false.</summary>
        private bool Receive(byte[] b, int n, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (inLen < n)
            {
                int left = (int)(end - DateTime.Now).TotalMilliseconds;
                if (left <= 0 || stop)
                {
                    inLen = 0;
                    return false;
                }
                inLen += port.Read(inBuf, inLen, inBuf.Length - inLen, Math.Min(left, 100));
            }
            Buffer.BlockCopy(inBuf, 0, b, 0, n);
            Buffer.BlockCopy(inBuf, n, inBuf, 0, inLen - n);
            inLen -= n;
            return true;
        }

        private static byte Xor(byte[] b, int len)
        {
            byte x = 0;
            for (int i = 0; i < len; i++)
                x ^= b[i];
            return x;
        }

        private static ushort Crc16(byte[] b, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= (ushort)(b[i] << 8);
                for (int k = 0; k < 8; k++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        private static void Log(string s)
        {
            Console.WriteLine(s);
        }

        /// <summary>
        /// Writes a .hyp file as FirmwareFileClass lays it out; app1 and app2 are computed from the seed.
        /// </summary>
        public static void MakeHyp(string path, int frameSize, int frameCount, int seed)
        {
            int n = frameSize * frameCount;
            byte[] b = new byte[FirmwareFileClass.HEADER_SIZE + 2 * n];
            Encoding.ASCII.GetBytes(FirmwareFileClass.MAGIC).CopyTo(b, 0);
            BitConverter.GetBytes((uint)frameSize).CopyTo(b, 4);
            BitConverter.GetBytes((uint)frameCount).CopyTo(b, 8);
            BitConverter.GetBytes(DateTime.Now.ToBinary()).CopyTo(b, 12);
            byte[] images = new byte[2 * n];
            new Random(seed).NextBytes(images);
            images.CopyTo(b, FirmwareFileClass.HEADER_SIZE);
            uint crc = FirmwareFileClass.crc32(FirmwareFileClass.crc32(0, b, 0, FirmwareFileClass.CRC_POS),
                b, FirmwareFileClass.HEADER_SIZE, b.Length - FirmwareFileClass.HEADER_SIZE);
            BitConverter.GetBytes(crc).CopyTo(b, FirmwareFileClass.CRC_POS);
            File.WriteAllBytes(path, b);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            int usb = 9;
            int boot = 1;
            bool refuse = false;
            bool inBootloader = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--make-hyp")
                {
                    int frameSize = args.Length > i + 2 ? int.Parse(args[i + 2]) : 1024;
                    int frameCount = args.Length > i + 3 ? int.Parse(args[i + 3]) : 200;
                    BootloaderDevice.MakeHyp(args[i + 1], frameSize, frameCount, Environment.TickCount);
                    Console.WriteLine("wrote " + args[i + 1]);
                    return 0;
                }
                else if (args[i] == "--port")
                    usb = int.Parse(args[++i]);
                else if (args[i] == "--boot")
                    boot = int.Parse(args[++i]);
                else if (args[i] == "--in-bootloader")
                    inBootloader = true;
                else if (args[i] == "--refuse-writes")
                    refuse = true;
                else
                {
                    Console.WriteLine("usage: BootloaderStandIn.exe [--port N] [--boot 1|2] [--in-bootloader] [--refuse-writes] | --make-hyp FILE [frameSize frameCount]");
                    return 2;
                }
            }
            using (PtyPort port = new PtyPort(usb))
            {
                BootloaderDevice dev = new BootloaderDevice(port);
                dev.BootFlag = (byte)(boot == 2 ? UpdateFirmwareTool.BOOT_APP2_FLAG : UpdateFirmwareTool.BOOT_APP1_FLAG);
                dev.RefuseWrites = refuse;
                dev.InBootloader = inBootloader;
                ManualResetEvent quit = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                dev.Start();
                Console.WriteLine("serving " + port.PortName + ": " + (inBootloader ? "bootloader" : "application firmware")
                    + ", boot area " + boot + (refuse ? ", refusing writes" : ""));
                quit.WaitOne();
                dev.Stop();
            }
            return 0;
        }
    }
}
