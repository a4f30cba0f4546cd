/* Stand-in for the kernel32 and user32 calls of ResourceHelper (LoadLibrary, LoadString, FreeLibrary)
   where Windows is not. A module is a text file of lines "ID text"; its handle is its path, with
   backslashes read as slashes. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

void *LoadLibrary(const char *name)
{
    char *path = strdup(name), *c;
    for (c = path; *c; c++)
        if (*c == '\\')
            *c = '/';
    return path;
}

int LoadString(void *module, unsigned id, char *buffer, int max)
{
    char line[4096];
    unsigned line_id;
    int offset, length = 0;
    FILE *file = fopen(module, "r");
    while (file && fgets(line, sizeof line, file))
    {
        if (sscanf(line, "%u %n", &line_id, &offset) == 1 && line_id == id)
        {
            length = strcspn(line + offset, "\r\n");
            if (length > max - 1)
                length = max - 1;
            memcpy(buffer, line + offset, length);
            break;
        }
    }
    if (file)
        fclose(file);
    buffer[length] = 0;
    return length;
}

int FreeLibrary(void *module)
{
    free(module);
    return 1;
}
