/* Stand-in for the modem-control lines (DTR, RTS, CTS, ...) of a serial port, for the instrument stand-in's
 * pseudo-terminal. Mono's System.IO.Ports.SerialPort sets DTR when it opens a port (ioctl TIOCMGET/TIOCMBIS);
 * a Linux pseudo-terminal has no such lines and refuses with ENOTTY, so the open fails. Loaded into the process
 * that opens the port (LD_PRELOAD=out/libxfeserial.so), this keeps the lines per file descriptor where the
 * device has none, and leaves every other ioctl to the C library. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

static int lines[4096];

int ioctl(int fd, unsigned long req, ...)
{
    static int (*real)(int, unsigned long, ...);
    va_list ap;
    va_start(ap, req);
    void *arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    int r = real(fd, req, arg);
    if (r == -1 && errno == ENOTTY && fd >= 0 && fd < 4096 && arg)
    {
        int *p = (int *)arg;
        switch (req)
        {
        case TIOCMGET: *p = lines[fd]; return 0;
        case TIOCMSET: lines[fd] = *p; return 0;
        case TIOCMBIS: lines[fd] |= *p; return 0;
        case TIOCMBIC: lines[fd] &= ~*p; return 0;
        }
    }
    return r;
}
