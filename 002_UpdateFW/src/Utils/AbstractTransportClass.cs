namespace UpdateFW.Utils
{
    /// <summary>
    /// 通讯接口的抽象类
    /// </summary>
    abstract public class AbstractTransportClass
    {

        /// <summary>
        /// 建立连接
        /// </summary>
        /// <returns></returns>
        abstract public bool connect();
        /// <summary>
        /// 断开连接
        /// </summary>
        /// <returns></returns>
        abstract public bool disconnect();
        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        abstract public int write(byte[] buffer, int offset, int length);
        /// <summary>
        /// 接收数据（阻塞）
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        abstract public int read(byte[] buffer, int offset, int length);

        /// <summary>
        /// 接收数据(带超时)
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        /// <param name="length"></param>
        /// <param name="timeOut"></param>
        /// <returns></returns>
        abstract public int read(byte[] buffer, int offset, int length, int timeOut);

        /// <summary>
        /// Takes an untyped object; every caller shown passes a serial_port_conf_t. Form1 calls it
        /// before connect to switch between the application and bootloader settings kept in
        /// SharedObjects.
        /// </summary>
        abstract public int setTransportPara(object para);
    }
}
