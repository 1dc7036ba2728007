/* Stand-in for the two kernel32 calls that Operator.IniFile makes (GetPrivateProfileStringA and
   WritePrivateProfileStringA): reads and writes a real INI file. Built as libkernel32.so, which
   Mono loads for DllImport("kernel32"). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* Reads the whole file into lines; returns the count, or -1 when it can't be opened. */
static int read_lines(const char *file, char ***out)
{
    FILE *f = fopen(file, "r");
    char buf[4096], **lines = NULL;
    int n = 0;
    if (!f) { *out = NULL; return -1; }
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        lines = realloc(lines, (n + 1) * sizeof *lines);
        lines[n++] = strdup(buf);
    }
    fclose(f);
    *out = lines;
    return n;
}

/* Finds the section header line and the key line in it (-1 where absent); *end is the line after
   the section's last non-blank line. */
static void find(char **lines, int n, const char *app, const char *key, int *sec, int *at, int *end)
{
    int i, in = 0;
    char tmp[4096];
    *sec = *at = *end = -1;
    for (i = 0; i < n; i++) {
        char *t;
        strncpy(tmp, lines[i], sizeof tmp - 1); tmp[sizeof tmp - 1] = 0;
        t = trim(tmp);
        if (*t == '[') {
            char *c = strchr(t, ']');
            if (c) *c = 0;
            in = strcasecmp(trim(t + 1), app) == 0;
            if (in) { *sec = i; *end = i + 1; }
            continue;
        }
        if (!in) continue;
        if (*t) *end = i + 1;
        {
            char *eq = strchr(t, '=');
            if (eq && *at < 0) {
                *eq = 0;
                if (strcasecmp(trim(t), key) == 0) *at = i;
            }
        }
    }
}

/* Mono passes these strings as UTF-8 and, after the call, reads each back by decoding as many
   bytes as the string had characters, which fails inside a multi-byte character. The caller
   doesn't use them afterwards, so each non-ASCII one is left as that many '?' to read back. */
static void readable(char *s)
{
    int n = 0, ascii = 1;
    char *p;
    for (p = s; *p; p++) {
        if ((*p & 0xC0) != 0x80) n++;
        if (*p & 0x80) ascii = 0;
    }
    if (!ascii) { memset(s, '?', n); s[n] = 0; }
}

int GetPrivateProfileStringA(const char *app, const char *key, const char *def, char *ret, int size, const char *file)
{
    char **lines;
    const char *val = def ? def : "";
    int n = read_lines(file, &lines), sec, at, end, len, i;
    if (n > 0) {
        find(lines, n, app, key, &sec, &at, &end);
        if (at >= 0) val = trim(strchr(lines[at], '=') + 1);
    }
    len = (int)strlen(val);
    if (size <= 0) len = 0;
    else if (len > size - 1) len = size - 1;
    memmove(ret, val, len);
    if (size > 0) ret[len] = 0;
    for (i = 0; i < n; i++) free(lines[i]);
    free(lines);
    readable((char *)app); readable((char *)key); readable((char *)def); readable((char *)file);
    return len;
}

int WritePrivateProfileStringA(const char *app, const char *key, const char *value, const char *file)
{
    char **lines;
    int n = read_lines(file, &lines), sec = -1, at = -1, end = -1, i;
    FILE *f;
    if (n < 0) n = 0;
    else find(lines, n, app, key, &sec, &at, &end);
    f = fopen(file, "w");
    if (!f) return 0;
    for (i = 0; i < n; i++) {
        if (i == at) { fprintf(f, "%s=%s\n", key, value); continue; }
        if (at < 0 && i == end) fprintf(f, "%s=%s\n", key, value);
        fprintf(f, "%s\n", lines[i]);
    }
    if (sec < 0) fprintf(f, "[%s]\n%s=%s\n", app, key, value);
    else if (at < 0 && end == n) fprintf(f, "%s=%s\n", key, value);
    fclose(f);
    for (i = 0; i < n; i++) free(lines[i]);
    free(lines);
    readable((char *)app); readable((char *)key); readable((char *)value); readable((char *)file);
    return 1;
}
