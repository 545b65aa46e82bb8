/*
 * Turns a transport name into a new transport object. Names must match exactly, case included, and
 * the Ethernet transport still needs its server address set before connect.
 */
using Utils;

namespace _3D_ToF_Client
{
    /// <summary>
    /// 按名字创建传输对象："UART" 串口，"Ethernet" 网口；其他名字返回 null
    /// </summary>
    public class SimpleTransportFactoryClass
    {
        public AbstractTransportClass createTransportObject(string type)
        {
            if (type == "UART")
                return new UARTTransportClass(type);
            if (type == "Ethernet")
                return new EthernetTransportClass();
            return null;
        }
    }
}
