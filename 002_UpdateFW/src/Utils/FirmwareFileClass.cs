/*
 * Parses a .hyp firmware file into a header and two images of equal size, and keeps the last
 * successful parse for getFirmwareFile. readFile checks the magic, the frame size and count, the
 * exact length and a CRC-32 that skips its own four bytes. crc32 is public and resumable, so a
 * file writer can produce the same checksum.
 */
using System;
using System.IO;

namespace UpdateFW.Utils
{
    /// <summary>
    /// 升级文件 .hyp 的格式（小端；此格式由本项目定义）：
    /// <code>
    /// 偏移  长度  内容
    ///  0     4    "HYP1"
    ///  4     4    frameSize  每帧字节数，1..65535（uint）
    ///  8     4    frameCount 帧数，至少 1（uint）
    /// 12     8    bulidTime  编译时间，DateTime.ToBinary()（long）
    /// 20     4    crc32      CRC-32（IEEE，poly 0xEDB88320，init/xorout 0xFFFFFFFF）, 计算范围为
    ///                        偏移 0..19 再接偏移 24 到文件尾
    /// 24     n    app1       链接到区域1的固件，n = frameCount * frameSize
    /// 24+n   n    app2       链接到区域2的固件
    /// </code>
    /// 文件长度必须正好是 24 + 2n，且 crc32 一致，否则 readFile 返回 false。
    /// </summary>
    public class FirmwareFileClass
    {
        public const string MAGIC = "HYP1";
        public const int HEADER_SIZE = 24;
        public const int CRC_POS = 20;

        private FirmwareFileStruct firmwareFile = null;

        /// <summary>
        /// 解析升级文件；失败返回 false，之前解析的文件不变
        /// </summary>
        public bool readFile(string path)
        {
            try
            {
                byte[] b = File.ReadAllBytes(path);
                // Files shorter than the header, or without the magic, are refused before any
                // field is read.
                if (b.Length < HEADER_SIZE || System.Text.Encoding.ASCII.GetString(b, 0, 4) != MAGIC)
                    return false;
                FirmwareFileStruct f = new FirmwareFileStruct();
                f.fileHeader.frameSize = BitConverter.ToUInt32(b, 4);
                f.fileHeader.frameCount = BitConverter.ToUInt32(b, 8);
                f.fileHeader.bulidTime = BitConverter.ToInt64(b, 12);
                // This is computed in long, so the uint product cannot wrap; even 65535 ×
                // 4294967295 fits. For example, frameSize 1024 and frameCount 200 give n = 204800
                // and a required length of 24 + 409600 = 409624.
                long n = (long)f.fileHeader.frameSize * f.fileHeader.frameCount;
                if (f.fileHeader.frameSize == 0 || f.fileHeader.frameSize > 65535 || f.fileHeader.frameCount == 0
                    || b.Length != HEADER_SIZE + 2 * n)
                    return false;
                // The two calls chain: first bytes 0..19, then everything from 24, so the stored
                // CRC at 20..23 is left out of its own check.
                uint crc = crc32(crc32(0, b, 0, CRC_POS), b, HEADER_SIZE, b.Length - HEADER_SIZE);
                if (crc != BitConverter.ToUInt32(b, CRC_POS))
                    return false;
                f.app1Buff = new byte[n];
                f.app2Buff = new byte[n];
                Array.Copy(b, HEADER_SIZE, f.app1Buff, 0, n);
                // app2 starts right after app1, at offset 24 + n.
                Array.Copy(b, HEADER_SIZE + n, f.app2Buff, 0, n);
                firmwareFile = f;
                return true;
            }
            catch (Exception)
            {
                // Any exception while reading or parsing, such as a missing file or denied access,
                // becomes false.
                return false;
            }
        }

        /// <summary>
        /// 最近一次解析成功的文件
        /// </summary>
        public FirmwareFileStruct getFirmwareFile()
        {
            return firmwareFile;
        }

        /// <summary>
        /// CRC-32，可分段接着算：crc32(crc32(0, a...), b...)
        /// </summary>
        public static uint crc32(uint crc, byte[] b, int pos, int len)
        {
            // Inverting on entry and on exit undoes and redoes the standard init and final xor, so
            // a returned value can be fed back in. crc32(crc32(0, a), b) then equals one pass over
            // a followed by b.
            crc = ~crc;
            for (int i = pos; i < pos + len; i++)
            {
                crc ^= b[i];
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }

    public struct FirmwareFileHeader
    {
        public uint frameSize;
        public uint frameCount;
        public long bulidTime;
    }

    /// <summary>
    /// 解析后的升级文件；app1Buff/app2Buff 各 frameCount*frameSize 字节
    /// </summary>
    public class FirmwareFileStruct
    {
        public FirmwareFileHeader fileHeader;
        public byte[] app1Buff;
        public byte[] app2Buff;
    }
}
