/*
 * Stand-in for kernel32.dll MoveFileEx, which Mono off Windows does not have. Mono maps
 * kernel32.dll to this library through the dllmap in Installer.exe.config.
 * Strings come as UTF-16 (CharSet.Unicode). With MOVEFILE_DELAY_UNTIL_REBOOT (4) the pair
 * "existing<TAB>new" is appended to a pending list (env MOVEFILE_PENDING, default
 * /tmp/movefile-pending.txt), as Windows would record it for the next restart; otherwise the file
 * is renamed, or removed when newName is NULL. Returns 1 on success, 0 on failure.
 * Build: gcc -shared -fPIC -o libkernel32stub.so movefile.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>

#define MOVEFILE_DELAY_UNTIL_REBOOT 4

/* UTF-16 to UTF-8; the result is to be freed. NULL gives NULL. */
static char *to_utf8(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    char *out;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    for (i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            out[o++] = (char)c;
        } else if (c < 0x800) {
            out[o++] = (char)(0xC0 | (c >> 6));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[o++] = (char)(0xE0 | (c >> 12));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[o++] = (char)(0xF0 | (c >> 18));
            out[o++] = (char)(0x80 | ((c >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((c >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = '\0';
    return out;
}

int MoveFileEx(const uint16_t *existing, const uint16_t *newName, uint32_t flags)
{
    char *from = to_utf8(existing);
    char *to = to_utf8(newName);
    int ok = 0;

    if (from != NULL) {
        if (flags & MOVEFILE_DELAY_UNTIL_REBOOT) {
            const char *list = getenv("MOVEFILE_PENDING");
            FILE *f = fopen(list != NULL && *list ? list : "/tmp/movefile-pending.txt", "a");
            if (f != NULL) {
                fprintf(f, "%s\t%s\n", from, to != NULL ? to : "");
                ok = fclose(f) == 0;
            }
        } else if (to != NULL) {
            ok = rename(from, to) == 0;
        } else {
            ok = remove(from) == 0;
        }
    }

    free(from);
    free(to);
    return ok;
}
