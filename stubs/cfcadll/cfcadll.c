/*
 * 代替 CFCA 的 USB key 函数库 cfcadll.dll（设备及其 DLL 这里没有）：只有 002 CAHelper 声明且程序调用的函数。
 * 在 Linux/Mono 下编成 libcfcadll.so；Windows 上用厂商的 cfcadll.dll。
 * key 的身份（主题、登记序号、岗位、签名证书 cert、加密证书 jmcert）从同目录的 ukey.txt 读。
 * 所做的是简单可逆的处理，不是真正的密码运算：
 *   对称密钥 = 16 个随机字节的 Base64，文件加解密 = 与密钥字节循环异或；
 *   信封 = Base64(FNV64(收件证书) + 数据与收件证书字节循环异或)，只有持该加密证书的 key 能拆；
 *   签名 = Base64(FNV64(签名证书 + 数据))，用签名证书验。
 * 路径按 Windows 写法传入，'\' 当作目录分隔符。返回 0 为成功。
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char subject[256], gsdjxh[64], dsdjxh[64], dzdah[64], cert[4096], jmcert[4096];
static int loaded, signStarted, decStarted;

static const char B64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

static void b64enc(const unsigned char *in, size_t n, char *out)
{
    size_t i;
    for (i = 0; i < n; i += 3) {
        unsigned v = in[i] << 16 | (i + 1 < n ? in[i + 1] << 8 : 0) | (i + 2 < n ? in[i + 2] : 0);
        *out++ = B64[v >> 18 & 63];
        *out++ = B64[v >> 12 & 63];
        *out++ = i + 1 < n ? B64[v >> 6 & 63] : '=';
        *out++ = i + 2 < n ? B64[v & 63] : '=';
    }
    *out = 0;
}

/* 解 Base64，返回字节数，遇到非法字符返回 -1 */
static long b64dec(const char *in, unsigned char *out)
{
    long n = 0;
    unsigned v = 0, bits = 0;
    for (; *in && *in != '='; in++) {
        const char *p = strchr(B64, *in);
        if (!p) return -1;
        v = v << 6 | (unsigned)(p - B64);
        if ((bits += 6) >= 8) out[n++] = v >> (bits -= 8) & 255;
    }
    return n;
}

static void fnv64(const char *a, const unsigned char *b, size_t n, unsigned char out[8])
{
    unsigned long long h = 14695981039346656037ULL;
    for (; *a; a++) h = (h ^ (unsigned char)*a) * 1099511628211ULL;
    while (n--) h = (h ^ *b++) * 1099511628211ULL;
    memcpy(out, &h, 8);
}

static void xorWith(unsigned char *d, size_t n, const unsigned char *k, size_t kn)
{
    size_t i;
    for (i = 0; i < n; i++) d[i] ^= k[i % kn];
}

static unsigned char *readFile(const char *path, size_t *n)
{
    char p[4096];
    unsigned char *buf;
    FILE *f;
    long len;
    char *c;
    snprintf(p, sizeof p, "%s", path);
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    if (!(f = fopen(p, "rb"))) return NULL;
    fseek(f, 0, SEEK_END);
    len = ftell(f);
    rewind(f);
    buf = malloc(len + 1);
    *n = fread(buf, 1, len, f);
    fclose(f);
    buf[*n] = 0;
    return buf;
}

static int writeFile(const char *path, const void *d, size_t n)
{
    char p[4096];
    char *c;
    FILE *f;
    snprintf(p, sizeof p, "%s", path);
    for (c = p; *c; c++) if (*c == '\\') *c = '/';
    if (!(f = fopen(p, "wb"))) return -1;
    fwrite(d, 1, n, f);
    fclose(f);
    return 0;
}

/* 读同目录的 ukey.txt（每行 名=值，# 开头为注释），找不到即视为未插 key */
static int load(void)
{
    Dl_info info;
    char path[4096], line[4200];
    FILE *f;
    if (loaded) return 0;
    dladdr((void *)load, &info);
    snprintf(path, sizeof path, "%s", info.dli_fname);
    strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "ukey.txt");
    if (!(f = fopen(path, "r"))) return -1;
    while (fgets(line, sizeof line, f)) {
        char *v = strchr(line, '=');
        if (line[0] == '#' || !v) continue;
        *v++ = 0;
        v[strcspn(v, "\r\n")] = 0;
        if (!strcmp(line, "subject")) snprintf(subject, sizeof subject, "%s", v);
        if (!strcmp(line, "gsdjxh")) snprintf(gsdjxh, sizeof gsdjxh, "%s", v);
        if (!strcmp(line, "dsdjxh")) snprintf(dsdjxh, sizeof dsdjxh, "%s", v);
        if (!strcmp(line, "dzdah")) snprintf(dzdah, sizeof dzdah, "%s", v);
        if (!strcmp(line, "cert")) snprintf(cert, sizeof cert, "%s", v);
        if (!strcmp(line, "jmcert")) snprintf(jmcert, sizeof jmcert, "%s", v);
    }
    fclose(f);
    loaded = cert[0] && jmcert[0];
    return loaded ? 0 : -1;
}

static int get(const char *value, char *out)
{
    if (load() || !value[0]) return -1;
    strcpy(out, value);
    return 0;
}

int initUsbkey(const char *inCertType) { return load(); }
int getCert(const char *inCertType, char *outCert) { return get(cert, outCert); }
int getJmCert(const char *inCertType, char *outCert) { return get(jmcert, outCert); }
int getSubjectCN(const char *inCertType, char *outData) { return get(subject, outData); }
int getGsDjxh(const char *inCertType, char *outData) { return get(gsdjxh, outData); }
int getDsDjxh(const char *inCertType, char *outData) { return get(dsdjxh, outData); }
int getDzdah(const char *inCertType, char *outData) { return get(dzdah, outData); }

/* 开始批量签名、批量拆信封（相当于登录 key），clearPIN 后需重新开始 */
int signPlStart(const char *inCertType) { signStarted = !load(); return signStarted ? 0 : -1; }
int decEnvelopePlStart(const char *inCertType) { decStarted = !load(); return decStarted ? 0 : -1; }
int clearPIN(void) { signStarted = decStarted = 0; return 0; }

int Base64EncodeFile(const char *srcFileName, const char *outFileName)
{
    size_t n;
    unsigned char *d = readFile(srcFileName, &n);
    char *o;
    int r;
    if (!d) return -1;
    o = malloc(n * 4 / 3 + 8);
    b64enc(d, n, o);
    r = writeFile(outFileName, o, strlen(o));
    free(d);
    free(o);
    return r;
}

int genSymKey(const char *inCertType, char *outData)
{
    unsigned char k[16];
    FILE *f = fopen("/dev/urandom", "rb");
    size_t n = f ? fread(k, 1, 16, f) : 0;
    if (f) fclose(f);
    if (n != 16) return -1;
    b64enc(k, 16, outData);
    return 0;
}

static int fileSym(const char *srcFile, const char *symKeyBase64, const char *outFile)
{
    unsigned char k[64];
    long kn = strlen(symKeyBase64) < 80 ? b64dec(symKeyBase64, k) : -1;
    size_t n;
    unsigned char *d;
    int r;
    if (kn <= 0 || !(d = readFile(srcFile, &n))) return -1;
    xorWith(d, n, k, kn);
    r = writeFile(outFile, d, n);
    free(d);
    return r;
}

int fileSymEnc(const char *inCertType, const char *srcFile, const char *symKeyBase64, const char *outFile)
{
    return fileSym(srcFile, symKeyBase64, outFile);
}

int fileSymDec(const char *inCertType, const char *srcFile, const char *symKeyBase64, const char *outFile)
{
    return fileSym(srcFile, symKeyBase64, outFile);
}

int encEnvelope(const char *inCertType, const char *srcData, const char *jmCert, char *outData)
{
    size_t n = strlen(srcData);
    unsigned char *d;
    if (!jmCert[0]) return -1;
    d = malloc(n + 8);
    fnv64(jmCert, NULL, 0, d);
    memcpy(d + 8, srcData, n);
    xorWith(d + 8, n, (const unsigned char *)jmCert, strlen(jmCert));
    b64enc(d, n + 8, outData);
    free(d);
    return 0;
}

int decEnvelopePl(const char *inCertType, const char *srcFile, char *outData)
{
    unsigned char *d = malloc(strlen(srcFile) + 8), h[8];
    long n = b64dec(srcFile, d);
    int r = -1;
    fnv64(jmcert, NULL, 0, h);
    if (decStarted && n >= 8 && !memcmp(d, h, 8)) {
        xorWith(d + 8, n - 8, (const unsigned char *)jmcert, strlen(jmcert));
        memcpy(outData, d + 8, n - 8);
        outData[n - 8] = 0;
        r = 0;
    }
    free(d);
    return r;
}

int signPlFile(const char *srcFile, char *outData)
{
    unsigned char h[8], *d;
    size_t n;
    if (!signStarted || !(d = readFile(srcFile, &n))) return -1;
    fnv64(cert, d, n, h);
    b64enc(h, 8, outData);
    free(d);
    return 0;
}

int verifyData(const char *inCertType, const char *srcData, const char *signatureBase64, const char *signCert)
{
    unsigned char h[8];
    char s[16];
    fnv64(signCert, (const unsigned char *)srcData, strlen(srcData), h);
    b64enc(h, 8, s);
    return strcmp(s, signatureBase64) ? -1 : 0;
}
