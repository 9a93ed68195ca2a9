using System;
using System.ComponentModel;
using System.IO;
using TigerLoaderCoreUtils;
using Xunit;

namespace Tests
{
    public class EngineTests : IDisposable
    {
        private readonly string m_dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "enginetests_" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() { Directory.Delete(m_dir, true); }

        [Fact]
        public void ScriptRoundTripKeepsQuotesAndDefaultsAndTakesPriorityApart()
        {
            string script = Path.Combine(m_dir, "script.txt");
            File.WriteAllLines(script, new[] { "Priority 3", "Logfile \"C:\\my logs\\log.txt\"", "", "OpenFTP ftp_connection {DEFAULT} {DEFAULT}" });
            ScriptParser parser = new ScriptParser();
            parser.ParseScriptFile(script);

            Assert.Equal(3, parser.Priority);
            Assert.Equal(2, parser.Commands.Count);
            Assert.Equal("Logfile", parser.Commands[0].CommandName);
            Assert.Equal(new[] { "ftp_connection", "{DEFAULT}", "{DEFAULT}" }, parser.Commands[1].Arguments);

            CommandManager manager = new CommandManager(parser.Commands);
            manager.Commands[0].Arguments[0] = "/out/a b.txt";
            parser.SaveScriptFile(manager.Commands, script);
            Assert.Equal(new[] { "Logfile \"/out/a b.txt\"", "OpenFTP ftp_connection {DEFAULT} {DEFAULT}" }, File.ReadAllLines(script));

            parser.ParseScriptFile(script);
            Assert.Null(parser.Priority);
        }

        [Theory]
        [InlineData("")]
        [InlineData("Version=2.8.4.4")]
        [InlineData("Version=x\nCommands=Base")]
        public void InfoManagerFailsWhenTheLoaderWroteNoUsableInfo(string content)
        {
            string info = Path.Combine(m_dir, "info.txt");
            File.WriteAllText(info, content);
            Assert.Throws<Exception>(() => InfoManager.ParseInfo(info));
        }
    }
}
