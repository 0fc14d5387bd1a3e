/*
 * STAND-IN helper for the Railuino device stand-in (railuino.sh): an LD_PRELOAD library.
 * Mono 6.8's SerialPort.Open() sets DTR and RTS through the modem-line ioctls, which a
 * pseudo-terminal does not have (ENOTTY), and then fails. Where the real call fails with
 * ENOTTY, these four ioctls succeed here instead; TIOCMGET then reports no lines.
 * Build: gcc -shared -fPIC -o stubs/ptyioctl.so stubs/ptyioctl.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>

int ioctl( int inFd, unsigned long inRequest, ... )
{
    static int ( *_real )( int, unsigned long, void * ) = 0;
    va_list _args;
    void *_arg;
    int _result;

    va_start( _args, inRequest );
    _arg = va_arg( _args, void * );
    va_end( _args );

    if ( _real == 0 )
    {
        _real = ( int ( * )( int, unsigned long, void * ) ) dlsym( RTLD_NEXT, "ioctl" );
    }
    _result = _real( inFd, inRequest, _arg );
    if ( _result < 0 && errno == ENOTTY
            && ( inRequest == TIOCMGET || inRequest == TIOCMBIS || inRequest == TIOCMBIC || inRequest == TIOCMSET ) )
    {
        if ( inRequest == TIOCMGET )
        {
            *(int *) _arg = 0;
        }
        errno = 0;
        _result = 0;
    }
    return _result;
}
