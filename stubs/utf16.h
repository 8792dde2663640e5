/*
 * UTF-16 and UTF-8 for the C stand-ins: Mono passes BStr and wide strings as UTF-16, and
 * libgdiplus takes UTF-16 file names, while the stand-ins keep their strings in UTF-8.
 */
#include <stddef.h>
#include <stdint.h>

/* n UTF-16 units (a surrogate pair makes one character) as NUL-terminated UTF-8 in out, which
   holds size bytes; the characters that do not fit with room for a 4-byte one are left out. */
static char *utf16_to_utf8(const uint16_t *s, size_t n, char *out, size_t size)
{
    size_t i, k = 0;
    for (i = 0; i < n && k + 5 < size; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) {
            out[k++] = (char)c;
        } else if (c < 0x800) {
            out[k++] = (char)(0xC0 | c >> 6);
            out[k++] = (char)(0x80 | (c & 0x3F));
        } else if (c < 0x10000) {
            out[k++] = (char)(0xE0 | c >> 12);
            out[k++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[k++] = (char)(0x80 | (c & 0x3F));
        } else {
            out[k++] = (char)(0xF0 | c >> 18);
            out[k++] = (char)(0x80 | (c >> 12 & 0x3F));
            out[k++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[k++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[k] = 0;
    return out;
}

/* NUL-terminated UTF-8 as NUL-terminated UTF-16 in out, which holds size units; the characters
   that do not fit with room for a surrogate pair are left out. Returns the units written. */
static size_t utf8_to_utf16(const char *s, uint16_t *out, size_t size)
{
    const unsigned char *p = (const unsigned char *)s;
    size_t n = 0;
    while (*p && n + 2 < size) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        if (more)
            c &= 0x3Fu >> more;
        while (more-- > 0 && (*p & 0xC0) == 0x80)
            c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000) {
            c -= 0x10000;
            out[n++] = (uint16_t)(0xD800 | c >> 10);
            c = 0xDC00 | (c & 0x3FF);
        }
        out[n++] = (uint16_t)c;
    }
    out[n] = 0;
    return n;
}
