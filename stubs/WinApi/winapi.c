/* Stand-in for the Win32 entry points lanviNix declares with [DllImport] (kernel32, user32, imm32,
 * shcore, iphlpapi): built into libwinapi.so and reached through lanviNix.dll.config's dllmap.
 * The profile (INI) calls really read and write the file; the window, IME, DPI and ARP calls give
 * the plain result the callers accept. Strings arrive as UTF-8 (Mono's ANSI marshaling). */
#define _GNU_SOURCE
#include <ctype.h>
#include <dirent.h>
#include <libgen.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

/* ---- paths: a Windows path ("C:\x\SuClient.ini", "/bin\SuClient.ini") is tried as given, then
 * with '\' turned to '/'; the file name is matched without regard to case, as Windows does. ---- */

static int exists(const char *p) { struct stat st; return stat(p, &st) == 0; }

/* A [MarshalAs(VBByRefStr)] string comes back into .NET from this buffer, and Mono reads back as many
 * bytes as the string had UTF-16 characters: a UTF-8 string with Korean letters would be cut inside a
 * letter and throw. So, once used, the buffer is cut on a letter boundary within that many bytes and
 * padded with blanks (the callers never read these strings again). */
void fit_byref(const char *cs)
{
    char *s = (char *)cs;
    if (!s) return;
    size_t bytes = strlen(s), units = 0;
    for (size_t i = 0; i < bytes; i++) {
        unsigned char c = (unsigned char)s[i];
        if ((c & 0xC0) != 0x80) units += (c >= 0xF0) ? 2 : 1;
    }
    if (bytes <= units) return;
    size_t cut = units;
    while (cut > 0 && ((unsigned char)s[cut] & 0xC0) == 0x80) cut--;
    memset(s + cut, ' ', units - cut);
    s[units] = 0;
}

/* Finds name in dir ignoring case; writes dir/name into out. */
static int match_nocase(const char *path, char *out, size_t outsz)
{
    char tmp[4096], tmp2[4096];
    snprintf(tmp, sizeof tmp, "%s", path);
    snprintf(tmp2, sizeof tmp2, "%s", path);
    const char *dir = dirname(tmp), *base = basename(tmp2);
    DIR *d = opendir(dir);
    if (!d) return 0;
    struct dirent *e;
    int found = 0;
    while ((e = readdir(d)) != NULL) {
        if (strcasecmp(e->d_name, base) == 0) {
            snprintf(out, outsz, "%s/%s", dir, e->d_name);
            found = 1;
            break;
        }
    }
    closedir(d);
    return found;
}

static void resolve(const char *given, char *out, size_t outsz)
{
    char conv[4096];
    snprintf(out, outsz, "%s", given);
    if (exists(given)) return;
    snprintf(conv, sizeof conv, "%s", given);
    int hasBack = 0;
    for (char *c = conv; *c; c++) if (*c == '\\') { *c = '/'; hasBack = 1; }
    if (hasBack && exists(conv)) { snprintf(out, outsz, "%s", conv); return; }
    if (match_nocase(hasBack ? conv : given, out, outsz)) return;
    snprintf(out, outsz, "%s", hasBack ? conv : given);
}

/* ---- the INI file in memory: its lines, read and written with CRLF as on Windows ---- */

typedef struct { char **lines; int n, cap; } Ini;

static void ini_add(Ini *ini, int at, const char *s)
{
    if (ini->n == ini->cap) {
        ini->cap = ini->cap ? ini->cap * 2 : 32;
        ini->lines = realloc(ini->lines, sizeof(char *) * ini->cap);
    }
    memmove(ini->lines + at + 1, ini->lines + at, sizeof(char *) * (ini->n - at));
    ini->lines[at] = strdup(s);
    ini->n++;
}

static void ini_del(Ini *ini, int at)
{
    free(ini->lines[at]);
    memmove(ini->lines + at, ini->lines + at + 1, sizeof(char *) * (ini->n - at - 1));
    ini->n--;
}

static void ini_load(Ini *ini, const char *path)
{
    memset(ini, 0, sizeof *ini);
    FILE *f = fopen(path, "rb");
    if (!f) return;
    char *line = NULL;
    size_t cap = 0;
    ssize_t len;
    while ((len = getline(&line, &cap, f)) != -1) {
        while (len > 0 && (line[len - 1] == '\n' || line[len - 1] == '\r')) line[--len] = 0;
        ini_add(ini, ini->n, line);
    }
    free(line);
    fclose(f);
}

static int ini_save(Ini *ini, const char *path)
{
    FILE *f = fopen(path, "wb");
    if (!f) return 0;
    for (int i = 0; i < ini->n; i++) fprintf(f, "%s\r\n", ini->lines[i]);
    return fclose(f) == 0;
}

static void ini_free(Ini *ini)
{
    for (int i = 0; i < ini->n; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* Trims s in place; returns the start. */
static char *trim(char *s)
{
    while (*s && isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* If line is "[name]", copies name into out and returns 1. */
static int section_of(const char *line, char *out, size_t outsz)
{
    char buf[4096];
    snprintf(buf, sizeof buf, "%s", line);
    char *s = trim(buf);
    if (*s != '[') return 0;
    char *e = strchr(s, ']');
    if (!e) return 0;
    *e = 0;
    snprintf(out, outsz, "%s", trim(s + 1));
    return 1;
}

/* If line is "key=value" (not a comment), copies both and returns 1. */
static int entry_of(const char *line, char *key, size_t ksz, char *val, size_t vsz)
{
    char buf[8192];
    snprintf(buf, sizeof buf, "%s", line);
    char *s = trim(buf);
    if (*s == ';' || *s == '[' || *s == 0) return 0;
    char *eq = strchr(s, '=');
    if (!eq) return 0;
    *eq = 0;
    snprintf(key, ksz, "%s", trim(s));
    char *v = trim(eq + 1);
    size_t vl = strlen(v);
    if (vl >= 2 && ((v[0] == '"' && v[vl - 1] == '"') || (v[0] == '\'' && v[vl - 1] == '\''))) {
        v[vl - 1] = 0;
        v++;
    }
    snprintf(val, vsz, "%s", v);
    return 1;
}

/* Index of the section's header line, or -1. */
static int find_section(Ini *ini, const char *app)
{
    char name[4096];
    for (int i = 0; i < ini->n; i++)
        if (section_of(ini->lines[i], name, sizeof name) && strcasecmp(name, app) == 0) return i;
    return -1;
}

/* End (exclusive) of the section that starts at header index h. */
static int section_end(Ini *ini, int h)
{
    char name[4096];
    int i = h + 1;
    while (i < ini->n && !section_of(ini->lines[i], name, sizeof name)) i++;
    return i;
}

/* Copies src into a buffer of size bytes, cut on a UTF-8 boundary; returns bytes copied. */
static int copy_out(char *buf, int size, const char *src)
{
    if (!buf || size <= 0) return 0;
    int n = (int)strlen(src);
    if (n > size - 1) {
        n = size - 1;
        while (n > 0 && ((unsigned char)src[n] & 0xC0) == 0x80) n--;
    }
    memcpy(buf, src, n);
    buf[n] = 0;
    return n;
}

/* Copies a list of names, each ending in NUL, the list ending in a second NUL. */
static int copy_list(char *buf, int size, char **names, int count)
{
    if (!buf || size < 2) return 0;
    int pos = 0;
    for (int i = 0; i < count; i++) {
        int len = (int)strlen(names[i]);
        if (pos + len + 2 > size) break;
        memcpy(buf + pos, names[i], len + 1);
        pos += len + 1;
    }
    buf[pos] = 0;
    if (pos == 0) buf[1] = 0;
    return pos;
}

int GetPrivateProfileString(const char *app, const char *key, const char *def, char *buf, int size,
                            const char *file)
{
    char path[4096], name[4096], k[4096], v[8192];
    resolve(file ? file : "", path, sizeof path);
    Ini ini;
    ini_load(&ini, path);
    int result;
    if (app == NULL || key == NULL) {
        /* no section: every section name; no key: every key of the section */
        char **names = calloc(ini.n + 1, sizeof(char *));
        int count = 0;
        int h = app ? find_section(&ini, app) : -1;
        for (int i = 0; i < ini.n; i++) {
            if (app == NULL && section_of(ini.lines[i], name, sizeof name)) names[count++] = strdup(name);
            if (app != NULL && h >= 0 && i > h && i < section_end(&ini, h) &&
                entry_of(ini.lines[i], k, sizeof k, v, sizeof v))
                names[count++] = strdup(k);
        }
        result = copy_list(buf, size, names, count);
        for (int i = 0; i < count; i++) free(names[i]);
        free(names);
    } else {
        int h = find_section(&ini, app), found = 0;
        if (h >= 0) {
            int end = section_end(&ini, h);
            for (int i = h + 1; i < end && !found; i++)
                if (entry_of(ini.lines[i], k, sizeof k, v, sizeof v) && strcasecmp(k, key) == 0) found = 1;
        }
        if (!found) {
            snprintf(v, sizeof v, "%s", def ? def : "");
            char *e = v + strlen(v);
            while (e > v && e[-1] == ' ') *--e = 0; /* the default loses its trailing blanks */
        }
        result = copy_out(buf, size, v);
    }
    ini_free(&ini);
    fit_byref(app); fit_byref(key); fit_byref(def); fit_byref(file);
    return result;
}

int GetPrivateProfileStringA(const char *a, const char *k, const char *d, char *b, int s, const char *f)
{
    return GetPrivateProfileString(a, k, d, b, s, f);
}

int WritePrivateProfileString(const char *app, const char *key, const char *value, const char *file)
{
    char path[4096], line[8192], k[4096], v[8192];
    if (app == NULL || file == NULL) { fit_byref(app); fit_byref(key); fit_byref(value); fit_byref(file); return 0; }
    resolve(file, path, sizeof path);
    Ini ini;
    ini_load(&ini, path);
    int h = find_section(&ini, app);
    if (key == NULL) {
        /* no key: the whole section goes */
        if (h >= 0) {
            int end = section_end(&ini, h);
            for (int i = end - 1; i >= h; i--) ini_del(&ini, i);
        }
    } else {
        if (h < 0) {
            if (value == NULL) { ini_free(&ini); fit_byref(app); fit_byref(key); fit_byref(file); return 1; }
            snprintf(line, sizeof line, "[%s]", app);
            ini_add(&ini, ini.n, line);
            h = ini.n - 1;
        }
        int end = section_end(&ini, h), at = -1;
        for (int i = h + 1; i < end; i++)
            if (entry_of(ini.lines[i], k, sizeof k, v, sizeof v) && strcasecmp(k, key) == 0) { at = i; break; }
        if (value == NULL) {
            if (at >= 0) ini_del(&ini, at); /* no value: the key goes */
        } else {
            snprintf(line, sizeof line, "%s=%s", key, value);
            if (at >= 0) {
                free(ini.lines[at]);
                ini.lines[at] = strdup(line);
            } else {
                int last = end; /* after the section's last non-blank line */
                while (last > h + 1 && trim(strcpy(v, ini.lines[last - 1]))[0] == 0) last--;
                ini_add(&ini, last, line);
            }
        }
    }
    int ok = ini_save(&ini, path);
    ini_free(&ini);
    fit_byref(app); fit_byref(key); fit_byref(value); fit_byref(file);
    return ok;
}

int WritePrivateProfileStringA(const char *a, const char *k, const char *v, const char *f)
{
    return WritePrivateProfileString(a, k, v, f);
}

int SetProcessWorkingSetSize(intptr_t process, intptr_t min, intptr_t max) { return 1; }

/* ---- user32: there are no Win32 windows here; each call reports the plain outcome ---- */
int SetParent(int child, int parent) { return 0; }
int SendMessage(void *hwnd, int msg, void *wparam, void *lparam) { return 0; }
int SendMessageA(void *hwnd, void *msg, void *wparam, char *lparam) { fit_byref(lparam); return 0; }
void mouse_event(int flags, int dx, int dy, int buttons, int extra) { }
int LockWindowUpdate(void *hwnd) { return 1; }
int GetInputState(void) { return 0; }
void *FindWindow(const char *cls, const char *name) { fit_byref(cls); fit_byref(name); return NULL; }
void *FindWindowA(const char *cls, const char *name) { return FindWindow(cls, name); }
int RegisterHotKey(void *hwnd, int id, int modifiers, int key) { return 1; }
int UnregisterHotKey(void *hwnd, int id) { return 1; }
int SetProcessDPIAware(void) { return 1; }

/* shcore: S_OK */
int SetProcessDpiAwareness(int value) { return 0; }

/* imm32: no input context, so the conversion status is not changed */
void *ImmGetContext(void *hwnd) { return NULL; }
int ImmSetConversionStatus(void *himc, int conversion, int sentence) { return 0; }
int ImmReleaseContext(void *hwnd, void *himc) { return 1; }

/* iphlpapi: the MAC address from the kernel's ARP table (/proc/net/arp); none known gives
 * ERROR_BAD_NET_NAME (67) and a length of 0, as Windows does for a host that does not answer. */
int SendARP(uint32_t dest, uint32_t src, unsigned char *mac, int *len)
{
    char ip[32], line[512], a[64], hw[64], flags[32], mask[64], dev[64], type[32];
    snprintf(ip, sizeof ip, "%u.%u.%u.%u", dest & 0xff, (dest >> 8) & 0xff, (dest >> 16) & 0xff, dest >> 24);
    FILE *f = fopen("/proc/net/arp", "r");
    int found = 0;
    if (f) {
        while (!found && fgets(line, sizeof line, f))
            if (sscanf(line, "%63s %31s %31s %63s %63s %63s", a, type, flags, hw, mask, dev) == 6 &&
                strcmp(a, ip) == 0 && strcmp(hw, "00:00:00:00:00:00") != 0) {
                unsigned int b[6];
                if (sscanf(hw, "%x:%x:%x:%x:%x:%x", &b[0], &b[1], &b[2], &b[3], &b[4], &b[5]) == 6 && len && *len >= 6) {
                    for (int i = 0; i < 6; i++) mac[i] = (unsigned char)b[i];
                    *len = 6;
                    found = 1;
                }
            }
        fclose(f);
    }
    if (!found && len) *len = 0;
    return found ? 0 : 67;
}
