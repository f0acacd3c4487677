/* Stand-in for a serial port's modem lines on a pseudo-terminal, loaded with LD_PRELOAD.
 * Mono's SerialPort.Open sets DTR and RTS through TIOCMGET/TIOCMSET, which a pseudo-terminal
 * (the socat pair that reaches the sensor stand-in) refuses with ENOTTY. Where the kernel says
 * so, TIOCMGET answers that no line is set and TIOCMSET is taken; every other call passes. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET)) {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        result = 0;
    }
    return result;
}
