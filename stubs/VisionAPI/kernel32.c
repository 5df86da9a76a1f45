/* Stand-in for the Windows loader calls (kernel32) that Eldalix.VisionAPI's NativeMethods makes.
   Windows is not here: LoadLibrary loads the stand-in library of that name (libNAME.so) from this
   library's own folder (the program's); GetProcAddress maps an MSVC-decorated name to the C
   function it names (between the leading '?' and the first '@'). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdio.h>
#include <string.h>
#include <sys/syscall.h>
#include <unistd.h>

void *LoadLibrary(const char *name)
{
    Dl_info self;
    char folder[1024], path[1280];
    dladdr((void *)LoadLibrary, &self);
    snprintf(folder, sizeof folder, "%s", self.dli_fname);
    snprintf(path, sizeof path, "%s/lib%s.so", dirname(folder), name);
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    char symbol[256];
    if (name[0] == '?')
        name++;
    snprintf(symbol, sizeof symbol, "%.*s", (int)strcspn(name, "@"), name);
    return dlsym(module, symbol);
}

int FreeLibrary(void *module)
{
    return dlclose(module) == 0;
}

int GetCurrentThreadId(void)
{
    return (int)syscall(SYS_gettid);
}
