/* The scanners' hopper, shared by the C scanner stand-ins (DocProc, VisionAPI).
   A folder named by SCANNER_HOPPER; a document is NAME.front.EXT, NAME.rear.EXT and
   NAME.micr.txt, taken in name order; it leaves the hopper into the subfolder pocketN. */
#include <dirent.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>

static const char *hopper_dir(void)
{
    const char *dir = getenv("SCANNER_HOPPER");
    return dir ? dir : ".";
}

static int hopper_micr_file(const struct dirent *e)
{
    size_t n = strlen(e->d_name);
    return n > 9 && strcmp(e->d_name + n - 9, ".micr.txt") == 0;
}

/* The base name of the next document into base; 0 when the hopper is empty. */
static int hopper_next(char *base, size_t size)
{
    struct dirent **list;
    int i, n = scandir(hopper_dir(), &list, hopper_micr_file, alphasort);
    if (n <= 0)
        return 0;
    snprintf(base, size, "%.*s", (int)(strlen(list[0]->d_name) - 9), list[0]->d_name);
    for (i = 0; i < n; i++)
        free(list[i]);
    free(list);
    return 1;
}

/* Reads the whole file; *size gets its length. NULL when there is none. */
static unsigned char *hopper_read(const char *path, unsigned int *size)
{
    FILE *f = fopen(path, "rb");
    unsigned char *data;
    long n;
    *size = 0;
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    rewind(f);
    data = malloc(n + 1);
    *size = (unsigned int)fread(data, 1, n, f);
    data[*size] = 0;
    fclose(f);
    return data;
}

/* Reads the document's file NAME.part.* (part "front", "rear" or "micr"). */
static unsigned char *hopper_part(const char *base, const char *part, unsigned int *size)
{
    char prefix[512], path[1536];
    struct dirent *e;
    DIR *d = opendir(hopper_dir());
    unsigned char *data = NULL;
    *size = 0;
    snprintf(prefix, sizeof prefix, "%s.%s.", base, part);
    while (d && !data && (e = readdir(d)) != NULL)
    {
        if (strncmp(e->d_name, prefix, strlen(prefix)) == 0)
        {
            snprintf(path, sizeof path, "%s/%s", hopper_dir(), e->d_name);
            data = hopper_read(path, size);
        }
    }
    if (d)
        closedir(d);
    return data;
}

/* Moves every file of the document into pocketN; returns that folder. */
static void hopper_to_pocket(const char *base, unsigned int pocket, char *folder, size_t size)
{
    char prefix[512], from[1536], to[1536];
    struct dirent *e;
    DIR *d = opendir(hopper_dir());
    snprintf(folder, size, "%s/pocket%u", hopper_dir(), pocket);
    mkdir(folder, 0755);
    snprintf(prefix, sizeof prefix, "%s.", base);
    while (d && (e = readdir(d)) != NULL)
    {
        if (strncmp(e->d_name, prefix, strlen(prefix)) == 0)
        {
            snprintf(from, sizeof from, "%s/%s", hopper_dir(), e->d_name);
            snprintf(to, sizeof to, "%s/%s", folder, e->d_name);
            rename(from, to);
        }
    }
    if (d)
        closedir(d);
}
