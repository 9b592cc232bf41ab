/*
 * Stand-in for the modem lines of a real serial port. The serial devices here are socat
 * pseudo-terminals, and a pseudo-terminal has no modem lines: Mono's SerialPort.Open asks for
 * them (TIOCMGET/TIOCMSET) and fails with ENOTTY. Loaded with LD_PRELOAD, this answers those
 * requests on a pseudo-terminal as a port with no lines raised; every other call is left alone.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    int rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return rc;
}
