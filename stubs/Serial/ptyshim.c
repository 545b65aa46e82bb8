/*
 * Part of the serial device stand-ins (stubs/Serial): an LD_PRELOAD library.
 * Linux pseudo-terminals refuse the modem-line ioctls (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC give
 * ENOTTY), and Mono's SerialPort.Open sets DTR through them, so it cannot open a stand-in's pty.
 * On a pty (/dev/pts/N) this makes those calls succeed; every other ioctl goes to libc unchanged.
 * Usage, from the repository: LD_PRELOAD=$PWD/build/libptyshim.so mono build/RALTERIX-3D160-Update.exe
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stdio.h>
#include <string.h>
#include <sys/ioctl.h>
#include <unistd.h>

static int is_pty(int fd)
{
    char link[64], path[256];
    snprintf(link, sizeof link, "/proc/self/fd/%d", fd);
    ssize_t n = readlink(link, path, sizeof path - 1);
    if (n < 0)
        return 0;
    path[n] = 0;
    return strncmp(path, "/dev/pts/", 9) == 0;
}

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, request);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real_ioctl(fd, request, arg);
    if (r < 0 && errno == ENOTTY && is_pty(fd) &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS | TIOCM_CTS | TIOCM_DSR | TIOCM_CD;
        return 0;
    }
    return r;
}
