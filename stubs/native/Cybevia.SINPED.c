/* Stand-in for Cybevia.SINPED.dll, the native SPED Fiscal (EFD ICMS/IPI) and SINTEGRA writer that
   Cybevia.SINPED.Interop (class Cybevia.SINPED.Interop.SINPED) calls.
   - SINPED_Inicializar clears everything buffered.
   - Each FIS_* call buffers one record in the pipe-delimited EFD layout (|REG|field|...|, CR LF);
     FIS_Gerar adds the block closers (x990) and block 9 (9001, 9900 per record type, 9990, 9999)
     and writes the file to the path it is given.
   - Each SIN_* call buffers one fixed-width 126-character record; SIN_Gerar puts each 60M before
     the 60A and 60D of the same day and ECF, adds the type 90 totals and writes the file.
   Strings arrive as UTF-8 (Mono's ANSI) and are written as Latin-1, NULL as empty. The decimals
   are marked [MarshalAs(UnmanagedType.Currency)], but Mono passes them by value as the 16-byte
   System.Decimal (flags, hi, lo, mid); they are taken in that form and scaled to four decimal
   places, as an OLE CURRENCY would carry them. Enums arrive as their C# member names and
   are written as the codes their comments give. Dates arrive through DateTime.ToShortDateString
   in the program's culture, pt-BR (dd/MM/yyyy). Every call answers "OK" (or an error text). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>

typedef struct { unsigned flags, hi, lo, mid; } Decimal;   /* System.Decimal as Mono passes it */
static const char OK[] = "OK";

static char **sped; static int nsped;                          /* EFD records in call order */
typedef struct { int grp, sub, seq; char txt[127]; } SinRec;   /* SINTEGRA records */
static SinRec *sinr; static int nsin;

static char buf[8192]; static int blen;

/* Appends s as Latin-1; characters outside it become '?'. */
static void put(const char *s)
{
	const unsigned char *p = (const unsigned char *)(s ? s : "");
	while (*p && blen < (int)sizeof buf - 4) {
		unsigned c = *p++;
		if (c >= 0x80) {
			if ((c & 0xE0) == 0xC0 && (*p & 0xC0) == 0x80) c = ((c & 0x1F) << 6) | (*p++ & 0x3F);
			else { while ((*p & 0xC0) == 0x80) p++; c = '?'; }
			if (c > 0xFF) c = '?';
		}
		buf[blen++] = (char)c;
	}
	buf[blen] = 0;
}

/* Enum member name -> code written to the file. Unknown text passes unchanged. */
static const char *codes[] = {
	"imComDados", "0", "imSemDados", "1", "raOriginal", "0", "raSubstituto", "1",
	"pfPerfilA", "A", "pfPerfilB", "B", "pfPerfilC", "C", "atIndustrial", "0", "atOutros", "1",
	"tpEntradaAquisicao", "0", "tpSaidaPrestacao", "1", "edEmissaoPropria", "0", "edTerceiros", "1",
	"sdRegular", "00", "sdExtempRegular", "01", "sdCancelado", "02", "sdCanceladoExtemp", "03",
	"sdDoctoDenegado", "04", "sdDoctoNumInutilizada", "05", "sdFiscalCompl", "06",
	"sdExtempCompl", "07", "sdRegimeEspecNEsp", "08",
	"tpVista", "0", "tpPrazo", "1", "tpOutros", "2", "tpSemPagamento", "3", "tpNenhum", "9",
	"tfPorContaEmitente", "0", "tfPorContaDestinatario", "1", "tfPorContaTerceiros", "2",
	"tfSemCobrancaFrete", "9", "tfNenhum", "9",
	"tiMercadoriaRevenda", "00", "tiMateriaPrima", "01", "tiEmbalagem", "02", "tiProdutoProcesso", "03",
	"tiProdutoAcabado", "04", "tiSubproduto", "05", "tiProdutoIntermediario", "06",
	"tiMaterialConsumo", "07", "tiAtivoImobilizado", "08", "tiServicos", "09", "tiOutrosInsumos", "10",
	"tiOutras", "99",
	"miFinalPeriodo", "01", "miMudancaTributacao", "02", "miBaixaCadastral", "03",
	"miRegimePagamento", "03", "miDeterminacaoFisco", "04",
	"piInformante", "0", "piInformanteNoTerceiro", "1", "piTerceiroNoInformante", "2",
	"opSefaz", "0", "opJusticaFederal", "1", "opJusticaEstadual", "2", "opSecexRFB", "3",
	"opOutros", "9", "opNenhum", "",
	0 };

static const char *code(const char *s)
{
	for (int i = 0; s && codes[i]; i += 2)
		if (!strcmp(s, codes[i])) return codes[i + 1];
	return s;
}

/* Short date text -> day, month, year. Year first when the first number has four digits;
   otherwise day first, as pt-BR writes it. */
static int date(const char *s, int *d, int *m, int *y)
{
	int n[3], k = 0, w0 = 0;
	for (const char *p = s ? s : ""; *p && k < 3; ) {
		if (*p < '0' || *p > '9') { p++; continue; }
		char *e; n[k] = (int)strtol(p, &e, 10);
		if (!k) w0 = (int)(e - p);
		k++; p = e;
	}
	if (k < 3) return 0;
	if (w0 == 4) { *y = n[0]; *m = n[1]; *d = n[2]; }
	else { *y = n[2]; *m = n[1]; *d = n[0]; }
	return 1;
}

/* Currency value with dec decimals (rounded half away from zero); sep 0 gives digits only. */
static void money(Decimal v, int dec, char sep, int width)
{
	char t[48];
	int neg = v.flags >> 31, sc = (v.flags >> 16) & 0xFF;
	unsigned __int128 a = ((unsigned __int128)v.hi << 64) | ((unsigned long long)v.mid << 32) | v.lo, p = 1;
	for (; sc < 4; sc++) a *= 10;                      /* to the CURRENCY scale of 10,000 */
	for (; sc > 4; sc--) p *= 10;
	a = (a + p / 2) / p;
	static const unsigned long long pw[] = { 1, 10, 100, 1000, 10000, 100000, 1000000 };
	if (dec < 4) a = (a + pw[4 - dec] / 2) / pw[4 - dec]; else a *= pw[dec - 4];
	unsigned long long ip = (unsigned long long)(a / pw[dec]), fp = (unsigned long long)(a % pw[dec]);
	if (sep) snprintf(t, sizeof t, "%s%llu%c%0*llu", neg && a ? "-" : "", ip, sep, dec, fp);
	else {
		unsigned long long m = 1;
		for (int i = 0; i < width && i < 19; i++) m *= 10;
		snprintf(t, sizeof t, "%0*llu", width, (unsigned long long)(a % m));
	}
	put(t);
}

/* One EFD record. fmt has one letter per field, in layout order:
   s text, e enum code, d date (DDMMAAAA), 2..6 currency with that many decimals,
   n int (empty when 0), _ empty field with no argument. */
static const char *efd(const char *reg, const char *fmt, ...)
{
	va_list ap; va_start(ap, fmt);
	blen = 0; put("|"); put(reg);
	for (const char *f = fmt; *f; f++) {
		put("|");
		if (*f == 's') put(va_arg(ap, const char *));
		else if (*f == 'e') put(code(va_arg(ap, const char *)));
		else if (*f == 'd') {
			const char *s = va_arg(ap, const char *); int d, m, y; char t[16];
			if (date(s, &d, &m, &y)) { snprintf(t, sizeof t, "%02d%02d%04d", d, m, y); put(t); } else put(s);
		}
		else if (*f == 'n') { int v = va_arg(ap, int); char t[16]; snprintf(t, sizeof t, "%d", v); if (v) put(t); }
		else if (*f >= '2' && *f <= '6') money(va_arg(ap, Decimal), *f - '0', ',', 0);
	}
	va_end(ap);
	put("|");
	sped = realloc(sped, (nsped + 1) * sizeof *sped);
	sped[nsped++] = strdup(buf);
	return OK;
}

/* One SINTEGRA record of 126 characters. head is the literal type ("50", "60M"...); fmt has
   space-separated fields: Xw text left-aligned, Nw digits right-aligned with zeros,
   Dw date (AAAAMMDD, or MMAAAA when w is 6), Vw.d currency with d implied decimals.
   grp/sub give the order in the file. */
static const char *sint(int grp, int sub, const char *head, const char *fmt, ...)
{
	va_list ap; va_start(ap, fmt);
	blen = 0; put(head);
	for (const char *f = fmt; *f; ) {
		if (*f == ' ') { f++; continue; }
		char k = *f++, *e; int w = (int)strtol(f, &e, 10), dec = 0; f = e;
		if (*f == '.') { dec = (int)strtol(f + 1, &e, 10); f = e; }
		int start = blen;
		if (k == 'V') { money(va_arg(ap, Decimal), dec, 0, w); continue; }
		const char *s = va_arg(ap, const char *); char t[16];
		int d, m, y;
		if (k == 'D' && date(s, &d, &m, &y)) {
			if (w == 6) snprintf(t, sizeof t, "%02d%04d", m, y); else snprintf(t, sizeof t, "%04d%02d%02d", y, m, d);
			s = t;
		}
		put(s);
		if (k == 'X') { if (blen > start + w) blen = start + w; while (blen < start + w) buf[blen++] = ' '; }
		else {
			int j = start;
			for (int i = start; i < blen; i++) if (buf[i] >= '0' && buf[i] <= '9') buf[j++] = buf[i];
			int nd = j - start, off = nd > w ? nd - w : 0;
			char dg[64]; memcpy(dg, buf + start + off, nd - off);
			memset(buf + start, '0', w - (nd - off));
			memcpy(buf + start + w - (nd - off), dg, nd - off);
			blen = start + w;
		}
		buf[blen] = 0;
	}
	va_end(ap);
	while (blen < 126) buf[blen++] = ' ';
	sinr = realloc(sinr, (nsin + 1) * sizeof *sinr);
	SinRec *r = &sinr[nsin]; r->grp = grp; r->sub = sub; r->seq = nsin++;
	memcpy(r->txt, buf, 126); r->txt[126] = 0;
	return OK;
}

const char *SINPED_Inicializar(const char *chave)
{
	for (int i = 0; i < nsped; i++) free(sped[i]);
	free(sped); sped = 0; nsped = 0;
	free(sinr); sinr = 0; nsin = 0;
	return OK;
}

/* ---- EFD ICMS/IPI, block 0 ---- */
const char *FIS_Bloco0000(const char *codVer, const char *codFin, const char *nome, const char *cnpj, const char *cpf, const char *uf, const char *ie, const char *codMun, const char *im, const char *suframa, const char *indPerfil, const char *indAtiv, const char *dtIni, const char *dtFin)
{ return efd("0000", "seddssssssssee", codVer, codFin, dtIni, dtFin, nome, cnpj, cpf, uf, ie, codMun, im, suframa, indPerfil, indAtiv); }
const char *FIS_Bloco0001(const char *indMov) { return efd("0001", "e", indMov); }
const char *FIS_Bloco0005(const char *fantasia, const char *cep, const char *end, const char *num, const char *compl, const char *bairro, const char *fone, const char *fax, const char *email)
{ return efd("0005", "sssssssss", fantasia, cep, end, num, compl, bairro, fone, fax, email); }
const char *FIS_Bloco0100(const char *nome, const char *cpf, const char *crc, const char *cnpj, const char *cep, const char *end, const char *num, const char *compl, const char *bairro, const char *fone, const char *fax, const char *email, const char *codMun)
{ return efd("0100", "sssssssssssss", nome, cpf, crc, cnpj, cep, end, num, compl, bairro, fone, fax, email, codMun); }
const char *FIS_Bloco0150(const char *codPart, const char *nome, const char *codPais, const char *cnpj, const char *cpf, const char *ie, const char *codMun, const char *suframa, const char *end, const char *num, const char *compl, const char *bairro)
{ return efd("0150", "ssssssssssss", codPart, nome, codPais, cnpj, cpf, ie, codMun, suframa, end, num, compl, bairro); }
const char *FIS_Bloco0190(const char *unid, const char *descr) { return efd("0190", "ss", unid, descr); }
/* COD_ANT_ITEM, EX_IPI and COD_LST are not passed and stay empty. */
const char *FIS_Bloco0200(const char *codItem, const char *descrItem, const char *codBarra, const char *unidInv, const char *tipoItem, const char *codNcm, const char *codGen, Decimal aliqIcms)
{ return efd("0200", "sss_ses_s_2", codItem, descrItem, codBarra, unidInv, tipoItem, codNcm, codGen, aliqIcms); }
const char *FIS_Bloco0300(const char *codIndBem, const char *identMerc, const char *descrItem, const char *codPrnc, const char *codCta, const char *nrParc)
{ return efd("0300", "ssssss", codIndBem, identMerc, descrItem, codPrnc, codCta, nrParc); }
const char *FIS_Bloco0305(const char *codCcus, const char *func, const char *vidaUtil) { return efd("0305", "sss", codCcus, func, vidaUtil); }
const char *FIS_Bloco0400(const char *codNat, const char *descrNat) { return efd("0400", "ss", codNat, descrNat); }
const char *FIS_Bloco0450(const char *codInf, const char *txt) { return efd("0450", "ss", codInf, txt); }
const char *FIS_Bloco0460(const char *codObs, const char *txt) { return efd("0460", "ss", codObs, txt); }
const char *FIS_Bloco0500(const char *dtAlt, const char *codNatCc, const char *indCta, const char *nivel, const char *codCta, const char *nomeCta)
{ return efd("0500", "dsssss", dtAlt, codNatCc, indCta, nivel, codCta, nomeCta); }
const char *FIS_Bloco0600(const char *dtAlt, const char *codCcus, const char *ccus) { return efd("0600", "dss", dtAlt, codCcus, ccus); }

/* ---- block C ---- */
const char *FIS_BlocoC001(const char *indMov) { return efd("C001", "e", indMov); }
/* VL_FRT is not passed and stays empty. */
const char *FIS_BlocoC100(const char *indOper, const char *indEmit, const char *codPart, const char *codMod, const char *codSit, const char *ser, const char *numDoc, const char *chvNfe, const char *dtDoc, const char *dtES, const char *indPag, const char *indFrt,
	Decimal vlDoc, Decimal vlDesc, Decimal vlAbatNt, Decimal vlMerc, Decimal vlSeg, Decimal vlOutDa, Decimal vlBcIcms, Decimal vlIcms, Decimal vlBcIcmsSt, Decimal vlIcmsSt, Decimal vlIpi, Decimal vlPis, Decimal vlCofins, Decimal vlPisSt, Decimal vlCofinsSt)
{
	return efd("C100", "eessesssdd2e222e_22222222222", indOper, indEmit, codPart, codMod, codSit, ser, numDoc, chvNfe, dtDoc, dtES,
		vlDoc, indPag, vlDesc, vlAbatNt, vlMerc, indFrt, vlSeg, vlOutDa, vlBcIcms, vlIcms, vlBcIcmsSt, vlIcmsSt, vlIpi, vlPis, vlCofins, vlPisSt, vlCofinsSt);
}
const char *FIS_BlocoC170(const char *numItem, const char *codItem, const char *descrCompl, const char *unid, const char *indMov, const char *cstIcms, const char *cfop, const char *codNat, const char *indApur, const char *cstIpi, const char *codEnq, const char *cstPis, const char *cstCofins, const char *codCta,
	Decimal qtd, Decimal vlItem, Decimal vlDesc, Decimal vlBcIcms, Decimal aliqIcms, Decimal vlIcms, Decimal vlBcIcmsSt, Decimal aliqSt, Decimal vlIcmsSt, Decimal vlBcIpi, Decimal aliqIpi, Decimal vlIpi, Decimal vlBcPis, Decimal aliqPisPerc, Decimal quantBcPis, Decimal aliqPisR, Decimal vlPis, Decimal vlBcCofins, Decimal aliqCofinsPerc, Decimal quantBcCofins, Decimal aliqCofinsR, Decimal vlCofins)
{
	return efd("C170", "sss5s22ssss222222sss222s24342s24342s", numItem, codItem, descrCompl, qtd, unid, vlItem, vlDesc, indMov, cstIcms, cfop, codNat,
		vlBcIcms, aliqIcms, vlIcms, vlBcIcmsSt, aliqSt, vlIcmsSt, indApur, cstIpi, codEnq, vlBcIpi, aliqIpi, vlIpi,
		cstPis, vlBcPis, aliqPisPerc, quantBcPis, aliqPisR, vlPis, cstCofins, vlBcCofins, aliqCofinsPerc, quantBcCofins, aliqCofinsR, vlCofins, codCta);
}
const char *FIS_BlocoC190(const char *cstIcms, const char *cfop, const char *codObs, Decimal aliqIcms, Decimal vlOpr, Decimal vlBcIcms, Decimal vlIcms, Decimal vlBcIcmsSt, Decimal vlIcmsSt, Decimal vlRedBc, Decimal vlIpi)
{ return efd("C190", "ss22222222s", cstIcms, cfop, aliqIcms, vlOpr, vlBcIcms, vlIcms, vlBcIcmsSt, vlIcmsSt, vlRedBc, vlIpi, codObs); }
const char *FIS_BlocoC400(const char *codMod, const char *ecfMod, const char *ecfFab, const char *ecfCx) { return efd("C400", "ssss", codMod, ecfMod, ecfFab, ecfCx); }
const char *FIS_BlocoC405(const char *dtDoc, const char *cro, const char *crz, const char *numCooFin, Decimal gtFin, Decimal vlBrt)
{ return efd("C405", "dsss22", dtDoc, cro, crz, numCooFin, gtFin, vlBrt); }
const char *FIS_BlocoC420(const char *codTotPar, const char *descrNrTot, Decimal vlrAcumTot, int nrTot)
{ return efd("C420", "s2ns", codTotPar, vlrAcumTot, nrTot, descrNrTot); }
const char *FIS_BlocoC425(const char *codItem, const char *unid, Decimal qtd, Decimal vlItem, Decimal vlPis, Decimal vlCofins)
{ return efd("C425", "s3s222", codItem, qtd, unid, vlItem, vlPis, vlCofins); }
const char *FIS_BlocoC460(const char *codMod, const char *codSit, const char *numDoc, const char *dtDoc, const char *cpfCnpj, const char *nomAdq, Decimal vlDoc, Decimal vlPis, Decimal vlCofins)
{ return efd("C460", "sesd222ss", codMod, codSit, numDoc, dtDoc, vlDoc, vlPis, vlCofins, cpfCnpj, nomAdq); }
const char *FIS_BlocoC470(const char *codItem, const char *unid, const char *cfop, const char *cstIcms, Decimal qtd, Decimal qtdCanc, Decimal vlItem, Decimal aliqIcms, Decimal vlPis, Decimal vlCofins)
{ return efd("C470", "s33s2ss222", codItem, qtd, qtdCanc, unid, vlItem, cstIcms, cfop, aliqIcms, vlPis, vlCofins); }
const char *FIS_BlocoC490(const char *cstIcms, const char *cfop, const char *codObs, Decimal aliqIcms, Decimal vlOpr, Decimal vlBcIcms, Decimal vlIcms)
{ return efd("C490", "ss2222s", cstIcms, cfop, aliqIcms, vlOpr, vlBcIcms, vlIcms, codObs); }

/* ---- blocks D, E, G, H, 1 ---- */
const char *FIS_BlocoD001(const char *indMov) { return efd("D001", "e", indMov); }
const char *FIS_BlocoE001(const char *indMov) { return efd("E001", "e", indMov); }
const char *FIS_BlocoE100(const char *dtIni, const char *dtFin) { return efd("E100", "dd", dtIni, dtFin); }
/* The values come in alphabetical order; the layout order is rebuilt here. */
const char *FIS_BlocoE110(Decimal debEsp, Decimal vlAjCreditos, Decimal vlAjDebitos, Decimal vlEstornosCred, Decimal vlEstornosDeb, Decimal vlIcmsRecolher, Decimal vlSldApurado, Decimal vlSldCredorAnt, Decimal vlSldCredorTransportar, Decimal vlTotAjCreditos, Decimal vlTotAjDebitos, Decimal vlTotCreditos, Decimal vlTotDed, Decimal vlTotDebitos)
{
	return efd("E110", "22222222222222", vlTotDebitos, vlAjDebitos, vlTotAjDebitos, vlEstornosCred, vlTotCreditos, vlAjCreditos, vlTotAjCreditos,
		vlEstornosDeb, vlSldCredorAnt, vlSldApurado, vlTotDed, vlIcmsRecolher, vlSldCredorTransportar, debEsp);
}
const char *FIS_BlocoE116(const char *codOr, const char *dtVcto, const char *codRec, const char *numProc, const char *indProc, const char *proc, const char *txtCompl, const char *mesRef, Decimal vlOr)
{ return efd("E116", "s2dssesss", codOr, vlOr, dtVcto, codRec, numProc, indProc, proc, txtCompl, mesRef); }
const char *FIS_BlocoG001(const char *indMov) { return efd("G001", "e", indMov); }
const char *FIS_BlocoH001(const char *indMov) { return efd("H001", "e", indMov); }
const char *FIS_BlocoH005(const char *dtInv, const char *motInv, Decimal vlInv) { return efd("H005", "d2e", dtInv, vlInv, motInv); }
const char *FIS_BlocoH010(const char *codItem, const char *unid, const char *indProp, const char *codPart, const char *txtCompl, const char *codCta, Decimal qtd, Decimal vlUnit, Decimal vlItem, Decimal vlItemIr)
{ return efd("H010", "ss362esss2", codItem, unid, qtd, vlUnit, vlItem, indProp, codPart, txtCompl, codCta, vlItemIr); }
const char *FIS_BlocoH020(const char *cstIcms, Decimal bcIcms, Decimal vlIcms) { return efd("H020", "s22", cstIcms, bcIcms, vlIcms); }
const char *FIS_Bloco1001(const char *indMov) { return efd("1001", "e", indMov); }
const char *FIS_Bloco1010(const char *indAer, const char *indCart, const char *indCcrf, const char *indComb, const char *indEE, const char *indExp, const char *indForm, const char *indUsina, const char *indVA)
{ return efd("1010", "sssssssss", indExp, indCcrf, indComb, indUsina, indVA, indEE, indCart, indForm, indAer); }

/* Writes the buffered records, each block closed by its x990 line count, then block 9. */
const char *FIS_Gerar(const char *caminho)
{
	FILE *f = fopen(caminho ? caminho : "", "wb");
	if (!f) return "Erro ao gravar o arquivo SPED";
	char (*tipo)[5] = malloc((2 * nsped + 16) * sizeof *tipo);
	int *qtd = calloc(2 * nsped + 16, sizeof *qtd), nt = 0, total = 0, nb = 0;
	char line[64], *rec;
#define CONTA(r) do { int _i = 0; while (_i < nt && memcmp(tipo[_i], (r) + 1, 4)) _i++; \
		if (_i == nt) { memcpy(tipo[nt], (r) + 1, 4); tipo[nt++][4] = 0; } qtd[_i]++; total++; } while (0)
#define ESCREVE(r) do { fprintf(f, "%s\r\n", r); CONTA(r); } while (0)
	for (int i = 0; i <= nsped; i++) {
		rec = i < nsped ? sped[i] : 0;
		if (i && (!rec || rec[1] != sped[i - 1][1])) {
			snprintf(line, sizeof line, "|%c990|%d|", sped[i - 1][1], nb + 1);
			ESCREVE(line); nb = 0;
		}
		if (rec) { ESCREVE(rec); nb++; }
	}
	ESCREVE("|9001|0|");
	int n9900 = nt + 3;                                  /* the types so far, 9900, 9990, 9999 */
	for (int i = 0; i < nt; i++) {
		snprintf(line, sizeof line, "|9900|%s|%d|", tipo[i], qtd[i]);
		fprintf(f, "%s\r\n", line); total++;
	}
	fprintf(f, "|9900|9900|%d|\r\n|9900|9990|1|\r\n|9900|9999|1|\r\n", n9900);
	fprintf(f, "|9990|%d|\r\n", 1 + n9900 + 2);
	fprintf(f, "|9999|%d|\r\n", total + 3 + 2);
	free(tipo); free(qtd);
	return fclose(f) ? "Erro ao gravar o arquivo SPED" : OK;
}

/* ---- SINTEGRA ---- */
const char *SIN_Registro10(const char *cnpj, const char *inscricao, const char *cidade, const char *convenio, const char *razao, const char *estado, const char *natureza, const char *telefone, const char *dtIni, const char *dtFin, const char *finalidade)
{ return sint(0, 0, "10", "N14 X14 X35 X30 X2 N10 D8 D8 X1 X1 X1", cnpj, inscricao, razao, cidade, estado, telefone, dtIni, dtFin, convenio, natureza, finalidade); }
const char *SIN_Registro11(const char *bairro, const char *cep, const char *endereco, const char *complemento, const char *numero, const char *responsavel, const char *telefone)
{ return sint(1, 0, "11", "X34 N5 X22 X15 N8 X28 N12", endereco, numero, complemento, bairro, cep, responsavel, telefone); }
const char *SIN_Registro50(const char *cpfcnpj, const char *inscricao, const char *data, const char *uf, const char *modelo, const char *serie, const char *numero, const char *cfop, const char *emissor, const char *situacao,
	Decimal valorContabil, Decimal base, Decimal icms, Decimal isentas, Decimal outras, Decimal aliquota)
{ return sint(2, 0, "50", "N14 X14 D8 X2 N2 X3 N6 N4 X1 V13.2 V13.2 V13.2 V13.2 V13.2 V4.2 X1", cpfcnpj, inscricao, data, uf, modelo, serie, numero, cfop, emissor, valorContabil, base, icms, isentas, outras, aliquota, situacao); }
/* The layout has no description in type 54 (it goes in 75). */
const char *SIN_Registro54(const char *cpfcnpj, const char *modelo, const char *serie, const char *numero, const char *cfop, const char *cst, const char *numeroItem, const char *codigo, const char *descricao,
	Decimal quantidade, Decimal valor, Decimal descontoDespesa, Decimal base, Decimal baseSt, Decimal ipi, Decimal aliquota)
{ return sint(3, 0, "54", "N14 N2 X3 N6 N4 X3 N3 X14 V11.3 V12.2 V12.2 V12.2 V12.2 V12.2 V4.2", cpfcnpj, modelo, serie, numero, cfop, cst, numeroItem, codigo, quantidade, valor, descontoDespesa, base, baseSt, ipi, aliquota); }
const char *SIN_Registro60M(const char *emissao, const char *numSerie, const char *numOrdem, const char *modelo, const char *cooIni, const char *cooFin, const char *crz, const char *cro, Decimal vendaBruta, Decimal gt)
{ return sint(4, 0, "60M", "D8 X20 N3 X2 N6 N6 N6 N3 V16.2 V16.2", emissao, numSerie, numOrdem, modelo, cooIni, cooFin, crz, cro, vendaBruta, gt); }
const char *SIN_Registro60A(const char *emissao, const char *numSerie, const char *stAliquota, Decimal valor)
{ return sint(4, 1, "60A", "D8 X20 X4 V12.2", emissao, numSerie, stAliquota, valor); }
const char *SIN_Registro60D(const char *emissao, const char *numSerie, const char *codigo, const char *stAliquota, Decimal quantidade, Decimal valor, Decimal base, Decimal icms)
{ return sint(4, 2, "60D", "D8 X20 X14 V13.3 V16.2 V16.2 X4 V13.2", emissao, numSerie, codigo, quantidade, valor, base, stAliquota, icms); }
const char *SIN_Registro60R(const char *aliquota, const char *codigo, const char *mesAno, Decimal base, Decimal qtd, Decimal valor)
{ return sint(5, 0, "60R", "D6 X14 V13.3 V16.2 V16.2 X4", mesAno, codigo, qtd, valor, base, aliquota); }
const char *SIN_Registro75(const char *codigo, const char *dtIni, const char *dtFin, const char *descricao, const char *ncm, const char *unidade, Decimal aliqIcms, Decimal aliqIpi, Decimal baseSt, Decimal reducao)
{ return sint(6, 0, "75", "D8 D8 X14 X8 X53 X6 V5.2 V4.2 V5.2 V13.2", dtIni, dtFin, codigo, ncm, descricao, unidade, aliqIpi, aliqIcms, reducao, baseSt); }

/* Order in the file: 10, 11, 50, 54, each 60M with the 60A and 60D of its day and ECF, 60R, 75. */
static int ordem(const void *a, const void *b)
{
	const SinRec *x = a, *y = b; int c;
	if (x->grp != y->grp) return x->grp - y->grp;
	if (x->grp == 4 && (c = memcmp(x->txt + 3, y->txt + 3, 28))) return c;
	return x->sub != y->sub ? x->sub - y->sub : x->seq - y->seq;
}

const char *SIN_Gerar(const char *caminho)
{
	FILE *f = fopen(caminho ? caminho : "", "wb");
	if (!f) return "Erro ao gravar o arquivo SINTEGRA";
	qsort(sinr, nsin, sizeof *sinr, ordem);
	static const char *tipos[] = { "50", "54", "60", "75" };
	int cont[4] = { 0 };
	for (int i = 0; i < nsin; i++) {
		fprintf(f, "%s\r\n", sinr[i].txt);
		for (int t = 0; t < 4; t++) if (!memcmp(sinr[i].txt, tipos[t], 2)) cont[t]++;
	}
	/* Type 90: CNPJ and IE of the 10, then type/count pairs and 99 with every line of the file. */
	char l[200], cnpj[15] = "00000000000000", ie[15] = "              ";
	if (nsin && sinr[0].grp == 0) { memcpy(cnpj, sinr[0].txt + 2, 14); memcpy(ie, sinr[0].txt + 16, 14); }
	int n = snprintf(l, sizeof l, "90%.14s%.14s", cnpj, ie);
	for (int t = 0; t < 4; t++) if (cont[t]) n += snprintf(l + n, sizeof l - n, "%s%08d", tipos[t], cont[t]);
	n += snprintf(l + n, sizeof l - n, "99%08d", nsin + 1);
	while (n < 125) l[n++] = ' ';
	l[125] = '1'; l[126] = 0;
	fprintf(f, "%s\r\n", l);
	return fclose(f) ? "Erro ao gravar o arquivo SINTEGRA" : OK;
}
