/*
 * Stand-in for the Windows kernel32 profile-string functions, for Mono on Linux.
 * Only the three functions that IniFile P/Invokes: GetPrivateProfileString,
 * WritePrivateProfileString and GetPrivateProfileSection (wide versions: strings are UTF-16).
 * The ini files are read and written as UTF-8 (a UTF-8 BOM is accepted and kept).
 * Mapped to these entries by the dllmap of RocketLauncherUI.exe.config; not used on Windows.
 * Build: gcc -shared -fPIC -O2 -o libkernel32profile.so profile.c
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <wctype.h>

typedef uint16_t WCHAR;

typedef struct {
    WCHAR *s;
    size_t n, cap;
} buf_t;

/* One line of the file: text [start,end) without its line break, next = start of the following line. */
typedef struct {
    size_t start, end, next;
    int kind;       /* 0 blank/comment/other, 1 section header, 2 key */
    int eq;         /* the key line has '=' */
    size_t ns, ne;  /* section or key name */
    size_t vs, ve;  /* value (after '=') */
} line_t;

static void put(buf_t *b, const WCHAR *s, size_t n)
{
    if (b->n + n + 1 > b->cap) {
        b->cap = (b->n + n + 1) * 2;
        b->s = realloc(b->s, b->cap * sizeof(WCHAR));
    }
    if (n)
        memcpy(b->s + b->n, s, n * sizeof(WCHAR));
    b->n += n;
}

static void putc16(buf_t *b, WCHAR c)
{
    put(b, &c, 1);
}

static size_t wlen(const WCHAR *s)
{
    size_t n = 0;
    while (s[n])
        n++;
    return n;
}

/* UTF-16 to a NUL-terminated UTF-8 string (malloc). */
static char *to_utf8(const WCHAR *s, size_t n, size_t *outlen)
{
    char *o = malloc(n * 3 + 1);
    size_t j = 0;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            o[j++] = (char)c;
        } else if (c < 0x800) {
            o[j++] = (char)(0xC0 | (c >> 6));
            o[j++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            o[j++] = (char)(0xE0 | (c >> 12));
            o[j++] = (char)(0x80 | ((c >> 6) & 0x3F));
            o[j++] = (char)(0x80 | (c & 0x3F));
        } else {
            o[j++] = (char)(0xF0 | (c >> 18));
            o[j++] = (char)(0x80 | ((c >> 12) & 0x3F));
            o[j++] = (char)(0x80 | ((c >> 6) & 0x3F));
            o[j++] = (char)(0x80 | (c & 0x3F));
        }
    }
    o[j] = 0;
    if (outlen)
        *outlen = j;
    return o;
}

/* Opens the file the program names: its paths are built with '\\', which Linux reads as '/'. */
static FILE *open_path(const WCHAR *path, const char *mode)
{
    char *p = to_utf8(path, wlen(path), NULL);
    for (char *c = p; *c; c++)
        if (*c == '\\')
            *c = '/';
    FILE *f = fopen(p, mode);
    free(p);
    return f;
}

/* Reads the whole file as UTF-16 text; bytes that are not UTF-8 are taken as Latin-1.
   Returns 0 when the file can't be opened. */
static int load(const WCHAR *path, buf_t *t, int *bom)
{
    FILE *f = open_path(path, "rb");
    memset(t, 0, sizeof(*t));
    *bom = 0;
    if (!f)
        return 0;
    size_t n = 0, cap = 4096;
    unsigned char *d = malloc(cap);
    size_t r;
    while ((r = fread(d + n, 1, cap - n, f)) > 0) {
        n += r;
        if (n == cap)
            d = realloc(d, cap *= 2);
    }
    fclose(f);
    size_t i = 0;
    if (n >= 3 && d[0] == 0xEF && d[1] == 0xBB && d[2] == 0xBF) {
        *bom = 1;
        i = 3;
    }
    put(t, NULL, 0);
    while (i < n) {
        uint32_t c = d[i];
        int k = c >= 0xF0 && c < 0xF5 ? 3 : c >= 0xE0 ? 2 : c >= 0xC2 && c < 0xE0 ? 1 : 0;
        if (c >= 0xF5)
            k = 0;
        int ok = k > 0 && i + k < n;
        for (int m = 1; ok && m <= k; m++)
            ok = (d[i + m] & 0xC0) == 0x80;
        if (ok) {
            c &= 0x3F >> k;
            for (int m = 1; m <= k; m++)
                c = (c << 6) | (d[i + m] & 0x3F);
            i += k + 1;
        } else {
            i++;
        }
        if (c >= 0x10000) {
            putc16(t, (WCHAR)(0xD800 + ((c - 0x10000) >> 10)));
            putc16(t, (WCHAR)(0xDC00 + ((c - 0x10000) & 0x3FF)));
        } else {
            putc16(t, (WCHAR)c);
        }
    }
    free(d);
    return 1;
}

static int save(const WCHAR *path, const buf_t *t, int bom)
{
    FILE *f = open_path(path, "wb");
    if (!f)
        return 0;
    size_t n;
    char *o = to_utf8(t->s, t->n, &n);
    int ok = (!bom || fwrite("\xEF\xBB\xBF", 1, 3, f) == 3) && fwrite(o, 1, n, f) == n;
    free(o);
    return fclose(f) == 0 && ok;
}

static int blank(WCHAR c)
{
    return c == ' ' || c == '\t';
}

static void parse_line(const buf_t *t, size_t pos, line_t *l)
{
    const WCHAR *s = t->s;
    size_t e = pos;
    while (e < t->n && s[e] != '\n')
        e++;
    l->start = pos;
    l->next = e < t->n ? e + 1 : e;
    if (e > pos && s[e - 1] == '\r')
        e--;
    l->end = e;
    l->kind = 0;
    size_t i = pos;
    while (i < e && blank(s[i]))
        i++;
    if (i == e || s[i] == ';' || s[i] == '#')
        return;
    if (s[i] == '[') {
        size_t j = ++i;
        while (j < e && s[j] != ']')
            j++;
        l->kind = 1;
        l->ve = l->vs = j;
        while (i < j && blank(s[i]))
            i++;
        while (j > i && blank(s[j - 1]))
            j--;
        l->ns = i;
        l->ne = j;
        return;
    }
    size_t q = i;
    while (q < e && s[q] != '=')
        q++;
    l->kind = 2;
    l->eq = q < e;
    l->ns = i;
    l->ne = q;
    while (l->ne > i && blank(s[l->ne - 1]))
        l->ne--;
    l->vs = q < e ? q + 1 : e;
    l->ve = e;
    while (l->vs < l->ve && blank(s[l->vs]))
        l->vs++;
    while (l->ve > l->vs && blank(s[l->ve - 1]))
        l->ve--;
}

/* Case-insensitive comparison of a name in the file with a name given by the caller. */
static int same(const WCHAR *a, size_t n, const WCHAR *b)
{
    size_t m = wlen(b);
    if (m != n)
        return 0;
    for (size_t i = 0; i < n; i++)
        if (a[i] != b[i] && towlower((wint_t)a[i]) != towlower((wint_t)b[i]))
            return 0;
    return 1;
}

/* Finds the first section header named sec; returns 0 when there is none. */
static int find_section(const buf_t *t, const WCHAR *sec, line_t *h)
{
    for (size_t pos = 0; pos < t->n; pos = h->next) {
        parse_line(t, pos, h);
        if (h->kind == 1 && same(t->s + h->ns, h->ne - h->ns, sec))
            return 1;
    }
    return 0;
}

/* Finds key in the section that starts after header h; last = the section's last non-blank line,
   end = where the section ends (next header or end of text). Returns 0 when the key is missing. */
static int find_key(const buf_t *t, const line_t *h, const WCHAR *key, line_t *k, line_t *last, size_t *end)
{
    *last = *h;
    size_t pos;
    for (pos = h->next; pos < t->n; pos = k->next) {
        parse_line(t, pos, k);
        if (k->kind == 1)
            break;
        if (k->kind == 2) {
            *last = *k;
            if (key && same(t->s + k->ns, k->ne - k->ns, key)) {
                *end = pos;
                return 1;
            }
        }
    }
    *end = pos;
    return 0;
}

/* Adds the keys of the section that starts after header h to list, each ended by a NUL;
   with values, a key that has '=' is given as key=value. */
static void list_keys(const buf_t *t, const line_t *h, buf_t *list, int values)
{
    line_t k;
    for (size_t pos = h->next; pos < t->n; pos = k.next) {
        parse_line(t, pos, &k);
        if (k.kind == 1)
            break;
        if (k.kind == 2) {
            put(list, t->s + k.ns, k.ne - k.ns);
            if (values && k.eq) {
                putc16(list, '=');
                put(list, t->s + k.vs, k.ve - k.vs);
            }
            putc16(list, 0);
        }
    }
}

/* Copies a list of NUL-separated strings and the closing NUL; a list too long is cut and still
   ends in two NULs (returns size - 2). Returns the characters copied, without the closing NUL. */
static uint32_t copy_list(const buf_t *l, WCHAR *ret, uint32_t size)
{
    if (size == 0)
        return 0;
    if (l->n + 1 <= size) {
        memcpy(ret, l->s, l->n * sizeof(WCHAR));
        ret[l->n] = 0;
        if (l->n == 0 && size > 1)
            ret[1] = 0;
        return (uint32_t)l->n;
    }
    if (size < 2) {
        ret[0] = 0;
        return 0;
    }
    memcpy(ret, l->s, (size - 2) * sizeof(WCHAR));
    ret[size - 2] = 0;
    ret[size - 1] = 0;
    return size - 2;
}

/* Copies one string, cut to size - 1 characters. */
static uint32_t copy_str(const WCHAR *s, size_t n, WCHAR *ret, uint32_t size)
{
    if (size == 0)
        return 0;
    if (n > size - 1)
        n = size - 1;
    if (n)
        memcpy(ret, s, n * sizeof(WCHAR));
    ret[n] = 0;
    return (uint32_t)n;
}

uint32_t GetPrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *def,
                                 WCHAR *ret, uint32_t size, const WCHAR *file)
{
    buf_t t, list = {0};
    int bom;
    line_t h, k, last;
    size_t end;
    uint32_t r;
    int have = file && load(file, &t, &bom);
    if (!section || !key) {
        put(&list, NULL, 0);
        if (have && !section) {
            for (size_t pos = 0; pos < t.n; pos = h.next) {
                parse_line(&t, pos, &h);
                if (h.kind == 1) {
                    put(&list, t.s + h.ns, h.ne - h.ns);
                    putc16(&list, 0);
                }
            }
        } else if (have && find_section(&t, section, &h)) {
            list_keys(&t, &h, &list, 0);
        }
        r = copy_list(&list, ret, size);
        free(list.s);
    } else if (have && find_section(&t, section, &h) && find_key(&t, &h, key, &k, &last, &end)) {
        const WCHAR *v = t.s + k.vs;
        size_t n = k.ve - k.vs;
        if (n >= 2 && v[0] == v[n - 1] && (v[0] == '"' || v[0] == '\'')) {
            v++;
            n -= 2;
        }
        r = copy_str(v, n, ret, size);
    } else {
        /* The default loses its trailing blanks. */
        size_t n = def ? wlen(def) : 0;
        while (n > 0 && blank(def[n - 1]))
            n--;
        r = copy_str(def, n, ret, size);
    }
    if (have)
        free(t.s);
    return r;
}

uint32_t GetPrivateProfileSection(const WCHAR *section, WCHAR *ret, uint32_t size, const WCHAR *file)
{
    buf_t t, list = {0};
    int bom;
    line_t h;
    put(&list, NULL, 0);
    int have = file && load(file, &t, &bom);
    if (have && section && find_section(&t, section, &h))
        list_keys(&t, &h, &list, 1);
    uint32_t r = copy_list(&list, ret, size);
    free(list.s);
    if (have)
        free(t.s);
    return r;
}

/* Replaces [a,b) of the text with s. */
static void splice(buf_t *t, size_t a, size_t b, const WCHAR *s, size_t n)
{
    buf_t o = {0};
    put(&o, t->s, a);
    put(&o, s, n);
    put(&o, t->s + b, t->n - b);
    free(t->s);
    *t = o;
}

static const WCHAR CRLF[] = {'\r', '\n'};

int WritePrivateProfileString(const WCHAR *section, const WCHAR *key, const WCHAR *value, const WCHAR *file)
{
    buf_t t, nl = {0};
    int bom;
    line_t h, k, last;
    size_t end;
    if (!section || !file)
        return 0;
    int have = load(file, &t, &bom);
    if (!have)
        put(&t, NULL, 0);
    int found = find_section(&t, section, &h);
    int haskey = found && find_key(&t, &h, key, &k, &last, &end);
    put(&nl, NULL, 0);
    if (!key) {
        /* A null key deletes the whole section. */
        if (!found) {
            free(t.s);
            return 1;
        }
        splice(&t, h.start, end, NULL, 0);
    } else if (!value) {
        /* A null value deletes the key. */
        if (!haskey) {
            free(t.s);
            return 1;
        }
        splice(&t, k.start, k.next, NULL, 0);
    } else if (haskey) {
        /* Replaces the value in place; the key keeps its spelling in the file. */
        put(&nl, t.s + k.ns, k.ne - k.ns);
        putc16(&nl, '=');
        put(&nl, value, wlen(value));
        splice(&t, k.start, k.end, nl.s, nl.n);
    } else {
        size_t at = found ? last.next : t.n;
        if (at > 0 && t.s[at - 1] != '\n')
            put(&nl, CRLF, 2);
        if (!found) {
            putc16(&nl, '[');
            put(&nl, section, wlen(section));
            putc16(&nl, ']');
            put(&nl, CRLF, 2);
        }
        put(&nl, key, wlen(key));
        putc16(&nl, '=');
        put(&nl, value, wlen(value));
        put(&nl, CRLF, 2);
        splice(&t, at, at, nl.s, nl.n);
    }
    int ok = save(file, &t, bom);
    free(t.s);
    free(nl.s);
    return ok;
}
