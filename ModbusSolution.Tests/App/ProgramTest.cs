/*
 * The start of ModbusSolution (ModbusSolution.App) on a scripted session over the stand-in
 * transmitter's model 300.
 */
namespace ModbusSolution.Tests.App
{
    using System;
    using System.IO;

    using Microsoft.VisualStudio.TestTools.UnitTesting;

    using ModbusSolution.App;
    using ModbusSolution.CrosscuttingConcerns;

    using TransmitterStandIn;

    using Texts = ModbusSolution.Model.VariableModel.Localization;

    [TestClass]
    public class ProgramTest
    {
        [TestMethod]
        public void ScriptedSessionPrintsEachResult()
        {
            string root = AppContext.BaseDirectory;
            // Walks up from the test output folder one directory at a time until it reaches the
            // folder that contains stubs, where the model 300 register file lives.
            while (!Directory.Exists(Path.Combine(root, "stubs")))
                root = Path.GetDirectoryName(root);
            // A new name on each run, so two runs never share a line path.
            string linePath = Path.Combine(Path.GetTempPath(), "ttyApp" + Guid.NewGuid().ToString("N"));
            string settings = Path.GetTempFileName();
            // The pool is address 1 alone and the speed is 9600 alone, which is why the found and
            // selected lines are expected to begin with "9600 - 1 - ".
            File.WriteAllText(settings, "<Settings><PortName>" + linePath + "</PortName><StartPoolAddress>1</StartPoolAddress><EndPoolAddress>1</EndPoolAddress>" +
                "<Speeds><ExchangeSpeed>Speed9600</ExchangeSpeed></Speeds></Settings>");
            TextReader input = Console.In;
            TextWriter output = Console.Out;
            var printed = new StringWriter();
            using (new StandInTransmitter(linePath, "1=" + Path.Combine(root, "stubs", "Transmitter", "Devices", "M300.txt")))
            {
                // Each line is one console command, and the script ends with quit. The read of an
                // unknown name just before quit produces the error line checked at the end.
                Console.SetIn(new StringReader("search\nselect 1\nread\nwrite Время демпфирования=7\nread Время демпфирования\nstate\nread Нет такой\nquit\n"));
                Console.SetOut(printed);
                try
                {
                    // Main must return 0 even though one command failed, so a failing command is
                    // printed and does not end the program.
                    Assert.AreEqual(0, Program.Main(new[] { settings }));
                }
                finally
                {
                    // Restored in finally, so a failing Main does not leave the console redirected
                    // for later tests.
                    Console.SetIn(input);
                    Console.SetOut(output);
                    File.Delete(settings);
                }
            }

            string text = printed.ToString();
            StringAssert.Contains(text, "found 1: 9600 - 1 - ");
            StringAssert.Contains(text, "selected: 9600 - 1 - ");
            StringAssert.Contains(text, "Серийный номер = 123456");
            // The write echo and the read that follows must appear on adjacent lines. Replace
            // makes the expected text use the platform's newline.
            StringAssert.Contains(text, "written: Время демпфирования\nВремя демпфирования = 7\n".Replace("\n", Environment.NewLine));
            StringAssert.Contains(text, ModbusNames.Errors[0]);
            StringAssert.Contains(text, "error: " + Texts.strVariableIsNull);
        }
    }
}
