/*
 * Runs once when the test module loads, before any test. It appends a path separator to the
 * domain's application base, so paths built as BaseDirectory plus a name land inside that folder.
 * It also hooks assembly resolution so that requests for PresentationFramework get a small
 * in-memory assembly built on first use and cached.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Declared locally so the compiler accepts [ModuleInitializer] on a framework without it; the
    /// compiler matches the attribute by its full name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace MelraFen.Tests
{
    internal static class TestSetup
    {
        /// <summary>
        /// Holds the built assembly so later resolve requests return the same one and the types are
        /// not defined a second time.
        /// </summary>
        static Assembly wpf;

        /// <summary>
        /// Mono 给测试 AppDomain 的 BaseDirectory 不带末尾的 '/'（.NET Framework 带），而程序按 BaseDirectory + "x" 拼接路径
        /// </summary>
        [ModuleInitializer]
        internal static void FixBaseDirectory()
        {
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/") && !AppDomain.CurrentDomain.BaseDirectory.EndsWith("\\"))
            {
                // Reads the domain's setup object by reflection through a non-public property so
                // ApplicationBase can be changed; this throws if the runtime has no such property.
                var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase += "/";
            }
            // Mono 没有 WPF：工作表的 MainWindow 字段和未走到的 MessageBox/窗口分支用到 WPF 类型，给一个只有这两个类型名的空程序集，类和方法才能装入；其中什么也不执行
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) =>
            {
                // Returning null leaves every other assembly to normal resolution.
                if (!e.Name.StartsWith("PresentationFramework,")) return null;
                if (wpf == null)
                {
                    var ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run);
                    var mb = ab.DefineDynamicModule("PresentationFramework");
                    // Both types are defined with no members, because only their names are needed
                    // for the classes and methods to load.
                    mb.DefineType("System.Windows.Window", TypeAttributes.Public).CreateType();
                    mb.DefineEnum("System.Windows.MessageBoxResult", TypeAttributes.Public, typeof(int)).CreateType();
                    wpf = ab;
                }
                return wpf;
            };
        }
    }
}
