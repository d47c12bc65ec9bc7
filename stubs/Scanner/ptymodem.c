/* Part of the scanner stand-in: lets Mono 6.8's SerialPort open the pty that stands for the
 * scanner's serial line. Opening sets the DTR and RTS lines, and Linux answers the modem-line
 * ioctls on a pty with ENOTTY, which Mono 6.8 takes as a failure of Open. Loaded with LD_PRELOAD
 * (see README), this answers them as a line whose modem signals are all off. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list args;
    va_start(args, request);
    void *arg = va_arg(args, void *);
    va_end(args);
    if (!real) real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int result = real(fd, request, arg);
    if (result == -1 && errno == ENOTTY && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET) *(int *)arg = 0;
        result = 0;
    }
    return result;
}
