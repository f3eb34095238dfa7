/* Stand-in for the WinINet cookie store (wininet.dll): InternetSetCookieW and
   InternetGetCookieExW over an in-memory store shared by the whole process.
   Strings are UTF-16 as Mono marshals CharSet.Unicode; the last error is left in
   errno, which Mono saves for Marshal.GetLastWin32Error when SetLastError=true. */
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NO_MORE_ITEMS 259
#define INTERNET_COOKIE_HTTPONLY 0x2000

typedef struct cookie { char *domain, *path, *name, *value; int httponly; struct cookie *next; } cookie;
static cookie *jar;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* UTF-16 to UTF-8 (surrogate pairs joined); the caller frees. */
static char *from16(const uint16_t *s)
{
    size_t n = 0, i = 0;
    while (s[n]) n++;
    char *r = malloc(n * 3 + 1), *p = r;
    for (; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 63); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 63); *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
    }
    *p = 0;
    return r;
}

/* UTF-8 to UTF-16 into out (when not NULL); returns the number of UTF-16 units. */
static size_t to16(const char *s, uint16_t *out)
{
    const unsigned char *u = (const unsigned char *)s;
    size_t n = 0;
    while (*u) {
        uint32_t c = *u++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more) c &= 0x3F >> more;
        while (more-- && (*u & 0xC0) == 0x80) c = c << 6 | (*u++ & 63);
        if (c >= 0x10000) {
            if (out) { out[n] = 0xD800 + ((c - 0x10000) >> 10); out[n + 1] = 0xDC00 + ((c - 0x10000) & 0x3FF); }
            n += 2;
        } else {
            if (out) out[n] = c;
            n++;
        }
    }
    return n;
}

/* Splits "scheme://host[:port]/path?query" into a lower-case host and a path. */
static int split_url(const char *url, char **host, char **path)
{
    const char *h = strstr(url, "://"), *e;
    if (!h || (strncasecmp(url, "http", 4) != 0)) return 0;
    h += 3;
    e = h + strcspn(h, ":/?#");
    if (e == h) return 0;
    *host = strndup(h, e - h);
    for (char *c = *host; *c; c++) if (*c >= 'A' && *c <= 'Z') *c += 32;
    e = h + strcspn(h, "/?#");
    *path = *e == '/' ? strndup(e, strcspn(e, "?#")) : strdup("/");
    return 1;
}

static char *trim(char *s)
{
    char *e;
    while (*s == ' ' || *s == '\t') s++;
    e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t')) *--e = 0;
    return s;
}

static int domain_match(const char *host, const char *domain)
{
    size_t h = strlen(host), d = strlen(domain);
    if (domain[0] == '.' && strcmp(host, domain + 1) == 0) return 1;
    return h == d ? strcmp(host, domain) == 0
        : h > d && strcmp(host + h - d, domain) == 0 && (domain[0] == '.' || host[h - d - 1] == '.');
}

static int path_match(const char *path, const char *cpath)
{
    size_t n = strlen(cpath);
    return strncmp(path, cpath, n) == 0 && (path[n] == 0 || path[n] == '/' || cpath[n - 1] == '/');
}

/* Stores "name=value; domain=..; path=..; httponly" (callers pass no separate name). */
int InternetSetCookieW(const uint16_t *url16, const uint16_t *name16, const uint16_t *data16)
{
    char *url, *data, *host, *upath, *field, *rest, *name, *value, *domain = NULL, *path = NULL;
    int httponly = 0;
    if (!url16 || !data16) { errno = ERROR_INVALID_PARAMETER; return 0; }
    url = from16(url16);
    if (!split_url(url, &host, &upath)) { free(url); errno = ERROR_INVALID_PARAMETER; return 0; }
    data = from16(data16);
    rest = data;
    field = strsep(&rest, ";");
    char *eq = strchr(field, '=');
    if (eq) { *eq = 0; name = strdup(trim(field)); value = strdup(trim(eq + 1)); }
    else { name = strdup(""); value = strdup(trim(field)); }
    while ((field = strsep(&rest, ";"))) {
        char *eq = strchr(field, '='), *key;
        if (eq) *eq = 0;
        key = trim(field);
        if (!strcasecmp(key, "domain") && eq && *trim(eq + 1)) {
            char *d = trim(eq + 1);
            free(domain);
            domain = malloc(strlen(d) + 2);
            sprintf(domain, "%s%s", d[0] == '.' ? "" : ".", d);
            for (char *c = domain; *c; c++) if (*c >= 'A' && *c <= 'Z') *c += 32;
        } else if (!strcasecmp(key, "path") && eq && trim(eq + 1)[0] == '/') { free(path); path = strdup(trim(eq + 1)); }
        else if (!strcasecmp(key, "httponly")) httponly = 1;
    }
    if (domain && !domain_match(host, domain)) {
        free(domain); free(path); free(name); free(value); free(data); free(url); free(host); free(upath);
        errno = ERROR_INVALID_PARAMETER;
        return 0;
    }
    if (!path) {
        char *slash = strrchr(upath, '/');
        path = slash == upath ? strdup("/") : strndup(upath, slash - upath);
    }
    if (!domain) domain = strdup(host);
    pthread_mutex_lock(&lock);
    cookie **pc = &jar;
    while (*pc && !(strcmp((*pc)->domain, domain) == 0 && strcmp((*pc)->path, path) == 0 && strcmp((*pc)->name, name) == 0)) pc = &(*pc)->next;
    if (*pc) {
        free((*pc)->value); (*pc)->value = value; (*pc)->httponly = httponly;
        free(domain); free(path); free(name);
    } else {
        cookie *c = malloc(sizeof *c);
        c->domain = domain; c->path = path; c->name = name; c->value = value; c->httponly = httponly; c->next = NULL;
        *pc = c;
    }
    pthread_mutex_unlock(&lock);
    free(data); free(url); free(host); free(upath);
    return 1;
}

/* Writes "n1=v1; n2=v2" for the URL (callers ask for no single name). With no buffer it answers
   the size needed in characters; no cookie gives ERROR_NO_MORE_ITEMS. HttpOnly cookies only with
   the flag. */
int InternetGetCookieExW(const uint16_t *url16, const uint16_t *name16, uint16_t *buf, uint32_t *size, uint32_t flags, void *reserved)
{
    char *url, *host, *path, *out = NULL;
    size_t len = 0, n;
    if (!url16 || !size) { errno = ERROR_INVALID_PARAMETER; return 0; }
    url = from16(url16);
    if (!split_url(url, &host, &path)) { free(url); errno = ERROR_INVALID_PARAMETER; return 0; }
    pthread_mutex_lock(&lock);
    for (cookie *c = jar; c; c = c->next) {
        if (!domain_match(host, c->domain) || !path_match(path, c->path) || (c->httponly && !(flags & INTERNET_COOKIE_HTTPONLY))) continue;
        n = strlen(c->name) + strlen(c->value) + 3;
        out = realloc(out, len + n + 1);
        len += sprintf(out + len, "%s%s%s%s", len ? "; " : "", c->name, *c->name ? "=" : "", c->value);
    }
    pthread_mutex_unlock(&lock);
    free(url); free(host); free(path);
    if (!out) { errno = ERROR_NO_MORE_ITEMS; return 0; }
    n = to16(out, NULL);
    if (!buf) { *size = n + 1; free(out); return 1; }
    if (*size < n + 1) { *size = n + 1; free(out); errno = ERROR_INSUFFICIENT_BUFFER; return 0; }
    to16(out, buf);
    buf[n] = 0;
    *size = n;
    free(out);
    return 1;
}
