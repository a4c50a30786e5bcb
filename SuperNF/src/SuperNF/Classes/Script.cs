/*
 * Compiles a C# source file at run time and calls one of its methods by name. Exec builds the
 * assembly in memory with references to System, Windows Forms and SuperNF, looks up the type and
 * the method, and invokes it with no target instance. Any failure is shown in a message box and
 * turned into a null return, so a null result cannot be told apart from a method that returned
 * null. Failures include compile errors, a missing class or method, and an exception thrown by the
 * script.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.CodeDom.Compiler;
using System.Windows.Forms;

namespace SuperNF.Classes
{
    public class Script
    {
        public static object Exec(string arquivo, string classe, string funcao, object[] parametros)
        {
            try
            {
                CompilerParameters compileParams = new CompilerParameters();

                compileParams.GenerateInMemory = true;
                compileParams.TreatWarningsAsErrors = false;
                compileParams.GenerateExecutable = false;
                compileParams.CompilerOptions = "/optimize";

                string[] referencias = new string[] { "System.dll", "System.Windows.Forms.dll", "SuperNF.dll" };

                compileParams.ReferencedAssemblies.AddRange(referencias);

                Microsoft.CSharp.CSharpCodeProvider csc = new Microsoft.CSharp.CSharpCodeProvider();

                // All compiler errors are joined one per line into a single exception message, so
                // the message box lists every error at once.
                CompilerResults cr = csc.CompileAssemblyFromFile(compileParams, new string[] { arquivo });

                if (cr.Errors.HasErrors)
                {
                    string erro = "";

                    foreach (CompilerError err in cr.Errors)
                    {
                        erro += err.ToString() + Environment.NewLine;             
                    }

                    throw new Exception(erro);
                }

                Module module = cr.CompiledAssembly.GetModules()[0];

                if (module != null)
                {
                    // classe must be the namespace-qualified name, for example "Ns.Tipo". A bare
                    // class name declared inside a namespace returns null here.
                    Type tipo = module.GetType(classe);

                    if (tipo != null)
                    {
                        // GetMethod finds only public methods and throws AmbiguousMatchException
                        // when funcao is overloaded. Invoking with a null target works only for a
                        // static method.
                        MethodInfo metodo = tipo.GetMethod(funcao);

                        if (metodo != null)
                        {
                            // An exception thrown inside the script arrives wrapped in
                            // TargetInvocationException. The message box then shows the wrapper's
                            // generic text rather than the script's own message.
                            return metodo.Invoke(null, parametros);
                        }
                        else
                        {
                            throw new Exception("Função não encontrada.");
                        }
                    }
                    else
                    {
                        throw new Exception("Classe não encontrada.");
                    }
                }
                else
                {
                    throw new Exception("Módulo não encontrado.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("Erro ao executar script.\n{0}", ex.Message));

                return null;
            }
        }
    }
}
