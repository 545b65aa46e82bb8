extern alias updater;
using System.Collections.Concurrent;
using updater::UpdateFW;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The serial transport as the updater wires it (USBConfigForm creates and configures it), against the
    /// bootloader stand-in's port: it answers the sync byte 0x7F with 0x79 while in the bootloader.
    /// (The client compiles the same class; its type is named by neither test, so both builds take it.)
    /// </summary>
    [Collection("ClientWindows")]
    public class TransportTests
    {
        [Fact]
        public void Uart_BytesGoToReadAndEvent_ReadTimesOut_ClearEmpties()
        {
            using (BootloaderStandIn dev = BootloaderStandIn.Start(42, "--in-bootloader"))
            {
                UpdaterJobTests.ChoosePort(dev.Port, null);
                var t = SharedObjects.getInstance().transportObj;
                BlockingCollection<string> events = new BlockingCollection<string>();
                t.TransportEvent += (s, e) =>
                {
                    for (int i = 0; i < e.count; i++)
                        events.Add(e.e_type + " " + e.arg[i]);
                };
                Assert.True(t.connect());
                Assert.True(t.connect());
                byte[] buf = new byte[2];
                Assert.Equal(1, t.write(new byte[] { 0x7F }, 0, 1));
                Assert.Equal(0, t.read(buf, 0, 2, 500));
                Assert.Equal(1, t.read(buf, 0, 1, 10));
                Assert.Equal(0x79, buf[0]);
                string ev;
                Assert.True(events.TryTake(out ev, 1000));
                Assert.Equal("Transport_Event_DataRecvd 121", ev);
                t.write(new byte[] { 0x7F }, 0, 1);
                Assert.True(events.TryTake(out ev, 1000));
                t.clearInFIFO();
                Assert.Equal(0, t.read(buf, 0, 1, 100));
                Assert.True(t.disconnect());
                Assert.True(t.write(buf, 0, 1) <= 0);
            }
        }
    }
}
