/* Stand-in part: lets Mono's SerialPort open a socat pty.
   Mono sets RTS/DTR with the modem-line ioctls, which a pty refuses with ENOTTY;
   this LD_PRELOAD library answers those four requests with success when the real call fails.
   A pty also drops the parity bit that tcsetattr sets (8E2 on the monitor port), and glibc
   then reports EINVAL; where parity is all that reads back otherwise, tcsetattr succeeds. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, ...);
    va_list ap;
    void *arg;
    int rc;

    if (!real_ioctl)
        real_ioctl = (int (*)(int, unsigned long, ...))dlsym(RTLD_NEXT, "ioctl");
    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);
    rc = real_ioctl(fd, request, arg);
    if (rc == -1 && errno == ENOTTY &&
        (request == TIOCMBIS || request == TIOCMBIC || request == TIOCMSET || request == TIOCMGET))
    {
        if (request == TIOCMGET && arg)
            *(int *)arg = 0;
        errno = 0;
        return 0;
    }
    return rc;
}

int tcsetattr(int fd, int optional_actions, const struct termios *termios_p)
{
    static int (*real_tcsetattr)(int, int, const struct termios *);
    struct termios now;
    int rc;

    if (!real_tcsetattr)
        real_tcsetattr = (int (*)(int, int, const struct termios *))dlsym(RTLD_NEXT, "tcsetattr");
    rc = real_tcsetattr(fd, optional_actions, termios_p);
    if (rc == -1 && errno == EINVAL && tcgetattr(fd, &now) == 0 &&
        (now.c_cflag | PARENB | PARODD) == (termios_p->c_cflag | PARENB | PARODD))
    {
        errno = 0;
        return 0;
    }
    return rc;
}
