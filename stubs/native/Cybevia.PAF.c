/* Stand-in for the native PAF-ECF record writer Cybevia.PAF.dll (called from zalviBex/src/PAF.cs).
 *
 * Each record call formats one fixed-width PAF-ECF register and buffers it; ExportarTXT(path)
 * writes the buffered U1, A2, P2, E2, E3, D2, D3, R01..R07 registers to path grouped in that
 * order (call order kept inside a type) and clears them; ExportarTXT_N(path) writes the file
 * list N1, N2, the buffered N3 and N9, and clears the N3. Inicializar clears everything (its
 * settings file is not needed). Every call answers "OK", or "ERRO: <motivo>".
 *
 * Values: strings may be NULL (empty); UTF-8 text (Mono's ANSI) is written as Latin-1; decimals
 * declared as Currency arrive from Mono as the 16-byte DECIMAL by value (Mono does not convert
 * them to CY) and are written as digits with implicit decimals; dates (dd/MM/yyyy, the pt-BR short
 * date the program runs under; M/d/yyyy only when the second number cannot be a month; or
 * yyyy-MM-dd) as AAAAMMDD; times (H:mm:ss [AM|PM]) as HHMMSS.
 * Registers without the ECF identification take it from the last R01 (R02-R07), the CRZ and
 * user from the last R02 (R03), the COO/CCF from the last R04 (R05, R07), the DAV number from the
 * last D2 (D3) and the company CNPJ from the last U1 (P2, E2, D2, N1, N9).
 * Layouts (A = text left-aligned, N = digits zero-filled, width, ,d = implicit decimals):
 *  U1  CNPJ N14 IE A14 IM A14 RAZAO A50
 *  A2  DATA N8 MEIO A25 TIPO A1 VALOR N12,2
 *  P2  CNPJ N14 COD A14 DESC A50 UN A6 IAT A1 IPPT A1 ST A1 ALIQ N4,2 VL_UNIT N12,2
 *  E2  CNPJ N14 COD A14 DESC A50 UN A6 SINAL A1 QTDE N9,3
 *  E3  NUM_FAB A20 MF_ADIC A1 TIPO A7 MARCA A20 MODELO A20 DT_EST N8 HR_EST N6
 *  D2  CNPJ N14 NUM_FAB A20 MF_ADIC A1 TIPO A7 MARCA A20 MODELO A20 COO N9 NUM_DAV A13 DT_DAV N8
 *      TIT_DAV A30 VLT_DAV N8,2 COO_DFV N9 NUM_ECF N3 NOME A40 CPF_CNPJ N14
 *  D3  NUM_DAV A13 DT_INCL N8 NUM_ITEM N3 COD A14 DESC A100 QTDE N7,2 UN A3 VL_UNIT N8,2
 *      DESCTO N8,2 ACRES N8,2 VL_TOT N14,2 ST A1 ALIQ N4,2 IND_CANC A1 CASAS_QTDE N1 CASAS_VL N1
 *  R01 NUM_FAB A20 MF_ADIC A1 TIPO A7 MARCA A20 MODELO A20 VERSAO_SB A10 DT_INST N8 HR_INST N6
 *      NUM_SEQ N3 CNPJ N14 IE A14 CNPJ_SH N14 IE_SH A14 IM_SH A14 NOME_SH A40 NOME_PAF A40
 *      VER_PAF A10 MD5 A32 DT_INI N8 DT_FIN N8 ER A4
 *  R02 NUM_FAB A20 MF_ADIC A1 MODELO A20 NUM_USU N2 CRZ N6 COO N9 CRO N6 DT_MOV N8 DT_EMI N8
 *      HR_EMI N6 VL_VBD N14,2 PAR_ECF A1
 *  R03 NUM_FAB A20 MF_ADIC A1 MODELO A20 NUM_USU N2 CRZ N6 TOT_PARC A7 VL_ACUM N13,2
 *  R04 NUM_FAB A20 MF_ADIC A1 MODELO A20 NUM_USU N2 CCF N9 COO N9 DT_INI N8 SUB_DOCTO N14,2
 *      SUB_DESCTO N13,2 TP_DESCTO A1 SUB_ACRES N13,2 TP_ACRES A1 VL_TOT N14,2 CANC A1
 *      VL_CA N13,2 ORDEM_DA A1 NOME_CLI A40 CNPJ_CPF N14
 *  R05 NUM_FAB A20 MF_ADIC A1 MODELO A20 NUM_USU N2 COO N9 CCF N9 NUM_ITEM N3 COD A14 DESC A100
 *      QTDE N7,q UN A3 VL_UNIT N8,v DESCTO N8,2 ACRES N8,2 VL_TOT N14,2 TOT_PARC A7 IND_CANC A1
 *      QTDE_CANC N7,q VL_CANC N13,2 VL_CANC_ACRES N13,2 IAT A1 IPPT A1 QTDE_DEC N1 VL_DEC N1
 *  R06 NUM_FAB A20 MF_ADIC A1 MODELO A20 NUM_USU N2 COO N9 GNF N6 GRG N6 CDC N4 DENOM A2
 *      DT_FIN N8 HR_FIN N6
 *  R07 NUM_FAB A20 MF_ADIC A1 MODELO A20 NUM_USU N2 COO N9 CCF N9 GNF N6 MP A15 VL_PAGTO N13,2
 *      IND_EST A1 VL_EST N13,2
 *  N1  CNPJ N14 IE A14 IM A14 RAZAO A50     N2  LAUDO A10 NOME A50 VERSAO A10
 *  N3  NOME_ARQ A50 MD5 A32                 N9  CNPJ N14 IE A14 TOTAL_N3 N6
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <ctype.h>

typedef const char *S;
typedef struct { unsigned short reservado; unsigned char escala, sinal; unsigned int hi32; unsigned long long lo64; } DECIMAL;

static const char *ORDEM[] = { "U1", "A2", "P2", "E2", "E3", "D2", "D3", "R01", "R02", "R03", "R04", "R05", "R06", "R07", "N3" };
typedef struct { int tipo, seq; char *linha; } Registro;
static Registro *regs;
static int nregs, cap, seq;

static char L[1024];
static int LN;
static char reply[600];

/* contexto: último U1, R01, R02, R04, D2 */
static char cnpj[32], ie[32], im[32], razao[64];
static char fab[32], mfadic[8], modelo[32], nomepaf[48], verpaf[16];
static char crz[16], usu[8], coo[16], ccf[16], dav[16];

static void copia(char *dst, S src, size_t n) { snprintf(dst, n, "%s", src ? src : ""); }

/* Texto em Latin-1: as sequências UTF-8 de dois bytes viram um byte. */
static void latin1(const unsigned char *s, unsigned char *out, int max)
{
    int n = 0;
    while (s && *s && n < max) {
        if ((s[0] == 0xC2 || s[0] == 0xC3) && (s[1] & 0xC0) == 0x80) { out[n++] = (unsigned char)(((s[0] & 0x03) << 6) | (s[1] & 0x3F)); s += 2; }
        else out[n++] = *s++;
    }
    out[n] = 0;
}

static void A(S s, int w)
{
    unsigned char t[512];
    int n;
    latin1((const unsigned char *)s, t, sizeof t - 1);
    n = (int)strlen((char *)t);
    for (int i = 0; i < w; i++) L[LN++] = i < n ? (t[i] == '\r' || t[i] == '\n' ? ' ' : (char)t[i]) : ' ';
}

static void N(S s, int w)
{
    char d[64];
    int n = 0;
    for (; s && *s && n < 63; s++) if (isdigit((unsigned char)*s)) d[n++] = *s;
    for (int i = 0; i < w; i++) L[LN++] = (i + n - w) >= 0 ? d[i + n - w] : '0';
}

static void I(long long v, int w) { char t[32]; snprintf(t, sizeof t, "%lld", v < 0 ? -v : v); N(t, w); }

/* Valor absoluto com dec casas implícitas, arredondado. */
static void V(DECIMAL v, int w, int dec)
{
    unsigned __int128 m = ((unsigned __int128)v.hi32 << 64) | v.lo64, div = 1;
    char t[48];
    int n = 47;
    for (int i = dec; i < v.escala; i++) div *= 10;
    for (int i = v.escala; i < dec; i++) m *= 10;
    m = (m + div / 2) / div;
    t[n] = 0;
    do { t[--n] = (char)('0' + (int)(m % 10)); m /= 10; } while (m && n);
    N(t + n, w);
}

static int grupos(S s, long g[3], int tam[3])
{
    int n = 0;
    while (s && *s && n < 3) {
        if (isdigit((unsigned char)*s)) { char *f; g[n] = strtol(s, &f, 10); tam[n++] = (int)(f - s); s = f; }
        else s++;
    }
    return n;
}

static void D(S s)
{
    long g[3] = { 0, 0, 0 }, a, m, d;
    int t[3], n = grupos(s, g, t);
    char b[16];
    if (n == 1 && t[0] == 8 && g[0] / 10000 > 1900) { a = g[0] / 10000; m = g[0] / 100 % 100; d = g[0] % 100; }
    else if (n == 1 && t[0] == 8) { d = g[0] / 1000000; m = g[0] / 10000 % 100; a = g[0] % 10000; }
    else if (n < 3) { a = m = d = 0; }
    else if (t[0] == 4) { a = g[0]; m = g[1]; d = g[2]; }
    else { a = g[2] < 100 ? g[2] + 2000 : g[2]; if (g[1] > 12) { m = g[0]; d = g[1]; } else { d = g[0]; m = g[1]; } }
    snprintf(b, sizeof b, "%04ld%02ld%02ld", a % 10000, m % 100, d % 100);
    N(b, 8);
}

static void H(S s)
{
    long g[3] = { 0, 0, 0 };
    int t[3], n = (s && strchr(s, ':')) ? grupos(s, g, t) : 0;
    char b[16];
    if (n >= 2 && s && (strchr(s, 'P') || strchr(s, 'p')) && g[0] < 12) g[0] += 12;
    if (n >= 2 && s && (strchr(s, 'A') || strchr(s, 'a')) && g[0] == 12) g[0] = 0;
    snprintf(b, sizeof b, "%02ld%02ld%02ld", g[0] % 100, g[1] % 100, g[2] % 100);
    N(b, 6);
}

static void inicio(S tipo) { LN = 0; A(tipo, (int)strlen(tipo)); }

static const char *guarda(void)
{
    int tipo = 0;
    while (strncmp(ORDEM[tipo], L, strlen(ORDEM[tipo])) != 0) tipo++;
    if (nregs == cap) {
        cap = cap ? cap * 2 : 256;
        regs = realloc(regs, cap * sizeof *regs);
    }
    regs[nregs].tipo = tipo;
    regs[nregs].seq = seq++;
    regs[nregs].linha = malloc(LN + 1);
    memcpy(regs[nregs].linha, L, LN);
    regs[nregs++].linha[LN] = 0;
    return "OK";
}

static void ecf(void) { A(fab, 20); A(mfadic, 1); A(modelo, 20); }

static void limpa(int n3)
{
    int k = 0;
    for (int i = 0; i < nregs; i++) {
        if ((regs[i].tipo == 14) == n3) free(regs[i].linha);
        else regs[k++] = regs[i];
    }
    nregs = k;
}

S Inicializar(S configuracao)
{
    limpa(0);
    limpa(1);
    cnpj[0] = ie[0] = im[0] = razao[0] = fab[0] = mfadic[0] = modelo[0] = nomepaf[0] = verpaf[0] = 0;
    crz[0] = usu[0] = coo[0] = ccf[0] = dav[0] = 0;
    return "OK";
}

S U1(S CNPJ, S IE, S IM, S RazaoSocial, S UF)
{
    copia(cnpj, CNPJ, sizeof cnpj); copia(ie, IE, sizeof ie); copia(im, IM, sizeof im); copia(razao, RazaoSocial, sizeof razao);
    inicio("U1"); N(cnpj, 14); A(ie, 14); A(im, 14); A(razao, 50);
    return guarda();
}

S A2(S tipoDocumento, S meioPagamento, S data, unsigned char registroValido, DECIMAL valor)
{
    inicio("A2"); D(data); A(meioPagamento, 25); A(tipoDocumento, 1); V(valor, 12, 2);
    return guarda();
}

S P2(S codigo, S descricao, S IAT, S IPPT, S sitTrib, S unidade, DECIMAL valorUnit, DECIMAL aliquota, unsigned char registroValido)
{
    inicio("P2"); N(cnpj, 14); A(codigo, 14); A(descricao, 50); A(unidade, 6); A(IAT, 1); A(IPPT, 1); A(sitTrib, 1); V(aliquota, 4, 2); V(valorUnit, 12, 2);
    return guarda();
}

S E2(S codigo, S descricao, S unidade, DECIMAL quantidade, unsigned char registroValido)
{
    inicio("E2"); N(cnpj, 14); A(codigo, 14); A(descricao, 50); A(unidade, 6); A(quantidade.sinal ? "-" : "+", 1); V(quantidade, 9, 3);
    return guarda();
}

S E3(S MARCA_ECF, S MODELO_ECF, S NUM_FAB, S MF_ADICIONAL, S DT_EST, S HR_EST, S TIPO_ECF, unsigned char REGISTRO_VALIDO)
{
    inicio("E3"); A(NUM_FAB, 20); A(MF_ADICIONAL, 1); A(TIPO_ECF, 7); A(MARCA_ECF, 20); A(MODELO_ECF, 20); D(DT_EST); H(HR_EST);
    return guarda();
}

S D2(S numFab, S mfAdicional, S tipoEcf, S marcaEcf, S modeloEcf, S cooDav, S numDav, S dtDav, S titDav, S cooDfv, S numeroEcf,
     S nomeCliente, S cpfCnpj, unsigned char registroValido, DECIMAL vltDav)
{
    copia(dav, numDav, sizeof dav);
    inicio("D2"); N(cnpj, 14); A(numFab, 20); A(mfAdicional, 1); A(tipoEcf, 7); A(marcaEcf, 20); A(modeloEcf, 20); N(cooDav, 9); A(numDav, 13);
    D(dtDav); A(titDav, 30); V(vltDav, 8, 2); N(cooDfv, 9); N(numeroEcf, 3); A(nomeCliente, 40); N(cpfCnpj, 14);
    return guarda();
}

S D3(S dtInclusao, S numItem, S codItem, S descItem, S uniItem, S sitTrib, S indCanc, DECIMAL qtdeItem, DECIMAL vlUnit, DECIMAL vlDescto, DECIMAL vlAcres,
     DECIMAL vlTotal, DECIMAL aliq, unsigned char registroValido)
{
    inicio("D3"); A(dav, 13); D(dtInclusao); N(numItem, 3); A(codItem, 14); A(descItem, 100); V(qtdeItem, 7, 2); A(uniItem, 3); V(vlUnit, 8, 2);
    V(vlDescto, 8, 2); V(vlAcres, 8, 2); V(vlTotal, 14, 2); A(sitTrib, 1); V(aliq, 4, 2); A(indCanc, 1); I(2, 1); I(2, 1);
    return guarda();
}

S R01(S numFab, S mfAdicional, S tipoEcf, S marcaEcf, S modeloEcf, S versaoSb, S dtInstSb, S hrInstSb, S numSeqEcf, S CNPJ, S IE, S cnpjSh,
      S ieSh, S imSh, S nomeSh, S nomePaf, S verPaf, S codMd5, S dtIni, S dtFin, S erPafEcf, unsigned char registroValido)
{
    copia(fab, numFab, sizeof fab); copia(mfadic, mfAdicional, sizeof mfadic); copia(modelo, modeloEcf, sizeof modelo);
    copia(nomepaf, nomePaf, sizeof nomepaf); copia(verpaf, verPaf, sizeof verpaf);
    inicio("R01"); A(numFab, 20); A(mfAdicional, 1); A(tipoEcf, 7); A(marcaEcf, 20); A(modeloEcf, 20); A(versaoSb, 10); D(dtInstSb); H(hrInstSb);
    N(numSeqEcf, 3); N(CNPJ, 14); A(IE, 14); N(cnpjSh, 14); A(ieSh, 14); A(imSh, 14); A(nomeSh, 40); A(nomePaf, 40); A(verPaf, 10); A(codMd5, 32);
    D(dtIni); D(dtFin); A(erPafEcf, 4);
    return guarda();
}

S R02(S COO, S CRO, S CRZ, S DT_EMI, S DT_MOV, S HR_EMI, S NUM_USU, S PAR_ECF, DECIMAL VL_VBD, unsigned char RegistroValido)
{
    copia(crz, CRZ, sizeof crz); copia(usu, NUM_USU, sizeof usu);
    inicio("R02"); ecf(); N(NUM_USU, 2); N(CRZ, 6); N(COO, 9); N(CRO, 6); D(DT_MOV); D(DT_EMI); H(HR_EMI); V(VL_VBD, 14, 2); A(PAR_ECF, 1);
    return guarda();
}

S R03(S TOT_PARCIAL, DECIMAL VL_ACUM, unsigned char RegistroValido)
{
    inicio("R03"); ecf(); N(usu, 2); N(crz, 6); A(TOT_PARCIAL, 7); V(VL_ACUM, 13, 2);
    return guarda();
}

S R04(S CANC, S CNPJ_CPF, S DT_INI, S NOME_CLI, S ORDEM_DA, S TP_ACRES, S TP_DESCTO, int COO, int NUM_CONT, int NUM_USU, DECIMAL SUB_ACRES,
      DECIMAL SUB_DESCTO, DECIMAL SUB_DOCTO, DECIMAL VL_CA, DECIMAL VL_TOT, unsigned char RegistroValido)
{
    snprintf(coo, sizeof coo, "%d", COO); snprintf(ccf, sizeof ccf, "%d", NUM_CONT); snprintf(usu, sizeof usu, "%d", NUM_USU);
    inicio("R04"); ecf(); I(NUM_USU, 2); I(NUM_CONT, 9); I(COO, 9); D(DT_INI); V(SUB_DOCTO, 14, 2); V(SUB_DESCTO, 13, 2); A(TP_DESCTO, 1);
    V(SUB_ACRES, 13, 2); A(TP_ACRES, 1); V(VL_TOT, 14, 2); A(CANC, 1); V(VL_CA, 13, 2); A(ORDEM_DA, 1); A(NOME_CLI, 40); N(CNPJ_CPF, 14);
    return guarda();
}

S R05(S COD_ITEM, S COD_TOT_PARC, S DESC_ITEM, S IAT, S IND_CANC, S IPPT, S UN_MED, int NUM_CONT, int NUM_ITEM, int QTDE_DECIMAL, int VL_DECIMAL,
      DECIMAL ACRES_ITEM, DECIMAL DESCTO_ITEM, DECIMAL QTDE_CANC, DECIMAL QTDE_ITEM, DECIMAL VL_CANC, DECIMAL VL_CANC_ACRES, DECIMAL VL_TOT_ITEM, DECIMAL VL_UNIT, unsigned char REGISTRO_VALIDO)
{
    inicio("R05"); ecf(); N(usu, 2); N(coo, 9);
    if (NUM_CONT) I(NUM_CONT, 9); else N(ccf, 9);
    I(NUM_ITEM, 3); A(COD_ITEM, 14); A(DESC_ITEM, 100); V(QTDE_ITEM, 7, QTDE_DECIMAL); A(UN_MED, 3); V(VL_UNIT, 8, VL_DECIMAL); V(DESCTO_ITEM, 8, 2);
    V(ACRES_ITEM, 8, 2); V(VL_TOT_ITEM, 14, 2); A(COD_TOT_PARC, 7); A(IND_CANC, 1); V(QTDE_CANC, 7, QTDE_DECIMAL); V(VL_CANC, 13, 2);
    V(VL_CANC_ACRES, 13, 2); A(IAT, 1); A(IPPT, 1); I(QTDE_DECIMAL, 1); I(VL_DECIMAL, 1);
    return guarda();
}

S R06(S DENOM, S DT_FIN, int CDC, int COO, int GNF, int GRG, int NUM_USU, unsigned char REGISTRO_VALIDO)
{
    inicio("R06"); ecf(); I(NUM_USU, 2); I(COO, 9); I(GNF, 6); I(GRG, 6); I(CDC, 4); A(DENOM, 2); D(DT_FIN); H(DT_FIN);
    return guarda();
}

S R07(S IND_EST, S MP, int CCF, int GNF, DECIMAL VL_EST, DECIMAL VL_PAGTO, unsigned char REGISTRO_VALIDO)
{
    inicio("R07"); ecf(); N(usu, 2); N(coo, 9);
    if (CCF) I(CCF, 9); else N(ccf, 9);
    I(GNF, 6); A(MP, 15); V(VL_PAGTO, 13, 2); A(IND_EST, 1); V(VL_EST, 13, 2);
    return guarda();
}

S N3(S NOME_ARQUIVO, S MD5)
{
    inicio("N3"); A(NOME_ARQUIVO, 50); A(MD5, 32);
    return guarda();
}

static int compara(const void *a, const void *b)
{
    const Registro *x = a, *y = b;
    return x->tipo != y->tipo ? x->tipo - y->tipo : x->seq - y->seq;
}

static FILE *abre(S caminho)
{
    FILE *f = (caminho && *caminho) ? fopen(caminho, "wb") : NULL;
    if (!f) snprintf(reply, sizeof reply, "ERRO: não foi possível criar o arquivo '%s'", caminho ? caminho : "");
    return f;
}

static void escreve(FILE *f) { fwrite(L, 1, LN, f); fputs("\r\n", f); }

S ExportarTXT(S caminhoArquivo)
{
    FILE *f = abre(caminhoArquivo);
    if (!f) return reply;
    qsort(regs, nregs, sizeof *regs, compara);
    for (int i = 0; i < nregs; i++)
        if (regs[i].tipo != 14) fprintf(f, "%s\r\n", regs[i].linha);
    fclose(f);
    limpa(0);
    return "OK";
}

S ExportarTXT_N(S caminhoArquivo)
{
    int total = 0;
    FILE *f = abre(caminhoArquivo);
    if (!f) return reply;
    qsort(regs, nregs, sizeof *regs, compara);
    inicio("N1"); N(cnpj, 14); A(ie, 14); A(im, 14); A(razao, 50); escreve(f);
    inicio("N2"); A("", 10); A(nomepaf, 50); A(verpaf, 10); escreve(f);
    for (int i = 0; i < nregs; i++)
        if (regs[i].tipo == 14) { fprintf(f, "%s\r\n", regs[i].linha); total++; }
    inicio("N9"); N(cnpj, 14); A(ie, 14); I(total, 6); escreve(f);
    fclose(f);
    limpa(1);
    return "OK";
}
