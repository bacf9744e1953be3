/*
 * 代替身份证阅读器 IDR210 的函数库 Sdtapi.dll（设备及其 DLL 这里没有）：只有 002 IDR210Helper.Read2 调用的
 * InitComm、Authenticate、ReadBaseMsg、CloseComm。在 Linux/Mono 下编成 libSdtapi.so；Windows 上用厂商的 Sdtapi.dll。
 * 卡上的字段从同目录的 card.txt（UTF-8，每行 名=值）读。ReadBaseMsg 把它们按 IDR210Helper.Read 的缓冲长度
 * 依次排成定长 GBK 字段：姓名31、性别3、民族10、出生日期9、住址71、身份证号码19、签发机关31、有效期起9、止9，
 * 号码因此从 0x7c 起、长 0x13，即 Read2 取的位置。返回 1 为成功。
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <iconv.h>
#include <stdio.h>
#include <string.h>

static const char *NAMES[] = { "name", "gender", "folk", "birthday", "address", "code", "agency", "start", "end" };
static const int WIDTHS[] = { 31, 3, 10, 9, 71, 19, 31, 9, 9 };
static char fields[9][256];

/* 打开阅读器：读同目录的 card.txt，读不到即视为机具未连接 */
int InitComm(int iPort)
{
    Dl_info info;
    char path[4096], line[512];
    FILE *f;
    int i;
    memset(fields, 0, sizeof fields);
    dladdr((void *)InitComm, &info);
    snprintf(path, sizeof path, "%s", info.dli_fname);
    strcpy(strrchr(path, '/') ? strrchr(path, '/') + 1 : path, "card.txt");
    if (!(f = fopen(path, "r"))) return 0;
    while (fgets(line, sizeof line, f)) {
        char *v = strchr(line, '=');
        if (line[0] == '#' || !v) continue;
        *v++ = 0;
        v[strcspn(v, "\r\n")] = 0;
        for (i = 0; i < 9; i++)
            if (!strcmp(line, NAMES[i])) snprintf(fields[i], sizeof fields[i], "%s", v);
    }
    fclose(f);
    return 1;
}

/* 卡认证：卡上有身份证号码才算有卡 */
int Authenticate(void)
{
    return fields[5][0] ? 1 : 0;
}

int ReadBaseMsg(unsigned char *pMsg, int *len)
{
    iconv_t cd = iconv_open("GBK", "UTF-8");
    int i, pos = 0;
    for (i = 0; i < 9; i++) {
        char *in = fields[i], *out = (char *)pMsg + pos;
        size_t inLeft = strlen(in), outLeft = WIDTHS[i] - 1;
        memset(out, 0, WIDTHS[i]);
        iconv(cd, &in, &inLeft, &out, &outLeft);
        pos += WIDTHS[i];
    }
    iconv_close(cd);
    *len = pos;
    return 1;
}

int CloseComm(void)
{
    return 1;
}
