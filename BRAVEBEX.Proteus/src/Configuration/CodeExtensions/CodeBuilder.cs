/*
 * Compiles C# source, passed in as UTF-8 byte arrays, into an in-memory library and returns its
 * bytes, or null when the build fails. The compiler's references come from three sources: the
 * entry assembly and the assemblies found by walking its reference graph, the runtime binder
 * assembly, and assembly images supplied by the caller. When the build fails, each diagnostic is
 * written to the log as a warning instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis;
using System.Text;
using Microsoft.CodeAnalysis.Emit;
using BRAVEBEX.QA;
using System.Collections.Immutable;
using BRAVEBEX.Windows;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Microsoft.CSharp.RuntimeBinder;

namespace BRAVEBEX.Proteus.Configuration.CodeExtensions
{

    class CodeBuilder
    {
        /// <summary>
        /// Lazily walks the reference graph depth-first from the entry assembly, yielding each
        /// assembly as it is popped. Assemblies are loaded only as enumeration reaches them.
        /// </summary>
        static IEnumerable<Assembly> GetAssemblies()
        {
            List<string> vList = new List<string>();
            Stack<Assembly> vStack = new Stack<Assembly>();
            vStack.Push(Assembly.GetEntryAssembly());
            do
            {
                Assembly vAssembly = vStack.Pop();
                yield return vAssembly;
                foreach (var vReference in vAssembly.GetReferencedAssemblies())
                {
                    // Full names are recorded when an assembly is queued, not when it is popped,
                    // so an assembly referenced by several others is loaded and yielded once.
                    if (!vList.Contains(vReference.FullName))
                    {
                        vStack.Push(Assembly.Load(vReference));
                        vList.Add(vReference.FullName);
                    }
                }
            }
            while (vStack.Count > 0);
        }

        public static byte[] CompileCodeExtensionAssembly(List<byte[]> pCodeFiles, List<byte[]> pCodeReferences)
        {
            // A random name gives each compiled extension assembly its own identity, so repeated
            // compilations within one process don't collide.
            string vAssemblyName = Path.GetRandomFileName();

            List<MetadataReference> vReferences = new List<MetadataReference>();
            
            foreach (Assembly vAssembly in GetAssemblies())
            {
                try
                {
                    vReferences.Add(MetadataReference.CreateFromFile(vAssembly.Location));
                }
                catch(NotSupportedException)
                {
                    //Do nothing, can't load this assembly, but we don't want to kill the whole app.
                }
            }

            // Added explicitly so extension code that uses dynamic can bind at compile time, even
            // if the binder is not among the walked references.
            vReferences.Add(MetadataReference.CreateFromFile(typeof(Microsoft.CSharp.RuntimeBinder.RuntimeBinderException).Assembly.Location));

            foreach(byte[] vAssembly in pCodeReferences)
            {
                // Caller-supplied references are read from memory images, so they need no file on
                // disk.
                vReferences.Add(MetadataReference.CreateFromImage(vAssembly));
            }

            List<SyntaxTree> vSyntaxTrees = new List<SyntaxTree>();
            // Each file is parsed with an empty path, so diagnostics cannot name the source file
            // they came from.
            foreach (byte[] vCodeFile in pCodeFiles) vSyntaxTrees.Add(CSharpSyntaxTree.ParseText(Encoding.UTF8.GetString(vCodeFile), null, "", null, default(System.Threading.CancellationToken)));

            CSharpCompilation vCompilation = CSharpCompilation.Create(
                vAssemblyName,
                vSyntaxTrees,
                vReferences,
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary));

            using (MemoryStream vStream = new MemoryStream())
            {
                EmitResult vCompileResult = vCompilation.Emit(vStream);

                if (vCompileResult.Success)
                {
                    Log.AddLogMessage(LogInfoType.Info, "Successfully compiled Code Extensions as " + vAssemblyName);
                    // The emitted image is copied out before the stream is disposed.
                    return vStream.ToArray();
                }
                else
                {
                    foreach(var vDiagnostic in vCompileResult.Diagnostics)
                    {
                        Log.AddLogMessage(LogInfoType.Warning, vDiagnostic.GetMessage());
                    }
                }
            }
            // Reached only after a failed emit; callers must handle the null.
            return null;
        }
    }
}
