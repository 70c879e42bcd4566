/* Stand-in for Windows' winmm.dll mciSendString, written for this Debian/Mono machine.
 * Plays nothing: it only keeps per-alias device state (mode, position, length, speed,
 * time format, repeat, window) so the program's MCI status queries get sensible answers.
 * Build: gcc -shared -fPIC -O2 -o libwinmm.so winmm.c  (map winmm.dll to it with a dllmap). */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <time.h>

#define MCIERR_UNRECOGNIZED_KEYWORD 259
#define MCIERR_UNRECOGNIZED_COMMAND 261
#define MCIERR_INVALID_DEVICE_NAME  263
#define MCIERR_OUT_OF_MEMORY        264
#define MCIERR_FILE_NOT_FOUND       275
#define MCIERR_DUPLICATE_ALIAS      289

#define MAX_DEVS 32
#define MAX_TOKS 16
#define TOK_LEN  1024

enum { STOPPED, PLAYING, PAUSED };

struct device {
    int used;
    char alias[256];
    int mode;
    double pos;         /* position (ms) at time 'since' */
    double since;       /* monotonic ms when pos was last brought up to date */
    long long length;   /* stand-in duration: file size / 16, in ms */
    long long speed;    /* 1000 = normal */
    char time_format[64];
    int repeat;
    long long hwnd;
};

static struct {
    pthread_mutex_t lock;
    struct device dev[MAX_DEVS];
} table = { .lock = PTHREAD_MUTEX_INITIALIZER };

static double now_ms(void)
{
    struct timespec ts;
    clock_gettime(CLOCK_MONOTONIC, &ts);
    return ts.tv_sec * 1000.0 + ts.tv_nsec / 1e6;
}

/* Bring pos up to date for a playing device: advance by elapsed time x speed. */
static void advance(struct device *d)
{
    double t = now_ms();
    if (d->mode == PLAYING) {
        d->pos += (t - d->since) * d->speed / 1000.0;
        if (d->pos >= d->length) {
            if (d->repeat)
                d->pos -= (double)d->length * (long long)(d->pos / d->length);
            else {
                d->pos = d->length;
                d->mode = STOPPED;
            }
        }
    }
    d->since = t;
}

static struct device *find(const char *alias)
{
    for (int i = 0; i < MAX_DEVS; i++)
        if (table.dev[i].used && strcasecmp(table.dev[i].alias, alias) == 0)
            return &table.dev[i];
    return NULL;
}

/* Split a command into words; "double quoted" words may hold spaces (quotes dropped). */
static int split(const char *s, char tok[MAX_TOKS][TOK_LEN])
{
    int n = 0;
    while (*s && n < MAX_TOKS) {
        while (*s == ' ' || *s == '\t') s++;
        if (!*s) break;
        int len = 0, quoted = 0;
        while (*s && (quoted || (*s != ' ' && *s != '\t'))) {
            if (*s == '"') quoted = !quoted;
            else if (len < TOK_LEN - 1) tok[n][len++] = *s;
            s++;
        }
        tok[n++][len] = '\0';
    }
    return n;
}

static void answer(char *ret, int cap, const char *text)
{
    if (ret && cap > 0)
        snprintf(ret, (size_t)cap, "%s", text);
}

static void answer_num(char *ret, int cap, long long v)
{
    char buf[32];
    snprintf(buf, sizeof buf, "%lld", v);
    answer(ret, cap, buf);
}

static long do_open(char tok[MAX_TOKS][TOK_LEN], int n)
{
    const char *alias = tok[1];
    struct stat st;
    for (int i = 2; i + 1 < n; i++)
        if (strcasecmp(tok[i], "alias") == 0)
            alias = tok[i + 1];
    if (stat(tok[1], &st) != 0 || !S_ISREG(st.st_mode))
        return MCIERR_FILE_NOT_FOUND;
    if (find(alias))
        return MCIERR_DUPLICATE_ALIAS;
    for (int i = 0; i < MAX_DEVS; i++) {
        struct device *d = &table.dev[i];
        if (d->used) continue;
        memset(d, 0, sizeof *d);
        d->used = 1;
        snprintf(d->alias, sizeof d->alias, "%s", alias);
        d->mode = STOPPED;
        d->length = st.st_size / 16 > 0 ? st.st_size / 16 : 1;
        d->speed = 1000;
        strcpy(d->time_format, "milliseconds");
        d->since = now_ms();
        return 0;
    }
    return MCIERR_OUT_OF_MEMORY;
}

static long do_status(struct device *d, char tok[MAX_TOKS][TOK_LEN], int n, char *ret, int cap)
{
    static const char *modes[] = { "stopped", "playing", "paused" };
    const char *what = n > 2 ? tok[2] : "";
    if (strcasecmp(what, "length") == 0) answer_num(ret, cap, d->length);
    else if (strcasecmp(what, "position") == 0) answer_num(ret, cap, (long long)d->pos);
    else if (strcasecmp(what, "speed") == 0) answer_num(ret, cap, d->speed);
    else if (strcasecmp(what, "mode") == 0) answer(ret, cap, modes[d->mode]);
    else if (strcasecmp(what, "time") == 0 && n > 3 && strcasecmp(tok[3], "format") == 0)
        answer(ret, cap, d->time_format);
    else return MCIERR_UNRECOGNIZED_KEYWORD;
    return 0;
}

static long do_set(struct device *d, char tok[MAX_TOKS][TOK_LEN], int n)
{
    if (n > 3 && strcasecmp(tok[2], "speed") == 0) {
        d->speed = atoll(tok[3]);
        return 0;
    }
    if (n > 4 && strcasecmp(tok[2], "time") == 0 && strcasecmp(tok[3], "format") == 0) {
        d->time_format[0] = '\0';
        for (int i = 4; i < n; i++) {
            if (i > 4) strncat(d->time_format, " ", sizeof d->time_format - strlen(d->time_format) - 1);
            strncat(d->time_format, tok[i], sizeof d->time_format - strlen(d->time_format) - 1);
        }
        return 0;
    }
    return MCIERR_UNRECOGNIZED_KEYWORD;
}

static long dispatch(char tok[MAX_TOKS][TOK_LEN], int n, char *ret, int cap)
{
    const char *cmd = n > 0 ? tok[0] : "";
    if (strcasecmp(cmd, "open") == 0)
        return n > 1 ? do_open(tok, n) : MCIERR_UNRECOGNIZED_KEYWORD;

    static const char *known[] = { "window", "play", "stop", "pause", "resume", "close",
                                   "status", "seek", "set", NULL };
    int ok = 0;
    for (int i = 0; known[i]; i++)
        if (strcasecmp(cmd, known[i]) == 0) ok = 1;
    if (!ok)
        return MCIERR_UNRECOGNIZED_COMMAND;

    if (strcasecmp(cmd, "close") == 0 && n > 1 && strcasecmp(tok[1], "all") == 0) {
        for (int i = 0; i < MAX_DEVS; i++) table.dev[i].used = 0;
        return 0;
    }
    struct device *d = n > 1 ? find(tok[1]) : NULL;
    if (!d) {
        if (strcasecmp(cmd, "status") == 0 && n > 2 && strcasecmp(tok[2], "mode") == 0)
            answer(ret, cap, "not ready");     /* the only answer given for an unknown alias */
        return MCIERR_INVALID_DEVICE_NAME;
    }
    advance(d);

    if (strcasecmp(cmd, "window") == 0) {
        if (n > 3 && strcasecmp(tok[2], "handle") == 0) d->hwnd = atoll(tok[3]);
    } else if (strcasecmp(cmd, "play") == 0) {
        d->repeat = n > 2 && strcasecmp(tok[n - 1], "repeat") == 0;
        if (d->pos >= d->length) d->pos = 0;  /* at the end: play again from the start */
        d->mode = PLAYING;
    } else if (strcasecmp(cmd, "stop") == 0) {
        d->mode = STOPPED;                     /* MCI stop keeps the position */
    } else if (strcasecmp(cmd, "pause") == 0) {
        if (d->mode == PLAYING) d->mode = PAUSED;
    } else if (strcasecmp(cmd, "resume") == 0) {
        if (d->mode == PAUSED) d->mode = PLAYING;
    } else if (strcasecmp(cmd, "close") == 0) {
        d->used = 0;
    } else if (strcasecmp(cmd, "status") == 0) {
        return do_status(d, tok, n, ret, cap);
    } else if (strcasecmp(cmd, "seek") == 0) {
        const char *to = n > 3 && strcasecmp(tok[2], "to") == 0 ? tok[3] : "";
        long long p = strcasecmp(to, "end") == 0 ? d->length : atoll(to);
        d->pos = p < 0 ? 0 : p > d->length ? d->length : p;
        d->mode = STOPPED;
    } else {
        return do_set(d, tok, n);
    }
    return 0;
}

int mciSendString(const char *command, char *returnString, int capacity, void *hwndCallback)
{
    char tok[MAX_TOKS][TOK_LEN];
    (void)hwndCallback;
    answer(returnString, capacity, "");
    if (!command)
        return MCIERR_UNRECOGNIZED_COMMAND;
    int n = split(command, tok);
    pthread_mutex_lock(&table.lock);
    long rc = dispatch(tok, n, returnString, capacity);
    pthread_mutex_unlock(&table.lock);
    return (int)rc;
}
