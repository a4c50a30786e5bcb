// Stand-in for the ACBr scale component (ACBrBAL). There is no scale: the weight on the pan is the
// number (kg, "1.234" or "1,234") written in the file named after its port
// (ACBrDevice.ArquivoDoDispositivo, e.g. BAL_COM2.txt in the program folder for port COM2, or the
// port itself when it names a file). No file or no number reads as 0 (nothing on the pan).
using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace ACBrFramework.BAL
{
    public enum ModeloBal { Nenhum, Toledo, Filizola }

    public class LePesoEventArgs : EventArgs
    {
        public LePesoEventArgs(decimal peso) { Peso = peso; }
        public decimal Peso { get; private set; }
    }

    public class ACBrBAL
    {
        Timer _Leitura;
        bool _Ativo;

        public ModeloBal Modelo { get; set; }
        public string Porta { get; set; }
        public ACBrDevice Device { get; } = new ACBrDevice();
        /// <summary>Intervalo (ms) das leituras automáticas após Ativar; 0 não lê sozinho.</summary>
        public int Intervalo { get; set; }

        public event EventHandler<LePesoEventArgs> OnLePeso;

        public void Ativar()
        {
            _Ativo = true;
            if (Intervalo > 0)
            {
                // as leituras automáticas chegam na thread de quem ativou (a da tela)
                SynchronizationContext contexto = SynchronizationContext.Current;
                _Leitura = new Timer(_ =>
                {
                    if (contexto != null)
                        contexto.Post(__ => LePeso(0), null);
                    else
                        LePeso(0);
                }, null, Intervalo, Intervalo);
            }
        }

        public decimal LePeso(int timeOut)
        {
            if (!_Ativo)
                throw new Exception("BAL não está ativa.");
            string arquivo = ACBrDevice.ArquivoDoDispositivo(Porta, "BAL");
            decimal peso = 0m;
            if (File.Exists(arquivo))
                decimal.TryParse(File.ReadAllText(arquivo).Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out peso);
            Device.Log("LePeso " + peso.ToString(CultureInfo.InvariantCulture));
            OnLePeso?.Invoke(this, new LePesoEventArgs(peso));
            return peso;
        }
    }
}
