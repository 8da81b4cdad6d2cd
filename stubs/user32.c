/*
 * Stand-in for the two calls that src/Form1.cs makes to Windows' user32.dll (Mono loads it as
 * libuser32.so): registering for and unregistering from device-change notifications. It keeps no
 * list and sends no message; WM_DEVICECHANGE reaches the form only where a caller passes it to
 * the form's WndProc.
 */
#include <stdint.h>

void *RegisterDeviceNotification(void *recipient, void *notificationFilter, uint32_t flags)
{
    static intptr_t count;
    (void)recipient; (void)notificationFilter; (void)flags;
    return (void *)++count;
}

int32_t UnregisterDeviceNotification(void *handle)
{
    (void)handle;
    return 1;
}
