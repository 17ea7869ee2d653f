/* Stand-in for the modem lines that socat's pty lacks: preloaded, ioctl TIOCMGET/TIOCMSET succeed. */
#define _GNU_SOURCE
#include <asm/ioctls.h>
#include <dlfcn.h>
#include <errno.h>

int ioctl(int fd, unsigned long request, int *argument)
{
    int (*real_ioctl)(int, unsigned long, int *) = dlsym(RTLD_NEXT, "ioctl");
    int result = real_ioctl(fd, request, argument);
    if (result < 0 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET) *argument = 0;
        return 0;
    }
    return result;
}
