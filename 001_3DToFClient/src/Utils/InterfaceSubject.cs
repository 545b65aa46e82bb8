/*
 * Observer contract: a subject registers observers with an event filter, pushes events carrying a
 * type, rid, device address and payload, and can switch notification on or off.
 */
namespace Utils
{
    public interface InterfaceObserver
    {
        void newEventHandler(ISubjectEventArgs e);
    }

    interface InterfaceSubject
    {
        void addObserver(InterfaceObserver observer, ISubjectEvent filt);
        void removeObserver(InterfaceObserver observer);
        void notifyObservers(ISubjectEvent e_type, int rid, byte dev_addr, object data);
        void setEnableNotify(bool enable);
    }
}
