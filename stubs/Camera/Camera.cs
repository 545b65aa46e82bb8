// Stand-in for the 3D ToF camera (HE201) that 3DToFClient talks to: its command protocol and
// its settings. Frames come from Scene.cs, the links (TCP, serial port) from Program.cs.
//
// Host to camera: F5 0A | L | cmd | args | crc16   (L = 1 + args + 2, args[0] = device address)
// Camera to host: F5 5F | len u16 LE | dev_addr | rid | payload | crc16 LE | 5F F5   (len = payload + 6)
// Both CRCs are CRC-16/CCITT-FALSE, low byte first; the host's covers cmd+args, the camera's
// dev_addr..payload. An answer carries rid = cmd; data frames carry the client's SpecialRIDTypeDef ids.
// Each transport-conf save and keep-alive it receives is written to stdout as a line "camera: …".
// Every setting is kept in the layout its GET answer has, so a GET answers what the last SET gave.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace CameraStandIn
{
    partial class Camera
    {
        public const int W = 160, H = 60;
        const int NROI = 8, NTHR = 3, NGROUP = 16, ROI_CONF_LEN = 55;
        const int FRAME_PERIOD_MS = 100;

        static readonly byte[] OK = { 1 }, FAIL = { 0 };

        // 身份
        public byte addr = 1;
        public byte[] version = new byte[6];      // yy mm dd major minor rev
        public byte[] factoryInfo = new byte[0];  // ASCII serial number, 0-terminated
        public int badCrcFrame;                   // the data frame (1-based) sent with a spoiled CRC, 0 = none
        public byte gpioIns = 1;                  // GPIO input pins it reports

        // 设置，各按其 GET 应答的格式保存
        byte outputType, opMode, packetType, runMode, roiGroup;
        uint integ;
        short distOffset;
        byte[] correct, hdr, hdrInteg, smooth, misc, distortion, optics, mount, distFilter, interference,
            keepAlive, dcsOverflow, distMin, preheat, ampMax, debugFlags;
        byte[][] roiConf;                          // [group * NROI + id], 55 B each
        bool[] roiAlarm;                           // hysteresis latch per group/ROI/threshold
        Dictionary<byte, byte[]> gpioOut, gpioIn, transportConf;
        byte[] gpoutVal;
        List<short[]> badPixels;
        short[] drnuTable;

        readonly object sync = new object();
        Link streamLink;                           // the link whose run mode streams frames
        uint frameCnt;
        int framesSent;

        public Camera()
        {
            Defaults();
        }

        /// <summary>出厂设置（ProfileRestoreFactory 也回到这里）</summary>
        void Defaults()
        {
            outputType = 3;   // OUTPUT_DISTANCE
            opMode = 0;       // THREED
            packetType = 0;   // PACKET_FULL
            integ = 1000;
            distOffset = 0;
            correct = new byte[] { 1, 1, 1 };
            hdr = new byte[51];
            hdr[0] = 1;
            PutU32(hdr, 2, 100, 200, 100, 200, 500, 250, 1500, 2000); // qualities and ratios × 1000
            hdr[34] = 2;
            PutU32(hdr, 35, 2000, 2000, 500, 100);                    // super max; simple max, mid, min
            hdrInteg = new byte[8];
            PutU32(hdrInteg, 0, 1000, 200);
            smooth = new byte[5];
            misc = new byte[53];
            misc[0] = 1; misc[6] = 5; PutU16(misc, 7, 20); misc[9] = 10;     // seqver, maxdiff, steps, DRNU avg
            PutU16(misc, 10, 100); PutU16(misc, 12, 100); PutU16(misc, 16, 30); // box, delay, amplitude min
            PutU32(misc, 18, 40000, 2000); misc[26] = 10;                      // max 2D/3D integration, ambient div
            PutU16(misc, 35, 15000); PutU32(misc, 39, 2160);                   // over range (10 MHz), DLL step ns × 1000
            distortion = new byte[25];
            PutU32(distortion, 1, 300, 4000, 20, 4000, 50, 1000);
            optics = new byte[9];
            optics[1] = 90; optics[2] = 34; optics[3] = 100; optics[4] = 40; PutU32(optics, 5, 2080);
            mount = new byte[2];
            distFilter = new byte[13];
            PutU32(distFilter, 1, 500, 3, 100);
            interference = new byte[9];
            PutU16(interference, 1, 100); interference[3] = 4; interference[4] = 2; PutU32(interference, 5, 100);
            keepAlive = new byte[5];
            PutU32(keepAlive, 1, 1000);
            dcsOverflow = new byte[5];
            PutU16(dcsOverflow, 1, 100); PutU16(dcsOverflow, 3, 4000);
            distMin = new byte[] { 6, 0, 20 };
            preheat = new byte[6];
            PutU16(preheat, 0, 60); PutU32(preheat, 2, 1000);
            ampMax = new byte[2];
            PutU16(ampMax, 0, 4095);
            debugFlags = new byte[] { 1, 0, 0, 20 };   // illumination, DIVQ, AMR enable, AMR dB
            roiGroup = 0;
            roiConf = new byte[NGROUP * NROI][];
            roiAlarm = new bool[NGROUP * NROI * NTHR];
            for (int g = 0; g < NGROUP; g++)
                for (int i = 0; i < NROI; i++)
                {
                    // ROI i: a 20 × 20 square, one beside the other across the middle rows
                    byte[] c = new byte[ROI_CONF_LEN];
                    c[0] = (byte)i;
                    PutU16(c, 2, (uint)(i * 20), 20, (uint)(i * 20 + 19), 39);
                    for (int t = 0; t < NTHR; t++)
                    {
                        c[10 + 15 * t] = (byte)t;
                        c[10 + 15 * t + 11] = 1;   // ROI_REF_DIST_AVR
                    }
                    roiConf[g * NROI + i] = c;
                }
            gpioOut = new Dictionary<byte, byte[]>();
            gpioIn = new Dictionary<byte, byte[]>();
            transportConf = new Dictionary<byte, byte[]>();
            gpoutVal = new byte[3];
            badPixels = new List<short[]>();
            drnuTable = new short[0];
        }

        /// <summary>
        /// Serves one link until it closes: reads commands, answers each at once, and from another
        /// thread sends the frames its run mode asks for. Between a command's first byte and its
        /// answer no frame goes out.
        /// </summary>
        public void Serve(Link link)
        {
            lock (sync)
            {
                // a new host starts with the camera idle, so no frame meets its first command
                runMode = 0;
                streamLink = link;
            }
            Thread streamer = new Thread(() => StreamFrames(link)) { IsBackground = true };
            streamer.Start();
            List<byte> rx = new List<byte>();
            byte[] buf = new byte[4096];
            try
            {
                while (true)
                {
                    int n = link.read(buf, 0, buf.Length);
                    if (n <= 0) break;
                    lock (sync)
                    {
                        for (int i = 0; i < n; i++) rx.Add(buf[i]);
                        link.busy = true;
                        Parse(link, rx);
                        link.busy = rx.Count > 0;
                    }
                }
            }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            lock (sync)
            {
                link.alive = false;
                if (streamLink == link) runMode = 0;
            }
            link.wake.Set();
            streamer.Join();
        }

        /// <summary>取出完整的命令帧并应答；CRC 不对的帧丢弃，不应答</summary>
        void Parse(Link link, List<byte> rx)
        {
            while (true)
            {
                int start = 0;
                while (start + 1 < rx.Count && !(rx[start] == 0xF5 && rx[start + 1] == 0x0A)) start++;
                if (start > 0) rx.RemoveRange(0, start);
                if (rx.Count < 3) return;
                int L = rx[2];
                if (L < 3) { rx.RemoveRange(0, 2); continue; }
                if (rx.Count < L + 3) return;
                byte[] f = rx.GetRange(0, L + 3).ToArray();
                rx.RemoveRange(0, L + 3);
                ushort crc = Crc16(f, 3, L - 2);
                if (f[L + 1] != (byte)crc || f[L + 2] != (byte)(crc >> 8))
                {
                    Console.Error.WriteLine("camera: command with a wrong CRC dropped");
                    continue;
                }
                byte cmd = f[3];
                byte[] args = new byte[L - 3];
                Array.Copy(f, 4, args, 0, args.Length);
                byte[] payload = Handle(link, cmd, args);
                Send(link, cmd, payload, false);
                if (cmd == 0xA3) link.wake.Set();
            }
        }

        /// <summary>一条命令的应答内容</summary>
        byte[] Handle(Link link, byte cmd, byte[] a)
        {
            byte sub = a.Length > 1 ? a[1] : (byte)0;
            switch (cmd)
            {
                case 0xA0: return version;
                case 0xA1: // factory info: [02] get, [C2 2C ascii 00] write
                    if (sub == 0x02) return factoryInfo;
                    if (sub == 0xC2 && a.Length > 3)
                    {
                        int end = Array.IndexOf(a, (byte)0, 3);
                        factoryInfo = Slice(a, 3, (end < 0 ? a.Length : end + 1) - 3);
                        return OK;
                    }
                    break;
                case 0xA2: return SetGet(sub, a, ref outputType);
                case 0xA3:
                    if (sub != 1) break;
                    runMode = Arg(a, 2);
                    streamLink = link;
                    return OK;
                case 0xA4:
                    if (sub == 1) { integ = GetU32(a, 2); return OK; }
                    if (sub == 2) { byte[] r = new byte[4]; PutU32(r, 0, integ); return r; }
                    break;
                case 0xA5: return SetGet(sub, a, ref opMode);
                case 0xA6: // calibration: DRNU [A1 A2], zero offset [A2 A3 n]
                case 0xA7: // DLL delay test: [01 en] [02 step] [03 u16]
                    return sub >= 1 ? OK : FAIL;
                case 0xA8: return Block(sub, a, correct, 1, 2, 0, 3);
                case 0xA9: // save profile / tables
                case 0xAA: // clear profile / tables
                    return OK;
                case 0xAB: // restore factory
                    if (sub != 0xF0) break;
                    Defaults();
                    return OK;
                case 0xAC: return Roi(sub, a);
                case 0xAD: // HDR
                    switch (sub)
                    {
                        case 0xA1: Copy(a, 2, hdr, 1, 1); return OK;
                        case 0xA2: Copy(a, 2, hdr, 0, 1); Copy(a, 3, hdr, 2, 32); Copy(a, 35, hdr, 34, 5); return OK;
                        case 0xA3: Copy(a, 2, hdr, 34, 5); return OK;
                        case 0xA4: Copy(a, 2, hdr, 39, 12); return OK;
                        case 0x02: return hdr;
                    }
                    break;
                case 0xAE: return Block(sub, a, hdrInteg, 1, 2, 0, 8);
                case 0xAF: return Block(sub, a, smooth, 1, 2, 0, 5);
                case 0xB0: // GPIO out: [01 gpio func pol] [02 gpio] [03|04|05 value]
                    if (sub >= 3 && sub <= 5) { gpoutVal[sub - 3] = Arg(a, 2); return OK; }
                    return Gpio(sub, a, gpioOut);
                case 0xB1: // factory misc: [A1 02] get; [A1 01 ...] set without seqver, zero offset, DLL step
                    if (sub != 0xA1) break;
                    if (Arg(a, 2) == 2) return misc;
                    if (Arg(a, 2) == 1) { Copy(a, 3, misc, 1, 13); Copy(a, 16, misc, 16, 23); Copy(a, 39, misc, 43, 6); return OK; }
                    break;
                case 0xB2: // distortion: [01 en] [02 sum_min int_min] [03 sum_max int_max] [04] get
                    switch (sub)
                    {
                        case 1: Copy(a, 2, distortion, 0, 1); return OK;
                        case 2: Copy(a, 2, distortion, 9, 4); Copy(a, 6, distortion, 17, 4); return OK;
                        case 3: Copy(a, 2, distortion, 5, 4); Copy(a, 6, distortion, 13, 4); return OK;
                        case 4: return distortion;
                    }
                    break;
                case 0xB3: // optics [01 en] [02 angles [focal]] [03] get; mounting [04 angle] [05 en] [06] get
                    switch (sub)
                    {
                        case 1: Copy(a, 2, optics, 0, 1); return OK;
                        case 2: Copy(a, 2, optics, 1, a.Length >= 10 ? 8 : 4); return OK;
                        case 3: return optics;
                        case 4: Copy(a, 2, mount, 1, 1); return OK;
                        case 5: Copy(a, 2, mount, 0, 1); return OK;
                        case 6: return mount;
                    }
                    break;
                case 0xB4: // jump to the bootloader [FF F1 F2 F3]: this stand-in is the application only
                    return OK;
                case 0xB5: return BadPixels(sub, a);
                case 0xB6:
                    if (sub == 1) { distOffset = (short)GetU16(a, 2); return OK; }
                    if (sub == 2) { byte[] r = new byte[2]; PutU16(r, 0, (ushort)distOffset); return r; }
                    break;
                case 0xB7: // hardware info [A1 F1]: 4 × u32, 8 × u8, 4 × u16 big-endian, board version
                    if (sub != 0xA1) break;
                    byte[] hw = new byte[33];
                    PutU32(hw, 0, 0x10006431, 0x1001, 0x0451, 0x01070000);
                    hw[16] = version[3]; hw[17] = version[4]; hw[18] = version[5];
                    hw[20] = 0x20; hw[21] = 1; hw[22] = 0x60; hw[23] = 1;
                    hw[24] = 0x02; hw[25] = 0x01; hw[26] = 0x00; hw[27] = 0x60; hw[29] = 0x11; hw[31] = 0x07;
                    return hw;
                case 0xB8: return Gpio(sub, a, gpioIn);
                case 0xB9: // transport: [01|02|03|05 conf] set, [04] type of this link, [FF] save
                    if (sub == 4) return new byte[] { link.transportType };
                    if (sub == 0xFF) { Console.WriteLine("camera: transport conf saved"); return OK; }
                    if (sub >= 1 && sub <= 5) { transportConf[sub] = Slice(a, 2, a.Length - 2); return OK; }
                    break;
                case 0xBA: // device address: [02] get (sent to FF), [01 new] set
                    if (sub == 2) return new byte[] { addr };
                    if (sub == 1) { addr = Arg(a, 2); return OK; }
                    break;
                case 0xBB: return SetGet(sub, a, ref packetType);
                case 0xBC: // distance filter: [A1 type] [A2 K n thr] [02] get
                    if (sub == 0xA1) { Copy(a, 2, distFilter, 0, 1); return OK; }
                    if (sub == 0xA2) { Copy(a, 2, distFilter, 1, 12); return OK; }
                    if (sub == 2) return distFilter;
                    break;
                case 0xBD: // interference detection: en, integration, capture n, check n, amplitude
                    switch (sub)
                    {
                        case 0xA1: Copy(a, 2, interference, 0, 1); return OK;
                        case 0xA2: Copy(a, 2, interference, 5, 4); return OK;
                        case 0xA3: Copy(a, 2, interference, 3, 1); return OK;
                        case 0xA4: Copy(a, 2, interference, 4, 1); return OK;
                        case 0xA5: Copy(a, 2, interference, 1, 2); return OK;
                        case 2: return interference;
                    }
                    break;
                case 0xBE: return Debug(sub, a);
                case 0xBF: // heartbeat: [01 ms] [02 en] [03] get [04] keep alive
                    switch (sub)
                    {
                        case 1: Copy(a, 2, keepAlive, 1, 4); return OK;
                        case 2: Copy(a, 2, keepAlive, 0, 1); return OK;
                        case 3: return keepAlive;
                        case 4: Console.WriteLine("camera: keep alive"); return OK;
                    }
                    break;
                case 0xC0: // attitude sensor: [FF] self test, [01] angles × 1000 (pitch = mounting angle)
                    if (sub == 0xFF) return new byte[] { 0x03 };
                    if (sub == 1) { byte[] r = new byte[12]; PutU32(r, 4, (uint)(mount[1] * 1000)); return r; }
                    break;
            }
            Console.Error.WriteLine("camera: command {0:X2} [{1}] not known, answered 0", cmd, BitConverter.ToString(a));
            return FAIL;
        }

        byte[] SetGet(byte sub, byte[] a, ref byte value)
        {
            if (sub == 1) { value = Arg(a, 2); return OK; }
            if (sub == 2) return new byte[] { value };
            return FAIL;
        }

        /// <summary>sub = set: args from 2 go to the block; sub = get: the block</summary>
        byte[] Block(byte sub, byte[] a, byte[] block, byte set, byte get, int pos, int len)
        {
            if (sub == set) { Copy(a, 2, block, pos, len); return OK; }
            if (sub == get) return block;
            return FAIL;
        }

        byte[] Gpio(byte sub, byte[] a, Dictionary<byte, byte[]> table)
        {
            byte gpio = Arg(a, 2);
            if (!table.ContainsKey(gpio)) table[gpio] = new byte[2];
            if (sub == 1) { Copy(a, 3, table[gpio], 0, 2); return OK; }
            if (sub == 2) return table[gpio];
            return FAIL;
        }

        /// <summary>ROI: per group NROI configurations in the 55-byte layout of [A3 id]</summary>
        byte[] Roi(byte sub, byte[] a)
        {
            if (sub == 0xA6) return new byte[] { NROI, NTHR, NGROUP };
            if (sub == 0xAA) return new byte[] { roiGroup };
            if (sub == 0xA9)
            {
                if (Arg(a, 2) >= NGROUP) return FAIL;
                roiGroup = Arg(a, 2);
                return OK;
            }
            byte id = Arg(a, 2), t = Arg(a, 3);
            if (id >= NROI) return FAIL;
            byte[] c = roiConf[roiGroup * NROI + id];
            int tb = 10 + 15 * t;
            switch (sub)
            {
                case 0xA1: Copy(a, 3, c, 2, 8); return OK;        // region x0 y0 x1 y1
                case 0xA2: Copy(a, 3, c, 1, 1); return OK;        // enable
                case 0xA3: return c;
            }
            if (t >= NTHR) return FAIL;
            switch (sub)
            {
                case 0xA4: // threshold u32, hysteresis u32, positive [, pixel number u16]
                    Copy(a, 4, c, tb + 2, 9);
                    if (a.Length >= 15) Copy(a, 13, c, tb + 13, 2);
                    return OK;
                case 0xA5: Copy(a, 4, c, tb + 1, 1); return OK;   // threshold enable
                case 0xA7: Copy(a, 4, c, tb + 11, 1); return OK;  // reference type
                case 0xA8: Copy(a, 4, c, tb + 12, 1); return OK;  // alarm type
            }
            return FAIL;
        }

        byte[] BadPixels(byte sub, byte[] a)
        {
            short x = (short)GetU16(a, 2), y = (short)GetU16(a, 4);
            switch (sub)
            {
                case 0xA2:
                    byte[] r = new byte[2 + 4 * badPixels.Count];
                    PutU16(r, 0, (uint)badPixels.Count);
                    for (int i = 0; i < badPixels.Count; i++)
                        PutU16(r, 2 + 4 * i, (ushort)badPixels[i][0], (ushort)badPixels[i][1]);
                    return r;
                case 0xA1: // search: the scene has no bad pixels, the list stays as it is
                    byte[] n = new byte[2];
                    PutU16(n, 0, (uint)badPixels.Count);
                    return n;
                case 0xA3:
                    if (badPixels.FindIndex(p => p[0] == x && p[1] == y) < 0) badPixels.Add(new short[] { x, y });
                    return OK;
                case 0xA4:
                    return badPixels.RemoveAll(p => p[0] == x && p[1] == y) > 0 ? OK : FAIL;
            }
            return FAIL;
        }

        byte[] Debug(byte sub, byte[] a)
        {
            int steps = (int)GetU16(misc, 7);
            if (drnuTable.Length != steps) Array.Resize(ref drnuTable, steps);
            byte[] r;
            switch (sub)
            {
                case 0xA1: Copy(a, 2, debugFlags, 0, 1); return OK;   // illumination enable
                case 0xA2: Copy(a, 2, debugFlags, 1, 1); return OK;   // DIVQ
                case 0xA3: // DRNU value of one step
                    r = new byte[2];
                    if (Arg(a, 2) < steps) PutU16(r, 0, (ushort)drnuTable[Arg(a, 2)]);
                    return r;
                case 0xA4: // DRNU table of a frequency
                    r = new byte[2 * steps];
                    for (int i = 0; i < steps; i++) PutU16(r, 2 * i, (ushort)drnuTable[i]);
                    return r;
                case 0xA5: // renew one step: step diff
                case 0xA6: // renew one step of a frequency: freq step diff
                    int s = sub == 0xA5 ? Arg(a, 2) : Arg(a, 3);
                    if (s >= steps) return FAIL;
                    drnuTable[s] = sub == 0xA5 ? Arg(a, 3) : Arg(a, 4);
                    return OK;
                case 0xA7: // sensor temperature × 10
                    r = new byte[2];
                    PutU16(r, 0, (uint)Temperature());
                    return r;
                case 0xA8: return dcsOverflow;
                case 0xA9: Copy(a, 2, dcsOverflow, 0, 1); return OK;
                case 0xAA: Copy(a, 2, dcsOverflow, 1, 4); return OK;
                case 0xAB: Copy(a, 2, distMin, 0, 3); return OK;
                case 0xAC: return distMin;
                case 0xAD: Copy(a, 2, debugFlags, 3, 1); return OK;   // AMR threshold dB
                case 0xAE: return new byte[] { debugFlags[3] };
                case 0xAF: Copy(a, 2, debugFlags, 2, 1); return OK;   // AMR enable
                case 0xB0: return new byte[] { debugFlags[2] };
                case 0xB1: Copy(a, 2, preheat, 0, 6); return OK;
                case 0xB2: return preheat;
                case 0xB3: return new byte[] { gpioIns, 1 };           // GPIO in / out count
                case 0xB4: Copy(a, 2, ampMax, 0, 2); return OK;
                case 0xB5: return ampMax;
            }
            return FAIL;
        }

        /// <summary>Sends frames while the run mode asks for them: single = one, continuous = one set per period.</summary>
        void StreamFrames(Link link)
        {
            while (true)
            {
                int wait;
                lock (sync)
                {
                    if (!link.alive) return;
                    if (streamLink == link && runMode != 0 && !link.busy)
                    {
                        try
                        {
                            foreach (KeyValuePair<byte, byte[]> f in Frames())
                            {
                                framesSent++;
                                Send(link, f.Key, f.Value, framesSent == badCrcFrame);
                            }
                        }
                        catch (IOException) { }
                        catch (ObjectDisposedException) { }
                        if (runMode == 1) runMode = 0;
                    }
                    wait = streamLink == link && runMode == 2 ? FRAME_PERIOD_MS : (runMode == 1 ? 10 : 1000);
                }
                link.wake.WaitOne(wait);
            }
        }

        /// <summary>One frame to the host, written in one piece.</summary>
        void Send(Link link, byte rid, byte[] payload, bool badCrc)
        {
            int n = payload.Length;
            byte[] f = new byte[n + 10];
            f[0] = 0xF5; f[1] = 0x5F;
            PutU16(f, 2, (uint)(n + 6));
            f[4] = addr; f[5] = rid;
            Array.Copy(payload, 0, f, 6, n);
            ushort crc = Crc16(f, 4, n + 2);
            if (badCrc) crc ^= 0xFFFF;
            PutU16(f, 6 + n, crc);
            f[8 + n] = 0x5F; f[9 + n] = 0xF5;
            link.write(f, 0, f.Length);
        }

        /// <summary>CRC-16/CCITT-FALSE: poly 0x1021, init 0xFFFF, no reflection, no final xor</summary>
        public static ushort Crc16(byte[] d, int pos, int len)
        {
            ushort crc = 0xFFFF;
            for (int i = pos; i < pos + len; i++)
            {
                crc ^= (ushort)(d[i] << 8);
                for (int b = 0; b < 8; b++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }

        static byte Arg(byte[] a, int i) { return i < a.Length ? a[i] : (byte)0; }
        static uint GetU16(byte[] a, int i) { return (uint)(Arg(a, i) | Arg(a, i + 1) << 8); }
        static uint GetU32(byte[] a, int i) { return GetU16(a, i) | GetU16(a, i + 2) << 16; }
        static void PutU16(byte[] d, int pos, params uint[] v)
        {
            foreach (uint x in v) { d[pos++] = (byte)x; d[pos++] = (byte)(x >> 8); }
        }
        static void PutU32(byte[] d, int pos, params uint[] v)
        {
            foreach (uint x in v) { PutU16(d, pos, x & 0xFFFF, x >> 16); pos += 4; }
        }
        /// <summary>copies len argument bytes (zeros past the end of the arguments)</summary>
        static void Copy(byte[] a, int from, byte[] d, int pos, int len)
        {
            for (int i = 0; i < len; i++) d[pos + i] = Arg(a, from + i);
        }
        static byte[] Slice(byte[] a, int from, int len)
        {
            byte[] r = new byte[Math.Max(len, 0)];
            Copy(a, from, r, 0, r.Length);
            return r;
        }
    }

    /// <summary>一条到主机的链路（TCP 连接或串口）</summary>
    class Link
    {
        public Func<byte[], int, int, int> read;  // blocks; 0 or less = the link is closed
        public Action<byte[], int, int> write;
        public byte transportType;                // TransportTypeDef: 2 = RS232, 4 = Ethernet
        public volatile bool alive = true;
        public bool busy;                         // part of a command has arrived and is not answered yet
        public AutoResetEvent wake = new AutoResetEvent(false);

        public Link(Func<byte[], int, int, int> read, Action<byte[], int, int> write, byte type)
        {
            this.read = read;
            this.write = write;
            transportType = type;
        }
    }
}
