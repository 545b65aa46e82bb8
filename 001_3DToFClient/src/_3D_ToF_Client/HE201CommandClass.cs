/*
 * Builds command packets of the form: two fixed header bytes, a length byte, the command byte, the
 * arguments, then a 16-bit CRC. One shared instance is made in the static constructor and handed
 * out by getInstance. setPackObject must be called before createCmdPack, because both overloads
 * write into that pack object.
 */
using System;
using Utils;

namespace _3D_ToF_Client
{
    internal class HE201CommandClass : AbstractCommandClass
    {
        private static HE201CommandClass instance;

        public static byte PACK_HEAD1;

        public static byte PACK_HEAD2;

        static HE201CommandClass()
        {
            PACK_HEAD1 = 0xf5;
            PACK_HEAD2 = 0x0a;
            instance = new HE201CommandClass();
        }

        public static HE201CommandClass getInstance()
        {
            return instance;
        }

        public void setPackObject(AbstractPackClass obj)
        {
            pack = obj;
        }

        public override byte[] createCmdPack(byte cmd, byte[] args)
        {
            pack.insertU8(PACK_HEAD1);
            pack.insertU8(PACK_HEAD2);
            // Length counts the command byte, the arguments and the two CRC bytes, so 4 arguments
            // give 7.
            pack.insertU8((byte)(1 + args.Length + 2));
            pack.insertU8(cmd);
            pack.insertArray(args, args.Length);
            byte[] data = pack.getPacket();
            // The CRC covers the command and arguments only; the header and length byte are
            // skipped.
            UInt16 crc = pack.crc16Calc(data, 3, data.Length - 3);
            pack.Clear();
            pack.insertArray(data, data.Length);
            pack.insertU16(crc);
            return pack.getPacket();
        }

        /// <summary>
        /// Same layout, but only args_len bytes are taken from args, starting at pos.
        /// </summary>
        public override byte[] createCmdPack(byte cmd, byte[] args, int pos, int args_len)
        {
            pack.insertU8(PACK_HEAD1);
            pack.insertU8(PACK_HEAD2);
            pack.insertU8((byte)(1 + args_len + 2));
            pack.insertU8(cmd);
            pack.insertArray(args, pos, args_len);
            byte[] data = pack.getPacket();
            UInt16 crc = pack.crc16Calc(data, 3, data.Length - 3);
            pack.Clear();
            pack.insertArray(data, data.Length);
            pack.insertU16(crc);
            return pack.getPacket();
        }
    }
}
