/* Stand-in for SSNFSe, the native NFS-e library behind SuperNF.Classes.NFSe.Enviar
   (SuperNF/src/SuperNF/Classes/NFSe.cs), and for the city's NFS-e web service.
   The library keeps the steps it is given and builds the RPS XML from them. The service is a plain stand-in:
   it refuses an RPS with a message (GetUltimoErro) for a mistake it can see, or accepts it, numbers the
   NFS-e and writes the RPS with its answer to $TMPDIR/NFSe-<CNPJ>-<RPS number>.xml. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdarg.h>
#include <ctype.h>
#include <time.h>
#include "sb.h"

static void tg(sb *b, const char *t, const char *v)
{
	if (!v || !*v) return;
	sbf(b, "<%s>", t);
	for (; *v; v++) switch (*v) {
	case '&': sbf(b, "&amp;"); break; case '<': sbf(b, "&lt;"); break; case '>': sbf(b, "&gt;"); break; default: sbf(b, "%c", *v);
	}
	sbf(b, "</%s>", t);
}
static void tn(sb *b, const char *t, double v)
{
	char o[40]; snprintf(o, 40, "%.2f", v);
	for (char *p = o; *p; p++) if (*p == ',') *p = '.';
	sbf(b, "<%s>%s</%s>", t, o, t);
}
static void dig(const char *s, char *o) { int n = 0; for (s = z(s); *s && n < 14; s++) if (isdigit((unsigned char)*s)) o[n++] = *s; o[n] = 0; }

static sb err, ident, prest, tom, serv, rps;
static char numero[32], cnpj[16], itemLista[16], discr[8]; static double servicos; static int codMun, amb, nfse;
static int erro(const char *m, const char *v) { clr(&err); sbf(&err, m, z(v)); return 0; }

const char *GetUltimoErro(void) { return T(err); }

int Inicializar(const char *certificado, const char *chave, const char *provedor, int codigoMunicipio, int tipoAmbiente)
{
	clr(&ident); clr(&prest); clr(&tom); clr(&serv); numero[0] = cnpj[0] = itemLista[0] = discr[0] = 0; servicos = 0;
	codMun = codigoMunicipio; amb = tipoAmbiente;
	if (codMun <= 0) return erro("Código do município do prestador não informado%s", "");
	if (amb != 1 && amb != 2) return erro("Tipo de ambiente inválido (1 = produção, 2 = homologação)%s", "");
	return 1;
}

int Identificacao(const char *num, const char *serie, const char *tipo, const char *natOpe, const char *status, const char *outrasInfo,
	const char *dhEmi, const char *regimeEspecialTrib, int optanteSN, int incentivoCultural, int producao)
{
	snprintf(numero, sizeof numero, "%s", z(num));
	clr(&ident); sbf(&ident, "<IdentificacaoRps>"); tg(&ident, "Numero", num); tg(&ident, "Serie", serie); tg(&ident, "Tipo", tipo);
	sbf(&ident, "</IdentificacaoRps>"); tg(&ident, "DataEmissao", dhEmi); tg(&ident, "NaturezaOperacao", natOpe);
	tg(&ident, "RegimeEspecialTributacao", regimeEspecialTrib);
	sbf(&ident, "<OptanteSimplesNacional>%d</OptanteSimplesNacional><IncentivadorCultural>%d</IncentivadorCultural>",
		optanteSN ? 1 : 2, incentivoCultural ? 1 : 2);
	tg(&ident, "Status", status); tg(&ident, "OutrasInformacoes", outrasInfo);
	return 1;
}

int Prestador(const char *razaoSocial, const char *cnpj_, const char *inscMun, const char *endereco, const char *senha,
	const char *fraseSecreta, int codigoUf)
{
	dig(cnpj_, cnpj);
	clr(&prest); tg(&prest, "Cnpj", cnpj); tg(&prest, "InscricaoMunicipal", inscMun); tg(&prest, "RazaoSocial", razaoSocial);
	tg(&prest, "Endereco", endereco);
	return 1;
}

int Tomador(const char *cpfCnpj, const char *razaoSocial, const char *inscMun, const char *inscEst, const char *logradouro,
	const char *numero_, const char *complemento, const char *bairro, const char *xMun, const char *cMun, const char *Uf,
	const char *cep, const char *cPais, const char *xPais, const char *telefone, const char *email)
{
	char d[16]; dig(cpfCnpj, d);
	clr(&tom); sbf(&tom, "<IdentificacaoTomador><CpfCnpj>"); tg(&tom, strlen(d) == 11 ? "Cpf" : "Cnpj", d); sbf(&tom, "</CpfCnpj>");
	tg(&tom, "InscricaoMunicipal", inscMun); tg(&tom, "InscricaoEstadual", inscEst); sbf(&tom, "</IdentificacaoTomador>");
	tg(&tom, "RazaoSocial", razaoSocial); sbf(&tom, "<Endereco>"); tg(&tom, "Endereco", logradouro); tg(&tom, "Numero", numero_);
	tg(&tom, "Complemento", complemento); tg(&tom, "Bairro", bairro); tg(&tom, "NomeMunicipio", xMun); tg(&tom, "CodigoMunicipio", cMun);
	tg(&tom, "Uf", Uf); tg(&tom, "Cep", cep); tg(&tom, "CodigoPais", cPais); tg(&tom, "NomePais", xPais); sbf(&tom, "</Endereco>");
	if ((telefone && *telefone) || (email && *email)) { sbf(&tom, "<Contato>"); tg(&tom, "Telefone", telefone); tg(&tom, "Email", email); sbf(&tom, "</Contato>"); }
	return 1;
}

int Servico(double valorServicos, double valorDeducoes, double valorPis, double valorCofins, double valorInss, double valorIr,
	double valorCsll, double valorIssRetido, double outrasRetencoes, double descInc, double descCon, double baseCalc, double aliquota,
	double valorIss, double valorLiq, const char *issRetido, const char *itemListaServico, const char *codigoTribMun,
	const char *discriminacao, const char *codMun_, const char *exigibilidadeIss, const char *codPais, const char *munIncidencia)
{
	servicos = valorServicos; snprintf(itemLista, sizeof itemLista, "%s", z(itemListaServico)); snprintf(discr, sizeof discr, "%s", z(discriminacao));
	sb *b = &serv; clr(b); sbf(b, "<Valores>");
	tn(b, "ValorServicos", valorServicos); tn(b, "ValorDeducoes", valorDeducoes); tn(b, "ValorPis", valorPis); tn(b, "ValorCofins", valorCofins);
	tn(b, "ValorInss", valorInss); tn(b, "ValorIr", valorIr); tn(b, "ValorCsll", valorCsll);
	sbf(b, "<IssRetido>%d</IssRetido>", valorIssRetido > 0 ? 1 : 2); tn(b, "ValorIssRetido", valorIssRetido);
	tn(b, "OutrasRetencoes", outrasRetencoes); tn(b, "DescontoIncondicionado", descInc); tn(b, "DescontoCondicionado", descCon);
	tn(b, "BaseCalculo", baseCalc); tn(b, "Aliquota", aliquota); tn(b, "ValorIss", valorIss); tn(b, "ValorLiquidoNfse", valorLiq);
	sbf(b, "</Valores>"); tg(b, "ItemListaServico", itemListaServico); tg(b, "CodigoTributacaoMunicipio", codigoTribMun);
	tg(b, "Discriminacao", discriminacao); tg(b, "CodigoMunicipio", codMun_); tg(b, "ExigibilidadeISS", exigibilidadeIss);
	tg(b, "CodigoPais", codPais); tg(b, "MunicipioIncidencia", munIncidencia);
	return 1;
}

int Enviar(int nLote)
{
	if (!*numero) return erro("RPS sem número%s", "");
	if (strlen(cnpj) != 14) return erro("CNPJ do prestador inválido: '%s'", cnpj);
	if (servicos <= 0) return erro("Valor dos serviços deve ser maior que zero%s", "");
	if (!*itemLista) return erro("Item da lista de serviço não informado%s", "");
	if (!*discr) return erro("Discriminação do serviço não informada%s", "");
	clr(&rps);
	sbf(&rps, "<EnviarLoteRpsEnvio><LoteRps><NumeroLote>%d</NumeroLote><Cnpj>%s</Cnpj><QuantidadeRps>1</QuantidadeRps><ListaRps><Rps>"
		"<InfRps Id=\"rps%s\">%s<Servico>%s</Servico><Prestador>%s</Prestador><Tomador>%s</Tomador></InfRps></Rps></ListaRps></LoteRps>"
		"</EnviarLoteRpsEnvio>", nLote, cnpj, numero, T(ident), T(serv), T(prest), T(tom));
	unsigned h = 2166136261u; for (const char *p = T(rps); *p; p++) h = (h ^ (unsigned char)*p) * 16777619u;
	char dh[40], path[512]; time_t t = time(0); strftime(dh, 40, "%Y-%m-%dT%H:%M:%S", localtime(&t));
	sbf(&rps, "\n<CompNfse><Numero>%d</Numero><CodigoVerificacao>%08X</CodigoVerificacao><DataEmissao>%s</DataEmissao>"
		"<CodigoMunicipio>%d</CodigoMunicipio><Ambiente>%d</Ambiente></CompNfse>\n", ++nfse, h, dh, codMun, amb);
	const char *d = getenv("TMPDIR"); FILE *f;
	snprintf(path, sizeof path, "%s/NFSe-%s-%s.xml", d && *d ? d : P_tmpdir, cnpj, numero);
	for (char *p = strrchr(path, '/') + 1; *p; p++) if (*p == '/') *p = '_';
	if (!(f = fopen(path, "w"))) return erro("Erro ao gravar a resposta do web service em %s", path);
	fputs(T(rps), f); fclose(f);
	return 1;
}
