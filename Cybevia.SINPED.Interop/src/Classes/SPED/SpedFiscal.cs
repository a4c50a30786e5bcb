/*
 * Builds a SPED fiscal file by holding seven block objects that callers fill, then, in Gerar,
 * preparing the native SINPED component, pushing every block's records to it with each parent
 * record before its children, and asking it to write SPED.txt. Dates leave as ToShortDateString
 * text, so their format follows the current culture, and most enums leave as their member names
 * via ToString. The component's final reply comes back as an ANSI string pointer that GetRetorno
 * decodes, and Gerar throws unless that reply is "OK".
 */
using System;
using Cybevia.SINPED.Interop.Interfaces.SpedFiscal;
using Cybevia.SINPED.Interop.Interfaces.SPED;
using Cybevia.SINPED.Interop.Interfaces;
using P = Cybevia.SINPED.Interop;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;

namespace Cybevia.SINPED.Interop.Classes.SPED
{
    /// <summary>
    /// Implementação da interface por C#
    /// </summary>
    public class SpedFiscal : ISpedFiscal
    {
        #region Properties

        /// <summary>
        /// Bloco 0 do sped fiscal
        /// </summary>
        public IBloco0 Bloco0 { get; }

        /// <summary>
        /// Bloco C do sped fiscal
        /// </summary>
        public IBlocoC BlocoC { get; }

        /// <summary>
        /// Bloco D do sped fiscal
        /// </summary>
        public IBlocoD BlocoD { get; }

        /// <summary>
        /// Bloco E do sped fiscal
        /// </summary>
        public IBlocoE BlocoE { get; }

        /// <summary>
        /// Bloco G do sped fiscal
        /// </summary>
        public IBlocoG BlocoG { get; }

        /// <summary>
        /// Bloco H do sped fiscal
        /// </summary>
        public IBlocoH BlocoH { get; }

        /// <summary>
        /// Bloco 1 do sped fiscal
        /// </summary>
        public IBloco1 Bloco1 { get; }
        #endregion

        #region Constructors

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public SpedFiscal ()
        {
            // All blocks are created here and the properties are get-only, so callers fill these
            // instances rather than replacing them.
            Bloco0 = new Bloco0();
            BlocoC = new BlocoC();
            BlocoD = new BlocoD();
            BlocoE = new BlocoE();
            BlocoG = new BlocoG();
            BlocoH = new BlocoH();
            Bloco1 = new Bloco1();
        }

        #endregion

        #region ISpedFiscal Members

        /// <summary>
        /// Gera o arquivo SPED.txt na pasta do componente
        /// </summary>
        /// <returns>
        /// String vazia
        /// </returns>
        public String Gerar ()
        {
            // Initialization comes first, then the blocks in file order 0, C, D, E, G, H, 1;
            // reordering these calls changes the order in which records reach the component.
            P.SINPED.Inicializar("");
            GerarBloco0();
            GerarBlocoC();
            GerarBlocoD();
            GerarBlocoE();
            GerarBlocoG();
            GerarBlocoH();
            GerarBloco1();

            // Writes SPED.txt next to this assembly. Any reply other than "OK" is the component's
            // error message and is thrown.
            string result = GetRetorno(P.SINPED.FIS_Gerar(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SPED.txt")));
            // Any reply other than exactly "OK" becomes an exception, including a zero pointer,
            // which decodes to null.
            if (result != "OK")
                throw new Exception(result);
            // Success yields an empty string; the output path is not returned, so callers look for
            // SPED.txt beside the assembly.
            return "";
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Decodes the component's reply as a null-terminated ANSI string; a zero pointer gives
        /// null.
        /// </summary>
        private string GetRetorno (IntPtr strPtr)
        {
            return Marshal.PtrToStringAnsi(strPtr);
        }

        /// <summary>
        /// Sends C001, then each C100 followed by its C170 items and C190 totals, then each C400
        /// with its C405 reductions; within a C405 the order is C420, then every C460 with its C470
        /// items, then C490.
        /// </summary>
        private void GerarBlocoC()
        {
            IRegistroC001 registro = BlocoC.RegistroC001;
            P.SINPED.RegistroC001(registro.IND_MOV.ToString());
            foreach (IRegistroC100 reg in BlocoC.RegistrosC100)
            {
                // Amounts are passed as decimals unchanged, while the two dates and the enum
                // indicators are converted to text first.
                P.SINPED.RegistroC100(reg.IND_OPER.ToString(), reg.IND_EMIT.ToString(), reg.COD_PART, reg.COD_MOD, reg.COD_SIT.ToString(), reg.SER, reg.NUM_DOC, reg.CHV_NFE, reg.DT_DOC.ToShortDateString(), reg.DT_E_S.ToShortDateString(), reg.IND_PGTO.ToString(), reg.IND_FRT.ToString(), reg.VL_DOC, reg.VL_DESC, reg.VL_ABAT_NT, reg.VL_MERC, reg.VL_SEG, reg.VL_OUT_DA, reg.VL_BC_ICMS, reg.VL_ICMS, reg.VL_BC_ICMS_ST, reg.VL_ICMS_ST, reg.VL_IPI, reg.VL_PIS, reg.VL_COFINS, reg.VL_PIS_ST, reg.VL_COFINS_ST);

                foreach (IRegistroC170 reg170 in reg.RegistrosC170)
                    P.SINPED.RegistroC170(reg170.NUM_ITEM, reg170.COD_ITEM, reg170.DESCR_COMPL, reg170.UNID, reg170.IND_MOV, reg170.CST_ICMS, reg170.CFOP, reg170.COD_NAT, reg170.IND_APUR, reg170.CST_IPI, reg170.COD_ENQ, reg170.CST_PIS, reg170.CST_COFINS, reg170.COD_CTA, reg170.QTD, reg170.VL_ITEM, reg170.VL_DESC, reg170.VL_BC_ICMS, reg170.ALIQ_ICMS, reg170.VL_ICMS, reg170.VL_BC_ICMS_ST, reg170.ALIQ_ST, reg170.VL_ICMS_ST, reg170.VL_BC_IPI, reg170.ALIQ_IPI, reg170.VL_IPI, reg170.VL_BC_PIS, reg170.ALIQ_PIS_PERC, reg170.QUANT_BC_PIS, reg170.ALIQ_PIS_R, reg170.VL_PIS, reg170.VL_BC_COFINS, reg170.ALIQ_COFINS_PERC, reg170.QUANT_BC_COFINS, reg170.ALIQ_COFINS_R, reg170.VL_COFINS);
                foreach (IRegistroC190 regC190 in reg.RegistrosC190)
                    P.SINPED.RegistroC190(regC190.CST_ICMS, regC190.CFOP, regC190.COD_OBS, regC190.ALIQ_ICMS, regC190.VL_OPR, regC190.VL_BC_ICMS, regC190.VL_ICMS, regC190.VL_BC_ICMS_ST, regC190.VL_ICMS_ST, regC190.VL_RED_BC, regC190.VL_IPI);
            }

            foreach (IRegistroC400 regC400 in BlocoC.RegistrosC400)
            {
                // The model goes second and the serial number (ECF_FAB) third.
                P.SINPED.RegistroC400(regC400.COD_MOD, regC400.ECF_MOD, regC400.ECF_FAB, regC400.ECF_CX);
                foreach (IRegistroC405 regC405 in regC400.RegistrosC405)
                {
                    // NUM_COO_FIN is an int and goes out as its digits, for example 1234 as
                    // "1234"; CRO and CRZ are already strings.
                    P.SINPED.RegistroC405(regC405.DT_DOC.ToShortDateString(), regC405.CRO, regC405.CRZ, regC405.NUM_COO_FIN.ToString(), regC405.GT_FIN, regC405.VL_BRT);
                    foreach (IRegistroC420 regC420 in regC405.RegistrosC420)
                        P.SINPED.RegistroC420(regC420.COD_TOT_PAR, regC420.DESCR_NR_TOT, regC420.VLR_ACUM_TOT, regC420.NR_TOT);
                    foreach (IRegistroC460 regC460 in regC405.RegistrosC460)
                    {
                        // Argument order differs from RegistroC460's property order: CPF_CNPJ and
                        // NOME_ADQ come before VL_DOC, VL_PIS and VL_COFINS.
                        P.SINPED.RegistroC460(regC460.COD_MOD, regC460.COD_SIT.ToString(), regC460.NUM_DOC, regC460.DT_DOC.ToShortDateString(), regC460.CPF_CNPJ, regC460.NOME_ADQ, regC460.VL_DOC, regC460.VL_PIS, regC460.VL_COFINS);
                        foreach (IRegistroC470 regC470 in regC460.RegistrosC470)
                            P.SINPED.RegistroC470(regC470.COD_ITEM, regC470.UNID, regC470.CFOP, regC470.CST_ICMS, regC470.QTD, regC470.QTD_CANC, regC470.VL_ITEM, regC470.ALIQ_ICMS, regC470.VL_PIS, regC470.VL_COFINS);
                    }
                    // A reduction's C490 totals are sent only after all of its C460 coupons and
                    // their items.
                    foreach (IRegistroC490 regC490 in regC405.RegistrosC490)
                        P.SINPED.RegistroC490(regC490.CST_ICMS, regC490.CFOP, regC490.COD_OBS, regC490.ALIQ_ICMS, regC490.VL_OPR, regC490.VL_BC_ICMS, regC490.VL_ICMS);
                }
            }
        }

        /// <summary>
        /// Block D sends only its opening D001 indicator.
        /// </summary>
        private void GerarBlocoD()
        {
            P.SINPED.RegistroD001(BlocoD.RegistroD001.IND_MOV.ToString());
        }
        private void GerarBlocoE ()
        {
            P.SINPED.RegistroE001(BlocoE.RegistroE001.IND_MOV.ToString());
            foreach (IRegistroE100 reg in BlocoE.RegistrosE100)
            {
                P.SINPED.RegistroE100(reg.DT_INI.ToShortDateString(), reg.DT_FIN.ToShortDateString());
                // RegistroE100's constructor supplies this E110, so a period whose E110 was never
                // set still sends one with every amount at zero.
                IRegistroE110 reg110 = reg.RegistroE110;
                P.SINPED.RegistroE110(reg110.DEB_ESP, reg110.VL_AJ_CREDITOS, reg110.VL_AJ_DEBITOS, reg110.VL_ESTORNOS_CRED, reg110.VL_ESTORNOS_DEB, reg110.VL_ICMS_RECOLHER, reg110.VL_SLD_APURADO, reg110.VL_SLD_CREDOR_ANT, reg110.VL_SLD_CREDOR_TRANSPORTAR, reg110.VL_TOT_AJ_CREDITOS, reg110.VL_TOT_AJ_DEBITOS, reg110.VL_TOT_CREDITOS, reg110.VL_TOT_DED, reg110.VL_TOT_DEBITOS);
                // In the E116 call VL_OR is the last argument although it is the second property
                // on RegistroE116, and DT_VCTO goes as short-date text.
                foreach (IRegistroE116 reg116 in reg110.RegistrosE116)
                    P.SINPED.RegistroE116(reg116.COD_OR, reg116.DT_VCTO.ToShortDateString(), reg116.COD_REC, reg116.NUM_PROC, reg116.IND_PROC.ToString(), reg116.PROC, reg116.TXT_COMPL, reg116.MES_REF, reg116.VL_OR);
            }
        }

        /// <summary>
        /// Block G, like D, sends only its opening G001 indicator.
        /// </summary>
        private void GerarBlocoG ()
        {
            P.SINPED.RegistroG001(BlocoG.RegistroG001.IND_MOV.ToString());
        }

        private void GerarBlocoH ()
        {
            P.SINPED.RegistroH001(BlocoH.RegistroH001.IND_MOV.ToString());
            // H005 records are read from the list inside H001, so inventories added elsewhere on
            // the block are not sent.
            foreach (IRegistroH005 reg005 in BlocoH.RegistroH001.RegistrosH005)
            {
                // MOT_INV goes out through ToString, which for a defined enum value gives its
                // member name rather than its number.
                P.SINPED.RegistroH005(reg005.DT_INV.ToShortDateString(), reg005.MOT_INV.ToString(), reg005.VL_INV);
                foreach (IRegistroH010 reg010 in reg005.RegistrosH010)
                {
                    // Each H010 item is sent right after its H005 and is followed at once by its
                    // own H020 tax records.
                    P.SINPED.RegistroH010(reg010.COD_ITEM, reg010.UNID, reg010.IND_PROP.ToString(), reg010.COD_PART, reg010.TXT_COMPL, reg010.COD_CTA, reg010.QTD, reg010.VL_UNIT, reg010.VL_ITEM, reg010.VL_ITEM_IR);
                    foreach (IRegistroH020 reg020 in reg010.RegistrosH020)
                        P.SINPED.RegistroH020(reg020.CST_ICMS, reg020.BC_ICMS, reg020.VL_ICMS);             
                }   
            }
        }

        private void GerarBloco1 ()
        {
            P.SINPED.Registro1001(Bloco1.Registro1001.IND_MOV.ToString());
            // Every 1010 indicator record is taken from the list held by 1001 and sent after it.
            foreach (IRegistro1010 reg1010 in Bloco1.Registro1001.Registros1010)
                P.SINPED.Registro1010(reg1010.IND_AER,reg1010.IND_CART, reg1010.IND_CCRF, reg1010.IND_COMB, reg1010.IND_EE, reg1010.IND_EXP, reg1010.IND_FORM, reg1010.IND_USINA, reg1010.IND_VA);
        }

        /// <summary>
        /// Block 0 opens the file: the 0000 header, 0001, 0005 and 0100 single records, then the
        /// 0150 participant, 0190 unit and 0200 item lists.
        /// </summary>
        private void GerarBloco0 ()
        {
            IRegistro0000 reg = Bloco0.Registro0000;
            // COD_VER is converted by Util.CodVerToString instead of ToString, while COD_FIN,
            // IND_PERFIL and IND_ATIV go out as enum text.
            P.SINPED.Registro0000(Util.CodVerToString(reg.COD_VER), reg.COD_FIN.ToString(), reg.NOME, reg.CNPJ, reg.CPF, reg.UF, reg.IE, reg.COD_MUN, reg.IM, reg.SUFRAMA, reg.IND_PERFIL.ToString(), reg.IND_ATIV.ToString(), reg.DT_INI.ToShortDateString(), reg.DT_FIN.ToShortDateString());

            IRegistro0001 reg0001 = Bloco0.Registro0001;
            P.SINPED.Registro0001(reg0001.IND_MOV.ToString());

            IRegistro0005 reg0005 = Bloco0.Registro0005;
            P.SINPED.Registro0005(reg0005.FANTASIA, reg0005.CEP, reg0005.ENDERECO, reg0005.NUM, reg0005.COMPL, reg0005.BAIRRO, reg0005.FONE, reg0005.FAX, reg0005.EMAIL);

            IRegistro0100 reg0100 = Bloco0.Registro0100;
            P.SINPED.Registro0100(reg0100.NOME, reg0100.CPF, reg0100.CRC, reg0100.CNPJ, reg0100.CEP, reg0100.ENDERECO, reg0100.NUM, reg0100.COMPL, reg0100.BAIRRO, reg0100.FONE, reg0100.FAX, reg0100.EMAIL, reg0100.COD_MUN);

            foreach (IRegistro0150 r150 in Bloco0.Registros0150)
                P.SINPED.Registro0150(r150.COD_PART, r150.NOME, r150.COD_PAIS, r150.CNPJ, r150.CPF, r150.IE, r150.COD_MUN, r150.SUFRAMA, r150.ENDERECO, r150.NUM, r150.COMPL, r150.BAIRRO);

            foreach (IRegistro0190 r190 in Bloco0.Registros0190)
                P.SINPED.Registro0190(r190.UNID, r190.DESCR);

            // TIPO_ITEM goes out as enum text and ALIQ_ICMS passes as a number unchanged.
            foreach (IRegistro0200 r200 in Bloco0.Registros0200)
                P.SINPED.Registro0200(r200.COD_ITEM, r200.DESCR_ITEM, r200.COD_BARRA, r200.UNID_INV, r200.TIPO_ITEM.ToString(), r200.COD_NCM, r200.COD_GEN, r200.ALIQ_ICMS);
        }
        #endregion
    }
}
