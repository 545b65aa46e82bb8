using System;
using UpdateFW.Utils;
using Utils;
namespace UpdateFW
{
    /// <summary>
    /// Command set the update form drives. Callers test byte[] results only by Length and treat an
    /// empty array as failure, so a null return would throw there.
    /// </summary>
    abstract public class AbstractBootLoaderClass
    {
        abstract public Boolean bl_Go();
        abstract public bool Go();
        abstract public Boolean bl_Erase_Memory();

        /// <summary>
        /// UpdateFirmwareTool reconfigures this object and writes raw frames through it, then calls
        /// connect on the bootloader, so both must use the same transport.
        /// </summary>
        abstract public AbstractTransportClass getTransportObj();

        /// <summary>
        /// UpdateFirmwareTool passes a buffer longer than length; only the first length bytes belong
        /// to the frame at address. A false result makes UpdateFirmwareTool retry the frame.
        /// </summary>
        abstract public Boolean bl_Write_Memory(uint address, byte[] buffer, uint length);

        abstract public bool bl_Write_Memory_Spare(uint address, byte[] buffer, uint length);

        abstract public byte[] getID();
        abstract public bool connect();
        abstract public bool disconnect();

        /// <summary>
        /// 获取bootloader版本
        /// </summary>
        /// <returns></returns>
        abstract public byte[] getBLVersion();

        /// <summary>
        /// 将硬件跳转到bootloader
        /// </summary>
        /// <returns>0:succeed,other:failed</returns>
        abstract public bool jumpToBootLoader();

        /// <summary>
        /// UpdateFirmwareTool compares only element 0, against the XOR of the whole written image.
        /// </summary>
        abstract public byte[] bl_Get_App_CheckSum();

        /// <summary>
        /// 擦除flash指定区域
        /// </summary>
        /// <returns></returns>
        abstract public bool bl_Ext_Erase_Memory();
        /// <summary>
        /// 获取bootloader的引导标志各区的起始地址和长度
        /// </summary>
        /// <returns></returns>
        abstract public byte[] getBootArgs();
        /// <summary>
        /// 修改bootloader的引导标志
        /// </summary>
        /// <returns></returns>
        abstract public bool changeBootArgs();
        /// <summary>
        /// 设置软件复位标志
        /// </summary>
        /// <returns></returns>
        abstract public bool setResetFlag();


        /// <summary>
        /// 设置通道数
        /// </summary>
        /// <returns></returns>
        abstract public bool bl_SetChannels(byte channels);

        /// <summary>
        /// 获取通道数
        /// </summary>
        /// <returns></returns>
        abstract public byte[] bl_GetChannels();

        /// <summary>
        /// 激活License
        /// </summary>
        /// <returns></returns>
        abstract public byte[] bl_Update_License(byte[] License);
    }
}
