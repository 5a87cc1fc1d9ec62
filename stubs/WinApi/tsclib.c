/* Stand-in for tsclib.dll, the TSC label printer's library (TscPrint.cs): there is no printer, so
 * each call appends the TSPL command it would send to a file. The file is named by the
 * environment variable TSC_LABEL_FILE; by default tsc_labels.txt beside this library (bin/). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <libgen.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static FILE *port;

void fit_byref(const char *s); /* winapi.c: hands a VBByRefStr buffer back in a form Mono reads */

static void label_path(char *out, size_t outsz)
{
    const char *env = getenv("TSC_LABEL_FILE");
    if (env && *env) { snprintf(out, outsz, "%s", env); return; }
    Dl_info info;
    char dir[4096] = ".";
    if (dladdr((void *)label_path, &info) && info.dli_fname) {
        snprintf(dir, sizeof dir, "%s", info.dli_fname);
        snprintf(dir, sizeof dir, "%s", dirname(dir));
    }
    snprintf(out, outsz, "%s/tsc_labels.txt", dir);
}

static void put(const char *fmt, ...)
{
    FILE *f = port;
    char path[4096];
    if (!f) { label_path(path, sizeof path); f = fopen(path, "ab"); if (!f) return; }
    va_list ap;
    va_start(ap, fmt);
    vfprintf(f, fmt, ap);
    va_end(ap);
    fputs("\r\n", f);
    if (f != port) fclose(f); else fflush(f);
}

/* 1: the port (the label file) is open. */
int openport(const char *printer)
{
    char path[4096];
    if (port) fclose(port);
    label_path(path, sizeof path);
    port = fopen(path, "ab");
    if (!port) { fit_byref(printer); return 0; }
    put("; openport %s", printer ? printer : "");
    fit_byref(printer);
    return 1;
}

int closeport(void)
{
    if (!port) return 0;
    put("; closeport");
    fclose(port);
    port = NULL;
    return 1;
}

int sendcommand(const char *command) { put("%s", command ? command : ""); fit_byref(command); return 1; }

int setup(const char *width, const char *height, const char *speed, const char *density,
          const char *sensor, const char *vertical, const char *offset)
{
    put("SIZE %s mm, %s mm", width, height);
    put("SPEED %s", speed);
    put("DENSITY %s", density);
    if (atoi(sensor) == 0) put("GAP %s mm, %s mm", vertical, offset);
    else put("BLINE %s mm, %s mm", vertical, offset);
    fit_byref(width); fit_byref(height); fit_byref(speed); fit_byref(density); fit_byref(sensor); fit_byref(vertical); fit_byref(offset); return 1;
}

int clearbuffer(void) { put("CLS"); return 1; }

int downloadpcx(const char *file, const char *image) { put("DOWNLOAD \"%s\" ; from %s", image, file); fit_byref(file); fit_byref(image); return 1; }

int barcode(const char *x, const char *y, const char *type, const char *height, const char *readable,
            const char *rotation, const char *narrow, const char *wide, const char *code)
{
    put("BARCODE %s,%s,\"%s\",%s,%s,%s,%s,%s,\"%s\"", x, y, type, height, readable, rotation, narrow, wide, code);
    fit_byref(x); fit_byref(y); fit_byref(type); fit_byref(height); fit_byref(readable); fit_byref(rotation); fit_byref(narrow); fit_byref(wide); fit_byref(code); return 1;
}

int printerfont(const char *x, const char *y, const char *font, const char *rotation, const char *xmul,
                const char *ymul, const char *content)
{
    put("TEXT %s,%s,\"%s\",%s,%s,%s,\"%s\"", x, y, font, rotation, xmul, ymul, content);
    fit_byref(x); fit_byref(y); fit_byref(font); fit_byref(rotation); fit_byref(xmul); fit_byref(ymul); fit_byref(content); return 1;
}

int printlabel(const char *sets, const char *copies) { put("PRINT %s,%s", sets, copies); fit_byref(sets); fit_byref(copies); return 1; }

int formfeed(void) { put("FORMFEED"); return 1; }

int nobackfeed(void) { put("SET TEAR OFF"); return 1; }

/* The real library draws the text with a Windows font into a bitmap; written here as what it draws. */
int windowsfont(int x, int y, int height, int rotation, int style, int underline, const char *face,
                const char *text)
{
    put("WINDOWSFONT %d,%d,%d,%d,%d,%d,\"%s\",\"%s\"", x, y, height, rotation, style, underline, face, text);
    fit_byref(face); fit_byref(text); return 1;
}
