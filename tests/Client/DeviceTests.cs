/*
 * Tests the device layer against a CameraStandIn process, over TCP or over a serial pty. Wire
 * assembles an HE201DeviceClass from its command, pack, unpack and CRC objects and registers the
 * test class as the device's observer, so every event lands in the blocking queue. Connect starts
 * the process on a free port and connects over Ethernet. Next then filters that queue for one kind
 * of data event. Wire must run before setTransportObj and connect, and Dispose disconnects the
 * device, kills the process and removes any tty link it left.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO.Ports;
using System.Threading;
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 设备层对相机替身 (build/CameraStandIn.exe)：按多相机连接的接法组装 HE201DeviceClass
    /// （工厂设备、HE201CommandClass、Pack + CRCClass、Unpack、工厂传输对象、观察者）
    /// </summary>
    public class DeviceTests : IDisposable, InterfaceObserver
    {
        /// <summary>
        /// Width of a frame row: the tests read pixel (row r, column c) at r * W + c in the
        /// distance and amplitude arrays.
        /// </summary>
        const int W = 160;
        Process camera;
        string tty;
        HE201DeviceClass dev;
        /// <summary>
        /// Lets the test thread wait, with a timeout, for events the observer callback adds from
        /// whatever thread raises them.
        /// </summary>
        readonly BlockingCollection<ISubjectEventArgs> events = new BlockingCollection<ISubjectEventArgs>();

        public void newEventHandler(ISubjectEventArgs e)
        {
            // Every notified event is queued unfiltered; Next and the tests pick out the ones they
            // want.
            events.Add(e);
        }

        // the transport classes are compiled into the client and the updater alike: their names are
        // ambiguous here, so the tests hold the transport by var and set it on the device themselves
        AbstractDeviceClass Wire()
        {
            AbstractDeviceClass device = SimpleDeviceFactoryClass.createDeviceObject("3D ToF");
            HE201CommandClass com = new HE201CommandClass();
            Pack pack = new Pack(40960);
            Unpack unpack = new Unpack();
            pack.setCRCObj(new CRCClass());
            com.setPackObject(pack);
            device.setCommandObject(com);
            unpack.setCRCObject(new CRCClass());
            device.setUnpackObj(unpack);
            // The cast throws if the factory returns another device type; dev keeps the concrete
            // type for the HE201-specific calls.
            dev = (HE201DeviceClass)device;
            // The full mask subscribes to every event type, and notification is switched on only
            // after the observer is in place.
            dev.addObserver(this, ISubjectEvent.ISubject_Event_Full_Mask);
            dev.setEnableNotify(true);
            // Returns the base-typed device so the caller can attach whichever transport it built.
            return device;
        }

        void Connect(string options = "")
        {
            int port = ClientHarness.FreePort();
            camera = ClientHarness.Camera(port, options);
            // The transport kind is chosen by name; its static type stays unnamed, so it is cast
            // to set the server address and port.
            var t = new SimpleTransportFactoryClass().createTransportObject("Ethernet");
            ((EthernetTransportClass)t).configServer("127.0.0.1", port);
            Wire().setTransportObj(t);
            // connect returns false when the link or the first exchange fails, which fails the
            // test right here.
            Assert.True(dev.connect());
        }

        /// <summary>the next event with this rid (frames and answers both come as DataRecvd)</summary>
        ISubjectEventArgs Next(int rid, int timeoutMs = 3000)
        {
            ISubjectEventArgs e;
            // Each TryTake waits up to timeoutMs on its own, so the total wait grows while other
            // events keep arriving. Events with another RID or type are dropped, not requeued:
            // waiting for RID 24 discards a queued connect event.
            while (events.TryTake(out e, timeoutMs))
                if (e.RID == rid && e.e_type == ISubjectEvent.ISubject_Event_DataRecvd)
                    return e;
            throw new TimeoutException("no frame with rid " + rid);
        }

        public void Dispose()
        {
            // Null when a test has already disconnected and cleared it, or when Connect failed
            // before Wire.
            if (dev != null)
                dev.disconnect();
            if (camera != null && !camera.HasExited)
                camera.Kill();
            // Set only by the serial test.
            if (tty != null)
                File.Delete(tty);   // the killed stand-in leaves its /dev/ttyUSB link behind
        }

        [Fact]
        public void ConnectReadsAddressVersionAndSerialAndDisconnectNotifies()
        {
            // The process is told the address, version and serial number, and the test checks that
            // the device reports the same values.
            Connect("--addr 3 --version 1.2.7 --sn TOF-0042");
            ISubjectEventArgs e;
            // The first event, within one second, must be the connect notification carrying
            // address 3.
            Assert.True(events.TryTake(out e, 1000));
            Assert.Equal(ISubjectEvent.ISubject_Event_DevConnect, e.e_type);
            Assert.Equal(3, e.dev_addr);
            AbstractDeviceClass.version_t v = new AbstractDeviceClass.version_t();
            dev.getDeviceVersion(ref v);
            // The version parts come back as strings and are compared as such.
            Assert.Equal(new[] { "1", "2", "7" }, new[] { v.major, v.minor, v.rev });
            string id;
            Assert.True(dev.getDeviceID(out id));
            Assert.Equal("TOF-0042", id.TrimEnd('\0'));
            // setting an output level keeps the device's address
            Assert.True(dev.SetGPOUT1_Val(1));

            dev.disconnect();
            // Skips any frames or answers until the disconnect event arrives or one second passes
            // with no event.
            while (events.TryTake(out e, 1000) && e.e_type != ISubjectEvent.ISubject_Event_DevDisconnect) { }
            Assert.Equal(ISubjectEvent.ISubject_Event_DevDisconnect, e.e_type);
            Assert.Equal(3, e.dev_addr);
            // Cleared so Dispose does not disconnect a second time.
            dev = null;
        }

        [Fact]
        public void SetThenGetReturnsTheIntegrationTimeAndTheHdrConfig()
        {
            Connect();
            int us;
            Assert.True(dev.setIntegrationTime(1234));
            Assert.True(dev.getIntegTime(out us));
            Assert.Equal(1234, us);

            HE201DeviceClass.HDRConfTypeDef conf = new HE201DeviceClass.HDRConfTypeDef
            {
                hdr_mode = HE201DeviceClass.HDRModeTypeDef.SIMPLE_HDR,
                simple_hdr_max_integration = 3000,
                simple_hdr_medium_integration = 800,
                simple_hdr_min_integration = 90,
            };
            // The integration times and the HDR mode go in two commands; GetHDRConfig must return
            // both together.
            Assert.True(dev.SetSimpleHDRConfig(conf));
            Assert.True(dev.SetHDRMode(conf));
            HE201DeviceClass.HDRConfTypeDef got;
            Assert.True(dev.GetHDRConfig(out got));
            Assert.Equal(conf.hdr_mode, got.hdr_mode);
            Assert.Equal(new uint[] { 3000, 800, 90 },
                new[] { got.simple_hdr_max_integration, got.simple_hdr_medium_integration, got.simple_hdr_min_integration });
        }

        [Fact]
        public void ContinuousFullFramesCarryTheSceneAndSimpleFramesFollowThePacketType()
        {
            Connect();
            // The packet type is set before streaming starts; RID 24 events are the full frames.
            Assert.True(dev.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_FULL));
            Assert.True(dev.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_CONTINUOUS));
            HE201DeviceClass.DepthDataTypeDef a = (HE201DeviceClass.DepthDataTypeDef)Next(24).data;
            HE201DeviceClass.DepthDataTypeDef b = (HE201DeviceClass.DepthDataTypeDef)Next(24).data;
            foreach (HE201DeviceClass.DepthDataTypeDef f in new[] { a, b })
            {
                // the plane: 2.5 m straight ahead in the top row; the box: 1.2 m, 24 pixels wide,
                // 3 pixels further right each frame
                Assert.Equal(2500, f.distance[W / 2]);
                // The box column moves 3 per frame and wraps within W - 24. Frame 5: 15 % 136 =
                // 15, so the box fills columns 15 to 38 of row 30; frame 50: 150 % 136 = 14.
                int box = (int)(f.frame_cnt * 3 % (W - 24));
                Assert.Equal(1200, f.distance[30 * W + box]);
                Assert.Equal(1200, f.distance[30 * W + box + 23]);
                Assert.NotEqual(1200, f.distance[30 * W + box + 24]);
                // The box is the nearest thing in the scene, so its distance is the frame minimum.
                Assert.Equal(1200, f.distance_min);
            }
            Assert.True(b.frame_cnt > a.frame_cnt);

            // a command sent while frames stream may read a frame's tail: the answer is not checked
            dev.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_IDLE);
            // Gives frames still in flight time to arrive before commands whose answers are
            // checked.
            Thread.Sleep(300);
            Assert.True(dev.SetPacketType(HE201DeviceClass.PacketTypeDef.PACKET_SIMPLE));
            Assert.True(dev.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_CONTINUOUS));
            // Simple frames come as RID 25: the test expects the minimum to be kept and the
            // per-pixel distance left at 0.
            HE201DeviceClass.DepthDataTypeDef s = (HE201DeviceClass.DepthDataTypeDef)Next(25).data;
            Assert.Equal(1200, s.distance_min);
            Assert.Equal(0, s.distance[W / 2]);
        }

        [Fact]
        public void AmplitudeOutputDeliversAmplitudeFrames()
        {
            Connect();
            Assert.True(dev.setOutputDataType(HE201DeviceClass.OutputDataTypeDef.OUTPUT_AMPLITUDE));
            Assert.True(dev.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_SINGLE_SHOT));
            // A single shot in amplitude output comes as RID 16.
            HE201DeviceClass.AmplitudeDataTypeDef amp = (HE201DeviceClass.AmplitudeDataTypeDef)Next(16).data;
            // the box (reflectivity 0.9 at 1.2 m) is brighter than the plane (0.6 or 0.4 at 2.5 m or more)
            int box = (int)(1 * 3 % (W - 24));
            Assert.True(amp.amplitude[30 * W + box] > 2 * amp.amplitude[W / 2]);
        }

        [Fact]
        public void AFrameWithAWrongCrcIsRefusedAndLaterFramesStillArrive()
        {
            Connect("--bad-crc 2");
            Assert.True(dev.setRunMode(HE201DeviceClass.RunModeTypeDef.RUN_CONTINUOUS));
            // The test expects frame 2, sent with a wrong CRC, to be dropped while 1, 3 and 4
            // still arrive in order.
            Assert.Equal(1u, ((HE201DeviceClass.DepthDataTypeDef)Next(24).data).frame_cnt);
            Assert.Equal(3u, ((HE201DeviceClass.DepthDataTypeDef)Next(24).data).frame_cnt);
            Assert.Equal(4u, ((HE201DeviceClass.DepthDataTypeDef)Next(24).data).frame_cnt);
        }

        [Fact]
        public void ConnectWorksOverTheSerialPort()
        {
            // the host side of the pty needs the stand-ins' LD_PRELOAD library (stubs/Serial)
            Assert.Contains("libptyshim.so", Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "");
            tty = "/dev/ttyUSB71";
            // The process still takes a TCP port, but the device reaches it only through the tty
            // path.
            camera = ClientHarness.Camera(ClientHarness.FreePort(), "--tty " + tty + " --sn TTY-71");
            var t = new SimpleTransportFactoryClass().createTransportObject("UART");
            // Called by reflection because the transport's type name is ambiguous here: path,
            // 115200 baud, no parity, one stop bit, 8 data bits.
            t.GetType().GetMethod("portConfig").Invoke(t, new object[] { tty, 115200, Parity.None, StopBits.One, 8 });
            Wire().setTransportObj(t);
            Assert.True(dev.connect());
            // Take has no timeout; the first event must be the connect notification.
            Assert.Equal(ISubjectEvent.ISubject_Event_DevConnect, events.Take().e_type);
            HE201DeviceClass.TransportTypeDef type;
            Assert.True(dev.GetTransportType(out type));
            Assert.Equal(HE201DeviceClass.TransportTypeDef.TRANSPORT_RS232, type);
            string id;
            Assert.True(dev.getDeviceID(out id));
            Assert.Equal("TTY-71", id.TrimEnd('\0'));
        }
    }
}
