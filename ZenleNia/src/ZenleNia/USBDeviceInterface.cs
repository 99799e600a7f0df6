/*
 * Exposes one static call that forwards to the native USB manager's eject routine.
 */
namespace ZenleNia
{
    public class USBDeviceInterface
    {
        public static void EjectUsbDevices()
        {
            ValvinixCommon.USBManager.ejectUSBDevices();
        }
    }
}
