using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace zalviBex.Tests.Apoio
{
    /// <summary>
    /// Answers the modal dialogs (MessageBox, ShowDialog) that the program's code opens while a
    /// test drives it on the UI thread: a WinForms timer, which also ticks inside a dialog's own
    /// message loop, gives each modal form the chosen result and keeps its title and text.
    /// </summary>
    public sealed class Dialogos : IDisposable
    {
        private readonly Timer timer = new Timer { Interval = 50 };
        private readonly HashSet<Form> respondidos = new HashSet<Form>();

        /// <summary>Title and text of each dialog answered, in order.</summary>
        public List<string> Vistos { get; } = new List<string>();

        /// <summary>Result given to the next dialogs; Cancel closes a form's dialog without acting.</summary>
        public DialogResult Resposta { get; set; }

        /// <summary>Called with each dialog before it is answered (to fill a form's fields).</summary>
        public Action<Form> AoAbrir { get; set; }

        public Dialogos(DialogResult resposta = DialogResult.OK)
        {
            Resposta = resposta;
            timer.Tick += (s, e) => Responder();
            timer.Start();
        }

        private void Responder()
        {
            var abertos = new List<Form>();
            foreach (Form form in Application.OpenForms)
                abertos.Add(form);

            foreach (Form form in abertos)
            {
                if (!form.Modal || !respondidos.Add(form))
                    continue;

                FieldInfo texto = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                Vistos.Add(form.Text + ": " + (texto == null ? "" : texto.GetValue(form)));
                // Run in the dialog's own loop, not in this tick: Mono does not tick a timer again
                // while its Tick runs, so a dialog opened by AoAbrir would never be answered.
                form.BeginInvoke((Action)(() => Atender(form)));
            }
        }

        private void Atender(Form form)
        {
            AoAbrir?.Invoke(form);
            if (form.Visible && form.DialogResult == DialogResult.None)
                form.DialogResult = Resposta;
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
