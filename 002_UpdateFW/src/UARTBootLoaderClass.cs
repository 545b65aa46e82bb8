/*
 * Implements the serial bootloader protocol on top of an injected transport, as the update tool's
 * concrete AbstractBootLoaderClass. Every public operation goes through three private steps:
 * sendCommand sends the command pair and waits for the ACK, sendArgs adds an XOR byte to the
 * parameters, and readCommand reads a length-prefixed reply. All three read single bytes through
 * waitByte. connect must sync successfully before any command, because it also opens the port.
 */
using System;
using Utils;

namespace UpdateFW
{
    /// <summary>
    /// 串口 bootloader。协议（以下由本项目定义；BL_ACK、BL_NACK、EXEC_SUCCEED、EXEC_FAIL 用升级窗口 UpdateFirmwareTool 的常量）：
    /// <code>
    /// 同步：   主机发 0x7F，设备在 bootloader 中回 BL_ACK（可重复）；应用程序不回。
    /// 命令：   主机发 [cmd, cmd^0xFF]，设备回 BL_ACK，不认识或不能执行回 BL_NACK。
    /// 参数：   (有参数的命令) ACK 后主机发 参数 + 参数各字节的异或，设备回 BL_ACK / BL_NACK。
    /// 返回数据：(读命令) ACK 后设备发 [N, data[N], data 各字节的异或]。
    /// 执行结果：(擦除、写、改引导标志、Go) 最后设备发 EXEC_SUCCEED / EXEC_FAIL。
    ///
    /// cmd   名称                    参数                                返回
    /// 0x01  CMD_GET_VERSION         -                                   N=6: yy mm dd 主 次 修订
    /// 0x02  CMD_GET_ID              -                                   N>=1: 设备ID
    /// 0x21  CMD_GO                  -                                   EXEC_*，然后运行引导标志所指区域的程序
    /// 0x31  CMD_WRITE               addr u32, len u16, data[len] (小端)  EXEC_*；addr 是未被引导的区域内的偏移
    /// 0x44  CMD_EXT_ERASE           -                                   EXEC_*；擦除未被引导的区域，校验和清零
    /// 0x50  CMD_GET_BOOT_ARGS       -                                   N=17: 引导标志(0xB1区域1/0xB2区域2),
    ///                                                                   区域1起始 u32, 长度 u32, 区域2起始 u32, 长度 u32
    /// 0x51  CMD_CHANGE_BOOT_ARGS    -                                   EXEC_*；引导标志改为另一个区域
    /// 0x52  CMD_GET_APP_CHECKSUM    -                                   N=1: 擦除后写入的所有字节的异或
    /// </code>
    /// 写命令的参数为 len+7 字节（地址4 + 长度2 + 异或1），即升级窗口 writeBuf 的 frameSize+7。
    /// 应答超时 500ms，擦除 10s，写 1s。
    /// </summary>
    public class UARTBootLoaderClass : AbstractBootLoaderClass
    {
        public const byte BL_SYNC = 0x7F;
        public const byte CMD_GET_VERSION = 0x01;
        public const byte CMD_GET_ID = 0x02;
        public const byte CMD_GO = 0x21;
        public const byte CMD_WRITE = 0x31;
        public const byte CMD_EXT_ERASE = 0x44;
        public const byte CMD_GET_BOOT_ARGS = 0x50;
        public const byte CMD_CHANGE_BOOT_ARGS = 0x51;
        public const byte CMD_GET_APP_CHECKSUM = 0x52;
        public const int TIMEOUT = 500;
        public const int ERASE_TIMEOUT = 10000;
        public const int WRITE_TIMEOUT = 1000;

        private AbstractTransportClass transportObj;

        public UARTBootLoaderClass(AbstractTransportClass transport)
        {
            transportObj = transport;
        }

        public override AbstractTransportClass getTransportObj()
        {
            return transportObj;
        }

        /// <summary>
        /// 打开串口并同步；设备不在 bootloader 中则关闭串口返回 false
        /// </summary>
        public override bool connect()
        {
            if (!transportObj.connect())
                return false;
            transportObj.write(new byte[] { BL_SYNC }, 0, 1);
            // A timeout, or any byte other than BL_ACK, counts as "not in the bootloader", for
            // example when the application is running and stays silent.
            if (waitByte(UpdateFirmwareTool.BL_ACK, TIMEOUT))
                return true;
            // The port is closed again, so a failed sync leaves it as it was before the call.
            transportObj.disconnect();
            return false;
        }

        public override bool disconnect()
        {
            return transportObj.disconnect();
        }

        public override byte[] getBLVersion()
        {
            byte[] ver = readCommand(CMD_GET_VERSION);
            // A reply shorter than the six version bytes becomes an empty array, the same result
            // readCommand gives for a failed read. Callers therefore check only for Length == 0.
            return ver.Length >= 6 ? ver : new byte[0];
        }

        public override byte[] getID()
        {
            return readCommand(CMD_GET_ID);
        }

        public override byte[] getBootArgs()
        {
            return readCommand(CMD_GET_BOOT_ARGS);
        }

        public override byte[] bl_Get_App_CheckSum()
        {
            return readCommand(CMD_GET_APP_CHECKSUM);
        }

        public override bool Go()
        {
            // True only if both the ACK and EXEC_SUCCEED arrive, each within 500 ms.
            return sendCommand(CMD_GO) && waitByte(UpdateFirmwareTool.EXEC_SUCCEED, TIMEOUT);
        }

        public override bool bl_Ext_Erase_Memory()
        {
            // The ACK still uses the 500 ms TIMEOUT, but the result byte may take up to
            // ERASE_TIMEOUT (10 s).
            return sendCommand(CMD_EXT_ERASE) && waitByte(UpdateFirmwareTool.EXEC_SUCCEED, ERASE_TIMEOUT);
        }

        public override bool changeBootArgs()
        {
            return sendCommand(CMD_CHANGE_BOOT_ARGS) && waitByte(UpdateFirmwareTool.EXEC_SUCCEED, TIMEOUT);
        }

        public override bool bl_Write_Memory(uint address, byte[] buffer, uint length)
        {
            if (!sendCommand(CMD_WRITE))
                return false;
            // Example: address 0x100 with 256 bytes gives 00 01 00 00 | 00 01 | data, which is 262
            // bytes. sendArgs then appends one XOR byte.
            byte[] args = new byte[length + 6];
            // BitConverter writes in the machine's byte order. The protocol's little-endian layout
            // therefore holds on little-endian hosts.
            BitConverter.GetBytes(address).CopyTo(args, 0);
            BitConverter.GetBytes((ushort)length).CopyTo(args, 4);
            // buffer must hold at least length bytes from index 0, or Array.Copy throws. That
            // would happen after the device has already ACKed CMD_WRITE.
            Array.Copy(buffer, 0, args, 6, length);
            return sendArgs(args) && waitByte(UpdateFirmwareTool.EXEC_SUCCEED, WRITE_TIMEOUT);
        }

        public override bool bl_Go()
        {
            return Go();
        }

        public override bool bl_Erase_Memory()
        {
            return bl_Ext_Erase_Memory();
        }

        // 以下命令本工具不用，协议中没有定义：返回失败
        public override bool bl_Write_Memory_Spare(uint address, byte[] buffer, uint length)
        {
            return false;
        }

        public override bool jumpToBootLoader()
        {
            return false;
        }

        public override bool setResetFlag()
        {
            return false;
        }

        public override bool bl_SetChannels(byte channels)
        {
            return false;
        }

        public override byte[] bl_GetChannels()
        {
            return new byte[0];
        }

        public override byte[] bl_Update_License(byte[] License)
        {
            return new byte[0];
        }

        /// <summary>
        /// 发送 [cmd, cmd^0xFF]，等待 BL_ACK
        /// </summary>
        private bool sendCommand(byte cmd)
        {
            // Stale input, such as a late answer to an earlier timed-out request, is dropped here.
            // The next byte waitByte reads then belongs to this command.
            transportObj.clearInFIFO();
            // Example: CMD_WRITE 0x31 is sent as 31 CE. A short write fails without waiting for an
            // ACK.
            if (transportObj.write(new byte[] { cmd, (byte)(cmd ^ 0xFF) }, 0, 2) != 2)
                return false;
            return waitByte(UpdateFirmwareTool.BL_ACK, TIMEOUT);
        }

        /// <summary>
        /// 发送 参数 + 异或，等待 BL_ACK
        /// </summary>
        private bool sendArgs(byte[] args)
        {
            byte[] buf = new byte[args.Length + 1];
            args.CopyTo(buf, 0);
            // The XOR is taken over all parameter bytes, starting from 0.
            buf[args.Length] = UpdateFirmwareTool.checkSum(0, args, 0, (ushort)args.Length);
            if (transportObj.write(buf, 0, buf.Length) != buf.Length)
                return false;
            return waitByte(UpdateFirmwareTool.BL_ACK, TIMEOUT);
        }

        /// <summary>
        /// 读命令：ACK 后读 [N, data[N], xor]，失败返回空数组
        /// </summary>
        private byte[] readCommand(byte cmd)
        {
            if (!sendCommand(cmd))
                return new byte[0];
            byte[] n = new byte[1];
            // N is the first reply byte. A missing byte within TIMEOUT yields an empty array.
            if (transportObj.read(n, 0, 1, TIMEOUT) != 1)
                return new byte[0];
            // The buffer holds N data bytes plus the trailing XOR byte. For CMD_GET_VERSION, N = 6
            // and 7 bytes are read. With N = 0 the result is empty, the same as a failure.
            byte[] data = new byte[n[0] + 1];
            if (transportObj.read(data, 0, data.Length, TIMEOUT) != data.Length)
                return new byte[0];
            // Because the last byte is the XOR of the data, the XOR over all N+1 bytes is 0 when
            // the reply is intact.
            if (UpdateFirmwareTool.checkSum(0, data, 0, (ushort)data.Length) != 0)
                return new byte[0];
            // Drops the XOR byte, leaving only the N data bytes.
            Array.Resize(ref data, n[0]);
            return data;
        }

        private bool waitByte(int expected, int timeOut)
        {
            byte[] b = new byte[1];
            // The byte is consumed whether or not it matches. BL_NACK, EXEC_FAIL or a timeout all
            // give false, with no way to tell them apart.
            return transportObj.read(b, 0, 1, timeOut) == 1 && b[0] == expected;
        }
    }
}
