/*
 * Plain value structs grouping network settings and serial-port settings, the serial one using the
 * System.IO.Ports stop-bit and parity enums.
 */
using System.IO.Ports;

namespace Utils
{
    public struct ethernet_conf_t
    {
        public string ip;
        public int port;
        public string netmask;
        public string gateway;
    }

    public struct serial_port_conf_t
    {
        public string portName;
        public int baundRate;
        public StopBits stopBit;
        public Parity parity;
        public int dataBits;
    }
}
