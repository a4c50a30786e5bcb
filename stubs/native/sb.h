/* Part of the native stand-ins (Cybevia.NFe.c, SSNFSe.c): a growing string buffer and its helpers.
   sbf appends printf-style text, clr empties the buffer, T reads it, z turns NULL into "". */
#include <stdio.h>
#include <stdlib.h>
#include <stdarg.h>

typedef struct { char *s; size_t n, c; } sb;
#define T(b) ((b).s ? (b).s : "")
static const char *z(const char *s) { return s ? s : ""; }
static void sbf(sb *b, const char *f, ...)
{
	for (;;) {
		va_list a; va_start(a, f);
		size_t room = b->c - b->n; int k = vsnprintf(b->s ? b->s + b->n : NULL, room, f, a); va_end(a);
		if ((size_t)k < room) { b->n += k; return; }
		b->c = (b->n + k + 1) * 2; b->s = realloc(b->s, b->c);
	}
}
static void clr(sb *b) { b->n = 0; if (b->s) *b->s = 0; }
