/*
 * Maps the exact type name "3D ToF" to an HE201DeviceClass; any other name, including one that
 * differs only in case, gives null.
 */
using _3D_ToF_Client;

namespace Utils
{
    /// <summary>
    /// 按设备类型名创建设备对象
    /// </summary>
    public class SimpleDeviceFactoryClass
    {
        public static AbstractDeviceClass createDeviceObject(string dev_type)
        {
            if (dev_type == "3D ToF")
                return new HE201DeviceClass(dev_type);
            return null;
        }
    }
}
