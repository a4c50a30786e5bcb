/* Stand-in for Cybevia.NFe.dll, the native NF-e engine behind SuperNF.NFe (SuperNF/src/SuperNF/NFe.cs),
   and for the tax authority's NF-e web services it talks to.
   Engine: keeps the sections it is given, builds the NF-e XML with its 44-digit access key and mod-11 check
   digit, signs it without a certificate (a digest of infNFe, no signature value), and answers each call in
   the pipe-separated layout NFe.cs parses.
   Web service (plain stand-in, in memory, this process only): authorises a well-formed NF-e with a protocol
   number or rejects it with a status and message; remembers what it authorised for queries, events,
   cancellation, number voiding, DF-e and download. No UF web service given = no connection.
   Printing writes the DANFE as text: to the ESC/POS port's file, to $TMPDIR/DANFE-<key>.txt, or as a PDF. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>
#include <ctype.h>
#include <math.h>
#include <time.h>
#include "sb.h"

static const char *N(double v, int d)	/* number with a dot, whatever the locale */
{
	static char r[16][40]; static int i; char *o = r[i++ & 15];
	snprintf(o, 40, "%.*f", d, v); for (char *p = o; *p; p++) if (*p == ',') *p = '.';
	return o;
}
static void esc(sb *b, const char *v)	/* XML text; '|' too, as the replies are split on it */
{
	for (v = z(v); *v; v++) switch (*v) {
	case '&': sbf(b, "&amp;"); break; case '<': sbf(b, "&lt;"); break; case '>': sbf(b, "&gt;"); break;
	case '"': sbf(b, "&quot;"); break; case '|': sbf(b, "&#124;"); break; default: sbf(b, "%c", *v);
	}
}
static void tg(sb *b, const char *t, const char *v) { if (v && *v) { sbf(b, "<%s>", t); esc(b, v); sbf(b, "</%s>", t); } }
static void tn(sb *b, const char *t, double v, int d) { sbf(b, "<%s>%s</%s>", t, N(v, d), t); }
static void tz(sb *b, const char *t, double v) { if (v != 0) tn(b, t, v, 2); }
static void ti(sb *b, const char *t, int v) { sbf(b, "<%s>%d</%s>", t, v, t); }
static void dig(const char *s, char *o, int max) { int n = 0; for (s = z(s); *s && n < max; s++) if (isdigit((unsigned char)*s)) o[n++] = *s; o[n] = 0; }
static int len8(const char *s) { int n = 0; for (s = z(s); *s; s++) n += ((unsigned char)*s & 0xC0) != 0x80; return n; }
static int num(const char *s, int n) { char b[16]; snprintf(b, n + 1, "%s", s); return atoi(b); }
static int in(const char *lista, const char *c) { char k[8]; snprintf(k, 8, " %s ", c); return strstr(lista, k) != NULL; }
static int dv11(const char *s, int n) { int sum = 0, w = 2; while (n--) { sum += (s[n] - '0') * w; w = w == 9 ? 2 : w + 1; } return sum % 11 < 2 ? 0 : 11 - sum % 11; }
static int cnpjOk(const char *c) { return strlen(c) == 14 && dv11(c, 12) == c[12] - '0' && dv11(c, 13) == c[13] - '0'; }
static int chaveOk(const char *k) { char d[48]; dig(k, d, 45); return strlen(z(k)) == 44 && strlen(d) == 44 && dv11(d, 43) == d[43] - '0'; }
static int cuf(const char *uf)
{
	static const char *t = "RO11AC12AM13RR14PA15AP16TO17MA21PI22CE23RN24PB25PE26AL27SE28BA29MG31ES32RJ33SP35PR41SC42RS43MS50MT51GO52DF53";
	for (const char *p = t; *p; p += 4) if (uf[0] && toupper(uf[0]) == p[0] && toupper(uf[1]) == p[1]) return num(p + 2, 2);
	return 0;
}
static void agora(char *o) { time_t t = time(0); strftime(o, 40, "%Y-%m-%dT%H:%M:%S", localtime(&t)); }

static void sha1(const unsigned char *m, size_t n, unsigned char out[20])
{
	unsigned h[5] = { 0x67452301, 0xEFCDAB89, 0x98BADCFE, 0x10325476, 0xC3D2E1F0 };
	size_t L = (n + 8) / 64 * 64 + 64; unsigned char *p = calloc(L, 1);
	memcpy(p, m, n); p[n] = 0x80;
	for (int i = 0; i < 8; i++) p[L - 1 - i] = (unsigned char)(((unsigned long long)n * 8) >> (8 * i));
	for (size_t o = 0; o < L; o += 64) {
		unsigned w[80], a = h[0], b = h[1], c = h[2], d = h[3], e = h[4], f, k, t;
		for (int i = 0; i < 80; i++) {
			if (i < 16) w[i] = (unsigned)p[o + 4 * i] << 24 | p[o + 4 * i + 1] << 16 | p[o + 4 * i + 2] << 8 | p[o + 4 * i + 3];
			else { t = w[i - 3] ^ w[i - 8] ^ w[i - 14] ^ w[i - 16]; w[i] = t << 1 | t >> 31; }
			if (i < 20) f = (b & c) | (~b & d), k = 0x5A827999; else if (i < 40) f = b ^ c ^ d, k = 0x6ED9EBA1;
			else if (i < 60) f = (b & c) | (b & d) | (c & d), k = 0x8F1BBCDC; else f = b ^ c ^ d, k = 0xCA62C1D6;
			t = (a << 5 | a >> 27) + f + e + k + w[i]; e = d; d = c; c = b << 30 | b >> 2; b = a; a = t;
		}
		h[0] += a; h[1] += b; h[2] += c; h[3] += d; h[4] += e;
	}
	for (int i = 0; i < 20; i++) out[i] = (unsigned char)(h[i / 4] >> (24 - 8 * (i % 4)));
	free(p);
}
static void b64(sb *b, const unsigned char *d, int n)
{
	static const char t[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";
	for (int i = 0; i < n; i += 3) {
		unsigned v = d[i] << 16 | (i + 1 < n ? d[i + 1] << 8 : 0) | (i + 2 < n ? d[i + 2] : 0);
		sbf(b, "%c%c%c%c", t[v >> 18 & 63], t[v >> 12 & 63], i + 1 < n ? t[v >> 6 & 63] : '=', i + 2 < n ? t[v & 63] : '=');
	}
}

/* ---- engine state: configuration, the sections of the NF-e being built, replies ---- */
static char uf[8], idTok[64], csc[128]; static int amb;
static sb err, ret, xml, resp, tmp, prn;
static struct { int ok, cUF, cNF, mod, serie, nNF, tpEmis, tpAmb; char dh[40]; } ide;
static sb ideA, ideB, ideC, ref, emit, dest, transp, vol, reb, cobr, pag, pagTxt, inf, exp_, tot;
static char emCNPJ[16], emNome[128], emIE[32], emEnd[256], deDoc[16], deNome[128], chave[48], prot[20], dhRec[40];
static int emOk, deOk; static double vProdT, vNFT, vPagT;
typedef struct { int n; double vProd, q, vUn, vTrib; char cProd[64], xProd[128], uCom[8]; sb prod, icms, pis, cofins, ufd; } item;
static item *its; static int nit, cit;
/* the web service's memory: the NF-e it authorised */
typedef struct { char key[48], prot[20], dh[40], emit[16], nome[128], ie[32], dest[16], dhEmi[40]; int tpNF, sit; double vNF; char *xml; } nota;
static nota *notas; static int nn; static int *dfe, ndfe; static int tpNF;

static int erro(const char *f, ...) { va_list a; va_start(a, f); char m[512]; vsnprintf(m, sizeof m, f, a); va_end(a); clr(&err); sbf(&err, "%s", m); return 0; }
static void copia(char *o, size_t n, const char *s) { snprintf(o, n, "%s", z(s)); for (; *o; o++) if (*o == '|') *o = ' '; }
static nota *achar(const char *k, int off, int len) { for (int i = nn; i--;) if (!strncmp(notas[i].key + off, k + off, len)) return &notas[i]; return 0; }
static void novoProt(char *p, int uf_)
{
	static long long s; time_t t = time(0);
	if (!s) s = (long long)t % 100000 * 10000;
	snprintf(p, 20, "1%02d%02d%010lld", uf_, localtime(&t)->tm_year % 100, ++s);
}

int Inicializar(const char *certificado, const char *WSUF, const char *licenca, int tipoAmbiente, const char *idToken, const char *CSC, const char *biblioteca)
{
	copia(uf, sizeof uf, WSUF); copia(idTok, sizeof idTok, idToken); copia(csc, sizeof csc, CSC); amb = tipoAmbiente;
	if (amb != 1 && amb != 2) return erro("Tipo de ambiente inválido: %d (1 = produção, 2 = homologação)", amb);
	return 1;
}
const char *InformarParametro(const char *nome, const char *valor) { return "OK"; }
const char *GetUltimoErro(void) { return T(err); }
const char *GetRetorno(void) { return T(ret); }
const char *GetXML(void) { return T(xml); }

int Identificador(int cUF, int cNF, int indPag, int mod, int serie, int nNF, int tpNF_, int idDest, int tpImp, int tpEmis, int cDV,
	int tpAmb, int finNFe, int indFinal, int indPres, int procEmi, const char *natOp, const char *dhEmi, const char *dhSaiEnt,
	const char *cMunFG, const char *NFref, const char *verProc, const char *dhCont, const char *xJust)
{
	if (cUF < 11 || cUF > 53) return erro("Código da UF inválido: %d", cUF);
	if (mod != 55 && mod != 65) return erro("Modelo do documento inválido: %d (55 ou 65)", mod);
	if (nNF < 1 || nNF > 999999999 || serie < 0 || serie > 999) return erro("Número ou série da NF-e inválido: %d/%d", nNF, serie);
	sb *all[] = { &ideA, &ideB, &ideC, &ref, &emit, &dest, &transp, &vol, &reb, &cobr, &pag, &pagTxt, &inf, &exp_, &tot, &xml, &ret };
	for (int i = 0; i < (int)(sizeof all / sizeof *all); i++) clr(all[i]);
	nit = emOk = deOk = 0; vProdT = vNFT = vPagT = 0; chave[0] = prot[0] = dhRec[0] = 0;
	ide.ok = 1; ide.cUF = cUF; ide.cNF = cNF; ide.mod = mod; ide.serie = serie; ide.nNF = nNF; ide.tpEmis = tpEmis; ide.tpAmb = tpAmb; tpNF = tpNF_;
	copia(ide.dh, sizeof ide.dh, dhEmi);
	ti(&ideA, "cUF", cUF); sbf(&ideA, "<cNF>%08d</cNF>", cNF % 100000000); tg(&ideA, "natOp", natOp); ti(&ideA, "mod", mod);
	ti(&ideA, "serie", serie); ti(&ideA, "nNF", nNF); tg(&ideA, "dhEmi", dhEmi); tg(&ideA, "dhSaiEnt", dhSaiEnt); ti(&ideA, "tpNF", tpNF_);
	ti(&ideA, "idDest", idDest); tg(&ideA, "cMunFG", cMunFG);
	ti(&ideB, "tpImp", tpImp); ti(&ideB, "tpEmis", tpEmis);
	ti(&ideC, "tpAmb", tpAmb); ti(&ideC, "finNFe", finNFe); ti(&ideC, "indFinal", indFinal); ti(&ideC, "indPres", indPres);
	ti(&ideC, "procEmi", procEmi); tg(&ideC, "verProc", verProc); tg(&ideC, "dhCont", dhCont); tg(&ideC, "xJust", xJust);
	return 1;
}

int Emitente(const char *CNPJCPF, const char *xNome, const char *xFant, const char *xLgr, const char *nro, const char *xCpl,
	const char *xBairro, const char *cMun, const char *xMun, const char *UF, const char *CEP, const char *cPais, const char *xPais,
	const char *fone, const char *IE, const char *IEST, const char *IM, const char *CNAE, const char *CRT)
{
	dig(CNPJCPF, emCNPJ, 15);
	if (strlen(emCNPJ) != 14 && strlen(emCNPJ) != 11) return erro("CNPJ/CPF do emitente inválido: '%s'", z(CNPJCPF));
	clr(&emit); tg(&emit, strlen(emCNPJ) == 14 ? "CNPJ" : "CPF", emCNPJ); tg(&emit, "xNome", xNome); tg(&emit, "xFant", xFant);
	sbf(&emit, "<enderEmit>"); tg(&emit, "xLgr", xLgr); tg(&emit, "nro", nro); tg(&emit, "xCpl", xCpl); tg(&emit, "xBairro", xBairro);
	tg(&emit, "cMun", cMun); tg(&emit, "xMun", xMun); tg(&emit, "UF", UF); tg(&emit, "CEP", CEP); tg(&emit, "cPais", cPais);
	tg(&emit, "xPais", xPais); tg(&emit, "fone", fone); sbf(&emit, "</enderEmit>");
	tg(&emit, "IE", IE); tg(&emit, "IEST", IEST); tg(&emit, "IM", IM); tg(&emit, "CNAE", CNAE); tg(&emit, "CRT", CRT);
	copia(emNome, sizeof emNome, xNome); copia(emIE, sizeof emIE, IE);
	snprintf(emEnd, sizeof emEnd, "%s, %s - %s - %s/%s", z(xLgr), z(nro), z(xBairro), z(xMun), z(UF));
	return emOk = 1;
}

int Destinatario(const char *CNPJCPF, const char *idEstrangeiro, const char *xNome, const char *xLgr, const char *nro, const char *xCpl,
	const char *xBairro, const char *xMun, const char *UF, const char *xPais, const char *fone, const char *indIEDest, const char *IE,
	const char *ISUF, const char *IM, const char *Email, int cMun, int CEP, int cPais)
{
	dig(CNPJCPF, deDoc, 15); clr(&dest);
	if (*deDoc && strlen(deDoc) != 14 && strlen(deDoc) != 11) return erro("CNPJ/CPF do destinatário inválido: '%s'", z(CNPJCPF));
	tg(&dest, strlen(deDoc) == 14 ? "CNPJ" : "CPF", deDoc); tg(&dest, "idEstrangeiro", idEstrangeiro); tg(&dest, "xNome", xNome);
	if (xLgr && *xLgr) {
		sbf(&dest, "<enderDest>"); tg(&dest, "xLgr", xLgr); tg(&dest, "nro", nro); tg(&dest, "xCpl", xCpl); tg(&dest, "xBairro", xBairro);
		ti(&dest, "cMun", cMun); tg(&dest, "xMun", xMun); tg(&dest, "UF", UF); if (CEP > 0) sbf(&dest, "<CEP>%08d</CEP>", CEP);
		if (cPais > 0) ti(&dest, "cPais", cPais);
		tg(&dest, "xPais", xPais); tg(&dest, "fone", fone); sbf(&dest, "</enderDest>");
	}
	tg(&dest, "indIEDest", indIEDest); tg(&dest, "IE", IE); tg(&dest, "ISUF", ISUF); tg(&dest, "IM", IM); tg(&dest, "email", Email);
	copia(deNome, sizeof deNome, xNome);
	return deOk = 1;
}

int Transp(const char *cnpjCpf, const char *xNome, const char *ie, const char *xLgr, const char *xMun, const char *UF, int modFrete)
{
	char d[16]; dig(cnpjCpf, d, 15); clr(&transp); ti(&transp, "modFrete", modFrete);
	if (*d || (xNome && *xNome)) {
		sbf(&transp, "<transporta>"); tg(&transp, strlen(d) == 14 ? "CNPJ" : "CPF", d); tg(&transp, "xNome", xNome); tg(&transp, "IE", ie);
		tg(&transp, "xEnder", xLgr); tg(&transp, "xMun", xMun); tg(&transp, "UF", UF); sbf(&transp, "</transporta>");
	}
	return 1;
}
int Volumes(int qVol, const char *esp, const char *marca, const char *nVol, double pesoL, double pesoB)
{
	sbf(&vol, "<vol>"); ti(&vol, "qVol", qVol); tg(&vol, "esp", esp); tg(&vol, "marca", marca); tg(&vol, "nVol", nVol);
	tn(&vol, "pesoL", pesoL, 3); tn(&vol, "pesoB", pesoB, 3); sbf(&vol, "</vol>");
	return 1;
}
int Reboque(const char *placa, const char *UF, const char *RNTC)
{
	sbf(&reb, "<reboque>"); tg(&reb, "placa", placa); tg(&reb, "UF", UF); tg(&reb, "RNTC", RNTC); sbf(&reb, "</reboque>");
	return 1;
}

int Produto(const char *cProd, const char *cEAN, const char *xProd, const char *NCM, const char *NVE, const char *EXTIPI, const char *uCom,
	const char *cEANTrib, const char *uTrib, const char *DI, const char *detExport, const char *detEspecifico, const char *xPed,
	const char *nItemPed, const char *nFCI, int CFOP, int indTot, int nItem, double qCom, double vUnCom, double vProd, double qTrib,
	double vUnTrib, double vFrete, double vSeg, double vDesc, double vOutros, const char *cProdANP, const char *UFcons,
	const char *CODIF, const char *qTemp, const char *CEST)
{
	if (CFOP < 1000 || CFOP > 7999) return erro("CFOP inválido no item %d: %d", nItem ? nItem : nit + 1, CFOP);
	if (nit == cit) { cit = cit ? cit * 2 : 16; its = realloc(its, cit * sizeof *its); memset(its + nit, 0, (cit - nit) * sizeof *its); }
	item *t = &its[nit++]; sb *b = &t->prod;
	clr(&t->prod); clr(&t->icms); clr(&t->pis); clr(&t->cofins); clr(&t->ufd);
	t->n = nItem; t->vProd = vProd; t->q = qCom; t->vUn = vUnCom; t->vTrib = 0;
	copia(t->cProd, sizeof t->cProd, cProd); copia(t->xProd, sizeof t->xProd, xProd); copia(t->uCom, sizeof t->uCom, uCom);
	tg(b, "cProd", cProd); tg(b, "cEAN", cEAN && *cEAN ? cEAN : "SEM GTIN"); tg(b, "xProd", xProd); tg(b, "NCM", NCM); tg(b, "CEST", CEST);
	tg(b, "EXTIPI", EXTIPI); ti(b, "CFOP", CFOP); tg(b, "uCom", uCom); tn(b, "qCom", qCom, 4); tn(b, "vUnCom", vUnCom, 4); tn(b, "vProd", vProd, 2);
	tg(b, "cEANTrib", cEANTrib && *cEANTrib ? cEANTrib : "SEM GTIN"); tg(b, "uTrib", uTrib); tn(b, "qTrib", qTrib, 4); tn(b, "vUnTrib", vUnTrib, 4);
	tz(b, "vFrete", vFrete); tz(b, "vSeg", vSeg); tz(b, "vDesc", vDesc); tz(b, "vOutro", vOutros); ti(b, "indTot", indTot);
	tg(b, "xPed", xPed); tg(b, "nItemPed", nItemPed);
	if (cProdANP && *cProdANP) { sbf(b, "<comb>"); tg(b, "cProdANP", cProdANP); tg(b, "CODIF", CODIF); tg(b, "qTemp", qTemp); tg(b, "UFCons", UFcons); sbf(b, "</comb>"); }
	return 1;
}
static item *achaItem(int n) { for (int i = nit; i--;) if (its[i].n == n) return &its[i]; erro("Item %d não informado", n); return 0; }

int ICMS(const char *orig, const char *CST, const char *UFST, int nItem, int modBC, int modBCST, int motDesICMS, double pRedBC,
	double vBC, double pICMS, double vICMS, double pMVAST, double pRedBCST, double vBCST, double pICMSST, double vICMSST,
	double vBCSTRet, double vBCSTDest, double vICMSSTDest, double vICMSSTRet, double pBCOp, double pCredSN, double vCredICMSSN,
	double vICMSDeson, double iICMSOp, double pDif, double vICMSDif, double totalTrib)
{
	item *t = achaItem(nItem); if (!t) return 0;
	const char *c = z(CST), *g; int sn = strlen(c) == 3; sb *b = &t->icms;
	if (sn) g = in(" 102 103 300 400 ", c) ? "SN102" : in(" 202 203 ", c) ? "SN202" : in(" 101 201 500 900 ", c) ? NULL : "?";
	else g = in(" 40 41 50 ", c) ? "40" : in(" 00 10 20 30 51 60 70 90 ", c) ? NULL : "?";
	if (g && *g == '?') return erro("CST/CSOSN do ICMS inválido no item %d: '%s'", nItem, c);
	clr(b); sbf(b, "<ICMS><ICMS%s%s>", g ? "" : sn ? "SN" : "", g ? g : c); tg(b, "orig", orig); tg(b, sn ? "CSOSN" : "CST", c);
	if (in(" 00 10 20 51 70 90 900 ", c)) {
		ti(b, "modBC", modBC); tn(b, "vBC", vBC, 2); if (pRedBC > 0) tn(b, "pRedBC", pRedBC, 4); tn(b, "pICMS", pICMS, 4); tn(b, "vICMS", vICMS, 2);
	}
	if (in(" 10 30 70 90 201 202 203 900 ", c)) {
		ti(b, "modBCST", modBCST); tz(b, "pMVAST", pMVAST); tz(b, "pRedBCST", pRedBCST); tn(b, "vBCST", vBCST, 2);
		tn(b, "pICMSST", pICMSST, 4); tn(b, "vICMSST", vICMSST, 2);
	}
	if (in(" 60 500 ", c)) { tn(b, "vBCSTRet", vBCSTRet, 2); tn(b, "vICMSSTRet", vICMSSTRet, 2); }
	if (in(" 101 201 900 ", c)) { tn(b, "pCredSN", pCredSN, 4); tn(b, "vCredICMSSN", vCredICMSSN, 2); }
	if (vICMSDeson > 0) { tn(b, "vICMSDeson", vICMSDeson, 2); ti(b, "motDesICMS", motDesICMS); }
	sbf(b, "</ICMS%s%s></ICMS>", g ? "" : sn ? "SN" : "", g ? g : c);
	t->vTrib = totalTrib;
	return 1;
}
int ICMSUFDest(double vBCUFDest, double pFCPUFDest, double pICMSUFDest, double pICMSInter, double pICMSInterPart, double vFCPUFDest,
	double vICMSUFDest, double vICMSUFRemet)
{
	if (!nit) return erro("ICMS UF destino sem item");
	sb *b = &its[nit - 1].ufd; clr(b);
	if (vBCUFDest > 0) {
		sbf(b, "<ICMSUFDest>"); tn(b, "vBCUFDest", vBCUFDest, 2); tn(b, "pFCPUFDest", pFCPUFDest, 4); tn(b, "pICMSUFDest", pICMSUFDest, 4);
		tn(b, "pICMSInter", pICMSInter, 2); tn(b, "pICMSInterPart", pICMSInterPart, 4); tn(b, "vFCPUFDest", vFCPUFDest, 2);
		tn(b, "vICMSUFDest", vICMSUFDest, 2); tn(b, "vICMSUFRemet", vICMSUFRemet, 2); sbf(b, "</ICMSUFDest>");
	}
	return 1;
}
static int pisCofins(const char *nm, int nItem, const char *CST, double vBC, double p, double v, double q, double vAliq)
{
	item *t = achaItem(nItem); if (!t) return 0;
	const char *c = z(CST), *g = in(" 01 02 ", c) ? "Aliq" : in(" 03 ", c) ? "Qtde" : in(" 04 05 06 07 08 09 ", c) ? "NT" : "Outr";
	sb *b = !strcmp(nm, "PIS") ? &t->pis : &t->cofins; char k[16];
	clr(b); sbf(b, "<%s><%s%s>", nm, nm, g); tg(b, "CST", c);
	if (*g == 'A' || (*g == 'O' && q == 0)) { tn(b, "vBC", vBC, 2); snprintf(k, 16, "p%s", nm); tn(b, k, p, 4); }
	if (*g == 'Q' || (*g == 'O' && q != 0)) { tn(b, "qBCProd", q, 4); tn(b, "vAliqProd", vAliq, 4); }
	if (*g != 'N') { snprintf(k, 16, "v%s", nm); tn(b, k, v, 2); }
	sbf(b, "</%s%s></%s>", nm, g, nm);
	return 1;
}
int PIS(int nItem, const char *CST, double vBC, double pPIS, double vPIS, double qBCProd, double vAliqProd)
{ return pisCofins("PIS", nItem, CST, vBC, pPIS, vPIS, qBCProd, vAliqProd); }
int COFINS(int nItem, const char *CST, double vBC, double pCOFINS, double vCOFINS, double qBCProd, double vAliqProd, double vBCProd)
{ return pisCofins("COFINS", nItem, CST, vBC, pCOFINS, vCOFINS, qBCProd, vAliqProd); }

int Fatura(const char *nFat, double vOrig, double vDesc, double vLiq)
{
	clr(&cobr); sbf(&cobr, "<fat>"); tg(&cobr, "nFat", nFat); tn(&cobr, "vOrig", vOrig, 2); tn(&cobr, "vDesc", vDesc, 2); tn(&cobr, "vLiq", vLiq, 2);
	sbf(&cobr, "</fat>"); return 1;
}
int Duplicata(const char *nDup, const char *dVenc, double vDup)
{ sbf(&cobr, "<dup>"); tg(&cobr, "nDup", nDup); tg(&cobr, "dVenc", dVenc); tn(&cobr, "vDup", vDup, 2); sbf(&cobr, "</dup>"); return 1; }

int TotalICMS(double vBC, double vICMS, double vBCST, double vST, double vProd, double vFrete, double vSeg, double vDesc, double vII,
	double vIPI, double vPIS, double vCOFINS, double vOutro, double vNF, double vTotTrib, double vICMSDeson, double vFCPUFDest,
	double vICMSUFDest, double vICMSUFRemet)
{
	sb *b = &tot; clr(b); sbf(b, "<total><ICMSTot>");
	tn(b, "vBC", vBC, 2); tn(b, "vICMS", vICMS, 2); tn(b, "vICMSDeson", vICMSDeson, 2); tz(b, "vFCPUFDest", vFCPUFDest);
	tz(b, "vICMSUFDest", vICMSUFDest); tz(b, "vICMSUFRemet", vICMSUFRemet); tn(b, "vBCST", vBCST, 2); tn(b, "vST", vST, 2);
	tn(b, "vProd", vProd, 2); tn(b, "vFrete", vFrete, 2); tn(b, "vSeg", vSeg, 2); tn(b, "vDesc", vDesc, 2); tn(b, "vII", vII, 2);
	tn(b, "vIPI", vIPI, 2); tn(b, "vPIS", vPIS, 2); tn(b, "vCOFINS", vCOFINS, 2); tn(b, "vOutro", vOutro, 2); tn(b, "vNF", vNF, 2);
	tz(b, "vTotTrib", vTotTrib); sbf(b, "</ICMSTot></total>");
	vProdT = vProd; vNFT = vNF;
	return 1;
}
static const char *pagNome(int t)
{
	switch (t) {
	case 1: return "Dinheiro"; case 2: return "Cheque"; case 3: return "Cartao de Credito"; case 4: return "Cartao de Debito";
	case 5: return "Credito Loja"; case 10: return "Vale Alimentacao"; case 11: return "Vale Refeicao"; case 12: return "Vale Presente";
	case 13: return "Vale Combustivel"; case 15: return "Boleto Bancario"; case 90: return "Sem pagamento"; default: return "Outros";
	}
}
int Pagamento(const char *tPag, const char *CNPJ_Cart, const char *Band_Cart, const char *Aut_Cart, double vPag)
{
	int t = atoi(z(tPag));
	if (t < 1 || t > 99) return erro("Forma de pagamento inválida: '%s'", z(tPag));
	sbf(&pag, "<detPag><tPag>%02d</tPag>", t); tn(&pag, "vPag", vPag, 2);
	if (CNPJ_Cart && *CNPJ_Cart) { sbf(&pag, "<card><tpIntegra>1</tpIntegra>"); tg(&pag, "CNPJ", CNPJ_Cart); tg(&pag, "tBand", Band_Cart); tg(&pag, "cAut", Aut_Cart); sbf(&pag, "</card>"); }
	sbf(&pag, "</detPag>"); sbf(&pagTxt, "%-30s %12s\n", pagNome(t), N(vPag, 2)); vPagT += vPag;
	return 1;
}
int InfoAdc(const char *infAdFisco, const char *infCpl) { clr(&inf); tg(&inf, "infAdFisco", infAdFisco); tg(&inf, "infCpl", infCpl); return 1; }
int NFRefProd(const char *AAMM, const char *CNPJCPF, const char *IE, const char *modelo, int cUF, int serie, int nNF)
{
	char d[16]; dig(CNPJCPF, d, 15);
	sbf(&ref, "<NFref><refNFP>"); ti(&ref, "cUF", cUF); tg(&ref, "AAMM", AAMM); tg(&ref, strlen(d) == 14 ? "CNPJ" : "CPF", d); tg(&ref, "IE", IE);
	tg(&ref, "mod", modelo); ti(&ref, "serie", serie); ti(&ref, "nNF", nNF); sbf(&ref, "</refNFP></NFref>");
	return 1;
}
int NFRefNFe(const char *chaveAcesso)
{
	if (!chaveOk(chaveAcesso)) return erro("Chave de acesso referenciada inválida: '%s'", z(chaveAcesso));
	sbf(&ref, "<NFref><refNFe>%s</refNFe></NFref>", chaveAcesso); return 1;
}
int Exporta(const char *ufEmbarque, const char *localEmbarque, const char *localDespacho)
{
	clr(&exp_);
	if (ufEmbarque && *ufEmbarque) { sbf(&exp_, "<exporta>"); tg(&exp_, "UFSaidaPais", ufEmbarque); tg(&exp_, "xLocExporta", localEmbarque); tg(&exp_, "xLocDespacho", localDespacho); sbf(&exp_, "</exporta>"); }
	return 1;
}

/* access key: cUF, AAMM, CNPJ, mod, serie, nNF, tpEmis, cNF and the mod-11 check digit */
static void gerarChave(void)
{
	char aamm[5], doc[16]; const char *d = ide.dh; time_t t = time(0);
	if (isdigit((unsigned char)d[0]) && d[4] == '-') snprintf(aamm, 5, "%.2s%.2s", d + 2, d + 5);
	else if (d[2] == '/' && d[5] == '/') snprintf(aamm, 5, "%.2s%.2s", d + 8, d + 3);
	else strftime(aamm, 5, "%y%m", localtime(&t));
	snprintf(doc, 16, "%014lld", atoll(emCNPJ));
	snprintf(chave, 45, "%02d%s%s%02d%03d%09d%d%08d", ide.cUF, aamm, doc, ide.mod, ide.serie, ide.nNF, ide.tpEmis % 10, ide.cNF % 100000000);
	chave[43] = (char)('0' + dv11(chave, 43)); chave[44] = 0;
}
static int assinar(sb *x)
{
	char *s = T(*x), *a = strstr(s, "<infNFe"), *e = strstr(s, "</infNFe>"), *f = strstr(s, "</NFe>"), *id;
	if (!a || !e || !f) return erro("XML sem o grupo infNFe da NF-e");
	if (strstr(s, "<Signature")) return 1;
	unsigned char h[20]; sha1((unsigned char *)a, e + 9 - a, h);
	id = strstr(a, "Id=\""); id = id && id < e ? id + 4 : (char *)"\"";
	sb o = { 0 };
	sbf(&o, "%.*s<Signature xmlns=\"http://www.w3.org/2000/09/xmldsig#\"><SignedInfo><Reference URI=\"#%.*s\"><DigestMethod "
		"Algorithm=\"http://www.w3.org/2000/09/xmldsig#sha1\"/><DigestValue>", (int)(f - s), s, (int)(strchr(id, '"') - id), id);
	b64(&o, h, 20); sbf(&o, "</DigestValue></Reference></SignedInfo><SignatureValue></SignatureValue></Signature>%s", f);
	free(x->s); *x = o;
	return 1;
}
static int montar(void)
{
	if (!ide.ok || !emOk) return erro("NF-e sem identificação ou sem emitente");
	if (!nit) return erro("NF-e sem itens");
	gerarChave(); clr(&xml);
	sbf(&xml, "<NFe xmlns=\"http://www.portalfiscal.inf.br/nfe\"><infNFe versao=\"4.00\" Id=\"NFe%s\"><ide>%s%s%s<cDV>%c</cDV>%s</ide><emit>%s</emit>",
		chave, T(ideA), T(ref), T(ideB), chave[43], T(ideC), T(emit));
	if (deOk) sbf(&xml, "<dest>%s</dest>", T(dest));
	for (int i = 0; i < nit; i++) {
		item *t = &its[i];
		sbf(&xml, "<det nItem=\"%d\"><prod>%s</prod><imposto>", t->n > 0 ? t->n : i + 1, T(t->prod));
		tz(&xml, "vTotTrib", t->vTrib); sbf(&xml, "%s%s%s%s</imposto></det>", T(t->icms), T(t->pis), T(t->cofins), T(t->ufd));
	}
	sbf(&xml, "%s<transp>%s%s%s</transp>", T(tot), transp.n ? T(transp) : "<modFrete>9</modFrete>", T(reb), T(vol));
	if (cobr.n) sbf(&xml, "<cobr>%s</cobr>", T(cobr));
	sbf(&xml, "<pag>%s", T(pag)); if (vPagT > vNFT + 0.005) tn(&xml, "vTroco", vPagT - vNFT, 2);
	sbf(&xml, "</pag>"); if (inf.n) sbf(&xml, "<infAdic>%s</infAdic>", T(inf));
	sbf(&xml, "%s</infNFe></NFe>", T(exp_));
	return assinar(&xml);
}
int Gerar(void)
{
	if (!montar()) return 0;
	agora(dhRec); clr(&ret); sbf(&ret, "0|NF-e gerada e assinada, não transmitida||%s|%s|", dhRec, chave);
	return 1;
}
static void protNFe(sb *b, nota *n)
{
	sbf(b, "<protNFe versao=\"4.00\"><infProt><tpAmb>%d</tpAmb><verAplic>STAND-IN</verAplic><chNFe>%s</chNFe><dhRecbto>%s</dhRecbto>"
		"<nProt>%s</nProt><cStat>100</cStat><xMotivo>Autorizado o uso da NF-e</xMotivo></infProt></protNFe>", amb, n->key, n->dh, n->prot);
}
int Enviar(int nLote)
{
	if (!montar()) return 0;
	agora(dhRec); clr(&ret);
	if (!*uf) { erro("Falha de comunicação com a SEFAZ: web service da UF não informado"); sbf(&ret, "-1|%s||%s|%s|", T(err), dhRec, chave); return 0; }
	int c = 100; const char *m = "Autorizado o uso da NF-e"; double s = 0; nota *d;
	for (int i = 0; i < nit; i++) s += its[i].vProd;
	if (ide.tpAmb != amb) c = 252, m = "Rejeição: Ambiente informado diverge do Ambiente de recebimento";
	else if (strlen(emCNPJ) == 14 && !cnpjOk(emCNPJ)) c = 207, m = "Rejeição: CNPJ do emitente inválido";
	else if (fabs(s - vProdT) > 0.005) c = 564, m = "Rejeição: Total do Produto / Serviço difere do somatório dos itens";
	else if (ide.mod == 65 && vPagT + 0.005 < vNFT) c = 865, m = "Rejeição: Total dos pagamentos menor que o total da nota";
	else if ((d = achar(chave, 6, 28))) {
		c = strcmp(d->key, chave) ? 539 : 204;
		m = c == 204 ? "Rejeição: Duplicidade de NF-e" : "Rejeição: Duplicidade de NF-e, com diferença na Chave de Acesso";
	}
	if (c == 100) {
		novoProt(prot, ide.cUF);
		notas = realloc(notas, (nn + 1) * sizeof *notas); nota *n = &notas[nn++]; memset(n, 0, sizeof *n);
		strcpy(n->key, chave); strcpy(n->prot, prot); strcpy(n->dh, dhRec); strcpy(n->emit, emCNPJ); strcpy(n->nome, emNome);
		strcpy(n->ie, emIE); strcpy(n->dest, deDoc); strcpy(n->dhEmi, ide.dh); n->tpNF = tpNF; n->sit = 1; n->vNF = vNFT;
		clr(&tmp); sbf(&tmp, "<nfeProc versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\">%s", T(xml)); protNFe(&tmp, n);
		sbf(&tmp, "</nfeProc>"); clr(&xml); sbf(&xml, "%s", T(tmp)); n->xml = strdup(T(xml));
	}
	sbf(&ret, "%d|%s|%s|%s|%s|%s", c, m, c == 100 ? prot : "", dhRec, chave, c == 100 ? "" : "NF-e não autorizada");
	return 1;
}
const char *AssinarXML(const char *xmlNFe)
{
	clr(&resp); sbf(&resp, "%s", z(xmlNFe));
	if (!assinar(&resp)) { clr(&resp); sbf(&resp, "Erro: %s", T(err)); }
	return T(resp);
}
const char *GetURL(const char *token)
{
	clr(&resp);
	if (!ide.ok || ide.mod != 65) return T(resp);
	if (!*chave) gerarChave();
	unsigned char h[20]; char l[8]; int i;
	clr(&tmp); sbf(&tmp, "%s|2|%d|%d%s", chave, ide.tpAmb, atoi(idTok), *csc ? csc : z(token)); sha1((unsigned char *)T(tmp), tmp.n, h);
	for (i = 0; uf[i] && i < 7; i++) l[i] = (char)tolower(uf[i]);
	l[i] = 0;
	sbf(&resp, "https://www.sefaz.%s.gov.br/nfce/qrcode?p=%s|2|%d|%d|", *l ? l : "uf", chave, ide.tpAmb, atoi(idTok));
	for (i = 0; i < 20; i++) sbf(&resp, "%02X", h[i]);
	return T(resp);
}
const char *StatusServico(void)
{
	char dh[40]; agora(dh); clr(&resp);
	if (!*uf) sbf(&resp, "-1|Falha de comunicação com a SEFAZ: web service da UF não informado|");
	else sbf(&resp, "107|Serviço em Operação|%s", dh);
	return T(resp);
}

/* events: batch status 128 (processed) or 215 (schema); then the event's own status */
static const char *evento(int tp, const char *desc, const char *ch, const char *CNPJ, const char *dh, int seq, const char *det,
	int schemaOk, const char *protNFe_, const char *cOrgao, int com7)
{
	char d[16], np[20] = "", dhr[40]; nota *n = chaveOk(ch) ? achar(ch, 0, 44) : 0; int c = 135;
	const char *m = "Evento registrado e vinculado a NF-e";
	clr(&resp); dig(CNPJ, d, 15); agora(dhr);
	if (!*uf) { sbf(&resp, "ER|Falha de comunicação com a SEFAZ: web service da UF não informado"); return T(resp); }
	if (!schemaOk) { sbf(&resp, "OK|215|Rejeição: Falha no schema XML|||%s", com7 ? "|" : ""); return T(resp); }
	if (!chaveOk(ch)) c = 236, m = "Rejeição: Chave de Acesso inválida";
	else if (n && n->sit == 3) c = 218, m = "Rejeição: NF-e já está cancelada na base de dados da SEFAZ";
	else if (tp == 110111 && n && strcmp(z(protNFe_), n->prot)) c = 222, m = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
	clr(&tmp);
	if (c == 135) {
		char org[3] = { ch[0], ch[1], 0 }; novoProt(np, num(ch, 2));
		if (tp == 110111 && n) n->sit = 3;
		sbf(&tmp, "<procEventoNFe versao=\"1.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><evento versao=\"1.00\"><infEvento "
			"Id=\"ID%d%s%02d\"><cOrgao>%s</cOrgao><tpAmb>%d</tpAmb><CNPJ>%s</CNPJ><chNFe>%s</chNFe><dhEvento>", tp, ch, seq,
			cOrgao && *cOrgao ? cOrgao : org, amb, d, ch);
		esc(&tmp, dh); sbf(&tmp, "</dhEvento><tpEvento>%d</tpEvento><nSeqEvento>%d</nSeqEvento><verEvento>1.00</verEvento><detEvento "
			"versao=\"1.00\"><descEvento>%s</descEvento>%s</detEvento></infEvento></evento><retEvento versao=\"1.00\"><infEvento><tpAmb>%d"
			"</tpAmb><cStat>135</cStat><xMotivo>%s</xMotivo><chNFe>%s</chNFe><tpEvento>%d</tpEvento><nSeqEvento>%d</nSeqEvento><dhRegEvento>"
			"%s</dhRegEvento><nProt>%s</nProt></infEvento></retEvento></procEventoNFe>", tp, seq, desc, det, amb, m, ch, tp, seq, dhr, np);
	}
	sbf(&resp, "OK|128|Lote de Evento Processado|%d|%s|", c, m);
	if (com7) sbf(&resp, "%s|", np);
	sbf(&resp, "%s", T(tmp));
	return T(resp);
}
static sb det;
const char *CancelarNFe(const char *chNFe, const char *CNPJ, const char *dhEvento, const char *xJust, const char *Protocolo, const char *xmlNFe)
{
	clr(&det); tg(&det, "nProt", Protocolo); tg(&det, "xJust", xJust);
	return evento(110111, "Cancelamento", z(chNFe), CNPJ, dhEvento, 1, T(det), len8(xJust) >= 15 && len8(xJust) <= 255, Protocolo, NULL, 1);
}
const char *CartaCorrecao(const char *xmlNFe, const char *chNFe, const char *CNPJ, const char *seqEvento, const char *dhEvento, const char *Correcao)
{
	int seq = atoi(z(seqEvento));
	clr(&det); tg(&det, "xCorrecao", Correcao);
	sbf(&det, "<xCondUso>A Carta de Correcao e disciplinada pelo paragrafo 1o-A do art. 7o do Convenio S/N, de 15 de dezembro de 1970.</xCondUso>");
	return evento(110110, "Carta de Correcao", z(chNFe), CNPJ, dhEvento, seq, T(det), len8(Correcao) >= 15 && len8(Correcao) <= 1000 && seq >= 1 && seq <= 20, NULL, NULL, 0);
}
const char *EventoNFe(const char *chNFe, const char *CNPJ, const char *dhEvento, const char *xJust, const char *protocolo, const char *tpEvento, const char *cOrgao)
{
	static const struct { const char *nome, *desc; int tp, just; } t[] = {
		{ "CartaCorrecao", "Carta de Correcao", 110110, 2 }, { "Cancelamento", "Cancelamento", 110111, 1 },
		{ "ConfirmacaoOperacao", "Confirmacao da Operacao", 210200, 0 }, { "CienciaOperacao", "Ciencia da Operacao", 210210, 0 },
		{ "DesconhecimentoOperacao", "Desconhecimento da Operacao", 210220, 0 }, { "OperacaoNaoRealizada", "Operacao nao Realizada", 210240, 1 } };
	for (int i = 0; i < 6; i++) if (!strcmp(t[i].nome, z(tpEvento))) {
		clr(&det); if (t[i].tp == 110111) tg(&det, "nProt", protocolo);
		if (t[i].just) tg(&det, t[i].just == 2 ? "xCorrecao" : "xJust", xJust);
		return evento(t[i].tp, t[i].desc, z(chNFe), CNPJ, dhEvento, 1, T(det), !t[i].just || (len8(xJust) >= 15 && len8(xJust) <= 255), protocolo, cOrgao, 0);
	}
	clr(&resp); sbf(&resp, "ER|Tipo de evento não suportado: %s", z(tpEvento)); return T(resp);
}
const char *InutilizarNumeracao(const char *cnpj, const char *ano, const char *serie, const char *modelo, const char *numeroInicial,
	const char *numeroFinal, const char *justificativa)
{
	int a = atoi(z(numeroInicial)), b = atoi(z(numeroFinal)), s = atoi(z(serie)), md = atoi(z(modelo)); char d[16], np[20], dh[40];
	clr(&resp); dig(cnpj, d, 15); agora(dh);
	if (!*uf) { sbf(&resp, "ER|Falha de comunicação com a SEFAZ: web service da UF não informado"); return T(resp); }
	if (len8(justificativa) < 15 || len8(justificativa) > 255 || a < 1 || b < a || strlen(d) != 14) { sbf(&resp, "OK|215|Rejeição: Falha no schema XML||"); return T(resp); }
	for (int i = 0; i < nn; i++) {
		char *k = notas[i].key; int kn = num(k + 25, 9);
		if (!strncmp(k + 6, d, 14) && num(k + 20, 2) == md && num(k + 22, 3) == s && kn >= a && kn <= b)
		{ sbf(&resp, "OK|241|Rejeição: Um número da faixa já foi utilizado||"); return T(resp); }
	}
	novoProt(np, cuf(uf));
	sbf(&resp, "OK|102|Inutilização de número homologado|%s|<procInutNFe versao=\"4.00\" xmlns=\"http://www.portalfiscal.inf.br/nfe\"><inutNFe "
		"versao=\"4.00\"><infInut Id=\"ID%02d%02d%s%02d%03d%09d%09d\"><tpAmb>%d</tpAmb><xServ>INUTILIZAR</xServ><cUF>%02d</cUF><ano>%02d</ano>"
		"<CNPJ>%s</CNPJ><mod>%d</mod><serie>%d</serie><nNFIni>%d</nNFIni><nNFFin>%d</nNFFin>", np, cuf(uf), atoi(z(ano)) % 100, d, md, s, a, b,
		amb, cuf(uf), atoi(z(ano)) % 100, d, md, s, a, b);
	tg(&resp, "xJust", justificativa);
	sbf(&resp, "</infInut></inutNFe><retInutNFe versao=\"4.00\"><infInut><tpAmb>%d</tpAmb><cStat>102</cStat><xMotivo>Inutilização de número "
		"homologado</xMotivo><dhRecbto>%s</dhRecbto><nProt>%s</nProt></infInut></retInutNFe></procInutNFe>", amb, dh, np);
	return T(resp);
}
const char *ConsultarNFe(const char *chaveNF)
{
	nota *n = chaveOk(chaveNF) ? achar(chaveNF, 0, 44) : 0;
	clr(&resp);
	if (!*uf) sbf(&resp, "-1|||");
	else if (!chaveOk(chaveNF)) sbf(&resp, "236|||");
	else if (!n) sbf(&resp, "217|||");
	else { sbf(&resp, "%d|%s|%s|", n->sit == 3 ? 101 : 100, n->prot, n->dh); protNFe(&resp, n); }
	return T(resp);
}
const char *ConsultarXMLNFe(const char *xmlNFe)
{
	const char *p = strstr(z(xmlNFe), "Id=\"NFe"); char k[48] = "";
	if (p) snprintf(k, 45, "%s", p + 7);
	return ConsultarNFe(k);
}
const char *DistribuicaoDFe(const char *ufAutor, const char *cnpj, const char *ultimoNSU, const char *nsuEspecifico)
{
	long long u = atoll(z(ultimoNSU)), e = atoll(z(nsuEspecifico)); char d[16]; dig(cnpj, d, 15);
	clr(&resp); ndfe = 0; dfe = realloc(dfe, 50 * sizeof *dfe);
	if (!*uf) { sbf(&resp, "-1|Falha de comunicação com a SEFAZ: web service da UF não informado|%s|0", z(ultimoNSU)); return T(resp); }
	for (int i = 0; i < nn && ndfe < 50; i++)
		if (*d && !strcmp(notas[i].dest, d) && (e ? i + 1 == e : i + 1 > u)) dfe[ndfe++] = i;
	if (ndfe) sbf(&resp, "138|Documento localizado|%015d|%d", dfe[ndfe - 1] + 1, ndfe);
	else sbf(&resp, "137|Nenhum documento localizado|%015lld|0", u);
	return T(resp);
}
const char *RetornarDadosDFe(int posicao)
{
	clr(&resp);
	if (posicao >= 0 && posicao < ndfe) {
		nota *n = &notas[dfe[posicao]];
		sbf(&resp, "%s|%s|%s|%s|%d|%015d|%s|%s|%d", n->key, n->emit, n->nome, n->ie, n->tpNF, dfe[posicao] + 1, n->dhEmi, N(n->vNF, 2), n->sit);
	}
	return T(resp);
}
const char *DownloadXML(const char *chaveAcesso, const char *CNPJ)
{
	char d[16]; dig(CNPJ, d, 15); nota *n = chaveOk(chaveAcesso) ? achar(chaveAcesso, 0, 44) : 0;
	int ok = n && *d && (!strcmp(n->emit, d) || !strcmp(n->dest, d));
	clr(&resp);
	sbf(&resp, "139|Pedido de Download processado|<retDownloadNFe versao=\"1.00\"><tpAmb>%d</tpAmb><cStat>139</cStat><xMotivo>Pedido de "
		"Download processado</xMotivo><retNFe><chNFe>%s</chNFe>", amb, chaveOk(chaveAcesso) ? chaveAcesso : "");
	if (ok) sbf(&resp, "<cStat>140</cStat><xMotivo>Download disponibilizado</xMotivo><procNFe>%s</procNFe>", n->xml);
	else sbf(&resp, "<cStat>217</cStat><xMotivo>Rejeição: NF-e não consta na base de dados da SEFAZ</xMotivo>");
	sbf(&resp, "</retNFe></retDownloadNFe>");
	return T(resp);
}

/* ---- printing ---- */
static int danfe(sb *o)
{
	if (!*T(xml) && !montar()) return 0;
	clr(o);
	sbf(o, "%s\nCNPJ: %s  IE: %s\n%s\n%s\n", emNome, emCNPJ, emIE, emEnd, ide.mod == 65 ?
		"DANFE NFC-e - Documento Auxiliar da Nota Fiscal de Consumidor Eletronica" : "DANFE - Documento Auxiliar da Nota Fiscal Eletronica");
	sbf(o, "#   Codigo        Descricao                      Qtde Un       Vl.Unit     Vl.Total\n");
	for (int i = 0; i < nit; i++)
		sbf(o, "%-3d %-13s %-30s %s %-3s %12s %12s\n", its[i].n > 0 ? its[i].n : i + 1, its[i].cProd, its[i].xProd, N(its[i].q, 3),
			its[i].uCom, N(its[i].vUn, 2), N(its[i].vProd, 2));
	sbf(o, "Qtde. total de itens: %d\nValor total R$ %s\nValor a pagar R$ %s\nFORMA DE PAGAMENTO                VALOR PAGO R$\n%s", nit,
		N(vProdT, 2), N(vNFT, 2), T(pagTxt));
	if (vPagT > vNFT + 0.005) sbf(o, "Troco R$ %s\n", N(vPagT - vNFT, 2));
	sbf(o, "Chave de acesso:\n");
	for (int i = 0; i < 44; i += 4) sbf(o, "%.4s ", chave + i);
	sbf(o, "\n");
	if (deOk) sbf(o, "CONSUMIDOR: %s %s\n", deDoc, deNome); else sbf(o, "CONSUMIDOR NAO IDENTIFICADO\n");
	sbf(o, "%s n. %d  Serie %d  Emissao %s\n", ide.mod == 65 ? "NFC-e" : "NF-e", ide.nNF, ide.serie, ide.dh);
	if (*prot) sbf(o, "Protocolo de autorizacao: %s  %s\n", prot, dhRec);
	else sbf(o, ide.tpEmis != 1 ? "EMITIDA EM CONTINGENCIA\n" : "NF-e NAO AUTORIZADA\n");
	if (ide.tpAmb == 2) sbf(o, "EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL\n");
	if (ide.mod == 65) sbf(o, "Consulta via QR Code: %s\n", GetURL(""));
	return 1;
}
const char *ImprimirDANFE(unsigned char imprimirDireto)
{
	char p[512]; const char *d = getenv("TMPDIR"); FILE *f;
	if (!danfe(&prn)) return T(err);
	snprintf(p, sizeof p, "%s/DANFE-%s.txt", d && *d ? d : P_tmpdir, chave);
	if (!(f = fopen(p, "w"))) { erro("Erro ao gravar a impressão em %s", p); return T(err); }
	fputs(T(prn), f); fclose(f);
	return "OK";
}
const char *ImprimirNFCeESCPOS(const char *modelo, const char *porta, const char *velocidade, const char *codePage)
{
	FILE *f;
	if (!danfe(&prn)) return T(err);
	if (!porta || !*porta || !(f = fopen(porta, "wb"))) { erro("Erro ao abrir a porta da impressora: '%s'", z(porta)); return T(err); }
	fwrite("\x1b@", 1, 2, f); fputs(T(prn), f); fwrite("\n\n\n\x1dV\x01", 1, 6, f); fclose(f);
	return "OK";
}
const char *SalvarDANFE(const char *arquivo)	/* a PDF in Courier, 75 lines a page */
{
	FILE *f; sb *pg = NULL; int np = 0; const char *p;
	if (!danfe(&prn)) return T(err);
	if (!arquivo || !*arquivo || !(f = fopen(arquivo, "wb"))) { erro("Erro ao gravar o PDF: '%s'", z(arquivo)); return T(err); }
	for (p = T(prn); *p;) {
		pg = realloc(pg, (np + 1) * sizeof *pg); memset(&pg[np], 0, sizeof *pg); sbf(&pg[np], "BT /F1 9 Tf 30 805 Td 10.5 TL\n");
		for (int l = 0; l < 75 && *p; l++) {
			sbf(&pg[np], "(");
			for (; *p && *p != '\n'; p++) {
				unsigned char c = (unsigned char)*p;
				if ((c == 0xC2 || c == 0xC3) && p[1]) c = (unsigned char)(*++p + (c == 0xC3 ? 0x40 : 0));
				if (c == '(' || c == ')' || c == '\\') sbf(&pg[np], "\\%c", c); else if (c < 32 || c > 126) sbf(&pg[np], "\\%03o", c); else sbf(&pg[np], "%c", c);
			}
			if (*p) p++;
			sbf(&pg[np], ") Tj T*\n");
		}
		sbf(&pg[np++], "ET");
	}
	int no = 4 + 2 * np; long *o = calloc(no, sizeof *o);
	fprintf(f, "%%PDF-1.4\n"); o[1] = ftell(f); fprintf(f, "1 0 obj<</Type/Catalog/Pages 2 0 R>>endobj\n");
	o[2] = ftell(f); fprintf(f, "2 0 obj<</Type/Pages/Count %d/Kids[", np);
	for (int i = 0; i < np; i++) fprintf(f, "%d 0 R ", 4 + 2 * i);
	fprintf(f, "]>>endobj\n"); o[3] = ftell(f); fprintf(f, "3 0 obj<</Type/Font/Subtype/Type1/BaseFont/Courier/Encoding/WinAnsiEncoding>>endobj\n");
	for (int i = 0; i < np; i++) {
		o[4 + 2 * i] = ftell(f);
		fprintf(f, "%d 0 obj<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 3 0 R>>>>/Contents %d 0 R>>endobj\n", 4 + 2 * i, 5 + 2 * i);
		o[5 + 2 * i] = ftell(f); fprintf(f, "%d 0 obj<</Length %zu>>stream\n%s\nendstream endobj\n", 5 + 2 * i, pg[i].n, pg[i].s); free(pg[i].s);
	}
	long x = ftell(f); fprintf(f, "xref\n0 %d\n0000000000 65535 f \n", no);
	for (int i = 1; i < no; i++) fprintf(f, "%010ld 00000 n \n", o[i]);
	fprintf(f, "trailer<</Size %d/Root 1 0 R>>\nstartxref\n%ld\n%%%%EOF\n", no, x); fclose(f); free(o); free(pg);
	return "OK";
}
