/* Stand-in helper for the simulated command station (not part of any real device).
 * LD_PRELOAD library: lets the program's serial-port code open a pseudo-terminal.
 * A pty refuses the modem-line ioctls (TIOCMGET/TIOCMSET/TIOCMBIS/TIOCMBIC) with
 * ENOTTY; this wrapper calls the real ioctl and, in exactly that case, reports
 * success instead (TIOCMGET then says DTR and RTS are set).
 * Build: gcc -shared -fPIC -O2 -o stubs/ptyshim.so stubs/ptyshim.c -ldl */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

typedef int (*ioctl_fn)(int, unsigned long, ...);

int ioctl(int fd, unsigned long req, ...)
{
    static ioctl_fn real;
    va_list ap;
    void *arg;
    int r, saved;

    va_start(ap, req);
    arg = va_arg(ap, void *);
    va_end(ap);
    if (!real)
        real = (ioctl_fn)dlsym(RTLD_NEXT, "ioctl");
    if (!real) {
        errno = ENOSYS;
        return -1;
    }
    saved = errno;
    r = real(fd, req, arg);
    if (r == -1 && errno == ENOTTY &&
        (req == TIOCMGET || req == TIOCMSET || req == TIOCMBIS || req == TIOCMBIC)) {
        if (req == TIOCMGET && arg)
            *(int *)arg = TIOCM_DTR | TIOCM_RTS;
        errno = saved;
        return 0;
    }
    return r;
}
