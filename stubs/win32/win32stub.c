/*
 * Stand-in for the parts of the Windows API that Utilities calls (NativeMethods), for machines
 * without Windows: the kernel32 profile functions (INI files) and mpr's WNetGetConnection.
 * Utilities.dll.config maps kernel32.dll and mpr.dll to this library outside Windows.
 *
 * Strings arrive as UTF-8 (Mono marshals CharSet.Auto and Ansi so off Windows). A file that
 * starts with the UTF-16LE byte order mark is read and written back as UTF-16LE with its mark;
 * any other file as it is. Section and key names ignore case.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_BAD_DEVICE 1200
#define ERROR_NOT_CONNECTED 2250

typedef struct {
    char **lines;   /* the file's lines, UTF-8, without line ends */
    int count;
    int utf16;      /* the file started with the UTF-16LE byte order mark */
} IniFile;

static char *path_of(const char *file)
{
    char *p = strdup(file);
    for (char *c = p; *c; c++) {
        if (*c == '\\') {
            *c = '/';
        }
    }
    return p;
}

static void add_line(IniFile *ini, const char *start, size_t len)
{
    if (len > 0 && start[len - 1] == '\r') {
        len--;
    }
    ini->lines = realloc(ini->lines, sizeof(char *) * (ini->count + 1));
    ini->lines[ini->count] = strndup(start, len);
    ini->count++;
}

/* UTF-16LE code units to UTF-8 */
static char *utf16_to_utf8(const unsigned char *src, size_t n)
{
    char *out = malloc(n * 2 + 1);
    size_t o = 0;
    for (size_t i = 0; i + 1 < n; i += 2) {
        uint32_t c = src[i] | (src[i + 1] << 8);
        if (c >= 0xD800 && c < 0xDC00 && i + 3 < n) {
            uint32_t c2 = src[i + 2] | (src[i + 3] << 8);
            if (c2 >= 0xDC00 && c2 < 0xE000) {
                c = 0x10000 + ((c - 0xD800) << 10) + (c2 - 0xDC00);
                i += 2;
            }
        }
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

static void put_utf16(FILE *f, uint32_t c)
{
    if (c >= 0x10000) {
        c -= 0x10000;
        put_utf16(f, 0xD800 + (c >> 10));
        c = 0xDC00 + (c & 0x3FF);
    }
    fputc(c & 0xFF, f);
    fputc(c >> 8, f);
}

static void write_utf16(FILE *f, const char *s)
{
    const unsigned char *p = (const unsigned char *)s;
    while (*p) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) {
            c &= 0x3F >> more;
        }
        for (; more > 0 && (*p & 0xC0) == 0x80; more--) {
            c = (c << 6) | (*p++ & 0x3F);
        }
        put_utf16(f, c);
    }
}

static int read_ini(const char *file, IniFile *ini)
{
    memset(ini, 0, sizeof(*ini));
    if (file == NULL) {
        return 0;
    }
    char *path = path_of(file);
    FILE *f = fopen(path, "rb");
    free(path);
    if (f == NULL) {
        return 0;
    }
    size_t cap = 4096, n = 0, r;
    unsigned char *data = malloc(cap);
    while ((r = fread(data + n, 1, cap - n, f)) > 0) {
        n += r;
        if (n == cap) {
            cap *= 2;
            data = realloc(data, cap);
        }
    }
    fclose(f);

    char *text;
    if (n >= 2 && data[0] == 0xFF && data[1] == 0xFE) {
        ini->utf16 = 1;
        text = utf16_to_utf8(data + 2, n - 2);
    } else {
        text = strndup((char *)data, n);
    }
    free(data);

    char *start = text;
    for (char *c = text; *c; c++) {
        if (*c == '\n') {
            add_line(ini, start, c - start);
            start = c + 1;
        }
    }
    if (*start) {
        add_line(ini, start, strlen(start));
    }
    free(text);
    return 1;
}

static int write_ini(const char *file, IniFile *ini)
{
    char *path = path_of(file);
    FILE *f = fopen(path, "wb");
    free(path);
    if (f == NULL) {
        return 0;
    }
    if (ini->utf16) {
        fputc(0xFF, f);
        fputc(0xFE, f);
    }
    for (int i = 0; i < ini->count; i++) {
        if (ini->utf16) {
            write_utf16(f, ini->lines[i]);
            write_utf16(f, "\r\n");
        } else {
            fprintf(f, "%s\r\n", ini->lines[i]);
        }
    }
    return fclose(f) == 0;
}

static void free_ini(IniFile *ini)
{
    for (int i = 0; i < ini->count; i++) {
        free(ini->lines[i]);
    }
    free(ini->lines);
}

/* the text between start and end without blanks at both ends, as a new string */
static char *trimmed(const char *start, const char *end)
{
    while (start < end && isspace((unsigned char)*start)) {
        start++;
    }
    while (end > start && isspace((unsigned char)end[-1])) {
        end--;
    }
    return strndup(start, end - start);
}

/* the section's name if the line is a section header, else NULL */
static char *section_name(const char *line)
{
    while (isspace((unsigned char)*line)) {
        line++;
    }
    if (*line != '[') {
        return NULL;
    }
    const char *end = strchr(line, ']');
    if (end == NULL) {
        return NULL;
    }
    return trimmed(line + 1, end);
}

/* the key of a key=value line, else NULL; *value points behind the '=' */
static char *key_name(const char *line, const char **value)
{
    const char *eq = strchr(line, '=');
    const char *p = line;
    while (isspace((unsigned char)*p)) {
        p++;
    }
    if (eq == NULL || *p == ';' || *p == '[') {
        return NULL;
    }
    *value = eq + 1;
    return trimmed(line, eq);
}

static int is_section(const char *line, const char *name)
{
    char *s = section_name(line);
    int res = s != NULL && strcasecmp(s, name) == 0;
    free(s);
    return res;
}

static int is_key(const char *line, const char *name)
{
    const char *value;
    char *k = key_name(line, &value);
    int res = k != NULL && strcasecmp(k, name) == 0;
    free(k);
    return res;
}

/* index of the section's header line, -1 when absent; *end is the index behind its last line */
static int find_section(IniFile *ini, const char *name, int *end)
{
    for (int i = 0; i < ini->count; i++) {
        if (is_section(ini->lines[i], name)) {
            int j = i + 1;
            char *next = NULL;
            while (j < ini->count && (next = section_name(ini->lines[j])) == NULL) {
                j++;
            }
            free(next);
            *end = j;
            return i;
        }
    }
    return -1;
}

/* copies s into buf of size chars; returns the chars copied without the final NUL */
static uint32_t copy_out(char *buf, uint32_t size, const char *s)
{
    if (size == 0) {
        return 0;
    }
    size_t len = strlen(s);
    if (len > size - 1) {
        len = size - 1;
    }
    memcpy(buf, s, len);
    buf[len] = '\0';
    return (uint32_t)len;
}

/* appends item and its NUL to a double-NUL-terminated list; returns 0 once it no longer fits */
static int list_add(char *buf, uint32_t size, uint32_t *pos, const char *item)
{
    size_t len = strlen(item);
    if (*pos + len + 2 > size) {
        uint32_t rest = size >= 2 ? size - 2 : 0;
        if (*pos < rest) {
            size_t part = rest - *pos;
            memcpy(buf + *pos, item, part < len ? part : len);
        }
        if (size >= 2) {
            buf[size - 2] = '\0';
            buf[size - 1] = '\0';
        }
        *pos = rest;
        return 0;
    }
    memcpy(buf + *pos, item, len + 1);
    *pos += len + 1;
    buf[*pos] = '\0';
    return 1;
}

uint32_t GetPrivateProfileString(const char *app, const char *key, const char *def, char *buf, int size, const char *file)
{
    IniFile ini;
    const char *found = NULL;
    char *value = NULL;
    if (app != NULL && key != NULL && read_ini(file, &ini)) {
        int end, start = find_section(&ini, app, &end);
        for (int i = start + 1; start >= 0 && i < end && found == NULL; i++) {
            if (is_key(ini.lines[i], key)) {
                free(key_name(ini.lines[i], &found));
            }
        }
        if (found != NULL) {
            value = trimmed(found, found + strlen(found));
            size_t len = strlen(value);
            /* quotation marks around the value are discarded */
            if (len >= 2 && (value[0] == '"' || value[0] == '\'') && value[len - 1] == value[0]) {
                memmove(value, value + 1, len - 2);
                value[len - 2] = '\0';
            }
        }
        free_ini(&ini);
    }
    if (value == NULL) {
        const char *d = def != NULL ? def : "";
        size_t len = strlen(d);
        while (len > 0 && d[len - 1] == ' ') {
            len--;
        }
        value = strndup(d, len);
    }
    uint32_t res = copy_out(buf, size < 0 ? 0 : (uint32_t)size, value);
    free(value);
    return res;
}

int WritePrivateProfileString(const char *app, const char *key, const char *val, const char *file)
{
    if (app == NULL || file == NULL) {
        return 0;
    }
    IniFile ini;
    read_ini(file, &ini);
    int end, start = find_section(&ini, app, &end);
    if (key == NULL) {
        /* delete the section */
        if (start >= 0) {
            for (int i = start; i < end; i++) {
                free(ini.lines[i]);
            }
            memmove(ini.lines + start, ini.lines + end, sizeof(char *) * (ini.count - end));
            ini.count -= end - start;
        }
    } else {
        int at = -1;
        for (int i = start + 1; start >= 0 && i < end && at < 0; i++) {
            if (is_key(ini.lines[i], key)) {
                at = i;
            }
        }
        char *line = NULL;
        if (val != NULL) {
            line = malloc(strlen(key) + strlen(val) + 2);
            sprintf(line, "%s=%s", key, val);
        }
        if (at >= 0) {
            free(ini.lines[at]);
            if (line != NULL) {
                ini.lines[at] = line;   /* replace the value */
            } else {
                /* delete the key */
                memmove(ini.lines + at, ini.lines + at + 1, sizeof(char *) * (ini.count - at - 1));
                ini.count--;
            }
        } else if (line != NULL) {
            if (start < 0) {
                /* new section at the end of the file */
                char *header = malloc(strlen(app) + 3);
                sprintf(header, "[%s]", app);
                add_line(&ini, header, strlen(header));
                free(header);
                end = ini.count;
            } else {
                /* behind the section's last line that is not empty */
                while (end > start + 1 && ini.lines[end - 1][strspn(ini.lines[end - 1], " \t")] == '\0') {
                    end--;
                }
            }
            ini.lines = realloc(ini.lines, sizeof(char *) * (ini.count + 1));
            memmove(ini.lines + end + 1, ini.lines + end, sizeof(char *) * (ini.count - end));
            ini.lines[end] = line;
            ini.count++;
        }
    }
    int res = write_ini(file, &ini);
    free_ini(&ini);
    return res;
}

uint32_t GetPrivateProfileSection(const char *app, char *buf, uint32_t size, const char *file)
{
    IniFile ini;
    uint32_t pos = 0;
    if (size >= 2) {
        buf[0] = buf[1] = '\0';
    }
    if (app == NULL || size < 2 || !read_ini(file, &ini)) {
        return 0;
    }
    int end, start = find_section(&ini, app, &end);
    for (int i = start + 1; start >= 0 && i < end; i++) {
        const char *value;
        char *key = key_name(ini.lines[i], &value);
        if (key != NULL) {
            char *v = trimmed(value, value + strlen(value));
            char *item = malloc(strlen(key) + strlen(v) + 2);
            sprintf(item, "%s=%s", key, v);
            int fits = list_add(buf, size, &pos, item);
            free(item);
            free(v);
            free(key);
            if (!fits) {
                break;
            }
        }
    }
    free_ini(&ini);
    return pos;
}

uint32_t GetPrivateProfileSectionNames(char *buf, uint32_t size, const char *file)
{
    IniFile ini;
    uint32_t pos = 0;
    if (size >= 2) {
        buf[0] = buf[1] = '\0';
    }
    if (size < 2 || !read_ini(file, &ini)) {
        return 0;
    }
    for (int i = 0; i < ini.count; i++) {
        char *name = section_name(ini.lines[i]);
        if (name != NULL) {
            int fits = list_add(buf, size, &pos, name);
            free(name);
            if (!fits) {
                break;
            }
        }
    }
    free_ini(&ini);
    return pos;
}

/* This machine maps no network drives. */
int WNetGetConnection(const char *local, char *remote, int *len)
{
    (void)remote;
    (void)len;
    if (local != NULL && isalpha((unsigned char)local[0]) && local[1] == ':' && local[2] == '\0') {
        return ERROR_NOT_CONNECTED;
    }
    return ERROR_BAD_DEVICE;
}
