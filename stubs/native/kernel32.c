/* Stand-in for the kernel32 entry points the library imports: the profile (INI file) API and
 * SetThreadExecutionState. Built by the library's build into libkernel32.so beside belnelix.dll,
 * where Mono looks for "kernel32". */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    long n;
    char *text;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(n + 1);
    n = (long)fread(text, 1, n, f);
    text[n] = '\0';
    fclose(f);
    return text;
}

/* A trimmed "[name]" line gives the section's name, else NULL. */
static char *section_of(char *line)
{
    char *t = trim(line);
    size_t n = strlen(t);
    if (n < 2 || t[0] != '[' || t[n - 1] != ']') return NULL;
    t[n - 1] = '\0';
    return trim(t + 1);
}

/* A "key=value" line whose key is the one asked for gives its value, else NULL. */
static char *value_of(char *line, const char *key)
{
    char *eq = strchr(line, '=');
    if (!eq) return NULL;
    *eq = '\0';
    if (strcasecmp(trim(line), key) != 0) return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char *text = read_file(path), *line, *next, *found = NULL;
    const char *value = def ? def : "";
    int in_section = 0, n;
    if (size <= 0) return 0;
    if (text && section && key) {
        for (line = text; line && !found; line = next) {
            char copy[4096], *name;
            next = strchr(line, '\n');
            if (next) *next++ = '\0';
            snprintf(copy, sizeof copy, "%s", line);
            if ((name = section_of(copy)) != NULL) in_section = strcasecmp(name, section) == 0;
            else if (in_section) found = value_of(line, key);
        }
        if (found) value = found;
    }
    n = (int)strlen(value);
    if (n > size - 1) n = size - 1;
    memcpy(ret, value, n);
    ret[n] = '\0';
    free(text);
    return n;
}

int WritePrivateProfileString(const char *section, const char *key, const char *val, const char *path)
{
    char *text, *line, *next;
    int in_section = 0, done = 0, open_line;
    FILE *out;
    if (!section || !key || !val) return 0;
    text = read_file(path);
    open_line = text && *text && text[strlen(text) - 1] != '\n';
    out = fopen(path, "wb");
    if (!out) { free(text); return 0; }
    for (line = text; line && *line; line = next) {
        char copy[4096], *name;
        next = strchr(line, '\n');
        if (next) *next++ = '\0';
        snprintf(copy, sizeof copy, "%s", line);
        if ((name = section_of(copy)) != NULL) {
            if (in_section && !done) { fprintf(out, "%s=%s\r\n", key, val); done = 1; }
            in_section = strcasecmp(name, section) == 0;
        } else if (in_section && !done) {
            snprintf(copy, sizeof copy, "%s", line);
            if (value_of(copy, key)) { fprintf(out, "%s=%s\r\n", key, val); done = 1; continue; }
        }
        fprintf(out, "%s%s", line, next ? "\n" : "");
    }
    if (!done) {
        if (open_line) fprintf(out, "\r\n");
        if (!in_section) fprintf(out, "[%s]\r\n", section);
        fprintf(out, "%s=%s\r\n", key, val);
    }
    fclose(out);
    free(text);
    return 1;
}

#define ES_CONTINUOUS 0x80000000u

static __thread unsigned int execution_state;

/* With ES_CONTINUOUS the flags become the thread's state; without it they only reset the idle
 * timers once and the state stays. The previous state is returned. */
unsigned int SetThreadExecutionState(unsigned int flags)
{
    unsigned int previous = execution_state;
    if (flags & ES_CONTINUOUS) execution_state = flags;
    return previous;
}
