/*
 * Checks that the built program carries the message-box style dictionary among its compiled WPF
 * resources, by listing the keys of the MelraFen.g.resources stream in the assembly that holds
 * HTMultSheet.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Resources;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// 编译出的 MelraFen.exe：MessageBoxModule 按 /MelraFen;component/MessageWindow/MessageBoxStyle.xaml 取消息框样式
    /// </summary>
    public class BuiltProgramTests
    {
        [Fact]
        public void MessageBoxStylesStandWhereMessageBoxModuleLoadsThem()
        {
            using (Stream s = typeof(HTMultSheet).Assembly.GetManifestResourceStream("MelraFen.g.resources"))
            using (ResourceReader reader = new ResourceReader(s))
            {
                // WPF compiles each XAML page to a lower-case path ending in .baml, so the key is
                // the lower-case form of MessageBoxStyle.xaml's path.
                Assert.Contains("messagewindow/messageboxstyle.baml", reader.Cast<DictionaryEntry>().Select(e => (string)e.Key));
            }
        }
    }
}
