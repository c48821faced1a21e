/* Stand-in for SndPlaySync in aygshell.dll, the phone's sound player. The build makes it into
   libaygshell.so beside the program, where Mono finds it for "aygshell.dll". It plays nothing:
   it writes the path it was given and the size of that file to standard output. The path
   arrives as the program wrote it (\Windows\out.mp3), so backslashes are read as slashes. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/stat.h>

intptr_t SndPlaySync(const char *path, unsigned int flags)
{
    char local[4096];
    struct stat info;
    size_t i;

    strncpy(local, path, sizeof local - 1);
    local[sizeof local - 1] = '\0';
    for (i = 0; local[i] != '\0'; i++)
        if (local[i] == '\\')
            local[i] = '/';
    if (stat(local, &info) != 0) {
        printf("SndPlaySync %s: no such file\n", path);
        fflush(stdout);
        return 1;
    }
    printf("SndPlaySync %s: %ld bytes\n", path, (long) info.st_size);
    fflush(stdout);
    return 0;
}
