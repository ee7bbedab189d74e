/*
 * Stand-in for the card terminal, its native COM library and Windows' CoCreateInstance, so that
 * the classes in src/ run under Mono on Linux. It is not the terminal: a plain in-process terminal
 * that speaks no protocol and opens no port, with one test card, a batch of transactions kept in
 * memory and a screen of 4 rows of 20 columns. Mono looks up ole32.dll as libole32.so, so build it
 * with `gcc -shared -fPIC -o stubs/libole32.so stubs/ole32.c` and put stubs/ on LD_LIBRARY_PATH.
 *
 * CoCreateInstance creates the object for BPOS1LibClass's CLSID; its vtable is IUnknown, IDispatch
 * (not implemented: calls are early-bound), then one function per IBPOS1Lib member in the order of
 * src/IBPOS1Lib.2.cs. Every member returns S_OK; outcomes go through LastResult and the other
 * properties. Strings cross as BSTRs and are kept here as UTF-8.
 */
#define _GNU_SOURCE
#include <errno.h>
#include <stdarg.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/select.h>
#include <time.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint16_t *BSTR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT)0x80004001)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)

static const GUID CLSID_BPOS1LibClass = { 0x98333cf4, 0x45fe, 0x4996, { 0xb5, 0x76, 0x79, 0x3b, 0xd1, 0xc0, 0x8e, 0xa7 } };
static const GUID IID_IBPOS1Lib = { 0xD7286B6D, 0xC803, 0x46B8, { 0x8A, 0x34, 0x65, 0x5B, 0xC2, 0xED, 0x9C, 0x81 } };
static const GUID IID_IUnknown = { 0x00000000, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IDispatch = { 0x00020400, 0, 0, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };

/* The test card. */
static const char CARD_PAN[] = "4111111111111111";
static const char CARD_HOLDER[] = "TEST CARDHOLDER";
static const char CARD_ISSUER[] = "TEST BANK";
static const char CARD_EXP[] = "2912";
static const char CARD_TRACK3[] = "0141111111111111111=29121010000000000";
static const char CARD_AID[] = "A0000000031010";
enum { CARD_ENTRY_MODE = 5 };

static const char *const ERRORS[2][8] = {
    { "No connection to the terminal", "Invalid parameter", "Transaction not found", "Insufficient funds",
      "Control mode is off", "No key pressed", "Cannot read the file", "No application selected" },
    { "Sin conexión con el terminal", "Parámetro no válido", "Transacción no encontrada", "Fondos insuficientes",
      "El modo de control está desactivado", "No se pulsó ninguna tecla", "No se puede leer el archivo",
      "Ninguna aplicación seleccionada" },
};
static const char *const TYPES[] = { "", "PURCHASE", "REFUND", "COMPLETION", "SERVICE", "DEPOSIT", "CASH ADVANCE" };
static const char *const STATUSES[] = { "OPEN", "CONFIRMED", "CANCELLED" };
static const char *const SCREENS[] = { "Welcome", "Insert card", "Thank you" };

enum { ROWS = 4, COLS = 20 };

/* TerminalID and MerchantID, made from the merchant index. */
#define TID "T%07u"
#define MID "M%09u"

typedef struct {
    uint8_t merch, type, status;
    uint32_t inv, amount, add;
    char rrn[13], auth[7], when[20];
    char *data;
} Txn;

typedef struct Terminal {
    void *const *vtbl;
    uint32_t refs;
    uint8_t result, error, lang, slip, stat, open, ctrl, key, ecr, term, card, mac;
    char *stat_text;
    Txn *batch, view;
    int count, cap, cur, id_merch;
    uint32_t next_inv, batch_num, txn_num, completed, amt[3], num[3], balance[256];
    uint16_t screen[ROWS][COLS];
    char *currency, *receipt, *extra, *xml, *app, *scenario, *info, *sent, *data_file, *key_text, *pan_hash,
        *crypted, *settled[256];
    FILE *log;
} Terminal;

/* ---- strings ---- */

static char *narrow(const uint16_t *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    char *o = malloc(3 * n + 1), *p = o;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80)
            *p++ = c;
        else if (c < 0x800)
            *p++ = 0xC0 | c >> 6, *p++ = 0x80 | (c & 0x3F);
        else if (c < 0x10000)
            *p++ = 0xE0 | c >> 12, *p++ = 0x80 | (c >> 6 & 0x3F), *p++ = 0x80 | (c & 0x3F);
        else
            *p++ = 0xF0 | c >> 18, *p++ = 0x80 | (c >> 12 & 0x3F), *p++ = 0x80 | (c >> 6 & 0x3F), *p++ = 0x80 | (c & 0x3F);
    }
    *p = 0;
    return o;
}

/* A new BSTR as Mono frees it on Linux: the byte length in the 4 bytes before the text. A byte that
 * does not start a whole UTF-8 sequence stands for itself. */
static BSTR bstr(const char *s)
{
    const unsigned char *q = (const unsigned char *)(s ? s : "");
    uint32_t *block = malloc(4 + 2 * strlen((const char *)q) + 2);
    uint16_t *o = (uint16_t *)(block + 1), *p = o;
    while (*q) {
        uint32_t c = *q++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0, got = 0;
        while (got < more && (q[got] & 0xC0) == 0x80)
            got++;
        if (got < more)
            more = 0;
        if (more)
            c &= 0x3F >> more;
        while (more-- > 0)
            c = c << 6 | (*q++ & 0x3F);
        if (c >= 0x10000)
            *p++ = 0xD800 + ((c - 0x10000) >> 10), c = 0xDC00 + (c & 0x3FF);
        *p++ = c;
    }
    *p = 0;
    *block = 2 * (p - o);
    return o;
}

static void take(char **dst, char *owned)
{
    free(*dst);
    *dst = owned;
}

/* Formats into *dst; the arguments may name *dst itself. */
static void put(char **dst, const char *fmt, ...)
{
    va_list a;
    char *s;
    va_start(a, fmt);
    take(dst, vasprintf(&s, fmt, a) < 0 ? NULL : s);
    va_end(a);
}

static int empty(const uint16_t *s) { return !s || !*s; }

/* ---- outcome ---- */

static int fail(Terminal *t, uint8_t code)
{
    t->result = 1;
    t->error = code;
    return 0;
}

/* Every operation starts here: clears the outcome, logs its name, and checks the link. */
static int begin(Terminal *t, const char *name, int link)
{
    t->result = t->error = t->slip = 0;
    if (t->log) {
        fprintf(t->log, "%s\n", name);
        fflush(t->log);
    }
    return link && !t->open ? fail(t, 1) : 1;
}

static void connect(Terminal *t, int valid)
{
    if (valid)
        t->open = 1;
    else
        fail(t, 2);
}

static int control(Terminal *t, const char *name) { return begin(t, name, 1) && (t->ctrl || fail(t, 5)); }

static void status(Terminal *t, uint8_t code, char *owned)
{
    t->stat = code;
    take(&t->stat_text, owned);
}

/* ---- transactions ---- */

static void show(Terminal *t, int i)
{
    free(t->view.data);
    t->view = t->batch[i];
    t->view.data = strdup(t->view.data ? t->view.data : "");
    t->cur = i;
    t->id_merch = t->view.merch;
    t->card = 1;
}

static int find(Terminal *t, uint32_t inv, uint8_t merch)
{
    for (int i = 0; i < t->count; i++)
        if (t->batch[i].inv == inv && t->batch[i].merch == merch)
            return i;
    return -1;
}

static int transact(Terminal *t, uint8_t type, uint8_t merch, uint32_t amount, uint32_t add, const char *data)
{
    if (amount == 0)
        return fail(t, 2);
    if (t->count == t->cap)
        t->batch = realloc(t->batch, (t->cap = t->cap * 2 + 8) * sizeof *t->batch);
    Txn *x = &t->batch[t->count];
    time_t now = time(NULL);
    *x = (Txn) { merch, type, 0, t->next_inv++, amount, add };
    snprintf(x->rrn, sizeof x->rrn, "%06lu%06u", (unsigned long)now % 1000000, x->inv % 1000000);
    snprintf(x->auth, sizeof x->auth, "%06u", (unsigned)rand() % 1000000);
    strftime(x->when, sizeof x->when, "%Y-%m-%d %H:%M:%S", localtime(&now));
    x->data = strdup(data);
    show(t, t->count++);
    status(t, 1, strdup("Approved"));
    return 1;
}

static int current(Terminal *t) { return t->cur >= 0 || fail(t, 3); }

static char *receipt(Terminal *t, const Txn *x)
{
    char *s = NULL;
    put(&s, "MERCHANT " MID "\nTERMINAL " TID "\nTYPE %s\nAMOUNT %u\nADD AMOUNT %u\nINVOICE %u\nRRN %s\nAUTH CODE %s\n"
        "DATE TIME %s\n%s", x->merch, x->merch, TYPES[x->type], x->amount, x->add, x->inv, x->rrn, x->auth, x->when,
        t->extra ? t->extra : "");
    return s;
}

/* Fills the Totals properties from the merchant's transactions and returns their report. */
static char *totals(Terminal *t, uint8_t merch, const char *title)
{
    memset(t->amt, 0, sizeof t->amt);
    memset(t->num, 0, sizeof t->num);
    for (int i = 0; i < t->count; i++) {
        Txn *x = &t->batch[i];
        if (x->merch != merch)
            continue;
        int kind = x->status == 2 ? 2 : x->type == 2 || x->type == 5 ? 1 : 0;
        t->amt[kind] += x->amount + x->add;
        t->num[kind]++;
    }
    char *s = NULL;
    put(&s, "%s\nMERCHANT " MID "\nBATCH %u\nDEBIT %u %u\nCREDIT %u %u\nCANCELLED %u %u\n", title, merch, t->batch_num,
        t->num[0], t->amt[0], t->num[1], t->amt[1], t->num[2], t->amt[2]);
    return s;
}

static void print(Terminal *t, char *owned)
{
    take(&t->receipt, owned);
    t->slip = 1;
}

/* Keeps a required text in *dst; an empty one is error 2. */
static int keep(Terminal *t, char **dst, const uint16_t *text)
{
    if (empty(text))
        return fail(t, 2);
    take(dst, narrow(text));
    return 1;
}

/* ---- IUnknown and IDispatch ---- */

static HRESULT QueryInterface(Terminal *t, const GUID *iid, void **out)
{
    if (memcmp(iid, &IID_IUnknown, sizeof *iid) && memcmp(iid, &IID_IDispatch, sizeof *iid)
        && memcmp(iid, &IID_IBPOS1Lib, sizeof *iid)) {
        *out = NULL;
        return E_NOINTERFACE;
    }
    *out = t;
    t->refs++;
    return S_OK;
}

static uint32_t AddRef(Terminal *t) { return ++t->refs; }

static uint32_t Release(Terminal *t)
{
    if (--t->refs)
        return t->refs;
    for (int i = 0; i < t->count; i++)
        free(t->batch[i].data);
    char **own[] = { &t->stat_text, &t->view.data, &t->currency, &t->receipt, &t->extra, &t->xml, &t->app,
                     &t->scenario, &t->info, &t->sent, &t->data_file, &t->key_text, &t->pan_hash, &t->crypted };
    for (size_t i = 0; i < sizeof own / sizeof *own; i++)
        free(*own[i]);
    for (int i = 0; i < 256; i++)
        free(t->settled[i]);
    if (t->log)
        fclose(t->log);
    free(t->batch);
    free(t);
    return 0;
}

static HRESULT NotImplemented(void) { return E_NOTIMPL; }

/* ---- IBPOS1Lib, in slot order ---- */

#define GET(name, type, value) \
    static HRESULT name(Terminal *t, type *out) { *out = (value); return S_OK; }
#define GET_STR(name, value) \
    static HRESULT name(Terminal *t, BSTR *out) { *out = bstr(value); return S_OK; }
#define SHOWN(text) (t->card ? (text) : "")

static HRESULT CommOpen(Terminal *t, uint8_t port, int32_t baud)
{
    if (begin(t, "CommOpen", 0))
        connect(t, port >= 1 && baud > 0);
    return S_OK;
}

static HRESULT CommOpenTCP(Terminal *t, const uint16_t *ip, const uint16_t *port)
{
    if (!begin(t, "CommOpenTCP", 0))
        return S_OK;
    size_t n = 0;
    uint32_t value = 0;
    while (port && port[n] >= '0' && port[n] <= '9' && n < 6)
        value = value * 10 + port[n++] - '0';
    connect(t, !empty(ip) && n && !port[n] && value >= 1 && value <= 65535);
    return S_OK;
}

static HRESULT CommOpenAuto(Terminal *t, int32_t baud)
{
    if (begin(t, "CommOpenAuto", 0))
        connect(t, baud > 0);
    return S_OK;
}

static HRESULT CommClose(Terminal *t)
{
    if (begin(t, "CommClose", 1))
        t->open = 0;
    return S_OK;
}

static HRESULT Purchase(Terminal *t, uint32_t amount, uint32_t add, uint8_t merch)
{
    if (begin(t, "Purchase", 1))
        transact(t, 1, merch, amount, add, "");
    return S_OK;
}

static HRESULT Refund(Terminal *t, uint32_t amount, uint32_t add, uint8_t merch, const uint16_t *rrn)
{
    if (begin(t, "Refund", 1) && (!empty(rrn) || fail(t, 2)))
        transact(t, 2, merch, amount, add, "");
    return S_OK;
}

static HRESULT Void(Terminal *t, uint32_t inv, uint8_t merch)
{
    if (!begin(t, "Void", 1))
        return S_OK;
    int i = find(t, inv, merch);
    if (i < 0 || t->batch[i].status == 2)
        return fail(t, 3), S_OK;
    t->batch[i].status = 2;
    show(t, i);
    return S_OK;
}

static HRESULT Settlement(Terminal *t, uint8_t merch)
{
    if (!begin(t, "Settlement", 1))
        return S_OK;
    take(&t->settled[merch], totals(t, merch, "SETTLEMENT"));
    int kept = 0, cur = -1;
    for (int i = 0; i < t->count; i++) {
        if (t->batch[i].merch == merch) {
            free(t->batch[i].data);
            continue;
        }
        if (i == t->cur)
            cur = kept;
        t->batch[kept++] = t->batch[i];
    }
    t->count = kept;
    t->cur = cur;
    t->batch_num++;
    return S_OK;
}

static HRESULT PrintBatchTotals(Terminal *t, uint8_t merch)
{
    if (begin(t, "PrintBatchTotals", 1))
        print(t, totals(t, merch, "BATCH TOTALS"));
    return S_OK;
}

static HRESULT Confirm(Terminal *t)
{
    if (begin(t, "Confirm", 1) && current(t)) {
        t->batch[t->cur].status = 1;
        show(t, t->cur);
    }
    return S_OK;
}

static HRESULT Cancel(Terminal *t)
{
    if (begin(t, "Cancel", 1) && current(t)) {
        t->batch[t->cur].status = 2;
        show(t, t->cur);
    }
    return S_OK;
}

GET(get_LastResult, uint8_t, t->result)
GET(get_LastErrorCode, uint8_t, t->error)
GET_STR(get_LastErrorDescription, t->error ? ERRORS[t->lang][t->error - 1] : "")
GET(get_LastStatMsgCode, uint8_t, t->stat)
GET_STR(get_LastStatMsgDescription, t->stat_text)
GET(get_ResponseCode, uint32_t, 0)

static HRESULT get_PAN(Terminal *t, BSTR *out)
{
    char pan[sizeof CARD_PAN] = "";
    if (t->card) {
        memcpy(pan, CARD_PAN, sizeof pan);
        memset(pan + 6, '*', sizeof pan - 1 - 10);
    }
    *out = bstr(pan);
    return S_OK;
}

GET_STR(get_DateTime, t->view.when)

static HRESULT shown_id(Terminal *t, const char *format, BSTR *out)
{
    char id[16] = "";
    if (t->id_merch >= 0)
        snprintf(id, sizeof id, format, t->id_merch);
    *out = bstr(id);
    return S_OK;
}

static HRESULT get_TerminalID(Terminal *t, BSTR *out) { return shown_id(t, TID, out); }
static HRESULT get_MerchantID(Terminal *t, BSTR *out) { return shown_id(t, MID, out); }

GET_STR(get_AuthCode, t->view.auth)
GET_STR(get_ExpDate, SHOWN(CARD_EXP))
GET_STR(get_CardHolder, SHOWN(CARD_HOLDER))
GET_STR(get_IssuerName, SHOWN(CARD_ISSUER))
GET(get_InvoiceNum, uint32_t, t->view.inv)
GET_STR(get_RRN, t->view.rrn)
GET(get_TotalsDebitAmt, uint32_t, t->amt[0])
GET(get_TotalsDebitNum, uint32_t, t->num[0])
GET(get_TotalsCreditAmt, uint32_t, t->amt[1])
GET(get_TotalsCreditNum, uint32_t, t->num[1])
GET(get_TotalsCancelledAmt, uint32_t, t->amt[2])
GET(get_TotalsCancelledNum, uint32_t, t->num[2])
GET(get_SignVerif, uint8_t, 0)
GET(get_TxnNum, uint32_t, t->txn_num)

static HRESULT GetTxnNum(Terminal *t)
{
    if (begin(t, "GetTxnNum", 1))
        t->txn_num = t->count;
    return S_OK;
}

static HRESULT GetTxnDataByOrder(Terminal *t, uint32_t order)
{
    if (begin(t, "GetTxnDataByOrder", 1))
        order >= 1 && order <= (uint32_t)t->count ? show(t, order - 1) : (void)fail(t, 3);
    return S_OK;
}

static HRESULT GetTxnDataByInv(Terminal *t, uint32_t inv, uint8_t merch)
{
    int i = find(t, inv, merch);
    if (begin(t, "GetTxnDataByInv", 1))
        i >= 0 ? show(t, i) : (void)fail(t, 3);
    return S_OK;
}

static HRESULT GetBatchTotals(Terminal *t, uint8_t merch)
{
    if (begin(t, "GetBatchTotals", 1))
        free(totals(t, merch, "BATCH TOTALS"));
    return S_OK;
}

static HRESULT CheckConnection(Terminal *t, uint8_t merch)
{
    if (begin(t, "CheckConnection", 1))
        t->id_merch = merch;
    return S_OK;
}

static HRESULT PrintLastSettleCopy(Terminal *t, uint8_t merch)
{
    if (begin(t, "PrintLastSettleCopy", 1))
        t->settled[merch] ? print(t, strdup(t->settled[merch])) : (void)fail(t, 3);
    return S_OK;
}

static HRESULT PrintBatchJournal(Terminal *t, uint8_t merch)
{
    if (!begin(t, "PrintBatchJournal", 1))
        return S_OK;
    char *s = NULL;
    put(&s, "BATCH JOURNAL\nMERCHANT " MID "\nBATCH %u\n", merch, t->batch_num);
    for (int i = 0; i < t->count; i++) {
        Txn *x = &t->batch[i];
        if (x->merch == merch)
            put(&s, "%s%u %s %u %u %s %s\n", s, x->inv, TYPES[x->type], x->amount, x->add, x->rrn, STATUSES[x->status]);
    }
    print(t, s);
    return S_OK;
}

GET(get_Amount, uint32_t, t->view.amount)
GET(get_AddAmount, uint32_t, t->view.add)

static HRESULT ReqCurrReceipt(Terminal *t)
{
    if (begin(t, "ReqCurrReceipt", 1) && current(t))
        take(&t->receipt, receipt(t, &t->batch[t->cur]));
    return S_OK;
}

GET_STR(get_Receipt, t->receipt)
GET_STR(get_emvAID, SHOWN(CARD_AID))
GET(get_EntryMode, uint8_t, t->card ? CARD_ENTRY_MODE : 0)
GET(get_TxnType, uint8_t, t->view.type)

static HRESULT ReqReceiptByInv(Terminal *t, uint32_t inv, uint8_t merch)
{
    int i = find(t, inv, merch);
    if (begin(t, "ReqReceiptByInv", 1))
        i >= 0 ? take(&t->receipt, receipt(t, &t->batch[i])) : (void)fail(t, 3);
    return S_OK;
}

static HRESULT SetErrorLang(Terminal *t, uint8_t lang)
{
    if (begin(t, "SetErrorLang", 0))
        lang <= 1 ? (void)(t->lang = lang) : (void)fail(t, 2);
    return S_OK;
}

static HRESULT SetControlMode(Terminal *t, int16_t on)
{
    if (begin(t, "SetControlMode", 0))
        t->ctrl = on != 0;
    return S_OK;
}

GET(get_TermStatus, uint8_t, t->term)

/* The stand-in's keypad is standard input. */
static HRESULT ReadKey(Terminal *t, uint8_t timeout)
{
    if (!control(t, "ReadKey"))
        return S_OK;
    fd_set in;
    FD_ZERO(&in);
    FD_SET(0, &in);
    struct timeval wait = { timeout, 0 };
    unsigned char c = 0;
    int ready;
    /* Mono stops threads with signals, which cut select short; Linux leaves in wait the time not yet waited. */
    while ((ready = select(1, &in, NULL, NULL, &wait)) < 0 && errno == EINTR)
        FD_SET(0, &in);
    if (ready <= 0 || read(0, &c, 1) != 1)
        fail(t, 6);
    t->key = c;
    return S_OK;
}

static HRESULT DisplayText(Terminal *t, uint8_t beep)
{
    (void)beep;
    if (!control(t, "DisplayText"))
        return S_OK;
    uint16_t text[ROWS * (COLS + 1)], *p = text;
    for (int row = 0; row < ROWS; row++) {
        int n = COLS;
        while (n > 0 && t->screen[row][n - 1] == ' ')
            n--;
        memcpy(p, t->screen[row], n * sizeof *p);
        p += n;
        *p++ = row < ROWS - 1 ? '\n' : 0;
    }
    status(t, 2, narrow(text));
    return S_OK;
}

static HRESULT SetLine(Terminal *t, uint8_t row, uint8_t col, const uint16_t *text, uint8_t invert)
{
    (void)invert;
    if (!control(t, "SetLine"))
        return S_OK;
    if (row >= ROWS || col >= COLS)
        return fail(t, 2), S_OK;
    for (int i = 0; text && text[i] && col + i < COLS; i++)
        t->screen[row][col + i] = text[i];
    return S_OK;
}

GET(get_Key, uint8_t, t->key)

static HRESULT ExchangeStatuses(Terminal *t, uint8_t ecr)
{
    if (begin(t, "ExchangeStatuses", 1))
        t->ecr = ecr;
    return S_OK;
}

static HRESULT Completion(Terminal *t, uint8_t merch, uint32_t amount, const uint16_t *rrn, uint32_t inv)
{
    if (!begin(t, "Completion", 1))
        return S_OK;
    if (amount == 0)
        return fail(t, 2), S_OK;
    char *want = narrow(rrn);
    int i = find(t, inv, merch);
    if (i < 0 || strcmp(t->batch[i].rrn, want))
        fail(t, 3);
    else if (transact(t, 3, merch, amount, 0, ""))
        t->completed = inv;
    free(want);
    return S_OK;
}

static HRESULT ReadCard(Terminal *t)
{
    if (begin(t, "ReadCard", 1))
        t->card = 2;
    return S_OK;
}

GET_STR(get_Track3, t->card == 2 ? CARD_TRACK3 : "")

static HRESULT Balance(Terminal *t, uint8_t merch, const uint16_t *curr, uint8_t acc)
{
    (void)merch;
    if (begin(t, "Balance", 1) && keep(t, &t->currency, curr))
        t->view.amount = t->balance[acc];
    return S_OK;
}

static HRESULT Deposit(Terminal *t, uint8_t merch, uint32_t amount, const uint16_t *curr, uint8_t acc)
{
    if (begin(t, "Deposit", 1) && keep(t, &t->currency, curr) && transact(t, 5, merch, amount, 0, ""))
        t->balance[acc] += amount;
    return S_OK;
}

GET(get_TrnStatus, uint8_t, t->view.status)
GET_STR(get_Currency, "")

static HRESULT PurchaseService(Terminal *t, uint8_t merch, uint32_t amount, const uint16_t *params)
{
    if (!begin(t, "PurchaseService", 1))
        return S_OK;
    char *data = narrow(params);
    transact(t, 4, merch, amount, 0, data);
    free(data);
    return S_OK;
}

GET(get_TrnBatchNum, uint32_t, t->batch_num)

static HRESULT IdentifyCard(Terminal *t, uint8_t merch, const uint16_t *curr, uint8_t acc)
{
    (void)merch, (void)acc;
    if (begin(t, "IdentifyCard", 1)) {
        t->card = 1;
        take(&t->currency, narrow(curr));
    }
    return S_OK;
}

GET_STR(get_RNK, "")
GET_STR(get_CurrencyCode, t->currency)

static HRESULT POSGetInfo(Terminal *t)
{
    if (begin(t, "POSGetInfo", 1))
        put(&t->info, "TERMINAL " TID "\nBATCH %u\nTRANSACTIONS %d\nECR STATUS %u", 1, t->batch_num, t->count, t->ecr);
    return S_OK;
}

static HRESULT POSExTransaction(Terminal *t)
{
    if (begin(t, "POSExTransaction", 1))
        t->xml && *t->xml ? put(&t->view.data, "%s", t->xml) : (void)fail(t, 2);
    return S_OK;
}

GET_STR(get_AddData, t->view.data)
GET_STR(get_TerminalInfo, t->info)
GET_STR(get_DiscountName, "")
GET(get_DiscountAttribute, uint32_t, 0)
GET_STR(get_ECRDataTM, "")
GET_STR(get_LibraryVersion, "Terminal stand-in 1.0")

static HRESULT SelectApp(Terminal *t, const uint16_t *name, uint32_t idx)
{
    (void)idx;
    if (begin(t, "SelectApp", 1))
        keep(t, &t->app, name);
    return S_OK;
}

static HRESULT CloseApp(Terminal *t)
{
    if (begin(t, "CloseApp", 1))
        t->app ? take(&t->app, NULL) : (void)fail(t, 8);
    return S_OK;
}

static HRESULT StartScenario(Terminal *t, uint32_t id, const uint16_t *data)
{
    if (!begin(t, "StartScenario", 1) || !(t->app || fail(t, 8)))
        return S_OK;
    char *text = narrow(data);
    put(&t->scenario, "%s scenario %u: %s", t->app, id, text);
    free(text);
    return S_OK;
}

GET_STR(get_ScenarioData, t->scenario)

static HRESULT SetExtraPrintData(Terminal *t, const uint16_t *text)
{
    if (begin(t, "SetExtraPrintData", 0))
        take(&t->extra, narrow(text));
    return S_OK;
}

static HRESULT useLogging(Terminal *t, uint8_t level, const uint16_t *path)
{
    if (!begin(t, "useLogging", 0))
        return S_OK;
    if (t->log)
        fclose(t->log);
    t->log = NULL;
    if (level == 0)
        return S_OK;
    char *name = narrow(path);
    if (!(t->log = fopen(name, "a")))
        fail(t, 7);
    free(name);
    return S_OK;
}

static HRESULT SendFile(Terminal *t, const uint16_t *path, uint8_t type, uint8_t cmd)
{
    (void)type, (void)cmd;
    if (!begin(t, "SendFile", 1))
        return S_OK;
    char *name = narrow(path), *text = NULL, chunk[4096];
    FILE *f = fopen(name, "rb");
    free(name);
    if (!f)
        return fail(t, 7), S_OK;
    size_t n = 0, got;
    while ((got = fread(chunk, 1, sizeof chunk, f)) > 0) {
        text = realloc(text, n + got + 1);
        memcpy(text + n, chunk, got);
        text[n += got] = 0;
    }
    if (ferror(f)) {
        free(text);
        fail(t, 7);
    } else
        take(&t->sent, text ? text : strdup(""));
    fclose(f);
    return S_OK;
}

static HRESULT SetScreen(Terminal *t, uint32_t n)
{
    if (control(t, "SetScreen"))
        n < 3 ? status(t, 2, strdup(SCREENS[n])) : (void)fail(t, 2);
    return S_OK;
}

static HRESULT CorrectTransaction(Terminal *t, uint32_t amount, uint32_t add)
{
    if (!begin(t, "CorrectTransaction", 1) || !current(t))
        return S_OK;
    if (amount == 0)
        return fail(t, 2), S_OK;
    t->batch[t->cur].amount = amount;
    t->batch[t->cur].add = add;
    show(t, t->cur);
    return S_OK;
}

static HRESULT SetExtraXmlData(Terminal *t, const uint16_t *xml)
{
    if (begin(t, "SetExtraXmlData", 0))
        take(&t->xml, narrow(xml));
    return S_OK;
}

GET(get_CompletionInvoiceNum, uint32_t, t->completed)

static HRESULT CashAdvance(Terminal *t, uint8_t merch, uint32_t amount, const uint16_t *curr, uint8_t acc)
{
    if (begin(t, "CashAdvance", 1) && keep(t, &t->currency, curr) && (amount <= t->balance[acc] || fail(t, 4))
        && transact(t, 6, merch, amount, 0, ""))
        t->balance[acc] -= amount;
    return S_OK;
}

/* PanHash is FNV-1a of the full PAN; CryptedData the PAN XORed with the MAC key, both as hex. */
static HRESULT ReadBankCard(Terminal *t)
{
    if (!begin(t, "ReadBankCard", 1))
        return S_OK;
    uint64_t h = 0xcbf29ce484222325u;
    for (const char *p = CARD_PAN; *p; p++)
        h = (h ^ (unsigned char)*p) * 0x100000001b3u;
    put(&t->pan_hash, "%016llx", (unsigned long long)h);
    char hex[2 * sizeof CARD_PAN] = "";
    for (size_t i = 0; t->key_text && *t->key_text && i < sizeof CARD_PAN - 1; i++)
        sprintf(hex + 2 * i, "%02x", (unsigned char)(CARD_PAN[i] ^ t->key_text[i % strlen(t->key_text)]));
    put(&t->crypted, "%s", hex);
    t->card = 3;
    return S_OK;
}

GET(get_FlagAcquirer, uint32_t, 0)
GET_STR(get_CryptedData, t->card == 3 ? t->crypted : "")
GET_STR(get_ExtraCardData, "")

static HRESULT ReqDataFile(Terminal *t)
{
    if (begin(t, "ReqDataFile", 1) && t->sent)
        put(&t->data_file, "%s", t->sent);
    return S_OK;
}

/* A VARIANT: vt at offset 0, the value at offset 8. */
static HRESULT get_DataFile(Terminal *t, uint8_t *out)
{
    memset(out, 0, 16);
    if (t->data_file) {
        *(uint16_t *)out = 8;
        *(BSTR *)(out + 8) = bstr(t->data_file);
    }
    return S_OK;
}

static HRESULT Ping(Terminal *t)
{
    begin(t, "Ping", 1);
    return S_OK;
}

static HRESULT CheckTerminal(Terminal *t)
{
    if (begin(t, "CheckTerminal", 1))
        t->term = t->ctrl | (t->app ? 2 : 0);
    return S_OK;
}

GET_STR(get_PanHash, t->card == 3 ? t->pan_hash : "")
GET(get_SlipPrinted, uint8_t, t->slip)

static HRESULT UseMac(Terminal *t, uint8_t type, const uint16_t *key)
{
    if (!begin(t, "UseMac", 0))
        return S_OK;
    if (type == 0)
        take(&t->key_text, NULL);
    else
        keep(t, &t->key_text, key);
    return S_OK;
}

static void *const VTABLE[] = {
    QueryInterface, AddRef, Release, NotImplemented, NotImplemented, NotImplemented, NotImplemented,
    CommOpen, CommOpenTCP, CommOpenAuto, CommClose, Purchase, Refund, Void, Settlement, PrintBatchTotals, Confirm,
    Cancel, get_LastResult, get_LastErrorCode, get_LastErrorDescription, get_LastStatMsgCode,
    get_LastStatMsgDescription, get_ResponseCode, get_PAN, get_DateTime, get_TerminalID, get_MerchantID, get_AuthCode,
    get_ExpDate, get_CardHolder, get_IssuerName, get_InvoiceNum, get_RRN, get_TotalsDebitAmt, get_TotalsDebitNum,
    get_TotalsCreditAmt, get_TotalsCreditNum, get_TotalsCancelledAmt, get_TotalsCancelledNum, get_SignVerif,
    get_TxnNum, GetTxnNum, GetTxnDataByOrder, GetTxnDataByInv, GetBatchTotals, CheckConnection, PrintLastSettleCopy,
    PrintBatchJournal, get_Amount, get_AddAmount, ReqCurrReceipt, get_Receipt, get_emvAID, get_EntryMode,
    get_TxnType, ReqReceiptByInv, SetErrorLang, SetControlMode, get_TermStatus, ReadKey, DisplayText, SetLine,
    get_Key, ExchangeStatuses, Completion, ReadCard, get_Track3, Balance, Deposit, get_TrnStatus, get_Currency,
    PurchaseService, get_TrnBatchNum, IdentifyCard, get_RNK, get_CurrencyCode, POSGetInfo, POSExTransaction,
    get_AddData, get_TerminalInfo, get_DiscountName, get_DiscountAttribute, get_ECRDataTM, get_LibraryVersion,
    SelectApp, CloseApp, StartScenario, get_ScenarioData, SetExtraPrintData, useLogging, SendFile, SetScreen,
    CorrectTransaction, SetExtraXmlData, get_CompletionInvoiceNum, CashAdvance, ReadBankCard, get_FlagAcquirer,
    get_CryptedData, get_ExtraCardData, ReqDataFile, get_DataFile, Ping, CheckTerminal, get_PanHash,
    get_SlipPrinted, UseMac,
};

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **out)
{
    (void)outer, (void)context;
    *out = NULL;
    if (memcmp(clsid, &CLSID_BPOS1LibClass, sizeof *clsid))
        return REGDB_E_CLASSNOTREG;
    Terminal *t = calloc(1, sizeof *t);
    t->vtbl = VTABLE;
    t->refs = 1;
    t->cur = t->id_merch = -1;
    t->next_inv = t->batch_num = 1;
    for (int row = 0; row < ROWS; row++)
        for (int col = 0; col < COLS; col++)
            t->screen[row][col] = ' ';
    srand((unsigned)time(NULL));
    HRESULT hr = QueryInterface(t, iid, out);
    Release(t);
    return hr;
}
