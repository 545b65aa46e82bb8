extern alias updater;
using System;
using System.IO;
using System.Linq;
using updater::UpdateFW;
using updater::UpdateFW.Utils;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The updater's .hyp reader (FirmwareFileClass) and UpdateFirmwareTool.checkSum.
    /// </summary>
    public class UpdaterTests
    {
        [Fact]
        public void Hyp_GoodFileIsRead_TruncatedIsRefused()
        {
            string hyp = BootloaderStandIn.MakeHyp(256, 20);
            FirmwareFileClass obj = new FirmwareFileClass();
            Assert.True(obj.readFile(hyp));
            FirmwareFileStruct f = obj.getFirmwareFile();
            Assert.Equal(256u, f.fileHeader.frameSize);
            Assert.Equal(20u, f.fileHeader.frameCount);
            // bulidTime holds a DateTime.ToBinary value; the file was just made, so it must lie
            // within 10 minutes of now.
            Assert.True(Math.Abs((DateTime.Now - DateTime.FromBinary(f.fileHeader.bulidTime)).TotalMinutes) < 10);
            byte[] b = File.ReadAllBytes(hyp);
            // 256 times 20 gives 5120 bytes per image: app1 starts right after HEADER_SIZE and
            // app2 5120 bytes later.
            Assert.Equal(new ArraySegment<byte>(b, FirmwareFileClass.HEADER_SIZE, 5120).ToArray(), f.app1Buff);
            Assert.Equal(new ArraySegment<byte>(b, FirmwareFileClass.HEADER_SIZE + 5120, 5120).ToArray(), f.app2Buff);
            File.WriteAllBytes(hyp, new ArraySegment<byte>(b, 0, b.Length - 1).ToArray());
            Assert.False(obj.readFile(hyp));
        }

        [Fact]
        public void Hyp_CorruptedFileIsRefused_PreviousFileKept()
        {
            string hyp = BootloaderStandIn.MakeHyp(256, 20);
            FirmwareFileClass obj = new FirmwareFileClass();
            Assert.True(obj.readFile(hyp));
            FirmwareFileStruct good = obj.getFirmwareFile();
            byte[] b = File.ReadAllBytes(hyp);
            // Flips the low bit of the byte 100 from the end, leaving the length unchanged.
            b[b.Length - 100] ^= 0x01;
            File.WriteAllBytes(hyp, b);
            Assert.False(obj.readFile(hyp));
            // Same instance, not merely equal contents.
            Assert.Same(good, obj.getFirmwareFile());
        }

        [Fact]
        public void CheckSum_ChainsOverPieces()
        {
            // The comment's example: 0x12 and 0x34 from 0 give 0x26, in one call or two.
            byte[] b = { 0x12, 0x34 };
            // 0x26 is 0x12 XOR 0x34, not their sum 0x46.
            Assert.Equal(0x26, UpdateFirmwareTool.checkSum(0, b, 0, 2));
            Assert.Equal(0x26, UpdateFirmwareTool.checkSum(UpdateFirmwareTool.checkSum(0, b, 0, 1), b, 1, 1));
            // A zero length returns the seed unchanged.
            Assert.Equal(0x12, UpdateFirmwareTool.checkSum(0x12, b, 0, 0));
        }
    }
}
