/*
 * Event kinds and payloads for observer notification. Each observer is paired with a bit mask of
 * the events it wants. The args carry the event kind plus data, RID, device address and device ID.
 */
using System;

namespace Utils
{
    /// <summary>
    /// 设备通知事件，按位组合作为观察者的过滤条件
    /// </summary>
    [Flags]
    public enum ISubjectEvent
    {
        ISubject_Event_DevConnect = 0x01,//设备连接
        ISubject_Event_DevDisconnect = 0x02,//设备断开
        ISubject_Event_DataRecvd = 0x04,//收到数据
        /// <summary>
        /// Has the same value as ISubject_Event_Full_Mask: both combine all three bits into 0x07.
        /// </summary>
        E_NOTIFY_CAMERA_CHANGED = ISubject_Event_DevConnect | ISubject_Event_DevDisconnect | ISubject_Event_DataRecvd,//相机连接、断开及数据
        ISubject_Event_Full_Mask = ISubject_Event_DevConnect | ISubject_Event_DevDisconnect | ISubject_Event_DataRecvd,//全部事件
    }

    /// <summary>
    /// 通知给观察者的事件参数
    /// </summary>
    public struct ISubjectEventArgs
    {
        public ISubjectEvent e_type;
        public object data;
        public int RID;
        public byte dev_addr;
        public string device_id;
    }

    /// <summary>
    /// 观察者及其过滤事件
    /// </summary>
    public struct IObserver_t
    {
        public InterfaceObserver observer;
        public ISubjectEvent filt;
    }
}
