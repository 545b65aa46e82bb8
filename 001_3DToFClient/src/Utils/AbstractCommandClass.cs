/*
 * Base for command builders: a subclass turns a command byte and its argument bytes into a packet,
 * using the shared pack object.
 */
namespace Utils
{
    /// <summary>
    /// 命令类的抽象类，用组包对象生成命令包
    /// </summary>
    public abstract class AbstractCommandClass
    {
        protected AbstractPackClass pack;

        public abstract byte[] createCmdPack(byte cmd, byte[] args);
        public abstract byte[] createCmdPack(byte cmd, byte[] args, int pos, int len);
    }
}
