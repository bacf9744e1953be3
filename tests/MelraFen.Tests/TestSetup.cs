using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace MelraFen.Tests
{
    internal static class TestSetup
    {
        /// <summary>
        /// Mono 给测试 AppDomain 的 BaseDirectory 不带末尾的 '/'（.NET Framework 带），而程序按 BaseDirectory + "x" 拼接路径
        /// </summary>
        [ModuleInitializer]
        internal static void FixBaseDirectory()
        {
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/") && !AppDomain.CurrentDomain.BaseDirectory.EndsWith("\\"))
            {
                var setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase += "/";
            }
        }
    }
}
