// Stand-in for CS-Script (CSScriptLib): CSScript.Evaluator.CompileCode, over Roslyn C# scripting.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;

namespace CSScriptLib
{
    public static class CSScript
    {
        public static RoslynEvaluator Evaluator => new RoslynEvaluator();
    }

    public class RoslynEvaluator
    {
        /// <summary>Compiles the code (C# script: classes, methods, statements) against the assemblies loaded in the
        /// domain and loads it; throws CompilerException with the errors when it doesn't compile.</summary>
        public Assembly CompileCode(string scriptText)
        {
            var refs = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !string.IsNullOrEmpty(a.Location))
                .Append(typeof(Microsoft.CSharp.RuntimeBinder.Binder).Assembly).Distinct();
            var options = ScriptOptions.Default.WithReferences(refs).WithImports("System", "System.Linq", "System.Collections.Generic");
            using (var pe = new MemoryStream())
            {
                var result = CSharpScript.Create(scriptText, options).GetCompilation().Emit(pe);
                if (!result.Success)
                    throw new CompilerException(string.Join(Environment.NewLine, result.Diagnostics.Where(d => d.Severity == DiagnosticSeverity.Error)));
                return Assembly.Load(pe.ToArray());
            }
        }
    }

    public class CompilerException : ApplicationException
    {
        public CompilerException(string message) : base(message) { }
    }
}
