/*
 * Base for devices that are put together from outside: a caller creates the device with a type
 * string, then hands it a transport, a command builder and an unpacker through the set methods.
 * Connecting, disconnecting and reading the firmware version are left to subclasses. The device ID
 * and the connection flag are state that subclasses share through the protected fields.
 */
namespace Utils
{
    /// <summary>
    /// 设备的抽象类：传输对象、命令对象和解包对象由外部设置
    /// </summary>
    public abstract class AbstractDeviceClass
    {
        /// <summary>
        /// 固件版本
        /// </summary>
        public struct version_t
        {
            public string year;
            public string month;
            public string day;
            public string major;
            public string minor;
            public string rev;
        }

        protected AbstractTransportClass transportObj;
        protected AbstractCommandClass cmdObj;
        protected Unpack unpackObj;
        protected string deviceId;
        protected version_t device_ver;
        /// <summary>
        /// Starts false, and nothing in this class writes it.
        /// </summary>
        protected bool bConnect = false;
        private string deviceType;

        public AbstractDeviceClass(string dev_type)
        {
            deviceType = dev_type;
        }

        public void setTransportObj(AbstractTransportClass obj)
        {
            transportObj = obj;
        }

        public void setCommandObject(AbstractCommandClass obj)
        {
            cmdObj = obj;
        }

        public void setUnpackObj(Unpack obj)
        {
            unpackObj = obj;
        }

        /// <summary>
        /// 传输对象的类名，未设置时为空
        /// </summary>
        public string getTransportType()
        {
            // Gives the runtime class name, for example EthernetTransportClass, or an empty string
            // before setTransportObj has been called.
            return transportObj == null ? "" : transportObj.GetType().Name;
        }

        public string getDeviceType()
        {
            return deviceType;
        }

        public abstract bool connect();
        public abstract void disconnect();
        public abstract bool getDeviceVersion(ref version_t v);

        /// <summary>
        /// The base versions only store and return the field and always report success, so
        /// getDeviceID gives null until an ID has been set.
        /// </summary>
        public virtual bool setDeviceID(string devID)
        {
            deviceId = devID;
            return true;
        }

        public virtual bool getDeviceID(out string devID)
        {
            devID = deviceId;
            return true;
        }
    }
}
