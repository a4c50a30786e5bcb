// Stand-in for the report engine (Stimulsoft namespaces): localization, log, error display and the
// service attributes that the SQLite adapter plug-in uses.
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Stimulsoft.Base.Localization
{
    /// <summary>Texto localizado: o stand-in não tem tabela de idiomas e devolve a própria chave.</summary>
    public static class StiLocalization
    {
        public static string Get(string category, string key) => key;
    }
}

namespace Stimulsoft.Base
{
    public static class StiLogService
    {
        public static void Write(Type type, Exception exception) => Trace.TraceError(type.FullName + ": " + exception);
    }

    public static class StiExceptionProvider
    {
        public static void Show(Exception exception) => MessageBox.Show(exception.Message, "Erro");
    }
}

namespace Stimulsoft.Base.Services
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class StiServiceBitmapAttribute : Attribute
    {
        public StiServiceBitmapAttribute(Type type, string bitmapName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class StiServiceCategoryBitmapAttribute : Attribute
    {
        public StiServiceCategoryBitmapAttribute(Type type, string bitmapName) { }
    }
}
