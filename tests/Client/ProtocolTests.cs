/*
 * Checks three protocol pieces, each built fresh in its own test so nothing is shared between
 * them. HE201CommandClass frames commands through a Pack that holds a CRCClass, and every frame
 * must be built from scratch. Unpack is fed a whole answer frame, verifies it, and is then read
 * field by field. RingBufferManager is driven across its wrap point to show that ReadBuffer only
 * peeks while Clear consumes.
 */
using _3D_ToF_Client;

namespace Tests.Client
{
    /// <summary>
    /// 协议层的规则：命令包组包与 CRC、应答包校验、接收环形缓冲区
    /// </summary>
    public class ProtocolTests
    {
        [Fact]
        public void CommandPackIsFramedWithCcittFalseCrcAndEachPackStartsAfresh()
        {
            // The Pack must get its CRC object before the command class uses it, so the wiring
            // order here matters.
            Pack pack = new Pack(1024);
            pack.setCRCObj(new CRCClass());
            HE201CommandClass cmd = new HE201CommandClass();
            cmd.setPackObject(pack);
            // GotoBootLoader: the same bytes as the updater's COMMAND_APP_ENTER_BL
            Assert.Equal(new byte[] { 0xf5, 0x0a, 0x07, 0xb4, 0xff, 0xf1, 0xf2, 0xf3, 0x2a, 0x83 },
                cmd.createCmdPack(0xb4, new byte[] { 0xff, 0xf1, 0xf2, 0xf3 }));
            // GetDevAddr right after it carries nothing of the first frame
            Assert.Equal(new byte[] { 0xf5, 0x0a, 0x05, 0xba, 0xff, 0x02, 0x1f, 0xd6 },
                cmd.createCmdPack(0xba, new byte[] { 0x00, 0xff, 0x02 }, 1, 2));
        }

        [Fact]
        public void UnpackAcceptsAGoodAnswerAndRefusesAWrongCrc()
        {
            byte[] frame = { 0xf5, 0x5f, 0x07, 0x00, 0x00, 0xba, 0x00, 0x5a, 0x3d, 0x5f, 0xf5 };
            Unpack unpack = new Unpack();
            unpack.setCRCObject(new CRCClass());
            unpack.setData(frame, frame.Length);
            Assert.True(unpack.verifyPacket());
            // getArray(2) steps over the first two bytes; the next two bytes read as 7 through
            // getU16.
            unpack.getArray(2);
            Assert.Equal(7, unpack.getU16());
            Assert.Equal(0, unpack.getU8());
            Assert.Equal(0xba, unpack.getU8());
            Assert.Equal(new byte[] { 0x00 }, unpack.getArray(1));

            // Flipping one bit in the body, with the same length, must make the CRC check fail.
            frame[7] ^= 0x01;
            unpack.setData(frame, frame.Length);
            Assert.False(unpack.verifyPacket());
        }

        [Fact]
        public void RingBufferReadPeeksAndClearConsumesAcrossTheWrap()
        {
            // Capacity 4. Writing 1,2,3 and clearing 2 leaves 3 at index 2. Writing 4,5 (offset 1,
            // count 2 of the source) wraps them to indexes 3 and 0.
            RingBufferManager fifo = new RingBufferManager(4);
            byte[] dst = new byte[4];
            fifo.WriteBuffer(new byte[] { 1, 2, 3 }, 0, 3);
            fifo.Clear(2);
            fifo.WriteBuffer(new byte[] { 9, 4, 5, 9 }, 1, 2);
            // Both reads peek the same three bytes 3,4,5, at dst offsets 0 and 1, which gives
            // 3,3,4,5; neither read consumes anything.
            fifo.ReadBuffer(dst, 0, 3);
            fifo.ReadBuffer(dst, 1, 3);
            Assert.Equal(new byte[] { 3, 3, 4, 5 }, dst);
            fifo.Clear(1);
            Assert.Equal(2, fifo.GetDataCount());
            // After Clear(1) only 4,5 remain, so asking for three bytes must throw rather than
            // return stale data.
            Assert.ThrowsAny<Exception>(() => fifo.ReadBuffer(dst, 0, 3));
        }
    }
}
